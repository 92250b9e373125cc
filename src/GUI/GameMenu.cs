/*
 * Runs a selectable menu for a scene. Each Process call reads keyboard and controller input, moves
 * the selection through MenuItems and fires the action lists stored on the items, then advances
 * the menu's fade and slide. Items add themselves to MenuItems when they are built. Every effect
 * of navigation comes from running the GameMenuItemAction list picked by a GameMenuActionOption
 * index, so the behaviour lives in those actions rather than here. Input is read only while Active
 * is set, but fading and movement keep running, which lets a deactivated menu finish fading out.
 * Display and Hide only start a fade after CreateDisplayHideType has chosen Fade.
 */
#region Using Statements
using System;
using System.Collections.Generic;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

using MRPG.Input;
#endregion

namespace MRPG.GUI
{
    /// <summary>
    /// A game menu is an organized system of menu items.
    /// </summary>
    public class GameMenu : MRPGObject
    {
        #region Variables
        //Attributes.
        public bool Active;

        /// <summary>
        /// Players whose controllers may drive the menu. The constructor keeps the caller's list
        /// itself, so AddAllowedInput also changes that list. A player listed twice has each press
        /// handled twice, because Process loops over every entry.
        /// </summary>
        public List<Player> PlayerAllowedInput;

        /// <summary>
        /// Filled by the GameMenuItem constructor, so items sit in the order they were built.
        /// Process expects at least one item once Select, Left or Right can fire.
        /// </summary>
        public List<GameMenuItem> MenuItems;
        public List<GameMenuCursor> MenuCursors;
        public List<GameMenuPreferenceSettingsDisplay> PreferenceSettingsDisplay;
        /// <summary>
        /// Index into MenuItems of the highlighted item. Next and Previous keep it on a selectable
        /// item wherever one can be reached.
        /// </summary>
        public int CurrentSelection;

        /// <summary>
        /// Only Fade is acted on here; with any other value, Display, Hide and the fade step in
        /// Process do nothing.
        /// </summary>
        private GameMenuDisplayHideType DisplayHideType;
        /// <summary>
        /// Set by Hide and Display, one at a time. Process fades everything down while HideMenu is
        /// set and up while DisplayMenu is set.
        /// </summary>
        private bool HideMenu;
        private bool DisplayMenu;

        /// <summary>
        /// When set, moving past either end of MenuItems jumps to the other end; when clear, the
        /// selection stops at the end.
        /// </summary>
        public bool Wrap;

        public Vector2 Position;
        #endregion

        #region Methods
        //Constructors.
        public GameMenu(Scene s, List<Player> allowed, Vector2 position)
        {
            Owner = s;
            // No input is read until a caller or a DisplayMenu action sets Active.
            Active = false;

            MenuItems = new List<GameMenuItem>();
            MenuCursors = new List<GameMenuCursor>();
            PreferenceSettingsDisplay = new List<GameMenuPreferenceSettingsDisplay>();

            PlayerAllowedInput = allowed;

            CurrentSelection = 0;

            Position = position;
            // The target equals the start position and the speed is zero, so the menu stays put
            // until both MoveToPosition and MovementSpeed are used.
            positionToMoveTo = position;
            moving = false;
            movementSpeed = 0f;

            // Runs after every field is set, so Initialize sees the lists and the position already
            // in place.
            Initialize();
        }
        /// <summary>
        /// Same as the main constructor, with the menu placed at the origin.
        /// </summary>
        public GameMenu(Scene s, List<Player> allowed)
            : this(s, allowed, Vector2.Zero)
        {
        }

