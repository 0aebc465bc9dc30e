/*
 * Turns one controller reading per call into game input. Face buttons and Start count only on the
 * call where they change from released to pressed, which is measured against the buttons stored by
 * the previous call. The left stick, or the D-pad when the stick is idle, gives a main compass
 * direction and a horizontal amount. The right stick gives a direction and its raw vector, and
 * anyDirection takes the left direction first, then the right.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;

namespace GenericActionGameDisplay
{
    /// <summary>
    /// The player's controller as the game reads it: buttons as one-frame presses, the sticks as a
    /// main direction with their amounts, the triggers, and the shoulder buttons while held.
    /// </summary>
    public class GamePadControl
    {
        public enum direction { NotSet, N, S, E, W }

        /// <summary>
        /// Both axes under .5 reads as no direction. For example, a stick at (.3, -.4) gives
        /// NotSet.
        /// </summary>
        private const float directionDeadZone = .5f;

        public PlayerIndex myPlayer = PlayerIndex.One;

        public bool padAPressed = false;
        public bool padBPressed = false;
        public bool padXPressed = false;
        public bool padYPressed = false;
        public bool pressStart = false;
        public bool shoulderPadLeft = false;
        public bool shoulderPadRight = false;

        public float leftTrigger = 0;
        public float rightTrigger = 0;

        public direction joyLeftDirection = direction.NotSet;
        public direction joyRightDirection = direction.NotSet;
        public direction anyDirection = direction.NotSet;
        public float joyLeftDirectionAmount = 0;
        public Vector2 joyRightVector = Vector2.Zero;

        /// <summary>
        /// Starts as the default value, with every button released, so a button already held on the
        /// first call reads as a press.
        /// </summary>
        private GamePadButtons previousButtons;

        public void getCurrentGamePad(GamePadButtons buttons, GamePadThumbSticks thumbSticks, GamePadDPad dPad,
            PlayerIndex player, GamePadTriggers triggers, double elapsedTime)
        {
            myPlayer = player;

            padAPressed = isNewPress(buttons.A, previousButtons.A);
            padBPressed = isNewPress(buttons.B, previousButtons.B);
            padXPressed = isNewPress(buttons.X, previousButtons.X);
            padYPressed = isNewPress(buttons.Y, previousButtons.Y);
            pressStart = isNewPress(buttons.Start, previousButtons.Start);
            // Shoulder buttons report being held, not a new press, so they stay true on every call
            // while down.
            shoulderPadLeft = buttons.LeftShoulder == ButtonState.Pressed;
            shoulderPadRight = buttons.RightShoulder == ButtonState.Pressed;
            previousButtons = buttons;

            leftTrigger = triggers.Left;
            rightTrigger = triggers.Right;

            joyLeftDirection = getDirection(thumbSticks.Left);
            // The D-pad is read only when the left stick is inside the dead zone.
            if (joyLeftDirection == direction.NotSet) joyLeftDirection = getDirection(dPad);
            // The amount is the raw X with no dead zone: a stick at .3 gives NotSet but an amount
            // of .3. A pressed D-pad left or right overrides it with -1 or 1 even while the stick
            // is tilted.
            joyLeftDirectionAmount = thumbSticks.Left.X;
            if (dPad.Left == ButtonState.Pressed) joyLeftDirectionAmount = -1;
            else if (dPad.Right == ButtonState.Pressed) joyLeftDirectionAmount = 1;

            joyRightVector = thumbSticks.Right;
            joyRightDirection = getDirection(thumbSticks.Right);

            anyDirection = joyLeftDirection != direction.NotSet ? joyLeftDirection : joyRightDirection;
        }

        private static bool isNewPress(ButtonState now, ButtonState before)
        {
            return now == ButtonState.Pressed && before != ButtonState.Pressed;
        }

        /// <summary>
        /// The stick's larger axis gives the direction, once it is past the dead zone; up is N.
        /// </summary>
        private static direction getDirection(Vector2 stick)
        {
            if (Math.Abs(stick.X) < directionDeadZone && Math.Abs(stick.Y) < directionDeadZone) return direction.NotSet;
            // When the two axes are equal, Y wins, so (.6, .6) gives N.
            if (Math.Abs(stick.X) > Math.Abs(stick.Y)) return stick.X > 0 ? direction.E : direction.W;
            return stick.Y > 0 ? direction.N : direction.S;
        }

        private static direction getDirection(GamePadDPad dPad)
        {
            // The checks run in a fixed order, so a diagonal such as up with right gives N, and
            // down with left gives S.
            if (dPad.Up == ButtonState.Pressed) return direction.N;
            if (dPad.Down == ButtonState.Pressed) return direction.S;
            if (dPad.Left == ButtonState.Pressed) return direction.W;
            if (dPad.Right == ButtonState.Pressed) return direction.E;
            return direction.NotSet;
        }
    }
}
