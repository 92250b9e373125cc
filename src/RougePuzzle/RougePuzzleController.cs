/*
 * Runs the turn-based grid puzzle for one level. Keyboard or gamepad input starts a turn, and a
 * step counter then carries that turn through planning, animated movement, ice sliding, flame-wall
 * rotation and relighting, hazards and tile events, one step per Process call. Each occupant has a
 * current MapPosition and a planned MapPositionPotential: planning writes only the plan, collision
 * passes compare the two across pairs of occupants, and movement copies the plan into the
 * position. Several passes re-sort the shared occupant list in place, so the order of checks
 * depends on the last sort. Level-specific exits, button targets and flame walls are chosen by
 * hard-coded game, dungeon and level numbers and tile coordinates.
 */
#region Using Statements
using System;

using System.Collections.Generic;
using System.Linq;

using Microsoft.Xna.Framework;

using MRPG;
using MRPG.DataAccess;
using MRPG.Screens;

using MRPG.Input;

using Microsoft.Xna.Framework.Input;

#endregion

namespace MRPG.RougePuzzle
{
    /// <summary>
    /// Drives one puzzle level owned by a scene. The Set methods hand it the player, the occupant
    /// list, the map and the level numbers; Process then runs one turn step per call while input
    /// holds a value other than None. Nothing in the class checks that the Set methods ran. The
    /// map, occupants and playerAvatar must therefore be assigned before the first move is read,
    /// because ResetInitial dereferences all three at the start of the first turn.
    /// </summary>
    public class RougePuzzleController : MRPGObject
    {
        #region Declarations

        /// <summary>
        /// Moved apart from the occupant list. Process1 copies its plan into MapPosition before the
        /// occupant loop. Its Direction and MapPositionPotential are what block pushing reads, and
        /// PlayerDead compares its MapPosition against every occupant and tile hazard.
        /// </summary>
        private RougePuzzleAvatar playerAvatar;
        /// <summary>
        /// Stage of the death sequence, used only by ProcessDeath. 0 means the death animation has
        /// not started; 1 means it has been set up. No method here sets it back to 0.
        /// </summary>
        private int playerDeathProcess;
    
        /// <summary>
        /// Shared by every pass of a turn. ResetInitial, both Reassess methods and MonsterDeath
        /// sort it with sortNormal; CorrectMonsterPotentialMovement and Process3 sort it with
        /// sortReverse. The order matters because an occupant visited later in a pass sees the
        /// plans that earlier occupants in the same pass already changed.
        /// </summary>
        private List<RougePuzzleAvatar> occupants;
        /// <summary>
        /// Returns the same list object held in the field, not a copy. A caller that adds, removes
        /// or reorders entries changes what the turn passes iterate.
        /// RealignRougePuzzleOccupantLayer reads the list through this property.
        /// </summary>
        public List<RougePuzzleAvatar> Occupants
        {
            get { return occupants; }
        }
        private RougePuzzleMap map;
        /// <summary>
        /// The move chosen for the current turn. Process dispatches turn steps only while this is
        /// not None, so it also serves as the flag that a turn is in progress. ProcessLast sets it
        /// back to None, or to Stationary when the player is alive on a tripped vine.
        /// </summary>
        private RougePuzzleInput input;
        /// <summary>
        /// Index of the turn step Process runs next: 0 plans and validates, 1 starts movement, 2
        /// waits for movement, 3 handles ice sliding, 4 rotates and relights flame walls, 5 raises
        /// flames and applies hazards, and 6 finishes the turn. 100 plays the player death, which
        /// Process5 selects instead of 6.
        /// </summary>
        private int currentProcess;
        /// <summary>
        /// Result of the last ReassessMonsterPotentialMovement call inside Process0. It decides
        /// whether the block check runs or the move is rejected.
        /// </summary>
        private bool movementsValid;
        /// <summary>
        /// True when the player's target tile held a block or flame pillar this turn. Process1 then
        /// plays push animations 4 to 7 instead of walk animations 0 to 3.
        /// </summary>
        private bool playerAvatarIsPushing;

        /// <summary>
        /// Comparer applied before the planning reset, both validity checks, the final
        /// slide-destination pass in Process3 and MonsterDeath. Passes that run after it visit
        /// occupants in the order it defines.
        /// </summary>
        private SortRougePuzzleAvatarMovePriority sortNormal = new SortRougePuzzleAvatarMovePriority();
        /// <summary>
        /// Comparer applied before the correction pass and the ice-collision pass. Process3
        /// switches back to sortNormal right after its collision loop, so the two orders alternate
        /// within one step.
        /// </summary>
        private SortRougePuzzleAvatarMovePriorityReverse sortReverse = new SortRougePuzzleAvatarMovePriorityReverse();

        /// <summary>
        /// Gate for reading new moves. It is cleared as soon as a direction or a wait is read and
        /// set again only by ProcessLast or InvalidMovement, so keys pressed while a turn animates
        /// are ignored. ProcessDeath clears it and no later step sets it again.
        /// </summary>
        private bool inputAllowed = true;

        /// <summary>
        /// Single factor handed to each moving avatar's SpeedMultiply and to ChangeAnimationSpeed
        /// for occupants other than blocks and pillars. Movement and walking-animation pacing are
        /// therefore tuned from this one value.
        /// </summary>
        float speedMultiply = 32f;

        /// <summary>
        /// Record of the player's moves. Process1 appends one word and a space for each turn that
        /// passed validation; for example two Ups, a Left and a wait give "Up Up Left - ". Rejected
        /// inputs never reach Process1 and leave no trace. PrintLevelCode writes the string to the
        /// console.
        /// </summary>
        string MovementSolveCode = "";

        /// <summary>
        /// Game, dungeon and level numbers from SetGameDungeonLevel. They select the hard-coded
        /// exit, button and flame-wall logic. The dungeon number also sets the spike image step:
        /// dungeon 3 shifts spike images by 4, every other dungeon by 1.
        /// </summary>
        int game;
        int dungeon;
        int level;
        #endregion

        #region Initialization
        /// <summary>
        /// Binds the controller to its scene. Process later matches the Owner's Name against the
        /// player's active scenes to decide whether to read input, and the Back button unloads the
        /// scene with that name.
        /// </summary>
        public RougePuzzleController(Scene s)
        {
            Owner = s;

            name = "RougePuzzleController";

            // Starts at the planning step, so the first accepted input runs Process0.
            currentProcess = 0;

            playerAvatarIsPushing = false;

            Initialize();
        }
        /// <summary>
        /// Player avatar whose input drives each turn. It must be set before the first move is
        /// read, because ResetInitial dereferences it.
        /// </summary>
        public void SetPlayerAvatar(RougePuzzleAvatar playAv)
        {
            playerAvatar = playAv;
        }
        /// <summary>
        /// Keeps the caller's list itself, not a copy, so the sorts inside turn passes reorder the
        /// caller's list too, and entries the caller adds later take part in the next turn.
        /// </summary>
        public void SetOccupants(List<RougePuzzleAvatar> avatars)
        {
            occupants = avatars;
        }
        /// <summary>
        /// Map whose Tile grid and SpriteMap every turn step reads and changes. Tile is indexed [x,
        /// y], with y growing downward, as the Up case in ResetInitial shows.
        /// </summary>
        public void SetMap(RougePuzzleMap m)
        {
            map = m;
        }
        /// <summary>
        /// Sets the three numbers that pick per-level logic in ButtonSwitchToggleColorActions,
        /// FlamePillarActions and FlameButtonSwitchToggleMethod. Values that match no branch leave
        /// those methods doing nothing, so a level with no hard-coded entry simply has no exit
        /// logic here.
        /// </summary>
        public void SetGameDungeonLevel(int g, int d, int l)
        {
            game = g;
            dungeon = d;
            level = l;
        }
        #endregion

        #region Process
        /// <summary>
        /// Called each frame. It reads at most one new move when allowed, handles the Back button,
        /// and, while a move is pending, runs exactly one turn step chosen by currentProcess. A
        /// turn therefore spreads over many frames, and steps that are waiting return without
        /// advancing.
        /// </summary>
        public override void Process()
        {
            // Input counts only when a scene with the owner's name is among the primary player's
            // active scenes. The loop keeps scanning after a match, but the result is the same:
            // true as soon as any name matches.
            bool okay = false;
            foreach (Scene s in PlayerManager.PlayerAlpha.ActiveScenes)
            {
                if (s.Name == Owner.Name)
                    okay = true;
            }

            if (inputAllowed)
            {
                if (okay)
                {
                    // Each check overwrites input, so when several directions register in one
                    // frame the last matching check wins. For example, Up together with Right
                    // yields Right, and any gamepad direction overrides a keyboard one because the
                    // gamepad checks come later. Space and NumPad5 request a turn in which the
                    // player stays put but monsters, slides and hazards still run.
                    if (InputManager.KeyPressed(Keys.Space) || InputManager.KeyPressed(Keys.NumPad5))
                    {
                        inputAllowed = false;
                        input = RougePuzzleInput.Stationary;
                    }
                    if (InputManager.KeyPressed(Keys.Up) || InputManager.KeyPressed(Keys.NumPad8))
                    {
                        inputAllowed = false;
                        input = RougePuzzleInput.Up;
                    }
                    if (InputManager.KeyPressed(Keys.Down) || InputManager.KeyPressed(Keys.NumPad2))
                    {
                        inputAllowed = false;
                        input = RougePuzzleInput.Down;
                    }
                    if (InputManager.KeyPressed(Keys.Left) || InputManager.KeyPressed(Keys.NumPad4))
                    {
                        inputAllowed = false;
                        input = RougePuzzleInput.Left;
                    }
                    if (InputManager.KeyPressed(Keys.Right) || InputManager.KeyPressed(Keys.NumPad6))
                    {
                        inputAllowed = false;
                        input = RougePuzzleInput.Right;
                    }
                    // Either shoulder button is the gamepad's wait, the same as Space or NumPad5
                    // on the keyboard.
                    if (InputManager.ButtonPressed(Buttons.RightShoulder, PlayerManager.AlphaPlayer) || InputManager.ButtonPressed(Buttons.LeftShoulder, PlayerManager.AlphaPlayer))
                    {
                        inputAllowed = false;
                        input = RougePuzzleInput.Stationary;
                    }
                    if (InputManager.ButtonPressed(Buttons.DPadUp, PlayerManager.AlphaPlayer) || InputManager.ButtonPressed(Buttons.LeftThumbstickUp, PlayerManager.AlphaPlayer))
                    {
                        inputAllowed = false;
                        input = RougePuzzleInput.Up;
                    }
                    if (InputManager.ButtonPressed(Buttons.DPadDown, PlayerManager.AlphaPlayer) || InputManager.ButtonPressed(Buttons.LeftThumbstickDown, PlayerManager.AlphaPlayer))
                    {
                        inputAllowed = false;
                        input = RougePuzzleInput.Down;
                    }
                    if (InputManager.ButtonPressed(Buttons.DPadLeft, PlayerManager.AlphaPlayer) || InputManager.ButtonPressed(Buttons.LeftThumbstickLeft, PlayerManager.AlphaPlayer))
                    {
                        inputAllowed = false;
                        input = RougePuzzleInput.Left;
                    }
                    if (InputManager.ButtonPressed(Buttons.DPadRight, PlayerManager.AlphaPlayer) || InputManager.ButtonPressed(Buttons.LeftThumbstickRight, PlayerManager.AlphaPlayer))
                    {
                        inputAllowed = false;
                        input = RougePuzzleInput.Right;
                    }
                }
            }

            // Checked outside both gates, so Back leaves the level even in the middle of a turn or
            // during the death sequence. The first scene whose name matches the owner is queued
            // for unload, and the level select scene is queued for load.
            if (InputManager.ButtonPressed(Buttons.Back, PlayerManager.AlphaPlayer))
            {
                GameManager.ScenesToUnload.Add(GameManager.Scenes.FirstOrDefault(n => n.Name == this.Owner.Name));
                GameManager.ScenesToLoad.Add(new SceneToLoad("EnigmaDungeonsLevelSelect"));
            }

            // A pending move keeps the step machine running every frame. Once ProcessLast sets
            // input to None, no step runs until a new move is read.
            if (input != RougePuzzleInput.None)
            {
                switch (currentProcess)
                {
                    case 0: Process0(); break;
                    case 1: Process1(); break;
                    case 2: Process2(); break;
                    case 3: Process3(); break;
                    case 4: Process4(); break;
                    case 5: Process5(); break;
                    case 6: ProcessLast(); break;
                    case 100: ProcessDeath(); break;
                    // Any other value runs no step, and the turn stays where it is until something
                    // sets currentProcess again, for example InvalidMovement or
                    // ChangeToNextProcess.
                    default :
                        break;
                }
            }
        }
        #endregion

