/*
 * Builds the level select as a GUI scene with one wrapping menu for PlayerAlpha. The menu has one
 * item for each level code from LevelLoader.LevelCodes, sorted by file name, followed by a final
 * "Title" item whose label reads "Back". Selecting any item plays a sound, loads the scene with
 * that item's code and unloads the select by name. Highlighting an item shows its second frame and
 * moves the cursor beside it.
 */
#region Using Statements
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using MRPG.DataAccess;
using MRPG.GUI;
#endregion

namespace MRPG.Screens
{
    /// <summary>
    /// The Enigma Dungeons level select: a menu of the shipped levels, then Back to the title
    /// </summary>
    public static class LevelSelectScreen
    {
        /// <summary>
        /// Builds the level select scene; an item loads its level (or the title) and unloads the select
        /// </summary>
        public static Scene Create()
        {
            Scene scene = new Scene(ScenePlacementType.GUI);
            scene.Name = "EnigmaDungeonsLevelSelect";
            scene.Cameras.Add(new Camera2D(scene));
            new Text(scene, "Fonts\\\\fontGame", TextAlignment.LeftTop, new Vector2(-150, -400), false, 0, false, 0, "Enigma Dungeons");

            GameMenu menu = new GameMenu(scene, new List<Player> { PlayerManager.PlayerAlpha }, new Vector2(0, -250));
            menu.Active = true;
            menu.Wrap = true;

            List<string> codes = LevelLoader.LevelCodes();
            // Appended after the levels, so the last index is Title; the label loop shows "Back"
            // for that index.
            codes.Add("Title");
            for (int i = 0; i < codes.Count; i++)
            {
                // Items are spaced 80 units apart: for i = 2 the offset is (0, 160), which puts
                // the item at (0, -90) below the menu at (0, -250).
                Vector2 relative = new Vector2(0, 80 * i);
                GameMenuItem item = new GameMenuItem(menu, "Images\\\\Enigma Dungeons\\\\levelSelectItem", new SVector2(2, 1), new int[][] { new int[] { 0 }, new int[] { 1 } }, 1, relative, 0);
                item.Actions[(int)GameMenuActionOption.Select].Add(new GameMenuItemAction(item, GameMenuActionType.PlaySound, false, 0, 0f, Vector2.Zero, "MenuSelect"));
                item.Actions[(int)GameMenuActionOption.Select].Add(new GameMenuItemAction(item, GameMenuActionType.LoadScene, false, 0, 0f, Vector2.Zero, codes[i]));
                item.Actions[(int)GameMenuActionOption.Select].Add(new GameMenuItemAction(item, GameMenuActionType.UnloadScene, false, 0, 0f, Vector2.Zero, scene.Name));
                item.Actions[(int)GameMenuActionOption.CondTrue].Add(new GameMenuItemAction(item, GameMenuActionType.ChangeAnimation, false, 1, 0f, Vector2.Zero, ""));
                // Moves the cursor 240 units left of the item, the same offset the cursor is
                // created with.
                item.Actions[(int)GameMenuActionOption.CondTrue].Add(new GameMenuItemAction(item, GameMenuActionType.MoveCursor, false, 0, 0f, relative + new Vector2(-240, 0), ""));
                item.Actions[(int)GameMenuActionOption.CondFalse].Add(new GameMenuItemAction(item, GameMenuActionType.ChangeAnimation, false, 0, 0f, Vector2.Zero, ""));
                // Each label is offset (-140, -20) from its item; every label shows its code
                // except the last, which shows "Back".
                new Text(scene, "Fonts\\\\fontGame", TextAlignment.LeftTop, menu.Position + relative + new Vector2(-140, -20), false, 0, false, 0, i < codes.Count - 1 ? codes[i] : "Back").Layer = 1;
            }
            new GameMenuCursor(menu, "Images\\\\Enigma Dungeons\\\\levelSelectCursor", new SVector2(1), new int[][] { new int[] { 0 } }, 1, false, new Vector2(-240, 0), 10f);
            // Starts the menu on the first level.
            menu.SetSelection(0);

            return scene;
        }
    }
}
