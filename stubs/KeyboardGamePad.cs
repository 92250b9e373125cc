//  Stand-in for an Xbox 360 gamepad (a device, not rebuilt): an SDL virtual game controller
//  driven by the keyboard. MonoGame sees it as a connected pad, so GamePad.GetState reads it.
//  Keys (none of them read by the game): W A S D = D-pad, J = A, K = B, U = X, I = Y,
//  Q / E = LeftShoulder / RightShoulder, G = Start, Escape = Back.
using System;
using System.Runtime.InteropServices;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;

namespace MRPG.Input
{
    /// <summary>
    /// A GameComponent that attaches an SDL virtual game controller and presses its buttons from the keyboard.
    /// Create it once the Game's SDL is up (the Game constructor has run), e.g. in Initialize.
    /// </summary>
    public unsafe class KeyboardGamePad : GameComponent
    {
        #region Fields

        /// <summary>SDL_VirtualJoystickDesc of SDL 2.24+ (SDL_VIRTUAL_JOYSTICK_DESC_VERSION 1); the callbacks stay null.</summary>
        [StructLayout(LayoutKind.Sequential)]
        struct VirtualJoystickDesc
        {
            public ushort version, type, naxes, nbuttons, nhats, vendor_id, product_id, padding;
            public uint button_mask, axis_mask;
            public IntPtr name, userdata, Update, SetPlayerIndex, Rumble, RumbleTriggers, SetLED, SendEffect;
        }

        /// <summary>The SDL2 library MonoGame loaded (the same soname returns the same handle).</summary>
        static readonly IntPtr sdl = LoadSdl();

        static readonly delegate* unmanaged[Cdecl]<VirtualJoystickDesc*, int> attachVirtualEx =
            (delegate* unmanaged[Cdecl]<VirtualJoystickDesc*, int>)NativeLibrary.GetExport(sdl, "SDL_JoystickAttachVirtualEx");
        static readonly delegate* unmanaged[Cdecl]<int, IntPtr> joystickOpen =
            (delegate* unmanaged[Cdecl]<int, IntPtr>)NativeLibrary.GetExport(sdl, "SDL_JoystickOpen");
        static readonly delegate* unmanaged[Cdecl]<IntPtr, int, byte, int> setVirtualButton =
            (delegate* unmanaged[Cdecl]<IntPtr, int, byte, int>)NativeLibrary.GetExport(sdl, "SDL_JoystickSetVirtualButton");
        static readonly delegate* unmanaged[Cdecl]<IntPtr, int, short, int> setVirtualAxis =
            (delegate* unmanaged[Cdecl]<IntPtr, int, short, int>)NativeLibrary.GetExport(sdl, "SDL_JoystickSetVirtualAxis");

        /// <summary>Each key and the SDL_GameControllerButton index it presses.</summary>
        static readonly (Keys key, int button)[] keyMap =
        {
            (Keys.J, 0), (Keys.K, 1), (Keys.U, 2), (Keys.I, 3),     //  A, B, X, Y
            (Keys.Escape, 4), (Keys.G, 6),                          //  Back, Start
            (Keys.Q, 9), (Keys.E, 10),                              //  LeftShoulder, RightShoulder
            (Keys.W, 11), (Keys.S, 12), (Keys.A, 13), (Keys.D, 14), //  DPad Up, Down, Left, Right
        };

        /// <summary>The SDL_Joystick* of the attached virtual pad.</summary>
        IntPtr joystick;

        #endregion Fields

        #region Constructors

        /// <summary>Attaches the SDL virtual game controller (6 axes, 15 buttons, no hats).</summary>
        /// <param name="game">The Game the component belongs to.</param>
        public KeyboardGamePad(Game game) : base(game)
        {
            IntPtr name = Marshal.StringToHGlobalAnsi("Keyboard GamePad");
            VirtualJoystickDesc desc = new VirtualJoystickDesc
            {
                version = 1, type = 1, naxes = 6, nbuttons = 15, nhats = 0,   //  type 1: SDL_JOYSTICK_TYPE_GAMECONTROLLER
                button_mask = (1u << 15) - 1, axis_mask = (1u << 6) - 1, name = name,
            };
            int deviceIndex = attachVirtualEx(&desc);
            Marshal.FreeHGlobal(name);
            if (deviceIndex < 0 || (joystick = joystickOpen(deviceIndex)) == IntPtr.Zero)
                throw new InvalidOperationException("SDL could not attach the virtual game controller.");

            setVirtualAxis(joystick, 4, short.MinValue);  //  triggers rest at the bottom of their range
            setVirtualAxis(joystick, 5, short.MinValue);
        }

        #endregion Constructors

        #region Methods

        /// <summary>Presses the pad's buttons whose keys are down; SDL reports them at its next event poll.</summary>
        /// <param name="gameTime">Time passed since the last Update.</param>
        public override void Update(GameTime gameTime)
        {
            KeyboardState keys = Keyboard.GetState();
            foreach ((Keys key, int button) in keyMap)
                setVirtualButton(joystick, button, keys.IsKeyDown(key) ? (byte)1 : (byte)0);

            base.Update(gameTime);
        }

        /// <summary>Loads SDL2 by the name MonoGame's loader uses on this system.</summary>
        static IntPtr LoadSdl()
        {
            string name = OperatingSystem.IsWindows() ? "SDL2.dll" : OperatingSystem.IsMacOS() ? "libSDL2-2.0.0.dylib" : "libSDL2-2.0.so.0";
            return NativeLibrary.Load(name, typeof(Game).Assembly, null);
        }

        #endregion Methods
    }
}