        #region Standard Process Methods
        /// <summary>
        /// Plans the whole turn before anything moves. It resets plans, checks the player's target
        /// and any push, gives each living monster a first plan, then alternates validation and
        /// correction of monster plans up to five times, and finally checks pushed blocks. Only a
        /// fully valid plan advances to Process1. Any failure calls InvalidMovement, which returns
        /// to step 0 with input re-enabled and no occupant moved.
        /// </summary>
        private void Process0()
        {
            // Default occupant information reset.
            ResetInitial();

            // Check if the Player has a valid move.
            if (CheckPlayerInputViability())
            {
                // Get monster beginning potential positions
                MonsterSetInitialPotentialPosition();

                // Reassess the monster movement
                int iterations = 0;
                // Cleared before the loop so that a valid result from an earlier turn cannot skip
                // validation.
                movementsValid = false;
                // At most five validate-and-correct rounds. On round five, validation fails, the
                // correction runs, and the loop ends with iterations at 5. That last correction is
                // never validated, movementsValid stays false, and the move is rejected, even if
                // the last correction had resolved every conflict.
                while (!movementsValid && iterations < 5)
                {
                    // Validation runs first in each round. A plan that is conflict-free from the
                    // start therefore leaves the loop after one call, with no correction.
                    movementsValid = ReassessMonsterPotentialMovement();
                    if (!movementsValid)
                        CorrectMonsterPotentialMovement();
                    iterations++;
                }

                // Reassess block potential movement.
                if (movementsValid)
                {
                       // Blocks are checked only after the monster plans settle, because a pushed
                       // block's target must not match any other occupant's final plan.
                       if (ReassessBlockPotentialMovement())
                           currentProcess++;
                       else
                           InvalidMovement();
                }
                else
                    InvalidMovement();
            }
            else
            {
                // A target tile that is not floor, or a push into a tile that is not floor, ends
                // up here. The player keeps their tile and can try another input.
                InvalidMovement();
            }
        }
        /// <summary>
        /// Prepares every plan for a fresh turn. It sorts occupants, sets each plan back to the
        /// current tile, clears the per-turn flags, computes the player's target from input and
        /// clears every tile's ButtonChange flag. Monster Direction values survive the reset
        /// because patrol planning reads them to continue a route.
        /// </summary>
        private void ResetInitial()
        {
            // Sort Occupant priority
            occupants.Sort(sortNormal);

            // resetPlayerAvatarData
            playerAvatar.MapPositionPotential = new SVector2(playerAvatar.MapPosition);
            playerAvatar.Direction = RougePuzzleDirection.Stationary;
            playerAvatar.SlidingOnIce = false;

            // resetOccupantData
            foreach (RougePuzzleAvatar o in occupants)
            {
                // Only blocks and flame pillars lose their Direction here. They move only when
                // pushed this turn, and CheckPlayerInputViability gives a pushed one the player's
                // direction. Monsters keep the facing that MonsterSetInitialPotentialPosition uses
                // to pick their next step.
                if (o.Type == RougePuzzleAvatarType.Block || o.Type == RougePuzzleAvatarType.FlamePillar)
                    o.Direction = RougePuzzleDirection.Stationary;
                // With plan equal to position, an occupant that nothing replans counts as staying
                // on its tile in every collision check of this turn.
                o.MapPositionPotential = new SVector2(o.MapPosition);
                // Cleared for everyone. Planning sets it again for monsters held by a vine, for
                // MonsterSS and for blocked routes, and Process1 skips movement for those.
                o.StayThisTurn = false;
                // Sliding left over from the previous turn is cleared. Process2 decides afresh who
                // starts sliding after this turn's movement.
                o.SlidingOnIce = false;
            }

            // setPlayerPotentialDirectionAndPosition
            switch (input)
            {
                case RougePuzzleInput.Stationary:
                    {
                        playerAvatar.Direction = RougePuzzleDirection.Stationary;
                    }
                    break;

                // Rows grow downward on this grid, so Up subtracts 1 from Y. A player at (3,5)
                // pressing Up targets (3,4); Left would target (2,5).
                case RougePuzzleInput.Up:
                    {
                        playerAvatar.Direction = RougePuzzleDirection.Up;
                        playerAvatar.MapPositionPotential = new SVector2(playerAvatar.MapPosition.X, playerAvatar.MapPosition.Y - 1);
                    }
                    break;

                case RougePuzzleInput.Down:
                    {
                        playerAvatar.Direction = RougePuzzleDirection.Down;
                        playerAvatar.MapPositionPotential = new SVector2(playerAvatar.MapPosition.X, playerAvatar.MapPosition.Y + 1);
                    }
                    break;

                case RougePuzzleInput.Left:
                    {
                        playerAvatar.Direction = RougePuzzleDirection.Left;
                        playerAvatar.MapPositionPotential = new SVector2(playerAvatar.MapPosition.X - 1, playerAvatar.MapPosition.Y);
                    }
                    break;

                case RougePuzzleInput.Right:
                    {
                        playerAvatar.Direction = RougePuzzleDirection.Right;
                        playerAvatar.MapPositionPotential = new SVector2(playerAvatar.MapPosition.X + 1, playerAvatar.MapPosition.Y);
                    }
                    break;
            }

            // Cleared here and set again only if CheckPlayerInputViability finds a block or pillar
            // on the target tile.
            playerAvatarIsPushing = false;

            // ButtonChange marks tiles whose button state changed during the turn. Clearing it at
            // the start of each turn lets FlameButtonSwitchTogglePushed react only to a press made
            // in this turn, not to an uncoloured button that is still held down.
            for (int i = 0; i <= map.TileCount.X - 1; i++)
                for (int j = 0; j <= map.TileCount.Y - 1; j++)
                    map.Tile[i, j].ButtonChange = false;
        }
        /// <summary>
        /// Returns false when the player's target tile is not floor, or when a block or flame
        /// pillar on it would be pushed onto a tile that is not floor. As a side effect, it plans
        /// each pushed block one tile further in the same direction, gives the block the player's
        /// direction and sets playerAvatarIsPushing. A Stationary input targets the player's own
        /// tile and passes whenever that tile is floor.
        /// </summary>
        private bool CheckPlayerInputViability()
        {
            bool valid = true;
            // Only the Floor flag of the target is tested here. Monsters, spikes and flames on the
            // target are left to later checks and to PlayerDead.
            if (map.Tile[playerAvatar.MapPositionPotential.X, playerAvatar.MapPositionPotential.Y].Floor == true)
            {
                switch (input)
                {
                    case RougePuzzleInput.Stationary:
                        playerAvatar.Direction = RougePuzzleDirection.Stationary;
                        break;
                    case RougePuzzleInput.Up:
                        playerAvatar.Direction = RougePuzzleDirection.Up;
                        break;
                    case RougePuzzleInput.Down:
                        playerAvatar.Direction = RougePuzzleDirection.Down;
                        break;
                    case RougePuzzleInput.Left:
                        playerAvatar.Direction = RougePuzzleDirection.Left;
                        break;
                    case RougePuzzleInput.Right:
                        playerAvatar.Direction = RougePuzzleDirection.Right;
                        break;
                }

                // Push blocks standing in the player's way.
                bool blockCanMove = true;
                // Every block or flame pillar whose current tile equals the player's target is
                // pushed. The check compares current tiles, not plans, because blocks have no
                // plans of their own yet.
                foreach (RougePuzzleAvatar o in occupants)
                {
                    if (o.Type == RougePuzzleAvatarType.Block || o.Type == RougePuzzleAvatarType.FlamePillar)
                    {
                        if (SVector2.Equals(new SVector2[] { o.MapPosition, playerAvatar.MapPositionPotential }))
                        {
                            // The plan restarts from the block's current tile before the offset,
                            // so the push moves the block exactly one tile from where it stands.
                            o.MapPositionPotential = new SVector2(o.MapPosition);
                            // A Stationary input has no case here, so a block found on the
                            // player's own tile keeps its current tile as its plan.
                            switch (input)
                            {
                                case RougePuzzleInput.Up:
                                    o.MapPositionPotential = new SVector2(o.MapPositionPotential.X, o.MapPositionPotential.Y - 1);
                                    break;
                                case RougePuzzleInput.Down:
                                    o.MapPositionPotential = new SVector2(o.MapPositionPotential.X, o.MapPositionPotential.Y + 1);
                                    break;
                                case RougePuzzleInput.Left:
                                    o.MapPositionPotential = new SVector2(o.MapPositionPotential.X - 1, o.MapPositionPotential.Y);
                                    break;
                                case RougePuzzleInput.Right:
                                    o.MapPositionPotential = new SVector2(o.MapPositionPotential.X + 1, o.MapPositionPotential.Y);
                                    break;
                            }
                            // Copied so that Process1 moves the block in the same direction and
                            // Process2 can start it sliding if it lands on ice.
                            o.Direction = playerAvatar.Direction;
                            // Only the Floor flag of the tile beyond is tested. Whether another
                            // occupant plans to be there is left to
                            // ReassessBlockPotentialMovement. Example: a player at (2,2) pressing
                            // Right, with a block at (3,2), needs (4,2) to be floor.
                            blockCanMove = map.Tile[o.MapPositionPotential.X, o.MapPositionPotential.Y].Floor;
                            // Set even when the push then fails. The move is rejected in that
                            // case, and ResetInitial clears the flag on the next attempt.
                            playerAvatarIsPushing = true;
                        }
                    }
                }
                // A failed push rejects the whole move, so the player never steps into a block
                // that cannot move.
                if (!blockCanMove)
                    valid = false;
            }
            else
            {
                valid = false;
            }

            return valid;
        }
        /// <summary>
        /// Gives each living monster its first plan for the turn. Vine-held monsters and MonsterSS
        /// stay put. MonsterUD and MonsterLR patrol one axis: they try the side they face, then the
        /// opposite side, and otherwise stay. MonsterCW and MonsterCC have no case and keep the
        /// current-tile plan from ResetInitial. A candidate tile must be floor, must not be a pit
        /// or an active flame, and must not equal the plan of a living occupant with a lower
        /// PuzzleMovementPriority.
        /// </summary>
        private void MonsterSetInitialPotentialPosition()
        {
            foreach (RougePuzzleAvatar o in occupants)
            {
                if (o.Alive == true && (o.Type == RougePuzzleAvatarType.MonsterCW || o.Type == RougePuzzleAvatarType.MonsterCC || o.Type == RougePuzzleAvatarType.MonsterUD || o.Type == RougePuzzleAvatarType.MonsterLR || o.Type == RougePuzzleAvatarType.MonsterSS))
                {
                    // Is the Monster Currently on a Vine
                    if (map.Tile[o.MapPosition.X, o.MapPosition.Y].Type == RougeMapTileType.Vine)
                    {
                        // A tripped vine under the monster holds it for this turn. StayThisTurn
                        // makes Process1 skip it, and continue skips the type switch.
                        if (map.Tile[o.MapPosition.X, o.MapPosition.Y].VineTripped == true)
                        {
                            // virtual locked to vine - Monster cant Move
                            o.MapPositionPotential = new SVector2(o.MapPosition);
                            o.StayThisTurn = true;
                            continue;
                        }
                    }

                    switch (o.Type)
                    {
                        // MonsterSS never plans a move. StayThisTurn is set so that Process1
                        // leaves it in place and does not replay its walk animation.
                        case RougePuzzleAvatarType.MonsterSS:
                            // virtual locked - Monster cant Move
                            o.MapPositionPotential = new SVector2(o.MapPosition);
                            o.StayThisTurn = true;
                            continue;

                        // Two halves: one for a monster facing Up, then, after the UDHASBEENSET
                        // label, one for a monster facing Down. Each tries the facing side, then
                        // the opposite side, then stays. A monster facing Up that the first half
                        // turned Down also runs the second half, which recomputes its plan from
                        // the current tile with Down first. A monster facing neither Up nor Down
                        // runs neither half and keeps its current-tile plan.
                        case RougePuzzleAvatarType.MonsterUD:
                            {
                                // Beginning
                                if (o.Direction == RougePuzzleDirection.Up)
                                {
                                    // Starts true; each occupant loop below can only clear it.
                                    bool openSpace = true;
                                    // Candidate tiles are offsets from the plan, so the plan is
                                    // reset to the current tile before the offsets are taken.
                                    o.MapPositionPotential = new SVector2(o.MapPosition);
                                    // position 1
                                    if (map.Tile[o.MapPositionPotential.X, o.MapPositionPotential.Y - 1].Floor == true)
                                    {
                                        if (map.Tile[o.MapPositionPotential.X, o.MapPositionPotential.Y - 1].Type != RougeMapTileType.Pit)
                                        {
                                            if (map.Tile[o.MapPositionPotential.X, o.MapPositionPotential.Y - 1].FlameActive == false)
                                            {
                                                // Only living occupants of non-None type with a
                                                // lower PuzzleMovementPriority value are compared,
                                                // against whatever plan they hold at this moment.
                                                // Conflicts with equal or higher values are not
                                                // caught here; ReassessMonsterPotentialMovement
                                                // finds them later.
                                                foreach (RougePuzzleAvatar c in occupants)
                                                {
                                                    if (c.Alive == true)
                                                        if (c.PuzzleMovementPriority < o.PuzzleMovementPriority)
                                                            if (c.Type != RougePuzzleAvatarType.None)
                                                                if (SVector2.Equals(new SVector2[] { new SVector2(o.MapPositionPotential.X, o.MapPositionPotential.Y - 1), c.MapPositionPotential }))
                                                                    openSpace = false;
                                                }
                                                // Example: a MonsterUD at (5,5) facing Up plans
                                                // (5,4) when that tile is floor, not a pit, not
                                                // burning, and not the plan of a lower-priority
                                                // living occupant.
                                                if (openSpace)
                                                {
                                                    // Move to position 1
                                                    o.Direction = RougePuzzleDirection.Up;
                                                    o.MapPositionPotential = new SVector2(o.MapPosition.X, o.MapPosition.Y - 1);
                                                    o.StayThisTurn = false;
                                                    // Lands on UDHASBEENSET with Direction still Up, so
                                                    // the Down half is skipped and the switch breaks.
                                                    goto UDHASBEENSET;
                                                }
                                                // position 2
                                                else
                                                {
                                                    // The Up tile is taken, so the monster tries the
                                                    // Down tile. It gets the same three tile tests and a
                                                    // fresh occupant check.
                                                    if (map.Tile[o.MapPositionPotential.X, o.MapPositionPotential.Y + 1].Floor == true)
                                                    {
                                                        if (map.Tile[o.MapPositionPotential.X, o.MapPositionPotential.Y + 1].Type != RougeMapTileType.Pit)
                                                        {
                                                            if (map.Tile[o.MapPositionPotential.X, o.MapPositionPotential.Y + 1].FlameActive == false)
                                                            {
                                                                // Reset because the failed Up check left it false.
                                                                openSpace = true;
                                                                foreach (RougePuzzleAvatar c in occupants)
                                                                {
                                                                    if (c.Alive == true)
                                                                        if (c.PuzzleMovementPriority < o.PuzzleMovementPriority)
                                                                            if (c.Type != RougePuzzleAvatarType.None)
                                                                                if (SVector2.Equals(new SVector2[] { new SVector2(o.MapPositionPotential.X, o.MapPositionPotential.Y + 1), c.MapPositionPotential }))
                                                                                    openSpace = false;
                                                                }

                                                                if (openSpace)
                                                                {
                                                                    // Move to position 2
                                                                    o.Direction = RougePuzzleDirection.Down;
                                                                    o.MapPositionPotential = new SVector2(o.MapPosition.X, o.MapPosition.Y + 1);
                                                                    o.StayThisTurn = false;
                                                                    goto UDHASBEENSET;
                                                                }
                                                                else
                                                                {
                                                                    // virtual locked - Monster cant Move
                                                                    o.MapPositionPotential = new SVector2(o.MapPosition);
                                                                    // Both sides are taken. The monster stays, and
                                                                    // StayThisTurn keeps Process1 from moving it.
                                                                    o.StayThisTurn = true;
                                                                    goto UDHASBEENSET;
                                                                }
                                                            } // Not active flame spout
                                                        } // Ledges
                                                    } // Floor
                                                    // virtual locked - Monster cant Move
                                                    o.MapPositionPotential = new SVector2(o.MapPosition);
                                                    // Reached when the Down tile fails a tile test. The
                                                    // monster stays with its Direction unchanged and
                                                    // tries again next turn.
                                                    o.StayThisTurn = true;
                                                    goto UDHASBEENSET;
                                                }
                                            } // Not active flame spout
                                        } // Ledges
                                    } // Floor
                                    // position 2
                                    {
                                        // Reached when the Up tile failed a tile test. openSpace
                                        // is still true here because no occupant loop has run yet,
                                        // so this loop alone decides whether Down is free.
                                        if (map.Tile[o.MapPositionPotential.X, o.MapPositionPotential.Y + 1].Floor == true)
                                        {
                                            if (map.Tile[o.MapPositionPotential.X, o.MapPositionPotential.Y + 1].Type != RougeMapTileType.Pit)
                                            {
                                                if (map.Tile[o.MapPositionPotential.X, o.MapPositionPotential.Y + 1].FlameActive == false)
                                                {
                                                    foreach (RougePuzzleAvatar c in occupants)
                                                    {
                                                        if (c.Alive == true)
                                                            if (c.PuzzleMovementPriority < o.PuzzleMovementPriority)
                                                                if (c.Type != RougePuzzleAvatarType.None)
                                                                    if (SVector2.Equals(new SVector2[] { new SVector2(o.MapPositionPotential.X, o.MapPositionPotential.Y + 1), c.MapPositionPotential }))
                                                                        openSpace = false;
                                                    }

                                                    if (openSpace)
                                                    {
                                                        // Move to position 2
                                                        o.Direction = RougePuzzleDirection.Down;
                                                        o.MapPositionPotential = new SVector2(o.MapPosition.X, o.MapPosition.Y + 1);
                                                        o.StayThisTurn = false;
                                                        goto UDHASBEENSET;
                                                    }
                                                    else
                                                    {
                                                        // position 3
                                                        if (map.Tile[o.MapPositionPotential.X, o.MapPositionPotential.Y - 1].Floor == true)
                                                        {
                                                            if (map.Tile[o.MapPositionPotential.X, o.MapPositionPotential.Y - 1].Type != RougeMapTileType.Pit)
                                                            {
                                                                if (map.Tile[o.MapPositionPotential.X, o.MapPositionPotential.Y - 1].FlameActive == false)
                                                                {
                                                                    openSpace = true;
                                                                    foreach (RougePuzzleAvatar c in occupants)
                                                                    {
                                                                        if (c.Alive == true)
                                                                            if (c.PuzzleMovementPriority < o.PuzzleMovementPriority)
                                                                                if (c.Type != RougePuzzleAvatarType.None)
                                                                                    if (SVector2.Equals(new SVector2[] { new SVector2(o.MapPositionPotential.X, o.MapPositionPotential.Y - 1), c.MapPositionPotential }))
                                                                                        openSpace = false;
                                                                    }

                                                                    if (openSpace)
                                                                    {
                                                                        // Move to position 3
                                                                        o.Direction = RougePuzzleDirection.Up;
                                                                        o.MapPositionPotential = new SVector2(o.MapPosition.X, o.MapPosition.Y - 1);
                                                                        o.StayThisTurn = false;
                                                                        goto UDHASBEENSET;
                                                                    }
                                                                    else
                                                                    {
                                                                        // virtual locked - Monster cant Move
                                                                        o.MapPositionPotential = new SVector2(o.MapPosition);
                                                                        o.StayThisTurn = true;
                                                                        goto UDHASBEENSET;
                                                                    }
                                                                }
                                                            }
                                                        }
                                                        // virtual locked - Monster cant Move because 3 and 2 cant be reached
                                                        o.MapPositionPotential = new SVector2(o.MapPosition);
                                                        o.StayThisTurn = true;
                                                        goto UDHASBEENSET;
                                                    }
                                                }
                                            }
                                        }
                                        // virtual locked - Monster cant Move because 3 and 2 cant be reached
                                        o.MapPositionPotential = new SVector2(o.MapPosition);
                                        // Reached when the Down tile fails a tile test as well.
                                        // The monster stays this turn with its Direction
                                        // unchanged.
                                        o.StayThisTurn = true;
                                        goto UDHASBEENSET;
                                    }
                                }
                                // Second half, for a monster facing Down: the same order as the
                                // first half with Down and Up swapped. Every path inside ends with
                                // continue, so the break after the case is reached only when
                                // Direction is not Down.
                                UDHASBEENSET:
                                // Ending
                                if (o.Direction == RougePuzzleDirection.Down)
                                {
                                    bool openSpace = true;
                                    o.MapPositionPotential = new SVector2(o.MapPosition);
                                    // position 1
                                    if (map.Tile[o.MapPositionPotential.X, o.MapPositionPotential.Y + 1].Floor == true)
                                    {
                                        if (map.Tile[o.MapPositionPotential.X, o.MapPositionPotential.Y + 1].Type != RougeMapTileType.Pit)
                                        {
                                            if (map.Tile[o.MapPositionPotential.X, o.MapPositionPotential.Y + 1].FlameActive == false)
                                            {
                                                foreach (RougePuzzleAvatar c in occupants)
                                                {
                                                    if (c.Alive == true)
                                                        if (c.PuzzleMovementPriority < o.PuzzleMovementPriority)
                                                            if (c.Type != RougePuzzleAvatarType.None)
                                                                if (SVector2.Equals(new SVector2[] { new SVector2(o.MapPositionPotential.X, o.MapPositionPotential.Y + 1), c.MapPositionPotential }))
                                                                    openSpace = false;
                                                }
                                                if (openSpace)
                                                {
                                                    // Move to position 1
                                                    o.Direction = RougePuzzleDirection.Down;
                                                    o.MapPositionPotential = new SVector2(o.MapPosition.X, o.MapPosition.Y + 1);
                                                    o.StayThisTurn = false;
                                                    // continue moves on to the next occupant in the
                                                    // outer loop and skips the break below the case.
                                                    continue;
                                                }
                                                // position 2
                                                else
                                                {
                                                    if (map.Tile[o.MapPositionPotential.X, o.MapPositionPotential.Y - 1].Floor == true)
                                                    {
                                                        if (map.Tile[o.MapPositionPotential.X, o.MapPositionPotential.Y - 1].Type != RougeMapTileType.Pit)
                                                        {
                                                            if (map.Tile[o.MapPositionPotential.X, o.MapPositionPotential.Y - 1].FlameActive == false)
                                                            {
                                                                openSpace = true;
                                                                foreach (RougePuzzleAvatar c in occupants)
                                                                {
                                                                    if (c.Alive == true)
                                                                        if (c.PuzzleMovementPriority < o.PuzzleMovementPriority)
                                                                            if (c.Type != RougePuzzleAvatarType.None)
                                                                                if (SVector2.Equals(new SVector2[] { new SVector2(o.MapPositionPotential.X, o.MapPositionPotential.Y - 1), c.MapPositionPotential }))
                                                                                    openSpace = false;
                                                                }

                                                                if (openSpace)
                                                                {
                                                                    // Move to position 2
                                                                    o.Direction = RougePuzzleDirection.Up;
                                                                    o.MapPositionPotential = new SVector2(o.MapPosition.X, o.MapPosition.Y - 1);
                                                                    o.StayThisTurn = false;
                                                                    continue;
                                                                }
                                                                else
                                                                {
                                                                    // virtual locked - Monster cant Move
                                                                    o.MapPositionPotential = new SVector2(o.MapPosition);
                                                                    o.StayThisTurn = true;
                                                                    continue;
                                                                }
                                                            } // Not active flame spout
                                                        } // Ledges
                                                    } // Floor
                                                    // virtual locked - Monster cant Move
                                                    o.MapPositionPotential = new SVector2(o.MapPosition);
                                                    o.StayThisTurn = true;
                                                    continue;
                                                }
                                            } // Not active flame spout
                                        } // Ledges
                                    } // Floor
                                    // position 2
                                    {
                                        if (map.Tile[o.MapPositionPotential.X, o.MapPositionPotential.Y - 1].Floor == true)
                                        {
                                            if (map.Tile[o.MapPositionPotential.X, o.MapPositionPotential.Y - 1].Type != RougeMapTileType.Pit)
                                            {
                                                if (map.Tile[o.MapPositionPotential.X, o.MapPositionPotential.Y - 1].FlameActive == false)
                                                {
                                                    foreach (RougePuzzleAvatar c in occupants)
                                                    {
                                                        if (c.Alive == true)
                                                            if (c.PuzzleMovementPriority < o.PuzzleMovementPriority)
                                                                if (c.Type != RougePuzzleAvatarType.None)
                                                                    if (SVector2.Equals(new SVector2[] { new SVector2(o.MapPositionPotential.X, o.MapPositionPotential.Y - 1), c.MapPositionPotential }))
                                                                        openSpace = false;
                                                    }

                                                    if (openSpace)
                                                    {
                                                        // Move to position 2
                                                        o.Direction = RougePuzzleDirection.Up;
                                                        o.MapPositionPotential = new SVector2(o.MapPosition.X, o.MapPosition.Y - 1);
                                                        o.StayThisTurn = false;
                                                        continue;
                                                    }
                                                    else
                                                    {
                                                        // position 3
                                                        if (map.Tile[o.MapPositionPotential.X, o.MapPositionPotential.Y + 1].Floor == true)
                                                        {
                                                            if (map.Tile[o.MapPositionPotential.X, o.MapPositionPotential.Y + 1].Type != RougeMapTileType.Pit)
                                                            {
                                                                if (map.Tile[o.MapPositionPotential.X, o.MapPositionPotential.Y + 1].FlameActive == false)
                                                                {
                                                                    openSpace = true;
                                                                    foreach (RougePuzzleAvatar c in occupants)
                                                                    {
                                                                        if (c.Alive == true)
                                                                            if (c.PuzzleMovementPriority < o.PuzzleMovementPriority)
                                                                                if (c.Type != RougePuzzleAvatarType.None)
                                                                                    if (SVector2.Equals(new SVector2[] { new SVector2(o.MapPositionPotential.X, o.MapPositionPotential.Y + 1), c.MapPositionPotential }))
                                                                                        openSpace = false;
                                                                    }

                                                                    if (openSpace)
                                                                    {
                                                                        // Move to position 3
                                                                        o.Direction = RougePuzzleDirection.Down;
                                                                        o.MapPositionPotential = new SVector2(o.MapPosition.X, o.MapPosition.Y + 1);
                                                                        o.StayThisTurn = false;
                                                                        continue;
                                                                    }
                                                                    else
                                                                    {
                                                                        // virtual locked - Monster cant Move
                                                                        o.MapPositionPotential = new SVector2(o.MapPosition);
                                                                        o.StayThisTurn = true;
                                                                        continue;
                                                                    }
                                                                }
                                                            }
                                                        }
                                                        // virtual locked - Monster cant Move because 3 and 2 cant be reached
                                                        o.MapPositionPotential = new SVector2(o.MapPosition);
                                                        o.StayThisTurn = true;
                                                        continue;
                                                    }
                                                }
                                            }
                                        }
                                        // virtual locked - Monster cant Move because 3 and 2 cant be reached
                                        o.MapPositionPotential = new SVector2(o.MapPosition);
                                        o.StayThisTurn = true;
                                        continue;
                                    }
                                }
                            }
                            // Reached by a monster still facing Up after the first half, or by one
                            // facing neither Up nor Down. The latter keeps the plan from
                            // ResetInitial, with StayThisTurn false.
                            break;

                        // Mirror of the MonsterUD logic on the horizontal axis. Left takes Up's
                        // role and Right takes Down's, and the LRHASBEENSET label separates the
                        // halves. A Left-facing monster turned Right in the first half runs the
                        // second half too.
                        case RougePuzzleAvatarType.MonsterLR:
                            {
                                // Beginning
                                if (o.Direction == RougePuzzleDirection.Left)
                                {
                                    bool openSpace = true;
                                    o.MapPositionPotential = new SVector2(o.MapPosition);
                                    // position 1
                                    if (map.Tile[o.MapPositionPotential.X - 1, o.MapPositionPotential.Y].Floor == true)
                                    {
                                        if (map.Tile[o.MapPositionPotential.X - 1, o.MapPositionPotential.Y].Type != RougeMapTileType.Pit)
                                        {
                                            if (map.Tile[o.MapPositionPotential.X - 1, o.MapPositionPotential.Y].FlameActive == false)
                                            {
                                                foreach (RougePuzzleAvatar c in occupants)
                                                {
                                                    if (c.Alive == true)
                                                        if (c.PuzzleMovementPriority < o.PuzzleMovementPriority)
                                                            if (c.Type != RougePuzzleAvatarType.None)
                                                                if (SVector2.Equals(new SVector2[] { new SVector2(o.MapPositionPotential.X - 1, o.MapPositionPotential.Y), c.MapPositionPotential }))
                                                                    openSpace = false;
                                                }
                                                if (openSpace)
                                                {
                                                    // Move to position 1
                                                    o.Direction = RougePuzzleDirection.Left;
                                                    o.MapPositionPotential = new SVector2(o.MapPosition.X - 1, o.MapPosition.Y);
                                                    o.StayThisTurn = false;
                                                    goto LRHASBEENSET;
                                                }
                                                // position 2
                                                else
                                                {
                                                    if (map.Tile[o.MapPositionPotential.X + 1, o.MapPositionPotential.Y].Floor == true)
                                                    {
                                                        if (map.Tile[o.MapPositionPotential.X + 1, o.MapPositionPotential.Y].Type != RougeMapTileType.Pit)
                                                        {
                                                            if (map.Tile[o.MapPositionPotential.X + 1, o.MapPositionPotential.Y].FlameActive == false)
                                                            {
                                                                openSpace = true;
                                                                foreach (RougePuzzleAvatar c in occupants)
                                                                {
                                                                    if (c.Alive == true)
                                                                        if (c.PuzzleMovementPriority < o.PuzzleMovementPriority)
                                                                            if (c.Type != RougePuzzleAvatarType.None)
                                                                                if (SVector2.Equals(new SVector2[] { new SVector2(o.MapPositionPotential.X + 1, o.MapPositionPotential.Y), c.MapPositionPotential }))
                                                                                    openSpace = false;
                                                                }

                                                                if (openSpace)
                                                                {
                                                                    // Move to position 2
                                                                    o.Direction = RougePuzzleDirection.Right;
                                                                    o.MapPositionPotential = new SVector2(o.MapPosition.X + 1, o.MapPosition.Y);
                                                                    o.StayThisTurn = false;
                                                                    goto LRHASBEENSET;
                                                                }
                                                                else
                                                                {
                                                                    // virtual locked - Monster cant Move
                                                                    o.MapPositionPotential = new SVector2(o.MapPosition);
                                                                    o.StayThisTurn = true;
                                                                    goto LRHASBEENSET;
                                                                }
                                                            } // Not active flame spout
                                                        } // Ledges
                                                    } // Floor
                                                    // virtual locked - Monster cant Move
                                                    o.MapPositionPotential = new SVector2(o.MapPosition);
                                                    o.StayThisTurn = true;
                                                    goto LRHASBEENSET;
                                                }
                                            } // Not active flame spout
                                        } // Ledges
                                    } // Floor
                                    // position 2
                                    {
                                        if (map.Tile[o.MapPositionPotential.X + 1, o.MapPositionPotential.Y].Floor == true)
                                        {
                                            if (map.Tile[o.MapPositionPotential.X + 1, o.MapPositionPotential.Y].Type != RougeMapTileType.Pit)
                                            {
                                                if (map.Tile[o.MapPositionPotential.X + 1, o.MapPositionPotential.Y].FlameActive == false)
                                                {
                                                    foreach (RougePuzzleAvatar c in occupants)
                                                    {
                                                        if (c.Alive == true)
                                                            if (c.PuzzleMovementPriority < o.PuzzleMovementPriority)
                                                                if (c.Type != RougePuzzleAvatarType.None)
                                                                    if (SVector2.Equals(new SVector2[] { new SVector2(o.MapPositionPotential.X + 1, o.MapPositionPotential.Y), c.MapPositionPotential }))
                                                                        openSpace = false;
                                                    }

                                                    if (openSpace)
                                                    {
                                                        // Move to position 2
                                                        o.Direction = RougePuzzleDirection.Right;
                                                        o.MapPositionPotential = new SVector2(o.MapPosition.X + 1, o.MapPosition.Y);
                                                        o.StayThisTurn = false;
                                                        goto LRHASBEENSET;
                                                    }
                                                    else
                                                    {
                                                        // position 3
                                                        if (map.Tile[o.MapPositionPotential.X - 1, o.MapPositionPotential.Y].Floor == true)
                                                        {
                                                            if (map.Tile[o.MapPositionPotential.X - 1, o.MapPositionPotential.Y].Type != RougeMapTileType.Pit)
                                                            {
                                                                if (map.Tile[o.MapPositionPotential.X - 1, o.MapPositionPotential.Y].FlameActive == false)
                                                                {
                                                                    openSpace = true;
                                                                    foreach (RougePuzzleAvatar c in occupants)
                                                                    {
                                                                        if (c.Alive == true)
                                                                            if (c.PuzzleMovementPriority < o.PuzzleMovementPriority)
                                                                                if (c.Type != RougePuzzleAvatarType.None)
                                                                                    if (SVector2.Equals(new SVector2[] { new SVector2(o.MapPositionPotential.X - 1, o.MapPositionPotential.Y), c.MapPositionPotential }))
                                                                                        openSpace = false;
                                                                    }

                                                                    if (openSpace)
                                                                    {
                                                                        // Move to position 3
                                                                        o.Direction = RougePuzzleDirection.Left;
                                                                        o.MapPositionPotential = new SVector2(o.MapPosition.X - 1, o.MapPosition.Y);
                                                                        o.StayThisTurn = false;
                                                                        goto LRHASBEENSET;
                                                                    }
                                                                    else
                                                                    {
                                                                        // virtual locked - Monster cant Move
                                                                        o.MapPositionPotential = new SVector2(o.MapPosition);
                                                                        o.StayThisTurn = true;
                                                                        goto LRHASBEENSET;
                                                                    }
                                                                }
                                                            }
                                                        }
                                                        // virtual locked - Monster cant Move because 3 and 2 cant be reached
                                                        o.MapPositionPotential = new SVector2(o.MapPosition);
                                                        o.StayThisTurn = true;
                                                        goto LRHASBEENSET;
                                                    }
                                                }
                                            }
                                        }
                                        // virtual locked - Monster cant Move because 3 and 2 cant be reached
                                        o.MapPositionPotential = new SVector2(o.MapPosition);
                                        // This fallback has no jump, but control reaches
                                        // LRHASBEENSET directly below with Direction unchanged, so
                                        // the monster stays just as in the UD version.
                                        o.StayThisTurn = true;
                                    }
                                }
                                // Second half, for a monster facing Right, including one that the
                                // first half just turned Right. Every path ends with continue.
                                LRHASBEENSET:
                                // Ending
                                if (o.Direction == RougePuzzleDirection.Right)
                                {
                                    bool openSpace = true;
                                    o.MapPositionPotential = new SVector2(o.MapPosition);
                                    // position 1
                                    if (map.Tile[o.MapPositionPotential.X + 1, o.MapPositionPotential.Y].Floor == true)
                                    {
                                        if (map.Tile[o.MapPositionPotential.X + 1, o.MapPositionPotential.Y].Type != RougeMapTileType.Pit)
                                        {
                                            if (map.Tile[o.MapPositionPotential.X + 1, o.MapPositionPotential.Y].FlameActive == false)
                                            {
                                                foreach (RougePuzzleAvatar c in occupants)
                                                {
                                                    if (c.Alive == true)
                                                        if (c.PuzzleMovementPriority < o.PuzzleMovementPriority)
                                                            if (c.Type != RougePuzzleAvatarType.None)
                                                                if (SVector2.Equals(new SVector2[] { new SVector2(o.MapPositionPotential.X + 1, o.MapPositionPotential.Y), c.MapPositionPotential }))
                                                                    openSpace = false;
                                                }
                                                if (openSpace)
                                                {
                                                    // Move to position 1
                                                    o.Direction = RougePuzzleDirection.Right;
                                                    o.MapPositionPotential = new SVector2(o.MapPosition.X + 1, o.MapPosition.Y);
                                                    o.StayThisTurn = false;
                                                    continue;
                                                }
                                                // position 2
                                                else
                                                {
                                                    if (map.Tile[o.MapPositionPotential.X - 1, o.MapPositionPotential.Y].Floor == true)
                                                    {
                                                        if (map.Tile[o.MapPositionPotential.X - 1, o.MapPositionPotential.Y].Type != RougeMapTileType.Pit)
                                                        {
                                                            if (map.Tile[o.MapPositionPotential.X - 1, o.MapPositionPotential.Y].FlameActive == false)
                                                            {
                                                                openSpace = true;
                                                                foreach (RougePuzzleAvatar c in occupants)
                                                                {
                                                                    if (c.Alive == true)
                                                                        if (c.PuzzleMovementPriority < o.PuzzleMovementPriority)
                                                                            if (c.Type != RougePuzzleAvatarType.None)
                                                                                if (SVector2.Equals(new SVector2[] { new SVector2(o.MapPositionPotential.X - 1, o.MapPositionPotential.Y), c.MapPositionPotential }))
                                                                                    openSpace = false;
                                                                }

                                                                if (openSpace)
                                                                {
                                                                    // Move to position 2
                                                                    o.Direction = RougePuzzleDirection.Left;
                                                                    o.MapPositionPotential = new SVector2(o.MapPosition.X - 1, o.MapPosition.Y);
                                                                    o.StayThisTurn = false;
                                                                    continue;
                                                                }
                                                                else
                                                                {
                                                                    // virtual locked - Monster cant Move
                                                                    o.MapPositionPotential = new SVector2(o.MapPosition);
                                                                    o.StayThisTurn = true;
                                                                    continue;
                                                                }
                                                            } // Not active flame spout
                                                        } // Ledges
                                                    } // Floor
                                                    // virtual locked - Monster cant Move
                                                    o.MapPositionPotential = new SVector2(o.MapPosition);
                                                    o.StayThisTurn = true;
                                                    continue;
                                                }
                                            } // Not active flame spout
                                        } // Ledges
                                    } // Floor
                                    // position 2
                                    {
                                        if (map.Tile[o.MapPositionPotential.X - 1, o.MapPositionPotential.Y].Floor == true)
                                        {
                                            if (map.Tile[o.MapPositionPotential.X - 1, o.MapPositionPotential.Y].Type != RougeMapTileType.Pit)
                                            {
                                                if (map.Tile[o.MapPositionPotential.X - 1, o.MapPositionPotential.Y].FlameActive == false)
                                                {
                                                    foreach (RougePuzzleAvatar c in occupants)
                                                    {
                                                        if (c.Alive == true)
                                                            if (c.PuzzleMovementPriority < o.PuzzleMovementPriority)
                                                                if (c.Type != RougePuzzleAvatarType.None)
                                                                    if (SVector2.Equals(new SVector2[] { new SVector2(o.MapPositionPotential.X - 1, o.MapPositionPotential.Y), c.MapPositionPotential }))
                                                                        openSpace = false;
                                                    }

                                                    if (openSpace)
                                                    {
                                                        // Move to position 2
                                                        o.Direction = RougePuzzleDirection.Left;
                                                        o.MapPositionPotential = new SVector2(o.MapPosition.X - 1, o.MapPosition.Y);
                                                        o.StayThisTurn = false;
                                                        continue;
                                                    }
                                                    else
                                                    {
                                                        // position 3
                                                        if (map.Tile[o.MapPositionPotential.X + 1, o.MapPositionPotential.Y].Floor == true)
                                                        {
                                                            if (map.Tile[o.MapPositionPotential.X + 1, o.MapPositionPotential.Y].Type != RougeMapTileType.Pit)
                                                            {
                                                                if (map.Tile[o.MapPositionPotential.X + 1, o.MapPositionPotential.Y].FlameActive == false)
                                                                {
                                                                    openSpace = true;
                                                                    foreach (RougePuzzleAvatar c in occupants)
                                                                    {
                                                                        if (c.Alive == true)
                                                                            if (c.PuzzleMovementPriority < o.PuzzleMovementPriority)
                                                                                if (c.Type != RougePuzzleAvatarType.None)
                                                                                    if (SVector2.Equals(new SVector2[] { new SVector2(o.MapPositionPotential.X + 1, o.MapPositionPotential.Y), c.MapPositionPotential }))
                                                                                        openSpace = false;
                                                                    }

                                                                    if (openSpace)
                                                                    {
                                                                        // Move to position 3
                                                                        o.Direction = RougePuzzleDirection.Right;
                                                                        o.MapPositionPotential = new SVector2(o.MapPosition.X + 1, o.MapPosition.Y);
                                                                        o.StayThisTurn = false;
                                                                        continue;
                                                                    }
                                                                    else
                                                                    {
                                                                        // virtual locked - Monster cant Move
                                                                        o.MapPositionPotential = new SVector2(o.MapPosition);
                                                                        o.StayThisTurn = true;
                                                                        continue;
                                                                    }
                                                                }
                                                            }
                                                        }
                                                        // virtual locked - Monster cant Move because 3 and 2 cant be reached
                                                        o.MapPositionPotential = new SVector2(o.MapPosition);
                                                        o.StayThisTurn = true;
                                                        continue;
                                                    }
                                                }
                                            }
                                        }
                                        // virtual locked - Monster cant Move because 3 and 2 cant be reached
                                        o.MapPositionPotential = new SVector2(o.MapPosition);
                                        o.StayThisTurn = true;
                                        continue;
                                    }
                                }
                            }
                            // Reached by a monster still facing Left after the first half, or by
                            // one facing neither horizontal direction.
                            break;
                    }
                }
            }
        }
        /// <summary>
        /// Returns if the move is still valid.
        /// </summary>
        /// <returns></returns>
        private bool ReassessMonsterPotentialMovement()
        {
            // Sorts, then compares every pair of living occupants of non-None type, skipping an
            // outer occupant whose own tile is a tripped vine. Returns false if two plans share a
            // tile or two occupants plan to swap tiles; no plan is changed. Blocks and flame
            // pillars take part, so a monster planning into a block that stays put fails here,
            // because the block's plan is its own tile.
            occupants.Sort(sortNormal);

            bool movementStillValid = true;
            foreach (RougePuzzleAvatar m in occupants)
            {
                if (m.Alive == true)
                {
                    if (m.Type != RougePuzzleAvatarType.None)
                    {
                        // virtual locked to vine - Monster cant Move
                        if (map.Tile[m.MapPosition.X, m.MapPosition.Y].VineTripped == false)
                        {
                            // Potential collission with other occupants
                            foreach (RougePuzzleAvatar m2 in occupants)
                            {
                                // Example of a swap: a monster at (2,2) planning (3,2) and another
                                // at (3,2) planning (2,2) would pass through each other. The
                                // second test catches this and the result is false.
                                if (m2 != m)
                                {
                                    if (m2.Alive == true)
                                    {
                                        if (m2.Type != RougePuzzleAvatarType.None)
                                        {
                                            // Other's potential destination is same as mine.
                                            if (SVector2.Equals(new SVector2[] { m.MapPositionPotential, m2.MapPositionPotential }))
                                                movementStillValid = false;

                                            // For 2 Occupants. My home is your destination, and your home is my destination. (We can't pass through one another)
                                            if (SVector2.Equals(new SVector2[] { m.MapPosition, m2.MapPositionPotential }))
                                                if (SVector2.Equals(new SVector2[] { m2.MapPosition, m.MapPositionPotential }))
                                                    movementStillValid = false;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }

            // Checks keep running after a failure, so the result only says whether any conflict
            // was seen.
            return movementStillValid;
        }
        /// <summary>
        /// Returns if the move is still valid.
        /// </summary>
        /// <returns></returns>
        private bool ReassessBlockPotentialMovement()
        {
            // Validates blocks and flame pillars. One fails when its plan equals the plan of any
            // other living occupant, whatever that occupant's type, including None. A pushed block
            // aimed at a tile that a monster or the player's list entry plans to enter therefore
            // rejects the move.
            occupants.Sort(sortNormal);

            bool movementStillValid = true;
            foreach (RougePuzzleAvatar m in occupants)
            {
                if (m.Type == RougePuzzleAvatarType.Block || m.Type == RougePuzzleAvatarType.FlamePillar)
                {
                    if (m.Alive == true)
                    {
                        // Potential collission with other occupants
                        foreach (RougePuzzleAvatar m2 in occupants)
                        {
                            // Unlike the monster check, this one has no swap test and no type
                            // filter on the other occupant.
                            if (m != m2)
                            {
                                if (m2.Alive == true)
                                {
                                    // Other's potential destination is same as mine.
                                    if (SVector2.Equals(new SVector2[] { m.MapPositionPotential, m2.MapPositionPotential }))
                                        movementStillValid = false;
                                    }
                            }
                        }
                    }
                }
            }

            return movementStillValid;
        }
        /// <summary>
        /// Replans each living occupant that is not None, Block or FlamePillar and is not held by a
        /// tripped vine, whenever its plan equals another living non-None occupant's plan or the
        /// two plan to swap. CorrectSpecificMonsterPotentialMovement changes only MonsterUD and
        /// MonsterLR. A MonsterCW, MonsterCC or MonsterSS in conflict therefore keeps its plan, and
        /// the next validation round fails again.
        /// </summary>
        private void CorrectMonsterPotentialMovement()
        {
            // Correction runs in sortReverse order, so occupants are replanned in the order that
            // comparer gives rather than the planning order.
            occupants.Sort(sortReverse);

            foreach (RougePuzzleAvatar m in occupants)
            {
                // Potential collission with other occupants
                if (m.Alive == true)
                {
                    if (m.Type != RougePuzzleAvatarType.None)
                    {
                        if (m.Type != RougePuzzleAvatarType.Block)
                        {
                            if (m.Type != RougePuzzleAvatarType.FlamePillar)
                            {
                                // virtual locked to vine - Monster cant Move
                                if (map.Tile[m.MapPosition.X, m.MapPosition.Y].VineTripped == false)
                                {

                                    // A plan changed inside this loop is what later pairs see. The
                                    // same monster can be replanned twice in one inner iteration
                                    // when both tests match, and the second call starts from the
                                    // result of the first.
                                    foreach (RougePuzzleAvatar m2 in occupants)
                                    {
                                        if (m2 != m)
                                        {
                                            if (m2.Alive == true)
                                            {
                                                if (m2.Type != RougePuzzleAvatarType.None)
                                                {
                                                    // Other's potential destination is same as mine.
                                                    if (SVector2.Equals(new SVector2[] { m.MapPositionPotential, m2.MapPositionPotential }))
                                                        CorrectSpecificMonsterPotentialMovement(m);

                                                    // For 2 Occupants. My home is your destination, and your home is my destination. (We can't pass through one another)
                                                    if (SVector2.Equals(new SVector2[] { m.MapPosition, m2.MapPositionPotential }))
                                                        if (SVector2.Equals(new SVector2[] { m2.MapPosition, m.MapPositionPotential }))
                                                            CorrectSpecificMonsterPotentialMovement(m);
                                                }
                                            }
                                        }
                                    }

                                }
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Replans one MonsterUD or MonsterLR during correction, in the same order as first
        /// planning: facing side, opposite side, stay. Candidates are compared with every other
        /// occupant of non-None type, whatever its priority or Alive state. A candidate is also
        /// rejected when it is another occupant's current tile while that occupant plans to enter
        /// this monster's tile.
        /// </summary>
        private void CorrectSpecificMonsterPotentialMovement(RougePuzzleAvatar o)
        {
            switch (o.Type)
            {
                case RougePuzzleAvatarType.MonsterUD:
                    {
                        // Beginning
                        if (o.Direction == RougePuzzleDirection.Up)
                        {
                            bool openSpace = true;
                            o.MapPositionPotential = new SVector2(o.MapPosition);
                            
                            // position 1
                            if (map.Tile[o.MapPositionPotential.X, o.MapPositionPotential.Y - 1].Floor == true)
                            {
                                if (map.Tile[o.MapPositionPotential.X, o.MapPositionPotential.Y - 1].Type != RougeMapTileType.Pit)
                                {
                                    if (map.Tile[o.MapPositionPotential.X, o.MapPositionPotential.Y - 1].FlameActive == false)
                                    {
                                        // Dead occupants are included. ResetInitial set their plan
                                        // to the tile they lie on, so that tile counts as taken
                                        // here. The second test is the swap rule. Example: this
                                        // monster at (4,4) trying (4,3), while c at (4,3) plans
                                        // (4,4), rejects (4,3).
                                        foreach (RougePuzzleAvatar c in occupants)
                                        {
                                            // Other occupants are unable to reach your potential destination.
                                            if (o != c)
                                            if (c.Type != RougePuzzleAvatarType.None)
                                                if (SVector2.Equals(new SVector2[] { new SVector2(o.MapPositionPotential.X, o.MapPositionPotential.Y - 1), c.MapPositionPotential }))
                                                    openSpace = false;

                                            // For 2 Occupants. My destination is your home, and your destination is my home. (We can't pass through one another)
                                            if (o != c)
                                            if (SVector2.Equals(new SVector2[] { o.MapPosition, c.MapPositionPotential }))
                                                if (SVector2.Equals(new SVector2[] { new SVector2(o.MapPositionPotential.X, o.MapPositionPotential.Y - 1), c.MapPosition }))
                                                    openSpace = false;



                                        }
                                        
                                        // position 1
                                        if (openSpace)
                                        {
                                            // Move to position 1
                                            o.Direction = RougePuzzleDirection.Up;
                                            o.MapPositionPotential = new SVector2(o.MapPosition.X, o.MapPosition.Y - 1);
                                            o.StayThisTurn = false;
                                            // Lands on UDHASBEENSET2 with Direction Up, so the
                                            // Down half is skipped and the switch breaks.
                                            goto UDHASBEENSET2;
                                        }
                                        // position 2
                                        else
                                        {
                                            if (map.Tile[o.MapPositionPotential.X, o.MapPositionPotential.Y + 1].Floor == true)
                                            {
                                                if (map.Tile[o.MapPositionPotential.X, o.MapPositionPotential.Y + 1].Type != RougeMapTileType.Pit)
                                                {
                                                    if (map.Tile[o.MapPositionPotential.X, o.MapPositionPotential.Y + 1].FlameActive == false)
                                                    {
                                                        openSpace = true;
                                                        foreach (RougePuzzleAvatar c in occupants)
                                                        {
                                                            // Other occupants are unable to reach your potential destination.
                                                            if (o != c)
                                                            if (c.Type != RougePuzzleAvatarType.None)
                                                                if (SVector2.Equals(new SVector2[] { new SVector2(o.MapPositionPotential.X, o.MapPositionPotential.Y + 1), c.MapPositionPotential }))
                                                                    openSpace = false;

                                                            // For 2 Occupants. My destination is your home, and your destination is my home. (We can't pass through one another)
                                                            if (o != c)
                                                            if (SVector2.Equals(new SVector2[] { o.MapPosition, c.MapPositionPotential }))
                                                                if (SVector2.Equals(new SVector2[] { new SVector2(o.MapPositionPotential.X, o.MapPositionPotential.Y + 1), c.MapPosition }))
                                                                    openSpace = false;
                                                        }
                                                        // position 2
                                                        if (openSpace)
                                                        {
                                                            // Move to position 2
                                                            o.Direction = RougePuzzleDirection.Down;
                                                            o.MapPositionPotential = new SVector2(o.MapPosition.X, o.MapPosition.Y + 1);
                                                            o.StayThisTurn = false;
                                                            // Direction is now Down, so the half after
                                                            // UDHASBEENSET2 runs as well and recomputes the plan
                                                            // with Down first, against the same occupant plans.
                                                            goto UDHASBEENSET2;
                                                        }
                                                        else
                                                        {
                                                            // virtual locked - Monster cant Move
                                                            o.MapPositionPotential = new SVector2(o.MapPosition);
                                                            o.StayThisTurn = true;
                                                            goto UDHASBEENSET2;
                                                        }
                                                    } // Not active flame spout
                                                } // Ledges
                                            } // Floor
                                            // virtual locked - Monster cant Move
                                            o.MapPositionPotential = new SVector2(o.MapPosition);
                                            o.StayThisTurn = true;
                                            goto UDHASBEENSET2;
                                        }
                                    } // Not active flame spout
                                } // Ledges
                            } // Floor
                            // position 2
                            {
                                if (map.Tile[o.MapPositionPotential.X, o.MapPositionPotential.Y + 1].Floor == true)
                                {
                                    if (map.Tile[o.MapPositionPotential.X, o.MapPositionPotential.Y + 1].Type != RougeMapTileType.Pit)
                                    {
                                        if (map.Tile[o.MapPositionPotential.X, o.MapPositionPotential.Y + 1].FlameActive == false)
                                        {
                                            foreach (RougePuzzleAvatar c in occupants)
                                            {
                                                // Other occupants are unable to reach your potential destination.
                                                if (o != c)
                                                if (c.Type != RougePuzzleAvatarType.None)
                                                    if (SVector2.Equals(new SVector2[] { new SVector2(o.MapPositionPotential.X, o.MapPositionPotential.Y + 1), c.MapPositionPotential }))
                                                        openSpace = false;

                                                // For 2 Occupants. My destination is your home, and your destination is my home. (We can't pass through one another)
                                                if (o != c)
                                                if (SVector2.Equals(new SVector2[] { o.MapPosition, c.MapPositionPotential }))
                                                    if (SVector2.Equals(new SVector2[] { new SVector2(o.MapPositionPotential.X, o.MapPositionPotential.Y + 1), c.MapPosition }))
                                                        openSpace = false;

                                            }
                                            if (openSpace)
                                            {
                                                // Move to position 2
                                                o.Direction = RougePuzzleDirection.Down;
                                                o.MapPositionPotential = new SVector2(o.MapPosition.X, o.MapPosition.Y + 1);
                                                o.StayThisTurn = false;
                                                goto UDHASBEENSET2;
                                            }
                                            else
                                            {
                                                // position 3
                                                if (map.Tile[o.MapPositionPotential.X, o.MapPositionPotential.Y - 1].Floor == true)
                                                {
                                                    if (map.Tile[o.MapPositionPotential.X, o.MapPositionPotential.Y - 1].Type != RougeMapTileType.Pit)
                                                    {
                                                        if (map.Tile[o.MapPositionPotential.X, o.MapPositionPotential.Y - 1].FlameActive == false)
                                                        {
                                                            openSpace = true;
                                                            foreach (RougePuzzleAvatar c in occupants)
                                                            {
                                                                // Other occupants are unable to reach your potential destination.
                                                                if (o != c)
                                                                if (c.Type != RougePuzzleAvatarType.None)
                                                                    if (SVector2.Equals(new SVector2[] { new SVector2(o.MapPositionPotential.X, o.MapPositionPotential.Y - 1), c.MapPositionPotential }))
                                                                        openSpace = false;

                                                                // For 2 Occupants. My destination is your home, and your destination is my home. (We can't pass through one another)
                                                                if (o != c)
                                                                if (SVector2.Equals(new SVector2[] { o.MapPosition, c.MapPositionPotential }))
                                                                    if (SVector2.Equals(new SVector2[] { new SVector2(o.MapPositionPotential.X, o.MapPositionPotential.Y - 1), c.MapPosition }))
                                                                        openSpace = false;

                                                            }
                                                            if (openSpace)
                                                            {
                                                                // Move to position 3
                                                                o.Direction = RougePuzzleDirection.Up;
                                                                o.MapPositionPotential = new SVector2(o.MapPosition.X, o.MapPosition.Y - 1);
                                                                o.StayThisTurn = false;
                                                                goto UDHASBEENSET2;
                                                            }
                                                            else
                                                            {
                                                                // virtual locked - Monster cant Move
                                                                o.MapPositionPotential = new SVector2(o.MapPosition);
                                                                o.StayThisTurn = true;
                                                                goto UDHASBEENSET2;
                                                            }
                                                        }
                                                    }
                                                }
                                                // virtual locked - Monster cant Move because 3 and 2 cant be reached
                                                o.MapPositionPotential = new SVector2(o.MapPosition);
                                                o.StayThisTurn = true;
                                                goto UDHASBEENSET2;
                                            }
                                        }
                                    }
                                }
                                // virtual locked - Monster cant Move because 3 and 2 cant be reached
                                o.MapPositionPotential = new SVector2(o.MapPosition);
                                // Falls through to UDHASBEENSET2 with Direction still Up, so the
                                // Down half is skipped and the monster stays.
                                o.StayThisTurn = true;
                            }
                        }
                        // Second half, for a monster facing Down. Each path returns, which ends
                        // the correction for this monster.
                        UDHASBEENSET2:
                        // Ending
                        if (o.Direction == RougePuzzleDirection.Down)
                        {
                            bool openSpace = true;
                            o.MapPositionPotential = new SVector2(o.MapPosition);
                            // position 1
                            if (map.Tile[o.MapPositionPotential.X, o.MapPositionPotential.Y + 1].Floor == true)
                            {
                                if (map.Tile[o.MapPositionPotential.X, o.MapPositionPotential.Y + 1].Type != RougeMapTileType.Pit)
                                {
                                    if (map.Tile[o.MapPositionPotential.X, o.MapPositionPotential.Y + 1].FlameActive == false)
                                    {
                                        foreach (RougePuzzleAvatar c in occupants)
                                        {
                                            // Other occupants are unable to reach your potential destination.
                                            if (o != c)
                                            if (c.Type != RougePuzzleAvatarType.None)
                                                if (SVector2.Equals(new SVector2[] { new SVector2(o.MapPositionPotential.X, o.MapPositionPotential.Y + 1), c.MapPositionPotential }))
                                                    openSpace = false;

                                            // For 2 Occupants. My destination is your home, and your destination is my home. (We can't pass through one another)
                                            if (o != c)
                                            if (SVector2.Equals(new SVector2[] { o.MapPosition, c.MapPositionPotential }))
                                                if (SVector2.Equals(new SVector2[] { new SVector2(o.MapPositionPotential.X, o.MapPositionPotential.Y + 1), c.MapPosition }))
                                                    openSpace = false;
                                        }
                                        if (openSpace)
                                        {
                                            // Move to position 1
                                            o.Direction = RougePuzzleDirection.Down;
                                            o.MapPositionPotential = new SVector2(o.MapPosition.X, o.MapPosition.Y + 1);
                                            o.StayThisTurn = false;
                                            return;
                                        }
                                        // position 2
                                        else
                                        {
                                            if (map.Tile[o.MapPositionPotential.X, o.MapPositionPotential.Y - 1].Floor == true)
                                            {
                                                if (map.Tile[o.MapPositionPotential.X, o.MapPositionPotential.Y - 1].Type != RougeMapTileType.Pit)
                                                {
                                                    if (map.Tile[o.MapPositionPotential.X, o.MapPositionPotential.Y - 1].FlameActive == false)
                                                    {
                                                        openSpace = true;
                                                        foreach (RougePuzzleAvatar c in occupants)
                                                        {
                                                            // Other occupants are unable to reach your potential destination.
                                                            if (o != c)
                                                            if (c.Type != RougePuzzleAvatarType.None)
                                                                if (SVector2.Equals(new SVector2[] { new SVector2(o.MapPositionPotential.X, o.MapPositionPotential.Y - 1), c.MapPositionPotential }))
                                                                    openSpace = false;

                                                            // For 2 Occupants. My destination is your home, and your destination is my home. (We can't pass through one another)
                                                            if (o != c)
                                                            if (SVector2.Equals(new SVector2[] { o.MapPosition, c.MapPositionPotential }))
                                                                if (SVector2.Equals(new SVector2[] { new SVector2(o.MapPositionPotential.X, o.MapPositionPotential.Y - 1), c.MapPosition }))
                                                                    openSpace = false;
                                                        }
                                                        if (openSpace)
                                                        {
                                                            // Move to position 2
                                                            o.Direction = RougePuzzleDirection.Up;
                                                            o.MapPositionPotential = new SVector2(o.MapPosition.X, o.MapPosition.Y - 1);
                                                            o.StayThisTurn = false;
                                                            return;
                                                        }
                                                        else
                                                        {
                                                            // virtual locked - Monster cant Move
                                                            o.MapPositionPotential = new SVector2(o.MapPosition);
                                                            o.StayThisTurn = true;
                                                            return;
                                                        }
                                                    } // Not active flame spout
                                                } // Ledges
                                            } // Floor
                                            // virtual locked - Monster cant Move
                                            o.MapPositionPotential = new SVector2(o.MapPosition);
                                            o.StayThisTurn = true;
                                            return;
                                        }
                                    } // Not active flame spout
                                } // Ledges
                            } // Floor
                            // position 2
                            {
                                if (map.Tile[o.MapPositionPotential.X, o.MapPositionPotential.Y - 1].Floor == true)
                                {
                                    if (map.Tile[o.MapPositionPotential.X, o.MapPositionPotential.Y - 1].Type != RougeMapTileType.Pit)
                                    {
                                        if (map.Tile[o.MapPositionPotential.X, o.MapPositionPotential.Y - 1].FlameActive == false)
                                        {
                                            foreach (RougePuzzleAvatar c in occupants)
                                            {
                                                // Other occupants are unable to reach your potential destination.
                                                if (o != c)
                                                if (c.Type != RougePuzzleAvatarType.None)
                                                    if (SVector2.Equals(new SVector2[] { new SVector2(o.MapPositionPotential.X, o.MapPositionPotential.Y - 1), c.MapPositionPotential }))
                                                        openSpace = false;

                                                // For 2 Occupants. My destination is your home, and your destination is my home. (We can't pass through one another)
                                                if (o != c)
                                                if (SVector2.Equals(new SVector2[] { o.MapPosition, c.MapPositionPotential }))
                                                    if (SVector2.Equals(new SVector2[] { new SVector2(o.MapPositionPotential.X, o.MapPositionPotential.Y - 1), c.MapPosition }))
                                                        openSpace = false;

                                            }
                                            if (openSpace)
                                            {
                                                // Move to position 2
                                                o.Direction = RougePuzzleDirection.Up;
                                                o.MapPositionPotential = new SVector2(o.MapPosition.X, o.MapPosition.Y - 1);
                                                o.StayThisTurn = false;
                                                return;
                                            }
                                            else
                                            {
                                                // position 3
                                                if (map.Tile[o.MapPositionPotential.X, o.MapPositionPotential.Y + 1].Floor == true)
                                                {
                                                    if (map.Tile[o.MapPositionPotential.X, o.MapPositionPotential.Y + 1].Type != RougeMapTileType.Pit)
                                                    {
                                                        if (map.Tile[o.MapPositionPotential.X, o.MapPositionPotential.Y + 1].FlameActive == false)
                                                        {
                                                            openSpace = true;
                                                            foreach (RougePuzzleAvatar c in occupants)
                                                            {
                                                                // Other occupants are unable to reach your potential destination.
                                                                if (o != c)
                                                                if (c.Type != RougePuzzleAvatarType.None)
                                                                    if (SVector2.Equals(new SVector2[] { new SVector2(o.MapPositionPotential.X, o.MapPositionPotential.Y + 1), c.MapPositionPotential }))
                                                                        openSpace = false;

                                                                // For 2 Occupants. My destination is your home, and your destination is my home. (We can't pass through one another)
                                                                if (o != c)
                                                                if (SVector2.Equals(new SVector2[] { o.MapPosition, c.MapPositionPotential }))
                                                                    if (SVector2.Equals(new SVector2[] { new SVector2(o.MapPositionPotential.X, o.MapPositionPotential.Y + 1), c.MapPosition }))
                                                                        openSpace = false;

                                                            }
                                                            if (openSpace)
                                                            {
                                                                // Move to position 3
                                                                o.Direction = RougePuzzleDirection.Down;
                                                                o.MapPositionPotential = new SVector2(o.MapPosition.X, o.MapPosition.Y + 1);
                                                                o.StayThisTurn = false;
                                                                return;
                                                            }
                                                            else
                                                            {
                                                                // virtual locked - Monster cant Move
                                                                o.MapPositionPotential = new SVector2(o.MapPosition);
                                                                o.StayThisTurn = true;
                                                                return;
                                                            }
                                                        }
                                                    }
                                                }
                                                // virtual locked - Monster cant Move because 3 and 2 cant be reached
                                                o.MapPositionPotential = new SVector2(o.MapPosition);
                                                o.StayThisTurn = true;
                                                return;
                                            }
                                        }
                                    }
                                }
                                // virtual locked - Monster cant Move because 3 and 2 cant be reached
                                o.MapPositionPotential = new SVector2(o.MapPosition);
                                o.StayThisTurn = true;
                                return;
                            }
                        }
                    }
                    break;

                // Horizontal mirror of the MonsterUD correction: Left stands for Up and Right for
                // Down, with LRHASBEENSET2 between the halves.
                case RougePuzzleAvatarType.MonsterLR:
                    {
                        // Beginning
                        if (o.Direction == RougePuzzleDirection.Left)
                        {
                            bool openSpace = true;
                            o.MapPositionPotential = new SVector2(o.MapPosition);
                            // position 1
                            if (map.Tile[o.MapPositionPotential.X - 1, o.MapPositionPotential.Y].Floor == true)
                            {
                                if (map.Tile[o.MapPositionPotential.X - 1, o.MapPositionPotential.Y].Type != RougeMapTileType.Pit)
                                {
                                    if (map.Tile[o.MapPositionPotential.X - 1, o.MapPositionPotential.Y].FlameActive == false)
                                    {
                                        foreach (RougePuzzleAvatar c in occupants)
                                        {
                                            // Other occupants are unable to reach your potential destination.
                                            if (o != c)
                                            if (c.Type != RougePuzzleAvatarType.None)
                                                if (SVector2.Equals(new SVector2[] { new SVector2(o.MapPositionPotential.X - 1, o.MapPositionPotential.Y), c.MapPositionPotential }))
                                                    openSpace = false;

                                            // For 2 Occupants. My destination is your home, and your destination is my home. (We can't pass through one another)
                                            if (o != c)
                                            if (SVector2.Equals(new SVector2[] { o.MapPosition, c.MapPositionPotential }))
                                                if (SVector2.Equals(new SVector2[] { new SVector2(o.MapPositionPotential.X - 1, o.MapPositionPotential.Y), c.MapPosition }))
                                                    openSpace = false;

                                        }
                                        if (openSpace)
                                        {
                                            // Move to position 1
                                            o.Direction = RougePuzzleDirection.Left;
                                            o.MapPositionPotential = new SVector2(o.MapPosition.X - 1, o.MapPosition.Y);
                                            o.StayThisTurn = false;
                                            goto LRHASBEENSET2;
                                        }
                                        // position 2
                                        else
                                        {
                                            if (map.Tile[o.MapPositionPotential.X + 1, o.MapPositionPotential.Y].Floor == true)
                                            {
                                                if (map.Tile[o.MapPositionPotential.X + 1, o.MapPositionPotential.Y].Type != RougeMapTileType.Pit)
                                                {
                                                    if (map.Tile[o.MapPositionPotential.X + 1, o.MapPositionPotential.Y].FlameActive == false)
                                                    {
                                                        openSpace = true;
                                                        foreach (RougePuzzleAvatar c in occupants)
                                                        {
                                                            // Other occupants are unable to reach your potential destination.
                                                            if (o != c)
                                                                if (c.Type != RougePuzzleAvatarType.None)
                                                                    if (SVector2.Equals(new SVector2[] { new SVector2(o.MapPositionPotential.X + 1, o.MapPositionPotential.Y), c.MapPositionPotential }))
                                                                        openSpace = false;

                                                            // For 2 Occupants. My destination is your home, and your destination is my home. (We can't pass through one another)
                                                            if (o != c)
                                                                if (SVector2.Equals(new SVector2[] { o.MapPosition, c.MapPositionPotential }))
                                                                    if (SVector2.Equals(new SVector2[] { new SVector2(o.MapPositionPotential.X + 1, o.MapPositionPotential.Y), c.MapPosition }))
                                                                        openSpace = false;

                                                        }
                                                        if (openSpace)
                                                        {
                                                            // Move to position 2
                                                            o.Direction = RougePuzzleDirection.Right;
                                                            o.MapPositionPotential = new SVector2(o.MapPosition.X + 1, o.MapPosition.Y);
                                                            o.StayThisTurn = false;
                                                            goto LRHASBEENSET2;
                                                        }
                                                        else
                                                        {
                                                            // virtual locked - Monster cant Move
                                                            o.MapPositionPotential = new SVector2(o.MapPosition);
                                                            o.StayThisTurn = true;
                                                            goto LRHASBEENSET2;
                                                        }
                                                    } // Not active flame spout
                                                } // Ledges
                                            } // Floor
                                            // virtual locked - Monster cant Move
                                            o.MapPositionPotential = new SVector2(o.MapPosition);
                                            o.StayThisTurn = true;
                                            goto LRHASBEENSET2;
                                        }
                                    } // Not active flame spout
                                } // Ledges
                            } // Floor
                            // position 2
                            {
                                if (map.Tile[o.MapPositionPotential.X + 1, o.MapPositionPotential.Y].Floor == true)
                                {
                                    if (map.Tile[o.MapPositionPotential.X + 1, o.MapPositionPotential.Y].Type != RougeMapTileType.Pit)
                                    {
                                        if (map.Tile[o.MapPositionPotential.X + 1, o.MapPositionPotential.Y].FlameActive == false)
                                        {
                                            foreach (RougePuzzleAvatar c in occupants)
                                            {
                                                // Other occupants are unable to reach your potential destination.
                                                if (o != c)
                                                    if (c.Type != RougePuzzleAvatarType.None)
                                                        if (SVector2.Equals(new SVector2[] { new SVector2(o.MapPositionPotential.X + 1, o.MapPositionPotential.Y), c.MapPositionPotential }))
                                                            openSpace = false;

                                                // For 2 Occupants. My destination is your home, and your destination is my home. (We can't pass through one another)
                                                if (o != c)
                                                    if (SVector2.Equals(new SVector2[] { o.MapPosition, c.MapPositionPotential }))
                                                        if (SVector2.Equals(new SVector2[] { new SVector2(o.MapPositionPotential.X + 1, o.MapPositionPotential.Y), c.MapPosition }))
                                                            openSpace = false;

                                            }
                                            if (openSpace)
                                            {
                                                // Move to position 2
                                                o.Direction = RougePuzzleDirection.Right;
                                                o.MapPositionPotential = new SVector2(o.MapPosition.X + 1, o.MapPosition.Y);
                                                o.StayThisTurn = false;
                                                goto LRHASBEENSET2;
                                            }
                                            else
                                            {
                                                // position 3
                                                if (map.Tile[o.MapPositionPotential.X - 1, o.MapPositionPotential.Y].Floor == true)
                                                {
                                                    if (map.Tile[o.MapPositionPotential.X - 1, o.MapPositionPotential.Y].Type != RougeMapTileType.Pit)
                                                    {
                                                        if (map.Tile[o.MapPositionPotential.X - 1, o.MapPositionPotential.Y].FlameActive == false)
                                                        {
                                                            openSpace = true;
                                                            foreach (RougePuzzleAvatar c in occupants)
                                                            {
                                                                // Other occupants are unable to reach your potential destination.
                                                                if (o != c)
                                                                    if (c.Type != RougePuzzleAvatarType.None)
                                                                        if (SVector2.Equals(new SVector2[] { new SVector2(o.MapPositionPotential.X - 1, o.MapPositionPotential.Y), c.MapPositionPotential }))
                                                                            openSpace = false;

                                                                // For 2 Occupants. My destination is your home, and your destination is my home. (We can't pass through one another)
                                                                if (o != c)
                                                                    if (SVector2.Equals(new SVector2[] { o.MapPosition, c.MapPositionPotential }))
                                                                        if (SVector2.Equals(new SVector2[] { new SVector2(o.MapPositionPotential.X - 1, o.MapPositionPotential.Y), c.MapPosition }))
                                                                            openSpace = false;

                                                            }
                                                            if (openSpace)
                                                            {
                                                                // Move to position 3
                                                                o.Direction = RougePuzzleDirection.Left;
                                                                o.MapPositionPotential = new SVector2(o.MapPosition.X - 1, o.MapPosition.Y);
                                                                o.StayThisTurn = false;
                                                                goto LRHASBEENSET2;
                                                            }
                                                            else
                                                            {
                                                                // virtual locked - Monster cant Move
                                                                o.MapPositionPotential = new SVector2(o.MapPosition);
                                                                o.StayThisTurn = true;
                                                                goto LRHASBEENSET2;
                                                            }
                                                        }
                                                    }
                                                }
                                                // virtual locked - Monster cant Move because 3 and 2 cant be reached
                                                o.MapPositionPotential = new SVector2(o.MapPosition);
                                                o.StayThisTurn = true;
                                                goto LRHASBEENSET2;
                                            }
                                        }
                                    }
                                }
                                // virtual locked - Monster cant Move because 3 and 2 cant be reached
                                o.MapPositionPotential = new SVector2(o.MapPosition);
                                o.StayThisTurn = true;
                            }
                        }
                        // Second half, for a monster facing Right; every path returns.
                        LRHASBEENSET2:
                        // Ending
                        if (o.Direction == RougePuzzleDirection.Right)
                        {
                            bool openSpace = true;
                            o.MapPositionPotential = new SVector2(o.MapPosition);
                            // position 1
                            if (map.Tile[o.MapPositionPotential.X + 1, o.MapPositionPotential.Y].Floor == true)
                            {
                                if (map.Tile[o.MapPositionPotential.X + 1, o.MapPositionPotential.Y].Type != RougeMapTileType.Pit)
                                {
                                    if (map.Tile[o.MapPositionPotential.X + 1, o.MapPositionPotential.Y].FlameActive == false)
                                    {
                                        foreach (RougePuzzleAvatar c in occupants)
                                        {
                                            // Other occupants are unable to reach your potential destination.
                                            if (o != c)
                                                if (c.Type != RougePuzzleAvatarType.None)
                                                    if (SVector2.Equals(new SVector2[] { new SVector2(o.MapPositionPotential.X + 1, o.MapPositionPotential.Y), c.MapPositionPotential }))
                                                        openSpace = false;

                                            // For 2 Occupants. My destination is your home, and your destination is my home. (We can't pass through one another)
                                            if (o != c)
                                                if (SVector2.Equals(new SVector2[] { o.MapPosition, c.MapPositionPotential }))
                                                    if (SVector2.Equals(new SVector2[] { new SVector2(o.MapPositionPotential.X + 1, o.MapPositionPotential.Y), c.MapPosition }))
                                                        openSpace = false;

                                        }
                                        if (openSpace)
                                        {
                                            // Move to position 1
                                            o.Direction = RougePuzzleDirection.Right;
                                            o.MapPositionPotential = new SVector2(o.MapPosition.X + 1, o.MapPosition.Y);
                                            o.StayThisTurn = false;
                                            return;
                                        }
                                        // position 2
                                        else
                                        {
                                            if (map.Tile[o.MapPositionPotential.X - 1, o.MapPositionPotential.Y].Floor == true)
                                            {
                                                if (map.Tile[o.MapPositionPotential.X - 1, o.MapPositionPotential.Y].Type != RougeMapTileType.Pit)
                                                {
                                                    if (map.Tile[o.MapPositionPotential.X - 1, o.MapPositionPotential.Y].FlameActive == false)
                                                    {
                                                        openSpace = true;
                                                        foreach (RougePuzzleAvatar c in occupants)
                                                        {
                                                            // Other occupants are unable to reach your potential destination.
                                                            if (o != c)
                                                                if (c.Type != RougePuzzleAvatarType.None)
                                                                    if (SVector2.Equals(new SVector2[] { new SVector2(o.MapPositionPotential.X - 1, o.MapPositionPotential.Y), c.MapPositionPotential }))
                                                                        openSpace = false;

                                                            // For 2 Occupants. My destination is your home, and your destination is my home. (We can't pass through one another)
                                                            if (o != c)
                                                                if (SVector2.Equals(new SVector2[] { o.MapPosition, c.MapPositionPotential }))
                                                                    if (SVector2.Equals(new SVector2[] { new SVector2(o.MapPositionPotential.X - 1, o.MapPositionPotential.Y), c.MapPosition }))
                                                                        openSpace = false;

                                                        }
                                                        if (openSpace)
                                                        {
                                                            // Move to position 2
                                                            o.Direction = RougePuzzleDirection.Left;
                                                            o.MapPositionPotential = new SVector2(o.MapPosition.X - 1, o.MapPosition.Y);
                                                            o.StayThisTurn = false;
                                                            return;
                                                        }
                                                        else
                                                        {
                                                            // virtual locked - Monster cant Move
                                                            o.MapPositionPotential = new SVector2(o.MapPosition);
                                                            o.StayThisTurn = true;
                                                            return;
                                                        }
                                                    } // Not active flame spout
                                                } // Ledges
                                            } // Floor
                                            // virtual locked - Monster cant Move
                                            o.MapPositionPotential = new SVector2(o.MapPosition);
                                            o.StayThisTurn = true;
                                            return;
                                        }
                                    } // Not active flame spout
                                } // Ledges
                            } // Floor
                            // position 2
                            {
                                if (map.Tile[o.MapPositionPotential.X - 1, o.MapPositionPotential.Y].Floor == true)
                                {
                                    if (map.Tile[o.MapPositionPotential.X - 1, o.MapPositionPotential.Y].Type != RougeMapTileType.Pit)
                                    {
                                        if (map.Tile[o.MapPositionPotential.X - 1, o.MapPositionPotential.Y].FlameActive == false)
                                        {
                                            foreach (RougePuzzleAvatar c in occupants)
                                            {
                                                // Other occupants are unable to reach your potential destination.
                                                if (o != c)
                                                    if (c.Type != RougePuzzleAvatarType.None)
                                                        if (SVector2.Equals(new SVector2[] { new SVector2(o.MapPositionPotential.X - 1, o.MapPositionPotential.Y), c.MapPositionPotential }))
                                                            openSpace = false;

                                                // For 2 Occupants. My destination is your home, and your destination is my home. (We can't pass through one another)
                                                if (o != c)
                                                    if (SVector2.Equals(new SVector2[] { o.MapPosition, c.MapPositionPotential }))
                                                        if (SVector2.Equals(new SVector2[] { new SVector2(o.MapPositionPotential.X - 1, o.MapPositionPotential.Y), c.MapPosition }))
                                                            openSpace = false;

                                            }
                                            if (openSpace)
                                            {
                                                // Move to position 2
                                                o.Direction = RougePuzzleDirection.Left;
                                                o.MapPositionPotential = new SVector2(o.MapPosition.X - 1, o.MapPosition.Y);
                                                o.StayThisTurn = false;
                                                return;
                                            }
                                            else
                                            {
                                                // position 3
                                                if (map.Tile[o.MapPositionPotential.X + 1, o.MapPositionPotential.Y].Floor == true)
                                                {
                                                    if (map.Tile[o.MapPositionPotential.X + 1, o.MapPositionPotential.Y].Type != RougeMapTileType.Pit)
                                                    {
                                                        if (map.Tile[o.MapPositionPotential.X + 1, o.MapPositionPotential.Y].FlameActive == false)
                                                        {
                                                            openSpace = true;
                                                            foreach (RougePuzzleAvatar c in occupants)
                                                            {
                                                                // Other occupants are unable to reach your potential destination.
                                                                if (o != c)
                                                                    if (c.Type != RougePuzzleAvatarType.None)
                                                                        if (SVector2.Equals(new SVector2[] { new SVector2(o.MapPositionPotential.X + 1, o.MapPositionPotential.Y), c.MapPositionPotential }))
                                                                            openSpace = false;

                                                                // For 2 Occupants. My destination is your home, and your destination is my home. (We can't pass through one another)
                                                                if (o != c)
                                                                    if (SVector2.Equals(new SVector2[] { o.MapPosition, c.MapPositionPotential }))
                                                                        if (SVector2.Equals(new SVector2[] { new SVector2(o.MapPositionPotential.X + 1, o.MapPositionPotential.Y), c.MapPosition }))
                                                                            openSpace = false;

                                                            }
                                                            if (openSpace)
                                                            {
                                                                // Move to position 3
                                                                o.Direction = RougePuzzleDirection.Right;
                                                                o.MapPositionPotential = new SVector2(o.MapPosition.X + 1, o.MapPosition.Y);
                                                                o.StayThisTurn = false;
                                                                return;
                                                            }
                                                            else
                                                            {
                                                                // virtual locked - Monster cant Move
                                                                o.MapPositionPotential = new SVector2(o.MapPosition);
                                                                o.StayThisTurn = true;
                                                                return;
                                                            }
                                                        }
                                                    }
                                                }
                                                // virtual locked - Monster cant Move because 3 and 2 cant be reached
                                                o.MapPositionPotential = new SVector2(o.MapPosition);
                                                o.StayThisTurn = true;
                                                return;
                                            }
                                        }
                                    }
                                }
                                // virtual locked - Monster cant Move because 3 and 2 cant be reached
                                o.MapPositionPotential = new SVector2(o.MapPosition);
                                o.StayThisTurn = true;
                                return;
                            }
                        }
                    }
                    break;
            }
        }
        /// <summary>
        /// Starts the movement the plan approved. First it applies tile effects that depend on
        /// where occupants stood before moving: lowering deadly spikes, and wearing down crumbling
        /// and fade tiles. Then it sets animation speed, starts the player's step and each
        /// non-staying occupant's step, copies plans into MapPosition, realigns draw layers and
        /// advances to the wait step. Unlike the other steps it is public, so code outside the
        /// class can call it.
        /// </summary>
        public void Process1()
        {
            bool tilesShouldBeActive = false;

            for (int i = 0; i <= map.TileCount.X - 1; i++)
            {
                for (int j = 0; j <= map.TileCount.Y - 1; j++)
                {
                    // Lower Toggle Spikes
                    if (map.Tile[i, j].Floor)
                    {
                        // Deadly spikes get their lowered image here, before anyone moves, while
                        // SpikesDeadly stays true until Process5 flips it. Example outside dungeon
                        // 3: a deadly spike with image 7 shows 6 during the move. Process5 makes
                        // it harmless and leaves 6. On the next turn Process5 makes it deadly
                        // again and shows 7.
                        if (map.Tile[i, j].Type == RougeMapTileType.Spike)
                            if (map.Tile[i, j].SpikesDeadly)
                            {
                                if (dungeon == 3)
                                    map.SpriteMap.ChangeTile(new SVector2(i, j),map.SpriteMap.TileImage[i, j] - 4);
                                else
                                    map.SpriteMap.ChangeTile(new SVector2(i, j), map.SpriteMap.TileImage[i, j] - 1);
                                tilesShouldBeActive = true;
                            }
                        // Crumbling Tiles
                        if (map.Tile[i, j].Type == RougeMapTileType.Crumbling)
                        {
                            // Runs before MapPosition is updated, so the tile an occupant stands
                            // on at the start of the turn wears down, even when the occupant is
                            // about to leave it. Each occupant on the tile removes one level.
                            // Reaching level 1 plays animation 0; reaching level 0 plays animation
                            // 1 and turns the tile into a pit. Other values change only the
                            // counter.
                            foreach (RougePuzzleAvatar o in occupants)
                            {
                                if (SVector2.Equals(new SVector2[] { o.MapPosition, new SVector2(i, j) }))
                                {
                                    map.Tile[i,j].CrumbleLevel -= 1;
                                    switch (map.Tile[i, j].CrumbleLevel)
                                    {
                                        case 1:
                                            {
                                                map.Tile[i, j].Sprite1.Animation.PauseAtEndOfAnimation = true;
                                                map.Tile[i, j].Sprite1.Animation.Play(0, true);
                                            }
                                            break;
                                        case 0:
                                            {
                                                map.Tile[i, j].Sprite1.Animation.PauseAtEndOfAnimation = true;
                                                map.Tile[i, j].Sprite1.Animation.Play(1, true);
                                                map.Tile[i, j].Type = RougeMapTileType.Pit;
                                            }
                                            break;
                                    }
                                }
                            }
                        }
                        // Fade Tiles
                        if (map.Tile[i, j].Type == RougeMapTileType.Fade)
                        {
                            // Fade tiles use the same counter but clamp it at 0. Example with
                            // CrumbleLevel 3: the first visit leaves 2 and shows the next image;
                            // the second leaves 1 and shows the next; the third reaches 0, starts
                            // a fade to 0 and makes the tile a pit.
                            foreach (RougePuzzleAvatar o in occupants)
                            {
                                if (SVector2.Equals(new SVector2[] { o.MapPosition, new SVector2(i, j) }))
                                {
                                    map.Tile[i, j].CrumbleLevel -= 1;
                                    if (map.Tile[i,j].CrumbleLevel <= 0)
                                        map.Tile[i, j].CrumbleLevel = 0;
                                    if (map.Tile[i, j].CrumbleLevel > 0)
                                    {
                                        map.SpriteMap.ChangeTile(new SVector2(i, j), map.SpriteMap.TileImage[i, j] + 1);
                                    }
                                    else
                                    {
                                        map.SpriteMap.FadeTile(new SVector2(i, j), 0, 0.0075f);
                                        map.Tile[i, j].Type = RougeMapTileType.Pit;
                                    }
                                }
                            }
                        }
                    }
                }
            }

            // Change Movement Speeds before movement
            foreach (RougePuzzleAvatar o in occupants)
            {
                // Blocks and flame pillars keep their animation speed. Every other occupant is set
                // to speedMultiply before its walk animation starts.
                if (o.Type != RougePuzzleAvatarType.Block)
                {
                    if (o.Type != RougePuzzleAvatarType.FlamePillar)
                    {
                        o.Animation.ChangeAnimationSpeed(speedMultiply);
                    }
                }
            }

            // Player Movement
            switch (playerAvatar.Direction)
            {
                // A wait records "Vine " when the player's tile is a tripped vine, which covers
                // the automatic stationary turns that ProcessLast queues, and "- " otherwise. The
                // player gets no movement target.
                case RougePuzzleDirection.Stationary:
                    if (map.Tile[playerAvatar.MapPosition.X, playerAvatar.MapPosition.Y].VineTripped)
                        MovementSolveCode += "Vine ";
                    else
                        MovementSolveCode += "- ";
                    break;
                // Up plays animation 4 when pushing and 0 otherwise, then targets one tile height
                // higher in pixels. Example: Position.Y 160 with TileSizeY 32 targets 128. Down,
                // Left and Right follow the same pattern with animations 5 or 1, 6 or 2, and 7 or
                // 3, and the matching pixel offset.
                case RougePuzzleDirection.Up:
                    MovementSolveCode += "Up ";
                    if (playerAvatarIsPushing)
                    {
                        playerAvatar.Animation.Play(4, true);
                    }
                    else playerAvatar.Animation.Play(0, true);
                    playerAvatar.SpeedMultiply = speedMultiply;
                    playerAvatar.PositionToMoveTo = new Vector2(playerAvatar.Position.X, playerAvatar.Position.Y - map.SpriteMap.TileSizeY);
                    playerAvatar.Moving = true;
                    break;
                case RougePuzzleDirection.Down:
                    MovementSolveCode += "Down ";
                    if (playerAvatarIsPushing)
                    {
                        playerAvatar.Animation.Play(5, true);
                    }
                    else playerAvatar.Animation.Play(1, true);
                    playerAvatar.SpeedMultiply = speedMultiply;
                    playerAvatar.PositionToMoveTo = new Vector2(playerAvatar.Position.X, playerAvatar.Position.Y + map.SpriteMap.TileSizeY);
                    playerAvatar.Moving = true;
                    break;
                case RougePuzzleDirection.Left:
                    MovementSolveCode += "Left ";
                    if (playerAvatarIsPushing)
                    {
                        playerAvatar.Animation.Play(6, true);
                    }
                    else playerAvatar.Animation.Play(2, true);
                    playerAvatar.SpeedMultiply = speedMultiply;
                    playerAvatar.PositionToMoveTo = new Vector2(playerAvatar.Position.X - map.SpriteMap.TileSizeX, playerAvatar.Position.Y);
                    playerAvatar.Moving = true;
                    break;
                case RougePuzzleDirection.Right:
                    MovementSolveCode += "Right ";
                    if (playerAvatarIsPushing)
                    {
                        playerAvatar.Animation.Play(7, true);
                    }
                    else playerAvatar.Animation.Play(3, true);
                    playerAvatar.SpeedMultiply = speedMultiply;
                    playerAvatar.PositionToMoveTo = new Vector2(playerAvatar.Position.X + map.SpriteMap.TileSizeX, playerAvatar.Position.Y);
                    playerAvatar.Moving = true;
                    break;
            }

            // Occupant Movement
            playerAvatar.MapPosition = new SVector2(playerAvatar.MapPositionPotential);

            // The player's MapPosition was already set from its plan just above. This loop handles
            // the occupant list, skipping dead occupants and entries of type None.
            foreach (RougePuzzleAvatar o in occupants)
            {
                if (o.Type != RougePuzzleAvatarType.None)
                {
                    if (o.Alive == true)
                    {
                        // Staying monsters keep their tile and their last animation. Blocks and
                        // pillars that nobody pushed have Direction Stationary, which matches no
                        // case below, so they do not move either, although their MapPosition is
                        // still rewritten with an unchanged plan.
                        if (!o.StayThisTurn)
                        {
                            switch (o.Direction) // Occupant switch
                            {
                                case RougePuzzleDirection.Up:
                                    {
                                        // Blocks and flame pillars move without a walk animation.
                                        // The nested ifs guard only the Play call, so speed,
                                        // target and Moving apply to every type.
                                        if (o.Type != RougePuzzleAvatarType.Block)
                                        if (o.Type != RougePuzzleAvatarType.FlamePillar)
                                            o.Animation.Play(0, true);
                                        o.SpeedMultiply = speedMultiply;
                                        o.PositionToMoveTo = new Vector2(o.Position.X, o.Position.Y - map.SpriteMap.TileSizeY);
                                        o.Moving = true;
                                    }
                                    break;
                                case RougePuzzleDirection.Down:
                                    {
                                        if (o.Type != RougePuzzleAvatarType.Block)
                                            if (o.Type != RougePuzzleAvatarType.FlamePillar)
                                        o.Animation.Play(1, true);
                                        o.SpeedMultiply = speedMultiply;
                                        o.PositionToMoveTo = new Vector2(o.Position.X, o.Position.Y + map.SpriteMap.TileSizeY);
                                        o.Moving = true;
                                    }
                                    break;
                                case RougePuzzleDirection.Left:
                                    {
                                        // MonsterLR uses animations 0 and 1 for left and right;
                                        // every other type uses 2 and 3, as the player does.
                                        if (o.Type != RougePuzzleAvatarType.Block)
                                            if (o.Type != RougePuzzleAvatarType.FlamePillar)
                                                if (o.Type == RougePuzzleAvatarType.MonsterLR)
                                                    o.Animation.Play(0, true);
                                                else o.Animation.Play(2, true);
                                        o.SpeedMultiply = speedMultiply;
                                        o.PositionToMoveTo = new Vector2(o.Position.X - map.SpriteMap.TileSizeX, o.Position.Y);
                                        o.Moving = true;
                                    }
                                    break;
                                case RougePuzzleDirection.Right:
                                    {
                                        if (o.Type != RougePuzzleAvatarType.Block)
                                            if (o.Type != RougePuzzleAvatarType.FlamePillar)
                                                if (o.Type == RougePuzzleAvatarType.MonsterLR)
                                                    o.Animation.Play(1, true);
                                                else o.Animation.Play(3, true);
                                        o.SpeedMultiply = speedMultiply;
                                        o.PositionToMoveTo = new Vector2(o.Position.X + map.SpriteMap.TileSizeX, o.Position.Y);
                                        o.Moving = true;
                                    }
                                    break;
                            }

                            // Doing it here for clarity
                            o.MapPosition = new SVector2(o.MapPositionPotential);
                        }
                    }
                }
            }

            // Layers follow MapPosition.Y, which was just set to the destination row, so draw
            // order already reflects where each occupant is heading.
            RealignRougePuzzleOccupantLayer();

            // Increment Process
            currentProcess++;
        }
        /// <summary>
        /// Waits until no occupant in the list has Moving set. Then, in one call, it settles
        /// animations, updates buttons, switches and colour tiles for the new positions, marks who
        /// starts sliding on ice and advances. Earlier calls return without any change, so this
        /// step repeats every frame during the walk.
        /// </summary>
        private void Process2()
        {
            // Wait until no tiles and occupants are moving

            bool movingProcessDone = true;
            foreach (RougePuzzleAvatar o in occupants)
                if (o.Moving == true)
                    movingProcessDone = false;

            if (movingProcessDone)
            {
                // Stop monster animations.
                foreach (RougePuzzleAvatar o in occupants)
                {
                    if (o.Type != RougePuzzleAvatarType.Block)
                    {
                        if (o.Type != RougePuzzleAvatarType.FlamePillar)
                        {
                            // Stops each walk animation and switches to the animation for the
                            // occupant's facing, using the same index mapping as Process1.
                            // Stationary occupants, and blocks and pillars, are left alone.
                            switch (o.Direction)
                            {
                                case RougePuzzleDirection.Up:
                                    o.Animation.Stop();
                                    o.Animation.ChangeAnimation(0, true);
                                    break;
                                case RougePuzzleDirection.Down:
                                    o.Animation.Stop();
                                    o.Animation.ChangeAnimation(1, true);
                                    break;
                                case RougePuzzleDirection.Left:
                                    o.Animation.Stop();
                                    if (o.Type == RougePuzzleAvatarType.MonsterLR)
                                        o.Animation.ChangeAnimation(0, true);
                                    else
                                        o.Animation.ChangeAnimation(2, true);
                                    break;
                                case RougePuzzleDirection.Right:
                                    o.Animation.Stop();
                                    if (o.Type == RougePuzzleAvatarType.MonsterLR)
                                        o.Animation.ChangeAnimation(1, true);
                                    else
                                        o.Animation.ChangeAnimation(3, true);
                                    break;
                            }
                        }
                    }
                }

                // Buttons are evaluated after every occupant has reached its tile, so a block
                // pushed onto a button presses it in the same turn.
                ChangeButtonSwitchToggleColor();

                // Sliding on Ice Begins, Final move.
                foreach (RougePuzzleAvatar o in occupants)
                {
                    // Starts a slide for every living occupant on ice whose Direction is not
                    // Stationary. The test reads Direction, not whether the occupant moved, so a
                    // monster held in place that still faces a direction also starts sliding if
                    // its tile is ice.
                    if (o.Alive == true)
                    {
                        if (map.Tile[o.MapPosition.X, o.MapPosition.Y].Type == RougeMapTileType.Ice)
                        {
                            if (o.Direction != RougePuzzleDirection.Stationary)
                            {
                                o.SlidingOnIce = true;
                            }
                        }
                    }
                }


                currentProcess++;
            }
        }
        /// <summary>
        /// Moves sliding occupants one tile per completed step. Each call waits for Moving to
        /// clear, commits plans into MapPosition, decides who keeps sliding, stops slides that
        /// would collide and starts the next tile step. It advances only on a call where nothing
        /// was moving and nobody was sliding, and runs the flame button check just before
        /// advancing.
        /// </summary>
        private void Process3()
        {
            bool movingProcessDone = true;
            bool slideProcessDone = true;
            foreach (RougePuzzleAvatar o in occupants)
            {
                if (o.Moving == true)
                {
                    movingProcessDone = false;
                    // A moving occupant means the previous slide step is still animating, so the
                    // block under movingProcessDone is skipped on this call.
                    slideProcessDone = false;
                }
            }

            if (movingProcessDone)
            {
                // Just to make sure everyone is in their place.
                foreach (RougePuzzleAvatar o in occupants)
                {
                    // Commits every plan, including the slide step started on the previous call.
                    // StopIceSlide sets a plan back to the current tile, so a stopped occupant
                    // stays where it is.
                    o.MapPosition = new SVector2(o.MapPositionPotential);
                }


                // Stop Sliding if you slide into an occupant, or player without an ice patch to share.
                if (PlayerDead(true))
                {
                    PlayerDeath();
                }


                // check if sliding occupants should stop sliding.
                foreach (RougePuzzleAvatar o in occupants)
                {
                    if (o.Alive == true)
                    {
                        if (o.SlidingOnIce == true)
                        {
                            // Set for every sliding occupant, even one that is stopped below. At
                            // least one more call therefore runs after the last slide step and
                            // finds no sliders before advancing.
                            slideProcessDone = false;
                            // Sliding continues only from an ice tile. The next tile is planned,
                            // and the slide goes on if that tile has Floor set or is a pit;
                            // otherwise it stops. Example: sliding Right on ice at (4,4) with
                            // floor at (5,4) plans (5,4); on the next call (5,4) is not ice, so
                            // the slide ends there.
                            if (map.Tile[o.MapPosition.X, o.MapPosition.Y].Type == RougeMapTileType.Ice)
                            {
                                o.MapPositionPotential = new SVector2(o.MapPosition);
                                switch (o.Direction)
                                {
                                    case RougePuzzleDirection.Up:
                                        {
                                            o.MapPositionPotential = new SVector2(o.MapPosition.X, o.MapPosition.Y - 1);
                                            // Ice, Pit, Wall (and not floor)
                                            if (map.Tile[o.MapPositionPotential.X, o.MapPositionPotential.Y].Floor == true)
                                            {

                                            }
                                            else if (map.Tile[o.MapPositionPotential.X, o.MapPositionPotential.Y].Type == RougeMapTileType.Pit)
                                            {
                                            }
                                            else
                                                StopIceSlide(o);
                                        }
                                        break;
                                    case RougePuzzleDirection.Down:
                                        {
                                            o.MapPositionPotential = new SVector2(o.MapPosition.X, o.MapPosition.Y + 1);
                                            if (map.Tile[o.MapPositionPotential.X, o.MapPositionPotential.Y].Floor == true)
                                            {

                                            }
                                            else if (map.Tile[o.MapPositionPotential.X, o.MapPositionPotential.Y].Type == RougeMapTileType.Pit)
                                            {
                                            }
                                            else
                                                StopIceSlide(o);
                                        }
                                        break;
                                    case RougePuzzleDirection.Left:
                                        {
                                            o.MapPositionPotential = new SVector2(o.MapPosition.X - 1, o.MapPosition.Y);
                                            if (map.Tile[o.MapPositionPotential.X, o.MapPositionPotential.Y].Floor == true)
                                            {

                                            }
                                            else if (map.Tile[o.MapPositionPotential.X, o.MapPositionPotential.Y].Type == RougeMapTileType.Pit)
                                            {
                                            }
                                            else
                                                StopIceSlide(o);
                                        }
                                        break;
                                    case RougePuzzleDirection.Right:
                                        {
                                            o.MapPositionPotential = new SVector2(o.MapPosition.X + 1, o.MapPosition.Y);
                                            if (map.Tile[o.MapPositionPotential.X, o.MapPositionPotential.Y].Floor == true)
                                            {

                                            }
                                            else if (map.Tile[o.MapPositionPotential.X, o.MapPositionPotential.Y].Type == RougeMapTileType.Pit)
                                            {
                                            }
                                            else
                                                StopIceSlide(o);
                                        }

                                        break;
                                }
                            }
                            else
                            {
                                // Off the ice, the slide ends and the plan returns to the current
                                // tile.
                                StopIceSlide(o);
                            }
                        }
                    }
                }

                // Collision checks run in sortReverse order. A slide stopped earlier in this loop
                // has its plan reset, which changes what later occupants compare against.
                occupants.Sort(sortReverse);

                // Check if anyone will collide
                foreach (RougePuzzleAvatar o in occupants)
                {
                    if (o.SlidingOnIce == true)
                    {
                        // A dead slider stops, but the pair checks below still run for it.
                        if (o.Alive == false)
                            StopIceSlide(o);
                        foreach (RougePuzzleAvatar o2 in occupants)
                        {
                            if (o2.Alive == true)
                            {
                                if (o2 != o)
                                {
                                    // Two plans on one tile. A slider of type None stops only for
                                    // a Block; a Block slider always stops; MonsterCW, CC, UD and
                                    // LR sliders stop for anything not of type None. Other slider
                                    // types, such as MonsterSS and FlamePillar, are not stopped by
                                    // this test.
                                    if (SVector2.Equals(new SVector2[] { o.MapPositionPotential, o2.MapPositionPotential }))
                                    {
                                        if (o.Type == RougePuzzleAvatarType.None)
                                            if (o2.Type == RougePuzzleAvatarType.Block)
                                                StopIceSlide(o);
                                        if (o.Type == RougePuzzleAvatarType.Block)
                                            StopIceSlide(o);
                                        if (o.Type == RougePuzzleAvatarType.MonsterCW || o.Type == RougePuzzleAvatarType.MonsterCC || o.Type == RougePuzzleAvatarType.MonsterUD || o.Type == RougePuzzleAvatarType.MonsterLR)
                                            if (o2.Type != RougePuzzleAvatarType.None)
                                                StopIceSlide(o);
                                    }
                                    // Head-on swap, where the two plan to trade tiles. Sliders of
                                    // type None and Block stop; the four monster types stop unless
                                    // the other occupant is of type None.
                                    if (SVector2.Equals(new SVector2[] { o.MapPositionPotential, o2.MapPosition }))
                                    {
                                        if (SVector2.Equals(new SVector2[] { o2.MapPositionPotential, o.MapPosition }))
                                        {
                                            if (o.Type == RougePuzzleAvatarType.None)
                                                StopIceSlide(o);
                                            if (o.Type == RougePuzzleAvatarType.Block)
                                                StopIceSlide(o);
                                            if (o.Type == RougePuzzleAvatarType.MonsterCW || o.Type == RougePuzzleAvatarType.MonsterCC || o.Type == RougePuzzleAvatarType.MonsterUD || o.Type == RougePuzzleAvatarType.MonsterLR)
                                                if (o2.Type != RougePuzzleAvatarType.None)
                                                    StopIceSlide(o);
                                        }
                                    }
                                    // Sharing a current tile with any other living occupant ends
                                    // the slide immediately.
                                    if (SVector2.Equals(new SVector2[] { o.MapPosition, o2.MapPosition }))
                                    {
                                        StopIceSlide(o);
                                    }
                                }
                            }
                        }
                    }
                }

                // Back to normal order before the next tile steps are started.
                occupants.Sort(sortNormal);

                // Determine Last Destination / new Destination
                foreach (RougePuzzleAvatar o in occupants)
                {
                    // Each remaining slider gets a one-tile pixel target in its Direction. Its
                    // plan was set above, so the next finished call commits it to MapPosition.
                    if (o.Alive == true)
                    {
                        if (o.SlidingOnIce == true)
                        {
                            // Slide
                            o.SpeedMultiply = speedMultiply;
                            switch (o.Direction)
                            {
                                case RougePuzzleDirection.Up:
                                    o.PositionToMoveTo = new Vector2(o.Position.X, o.Position.Y - map.SpriteMap.TileSizeY);
                                    break;

                                case RougePuzzleDirection.Down:
                                    o.PositionToMoveTo = new Vector2(o.Position.X, o.Position.Y + map.SpriteMap.TileSizeY);
                                    break;

                                case RougePuzzleDirection.Left:
                                    o.PositionToMoveTo = new Vector2(o.Position.X - map.SpriteMap.TileSizeX, o.Position.Y);
                                    break;

                                case RougePuzzleDirection.Right:
                                    o.PositionToMoveTo = new Vector2(o.Position.X + map.SpriteMap.TileSizeX, o.Position.Y);
                                    break;
                            }
                            o.Moving = true;
                        }
                    }
                }
            }

            // Layers and buttons are refreshed on every call, including waiting ones, so buttons
            // react while sliders pass over them.
            RealignRougePuzzleOccupantLayer();

            ChangeButtonSwitchToggleColor();

            // FlameButtonSwitchToggleMethod runs once, when sliding is over, so flame-wall
            // rotations react to where occupants finally came to rest.
            if (slideProcessDone)
            {
                FlameButtonSwitchToggleMethod();
                currentProcess++;
            }
        }
        /// <summary>
        /// Animates the flame-wall rotations that SetRotateFlame started, and puts out flames fed
        /// by ignition points whose pillar has left. Once no wall is still rotating, it recomputes
        /// which flames burn and advances. Until then it returns after the rotation and ignition
        /// checks, so it runs again on the next frame.
        /// </summary>
        private void Process4()
        {
            bool doneLowering = true;
            // Rotate Flame Walls
            for (int i = 0; i <= map.TileCount.X - 1; i++)
            {
                for (int j = 0; j <= map.TileCount.Y - 1; j++)
                {
                    if (map.Tile[i,j].Type == RougeMapTileType.Flame)
                    {
                        if (map.Tile[i,j].FlameWallRotating)
                        {
                            doneLowering = false;
                            // Rotation grows by 1.5 degrees per call. Example: a wall at 0 with
                            // FlameRotateTo 90 needs 60 calls, and the last one clamps it to
                            // exactly 90.
                            map.Tile[i,j].Sprite1.Rotation += 1.5f;
                            if (map.Tile[i, j].Sprite1.Rotation >= map.Tile[i, j].FlameRotateTo)
                            {
                                map.Tile[i, j].Sprite1.Rotation = map.Tile[i, j].FlameRotateTo;
                                // A target of 360 or more wraps. A wall turned from 270 ends at 0,
                                // and its next rotation targets 90 again.
                                if (map.Tile[i, j].Sprite1.Rotation >= 360)
                                    map.Tile[i, j].Sprite1.Rotation -= 360;
                                map.Tile[i, j].FlameWallRotating = false;
                                map.Tile[i, j].FlameRotateTo = 0;
                            }
                        }
                    }
                }
            }

            for (int i = 0; i <= map.TileCount.X - 1; i++)
            {
                for (int j = 0; j <= map.TileCount.Y - 1; j++)
                {
                    // A value above 0 in occupant is the ID recorded for a flame pillar on this
                    // ignition point. If no FlamePillar avatar stands on the tile now, the record
                    // becomes -1, every lit flame sprite switches from animation 2 to 3, and every
                    // lit OnOnlyWhenLit pillar switches from 1 to 2. RaiseFlames replays sprites
                    // in those states if they are still active after the relight below.
                    if (map.Tile[i, j].Type == RougeMapTileType.FlameIgnitionPoint)
                    {
                        if (map.Tile[i, j].occupant > 0)
                        {
                            bool masterDisk = false;
                            foreach (RougePuzzleAvatar o in occupants)
                            {
                                if (o.Type == RougePuzzleAvatarType.FlamePillar)
                                    if (o.MapPosition == new SVector2(i, j))
                                    {
                                        masterDisk = true;
                                        map.Tile[i, j].occupant = o.ID;
                                    }
                            }
                            if (!masterDisk)
                            {
                                map.Tile[i, j].occupant = -1;
                                for (int i2 = 0; i2 <= map.TileCount.X - 1; i2++)
                                {
                                    for (int j2 = 0; j2 <= map.TileCount.Y - 1; j2++)
                                    {
                                        if (map.Tile[i2, j2].Type == RougeMapTileType.Flame)
                                        {
                                            for (int k = 0; k <= 4; k++)
                                            {
                                                if (map.Tile[i2, j2].FlameSprites[k].Animation.CurrentAnimation == 2)
                                                {
                                                    map.Tile[i2, j2].FlameSprites[k].Animation.Play(3, true);
                                                    map.Tile[i2, j2].FlameSprites[k].Animation.PauseAtEndOfAnimation = true;
                                                }
                                            }
                                        }
                                        else if (map.Tile[i2,j2].Type == RougeMapTileType.FlamePillar)
                                        {
                                            if (map.Tile[i2,j2].TypeOfFlamePillar == FlamePillarType.OnOnlyWhenLit)
                                            {
                                                if (map.Tile[i2,j2].Sprite1.Animation.CurrentAnimation == 1)
                                                {
                                                    map.Tile[i2,j2].Sprite1.Animation.Play(2, true);
                                                    map.Tile[i2,j2].Sprite1.Animation.PauseAtEndOfAnimation = true;
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }

            // Clear Flame Spout Ignite Check
            if (doneLowering)
            {
                // Flame walls and OnOnlyWhenLit pillars are cleared before relighting. AlwaysOn
                // and OnAfterLit pillars keep FlameActive, so an OnAfterLit pillar stays lit once
                // anything has lit it.
                for (int i = 0; i <= map.TileCount.X - 1; i++)
                {
                    for (int j = 0; j <= map.TileCount.Y - 1; j++)
                    {
                        if (map.Tile[i, j].Type == RougeMapTileType.Flame)
                        {
                            map.Tile[i, j].FlameActive = false;
                        }
                        if (map.Tile[i, j].Type == RougeMapTileType.FlamePillar)
                        {
                            if (map.Tile[i, j].TypeOfFlamePillar == FlamePillarType.OnOnlyWhenLit)
                                map.Tile[i, j].FlameActive = false;
                        }
                    }
                }

                // The loop makes 21 passes, with k from 0 to 20. A pillar lit by spreading does
                // not spread itself until a later pass scans it, so chains that run against the
                // scan order need extra passes; each chain link of that kind uses one pass.
                int max = 20;
                for (int k = 0; k <= max; k++)
                {
                    // Ignite Flame Spout
                    for (int i = 0; i < map.TileCount.X; i++)
                    {
                        for (int j = 0; j < map.TileCount.Y; j++)
                        {
                            if (map.Tile[i, j].Type == RougeMapTileType.FlamePillar)
                            {
                                // AlwaysOn pillars spread on every pass. OnAfterLit and
                                // OnOnlyWhenLit pillars spread only once something has set their
                                // FlameActive.
                                bool state = false;
                                switch (map.Tile[i, j].TypeOfFlamePillar)
                                {
                                    case FlamePillarType.AlwaysOn:
                                        state = true;
                                        break;
                                    case FlamePillarType.OnAfterLit:
                                    case FlamePillarType.OnOnlyWhenLit:
                                        if (map.Tile[i, j].FlameActive)
                                            state = true;
                                        break;
                                }

                                if (state)
                                {
                                    // Each neighbour must have the spout facing back at this
                                    // pillar: the tile above needs spout 3 (down), the left one
                                    // spout 2 (right), the right one spout 1 (left), and the one
                                    // below spout 0 (up).
                                    CheckIgniteFlameWall(i, j - 1, 3);
                                    CheckIgniteFlameWall(i - 1, j, 2);
                                    CheckIgniteFlameWall(i + 1, j, 1);
                                    CheckIgniteFlameWall(i, j + 1, 0);
                                }
                            }
                            else if (map.Tile[i, j].Type == RougeMapTileType.FlameIgnitionPoint)
                            {
                                // An ignition point spreads fire only while a FlamePillar avatar
                                // stands on it. It records that avatar's ID for the leaving check
                                // above on later turns.
                                foreach (RougePuzzleAvatar o in occupants)
                                {
                                    if (o.Type == RougePuzzleAvatarType.FlamePillar)
                                        if (o.MapPosition == new SVector2(i, j))
                                        {
                                            map.Tile[i, j].occupant = o.ID;
                                            CheckIgniteFlameWall(i, j - 1, 3);
                                            CheckIgniteFlameWall(i - 1, j, 2);
                                            CheckIgniteFlameWall(i + 1, j, 1);
                                            CheckIgniteFlameWall(i, j + 1, 0);
                                        }
                                }
                            }
                        }
                    }
                }
                // Buttons and layers are refreshed after the relight, before Process5 raises the
                // flames.
                ChangeButtonSwitchToggleColor();
                RealignRougePuzzleOccupantLayer();
                currentProcess++;
            }
        }
        /// <summary>
        /// Waits for RaiseFlames to report every active flame raised. Then, in one call, it flips
        /// toggle spikes, starts the flame pillar avatars' animations, opens or closes flame-puzzle
        /// exits, kills occupants on hazards, trips or releases vines, and chooses between death
        /// step 100 and ProcessLast.
        /// </summary>
        private void Process5()
        {
            if (RaiseFlames())
            {
                // Swap Toggle Spikes
                for (int i = 0; i <= map.TileCount.X - 1; i++)
                {
                    for (int j = 0; j <= map.TileCount.Y - 1; j++)
                    {
                        if (map.Tile[i, j].Type == RougeMapTileType.Spike)
                        {
                            // Every spike tile flips between harmless and deadly once per
                            // completed turn. Only the change to deadly shifts the image up; the
                            // change back was already shown when Process1 lowered the image at the
                            // start of the turn.
                            map.Tile[i, j].SpikesDeadly = !map.Tile[i, j].SpikesDeadly;
                            if (map.Tile[i, j].SpikesDeadly)
                                if (dungeon == 3)
                                    map.SpriteMap.ChangeTile(new SVector2(i, j), map.SpriteMap.TileImage[i, j] + 4);
                                else
                                    map.SpriteMap.ChangeTile(new SVector2(i, j), map.SpriteMap.TileImage[i, j] + 1);
                        }
                    }
                }

                foreach (RougePuzzleAvatar o in occupants)
                {
                    if (o.Type == RougePuzzleAvatarType.FlamePillar)
                        o.Animation.Play();
                }

                // Order matters. The exits read FlameActive as Process4 left it, MonsterDeath
                // kills by the new spike and flame state, and VineTrap then runs for every
                // non-block occupant, dead ones included.
                FlamePillarActions();
                MonsterDeath();
                VineTrap();

                // Pits count here because first is false. A player on a tile that crumbled or
                // faded into a pit, or on an exit that a button turned back into a pit, dies now.
                if (PlayerDead(false))
                {
                    currentProcess = 100;
                }
                else
                {
                    currentProcess++;
                }
            }
        }
        /// <summary>
        /// Ends the turn. It fires the tile event under the player, clears input, re-enables input
        /// and returns to step 0. A player still alive on a tripped vine gets input Stationary, so
        /// the next frame starts a waiting turn by itself unless a newly read key replaces it
        /// first.
        /// </summary>
        private void ProcessLast()
        {
            // The tile event, when set, fires once per completed turn on the player's final tile,
            // including a wait on the same tile.
            if (map.Tile[playerAvatar.MapPosition.X, playerAvatar.MapPosition.Y].Event != null)
                    map.Tile[playerAvatar.MapPosition.X, playerAvatar.MapPosition.Y].Event.Activate();
            input = RougePuzzleInput.None;
            inputAllowed = true;
            currentProcess = 0;
            if (map.Tile[playerAvatar.MapPosition.X, playerAvatar.MapPosition.Y].Type == RougeMapTileType.Vine)
            {
                if (map.Tile[playerAvatar.MapPosition.X, playerAvatar.MapPosition.Y].VineTripped == true && playerAvatar.Alive == true)
                {
                    // Forced waits continue while the vine under the player stays tripped.
                    // VineTrap releases it at the end of the following turn, since the player
                    // still stands on it.
                    input = RougePuzzleInput.Stationary;
                }
            }
        }
        /// <summary>
        /// The first call starts the death animation. Later calls find no tile-type case and do
        /// nothing, so the controller stays at step 100 with input disabled, and only the Back
        /// button in Process leaves the level.
        /// </summary>
        private void ProcessDeath()
        {
            if (playerDeathProcess == 0)
            {
                playerDeathProcess = 1;
                inputAllowed = false;

                // Sets the speed factor to 1 and the rate to 6 frames per second, replacing the
                // speedMultiply pacing of walking, before playing animation 8 with
                // PauseAtEndOfAnimation set.
                playerAvatar.Animation.ChangeAnimationSpeed(1);
                playerAvatar.Animation.PauseAtEndOfAnimation = true;
                playerAvatar.Animation.ChangeAnimationFramesPerSecond(6);
                playerAvatar.Animation.Play(8,true);
                // Layer 100 puts the player above occupants, whose layers
                // RealignRougePuzzleOccupantLayer sets from the map row plus at most 2.
                playerAvatar.Layer = 100;
            }
            else if (playerDeathProcess == 1)
            {
                switch (map.Tile[playerAvatar.MapPosition.X, playerAvatar.MapPosition.Y].Type)
                {
                }
            }
        }
        #endregion

        #region Controller Actions
        /// <summary>
        /// Updates every floor tile's button, switch or toggle state, and every colour-change tile,
        /// from occupants' current MapPosition. It sets ButtonChange on each change, shows the
        /// state with frame 0 for off and 1 for on, and then runs the level's exit logic.
        /// </summary>
        private void ChangeButtonSwitchToggleColor()
        {
            // All Buttons/Switches/Toggles
            for (int i = 0; i < map.TileCount.X; i++)
            {
                for (int j = 0; j < map.TileCount.Y; j++)
                {
                    if (map.Tile[i,j].Floor)
                    {
                        // Buttons are held. An uncoloured button is on while anything stands on
                        // it. A coloured one turns on for an occupant of its colour and off for
                        // one of another colour. Every button turns off when empty.
                        if (map.Tile[i, j].BST == ButtonSwitchToggle.Button)
                        {
                            bool occupied = false;

                            foreach (RougePuzzleAvatar o in occupants)
                            {
                                if (SVector2.Equals(new SVector2[] { o.MapPosition, new SVector2(i, j) }))
                                {
                                    occupied = true;
                                    if (map.Tile[i, j].TileColor == RougePuzzleColor.Normal)
                                    {
                                        if (map.Tile[i, j].BSTS == ButtonSwitchToggleState.OffRight)
                                        {
                                            map.Tile[i, j].BSTS = ButtonSwitchToggleState.OnLeft;
                                            map.Tile[i, j].ButtonChange = true;
                                            map.Tile[i, j].Sprite1.Animation.ChangeCurrentFrame(1);
                                        }
                                            
                                    }
                                    else if (map.Tile[i, j].TileColor == o.ColorOfAvatar)
                                    {
                                        // A coloured button under a matching occupant is set on,
                                        // and ButtonChange is marked on every call while the
                                        // occupant stands there, even when the button is already
                                        // on.
                                        map.Tile[i, j].BSTS = ButtonSwitchToggleState.OnLeft;
                                        map.Tile[i, j].ButtonChange = true;
                                        map.Tile[i, j].Sprite1.Animation.ChangeCurrentFrame(1);
                                    }
                                    else if (map.Tile[i,j].BSTS == ButtonSwitchToggleState.OnLeft)
                                    {
                                        // Reached for a coloured button that is on and has an
                                        // occupant of another colour. When several occupants share
                                        // the tile, the last one in list order decides.
                                        map.Tile[i, j].BSTS = ButtonSwitchToggleState.OffRight;
                                        map.Tile[i, j].ButtonChange = true;
                                        map.Tile[i, j].Sprite1.Animation.ChangeCurrentFrame(0);
                                    }
                                }
                            }
                            if (!occupied)
                            {
                                if (map.Tile[i, j].BSTS == ButtonSwitchToggleState.OnLeft)
                                {
                                    map.Tile[i, j].BSTS = ButtonSwitchToggleState.OffRight;
                                    map.Tile[i, j].ButtonChange = true;
                                    map.Tile[i, j].Sprite1.Animation.ChangeCurrentFrame(0);
                                }
                            }
                            
                        }
                        else if (map.Tile[i, j].BST == ButtonSwitchToggle.Switch)
                        {
                            // Switches latch. An occupant turns an off switch on, and a coloured
                            // switch needs a matching colour. Nothing here turns a switch off
                            // again.
                            foreach (RougePuzzleAvatar o in occupants)
                            {
                                if (SVector2.Equals(new SVector2[] { o.MapPosition, new SVector2(i, j) }))
                                {
                                    if (map.Tile[i, j].TileColor == RougePuzzleColor.Normal)
                                    {
                                        if (map.Tile[i, j].BSTS == ButtonSwitchToggleState.OffRight)
                                        {
                                            map.Tile[i, j].BSTS = ButtonSwitchToggleState.OnLeft;
                                            map.Tile[i, j].ButtonChange = true;
                                            map.Tile[i, j].Sprite1.Animation.ChangeCurrentFrame(1);
                                        }

                                    }
                                    else if (map.Tile[i, j].TileColor == o.ColorOfAvatar && map.Tile[i,j].BSTS == ButtonSwitchToggleState.OffRight)
                                    {
                                        map.Tile[i, j].BSTS = ButtonSwitchToggleState.OnLeft;
                                        map.Tile[i, j].ButtonChange = true;
                                        map.Tile[i, j].Sprite1.Animation.ChangeCurrentFrame(1);
                                    }
                                }
                            }
                        }
                        else if (map.Tile[i, j].BST == ButtonSwitchToggle.Toggle)
                        {
                            // Toggles flip once per arrival. Example: a block pushed onto an off
                            // toggle turns it on; pushed off and back on again, it turns it off.
                            bool occupied = false;
                            foreach (RougePuzzleAvatar o in occupants)
                            {
                                if (SVector2.Equals(new SVector2[] { o.MapPosition, new SVector2(i, j) }))
                                {
                                    occupied = true;
                                    // The tile stores the ID of the occupant on it. An occupant
                                    // standing still is therefore not counted as a new arrival on
                                    // later calls, even though this method runs many times per
                                    // turn.
                                    if (map.Tile[i,j].occupant != o.ID)
                                    {
                                        map.Tile[i, j].occupant = o.ID;
                                        if (map.Tile[i, j].TileColor == RougePuzzleColor.Normal)
                                        {
                                            if (map.Tile[i, j].BSTS == ButtonSwitchToggleState.OffRight)
                                            {
                                                map.Tile[i, j].BSTS = ButtonSwitchToggleState.OnLeft;
                                                map.Tile[i, j].Sprite1.Animation.ChangeCurrentFrame(1);
                                            }
                                            else
                                            {
                                                map.Tile[i, j].BSTS = ButtonSwitchToggleState.OffRight;
                                                map.Tile[i, j].Sprite1.Animation.ChangeCurrentFrame(0);
                                            }
                                            map.Tile[i, j].ButtonChange = true;
                                        }
                                        else if (map.Tile[i, j].TileColor == o.ColorOfAvatar)
                                        {
                                            if (map.Tile[i, j].BSTS == ButtonSwitchToggleState.OffRight)
                                            {
                                                map.Tile[i, j].BSTS = ButtonSwitchToggleState.OnLeft;
                                                map.Tile[i, j].Sprite1.Animation.ChangeCurrentFrame(1);
                                            }
                                            else
                                            {
                                                map.Tile[i, j].BSTS = ButtonSwitchToggleState.OffRight;
                                                map.Tile[i, j].Sprite1.Animation.ChangeCurrentFrame(0);
                                            }
                                            map.Tile[i, j].ButtonChange = true;
                                        }
                                    }
                                }
                                
                            }
                            // An empty toggle forgets its last occupant, so the same occupant
                            // stepping back on flips it again.
                            if (!occupied)
                            {
                                map.Tile[i, j].occupant = -1;
                            }
                        }

                        // ColorChangeBlocks
                        if (map.Tile[i,j].Type == RougeMapTileType.ColorChange)
                        {
                           // Colour-change tiles are checked apart from the button chain, so a
                           // tile can be both. Each new arrival advances the colour one step and
                           // the image index by one, except that Purple wraps to Green.
                           bool occupied = false;
                           foreach (RougePuzzleAvatar o in occupants)
                           {
                               if (SVector2.Equals(new SVector2[] { o.MapPosition, new SVector2(i, j) }))
                               {
                                   occupied = true;
                                   if (map.Tile[i, j].occupant != o.ID)
                                   {
                                       // occupant ends up holding exactly the arriving occupant's
                                       // ID, so the same occupant resting here does not advance
                                       // the colour again.
                                       map.Tile[i, j].occupant = 0;
                                       map.Tile[i,j].occupant += o.ID;
                                       if (map.Tile[i,j].ColorChangeColor == ColorChangeTileColor.Purple)
                                       {
                                           map.Tile[i, j].ColorChangeColor = ColorChangeTileColor.Green;
                                           // The assignment inside the call stores 40 in TileImage
                                           // and passes 40 on. The image index therefore resets
                                           // when the colour wraps, instead of growing by one.
                                           map.SpriteMap.ChangeTile(new SVector2(i,j),map.SpriteMap.TileImage[i,j] = 40);
                                       }
                                       else
                                       {
                                           map.Tile[i, j].ColorChangeColor ++;
                                           map.SpriteMap.ChangeTile(new SVector2(i,j),map.SpriteMap.TileImage[i,j] + 1);
                                       }
                                   }
                               }
                           }
                           // Leaving stores -10, so the next arrival, of any ID, advances the
                           // colour.
                           if (!occupied)
                           {
                               map.Tile[i, j].occupant = -10;
                           }
                           
                        }
                    }
                }
            }
            // Runs after every update, so exits open and close as soon as button or colour states
            // change, including during walks and slides.
            ButtonSwitchToggleColorActions();
        }
        /// <summary>
        /// Opens or closes each level's exit for game 1. In dungeons 1 to 3, the exit tile changes
        /// from Pit to Exit and plays animation 1 once every listed tile reads OnLeft; when any of
        /// them is off, it changes back to Pit with animation 0. The Type checks stop the animation
        /// from restarting on every call. Dungeon 5 follows the same pattern with colour-change
        /// tiles.
        /// </summary>
        private void ButtonSwitchToggleColorActions()
        {
            #region DungeonOne
            if (game == 1)
            {
                if (dungeon == 1)
                {
                    if (level == 3)
                    {
                        // Example: buttons (4,2), (5,2), (4,3) and (5,3) all on opens (9,2).
                        // Stepping a block off any one of them turns (9,2) back into a pit on the
                        // next update.
                        if ((map.Tile[4, 2].BSTS == ButtonSwitchToggleState.OnLeft) && (map.Tile[5, 2].BSTS == ButtonSwitchToggleState.OnLeft)&& (map.Tile[4, 3].BSTS == ButtonSwitchToggleState.OnLeft) && (map.Tile[5, 3].BSTS == ButtonSwitchToggleState.OnLeft))
                        {
                            if (map.Tile[9, 2].Type == RougeMapTileType.Pit)
                            {
                                map.Tile[9, 2].Type = RougeMapTileType.Exit;
                                map.Tile[9, 2].Sprite1.Animation.ChangeAnimation(1, true);
                                map.Tile[9, 2].Sprite1.Animation.Play();
                                map.Tile[9, 2].Sprite1.Animation.PauseAtEndOfAnimation = true;
                            }
                        }
                        else if (map.Tile[9, 2].Type != RougeMapTileType.Pit)
                        {
                            map.Tile[9, 2].Type = RougeMapTileType.Pit;
                            map.Tile[9, 2].Sprite1.Animation.ChangeAnimation(0, true);
                            map.Tile[9, 2].Sprite1.Animation.Play();
                            map.Tile[9, 2].Sprite1.Animation.PauseAtEndOfAnimation = true;
                        }
                    }
                    if (level == 4)
                    {
                        if ((map.Tile[6, 6].BSTS == ButtonSwitchToggleState.OnLeft) && (map.Tile[7, 6].BSTS == ButtonSwitchToggleState.OnLeft) && (map.Tile[9, 6].BSTS == ButtonSwitchToggleState.OnLeft))
                        {
                            if (map.Tile[10, 8].Type == RougeMapTileType.Pit)
                            {
                                map.Tile[10, 8].Type = RougeMapTileType.Exit;
                                map.Tile[10, 8].Sprite1.Animation.ChangeAnimation(1, true);
                                map.Tile[10, 8].Sprite1.Animation.Play();
                                map.Tile[10, 8].Sprite1.Animation.PauseAtEndOfAnimation = true;
                            }
                        }
                        else if (map.Tile[10, 8].Type != RougeMapTileType.Pit)
                        {
                            map.Tile[10, 8].Type = RougeMapTileType.Pit;
                            map.Tile[10, 8].Sprite1.Animation.ChangeAnimation(0, true);
                            map.Tile[10, 8].Sprite1.Animation.Play();
                            map.Tile[10, 8].Sprite1.Animation.PauseAtEndOfAnimation = true;
                        }
                    }
                    if (level == 5)
                    {
                        if ((map.Tile[5, 2].BSTS == ButtonSwitchToggleState.OnLeft))
                        {
                            if (map.Tile[4, 8].Type == RougeMapTileType.Pit)
                            {
                                map.Tile[4, 8].Type = RougeMapTileType.Exit;
                                map.Tile[4, 8].Sprite1.Animation.ChangeAnimation(1, true);
                                map.Tile[4, 8].Sprite1.Animation.Play();
                                map.Tile[4, 8].Sprite1.Animation.PauseAtEndOfAnimation = true;
                            }
                        }
                        else if (map.Tile[4, 8].Type != RougeMapTileType.Pit)
                        {
                            map.Tile[4, 8].Type = RougeMapTileType.Pit;
                            map.Tile[4, 8].Sprite1.Animation.ChangeAnimation(0, true);
                            map.Tile[4, 8].Sprite1.Animation.Play();
                            map.Tile[4, 8].Sprite1.Animation.PauseAtEndOfAnimation = true;
                        }
                    }
                    if (level == 6)
                    {
                        if ((map.Tile[9, 2].BSTS == ButtonSwitchToggleState.OnLeft) && (map.Tile[5, 3].BSTS == ButtonSwitchToggleState.OnLeft) && (map.Tile[4, 7].BSTS == ButtonSwitchToggleState.OnLeft) && (map.Tile[9, 9].BSTS == ButtonSwitchToggleState.OnLeft))
                        {
                            if (map.Tile[2, 7].Type == RougeMapTileType.Pit)
                            {
                                map.Tile[2, 7].Type = RougeMapTileType.Exit;
                                map.Tile[2, 7].Sprite1.Animation.ChangeAnimation(1, true);
                                map.Tile[2, 7].Sprite1.Animation.Play();
                                map.Tile[2, 7].Sprite1.Animation.PauseAtEndOfAnimation = true;
                            }
                        }
                        else if (map.Tile[2, 7].Type != RougeMapTileType.Pit)
                        {
                            map.Tile[2, 7].Type = RougeMapTileType.Pit;
                            map.Tile[2, 7].Sprite1.Animation.ChangeAnimation(0, true);
                            map.Tile[2, 7].Sprite1.Animation.Play();
                            map.Tile[2, 7].Sprite1.Animation.PauseAtEndOfAnimation = true;
                        }
                    }
                    if (level == 7)
                    {
                        if ((map.Tile[12, 2].BSTS == ButtonSwitchToggleState.OnLeft) && (map.Tile[4, 5].BSTS == ButtonSwitchToggleState.OnLeft))
                        {
                            if (map.Tile[9, 10].Type == RougeMapTileType.Pit)
                            {
                                map.Tile[9, 10].Type = RougeMapTileType.Exit;
                                map.Tile[9, 10].Sprite1.Animation.ChangeAnimation(1, true);
                                map.Tile[9, 10].Sprite1.Animation.Play();
                                map.Tile[9, 10].Sprite1.Animation.PauseAtEndOfAnimation = true;
                            }
                        }
                        else if (map.Tile[9, 10].Type != RougeMapTileType.Pit)
                        {
                            map.Tile[9, 10].Type = RougeMapTileType.Pit;
                            map.Tile[9, 10].Sprite1.Animation.ChangeAnimation(0, true);
                            map.Tile[9, 10].Sprite1.Animation.Play();
                            map.Tile[9, 10].Sprite1.Animation.PauseAtEndOfAnimation = true;
                        }
                    }
                    if (level == 8)
                    {
                        if ((map.Tile[7, 8].BSTS == ButtonSwitchToggleState.OnLeft) && (map.Tile[12, 8].BSTS == ButtonSwitchToggleState.OnLeft))
                        {
                            if (map.Tile[19, 8].Type == RougeMapTileType.Pit)
                            {
                                map.Tile[19, 8].Type = RougeMapTileType.Exit;
                                map.Tile[19, 8].Sprite1.Animation.ChangeAnimation(1, true);
                                map.Tile[19, 8].Sprite1.Animation.Play();
                                map.Tile[19, 8].Sprite1.Animation.PauseAtEndOfAnimation = true;
                            }
                        }
                        else if (map.Tile[19, 8].Type != RougeMapTileType.Pit)
                        {
                            map.Tile[19, 8].Type = RougeMapTileType.Pit;
                            map.Tile[19, 8].Sprite1.Animation.ChangeAnimation(0, true);
                            map.Tile[19, 8].Sprite1.Animation.Play();
                            map.Tile[19, 8].Sprite1.Animation.PauseAtEndOfAnimation = true;
                        }
                    }
                    if (level == 9)
                    {
                        if ((map.Tile[7, 1].BSTS == ButtonSwitchToggleState.OnLeft) && (map.Tile[3, 4].BSTS == ButtonSwitchToggleState.OnLeft) && (map.Tile[10, 4].BSTS == ButtonSwitchToggleState.OnLeft) && (map.Tile[3, 5].BSTS == ButtonSwitchToggleState.OnLeft) && (map.Tile[6, 8].BSTS == ButtonSwitchToggleState.OnLeft))
                        {
                            if (map.Tile[12, 3].Type == RougeMapTileType.Pit)
                            {
                                map.Tile[12, 3].Type = RougeMapTileType.Exit;
                                map.Tile[12, 3].Sprite1.Animation.ChangeAnimation(1, true);
                                map.Tile[12, 3].Sprite1.Animation.Play();
                                map.Tile[12, 3].Sprite1.Animation.PauseAtEndOfAnimation = true;
                            }
                        }
                        else if (map.Tile[12, 3].Type != RougeMapTileType.Pit)
                        {
                            map.Tile[12, 3].Type = RougeMapTileType.Pit;
                            map.Tile[12, 3].Sprite1.Animation.ChangeAnimation(0, true);
                            map.Tile[12, 3].Sprite1.Animation.Play();
                            map.Tile[12, 3].Sprite1.Animation.PauseAtEndOfAnimation = true;
                        }
                    }
                }
                #endregion

                #region DungeonTwo
                // Dungeon 2 uses the same open-and-close pattern, with its own button tiles and
                // exits. Levels 6 and 7 place exits in row 13, so their maps need at least 14
                // rows.
                if (dungeon == 2)
                {
                    if (level == 1)
                    {
                        if ((map.Tile[1, 7].BSTS == ButtonSwitchToggleState.OnLeft))
                        {
                            if (map.Tile[3, 8].Type == RougeMapTileType.Pit)
                            {
                                map.Tile[3, 8].Type = RougeMapTileType.Exit;
                                map.Tile[3, 8].Sprite1.Animation.ChangeAnimation(1, true);
                                map.Tile[3, 8].Sprite1.Animation.Play();
                                map.Tile[3, 8].Sprite1.Animation.PauseAtEndOfAnimation = true;
                            }
                        }
                        else if (map.Tile[3, 8].Type != RougeMapTileType.Pit)
                        {
                            map.Tile[3, 8].Type = RougeMapTileType.Pit;
                            map.Tile[3, 8].Sprite1.Animation.ChangeAnimation(0, true);
                            map.Tile[3, 8].Sprite1.Animation.Play();
                            map.Tile[3, 8].Sprite1.Animation.PauseAtEndOfAnimation = true;
                        }
                    }
                    if (level == 2)
                    {
                        if ((map.Tile[6, 1].BSTS == ButtonSwitchToggleState.OnLeft) && (map.Tile[7, 1].BSTS == ButtonSwitchToggleState.OnLeft))
                        {
                            if (map.Tile[2, 9].Type == RougeMapTileType.Pit)
                            {
                                map.Tile[2, 9].Type = RougeMapTileType.Exit;
                                map.Tile[2, 9].Sprite1.Animation.ChangeAnimation(1, true);
                                map.Tile[2, 9].Sprite1.Animation.Play();
                                map.Tile[2, 9].Sprite1.Animation.PauseAtEndOfAnimation = true;
                            }
                        }
                        else if (map.Tile[2, 9].Type != RougeMapTileType.Pit)
                        {
                            map.Tile[2, 9].Type = RougeMapTileType.Pit;
                            map.Tile[2, 9].Sprite1.Animation.ChangeAnimation(0, true);
                            map.Tile[2, 9].Sprite1.Animation.Play();
                            map.Tile[2, 9].Sprite1.Animation.PauseAtEndOfAnimation = true;
                        }
                    }
                    if (level == 3)
                    {
                        if ((map.Tile[1, 4].BSTS == ButtonSwitchToggleState.OnLeft) && (map.Tile[8, 6].BSTS == ButtonSwitchToggleState.OnLeft) && (map.Tile[3, 9].BSTS == ButtonSwitchToggleState.OnLeft))
                        {
                            if (map.Tile[3, 1].Type == RougeMapTileType.Pit)
                            {
                                map.Tile[3, 1].Type = RougeMapTileType.Exit;
                                map.Tile[3, 1].Sprite1.Animation.ChangeAnimation(1, true);
                                map.Tile[3, 1].Sprite1.Animation.Play();
                                map.Tile[3, 1].Sprite1.Animation.PauseAtEndOfAnimation = true;
                            }
                        }
                        else if (map.Tile[3, 1].Type != RougeMapTileType.Pit)
                        {
                            map.Tile[3, 1].Type = RougeMapTileType.Pit;
                            map.Tile[3, 1].Sprite1.Animation.ChangeAnimation(0, true);
                            map.Tile[3, 1].Sprite1.Animation.Play();
                            map.Tile[3, 1].Sprite1.Animation.PauseAtEndOfAnimation = true;
                        }
                    }
                    if (level == 4)
                    {
                        if ((map.Tile[2, 1].BSTS == ButtonSwitchToggleState.OnLeft) && (map.Tile[5, 2].BSTS == ButtonSwitchToggleState.OnLeft) && (map.Tile[8, 7].BSTS == ButtonSwitchToggleState.OnLeft) && (map.Tile[9, 7].BSTS == ButtonSwitchToggleState.OnLeft))
                        {
                            if (map.Tile[1, 5].Type == RougeMapTileType.Pit)
                            {
                                map.Tile[1, 5].Type = RougeMapTileType.Exit;
                                map.Tile[1, 5].Sprite1.Animation.ChangeAnimation(1, true);
                                map.Tile[1, 5].Sprite1.Animation.Play();
                                map.Tile[1, 5].Sprite1.Animation.PauseAtEndOfAnimation = true;
                            }
                        }
                        else if (map.Tile[1, 5].Type != RougeMapTileType.Pit)
                        {
                            map.Tile[1, 5].Type = RougeMapTileType.Pit;
                            map.Tile[1, 5].Sprite1.Animation.ChangeAnimation(0, true);
                            map.Tile[1, 5].Sprite1.Animation.Play();
                            map.Tile[1, 5].Sprite1.Animation.PauseAtEndOfAnimation = true;
                        }
                    }
                    if (level == 5)
                    {
                        if ((map.Tile[11, 2].BSTS == ButtonSwitchToggleState.OnLeft) && (map.Tile[8, 3].BSTS == ButtonSwitchToggleState.OnLeft) && (map.Tile[11, 3].BSTS == ButtonSwitchToggleState.OnLeft) && (map.Tile[4, 4].BSTS == ButtonSwitchToggleState.OnLeft))
                        {
                            if (map.Tile[6, 9].Type == RougeMapTileType.Pit)
                            {
                                map.Tile[6, 9].Type = RougeMapTileType.Exit;
                                map.Tile[6, 9].Sprite1.Animation.ChangeAnimation(1, true);
                                map.Tile[6, 9].Sprite1.Animation.Play();
                                map.Tile[6, 9].Sprite1.Animation.PauseAtEndOfAnimation = true;
                            }
                        }
                        else if (map.Tile[6, 9].Type != RougeMapTileType.Pit)
                        {
                            map.Tile[6, 9].Type = RougeMapTileType.Pit;
                            map.Tile[6, 9].Sprite1.Animation.ChangeAnimation(0, true);
                            map.Tile[6, 9].Sprite1.Animation.Play();
                            map.Tile[6, 9].Sprite1.Animation.PauseAtEndOfAnimation = true;
                        }
                    }
                    if (level == 6)
                    {
                        if ((map.Tile[1, 3].BSTS == ButtonSwitchToggleState.OnLeft) && (map.Tile[1, 6].BSTS == ButtonSwitchToggleState.OnLeft) && (map.Tile[7, 11].BSTS == ButtonSwitchToggleState.OnLeft))
                        {
                            if (map.Tile[8, 13].Type == RougeMapTileType.Pit)
                            {
                                map.Tile[8, 13].Type = RougeMapTileType.Exit;
                                map.Tile[8, 13].Sprite1.Animation.ChangeAnimation(1, true);
                                map.Tile[8, 13].Sprite1.Animation.Play();
                                map.Tile[8, 13].Sprite1.Animation.PauseAtEndOfAnimation = true;
                            }
                        }
                        else if (map.Tile[8, 13].Type != RougeMapTileType.Pit)
                        {
                            map.Tile[8, 13].Type = RougeMapTileType.Pit;
                            map.Tile[8, 13].Sprite1.Animation.ChangeAnimation(0, true);
                            map.Tile[8, 13].Sprite1.Animation.Play();
                            map.Tile[8, 13].Sprite1.Animation.PauseAtEndOfAnimation = true;
                        }
                    }
                    if (level == 7)
                    {
                        if ((map.Tile[9, 7].BSTS == ButtonSwitchToggleState.OnLeft) && (map.Tile[9, 8].BSTS == ButtonSwitchToggleState.OnLeft) && (map.Tile[2, 11].BSTS == ButtonSwitchToggleState.OnLeft))
                        {
                            if (map.Tile[1, 13].Type == RougeMapTileType.Pit)
                            {
                                map.Tile[1, 13].Type = RougeMapTileType.Exit;
                                map.Tile[1, 13].Sprite1.Animation.ChangeAnimation(1, true);
                                map.Tile[1, 13].Sprite1.Animation.Play();
                                map.Tile[1, 13].Sprite1.Animation.PauseAtEndOfAnimation = true;
                            }
                        }
                        else if (map.Tile[1, 13].Type != RougeMapTileType.Pit)
                        {
                            map.Tile[1, 13].Type = RougeMapTileType.Pit;
                            map.Tile[1, 13].Sprite1.Animation.ChangeAnimation(0, true);
                            map.Tile[1, 13].Sprite1.Animation.Play();
                            map.Tile[1, 13].Sprite1.Animation.PauseAtEndOfAnimation = true;
                        }
                    }
                    if (level == 8)
                    {
                        if ((map.Tile[2, 2].BSTS == ButtonSwitchToggleState.OnLeft) && (map.Tile[4, 2].BSTS == ButtonSwitchToggleState.OnLeft) && (map.Tile[6, 4].BSTS == ButtonSwitchToggleState.OnLeft) && (map.Tile[3, 9].BSTS == ButtonSwitchToggleState.OnLeft) && (map.Tile[5, 9].BSTS == ButtonSwitchToggleState.OnLeft) && (map.Tile[10, 9].BSTS == ButtonSwitchToggleState.OnLeft))
                        {
                            if (map.Tile[11, 5].Type == RougeMapTileType.Pit)
                            {
                                map.Tile[11, 5].Type = RougeMapTileType.Exit;
                                map.Tile[11, 5].Sprite1.Animation.ChangeAnimation(1, true);
                                map.Tile[11, 5].Sprite1.Animation.Play();
                                map.Tile[11, 5].Sprite1.Animation.PauseAtEndOfAnimation = true;
                            }
                        }
                        else if (map.Tile[11, 5].Type != RougeMapTileType.Pit)
                        {
                            map.Tile[11, 5].Type = RougeMapTileType.Pit;
                            map.Tile[11, 5].Sprite1.Animation.ChangeAnimation(0, true);
                            map.Tile[11, 5].Sprite1.Animation.Play();
                            map.Tile[11, 5].Sprite1.Animation.PauseAtEndOfAnimation = true;
                        }
                    }
                }
                #endregion

                #region DungeonThree
                // Dungeon 3 follows the same pattern. Level 8 needs eight buttons on together to
                // open (5,1).
                if (dungeon == 3)
                {
                    if (level == 1)
                    {
                        if ((map.Tile[7, 2].BSTS == ButtonSwitchToggleState.OnLeft))
                        {
                            if (map.Tile[7, 5].Type == RougeMapTileType.Pit)
                            {
                                map.Tile[7, 5].Type = RougeMapTileType.Exit;
                                map.Tile[7, 5].Sprite1.Animation.ChangeAnimation(1, true);
                                map.Tile[7, 5].Sprite1.Animation.Play();
                                map.Tile[7, 5].Sprite1.Animation.PauseAtEndOfAnimation = true;
                            }
                        }
                        else if (map.Tile[7, 5].Type != RougeMapTileType.Pit)
                        {
                            map.Tile[7, 5].Type = RougeMapTileType.Pit;
                            map.Tile[7, 5].Sprite1.Animation.ChangeAnimation(0, true);
                            map.Tile[7, 5].Sprite1.Animation.Play();
                            map.Tile[7, 5].Sprite1.Animation.PauseAtEndOfAnimation = true;
                        }
                    }
                    if (level == 2)
                    {
                        if ((map.Tile[5, 1].BSTS == ButtonSwitchToggleState.OnLeft) && (map.Tile[4, 2].BSTS == ButtonSwitchToggleState.OnLeft) && (map.Tile[5, 2].BSTS == ButtonSwitchToggleState.OnLeft) && (map.Tile[5, 4].BSTS == ButtonSwitchToggleState.OnLeft) && (map.Tile[4, 6].BSTS == ButtonSwitchToggleState.OnLeft))
                        {
                            if (map.Tile[6, 7].Type == RougeMapTileType.Pit)
                            {
                                map.Tile[6, 7].Type = RougeMapTileType.Exit;
                                map.Tile[6, 7].Sprite1.Animation.ChangeAnimation(1, true);
                                map.Tile[6, 7].Sprite1.Animation.Play();
                                map.Tile[6, 7].Sprite1.Animation.PauseAtEndOfAnimation = true;
                            }
                        }
                        else if (map.Tile[6, 7].Type != RougeMapTileType.Pit)
                        {
                            map.Tile[6, 7].Type = RougeMapTileType.Pit;
                            map.Tile[6, 7].Sprite1.Animation.ChangeAnimation(0, true);
                            map.Tile[6, 7].Sprite1.Animation.Play();
                            map.Tile[6, 7].Sprite1.Animation.PauseAtEndOfAnimation = true;
                        }
                    }
                    if (level == 3)
                    {
                        if ((map.Tile[7, 1].BSTS == ButtonSwitchToggleState.OnLeft) && (map.Tile[13, 3].BSTS == ButtonSwitchToggleState.OnLeft) && (map.Tile[14, 3].BSTS == ButtonSwitchToggleState.OnLeft) && (map.Tile[13, 4].BSTS == ButtonSwitchToggleState.OnLeft) && (map.Tile[4, 7].BSTS == ButtonSwitchToggleState.OnLeft))
                        {
                            if (map.Tile[15, 1].Type == RougeMapTileType.Pit)
                            {
                                map.Tile[15, 1].Type = RougeMapTileType.Exit;
                                map.Tile[15, 1].Sprite1.Animation.ChangeAnimation(1, true);
                                map.Tile[15, 1].Sprite1.Animation.Play();
                                map.Tile[15, 1].Sprite1.Animation.PauseAtEndOfAnimation = true;
                            }
                        }
                        else if (map.Tile[15, 1].Type != RougeMapTileType.Pit)
                        {
                            map.Tile[15, 1].Type = RougeMapTileType.Pit;
                            map.Tile[15, 1].Sprite1.Animation.ChangeAnimation(0, true);
                            map.Tile[15, 1].Sprite1.Animation.Play();
                            map.Tile[15, 1].Sprite1.Animation.PauseAtEndOfAnimation = true;
                        }
                    }
                    if (level == 4)
                    {
                        if ((map.Tile[2, 2].BSTS == ButtonSwitchToggleState.OnLeft) && (map.Tile[5, 3].BSTS == ButtonSwitchToggleState.OnLeft) && (map.Tile[11, 3].BSTS == ButtonSwitchToggleState.OnLeft) && (map.Tile[6, 7].BSTS == ButtonSwitchToggleState.OnLeft))
                        {
                            if (map.Tile[14, 5].Type == RougeMapTileType.Pit)
                            {
                                map.Tile[14, 5].Type = RougeMapTileType.Exit;
                                map.Tile[14, 5].Sprite1.Animation.ChangeAnimation(1, true);
                                map.Tile[14, 5].Sprite1.Animation.Play();
                                map.Tile[14, 5].Sprite1.Animation.PauseAtEndOfAnimation = true;
                            }
                        }
                        else if (map.Tile[14, 5].Type != RougeMapTileType.Pit)
                        {
                            map.Tile[14, 5].Type = RougeMapTileType.Pit;
                            map.Tile[14, 5].Sprite1.Animation.ChangeAnimation(0, true);
                            map.Tile[14, 5].Sprite1.Animation.Play();
                            map.Tile[14, 5].Sprite1.Animation.PauseAtEndOfAnimation = true;
                        }
                    }
                    if (level == 5)
                    {
                        if ((map.Tile[1, 2].BSTS == ButtonSwitchToggleState.OnLeft) && (map.Tile[3, 3].BSTS == ButtonSwitchToggleState.OnLeft) && (map.Tile[5, 4].BSTS == ButtonSwitchToggleState.OnLeft) && (map.Tile[9, 4].BSTS == ButtonSwitchToggleState.OnLeft) && (map.Tile[9, 5].BSTS == ButtonSwitchToggleState.OnLeft) && (map.Tile[1, 8].BSTS == ButtonSwitchToggleState.OnLeft))
                        {
                            if (map.Tile[9, 1].Type == RougeMapTileType.Pit)
                            {
                                map.Tile[9, 1].Type = RougeMapTileType.Exit;
                                map.Tile[9, 1].Sprite1.Animation.ChangeAnimation(1, true);
                                map.Tile[9, 1].Sprite1.Animation.Play();
                                map.Tile[9, 1].Sprite1.Animation.PauseAtEndOfAnimation = true;
                            }
                        }
                        else if (map.Tile[9, 1].Type != RougeMapTileType.Pit)
                        {
                            map.Tile[9, 1].Type = RougeMapTileType.Pit;
                            map.Tile[9, 1].Sprite1.Animation.ChangeAnimation(0, true);
                            map.Tile[9, 1].Sprite1.Animation.Play();
                            map.Tile[9, 1].Sprite1.Animation.PauseAtEndOfAnimation = true;
                        }
                    }
                    if (level == 6)
                    {
                        if ((map.Tile[3, 2].BSTS == ButtonSwitchToggleState.OnLeft) && (map.Tile[4, 4].BSTS == ButtonSwitchToggleState.OnLeft) && (map.Tile[5, 5].BSTS == ButtonSwitchToggleState.OnLeft) && (map.Tile[3, 6].BSTS == ButtonSwitchToggleState.OnLeft) && (map.Tile[3, 7].BSTS == ButtonSwitchToggleState.OnLeft) && (map.Tile[4, 9].BSTS == ButtonSwitchToggleState.OnLeft))
                        {
                            if (map.Tile[8, 5].Type == RougeMapTileType.Pit)
                            {
                                map.Tile[8, 5].Type = RougeMapTileType.Exit;
                                map.Tile[8, 5].Sprite1.Animation.ChangeAnimation(1, true);
                                map.Tile[8, 5].Sprite1.Animation.Play();
                                map.Tile[8, 5].Sprite1.Animation.PauseAtEndOfAnimation = true;
                            }
                        }
                        else if (map.Tile[8, 5].Type != RougeMapTileType.Pit)
                        {
                            map.Tile[8, 5].Type = RougeMapTileType.Pit;
                            map.Tile[8, 5].Sprite1.Animation.ChangeAnimation(0, true);
                            map.Tile[8, 5].Sprite1.Animation.Play();
                            map.Tile[8, 5].Sprite1.Animation.PauseAtEndOfAnimation = true;
                        }
                    }
                    if (level == 7)
                    {
                        if ((map.Tile[7, 3].BSTS == ButtonSwitchToggleState.OnLeft) && (map.Tile[8, 4].BSTS == ButtonSwitchToggleState.OnLeft) && (map.Tile[10, 4].BSTS == ButtonSwitchToggleState.OnLeft) && (map.Tile[8, 5].BSTS == ButtonSwitchToggleState.OnLeft))
                        {
                            if (map.Tile[14, 5].Type == RougeMapTileType.Pit)
                            {
                                map.Tile[14, 5].Type = RougeMapTileType.Exit;
                                map.Tile[14, 5].Sprite1.Animation.ChangeAnimation(1, true);
                                map.Tile[14, 5].Sprite1.Animation.Play();
                                map.Tile[14, 5].Sprite1.Animation.PauseAtEndOfAnimation = true;
                            }
                        }
                        else if (map.Tile[14, 5].Type != RougeMapTileType.Pit)
                        {
                            map.Tile[14, 5].Type = RougeMapTileType.Pit;
                            map.Tile[14, 5].Sprite1.Animation.ChangeAnimation(0, true);
                            map.Tile[14, 5].Sprite1.Animation.Play();
                            map.Tile[14, 5].Sprite1.Animation.PauseAtEndOfAnimation = true;
                        }
                    }
                    if (level == 8)
                    {
                        if ((map.Tile[4, 2].BSTS == ButtonSwitchToggleState.OnLeft) && (map.Tile[5, 3].BSTS == ButtonSwitchToggleState.OnLeft) && (map.Tile[7, 8].BSTS == ButtonSwitchToggleState.OnLeft) && (map.Tile[12, 8].BSTS == ButtonSwitchToggleState.OnLeft) && (map.Tile[7, 9].BSTS == ButtonSwitchToggleState.OnLeft) && (map.Tile[9, 9].BSTS == ButtonSwitchToggleState.OnLeft) && (map.Tile[7, 10].BSTS == ButtonSwitchToggleState.OnLeft) && (map.Tile[8, 10].BSTS == ButtonSwitchToggleState.OnLeft))
                        {
                            if (map.Tile[5, 1].Type == RougeMapTileType.Pit)
                            {
                                map.Tile[5, 1].Type = RougeMapTileType.Exit;
                                map.Tile[5, 1].Sprite1.Animation.ChangeAnimation(1, true);
                                map.Tile[5, 1].Sprite1.Animation.Play();
                                map.Tile[5, 1].Sprite1.Animation.PauseAtEndOfAnimation = true;
                            }
                        }
                        else if (map.Tile[5, 1].Type != RougeMapTileType.Pit)
                        {
                            map.Tile[5, 1].Type = RougeMapTileType.Pit;
                            map.Tile[5, 1].Sprite1.Animation.ChangeAnimation(0, true);
                            map.Tile[5, 1].Sprite1.Animation.Play();
                            map.Tile[5, 1].Sprite1.Animation.PauseAtEndOfAnimation = true;
                        }
                    }
                    if (level == 9)
                    {
                        if ((map.Tile[3, 4].BSTS == ButtonSwitchToggleState.OnLeft) && (map.Tile[9, 6].BSTS == ButtonSwitchToggleState.OnLeft) && (map.Tile[6, 7].BSTS == ButtonSwitchToggleState.OnLeft) && (map.Tile[10, 7].BSTS == ButtonSwitchToggleState.OnLeft) && (map.Tile[5, 10].BSTS == ButtonSwitchToggleState.OnLeft) && (map.Tile[9, 10].BSTS == ButtonSwitchToggleState.OnLeft))
                        {
                            if (map.Tile[1, 1].Type == RougeMapTileType.Pit)
                            {
                                map.Tile[1, 1].Type = RougeMapTileType.Exit;
                                map.Tile[1, 1].Sprite1.Animation.ChangeAnimation(1, true);
                                map.Tile[1, 1].Sprite1.Animation.Play();
                                map.Tile[1, 1].Sprite1.Animation.PauseAtEndOfAnimation = true;
                            }
                        }
                        else if (map.Tile[1, 1].Type != RougeMapTileType.Pit)
                        {
                            map.Tile[1, 1].Type = RougeMapTileType.Pit;
                            map.Tile[1, 1].Sprite1.Animation.ChangeAnimation(0, true);
                            map.Tile[1, 1].Sprite1.Animation.Play();
                            map.Tile[1, 1].Sprite1.Animation.PauseAtEndOfAnimation = true;
                        }
                    }
                }
                #endregion

                #region DungeonFive
                // Dungeon 5 reads ColorChangeColor instead of buttons. It turns a pit into plain
                // Floor rather than an Exit and fades its sprite to 1; a mismatched colour fades
                // it back to 0 and makes it a pit again. Dungeon 4 has no branch here; its exits
                // come from FlamePillarActions.
                if (dungeon == 5)
                {
                    if (level == 1)
                    {
                        // One tile decides here: (1,3) must be Purple for (3,3) to become floor.
                        if (map.Tile[1, 3].ColorChangeColor == ColorChangeTileColor.Purple)
                        {
                            if (map.Tile[3, 3].Type == RougeMapTileType.Pit)
                            {
                                map.Tile[3, 3].Type = RougeMapTileType.Floor;
                                map.SpriteMap.FadeTile(new SVector2(3, 3), 1, 0.0075f);
                            }
                        }
                        else
                        {
                            if (map.Tile[3, 3].Type == RougeMapTileType.Floor)
                            {
                                map.Tile[3, 3].Type = RougeMapTileType.Pit;
                                map.SpriteMap.FadeTile(new SVector2(3, 3), 0, 0.0075f);
                            }
                        }
                    }
                    if (level == 2)
                    {
                        if (map.Tile[4, 4].ColorChangeColor == ColorChangeTileColor.Yellow
                            && map.Tile[4, 5].ColorChangeColor == ColorChangeTileColor.Yellow
                            && map.Tile[3, 6].ColorChangeColor == ColorChangeTileColor.Yellow
                            && map.Tile[4, 7].ColorChangeColor == ColorChangeTileColor.Yellow)
                        {
                            if (map.Tile[3, 3].Type == RougeMapTileType.Pit)
                            {
                                map.Tile[3, 3].Type = RougeMapTileType.Floor;
                                map.SpriteMap.FadeTile(new SVector2(3, 3), 1, 0.0075f);
                            }
                        }
                        else
                        {
                            if (map.Tile[3, 3].Type == RougeMapTileType.Floor)
                            {
                                map.Tile[3, 3].Type = RougeMapTileType.Pit;
                                map.SpriteMap.FadeTile(new SVector2(3, 3), 0, 0.0075f);
                            }
                        }
                    }
                    if (level == 3)
                    {
                        // All 18 tiles in columns 3 to 8 of rows 1 to 3 must be Purple for (9,2)
                        // to become floor.
                        if (map.Tile[3, 1].ColorChangeColor == ColorChangeTileColor.Purple
                            && map.Tile[4, 1].ColorChangeColor == ColorChangeTileColor.Purple
                            && map.Tile[5, 1].ColorChangeColor == ColorChangeTileColor.Purple
                            && map.Tile[6, 1].ColorChangeColor == ColorChangeTileColor.Purple
                            && map.Tile[7, 1].ColorChangeColor == ColorChangeTileColor.Purple
                            && map.Tile[8, 1].ColorChangeColor == ColorChangeTileColor.Purple
                            && map.Tile[3, 2].ColorChangeColor == ColorChangeTileColor.Purple
                            && map.Tile[4, 2].ColorChangeColor == ColorChangeTileColor.Purple
                            && map.Tile[5, 2].ColorChangeColor == ColorChangeTileColor.Purple
                            && map.Tile[6, 2].ColorChangeColor == ColorChangeTileColor.Purple
                            && map.Tile[7, 2].ColorChangeColor == ColorChangeTileColor.Purple
                            && map.Tile[8, 2].ColorChangeColor == ColorChangeTileColor.Purple
                            && map.Tile[3, 3].ColorChangeColor == ColorChangeTileColor.Purple
                            && map.Tile[4, 3].ColorChangeColor == ColorChangeTileColor.Purple
                            && map.Tile[5, 3].ColorChangeColor == ColorChangeTileColor.Purple
                            && map.Tile[6, 3].ColorChangeColor == ColorChangeTileColor.Purple
                            && map.Tile[7, 3].ColorChangeColor == ColorChangeTileColor.Purple
                            && map.Tile[8, 3].ColorChangeColor == ColorChangeTileColor.Purple)
                        {
                            if (map.Tile[9, 2].Type == RougeMapTileType.Pit)
                            {
                                map.Tile[9, 2].Type = RougeMapTileType.Floor;
                                map.SpriteMap.FadeTile(new SVector2(9, 2), 1, 0.0075f);
                            }
                        }
                        else
                        {
                            if (map.Tile[9, 2].Type == RougeMapTileType.Floor)
                            {
                                map.Tile[9, 2].Type = RougeMapTileType.Pit;
                                map.SpriteMap.FadeTile(new SVector2(9, 2), 0, 0.0075f);
                            }
                        }
                    }
                    if (level == 4)
                    {
                        // All 18 listed tiles must be Green for (10,3) to become floor.
                        if (map.Tile[8, 1].ColorChangeColor == ColorChangeTileColor.Green
                            && map.Tile[9, 1].ColorChangeColor == ColorChangeTileColor.Green
                            && map.Tile[7, 2].ColorChangeColor == ColorChangeTileColor.Green
                            && map.Tile[8, 2].ColorChangeColor == ColorChangeTileColor.Green    
                            && map.Tile[9, 2].ColorChangeColor == ColorChangeTileColor.Green
                            && map.Tile[6, 3].ColorChangeColor == ColorChangeTileColor.Green
                            && map.Tile[7, 3].ColorChangeColor == ColorChangeTileColor.Green
                            && map.Tile[8, 3].ColorChangeColor == ColorChangeTileColor.Green
                            && map.Tile[5, 4].ColorChangeColor == ColorChangeTileColor.Green
                            && map.Tile[6, 4].ColorChangeColor == ColorChangeTileColor.Green
                            && map.Tile[3, 5].ColorChangeColor == ColorChangeTileColor.Green
                            && map.Tile[4, 5].ColorChangeColor == ColorChangeTileColor.Green
                            && map.Tile[5, 5].ColorChangeColor == ColorChangeTileColor.Green
                            && map.Tile[2, 6].ColorChangeColor == ColorChangeTileColor.Green
                            && map.Tile[3, 6].ColorChangeColor == ColorChangeTileColor.Green
                            && map.Tile[4, 6].ColorChangeColor == ColorChangeTileColor.Green
                            && map.Tile[2, 7].ColorChangeColor == ColorChangeTileColor.Green
                            && map.Tile[3, 7].ColorChangeColor == ColorChangeTileColor.Green)
                        {
                            if (map.Tile[10, 3].Type == RougeMapTileType.Pit)
                            {
                                map.Tile[10, 3].Type = RougeMapTileType.Floor;
                                map.SpriteMap.FadeTile(new SVector2(10, 3), 1, 0.0075f);
                            }
                        }
                        else
                        {
                            if (map.Tile[10, 3].Type == RougeMapTileType.Floor)
                            {
                                map.Tile[10, 3].Type = RougeMapTileType.Pit;
                                map.SpriteMap.FadeTile(new SVector2(10, 3), 0, 0.0075f);
                            }
                        }
                    }
                    if (level == 5)
                    {
                        // All 13 listed tiles must be Yellow for (4,8) to become floor.
                        if (map.Tile[5, 1].ColorChangeColor == ColorChangeTileColor.Yellow
                            && map.Tile[4, 2].ColorChangeColor == ColorChangeTileColor.Yellow
                            && map.Tile[6, 2].ColorChangeColor == ColorChangeTileColor.Yellow
                            && map.Tile[2, 3].ColorChangeColor == ColorChangeTileColor.Yellow
                            && map.Tile[5, 3].ColorChangeColor == ColorChangeTileColor.Yellow
                            && map.Tile[4, 4].ColorChangeColor == ColorChangeTileColor.Yellow
                            && map.Tile[6, 4].ColorChangeColor == ColorChangeTileColor.Yellow
                            && map.Tile[3, 5].ColorChangeColor == ColorChangeTileColor.Yellow
                            && map.Tile[5, 5].ColorChangeColor == ColorChangeTileColor.Yellow
                            && map.Tile[7, 5].ColorChangeColor == ColorChangeTileColor.Yellow
                            && map.Tile[4, 6].ColorChangeColor == ColorChangeTileColor.Yellow
                            && map.Tile[8, 6].ColorChangeColor == ColorChangeTileColor.Yellow    
                            && map.Tile[5, 7].ColorChangeColor == ColorChangeTileColor.Yellow)
                        {
                            if (map.Tile[4, 8].Type == RougeMapTileType.Pit)
                            {
                                map.Tile[4, 8].Type = RougeMapTileType.Floor;
                                map.SpriteMap.FadeTile(new SVector2(4, 8), 1, 0.0075f);
                            }
                        }
                        else
                        {
                            if (map.Tile[4, 8].Type == RougeMapTileType.Floor)
                            {
                                map.Tile[4, 8].Type = RougeMapTileType.Pit;
                                map.SpriteMap.FadeTile(new SVector2(4, 8), 0, 0.0075f);
                            }
                        }
                    }
                    if (level == 6)
                    {
                        // All 31 listed tiles must be Blue for (9,7) to become floor.
                        if (map.Tile[3, 2].ColorChangeColor == ColorChangeTileColor.Blue
                            && map.Tile[4, 2].ColorChangeColor == ColorChangeTileColor.Blue
                            && map.Tile[5, 2].ColorChangeColor == ColorChangeTileColor.Blue
                            && map.Tile[7, 2].ColorChangeColor == ColorChangeTileColor.Blue    
                            && map.Tile[8, 2].ColorChangeColor == ColorChangeTileColor.Blue    
                            && map.Tile[9, 2].ColorChangeColor == ColorChangeTileColor.Blue    
                            && map.Tile[3, 3].ColorChangeColor == ColorChangeTileColor.Blue    
                            && map.Tile[4, 3].ColorChangeColor == ColorChangeTileColor.Blue    
                            && map.Tile[5, 3].ColorChangeColor == ColorChangeTileColor.Blue    
                            && map.Tile[7, 3].ColorChangeColor == ColorChangeTileColor.Blue    
                            && map.Tile[8, 3].ColorChangeColor == ColorChangeTileColor.Blue    
                            && map.Tile[9, 3].ColorChangeColor == ColorChangeTileColor.Blue    
                            && map.Tile[1, 4].ColorChangeColor == ColorChangeTileColor.Blue    
                            && map.Tile[2, 4].ColorChangeColor == ColorChangeTileColor.Blue    
                            && map.Tile[7, 4].ColorChangeColor == ColorChangeTileColor.Blue    
                            && map.Tile[8, 4].ColorChangeColor == ColorChangeTileColor.Blue    
                            && map.Tile[9, 4].ColorChangeColor == ColorChangeTileColor.Blue    
                            && map.Tile[6, 5].ColorChangeColor == ColorChangeTileColor.Blue    
                            && map.Tile[7, 5].ColorChangeColor == ColorChangeTileColor.Blue    
                            && map.Tile[6, 6].ColorChangeColor == ColorChangeTileColor.Blue    
                            && map.Tile[7, 6].ColorChangeColor == ColorChangeTileColor.Blue    
                            && map.Tile[8, 6].ColorChangeColor == ColorChangeTileColor.Blue    
                            && map.Tile[6, 7].ColorChangeColor == ColorChangeTileColor.Blue    
                            && map.Tile[7, 7].ColorChangeColor == ColorChangeTileColor.Blue    
                            && map.Tile[8, 7].ColorChangeColor == ColorChangeTileColor.Blue    
                            && map.Tile[6, 8].ColorChangeColor == ColorChangeTileColor.Blue    
                            && map.Tile[7, 8].ColorChangeColor == ColorChangeTileColor.Blue    
                            && map.Tile[8, 8].ColorChangeColor == ColorChangeTileColor.Blue    
                            && map.Tile[6, 9].ColorChangeColor == ColorChangeTileColor.Blue    
                            && map.Tile[7, 9].ColorChangeColor == ColorChangeTileColor.Blue    
                            && map.Tile[8, 9].ColorChangeColor == ColorChangeTileColor.Blue    
                            )
                        {
                            if (map.Tile[9, 7].Type == RougeMapTileType.Pit)
                            {
                                map.Tile[9, 7].Type = RougeMapTileType.Floor;
                                map.SpriteMap.FadeTile(new SVector2(9, 7), 1, 0.0075f);
                            }
                        }
                        else
                        {
                            if (map.Tile[9, 7].Type == RougeMapTileType.Floor)
                            {
                                map.Tile[9, 7].Type = RougeMapTileType.Pit;
                                map.SpriteMap.FadeTile(new SVector2(9, 7), 0, 0.0075f);
                            }
                        }
                    }
                    if (level == 7)
                    {
                        // All 34 listed tiles must be Red for (11,5) to become floor.
                        if (map.Tile[5, 1].ColorChangeColor == ColorChangeTileColor.Red
                            && map.Tile[6, 1].ColorChangeColor == ColorChangeTileColor.Red
                            && map.Tile[7, 1].ColorChangeColor == ColorChangeTileColor.Red
                            && map.Tile[8, 1].ColorChangeColor == ColorChangeTileColor.Red
                            && map.Tile[5, 2].ColorChangeColor == ColorChangeTileColor.Red
                            && map.Tile[6, 2].ColorChangeColor == ColorChangeTileColor.Red
                            && map.Tile[7, 2].ColorChangeColor == ColorChangeTileColor.Red
                            && map.Tile[8, 2].ColorChangeColor == ColorChangeTileColor.Red
                            && map.Tile[3, 4].ColorChangeColor == ColorChangeTileColor.Red
                            && map.Tile[4, 4].ColorChangeColor == ColorChangeTileColor.Red
                            && map.Tile[5, 4].ColorChangeColor == ColorChangeTileColor.Red
                            && map.Tile[8, 4].ColorChangeColor == ColorChangeTileColor.Red
                            && map.Tile[9, 4].ColorChangeColor == ColorChangeTileColor.Red
                            && map.Tile[10, 4].ColorChangeColor == ColorChangeTileColor.Red
                            && map.Tile[3, 5].ColorChangeColor == ColorChangeTileColor.Red
                            && map.Tile[4, 5].ColorChangeColor == ColorChangeTileColor.Red
                            && map.Tile[5, 5].ColorChangeColor == ColorChangeTileColor.Red
                            && map.Tile[8, 5].ColorChangeColor == ColorChangeTileColor.Red
                            && map.Tile[9, 5].ColorChangeColor == ColorChangeTileColor.Red
                            && map.Tile[10, 5].ColorChangeColor == ColorChangeTileColor.Red
                            && map.Tile[3, 6].ColorChangeColor == ColorChangeTileColor.Red
                            && map.Tile[4, 6].ColorChangeColor == ColorChangeTileColor.Red
                            && map.Tile[5, 6].ColorChangeColor == ColorChangeTileColor.Red
                            && map.Tile[8, 6].ColorChangeColor == ColorChangeTileColor.Red
                            && map.Tile[9, 6].ColorChangeColor == ColorChangeTileColor.Red
                            && map.Tile[10, 6].ColorChangeColor == ColorChangeTileColor.Red
                            && map.Tile[5, 8].ColorChangeColor == ColorChangeTileColor.Red
                            && map.Tile[6, 8].ColorChangeColor == ColorChangeTileColor.Red
                            && map.Tile[7, 8].ColorChangeColor == ColorChangeTileColor.Red
                            && map.Tile[8, 8].ColorChangeColor == ColorChangeTileColor.Red
                            && map.Tile[5, 9].ColorChangeColor == ColorChangeTileColor.Red
                            && map.Tile[6, 9].ColorChangeColor == ColorChangeTileColor.Red
                            && map.Tile[7, 9].ColorChangeColor == ColorChangeTileColor.Red
                            && map.Tile[8, 9].ColorChangeColor == ColorChangeTileColor.Red
                            )
                        {
                            if (map.Tile[11, 5].Type == RougeMapTileType.Pit)
                            {
                                map.Tile[11, 5].Type = RougeMapTileType.Floor;
                                map.SpriteMap.FadeTile(new SVector2(11, 5), 1, 0.0075f);
                            }
                        }
                        else
                        {
                            if (map.Tile[11, 5].Type == RougeMapTileType.Floor)
                            {
                                map.Tile[11, 5].Type = RougeMapTileType.Pit;
                                map.SpriteMap.FadeTile(new SVector2(11, 5), 0, 0.0075f);
                            }
                        }
                    }
                    if (level == 8)
                    {
                        // All 50 listed tiles must be Orange for (9,2) to become floor.
                        if (map.Tile[2, 3].ColorChangeColor == ColorChangeTileColor.Orange
                            && map.Tile[3, 3].ColorChangeColor == ColorChangeTileColor.Orange
                            && map.Tile[4, 3].ColorChangeColor == ColorChangeTileColor.Orange
                            && map.Tile[6, 3].ColorChangeColor == ColorChangeTileColor.Orange
                            && map.Tile[8, 3].ColorChangeColor == ColorChangeTileColor.Orange
                            && map.Tile[9, 3].ColorChangeColor == ColorChangeTileColor.Orange
                            && map.Tile[10, 3].ColorChangeColor == ColorChangeTileColor.Orange
                            && map.Tile[2, 4].ColorChangeColor == ColorChangeTileColor.Orange
                            && map.Tile[3, 4].ColorChangeColor == ColorChangeTileColor.Orange
                            && map.Tile[4, 4].ColorChangeColor == ColorChangeTileColor.Orange
                            && map.Tile[6, 4].ColorChangeColor == ColorChangeTileColor.Orange
                            && map.Tile[8, 4].ColorChangeColor == ColorChangeTileColor.Orange
                            && map.Tile[9, 4].ColorChangeColor == ColorChangeTileColor.Orange
                            && map.Tile[10, 4].ColorChangeColor == ColorChangeTileColor.Orange
                            && map.Tile[2, 5].ColorChangeColor == ColorChangeTileColor.Orange
                            && map.Tile[3, 5].ColorChangeColor == ColorChangeTileColor.Orange
                            && map.Tile[4, 5].ColorChangeColor == ColorChangeTileColor.Orange
                            && map.Tile[6, 5].ColorChangeColor == ColorChangeTileColor.Orange
                            && map.Tile[8, 5].ColorChangeColor == ColorChangeTileColor.Orange
                            && map.Tile[9, 5].ColorChangeColor == ColorChangeTileColor.Orange
                            && map.Tile[10, 5].ColorChangeColor == ColorChangeTileColor.Orange
                            && map.Tile[2, 6].ColorChangeColor == ColorChangeTileColor.Orange
                            && map.Tile[3, 6].ColorChangeColor == ColorChangeTileColor.Orange
                            && map.Tile[4, 6].ColorChangeColor == ColorChangeTileColor.Orange
                            && map.Tile[2, 7].ColorChangeColor == ColorChangeTileColor.Orange
                            && map.Tile[3, 7].ColorChangeColor == ColorChangeTileColor.Orange
                            && map.Tile[4, 7].ColorChangeColor == ColorChangeTileColor.Orange
                            && map.Tile[8, 7].ColorChangeColor == ColorChangeTileColor.Orange
                            && map.Tile[9, 7].ColorChangeColor == ColorChangeTileColor.Orange
                            && map.Tile[10, 7].ColorChangeColor == ColorChangeTileColor.Orange
                            && map.Tile[2, 9].ColorChangeColor == ColorChangeTileColor.Orange
                            && map.Tile[3, 9].ColorChangeColor == ColorChangeTileColor.Orange
                            && map.Tile[4, 9].ColorChangeColor == ColorChangeTileColor.Orange
                            && map.Tile[6, 9].ColorChangeColor == ColorChangeTileColor.Orange
                            && map.Tile[7, 9].ColorChangeColor == ColorChangeTileColor.Orange
                            && map.Tile[8, 9].ColorChangeColor == ColorChangeTileColor.Orange
                            && map.Tile[2, 10].ColorChangeColor == ColorChangeTileColor.Orange
                            && map.Tile[3, 10].ColorChangeColor == ColorChangeTileColor.Orange
                            && map.Tile[4, 10].ColorChangeColor == ColorChangeTileColor.Orange
                            && map.Tile[6, 10].ColorChangeColor == ColorChangeTileColor.Orange
                            && map.Tile[7, 10].ColorChangeColor == ColorChangeTileColor.Orange
                            && map.Tile[8, 10].ColorChangeColor == ColorChangeTileColor.Orange
                            && map.Tile[9, 10].ColorChangeColor == ColorChangeTileColor.Orange
                            && map.Tile[10, 10].ColorChangeColor == ColorChangeTileColor.Orange
                            && map.Tile[2, 11].ColorChangeColor == ColorChangeTileColor.Orange
                            && map.Tile[3, 11].ColorChangeColor == ColorChangeTileColor.Orange
                            && map.Tile[4, 11].ColorChangeColor == ColorChangeTileColor.Orange
                            && map.Tile[8, 11].ColorChangeColor == ColorChangeTileColor.Orange
                            && map.Tile[9, 11].ColorChangeColor == ColorChangeTileColor.Orange
                            && map.Tile[10, 11].ColorChangeColor == ColorChangeTileColor.Orange
                            )
                        {
                            if (map.Tile[9, 2].Type == RougeMapTileType.Pit)
                            {
                                map.Tile[9, 2].Type = RougeMapTileType.Floor;
                                map.SpriteMap.FadeTile(new SVector2(9, 2), 1, 0.0075f);
                            }
                        }
                        else
                        {
                            if (map.Tile[9, 2].Type == RougeMapTileType.Floor)
                            {
                                map.Tile[9, 2].Type = RougeMapTileType.Pit;
                                map.SpriteMap.FadeTile(new SVector2(9, 2), 0, 0.0075f);
                            }
                        }
                    }
                }
                #endregion
            }
        }
        /// <summary>
        /// Flame-puzzle exits for dungeon 4 of game 1. When every listed tile's FlameActive is true
        /// after Process4's relight, the exit changes from Pit to Exit; it changes back to a pit
        /// when any of them goes out. Process5 calls this once per completed turn.
        /// </summary>
        private void FlamePillarActions()
        {
            if (game == 1)
            {
                if (dungeon == 4)
                {
                    if (level == 1)
                    {
                        // Example: level 1 needs (3,3), (5,3) and (5,5) burning to open (7,4).
                        if (map.Tile[3,3].FlameActive && map.Tile[5,3].FlameActive && map.Tile[5,5].FlameActive)
                        {
                            if (map.Tile[7,4].Type == RougeMapTileType.Pit)
                            {
                                map.Tile[7,4].Type = RougeMapTileType.Exit;
                                map.Tile[7,4].Sprite1.Animation.ChangeAnimation(1, true);
                                map.Tile[7,4].Sprite1.Animation.Play();
                                map.Tile[7,4].Sprite1.Animation.PauseAtEndOfAnimation = true;
                            }
                        }
                        else if (map.Tile[7,4].Type != RougeMapTileType.Pit)
                        {
                            map.Tile[7,4].Type = RougeMapTileType.Pit;
                            map.Tile[7,4].Sprite1.Animation.ChangeAnimation(0, true);
                            map.Tile[7,4].Sprite1.Animation.Play();
                            map.Tile[7,4].Sprite1.Animation.PauseAtEndOfAnimation = true;
                        }
                    }
                    else if (level == 2)
                    {
                        if (map.Tile[3,3].FlameActive && map.Tile[6,5].FlameActive && map.Tile[3,6].FlameActive)
                        {
                            if (map.Tile[4,1].Type == RougeMapTileType.Pit)
                            {
                                map.Tile[4,1].Type = RougeMapTileType.Exit;
                                map.Tile[4,1].Sprite1.Animation.ChangeAnimation(1, true);
                                map.Tile[4,1].Sprite1.Animation.Play();
                                map.Tile[4,1].Sprite1.Animation.PauseAtEndOfAnimation = true;
                            }
                        }
                        else if (map.Tile[4,1].Type != RougeMapTileType.Pit)
                        {
                            map.Tile[4,1].Type = RougeMapTileType.Pit;
                            map.Tile[4,1].Sprite1.Animation.ChangeAnimation(0, true);
                            map.Tile[4,1].Sprite1.Animation.Play();
                            map.Tile[4,1].Sprite1.Animation.PauseAtEndOfAnimation = true;
                        }
                    }
                    else if (level == 3)
                    {
                        if (map.Tile[7,5].FlameActive && map.Tile[6,6].FlameActive && map.Tile[2,7].FlameActive)
                        {
                            if (map.Tile[3,1].Type == RougeMapTileType.Pit)
                            {
                                map.Tile[3,1].Type = RougeMapTileType.Exit;
                                map.Tile[3,1].Sprite1.Animation.ChangeAnimation(1, true);
                                map.Tile[3,1].Sprite1.Animation.Play();
                                map.Tile[3,1].Sprite1.Animation.PauseAtEndOfAnimation = true;
                            }
                        }
                        else if (map.Tile[3,1].Type != RougeMapTileType.Pit)
                        {
                            map.Tile[3,1].Type = RougeMapTileType.Pit;
                            map.Tile[3,1].Sprite1.Animation.ChangeAnimation(0, true);
                            map.Tile[3,1].Sprite1.Animation.Play();
                            map.Tile[3,1].Sprite1.Animation.PauseAtEndOfAnimation = true;
                        }
                    }
                    else if (level == 4)
                    {
                        if (map.Tile[1,4].FlameActive && map.Tile[4,4].FlameActive &&map.Tile[9,5].FlameActive && map.Tile[1,6].FlameActive)
                        {
                            if (map.Tile[10,3].Type == RougeMapTileType.Pit)
                            {
                                map.Tile[10,3].Type = RougeMapTileType.Exit;
                                map.Tile[10,3].Sprite1.Animation.ChangeAnimation(1, true);
                                map.Tile[10,3].Sprite1.Animation.Play();
                                map.Tile[10,3].Sprite1.Animation.PauseAtEndOfAnimation = true;
                            }
                        }
                        else if (map.Tile[10,3].Type != RougeMapTileType.Pit)
                        {
                            map.Tile[10,3].Type = RougeMapTileType.Pit;
                            map.Tile[10,3].Sprite1.Animation.ChangeAnimation(0, true);
                            map.Tile[10,3].Sprite1.Animation.Play();
                            map.Tile[10,3].Sprite1.Animation.PauseAtEndOfAnimation = true;
                        }
                    }
                    else if (level == 5)
                    {
                        // Level 5 needs a single burning tile, (8,2), to open (4,6).
                        if (map.Tile[8, 2].FlameActive)
                        {
                            if (map.Tile[4, 6].Type == RougeMapTileType.Pit)
                            {
                                map.Tile[4, 6].Type = RougeMapTileType.Exit;
                                map.Tile[4, 6].Sprite1.Animation.ChangeAnimation(1, true);
                                map.Tile[4, 6].Sprite1.Animation.Play();
                                map.Tile[4, 6].Sprite1.Animation.PauseAtEndOfAnimation = true;
                            }
                        }
                        else if (map.Tile[4, 6].Type != RougeMapTileType.Pit)
                        {
                            map.Tile[4, 6].Type = RougeMapTileType.Pit;
                            map.Tile[4, 6].Sprite1.Animation.ChangeAnimation(0, true);
                            map.Tile[4, 6].Sprite1.Animation.Play();
                            map.Tile[4, 6].Sprite1.Animation.PauseAtEndOfAnimation = true;
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Rotates dungeon 4 flame walls when a listed button was switched on during this turn. It
        /// runs from Process3 once sliding has ended; Process4 then animates the turns and relights
        /// the flames.
        /// </summary>
        private void FlameButtonSwitchToggleMethod()
        {
            if (game == 1)
            {
                if (dungeon == 4)
                {
                    if (level == 1)
                    {
                        if (FlameButtonSwitchTogglePushed(6,4))
                            SetRotateFlame(5,4);
                        if (FlameButtonSwitchTogglePushed(4,5))
                            SetRotateFlame(4,4);
                    }
                    else if (level == 2)
                    {
                        if (FlameButtonSwitchTogglePushed(4,3))
                        {
                            SetRotateFlame(4,2);
                            SetRotateFlame(4,4);
                        }
                    }
                    else if (level == 3)
                    {
                        if (FlameButtonSwitchTogglePushed(5,4))
                        {
                            SetRotateFlame(4,4);
                            SetRotateFlame(5,5);
                        }
                        if (FlameButtonSwitchTogglePushed(5,6))
                        {
                            SetRotateFlame(5,5);
                            SetRotateFlame(4,6);
                            SetRotateFlame(5,7);
                        }
                        if (FlameButtonSwitchTogglePushed(4,8))
                            SetRotateFlame(4,7);
                    }
                    else if (level == 4)
                    {
                        if (FlameButtonSwitchTogglePushed(5,3))
                        {
                            SetRotateFlame(5,2);
                            SetRotateFlame(4,3);
                        }
                        if (FlameButtonSwitchTogglePushed(9,3))
                            SetRotateFlame(8,3);
                        if (FlameButtonSwitchTogglePushed(4,5))
                        {
                            SetRotateFlame(3,5);
                            SetRotateFlame(4,6);
                        }
                    }
                    else if (level == 5)
                    {
                        if (FlameButtonSwitchTogglePushed(6,2))
                        {
                            SetRotateFlame(7, 2);
                            SetRotateFlame(6, 3);
                        }
                        if (FlameButtonSwitchTogglePushed(2,6))
                            SetRotateFlame(2,5);
                    }
                }
            }
        }
        /// <summary>
        /// True only on a turn in which the button was marked changed: BSTS must be OnLeft and
        /// ButtonChange set since ResetInitial. An uncoloured button held down keeps OnLeft without
        /// setting ButtonChange again, so it does not rotate walls on later turns.
        /// </summary>
        private bool FlameButtonSwitchTogglePushed(int x, int y)
        {
            return map.Tile[x, y].BSTS == ButtonSwitchToggleState.OnLeft && map.Tile[x, y].ButtonChange;
        }
        /// <summary>
        /// Turns a flame wall's spout layout a quarter turn, with each spout moving up to right,
        /// right to down, down to left and left to up. It also starts the sprite turning 90 degrees
        /// from its current rotation. Spout indices are 0 up, 1 left, 2 right and 3 down, as
        /// CheckIgniteFlameWall spreads through them. A wall with no spouts or all four keeps its
        /// layout and starts no rotation.
        /// </summary>
        private void SetRotateFlame(int x, int y)
        {
            bool rotate = true;
            switch (map.Tile[x, y].TypeOfFlameWall)
            {
                // No spouts means nothing to turn, so rotate is cleared and no flames are doused.
                case FlameType.None:
                    rotate = false;
                    break;

                case FlameType.Up:
                    {
                        // Example: Up, with spout 0 set, becomes Right, with spout 2 set.
                        map.Tile[x, y].TypeOfFlameWall = FlameType.Right;
                        map.Tile[x, y].FlameWallSpouts[0] = false;
                        map.Tile[x, y].FlameWallSpouts[1] = false;
                        map.Tile[x, y].FlameWallSpouts[2] = true;
                        map.Tile[x, y].FlameWallSpouts[3] = false;
                    }
                    break;

                case FlameType.Down:
                    {
                        map.Tile[x, y].TypeOfFlameWall = FlameType.Left;
                        map.Tile[x, y].FlameWallSpouts[0] = false;
                        map.Tile[x, y].FlameWallSpouts[1] = true;
                        map.Tile[x, y].FlameWallSpouts[2] = false;
                        map.Tile[x, y].FlameWallSpouts[3] = false;
                    }
                    break;

                case FlameType.Left:
                    {
                        map.Tile[x, y].TypeOfFlameWall = FlameType.Up;
                        map.Tile[x, y].FlameWallSpouts[0] = true;
                        map.Tile[x, y].FlameWallSpouts[1] = false;
                        map.Tile[x, y].FlameWallSpouts[2] = false;
                        map.Tile[x, y].FlameWallSpouts[3] = false;
                    }
                    break;

                case FlameType.Right:
                    {
                        map.Tile[x, y].TypeOfFlameWall = FlameType.Down;
                        map.Tile[x, y].FlameWallSpouts[0] = false;
                        map.Tile[x, y].FlameWallSpouts[1] = false;
                        map.Tile[x, y].FlameWallSpouts[2] = false;
                        map.Tile[x, y].FlameWallSpouts[3] = true;
                    }
                    break;

                case FlameType.UpDown:
                    {
                        map.Tile[x, y].TypeOfFlameWall = FlameType.LeftRight;
                        map.Tile[x, y].FlameWallSpouts[0] = false;
                        map.Tile[x, y].FlameWallSpouts[1] = true;
                        map.Tile[x, y].FlameWallSpouts[2] = true;
                        map.Tile[x, y].FlameWallSpouts[3] = false;
                    }
                    break;

                case FlameType.LeftRight:
                    {
                        map.Tile[x, y].TypeOfFlameWall = FlameType.UpDown;
                        map.Tile[x, y].FlameWallSpouts[0] = true;
                        map.Tile[x, y].FlameWallSpouts[1] = false;
                        map.Tile[x, y].FlameWallSpouts[2] = false;
                        map.Tile[x, y].FlameWallSpouts[3] = true;
                    }
                    break;

                case FlameType.DownRight:
                    {
                        map.Tile[x, y].TypeOfFlameWall = FlameType.DownLeft;
                        map.Tile[x, y].FlameWallSpouts[0] = false;
                        map.Tile[x, y].FlameWallSpouts[1] = true;
                        map.Tile[x, y].FlameWallSpouts[2] = false;
                        map.Tile[x, y].FlameWallSpouts[3] = true;
                    }
                    break;

                case FlameType.DownLeft:
                    {
                        map.Tile[x, y].TypeOfFlameWall = FlameType.UpLeft;
                        map.Tile[x, y].FlameWallSpouts[0] = true;
                        map.Tile[x, y].FlameWallSpouts[1] = true;
                        map.Tile[x, y].FlameWallSpouts[2] = false;
                        map.Tile[x, y].FlameWallSpouts[3] = false;
                    }
                    break;

                case FlameType.UpRight:
                    {
                        map.Tile[x, y].TypeOfFlameWall = FlameType.DownRight;
                        map.Tile[x, y].FlameWallSpouts[0] = false;
                        map.Tile[x, y].FlameWallSpouts[1] = false;
                        map.Tile[x, y].FlameWallSpouts[2] = true;
                        map.Tile[x, y].FlameWallSpouts[3] = true;
                    }
                    break;

                case FlameType.UpLeft:
                    {
                        map.Tile[x, y].TypeOfFlameWall = FlameType.UpRight;
                        map.Tile[x, y].FlameWallSpouts[0] = true;
                        map.Tile[x, y].FlameWallSpouts[1] = false;
                        map.Tile[x, y].FlameWallSpouts[2] = true;
                        map.Tile[x, y].FlameWallSpouts[3] = false;
                    }
                    break;

                case FlameType.DownLeftRight:
                    {
                        map.Tile[x, y].TypeOfFlameWall = FlameType.UpDownLeft;
                        map.Tile[x, y].FlameWallSpouts[0] = true;
                        map.Tile[x, y].FlameWallSpouts[1] = true;
                        map.Tile[x, y].FlameWallSpouts[2] = false;
                        map.Tile[x, y].FlameWallSpouts[3] = true;
                    }
                    break;

                case FlameType.UpDownLeft:
                    {
                        map.Tile[x, y].TypeOfFlameWall = FlameType.UpLeftRight;
                        map.Tile[x, y].FlameWallSpouts[0] = true;
                        map.Tile[x, y].FlameWallSpouts[1] = true;
                        map.Tile[x, y].FlameWallSpouts[2] = true;
                        map.Tile[x, y].FlameWallSpouts[3] = false;
                    }
                    break;

                case FlameType.UpLeftRight:
                    {
                        map.Tile[x, y].TypeOfFlameWall = FlameType.UpDownRight;
                        map.Tile[x, y].FlameWallSpouts[0] = true;
                        map.Tile[x, y].FlameWallSpouts[1] = false;
                        map.Tile[x, y].FlameWallSpouts[2] = true;
                        map.Tile[x, y].FlameWallSpouts[3] = true;
                    }
                    break;

                case FlameType.UpDownRight:
                    {
                        map.Tile[x, y].TypeOfFlameWall = FlameType.DownLeftRight;
                        map.Tile[x, y].FlameWallSpouts[0] = false;
                        map.Tile[x, y].FlameWallSpouts[1] = true;
                        map.Tile[x, y].FlameWallSpouts[2] = true;
                        map.Tile[x, y].FlameWallSpouts[3] = true;
                    }
                    break;

                case FlameType.UpDownLeftRight:
                    rotate = false;
                    break;
            }

            if (rotate)
            {
                map.Tile[x, y].FlameWallRotating = true;
                // The target is relative to the current angle, so a wall at 180 turns to 270.
                // Process4 wraps 360 back to 0.
                map.Tile[x, y].FlameRotateTo = 90 + map.Tile[x, y].Sprite1.Rotation;

                // Every lit flame sprite and lit OnOnlyWhenLit pillar on the map switches to
                // animation 3 or 2, not just this wall. After Process4 recomputes FlameActive,
                // RaiseFlames in Process5 replays the ones still burning.
                for (int i = 0; i <= map.TileCount.X - 1; i++)
                {
                    for (int j = 0; j <= map.TileCount.Y - 1; j++)
                    {
                        if (map.Tile[i, j].Type == RougeMapTileType.Flame)
                        {
                            for (int k = 0; k <= 4; k++)
                            {
                                if (map.Tile[i, j].FlameSprites[k].Animation.CurrentAnimation == 2)
                                {
                                    map.Tile[i, j].FlameSprites[k].Animation.Play(3, true);
                                    map.Tile[i, j].FlameSprites[k].Animation.PauseAtEndOfAnimation = true;
                                }
                            }
                        }
                        else if (map.Tile[i, j].Type == RougeMapTileType.FlamePillar && map.Tile[i, j].TypeOfFlamePillar == FlamePillarType.OnOnlyWhenLit)
                        {
                            if (map.Tile[i, j].Sprite1.Animation.CurrentAnimation == 1)
                            {
                                map.Tile[i, j].Sprite1.Animation.Play(2, true);
                                map.Tile[i, j].Sprite1.Animation.PauseAtEndOfAnimation = true;
                            }
                        }
                    }
                }
            }
        }
        #endregion

        #region 
        /// <summary>
        /// Sets draw layers from rows. The layer is MapPosition.Y, plus 1 for a dead occupant and
        /// plus 1 for a flame pillar. Example in row 4: a living monster gets 4, a dead one 5, a
        /// flame pillar 5, and a dead flame pillar 6.
        /// </summary>
        public void RealignRougePuzzleOccupantLayer()
        {
            foreach (RougePuzzleAvatar o in Occupants)
            {
                o.Layer = o.MapPosition.Y;
                if (!o.Alive)
                    o.Layer += 1;
                if (o.Type == RougePuzzleAvatarType.FlamePillar)
                    o.Layer += 1;
            }
        }
        #endregion

        #region Death and Tile visuals
        /// <summary>
        /// Returns whether the player stands on a live occupant or a deadly tile.
        /// </summary>
        /// <returns></returns>
        private bool PlayerDead(bool first)
        {
            // Reports death for the player's current tile: a living occupant of non-None type on
            // it, deadly spikes, or an active flame. Pits count only when first is false, which is
            // the call in Process5 after tile changes settle; Process3 passes true.
            bool dead = false;
            foreach (RougePuzzleAvatar o in occupants)
            {
                if (o.Type != RougePuzzleAvatarType.None)
                {
                    if (SVector2.Equals(new SVector2[] { playerAvatar.MapPosition, o.MapPosition }))
                    {
                        if (o.Alive)
                        {
                            dead = true;
                        }
                    }
                }
            }
            if (map.Tile[playerAvatar.MapPosition.X, playerAvatar.MapPosition.Y].Type == RougeMapTileType.Spike)
            {
                if (map.Tile[playerAvatar.MapPosition.X, playerAvatar.MapPosition.Y].SpikesDeadly)
                    dead = true;
            }
            if (map.Tile[playerAvatar.MapPosition.X, playerAvatar.MapPosition.Y].Type == RougeMapTileType.Flame)
            {
                if (map.Tile[playerAvatar.MapPosition.X, playerAvatar.MapPosition.Y].FlameActive)
                    dead = true;
            }

            // For Fade Blocks.
            if (!first)
                if (map.Tile[playerAvatar.MapPosition.X, playerAvatar.MapPosition.Y].Type == RougeMapTileType.Pit)
                    dead = true;

            return dead;
        }
        private void PlayerDeath()
        { }
        /// <summary>
        /// Kills living non-None occupants by their tile after the turn. Any type dies on a pit or
        /// an active flame, but only types other than Block and FlamePillar die on deadly spikes.
        /// Dead occupants stay in the list with Alive false, and most later passes skip them.
        /// </summary>
        private void MonsterDeath()
        {
            occupants.Sort(sortNormal);

            foreach (RougePuzzleAvatar o in occupants)
            {
                if (o.Alive == true)
                    if (o.Type != RougePuzzleAvatarType.None)
                    {
                        if (map.Tile[o.MapPosition.X, o.MapPosition.Y].Type == RougeMapTileType.Pit)
                            o.Alive = false;
                        if (map.Tile[o.MapPosition.X, o.MapPosition.Y].Type == RougeMapTileType.Flame)
                            if (map.Tile[o.MapPosition.X, o.MapPosition.Y].FlameActive)
                                o.Alive = false;
                        if (o.Type != RougePuzzleAvatarType.Block)
                            if (o.Type != RougePuzzleAvatarType.FlamePillar)
                                if (map.Tile[o.MapPosition.X, o.MapPosition.Y].Type == RougeMapTileType.Spike)
                                    if (map.Tile[o.MapPosition.X, o.MapPosition.Y].SpikesDeadly)
                                        o.Alive = false;
                    }
            }
        }
        /// <summary>
        /// Ends a slide in place. With the plan equal to the current tile, Process3's commit keeps
        /// the occupant where it is.
        /// </summary>
        private void StopIceSlide(RougePuzzleAvatar o)
        {
            o.SlidingOnIce = false;
            o.MapPositionPotential = new SVector2(o.MapPosition);
        }
        /// <summary>
        /// Toggles the vine under every non-block occupant, dead or alive, at the end of a turn. An
        /// untripped vine trips and is drawn one layer above the occupant; a tripped one is
        /// released, and both sprites go to layer -50. Example: a monster steps onto a vine, which
        /// trips; the next turn it is held, and the vine releases at that turn's end; the turn
        /// after, it can move again.
        /// </summary>
        private void VineTrap()
        {
            foreach (RougePuzzleAvatar o in occupants)
            {
                if (o.Type != RougePuzzleAvatarType.Block)
                {
                    if (map.Tile[o.MapPosition.X, o.MapPosition.Y].Type == RougeMapTileType.Vine)
                    {
                        if (map.Tile[o.MapPosition.X, o.MapPosition.Y].VineTripped == false)
                        {
                            map.Tile[o.MapPosition.X, o.MapPosition.Y].VineTripped = true;
                            // Drawn above the occupant's current layer, which
                            // RealignRougePuzzleOccupantLayer set from its row.
                            map.Tile[o.MapPosition.X, o.MapPosition.Y].Sprite1.Layer = o.Layer + 1;
                            map.Tile[o.MapPosition.X, o.MapPosition.Y].Sprite1.Animation.Play(0, true);

                            map.Tile[o.MapPosition.X, o.MapPosition.Y].Sprite2.Animation.Play(0, true);
                        }
                        else
                        {
                            map.Tile[o.MapPosition.X, o.MapPosition.Y].VineTripped = false;
                            map.Tile[o.MapPosition.X, o.MapPosition.Y].Sprite1.Layer = -50;
                            map.Tile[o.MapPosition.X, o.MapPosition.Y].Sprite2.Layer = -50;
                            map.Tile[o.MapPosition.X, o.MapPosition.Y].Sprite1.Animation.Play(1, true);
                            map.Tile[o.MapPosition.X, o.MapPosition.Y].Sprite2.Animation.Play(1, true);
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Lights a flame wall from a neighbour and spreads fire through the wall's own spouts.
        /// direction is the spout that must face the source, so fire passes only between facing
        /// spouts. FlameActive is set before recursing, which stops two facing walls from calling
        /// each other forever. A FlamePillar tile lights whenever reached, with no spout test and
        /// no further spread in this call. Example: a lit pillar at (4,4) calls (4,3) with 3, which
        /// lights only if that wall has a down spout.
        /// </summary>
        private void CheckIgniteFlameWall(int x, int y, int direction)
        {
            if (map.Tile[x, y].Type == RougeMapTileType.Flame)
            {
                if (map.Tile[x, y].FlameActive == false)
                {
                    if (map.Tile[x, y].FlameWallSpouts[direction])
                    {
                        map.Tile[x, y].FlameActive = true;
                        if (map.Tile[x, y].FlameWallSpouts[0])
                            CheckIgniteFlameWall(x, y - 1, 3);
                        if (map.Tile[x, y].FlameWallSpouts[1])
                            CheckIgniteFlameWall(x - 1, y, 2);
                        if (map.Tile[x, y].FlameWallSpouts[2])
                            CheckIgniteFlameWall(x + 1, y, 1);
                        if (map.Tile[x, y].FlameWallSpouts[3])
                            CheckIgniteFlameWall(x, y + 1, 0);
                    }
                }
            }
            else if (map.Tile[x, y].Type == RougeMapTileType.FlamePillar)
            {
                map.Tile[x, y].FlameActive = true;
            }
        }
        /// <summary>
        /// Lights the level's flames from its starting state. It uses the same 21 passes as
        /// Process4 but does not clear FlameActive first. It then starts every lit wall spout
        /// sprite on animation 2 and every lit pillar on animation 1 from a random frame, with no
        /// pause at the end.
        /// </summary>
        public void RaiseFlameInitial()
        {
            for (int k = 0; k <= 20; k++)
            {
                for (int i = 0; i < map.TileCount.X; i++)
                {
                    for (int j = 0; j < map.TileCount.Y; j++)
                    {
                        if (map.Tile[i, j].Type == RougeMapTileType.FlamePillar)
                        {
                            if (map.Tile[i, j].FlameActive)
                            {
                                CheckIgniteFlameWall(i, j - 1, 3);
                                CheckIgniteFlameWall(i - 1, j, 2);
                                CheckIgniteFlameWall(i + 1, j, 1);
                                CheckIgniteFlameWall(i, j + 1, 0);
                            }

                        }
                        else if (map.Tile[i, j].Type == RougeMapTileType.FlameIgnitionPoint)
                        {
                            foreach (RougePuzzleAvatar o in occupants)
                            {
                                if (o.Type == RougePuzzleAvatarType.FlamePillar)
                                    if (o.MapPosition == new SVector2(i, j))
                                    {
                                        map.Tile[i, j].occupant = o.ID;
                                        CheckIgniteFlameWall(i, j - 1, 3);
                                        CheckIgniteFlameWall(i - 1, j, 2);
                                        CheckIgniteFlameWall(i + 1, j, 1);
                                        CheckIgniteFlameWall(i, j + 1, 0);
                                    }
                            }
                        }
                    }
                }
            }

            // The visuals jump straight to the burning animations here, whereas RaiseFlames in
            // Process5 steps through animation 1 or 0 first.
            for (int i = 0; i < map.TileCount.X; i++)
            {
                for (int j = 0; j < map.TileCount.Y; j++)
                {
                    if (map.Tile[i, j].Type == RougeMapTileType.Flame)
                    {
                        if (map.Tile[i, j].FlameActive)
                        {
                            for (int k = 0; k <= 4; k++)
                            {
                                if (map.Tile[i, j].FlameWallSpouts[k])
                                {
                                    map.Tile[i, j].FlameSprites[k].Animation.PlayRandomStart(2);
                                    map.Tile[i, j].FlameSprites[k].Animation.PauseAtEndOfAnimation = false;
                                }
                            }
                        }
                    }
                    else if (map.Tile[i, j].Type == RougeMapTileType.FlamePillar)
                    {
                        if (map.Tile[i, j].FlameActive)
                        {
                            map.Tile[i, j].Sprite1.Animation.PlayRandomStart(1);
                            map.Tile[i, j].Sprite1.Animation.PauseAtEndOfAnimation = false;
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Advances the raising animations of every active flame and returns true once none is
        /// still raising; Process5 calls it each frame until then. A wall spout sprite at animation
        /// 0 or 3 replays from 1, and at the last frame of 1 it switches to 2 from a random frame.
        /// A pillar sprite at 0 replays when paused and switches to 1 at its last frame; one at 2
        /// restarts 0. Inactive flames are left as they are.
        /// </summary>
        private bool RaiseFlames()
        {
            bool flameProcessDone = true;
            for (int i = 0; i < map.TileCount.X; i++)
            {
                for (int j = 0; j < map.TileCount.Y; j++)
                {
                    if (map.Tile[i, j].Type == RougeMapTileType.Flame)
                    {
                        if (map.Tile[i, j].FlameActive)
                        {
                            for (int k = 0; k <= 4; k++)
                            {
                                if (map.Tile[i, j].FlameWallSpouts[k])
                                {
                                    if (map.Tile[i, j].FlameSprites[k].Animation.CurrentAnimation == 0 || map.Tile[i,j].FlameSprites[k].Animation.CurrentAnimation == 3)
                                    {
                                        flameProcessDone = false;
                                        map.Tile[i, j].FlameSprites[k].Animation.Play(1, true);
                                    }
                                    else if (map.Tile[i, j].FlameSprites[k].Animation.CurrentAnimation == 1)
                                    {
                                        if (map.Tile[i, j].FlameSprites[k].Animation.IsLastFrame())
                                        {
                                            map.Tile[i, j].FlameSprites[k].Animation.PlayRandomStart(2);
                                            map.Tile[i, j].FlameSprites[k].Animation.PauseAtEndOfAnimation = false;
                                        }
                                        else
                                            flameProcessDone = false;
                                    }
                                }
                            }
                        }
                    }
                    else if (map.Tile[i, j].Type == RougeMapTileType.FlamePillar)
                    {
                        if (map.Tile[i, j].FlameActive)
                        {
                            if (map.Tile[i, j].Sprite1.Animation.CurrentAnimation == 0)
                            {
                                if (map.Tile[i,j].Sprite1.Animation.IsPaused())
                                {
                                    map.Tile[i, j].Sprite1.Animation.Play(0, true);
                                    map.Tile[i, j].Sprite1.Animation.PauseAtEndOfAnimation = false;
                                    flameProcessDone = false;
                                }
                                else if (map.Tile[i, j].Sprite1.Animation.IsLastFrame())
                                {
                                    map.Tile[i, j].Sprite1.Animation.PlayRandomStart(1);
                                    map.Tile[i, j].Sprite1.Animation.PauseAtEndOfAnimation = false;
                                }
                                else
                                {
                                    flameProcessDone = false;
                                }
                            }
                            else if (map.Tile[i, j].Sprite1.Animation.CurrentAnimation == 2)
                            {
                                map.Tile[i, j].Sprite1.Animation.Play(0, true);
                                map.Tile[i, j].Sprite1.Animation.PauseAtEndOfAnimation = false;
                                flameProcessDone = false;
                            }
                        }
                    }
                }
            }
            return flameProcessDone;
        }
        #endregion

        // Additional Methods
        public void ChangeToNextProcess()
        {
            // Public way for other code to advance the step counter by one, outside the normal
            // sequence.
            currentProcess++;
        }
        public void InvalidMovement()
        {
            // Rejects a move, returning to planning with input re-enabled. input keeps its value,
            // so Process0 runs again on the next frame with the same move until a newly read key
            // replaces it. Plans written by the failed attempt stay on the occupants until
            // ResetInitial overwrites them.
            currentProcess = 0;
            inputAllowed = true;
        }

        private void PrintLevelCode()
        {
            // Prints the accumulated move words as one line, for example "Up Up Left - ".
            Console.WriteLine(MovementSolveCode);
        }
    }
}
