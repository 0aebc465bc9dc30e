// Stand-in for the player's game controller, which this machine does not have: an SDL virtual game
// controller (through the SDL that MonoGame ships) driven from the keyboard of the game window, so
// that GamePad.GetState reads it as a connected pad. The keys are listed in the README.
using System;
using System.Runtime.InteropServices;
using Microsoft.Xna.Framework.Input;

namespace Microsoft.Xna.Framework.GamerServices
{
    internal static class VirtualGamePad
    {
        private const string sdl = "libSDL2-2.0.so.0";
        private const int gameControllerType = 1;

        [DllImport(sdl)] private static extern int SDL_JoystickAttachVirtual(int type, int naxes, int nbuttons, int nhats);
        [DllImport(sdl)] private static extern IntPtr SDL_JoystickOpen(int deviceIndex);
        [DllImport(sdl)] private static extern int SDL_JoystickSetVirtualAxis(IntPtr joystick, int axis, short value);
        [DllImport(sdl)] private static extern int SDL_JoystickSetVirtualButton(IntPtr joystick, int button, byte value);

        // SDL's game controller buttons in their order: A, B, X, Y, Back, Guide, Start, left stick,
        // right stick, left shoulder, right shoulder, d-pad up, down, left, right.
        private static readonly Keys[][] buttonKeys =
        {
            new[] { Keys.Enter, Keys.Space }, new[] { Keys.B }, new[] { Keys.X }, new[] { Keys.Y },
            new[] { Keys.Back }, new[] { Keys.Home }, new[] { Keys.Tab }, new[] { Keys.F }, new[] { Keys.V },
            new[] { Keys.Q }, new[] { Keys.E }, new[] { Keys.I }, new[] { Keys.K }, new[] { Keys.J }, new[] { Keys.L },
        };

        private static IntPtr joystick;

        /// <summary>
        /// Attaches the controller on the first call, after the game has started SDL, then sets its
        /// buttons, sticks (left W/A/S/D, right the arrow keys) and triggers (left Z, right C).
        /// </summary>
        public static void update(KeyboardState keys)
        {
            if (joystick == IntPtr.Zero)
            {
                int index = SDL_JoystickAttachVirtual(gameControllerType, 6, buttonKeys.Length, 0);
                if (index < 0) return;
                joystick = SDL_JoystickOpen(index);
                if (joystick == IntPtr.Zero) return;
            }
            for (int i = 0; i < buttonKeys.Length; i++)
                SDL_JoystickSetVirtualButton(joystick, i, (byte)(Array.Exists(buttonKeys[i], keys.IsKeyDown) ? 1 : 0));
            setAxis(0, keys, Keys.A, Keys.D);
            setAxis(1, keys, Keys.W, Keys.S);
            setAxis(2, keys, Keys.Left, Keys.Right);
            setAxis(3, keys, Keys.Up, Keys.Down);
            // A game controller's trigger axes run from short.MinValue (released) to short.MaxValue.
            SDL_JoystickSetVirtualAxis(joystick, 4, keys.IsKeyDown(Keys.Z) ? short.MaxValue : short.MinValue);
            SDL_JoystickSetVirtualAxis(joystick, 5, keys.IsKeyDown(Keys.C) ? short.MaxValue : short.MinValue);
        }

        // SDL's stick axes run from negative (left, up) to positive (right, down).
        private static void setAxis(int axis, KeyboardState keys, Keys negative, Keys positive)
        {
            int value = (keys.IsKeyDown(positive) ? short.MaxValue : 0) - (keys.IsKeyDown(negative) ? short.MaxValue : 0);
            SDL_JoystickSetVirtualAxis(joystick, axis, (short)value);
        }
    }
}
