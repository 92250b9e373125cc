/*
 * An empty class whose only member is a parameterless constructor that does nothing.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;

namespace MRPG.GUI
{
    class SplashScreen
    {
        public SplashScreen()
        {

        }
    }
}
