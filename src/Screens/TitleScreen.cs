/*
 * Builds the title as a GUI scene with music, a background, a particle emitter and two menus for
 * PlayerAlpha, both at (0, 100): the main menu and the options menu. The options menu is built
 * hidden, and the two menus swap through HideMenu and DisplayMenu actions on the options item and
 * on the options Back item. With no save device, the press start directive is reset; otherwise the
 * main menu is activated at once with its selectability reset. CreateItem gives every item the
 * same highlight, cursor, dimming and select sound, and AddAction is the short form for actions
 * that carry only an integer and a string.
 */
#region Using Statements
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using MRPG.GUI;
#endregion

namespace MRPG.Screens
{
    /// <summary>
    /// The title scene: press start, the main menu and the options menu
    /// </summary>
    public static class TitleScreen
    {
        /// <summary>
        /// Builds the title scene; once a save device is chosen it opens on the main menu
        /// </summary>
        public static Scene Create()
        {
            Scene scene = new Scene(ScenePlacementType.GUI);
            scene.Name = "Title";
            scene.Cameras.Add(new Camera2D(scene));
            // Press start also plays TitleMusic through its own PlayMusic action.
            AudioManager.PlayMusic("TitleMusic");

            new Image(scene, "Images\\\\Title\\\\background", Vector2.Zero, 0f, Vector2.One).Layer = -1;
            new ParticleEmitter(scene, "Images\\\\Title\\\\particle", new SVector2(1), Vector2.Zero, 1, Vector2.One, 0f, 240, 40, 0, 1, 3, 10, new Vector2(960, 540), 0f, 0f,
                new List<ImageEffect> { new ImageEffect(null, ImageEffectType.PositionRandomVelocityDirection, true, true, 0, 1, 2, 0, 6, Vector2.Zero, "", Color.White), ImageEffectCreator.LinearFade(null, true, 0.004f, 0f) });

            #region Main Menu
            GameMenu menu = new GameMenu(scene, new List<Player> { PlayerManager.PlayerAlpha }, new Vector2(0, 100));
            // Fade is the display and hide type for this menu, and the options menu below uses the
            // same type.
            menu.CreateDisplayHideType(GameMenuDisplayHideType.Fade);
            menu.Wrap = true;
            // The cursor offset (-260, -160) equals CreateItem's 260 units left of the first item
            // at (0, -160), so the cursor starts beside Play.
            new GameMenuCursor(menu, "Images\\\\Menus\\\\cursor", new SVector2(1), new int[][] { new int[] { 0 } }, 1, false, new Vector2(-260, -160), 10f);

            GameMenuItem play = CreateItem(menu, "Images\\\\Menus\\\\play", new Vector2(0, -160));
            // The load is added before the unload; "Title" matches scene.Name, so this scene is
            // the one unloaded.
            AddAction(play, GameMenuActionOption.Select, GameMenuActionType.LoadScene, 0, "EnigmaDungeonsLevelSelect");
            AddAction(play, GameMenuActionOption.Select, GameMenuActionType.UnloadScene, 0, "Title");
            GameMenuItem optionsItem = CreateItem(menu, "Images\\\\Menus\\\\options", new Vector2(0, -80));
            GameMenuItem highScores = CreateItem(menu, "Images\\\\Menus\\\\highScores", new Vector2(0, 0));
            AddAction(highScores, GameMenuActionOption.Select, GameMenuActionType.LoadScene, 0, "HighScores");
            AddAction(highScores, GameMenuActionOption.Select, GameMenuActionType.UnloadScene, 0, "Title");
            GameMenuItem purchaseItem = CreateItem(menu, "Images\\\\Menus\\\\purchase", new Vector2(0, 80));
            // Makes the purchase item depend on trial mode; the PurchaseCheck below is tied to
            // this menu with PurchaseUnselectable.
            purchaseItem.SelectabilityType = GameMenuSelectabilityDependancyType.TrialMode;
            AddAction(purchaseItem, GameMenuActionOption.Select, GameMenuActionType.PURCHASEGAME, 0, "");
            GameMenuItem exit = CreateItem(menu, "Images\\\\Menus\\\\exit", new Vector2(0, 160));
            AddAction(exit, GameMenuActionOption.Select, GameMenuActionType.ENDGAME, 0, "");

            // The main menu items and cursor start hidden with Visible set to false, while the
            // options menu below uses a Visibility of 0.
            foreach (GameMenuItem item in menu.MenuItems)
                item.Visible = false;
            menu.MenuCursors[0].Visible = false;
            #endregion

            #region Options Menu
            GameMenu options = new GameMenu(scene, new List<Player> { PlayerManager.PlayerAlpha }, new Vector2(0, 100));
            options.CreateDisplayHideType(GameMenuDisplayHideType.Fade);
            options.Wrap = true;
            new GameMenuCursor(options, "Images\\\\Menus\\\\cursor", new SVector2(1), new int[][] { new int[] { 0 } }, 1, false, new Vector2(-410, -120), 10f);

            GameMenuItem soundEffects = CreateItem(options, "Images\\\\Options\\\\soundEffects", new Vector2(-150, -120));
            AddAction(soundEffects, GameMenuActionOption.Right, GameMenuActionType.IncrementUserSoundEffectsVolume, 1, "");
            AddAction(soundEffects, GameMenuActionOption.Left, GameMenuActionType.IncrementUserSoundEffectsVolume, -1, "");
            GameMenuItem music = CreateItem(options, "Images\\\\Options\\\\music", new Vector2(-150, -40));
            AddAction(music, GameMenuActionOption.Right, GameMenuActionType.IncrementUserMusicVolume, 1, "");
            AddAction(music, GameMenuActionOption.Left, GameMenuActionType.IncrementUserMusicVolume, -1, "");
            GameMenuItem debug = CreateItem(options, "Images\\\\Options\\\\debug", new Vector2(-150, 40));
            AddAction(debug, GameMenuActionOption.Select, GameMenuActionType.DISPLAYDEBUG, 0, "");
            GameMenuItem back = CreateItem(options, "Images\\\\Options\\\\back", new Vector2(-150, 120));
            // Back's Select list runs in order: the select sound from CreateItem, saving shared
            // data, then the menu swap and selection change added further down.
            AddAction(back, GameMenuActionOption.Select, GameMenuActionType.SaveSharedData, 0, "");

            // Twelve animations of one frame each, 0 to 11, one for each cell of the 12 by 1
            // digits sheet.
            int[][] digits = Enumerable.Range(0, 12).Select(i => new int[] { i }).ToArray();
            // The two volume displays sit at x = 250 on the rows of the sound effects item (-120)
            // and the music item (-40).
            new GameMenuPreferenceSettingsDisplay(scene, options, PreferenceSettingsType.SoundEffectsVolumePercent, "Images\\\\Options\\\\digits", new SVector2(12, 1), digits, 1, new Vector2(250, -120), 2);
            new GameMenuPreferenceSettingsDisplay(scene, options, PreferenceSettingsType.MusicVolumePercent, "Images\\\\Options\\\\digits", new SVector2(12, 1), digits, 1, new Vector2(250, -40), 2);

            foreach (GameMenuItem item in options.MenuItems)
                item.Visibility = 0;
            foreach (GameMenuPreferenceSettingsDisplay display in options.PreferenceSettingsDisplay)
                display.Visibility = 0;
            options.MenuCursors[0].Visibility = 0;
            #endregion

            // Hides the main menu before displaying the options menu; Back does the same in
            // reverse.
            optionsItem.Actions[(int)GameMenuActionOption.Select].Add(new GameMenuItemAction(optionsItem, GameMenuActionType.HideMenu, menu));
            optionsItem.Actions[(int)GameMenuActionOption.Select].Add(new GameMenuItemAction(optionsItem, GameMenuActionType.DisplayMenu, options));
            back.Actions[(int)GameMenuActionOption.Select].Add(new GameMenuItemAction(back, GameMenuActionType.HideMenu, options));
            back.Actions[(int)GameMenuActionOption.Select].Add(new GameMenuItemAction(back, GameMenuActionType.DisplayMenu, menu));
            // Added after the swap back, so the options menu's selection changes only once the
            // main menu is displayed again.
            back.Actions[(int)GameMenuActionOption.Select].Add(new GameMenuItemAction(back, GameMenuActionType.ChangeCurrentSelection, options));

            #region Press Start
            PurchaseCheck purchase = new PurchaseCheck(scene, PurchaseCheckActionType.PurchaseUnselectable, menu);
            // The trial notice image starts hidden.
            purchase.warningImage = new Image(scene, "Images\\\\Title\\\\trialNotice", new Vector2(0, 460), 0f, Vector2.One);
            purchase.warningImage.Visible = false;

            PressStartDirective pressStart = new PressStartDirective(scene, menu, purchase, "Images\\\\Title\\\\pressStart", new Vector2(0, 250), 0f, Vector2.One, new SVector2(1), new int[][] { new int[] { 0 } }, 1, false);
            pressStart.Effects.Add(ImageEffectCreator.PressStartFade(pressStart, 2, 0.02f));
            pressStart.Actions.Add(new GameMenuItemAction(null, GameMenuActionType.PlayMusic, false, 0, 0f, Vector2.Zero, "TitleMusic"));

            // With no save device, press start is reset and the main menu stays inactive;
            // otherwise press start is hidden and the menu and purchase check are activated
            // directly.
            if (DataManager.SaveDevice == null)
            {
                pressStart.ResetPressStart();
            }
            else
            {
                pressStart.Visible = false;
                menu.Active = true;
                purchase.Active = true;
                menu.ResetSelectability();
            }
            #endregion

            // Both menus start on their first item: Play and sound effects.
            menu.SetSelection(0);
            options.SetSelection(0);
            return scene;
        }

