using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using MRPG;
using MRPG.RougePuzzle;
namespace MRPG.Dialogue
{
    /// <summary>
    /// Serves as a way for the dialogue system to control a wide variety of data in the game.
    /// </summary>
    public class DialogueAction
    {
        #region Variables

        //The owner
        private DialogueController Owner;
        
        //The type of action
        private DialogueActionType Type;

        //An integer that directs the commmand
        private int ActionDirectiveInteger;

        //A second one for comands that need it
        private int ActionDirectiveInteger2;

        //A float
        private float ActionDirectiveFloat;

        //A string
        private string ActionDirectiveString;

        //A boolean
        private bool ActionDirectiveBool;

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a DialogueAction with float and string arguments
        /// </summary>
        /// <param name="dc">The Dialogue Controller the action is being added to.</param>
        /// <param name="type">The type of action being done.</param>
        /// <param name="adi">The Action Directive Integer.</param>
        /// <param name="adf">The Action Directive Float.</param>
        /// <param name="ads">The Action Directive String.</param>
        public DialogueAction(DialogueController dc, DialogueActionType type, int adi, float adf, string ads)
        {
            // Every other constructor chains here. No constructor sets ActionDirectiveInteger2 or
            // ActionDirectiveBool, so they keep their defaults of 0 and false.
            Owner = dc;
            Type = type;
            ActionDirectiveInteger = adi;
            ActionDirectiveFloat = adf;
            ActionDirectiveString = ads;

        }

        /// <summary>
        /// Initializes a DialogueAction with a float argument
        /// </summary>
        /// <param name="dc">The Dialogue Controller the action is being added to.</param>
        /// <param name="type">The type of action being done.</param>
        /// <param name="adi">The Action Directive Integer.</param>
        /// <param name="adf">The Action Directive Float.</param>
        public DialogueAction(DialogueController dc, DialogueActionType type, int adi, float adf) : this(dc, type, adi, adf, "")
        {

        }

        /// <summary>
        /// Initializes a DialogueAction with an integer argument
        /// </summary>
        /// <param name="dc">The Dialogue Controller the action is being added to.</param>
        /// <param name="type">The type of action being done.</param>
        /// <param name="adi">The Action Directive Integer.</param>
        public DialogueAction(DialogueController dc, DialogueActionType type, int adi) : this(dc, type, adi, 0, "")
        {

        }

        /// <summary>
        /// Initializes a DialogueAction with a float argument
        /// </summary>
        /// <param name="dc">The Dialogue Controller the action is being added to.</param>
        /// <param name="type">The type of action being done.</param>
        /// <param name="adf">The Action Directive Float.</param>
        public DialogueAction(DialogueController dc, DialogueActionType type, float adf) : this(dc, type, 0, adf, "")
        {

        }

        /// <summary>
        /// Initializes a DialogueAction with a string
        /// </summary>
        /// <param name="dc">The Dialogue Controller the action is being added to.</param>
        /// <param name="type">The type of action being done.</param>
        /// <param name="ads">The Action Directive String.</param>
        public DialogueAction(DialogueController dc, DialogueActionType type, string ads) : this(dc, type, 0, 0, ads)
        {

        }

        /// <summary>
        /// Initializes a DialogueAction with no additional arguments.
        /// </summary>
        /// <param name="dc">The Dialogue Controller the action is being added to.</param>
        /// <param name="type">The type of action being done.</param>
        public DialogueAction(DialogueController dc, DialogueActionType type) : this(dc, type, 0, 0, "")
        {

        }

        #endregion