        //Overridden methods.
        //Overrides the MRPG process method.
        public override void Process()
        {
            // Input is read only while Active; the fade and movement steps below run either way.
            if (Active)
            {
                #region Menu Cursor Controls
                //Up arrow key/thumbstick.
                if (InputManager.KeyPressed(Keys.Up))
                {
                    Previous(PlayerManager.PlayerAlpha);
                }
                // A controller counts only if its player is in PlayerManager.Players, is in
                // PlayerAllowedInput, is Active, and has an active scene whose Name equals the
                // owning scene's Name. Matching is by name, so a different scene object with the
                // same name also passes.
                foreach (Player p in PlayerManager.Players)
                {
                    foreach (Player ply in PlayerAllowedInput)
                    {
                        if (p == ply && p.Active)
                        {
                            bool contains = false;
                            foreach (Scene sc in p.ActiveScenes)
                            {
                                if (sc.Name == Owner.Name)
                                {
                                    contains = true;
                                }
                            }
                            if (contains)
                            {
                                // Either the D-pad or the left stick, pressed this frame, moves
                                // the selection up.
                                if (InputManager.ButtonPressed(Buttons.DPadUp, p.XboxPlayer) || InputManager.ButtonPressed(Buttons.LeftThumbstickUp, p.XboxPlayer))
                                {
                                    Previous(p);
                                }
                            }
                        }
                    }
                }

                //Down arrow key/thumbstick.
                if (InputManager.KeyPressed(Keys.Down))
                {
                    Next(PlayerManager.PlayerAlpha);
                }
                foreach (Player p in PlayerManager.Players)
                {
                    foreach (Player ply in PlayerAllowedInput)
                    {
                        if (p == ply && p.Active)
                        {
                            bool contains = false;
                            foreach (Scene sc in p.ActiveScenes)
                            {
                                if (sc.Name == Owner.Name)
                                {
                                    contains = true;
                                }
                            }
                            if (contains)
                            {
                                if (InputManager.ButtonPressed(Buttons.DPadDown, p.XboxPlayer) || InputManager.ButtonPressed(Buttons.LeftThumbstickDown, p.XboxPlayer))
                                {
                                    Next(p);
                                }
                            }
                        }
                    }
                }

                //Enter key/A button.
                if (InputManager.KeyPressed(Keys.Enter))
                {
                    Select(PlayerManager.PlayerAlpha);
                }
                foreach (Player p in PlayerManager.Players)
                {
                    foreach (Player ply in PlayerAllowedInput)
                    {
                        if (p == ply && p.Active)
                        {
                            bool contains = false;
                            foreach (Scene sc in p.ActiveScenes)
                            {
                                if (sc.Name == Owner.Name)
                                {
                                    contains = true;
                                }
                            }
                            if (contains)
                            {
                                if (InputManager.ButtonPressed(Buttons.A, p.XboxPlayer) || InputManager.ButtonPressed(Buttons.Start, p.XboxPlayer))
                                {
                                    Select(p);
                                }
                            }
                        }
                    }
                }

                // Right and Left exclude each other: while a Left repeat is in progress the whole
                // Right block is skipped, and the reverse holds below.
                if (Decrement == false)
                {
                    //Right arrow key/D-pad.
                    if (InputManager.KeyPressed(Keys.Right))
                    {
                        // A fresh press restarts the repeat. The count is set to 0 so the first
                        // Right actions fire in this same frame, and the interval starts again
                        // from 200.
                        Increment = true;
                        IncrementDecrementCountFrom = 200;
                        IncrementDecrementCount = 0;
                        // The Right actions run for whichever player last started the repeat, even
                        // if a different source keeps it held.
                        IncrementDecrementPlayer = PlayerManager.PlayerAlpha;
                    }

                    foreach (Player p in PlayerManager.Players)
                    {
                        foreach (Player ply in PlayerAllowedInput)
                        {
                            if (p == ply && p.Active && p.ActiveScenes.Exists(sc => sc.Name == Owner.Name))
                            {
                                if (InputManager.ButtonPressed(Buttons.DPadRight, p.XboxPlayer) || InputManager.ButtonPressed(Buttons.LeftThumbstickRight, p.XboxPlayer))
                                {
                                    Increment = true;
                                    IncrementDecrementCountFrom = 200;
                                    IncrementDecrementCount = 0;
                                    IncrementDecrementPlayer = p;
                                }
                            }
                        }
                    }

                    if (Increment)
                    {
                        // Collects one held or not-held vote per source. The repeat continues
                        // while any vote is true and ends when none is; an empty list also ends
                        // it.
                        List<bool> increments = new List<bool>();

                        // The keyboard can only add a true vote, never a false one.
                        if (InputManager.KeyDown(Keys.Right))
                        {
                            increments.Add(true);
                        }
                        foreach (Player p in PlayerManager.Players)
                        {
                            foreach (Player ply in PlayerAllowedInput)
                            {
                                // Unlike the press check, the hold check needs no scene match, so
                                // an allowed, active player keeps the repeat going as long as the
                                // button is held.
                                if (p == ply && p.Active)
                                {
                                    if (InputManager.ButtonUp(Buttons.DPadRight, p.XboxPlayer) && InputManager.ButtonUp(Buttons.LeftThumbstickRight, p.XboxPlayer))
                                    {
                                        increments.Add(false);
                                    }
                                    else
                                    {
                                        increments.Add(true);
                                    }
                                }
                            }
                        }

                        // Cleared before the votes are counted, so the repeat ends on the first
                        // call in which nothing is held.
                        Increment = false;

                        foreach (bool inc in increments)
                        {
                            if (inc)
                            {
                                Increment = true;
                            }
                        }

                        if (Increment)
                        {
                            // The gap between fires halves after each fire. The first fire happens
                            // on the press frame (0 becomes -1) and the count restarts at 100.
                            // Later fires come after 100, 50, 25, 12, 6 and 3 calls of Process,
                            // then every 2 calls, because the floor of 2 catches the step where
                            // 3/2 gives 1.
                            IncrementDecrementCount--;
                        
                            if (IncrementDecrementCount <= 0)
                            {
                                IncrementDecrementCountFrom /= 2;
                                if (IncrementDecrementCountFrom <= 2)
                                {
                                    IncrementDecrementCountFrom = 2;
                                }
                                IncrementDecrementCount = IncrementDecrementCountFrom;
                                // Runs the current item's Right list, found by casting
                                // GameMenuActionOption.Right to an index into Actions.
                                foreach (GameMenuItemAction act in MenuItems[CurrentSelection].Actions[(int)GameMenuActionOption.Right])
                                {
                                    act.Act(IncrementDecrementPlayer);
                                }
                            }
                        }
                    }
                }

                // Left mirrors Right, with its own action list and the same acceleration starting
                // from 200.
                if (Increment == false)
                {
                    //Left arrow key/D-pad.
                    if (InputManager.KeyPressed(Keys.Left))
                    {
                        Decrement = true;
                        IncrementDecrementCountFrom = 200;
                        IncrementDecrementCount = 0;
                        IncrementDecrementPlayer = PlayerManager.PlayerAlpha;
                    }

                    foreach (Player p in PlayerManager.Players)
                    {
                        foreach (Player ply in PlayerAllowedInput)
                        {
                            if (p == ply && p.Active && p.ActiveScenes.Exists(sc => sc.Name == Owner.Name))
                            {
                                if (InputManager.ButtonPressed(Buttons.DPadLeft, p.XboxPlayer) || InputManager.ButtonPressed(Buttons.LeftThumbstickLeft, p.XboxPlayer))
                                {
                                    Decrement = true;
                                    IncrementDecrementCountFrom = 200;
                                    IncrementDecrementCount = 0;
                                    IncrementDecrementPlayer = p;
                                }
                            }
                        }
                    }

                    if (Decrement)
                    {
                        List<bool> decrements = new List<bool>();

                        if (InputManager.KeyDown(Keys.Left))
                        {
                            decrements.Add(true);
                        }
                        foreach (Player p in PlayerManager.Players)
                        {
                            foreach (Player ply in PlayerAllowedInput)
                            {
                                if (p == ply && p.Active)
                                {
                                    if (InputManager.ButtonUp(Buttons.DPadLeft, p.XboxPlayer) && InputManager.ButtonUp(Buttons.LeftThumbstickLeft, p.XboxPlayer))
                                    {
                                        decrements.Add(false);
                                    }
                                    else
                                    {
                                        decrements.Add(true);
                                    }
                                }
                            }
                        }

                        // Cleared before counting, exactly as for Right, so releasing every Left
                        // source stops the repeat at once.
                        Decrement = false;

                        foreach (bool dec in decrements)
                        {
                            if (dec)
                            {
                                Decrement = true;
                            }
                        }

                        if (Decrement)
                        {
                            IncrementDecrementCount--;
                        
                            if (IncrementDecrementCount <= 0)
                            {
                                IncrementDecrementCountFrom /= 2;
                                if (IncrementDecrementCountFrom <= 2)
                                {
                                    IncrementDecrementCountFrom = 2;
                                }
                                IncrementDecrementCount = IncrementDecrementCountFrom;
                                foreach (GameMenuItemAction act in MenuItems[CurrentSelection].Actions[(int)GameMenuActionOption.Left])
                                {
                                    act.Act(IncrementDecrementPlayer);
                                }
                            }
                        }
                    }
                }
                #endregion
            }
            

            //Update the fading in/out of the menu.
            switch (DisplayHideType)
            {
                // Each step changes Visibility by 0.01 per Process call and clamps it to 0..1, so
                // a full fade from 1 to 0 or back takes 100 calls.
                case GameMenuDisplayHideType.Fade:
                    {
                        if (HideMenu)
                        {
                            foreach (GameMenuItem mi in MenuItems)
                            {
                                mi.Visibility -= 0.01f;
                                if (mi.Visibility <= 0.0f)
                                {
                                    mi.Visibility = 0.0f;
                                }
                            }
                            foreach (GameMenuCursor mi in MenuCursors)
                            {
                                mi.Visibility -= 0.01f;
                                if (mi.Visibility <= 0.0f)
                                {
                                    mi.Visibility = 0.0f;
                                }
                            }

                            foreach (GameMenuPreferenceSettingsDisplay mi in PreferenceSettingsDisplay)
                            {
                                mi.Visibility -= 0.01f;
                                if (mi.Visibility <= 0.0f)
                                {
                                    mi.Visibility = 0.0f;
                                }
                            }
                        }
                        else
                            if (DisplayMenu)
                            {
                                // Fade-in mirrors fade-out, except for the cap applied to
                                // unselectable items.
                                foreach (GameMenuItem mi in MenuItems)
                                {
                                    mi.Visibility += 0.01f;
                                    if (mi.Visibility >= 1.0f)
                                    {
                                        mi.Visibility = 1.0f;
                                    }

                                    // Unselectable items are capped at the float of each
                                    // ChangeVisibility action in their CondUnknown list, so they
                                    // fade in only to a dimmed level. For example, with a cap of
                                    // 0.4 the item stops at 0.4 while the others reach 1.
                                    if(mi.Selectable == false)
                                    {
                                        foreach (GameMenuItemAction miact in mi.Actions[(int)GameMenuActionOption.CondUnknown])
                                        {
                                            if (miact.Type == GameMenuActionType.ChangeVisibility)
                                            {
                                                if (mi.Visibility >= miact.ActionDirectiveFloat)
                                                {
                                                    mi.Visibility = miact.ActionDirectiveFloat;
                                                }
                                            }
                                        }
                                    }
                                }
                                foreach (GameMenuCursor mi in MenuCursors)
                                {
                                    mi.Visibility += 0.01f;
                                    if (mi.Visibility >= 1.0f)
                                    {
                                        mi.Visibility = 1.0f;
                                    }
                                }

                                foreach (GameMenuPreferenceSettingsDisplay mi in PreferenceSettingsDisplay)
                                {
                                    mi.Visibility += 0.01f;
                                    if (mi.Visibility >= 1.0f)
                                    {
                                        mi.Visibility = 1.0f;
                                    }
                                }
                            }
                    }                    
                    break;
            }

            // Moves each axis separately by movementSpeed per call toward positionToMoveTo and
            // snaps to the target once a step reaches or passes it. For example, going from X 0 to
            // 10 at speed 4 gives X values of 4, 8, then 10. The inequality test stops the
            // stepping once both axes match.
            if (moving == true && positionToMoveTo != Position)
            {
                if (positionToMoveTo.X > Position.X)
                {
                    Position.X += movementSpeed;
                    if (positionToMoveTo.X <= Position.X)
                    {
                        Position.X = positionToMoveTo.X;
                    }
                }
                else
                    if (positionToMoveTo.X < Position.X)
                    {
                        Position.X -= movementSpeed;
                        if (positionToMoveTo.X >= Position.X)
                        {
                            Position.X = positionToMoveTo.X;
                        }
                    }

                if (positionToMoveTo.Y > Position.Y)
                {
                    Position.Y += movementSpeed;
                    if (positionToMoveTo.Y <= Position.Y)
                    {
                        Position.Y = positionToMoveTo.Y;
                    }
                }
                else
                    if (positionToMoveTo.Y < Position.Y)
                    {
                        Position.Y -= movementSpeed;
                        if (positionToMoveTo.Y >= Position.Y)
                        {
                            Position.Y = positionToMoveTo.Y;
                        }
                    }
            }
        }
        //Miscellaneous methods.
        private void Next(Player p)
        {
            // Moves down one item. Past the end it wraps to 0 when Wrap is set, or stays on the
            // last item when it is not.
            CurrentSelection++;
            if (CurrentSelection > MenuItems.Count - 1)
            {
                if (Wrap)
                {
                    CurrentSelection = 0;
                }
                else
                {
                    CurrentSelection--;
                }
            }
            // An unselectable landing item is skipped by recursing onward while there is room to
            // move. At the end without Wrap, it walks back to the nearest selectable item instead.
            // For example, with A and B selectable and C not, starting on B without Wrap, Next
            // lands on C, cannot go further and steps back to B. Only a landing on a selectable
            // item calls HighlightSelections.
            if (!MenuItems[CurrentSelection].Selectable)
            {
                if (Wrap || MenuItems.Count - 1 > CurrentSelection)
                {
                    Next(p);
                }
                else
                {
                    while (CurrentSelection > 0 && !MenuItems[CurrentSelection].Selectable)
                    {
                        CurrentSelection--;
                    }
                }
            }
            else
            {
                HighlightSelections(p);
            }
        }
        private void Previous(Player p)
        {
            // Mirror of Next. Before the start it wraps to the last item when Wrap is set, or
            // stays at 0 when it is not.
            CurrentSelection--;
            if (CurrentSelection < 0)
            {
                if (Wrap)
                {
                    CurrentSelection = MenuItems.Count - 1;
                }
                else
                {
                    CurrentSelection = 0;
                }
            }
            if (!MenuItems[CurrentSelection].Selectable)
            {
                // At index 0 without Wrap, an unselectable item is left by walking forward to the
                // first selectable one; that branch does not rerun the highlight actions.
                if (Wrap || CurrentSelection > 0)
                {
                    Previous(p);
                }
                else
                {
                    while (CurrentSelection < MenuItems.Count - 1 && !MenuItems[CurrentSelection].Selectable)
                    {
                        CurrentSelection++;
                    }
                }
            }
            else
            {
                HighlightSelections(p);
            }
        }
        public void SetSelection(int selection)
        {
            // Takes the index as given and fires the highlight actions on behalf of PlayerAlpha.
            CurrentSelection = selection;
            HighlightSelections(PlayerManager.PlayerAlpha);
        }
        public void HighlightSelections(Player p)
        {
            // Each item gets one list run per call: the current item runs its CondTrue actions,
            // other selectable items their CondFalse actions, and unselectable items their
            // CondUnknown actions. This resets every item's look on each change of selection.
            for (int i = 0; i < MenuItems.Count; i++)
            {
                if (i == CurrentSelection)
                {
                    MenuItems[i].Highlighted = true;
                    foreach (GameMenuItemAction act in MenuItems[CurrentSelection].Actions[(int)GameMenuActionOption.CondTrue])
                    {
                        act.Act(p);
                    }
                }
                else
                {
                    MenuItems[i].Highlighted = false;
                    if (MenuItems[i].Selectable)
                    {
                        foreach (GameMenuItemAction act in MenuItems[i].Actions[(int)GameMenuActionOption.CondFalse])
                        {
                            act.Act(p);
                        }
                    }
                    else
                    {
                        foreach (GameMenuItemAction act in MenuItems[i].Actions[(int)GameMenuActionOption.CondUnknown])
                        {
                            act.Act(p);
                        }
                    }
                }
            }
        }
        private void Select(Player p)
        {
            // Runs the current item's Select list; if SetSelection placed the selection on an
            // unselectable item, that item's list still runs.
            foreach (GameMenuItemAction act in MenuItems[CurrentSelection].Actions[(int)GameMenuActionOption.Select])
            {
                act.Act(p);
            }
        }
        public void CreateDisplayHideType(GameMenuDisplayHideType type)
        {
            // Must be set to Fade before Display or Hide has any effect.
            DisplayHideType = type;
        }
        public void Display()
        {
            switch (DisplayHideType)
            {
                case GameMenuDisplayHideType.Fade:
                    // Starts the fade-in that Process advances; input is switched on separately
                    // through Active.
                    DisplayMenu = true;
                    HideMenu = false;
                    break;
            }
        }
        public void Hide()
        {
            switch (DisplayHideType)
            {
                case GameMenuDisplayHideType.Fade:
                    DisplayMenu = false;
                    HideMenu = true;
                    break;
            }
        }

