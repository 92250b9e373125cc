/*
 * Builds the dialogue scene as a GUI scene whose controller takes input from PlayerAlpha and reads
 * one DialogueScript for each line of Content/Dialogue/Dialogue01.txt, in file order. It then adds
 * a window, two avatars and one scenery image, and wires three sections through enter and exit
 * action lists. The exit of section 0 moves to section 1, and the exit of section 1 moves to
 * section 2. The exit of section 2 ends the dialogue, reverts to the last active scene, deletes
 * the dialogue and unloads this scene by its name. Section 0's enter actions are run before the
 * scene is returned.
 */
#region Using Statements
using System;
using System.IO;
using Microsoft.Xna.Framework;
using MRPG.Dialogue;
#endregion

namespace MRPG.Screens
{
    /// <summary>
    /// The dialogue scene opened by the Dialogue event of the first level, Dungeon1Level5, to which it returns
    /// </summary>
    public static class DialogueScreen
    {
        /// <summary>
        /// Builds the dialogue scene: its controller, window, avatars and scenery, with one section a line of its script file
        /// </summary>
        public static Scene Create()
        {
            Scene scene = new Scene(ScenePlacementType.GUI);
            // SceneFactory builds this scene for the code "Dialogue01", and the last UNLOADSCENE
            // action is given scene.Name, so the two must stay equal.
            scene.Name = "Dialogue01";
            scene.Cameras.Add(new Camera2D(scene));

            #region Controller and script
            DialogueController controller = new DialogueController(scene);
            controller.Active = true;
            controller.AllowedInput.Add(PlayerManager.PlayerAlpha);
            // Set before the avatars are created, because both are given this layer.
            controller.DefaultAvatarLayer = 5;
            foreach (string line in File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "Content", "Dialogue", "Dialogue01.txt")))
                controller.DialogueScripts.Add(new DialogueScript(line));
            // Called only once every script line has been added; the enter and exit lists indexed
            // 0 to 2 below are used only after this call.
            controller.CreateBlankActionSets();
            #endregion

            #region Window, avatars and scenery
            new DialogueWindow(scene, controller, "Images\\\\Dialogue\\\\dialogueWindow", "Fonts\\\\fontGame", "Images\\\\Dialogue\\\\dialogueContinue", new Vector2(0, 360), new Vector2(-760, 250), new Vector2(760, 450), 1500f, 2);
            // Avatar index 0 is the hero on the left and index 1 the guide on the right; the
            // AvatarSetDark and AvatarSetFullColor actions address them by these indices.
            controller.DialogueAvatars.Add(new DialogueAvatar(scene, "Images\\\\Dialogue\\\\avatarHero", new Vector2(-660, 20), controller.DefaultAvatarLayer));
            controller.DialogueAvatars.Add(new DialogueAvatar(scene, "Images\\\\Dialogue\\\\avatarGuide", new Vector2(660, 20), controller.DefaultAvatarLayer));
            foreach (DialogueAvatar avatar in controller.DialogueAvatars)
                avatar.Visible = true;
            // Scenery object 0, the index the SceneryFade actions use.
            controller.DialogueScenery.Add(new DialogueSceneObject(scene, controller, "Images\\\\Dialogue\\\\dialogueScenery", Vector2.Zero, 0f, Vector2.One, 0));
            #endregion

            #region Sections
            controller.DialogueActionsEnter[0].Add(new DialogueAction(controller, DialogueActionType.SetOnlyActiveWindow));
            controller.DialogueActionsEnter[0].Add(new DialogueAction(controller, DialogueActionType.DialogueBoxFullVisible));
            controller.DialogueActionsEnter[0].Add(new DialogueAction(controller, DialogueActionType.DialogueTextFullVisible));
            // The scenery fade gets 0.7 here and 0.3 in section 2.
            controller.DialogueActionsEnter[0].Add(new DialogueAction(controller, DialogueActionType.SceneryFade, 0, 0.7f));
            controller.DialogueActionsEnter[0].Add(new DialogueAction(controller, DialogueActionType.AvatarSetDark, 0, 0.4f));
            controller.DialogueActionsEnter[0].Add(new DialogueAction(controller, DialogueActionType.AvatarSetFullColor, 1));
            controller.DialogueActionsEnter[0].Add(new DialogueAction(controller, DialogueActionType.WriteText));
            controller.DialogueActionsExit[0].Add(new DialogueAction(controller, DialogueActionType.ChangeCurrentSection, 1));

            // Section 1 swaps the speakers: the hero is in full colour and the guide is darkened
            // with the same 0.4 used in section 0.
            controller.DialogueActionsEnter[1].Add(new DialogueAction(controller, DialogueActionType.AvatarSetFullColor, 0));
            controller.DialogueActionsEnter[1].Add(new DialogueAction(controller, DialogueActionType.AvatarSetDark, 1, 0.4f));
            controller.DialogueActionsEnter[1].Add(new DialogueAction(controller, DialogueActionType.WriteText));
            controller.DialogueActionsExit[1].Add(new DialogueAction(controller, DialogueActionType.ChangeCurrentSection, 2));

            controller.DialogueActionsEnter[2].Add(new DialogueAction(controller, DialogueActionType.AvatarSetDark, 0, 0.4f));
            controller.DialogueActionsEnter[2].Add(new DialogueAction(controller, DialogueActionType.AvatarSetFullColor, 1));
            controller.DialogueActionsEnter[2].Add(new DialogueAction(controller, DialogueActionType.SceneryFade, 0, 0.3f));
            // This action carries the scene code Dungeon1Level5, the level this dialogue is opened
            // from.
            controller.DialogueActionsEnter[2].Add(new DialogueAction(controller, DialogueActionType.ROUGEPUZZLESetBlockVisibility, "Dungeon1Level5"));
            controller.DialogueActionsEnter[2].Add(new DialogueAction(controller, DialogueActionType.WriteText));
            // These actions run in list order: end the dialogue, revert to the last active scene,
            // delete the dialogue, then unload this scene by name.
            controller.DialogueActionsExit[2].Add(new DialogueAction(controller, DialogueActionType.ENDDIALOGUE));
            controller.DialogueActionsExit[2].Add(new DialogueAction(controller, DialogueActionType.REVERTTOLASTACTIVESCENE));
            controller.DialogueActionsExit[2].Add(new DialogueAction(controller, DialogueActionType.DELETEDIALOGUE));
            controller.DialogueActionsExit[2].Add(new DialogueAction(controller, DialogueActionType.UNLOADSCENE, scene.Name));

            // Section 0 is entered by hand here, so its window, text and avatar states are applied
            // as soon as the scene is built.
            foreach (DialogueAction action in controller.DialogueActionsEnter[0])
                action.Act();
            #endregion

            return scene;
        }
    }
}
