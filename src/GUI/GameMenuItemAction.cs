/*
 * Describes one effect a menu item can trigger, chosen by Type, with a set of directive fields
 * whose meaning depends on that type. Act is the entry point: GameMenu and GameMenuItem call it
 * with the player who caused the action. It hands work to the game, scene, data and audio
 * managers, or changes the owning item or a menu directly. The constructor used must fill
 * whichever directive field the chosen type reads.
 */
#region Using Statements
using System;
using System.Collections.Generic;
using System.Linq;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
#endregion

namespace MRPG.GUI
{
    /// <summary>
    /// A class to represent the actions that can be taken/performed on a menu item.
    /// </summary>
    public class GameMenuItemAction
    {
        #region Variables
        /// <summary>
        /// Item whose animation, scale, visibility and menu the item-directed types act on.
        /// </summary>
        public GameMenuItem Owner;

        public GameMenuActionType Type;

        /// <summary>
        /// Directive fields are shared by all types. For example, LoadScene reads Integer as a
        /// player index, Integer2 as a layout, String as a scene name and Bool as its flag, while
        /// the volume types read Integer as a signed step.
        /// </summary>
        public bool ActionDirectiveBool;
        public int ActionDirectiveInteger;
        /// <summary>
        /// No constructor sets Integer2; it stays 0 unless assigned directly.
        /// </summary>
        public int ActionDirectiveInteger2;
        public float ActionDirectiveFloat;
        public Vector2 ActionDirectiveVector2;
        public string ActionDirectiveString;
        /// <summary>
        /// No constructor sets this field either.
        /// </summary>
        public Microsoft.Xna.Framework.Color ActionDirectiveColor;
        public Scene ActionDirectiveScene;
        public GameMenu ActionDirectiveGameMenu;
        public MRPGDrawableObject ActionDirectiveMRPGDrawableObject;
        #endregion
        
        #region methods
        //Constructors.
        public GameMenuItemAction(GameMenuItem owner, GameMenuActionType type, GameMenu menu, bool adb, int adi, float adf, Vector2 adv2, string ads)
        {
            // Full form that also names the target menu, for types such as HideMenu, DisplayMenu,
            // AddAllowedPlayer and ChangeCurrentSelection.
            Owner = owner;
            Type = type;

            ActionDirectiveGameMenu = menu;
            ActionDirectiveBool = adb;
            ActionDirectiveInteger = adi;
            ActionDirectiveFloat = adf;
            ActionDirectiveVector2 = adv2;
            ActionDirectiveString = ads;
        }
        public GameMenuItemAction(GameMenuItem owner, GameMenuActionType type, bool adb, int adi, float adf, Vector2 adv2, string ads)
        {
            // Base form without a menu, scene or drawable. The shorter constructors chain here
            // with false, 0, 0, a zero vector and an empty string.
            Owner = owner;
            Type = type;

            ActionDirectiveBool = adb;
            ActionDirectiveInteger = adi;
            ActionDirectiveFloat = adf;
            ActionDirectiveVector2 = adv2;
            ActionDirectiveString = ads;
        }
        public GameMenuItemAction(GameMenuItem owner, GameMenuActionType type)
            : this(owner, type, false, 0, 0.0f, Vector2.Zero, "")
        {
        }
        public GameMenuItemAction(GameMenuItem owner, GameMenuActionType type, GameMenu menu)
            : this(owner, type, false, 0, 0.0f, Vector2.Zero, "")
        {
            ActionDirectiveGameMenu = menu;
        }
        public GameMenuItemAction(GameMenuItem owner, GameMenuActionType type, Scene scene)
            : this(owner, type, false, 0, 0.0f, Vector2.Zero, "")
        {
            // A scene given here lets SceneSingleProcess skip the lookup by name.
            ActionDirectiveScene = scene;
        }
        public GameMenuItemAction(GameMenuItem owner, GameMenuActionType type, MRPGDrawableObject drawObject, bool adb, int adi, float adf, Vector2 adv2, string ads)
            : this(owner, type, adb, adi, adf, adv2, ads)
        {
            ActionDirectiveMRPGDrawableObject = drawObject;
        }
        