        /// <summary>
        /// Adds a two frame menu item that shows its second frame and takes the cursor while highlighted, and is dimmed while unselectable
        /// </summary>
        static GameMenuItem CreateItem(GameMenu menu, string image, Vector2 relPos)
        {
            // Each item uses two frames in one row: frame 0 normal and frame 1 highlighted.
            GameMenuItem item = new GameMenuItem(menu, image, new SVector2(2, 1), new int[][] { new int[] { 0 }, new int[] { 1 } }, 1, relPos, 2);
            AddAction(item, GameMenuActionOption.CondTrue, GameMenuActionType.ChangeAnimation, 1, "");
            // The cursor goes 260 units left of the item, matching both cursors' starting offsets
            // for their first items.
            item.Actions[(int)GameMenuActionOption.CondTrue].Add(new GameMenuItemAction(item, GameMenuActionType.MoveCursor, false, 0, 0f, relPos + new Vector2(-260, 0), ""));
            AddAction(item, GameMenuActionOption.CondFalse, GameMenuActionType.ChangeAnimation, 0, "");
            // The CondUnknown list sets the item's visibility to 0.4.
            item.Actions[(int)GameMenuActionOption.CondUnknown].Add(new GameMenuItemAction(item, GameMenuActionType.ChangeVisibility, false, 0, 0.4f, Vector2.Zero, ""));
            AddAction(item, GameMenuActionOption.Select, GameMenuActionType.PlaySound, 0, "MenuSelect");
            return item;
        }

        /// <summary>
        /// Adds an action with an integer and a string directive to a menu item
        /// </summary>
        static void AddAction(GameMenuItem item, GameMenuActionOption option, GameMenuActionType type, int adi, string ads)
        {
            // The remaining action arguments are always false, 0f and Vector2.Zero.
            item.Actions[(int)option].Add(new GameMenuItemAction(item, type, false, adi, 0f, Vector2.Zero, ads));
        }
    }
}
