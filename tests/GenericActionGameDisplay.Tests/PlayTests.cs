using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace GenericActionGameDisplay.Tests
{
    // The jobs played through Game1 and the controller stand-in, with the README's keys.
    public class PlayTests
    {
        [Fact]
        public void startUpVideosRunThroughAndTheControllerReachesTheMainMenu()
        {
            GameRun run = GameRun.play(r => r.toMainMenu());
            Assert.Equal(1102, run.story.currentStoryId());
            Assert.Contains("Main Menu", run.screenText);
            Assert.Contains("Purchase Game", run.screenText);
        }

        // Training Room A once the lesson has given the hero the blaster (moved, then in cover
        // behind the crate), with the reticle aimed away from the robot.
        [Fact]
        public void blasterSpendsEnergyOnlyWhileFireIsHeldAndEachShieldPressSpendsACharge()
        {
            GameRun.play(blasterAndShield);
        }

        static IEnumerable<Keys[]> blasterAndShield(GameRun run)
        {
            foreach (Keys[] k in run.toMainMenu()) yield return k;
            run.loadStory(100);
            foreach (Keys[] k in run.until(() => run.state == CurrentDisplayManagers.gameMainStateEnum.Action)) yield return k;
            HeroDisplayManager hero = run.currentDM.heroDM;
            foreach (Keys[] k in run.hold(.5, Keys.D)) yield return k;
            while (hero.basePosition.X > 340) yield return new[] { Keys.A };
            foreach (Keys[] k in run.until(() => hero.heroStatus.canFire && hero.heroStatus.canChargeShield)) yield return k;
            foreach (Keys[] k in run.hold(1, Keys.Up, Keys.Left)) yield return k;
            BatteryData battery = hero.currentBattery;
            int energy = battery.getCurrentEU();
            foreach (Keys[] k in run.hold(1)) yield return k;
            Assert.Equal(energy, battery.getCurrentEU());
            while (battery.getCurrentEU() > 400) yield return new[] { Keys.C };
            int charges = battery.getChargesRemaining();
            foreach (Keys[] k in run.press(Keys.Z)) yield return k;
            foreach (Keys[] k in run.hold(1.5)) yield return k;
            foreach (Keys[] k in run.press(Keys.Z)) yield return k;
            Assert.Equal(charges - 2, battery.getChargesRemaining());
        }
    }
}