        //Act.
        public void Act(Player initiator)
        {
            // Dispatches on Type; types whose case is empty do nothing when run.
            switch (Type)
            {
                case GameMenuActionType.ENDGAME:
                    GameManager.GameReference.Exit();
                    break;
                case GameMenuActionType.DISPLAYDEBUG:
                    GameManager.DebugReference.ToggleDebugInformation();
                    break;
                case GameMenuActionType.DISPLAYDEBUGBUTTON:
                    GameManager.DebugReference.ToggleButtonDisplay();
                    break;
                case GameMenuActionType.PURCHASEGAME:
                    // Gamer.SignedInGamers gives null for a controller with no signed-in profile.
                    // The marketplace therefore opens only for a profile signed in to Live and
                    // allowed to buy content. Every other path, including an exception from
                    // ShowMarketplace, goes to PurchaseError.
                    SignedInGamer gamer = Gamer.SignedInGamers[initiator.XboxPlayer];
                    if (gamer != null)
                    {
                        if (gamer.IsSignedInToLive)
                        {
                            if (gamer.Privileges.AllowPurchaseContent)
                            {
                                try
                                {
                                    Guide.ShowMarketplace(initiator.XboxPlayer);
                                }
                                catch
                                {
                                    PurchaseError();
                                }
                            }
                            else
                            {
                                PurchaseError();
                            }
                        }
                        else
                        {
                            PurchaseError();
                        }
                    }
                    else
                    {
                        PurchaseError();
                    }
                    break;
                case GameMenuActionType.LoadScene:
                    List<Player> playerloadscene = new List<Player>();
                    // The request is queued on GameManager rather than loaded at once. Integer
                    // picks the player by index in PlayerManager.Players, and Integer2 fills the
                    // single layout entry.
                    playerloadscene.Add(PlayerManager.Players[ActionDirectiveInteger]);
                    List<int> contlayinit = new List<int>();
                    contlayinit.Add(ActionDirectiveInteger2); //This acts like both ControllableLayoutToAssign and InitToControllableLayout
                    SceneToLoad stl = new SceneToLoad(ActionDirectiveString, playerloadscene, contlayinit, ActionDirectiveBool);
                    GameManager.ScenesToLoad.Add(stl);
                    break;

                case GameMenuActionType.UnloadScene:
                    //Delicious lamda expressions!
                    GameManager.ScenesToUnload.Add(GameManager.Scenes.FirstOrDefault(n => n.Name == ActionDirectiveString));
                    break;
                case GameMenuActionType.SetPLayerActiveScene:
                    // Every loaded scene with the name is added without checking whether it is
                    // already active; matching scenes are then removed from InactiveScenes.
                    foreach (Scene s in GameManager.Scenes)
                    {
                        if (s.Name == ActionDirectiveString)
                        {
                            initiator.ActiveScenes.Add(s);
                        }
                    }
                    // ToList iterates over a copy, so removing from InactiveScenes inside the loop
                    // is allowed.
                    foreach (Scene s in initiator.InactiveScenes.ToList())
                    {
                        if(s.Name == ActionDirectiveString)
                        {
                            initiator.InactiveScenes.Remove(s);
                        }
                    }
                    break;
                case GameMenuActionType.SetPlayerInactiveScene:
                    // Moves matching scenes from active to inactive; RevertPlayerActiveScene later
                    // restores all inactive scenes at once.
                    foreach (Scene s in initiator.ActiveScenes.ToList())
                    {
                        if (s.Name == ActionDirectiveString)
                        {
                            initiator.ActiveScenes.Remove(s);
                            initiator.InactiveScenes.Add(s);
                        }
                    }
                    break;
                case GameMenuActionType.RevertPlayerActiveScene:
                    foreach (Scene s in initiator.InactiveScenes)
                    {
                        initiator.ActiveScenes.Add(s);
                    }
                    initiator.InactiveScenes.Clear();
                    break;

                //Singular processing of a single scene (dependant on the player's control).
                case GameMenuActionType.SceneSingleProcess:
                    // The scene is looked up by name once and then cached in ActionDirectiveScene,
                    // so later runs reuse that same object.
                    if (this.ActionDirectiveScene == null)
                    {
                        ActionDirectiveScene = GameManager.Scenes.FirstOrDefault(n => n.Name == ActionDirectiveString);
                    }
                    this.ActionDirectiveScene.SingleProcess();
                    break;

                case GameMenuActionType.LoadSharedData:
                    DataManager.LoadSettings();
                    break;
                case GameMenuActionType.SaveSharedData:
                    DataManager.SaveSettings();
                    break;
                case GameMenuActionType.LoadHighScores:
                    DataManager.LoadHighScores();
                    break;
                case GameMenuActionType.SaveHighScores:
                    DataManager.SaveHighScores();
                    break;

//Not applicable.
                case GameMenuActionType.RESETGAME:
                    break;

                case GameMenuActionType.HideMenu:
                    // Active is cleared at once so input stops while the fade-out runs in
                    // GameMenu.Process; DisplayMenu sets Active again before starting the fade-in.
                    ActionDirectiveGameMenu.Active = false;
                    ActionDirectiveGameMenu.Hide();
                    break;
                case GameMenuActionType.DisplayMenu:
                    ActionDirectiveGameMenu.Active = true;
                    ActionDirectiveGameMenu.Display();
                    break;

                case GameMenuActionType.AddAllowedPlayer:
                    Player p = initiator;
                    // Guards against duplicates, because GameMenu.Process handles every entry of
                    // PlayerAllowedInput and a repeated player would have each press applied
                    // twice.
                    bool containsPlayer = false;
                    foreach (Player play in ActionDirectiveGameMenu.PlayerAllowedInput)
                    {
                        if (play == p)
                        {
                            containsPlayer = true;
                        }
                    }
                    if (!containsPlayer)
                    {
                        ActionDirectiveGameMenu.AddAllowedInput(p);
                    }
                    break;
//Not applicable.
                case GameMenuActionType.LogPlayerIn:
                    break;
//Not applicable.
                case GameMenuActionType.LogPlayerOut:
                    break;
                
                case GameMenuActionType.ChangeCurrentSelection:
                    // The index is used as given, and the highlight actions run for PlayerAlpha
                    // rather than for the initiator.
                    ActionDirectiveGameMenu.CurrentSelection = ActionDirectiveInteger;
                    ActionDirectiveGameMenu.HighlightSelections(PlayerManager.PlayerAlpha);
                    break;
                case GameMenuActionType.MoveCursor:
                    // Cursor and menu moves target the owning item's menu, not
                    // ActionDirectiveGameMenu; Integer picks the cursor by its index in
                    // MenuCursors.
                    Owner.MenuOwner.MenuCursors[ActionDirectiveInteger].MoveToPosition(ActionDirectiveVector2);
                    break;
                case GameMenuActionType.MoveMenu:
                    Owner.MenuOwner.MoveToPosition(ActionDirectiveVector2);
                    break;

                case GameMenuActionType.PlayAnimation:
                    // Integer selects the animation on the owning item.
                    Owner.Animation.Play(ActionDirectiveInteger, true);
                    break;
                case GameMenuActionType.StopAnimation:
                    Owner.Animation.Stop();
                    break;
                case GameMenuActionType.ChangeAnimation:
                    Owner.Animation.ChangeAnimation(ActionDirectiveInteger, true);
                    break;
                case GameMenuActionType.ChangeScale:
                    Owner.Scale = ActionDirectiveVector2;
                    break;
                case GameMenuActionType.ChangeVisible:
                    Owner.Visible = ActionDirectiveBool;
                    break;
                case GameMenuActionType.ChangeVisibility:
                    // When this action sits in an item's CondUnknown list, its Float also caps how
                    // far GameMenu fades that item in.
                    Owner.Visibility = ActionDirectiveFloat;
                    break;

//Not applicable.
                case GameMenuActionType.SelectSaveDevice:
                    break;
//Not applicable.
                case GameMenuActionType.ReloadSaveDevice:
                    break;
                case GameMenuActionType.ResetSharedData:
                    break;

                case GameMenuActionType.PlaySound:
                    AudioManager.PlaySoundEffect(ActionDirectiveString);
                    break;
                    case GameMenuActionType.PlayMusic:
                    AudioManager.PlayMusic(ActionDirectiveString);
                    break;
                case GameMenuActionType.PauseMusic:
                    AudioManager.PauseMusic(ActionDirectiveString);
                    break;
                case GameMenuActionType.SetGlobalMusicVolume:
                    // Integer is passed on as the volume value itself.
                    AudioManager.SetGlobalMusicVolume(ActionDirectiveInteger);
                    break;
                case GameMenuActionType.IncrementUserSoundEffectsVolume:
                    // Integer is added to the current user volume, so a negative value lowers it.
                    AudioManager.SetUserSoundEffectVolume(AudioManager.UserSoundEffectVolume + ActionDirectiveInteger);
                    break;
                case GameMenuActionType.IncrementUserMusicVolume:
                    AudioManager.SetUserMusicVolume(AudioManager.UserMusicVolume + ActionDirectiveInteger);
                    break;
                case GameMenuActionType.SetPlayerAlphaBetaGammaDelta:
                    break;
                case GameMenuActionType.SetPlayerNextAvailableAlphaBetaGammaDelta:
                    break;
//Not applicable.
                case GameMenuActionType.LoadPlayerData:
                    break;
//Not applicable.
                case GameMenuActionType.SavePlayerData:
                    break;
//Not applicable.
                case GameMenuActionType.DeletePlayerData:
                    break;

                case GameMenuActionType.RemoveAllImageEffects:
                    break;
                case GameMenuActionType.ColorImage:
                    break;
                case GameMenuActionType.FadeImage:
                    break;

                case GameMenuActionType.StopSound:
                    break;
                case GameMenuActionType.StopMusic:
                    break;
                case GameMenuActionType.StopAllSounds:
                    break;
                case GameMenuActionType.StopAllMusic:
                    break;
                case GameMenuActionType.SetGlobalSoundEffectsVolume:
                    break;
            }
        }
        //Typically called when there is an error in the purchasing process; bad CignedInGamer, not signed in to live, etc.
        public void PurchaseError()
        {
            switch (GameProperties.GameName)
            {
                default:
                    break;
                case "FastByte":
                    break;
                case "Jemboree":
                    break;
            }
        }
        #endregion
    }
}