        /// <summary>
        /// Reset the selectability of each item in the menu.
        /// </summary>
        public void ResetSelectability()
        {
            foreach (GameMenuItem gmi in MenuItems)
            {
                // Recomputes Selectable from each item's SelectabilityType; items that end up
                // unselectable run their CondUnknown actions at that point.
                gmi.SetSelectable();
            }
        }
        public void AddAllowedInput(Player p)
        {
            // Adds without checking for a duplicate; the AddAllowedPlayer action makes that check
            // before calling here.
            PlayerAllowedInput.Add(p);
        }
        #endregion

        #region Managers
        //Movement manager.
        private bool moving;
        public void MoveToPosition(Vector2 pos)
        {
            // Only sets the target; Process does the stepping at the speed set through
            // MovementSpeed.
            positionToMoveTo = pos;
            moving = true;
        }
        private Vector2 positionToMoveTo;
        private float movementSpeed;
        /// <summary>
        /// Write-only step size that Process uses for both axes. It starts at 0, which leaves the
        /// menu still.
        /// </summary>
        public float MovementSpeed 
        {
            set
            {
                movementSpeed = value;
            }
        }
        
        //Increment/decrement manager.
        private bool Increment;
        private bool Decrement;
        /// <summary>
        /// Calls of Process left before the next repeat fires. It is reset to 0 on a new press so
        /// the first fire is immediate.
        /// </summary>
        private int IncrementDecrementCount;
        /// <summary>
        /// Interval reloaded into the count: 200 after each new press, halved on each fire, with a
        /// floor of 2.
        /// </summary>
        private int IncrementDecrementCountFrom = 200;
        /// <summary>
        /// Player passed to the Left or Right actions while a repeat is running.
        /// </summary>
        private Player IncrementDecrementPlayer;
        #endregion
    }
}
