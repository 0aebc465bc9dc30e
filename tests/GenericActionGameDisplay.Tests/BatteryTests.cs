/*
 * Tests the battery's energy (EU) rules and the shield icons drawn from it. Each test works on its
 * own fresh battery from newBattery, which holds 1000 EU when full. Each test feeds fixed damage,
 * energy or frame times and checks the EU that results.
 */
using GenericActionGameDisplay;
using Microsoft.Xna.Framework;
using System;
using Xunit;

namespace GenericActionGameDisplay.Tests
{
    public class BatteryTests
    {
        static BatteryData newBattery()
        {
            BatteryData b = new BatteryData();
            b.addBattery(1, "Adams/42", 1000, 2, .50M, .25M, 1);
            return b;
        }

        [Fact]
        public void shieldTakesDamageBeforeHp()
        {
            BatteryData b = newBattery();
            Assert.Equal(0, b.addDamage(600));
            Assert.Equal(400, b.getCurrentEU());
            // Only 400 EU are left, so 400 of the 500 are absorbed and the other 100 come back as
            // the amount that got through.
            Assert.Equal(100, b.addDamage(500));
            Assert.Equal(0, b.getCurrentEU());
            Assert.False(b.hasJuice(20));
        }

        [Fact]
        public void chargeRefillsOverTimeUntilChargesRunOut()
        {
            BatteryData b = newBattery();
            Assert.False(b.addCharge());
            b.addEnergy(900);
            Assert.True(b.addCharge());
            Assert.Equal(1, b.getChargesRemaining());
            // By the asserted values, each half second of charging adds 250 EU: 350, then 600.
            b.updateBattery(new GameTime(TimeSpan.Zero, TimeSpan.FromSeconds(.5)));
            Assert.Equal(350, b.getCurrentEU());
            b.updateBattery(new GameTime(TimeSpan.Zero, TimeSpan.FromSeconds(.5)));
            Assert.Equal(600, b.getCurrentEU());
            b.addChargeInstant();
            Assert.Equal(1000, b.getCurrentEU());
            b.addEnergy(1000);
            Assert.False(b.addCharge());
        }

        // One shield icon for each 200 EU, drawn once they have popped up: with 400 EU left the
        // first two are full and the third, from 400 EU on, is empty.
        [Fact]
        public void shieldIconsFillByTheEnergyLeft()
        {
            BatteryData b = newBattery();
            b.addDamage(600);
            ShieldHPDisplayManager shieldHP = new ShieldHPDisplayManager();
            SpriteDisplayDataManager spriteDM = new SpriteDisplayDataManager();
            // Thirty frames of 100 ms give the icons three seconds to pop up. The list is reset
            // before every frame, so only the last frame's sprites are counted.
            for (int i = 0; i < 30; i++)
            {
                spriteDM.resetDisplayList();
                shieldHP.addShieldHeathDisplay(spriteDM, b, 500, 500, new GameTime(TimeSpan.Zero, TimeSpan.FromMilliseconds(100)), new HeroStatusData());
            }
            Assert.Equal(new[] { 10, 10, 0, 0, 0 }, spriteDM.displayList.FindAll(d => d.isDisplayed && d.baseImageName == "NewShield").ConvertAll(d => d.currentFrame));
        }
    }
}
