using System.Linq;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;

using MRPG.Event;
using MRPG.Input;

namespace MRPG.GUI
{
    /// <summary>
    /// A class that links to a GameMenu and takes action, if necessary.
    /// </summary>
    public class PurchaseCheck : MRPGObject
    {
        /// <summary>Whether or not the PurchaseCheck is active or not.</summary>
        public bool Active;

        /// <summary>Bool saying that the game has been purchased or not.</summary>
        bool isPurchased;

        /// <summary>The action that the PurchaseCheck links to.</summary>
        PurchaseCheckActionType purchaseActionType;

        /// <summary>The GameMenu that the PurchaseCheck links to.</summary>
        GameMenu menu;

        /// <summary>An MRPGDrawableObject that is drawn when the game is in trial mode.</summary>
        public MRPGDrawableObject warningImage;

        /// <summary>An MRPGDrawableObject that is drawn when the game is purchased.</summary>
        MRPGDrawableObject thankYouImage;

        /// <summary>A string for the SceneToLoad name used when the game is purchased and the purchaseActionType is ThankYouScene.</summary>
        string thankYouScene;

        /// <summary>The constructor which takes a Scene and a PurchaseCheckActionType.</summary>
        /// <param name="s">The scene to refer to.</param>
        /// <param name="type">The type of action for the PurchaseCheck.</param>
        public PurchaseCheck(Scene s, PurchaseCheckActionType type)
        {
            // Active starts false, so Process does nothing until another object turns it on.
            Owner = s;

            // Purchase state is captured here, and Process reacts only to a later change from
            // trial to full.
            isPurchased = !(Guide.IsTrialMode);

            purchaseActionType = type;

            Initialize();
        }

        /// <summary>The constructor which takes a Scene, a PurchaseCheckActionType, and a GameMenu.</summary>
        /// <param name="s">The scene to refer to.</param>
        /// <param name="type">The type of action for the PurchaseCheck.</param>
        /// <param name="menuToAlter">The GameMenu which the PurchaseCheck will alter, based on its Action Type.</param>
        public PurchaseCheck(Scene s, PurchaseCheckActionType type, GameMenu menuToAlter) : this(s, type)
        {
            menu = menuToAlter;
        }

        /// <summary>The constructor which takes a Scene, a PurchaseCheckActionType, a GameMenu, and an MRPGDrawableObject.</summary>
        /// <param name="s">The scene to refer to.</param>
        /// <param name="type">The type of action for the PurchaseCheck.</param>
        /// <param name="menuToAlter">The GameMenu which the PurchaseCheck will alter, based on its Action Type.</param>
        /// <param name="drawObject">The MRPGDrawableObject which the thank you MRPGDrawableObject.</param>
        public PurchaseCheck(Scene s, PurchaseCheckActionType type, GameMenu menuToAlter, MRPGDrawableObject drawObject)
            : this(s, type)
        {
            menu = menuToAlter;

            thankYouImage = drawObject;
        }

        /// <summary>The constructor which takes a Scene, a PurchaseCheckActionType, and an MRPGDrawableObject.</summary>
        /// <param name="s">The scene to refer to.</param>
        /// <param name="type">The type of action for the PurchaseCheck.</param>
        /// <param name="drawObject">The MRPGDrawableObject which the thank you MRPGDrawableObject.</param>
        public PurchaseCheck(Scene s, PurchaseCheckActionType type, MRPGDrawableObject drawObject) : this(s, type)
        {
            thankYouImage = drawObject;
        }

        /// <summary>The constructor which takes a Scene, a PurchaseCheckActionType, and a string.</summary>
        /// <param name="s">The scene to refer to.</param>
        /// <param name="type">The type of action for the PurchaseCheck.</param>
        /// <param name="thankYouSceneName">The name of the thank you scene to load if the game is purchased.</param>
        public PurchaseCheck(Scene s, PurchaseCheckActionType type, string thankYouSceneName)
            : this(s, type)
        {
            thankYouScene = thankYouSceneName;
        }

        /// <summary>The process call which evalutes the state of the GameMenu vs the state of the game with the determined ActionType.</summary>
        public override void Process()
        {
            if (Active)
            {
                if (!isPurchased && !(Guide.IsTrialMode))
                {
                    // This is set before acting, so the purchase action runs only once.
                    isPurchased = true;

                    switch (purchaseActionType)
                    {
                        case PurchaseCheckActionType.Nothing:
                            break;
                        // These menu types need the menu constructors; without a menu this throws.
                        // Both variants do the same work here.
                        case PurchaseCheckActionType.PurchaseUnselectable:
                            // The first item is selected and all items are made selectable again
                            // before the highlight is redrawn for the alpha player.
                            menu.SetSelection(0);
                            menu.ResetSelectability();

                            menu.HighlightSelections(PlayerManager.PlayerAlpha);
                            break;
                        case PurchaseCheckActionType.PurchaseUnselectableImageDisplay:
                            menu.SetSelection(0);
                            menu.ResetSelectability();

                            menu.HighlightSelections(PlayerManager.PlayerAlpha);
                            break;
                        // This needs the name from the string constructor. The thank-you scene is
                        // loaded for the alpha player in the Game placement.
                        case PurchaseCheckActionType.ThankYouScene:
                            List<Player> players = new List<Player>();
                            players.Add(PlayerManager.PlayerAlpha);

                            List<int> scenePlacements = new List<int>();
                            scenePlacements.Add((int)ScenePlacementType.Game);

                            SceneToLoad thankYouSceneToLoad = new SceneToLoad(thankYouScene, players, scenePlacements, false);

                            GameManager.ScenesToLoad.Add(thankYouSceneToLoad);
                            // The owner scene is found by name. If none matches, FirstOrDefault
                            // yields null and null is queued for unload.
                            GameManager.ScenesToUnload.Add(GameManager.Scenes.FirstOrDefault(n => n.Name == Owner.Name));
                            break;
                    }
                }

                // Warning visibility follows the trial state on every active call, even after the
                // purchase action has run.
                if (Guide.IsTrialMode)
                {
                    if (warningImage != null)
                    {
                        warningImage.Visible = true;
                    }
                }
                else
                {
                    if (warningImage != null)
                    {
                        warningImage.Visible = false;
                    }
                }
            }
        }
    }
}
