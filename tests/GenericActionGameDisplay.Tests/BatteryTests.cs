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
            b.updateBattery(new GameTime(TimeSpan.Zero, TimeSpan.FromSeconds(.5)));
            Assert.Equal(350, b.getCurrentEU());
            b.updateBattery(new GameTime(TimeSpan.Zero, TimeSpan.FromSeconds(.5)));
            Assert.Equal(600, b.getCurrentEU());
            b.addChargeInstant();
            Assert.Equal(1000, b.getCurrentEU());
            b.addEnergy(1000);
            Assert.False(b.addCharge());
        }
    }
}
