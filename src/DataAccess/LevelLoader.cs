// Level file format: Content/Levels/<scene code>.txt, plain text, one level a file, one "keyword arguments"
// line each; blank lines and lines starting with // are skipped. x is the column and y the row of a tile,
// both from 0 at the top left. Enum names are those of MRPG.RougePuzzle.
//
//   name Dungeon 1                  the Text naming the level (the rest of the line)
//   level 1 1 5                     game, dungeon, level: SetGameDungeonLevel, which picks the controller's per-level rules
//   map                             then one line per row of tiles, all as wide, until "end":
//   ##########                        # Wall   . Floor   _ Pit   ^ Spike (deadly at the start)   v Spike (safe at the start)
//   #..b...E.#                        % Vine   c Crumbling   i Ice   f Flame wall   p Flame pillar   o Flame ignition point
//   ##########                        * Colour change   z Fade   X Exit   E Pit that becomes the exit when the level's rule holds
//   end                               b Button   s Switch   t Toggle (on floor)
//   color 3 1 Red                   RougePuzzleColor of the button, switch or toggle at x y (Normal if none)
//   change 1 3 Orange               start ColorChangeTileColor of the colour change tile at x y (Green if none)
//   flame 4 2 UpRight               FlameType of the flame wall at x y (None if none)
//   pillar 4 3 AlwaysOn             FlamePillarType of the flame pillar at x y (None if none)
//   hero 1 1                        the player
//   avatar MonsterUD 3 4 Up         a RougePuzzleAvatarType at x y, then optionally a RougePuzzleDirection (monsters: the
//   avatar Block 2 2 None Red         way they start) and a RougePuzzleColor; listed in movement priority order
//   neck 5 5                        the neck of the Boss01 avatar above, rising from tile x y
//   event Exit 7 1 Dungeon2         a RougePuzzleEvent at x y: Exit loads the scene code (next level or
//   event Dialogue 2 1 SomeScene      EnigmaDungeonsLevelSelect); Dialogue opens the dialogue scene of that code
#region Using Statements
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Microsoft.Xna.Framework;
using MRPG.GUI;
using MRPG.RougePuzzle;
#endregion

namespace MRPG.DataAccess
{
    /// <summary>
    /// Reads the level files and builds the level scenes
    /// </summary>
    public static class LevelLoader
    {
    }
}
