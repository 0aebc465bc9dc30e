/*
 * Tests small input and display pieces on their own. It covers the pad's edge-triggered presses
 * and stick directions, looking up frame rectangles, the reuse of display slots, and one
 * particle's motion and lifetime.
 */
using System.Collections.Generic;
using GenericActionGameDisplay;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Particles2DPipelineSample;
using Xunit;

namespace GenericActionGameDisplay.Tests
{
    public class DisplayAndInputTests
    {
        /// <summary>
        /// Feeds one frame of pad state with the d-pad and triggers at rest. Only the buttons and
        /// the two sticks change between calls.
        /// </summary>
        static void feed(GamePadControl pad, Buttons buttons, Vector2 left, Vector2 right)
        {
            pad.getCurrentGamePad(new GamePadButtons(buttons), new GamePadThumbSticks(left, right), new GamePadDPad(),
                PlayerIndex.One, new GamePadTriggers(0, 0), 16);
        }

        [Fact]
        public void padButtonIsPressedForOneFrameOnly()
        {
            GamePadControl pad = new GamePadControl();
            feed(pad, Buttons.A | Buttons.Start, Vector2.Zero, Vector2.Zero);
            Assert.True(pad.padAPressed);
            Assert.True(pad.pressStart);
            // Held buttons count as pressed only on the frame they go down. After a frame with
            // nothing held, A counts again.
            feed(pad, Buttons.A | Buttons.Start, Vector2.Zero, Vector2.Zero);
            Assert.False(pad.padAPressed);
            Assert.False(pad.pressStart);
            feed(pad, 0, Vector2.Zero, Vector2.Zero);
            feed(pad, Buttons.A, Vector2.Zero, Vector2.Zero);
            Assert.True(pad.padAPressed);
        }

        [Fact]
        public void sticksGiveDirectionsWithUpAsNorth()
        {
            GamePadControl pad = new GamePadControl();
            feed(pad, 0, new Vector2(0, 1), Vector2.Zero);
            Assert.Equal(GamePadControl.direction.N, pad.joyLeftDirection);
            Assert.Equal(GamePadControl.direction.N, pad.anyDirection);
            // A thumbstick's Y is positive upward, so (0, 1) was north. Here (-.9, .2) lies mostly
            // left, giving west, and the amount keeps the sign of -.9.
            feed(pad, 0, new Vector2(-.9f, .2f), new Vector2(0, -1));
            Assert.Equal(GamePadControl.direction.W, pad.joyLeftDirection);
            Assert.Equal(-.9f, pad.joyLeftDirectionAmount);
            Assert.Equal(GamePadControl.direction.S, pad.joyRightDirection);
            // A left stick at .2 gives no direction, while anyDirection still takes east from the
            // right stick.
            feed(pad, 0, new Vector2(.2f, 0), new Vector2(1, 0));
            Assert.Equal(GamePadControl.direction.NotSet, pad.joyLeftDirection);
            Assert.Equal(GamePadControl.direction.E, pad.anyDirection);
        }

        [Fact]
        public void frameRectangleIsFoundByTextureNameAndFrame()
        {
            SpriteRectableDisplayManager rdm = new SpriteRectableDisplayManager();
            Dictionary<int, Rectangle> frames = new Dictionary<int, Rectangle> { { 0, new Rectangle(0, 0, 10, 10) }, { 1, new Rectangle(10, 0, 10, 10) } };
            rdm.addSpriteData("UI", new Dictionary<string, Dictionary<int, Rectangle>> { { "Walk", frames } });
            Assert.True(rdm.checkForTetxureData("UI"));
            Assert.Equal(new Rectangle(10, 0, 10, 10), rdm.getSpriteRectangle("UI", "Walk", 1));
            // A frame or a texture name with no data gives Rectangle.Empty rather than throwing.
            Assert.Equal(Rectangle.Empty, rdm.getSpriteRectangle("UI", "Walk", 2));
            Assert.Equal(Rectangle.Empty, rdm.getSpriteRectangle("Other", "Walk", 0));
        }

        [Fact]
        public void resetDisplayListHandsTheSameSlotsOutAgain()
        {
            SpriteDisplayDataManager dm = new SpriteDisplayDataManager();
            DisplayDataGameVersion first = dm.getNextAvailableDisplay();
            DisplayDataGameVersion second = dm.getNextAvailableDisplay();
            Assert.NotSame(first, second);
            // The reset keeps both slots and only marks them as not displayed. The first is handed
            // out again, and the list stays at two.
            dm.resetDisplayList();
            Assert.False(first.isDisplayed);
            Assert.Same(first, dm.getNextAvailableDisplay());
            Assert.Equal(2, dm.displayList.Count);
        }

        [Fact]
        public void particleMovesAndDiesAfterItsLifetime()
        {
            Particle p = new Particle();
            Assert.False(p.Active);
            p.Initialize(Vector2.Zero, new Vector2(10, 0), new Vector2(0, 10), 1f, 1f, 0f, .5f);
            // The velocity is stepped by the acceleration before the position moves: (10, 0) + (0,
            // 10) × .5 = (10, 5), then (10, 5) × .5 = (5, 2.5).
            p.Update(.5f);
            Assert.True(p.Active);
            Assert.Equal(new Vector2(5, 2.5f), p.Position);
            // At 1.1 seconds in all, the particle is past its lifetime and no longer active,
            // though it still was at .5.
            p.Update(.6f);
            Assert.False(p.Active);
        }
    }
}