        #region Function Calls
        /// <summary>
        /// Sends commands to the Dialogue Controller
        /// </summary>
        public void Act()
        {
            // Dispatches on Type. Integer directives index straight into the owner's lists with no
            // bounds check. A type with no case here does nothing.
            switch (Type)
            {
                //Writes text on the active dialogue box as well as some instruction for updating
                case DialogueActionType.WriteText:

                    // Reads the script of the current section, so a ChangeCurrentSection action
                    // must run before this one for the new text to appear.
                    Owner.DialogueWindows[Owner.CurrentWindow].text.NewText(Owner.DialogueScripts[Owner.CurrentDialogueSection].Script);

                    break;

                //Selects an avatar and causes it to dim
                case DialogueActionType.AvatarSetDark:

                    // ActionDirectiveFloat is the percentage handed to PercentColor, and
                    // ActionDirectiveInteger picks the avatar.
                    Owner.DialogueAvatars[ActionDirectiveInteger].ObjectColor = Operators.PercentColor(Color.White, ActionDirectiveFloat);

                    break;

                //Selects an avatar and restores it to full color
                case DialogueActionType.AvatarSetFullColor:

                    Owner.DialogueAvatars[ActionDirectiveInteger].ObjectColor = Color.White;

                    break;

                //Fades a selected scenery to a (highly likely to be) predetermined visibility
                case DialogueActionType.SceneryFade:

                    // This only sets the target. DialogueSceneObject.Process then steps visibility
                    // toward it each frame, so a change from 1 to 0.4 at the default speed of 0.01
                    // takes about 60 frames.
                    Owner.DialogueScenery[ActionDirectiveInteger].visibilitySet = ActionDirectiveFloat;

                    break;

                //Restores a dialogue box's visibility to full
                case DialogueActionType.DialogueBoxFullVisible:
                    // Both the flag and the level are set because Draw checks the flag before
                    // anything else.
                    Owner.DialogueWindows[Owner.CurrentWindow].Visible = true;
                    Owner.DialogueWindows[Owner.CurrentWindow].Visibility = 1;

                    break;

                //Restores the text in the active dialogue box text's visibility to full
                case DialogueActionType.DialogueTextFullVisible:
                    Owner.DialogueWindows[Owner.CurrentWindow].text.Visible = true;
                    Owner.DialogueWindows[Owner.CurrentWindow].text.Visibility = 1;
                    break;

                //Ensures only one dialogue box menu is active at the time--useful for when running between different dialogue boxes
                case DialogueActionType.SetOnlyActiveWindow:
                    // All windows are cleared first because the current window is also in this
                    // list. Doing it the other way round would switch it straight back off.
                    foreach (DialogueWindow dw in Owner.DialogueWindows)
                    {
                        dw.ActiveInput = false;
                    }

                    Owner.DialogueWindows[Owner.CurrentWindow].ActiveInput = true;
                    break;

                case DialogueActionType.ChangeCurrentSection:
                    // No range check is made here. The index is used on the next WriteText.
                    Owner.CurrentDialogueSection = ActionDirectiveInteger;
                    break;


                case DialogueActionType.ROUGEPUZZLESetBlockVisibility:
                    // ActionDirectiveString names the scene. If no matching RougePuzzleController
                    // is found, the 'as' cast gives null and the loop below throws.
                    RougePuzzleController r = GameManager.SearchSceneForFirstObjectName(ActionDirectiveString, "RougePuzzleController") as RougePuzzleController;

                    foreach (RougePuzzleAvatar rpa in r.Occupants)
                    {
                        if (rpa.Type == RougePuzzleAvatarType.Block)
                        {
                            // Only Block occupants are dimmed to half. Other occupants are left as
                            // they are.
                            rpa.Visibility = .5f;
                        }
                    }

                    break;

                case DialogueActionType.ENDDIALOGUE:
                    // This only deactivates the controller. Use DELETEDIALOGUE to call
                    // DeleteDialogue.
                    Owner.Active = false;
                    break;

                case DialogueActionType.DELETEDIALOGUE:
                    Owner.DeleteDialogue();
                    break;


                case DialogueActionType.LOADSCENE:
                    // Exactly one player is sent: the player at index ActionDirectiveInteger,
                    // paired with the number in ActionDirectiveInteger2.
                    List<Player> players = new List<Player>();
                    players.Add(PlayerManager.Players[ActionDirectiveInteger]);

                    List<int> playerNums = new List<int>();
                    playerNums.Add(ActionDirectiveInteger2);



                    SceneToLoad scene = new SceneToLoad(ActionDirectiveString, players, playerNums, ActionDirectiveBool);
                    // The scene is queued on GameManager, not loaded at this point.
                    GameManager.ScenesToLoad.Add(scene);
                    
                    break;

                case DialogueActionType.UNLOADSCENE:

                    // If no scene has this name, FirstOrDefault adds null to the unload queue.
                    GameManager.ScenesToUnload.Add(GameManager.Scenes.FirstOrDefault(n => n.Name == ActionDirectiveString));

                    break;

                case DialogueActionType.REVERTTOLASTACTIVESCENE:

                    PlayerManager.PlayerAlpha.ChangeToLastInactiveScene();

                    break;
            }
        }
        #endregion
    }
}
