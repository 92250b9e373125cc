/*
 * Runs a small script of semicolon-separated "command:value" statements. Only the Debug command
 * acts, writing its value to the console; other commands are skipped.
 */
using System;
using System.Linq;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace MRPG.Script
{
    public static class ScriptRead
    {
        public static void ReadScript(string Code)
        {
            string[] ScriptCommands = Code.Split(new char[]{';'});

            foreach (string C in ScriptCommands)
            {
                if (C != null && C != "" && C.Contains(":"))
                {
                    // The command is the text before the first colon and the value is everything
                    // after it, so "Debug:a:b" prints "a:b". Names must match exactly: a space
                    // after a semicolon produces " Debug", which matches no case.
                    string command = C.Split(new char[]{':'})[0];
                    string value = C.Split(new char[]{':'}, 2)[1];

                    switch(command)
                    {
                        case "Debug":
                            Console.WriteLine(value);
                            break;
                    }
                }
            }
        }
    }
}
