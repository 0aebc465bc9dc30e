using System;
using Microsoft.Xna.Framework;

namespace GenericActionGameDisplay
{
    /// <summary>
    /// A shield battery in the hero's inventory. The shield holds up to totalEU energy units (EU);
    /// shots and the power rings spend them and damage drains them before any reaches HP. A charge
    /// refills chargeRatio of the shield over chargeSeconds, or at once through addChargeInstant;
    /// after a death the shield comes back at deathRatio.
    /// </summary>
    public class BatteryData
    {
        public int inventoryPosition = 0;
        public string batteryName = "";
        public int totalEU = 0;
        public int currentEU = 0;
        public int chargesRemaining = 0;
        public decimal chargeRatio = 0;
        public decimal deathRatio = 0;
        public int chargeSeconds = 1;
        public int pendingChargeEU = 0;

        public void addBattery(int position, string name, int totalEnergy, int charges, decimal chargeAmount,
            decimal deathAmount, int secondsPerCharge)
        {
            inventoryPosition = position;
            batteryName = name;
            totalEU = totalEnergy;
            currentEU = totalEnergy;
            chargesRemaining = charges;
            chargeRatio = chargeAmount;
            deathRatio = deathAmount;
            chargeSeconds = secondsPerCharge;
            pendingChargeEU = 0;
        }

        public string getBatteryName() { return batteryName; }
        public int getInventoryPosition() { return inventoryPosition; }
        public int getTotalEU() { return totalEU; }
        public int getCurrentEU() { return currentEU; }
        public int getChargesRemaining() { return chargesRemaining; }

        public bool hasJuice(int amount)
        {
            return currentEU >= amount;
        }

        /// <summary>
        /// Spends energy, never below zero.
        /// </summary>
        public void addEnergy(int amount)
        {
            currentEU = Math.Max(0, currentEU - amount);
        }

        /// <summary>
        /// The shield takes the damage first; what it cannot hold is returned for HP.
        /// </summary>
        public int addDamage(int damage)
        {
            int absorbed = Math.Min(currentEU, damage);
            currentEU -= absorbed;
            return damage - absorbed;
        }

        /// <summary>
        /// Starts a charge; false when none is left or the shield is already full or charging.
        /// </summary>
        public bool addCharge()
        {
            if (chargesRemaining <= 0 || pendingChargeEU > 0 || currentEU >= totalEU) return false;
            chargesRemaining--;
            pendingChargeEU = chargeEU();
            return true;
        }

        public void addChargeInstant()
        {
            if (chargesRemaining <= 0) return;
            chargesRemaining--;
            currentEU = Math.Min(totalEU, currentEU + chargeEU());
        }

        public void updateBattery(GameTime gameTime)
        {
            if (pendingChargeEU <= 0) return;
            int added = Math.Min(pendingChargeEU, (int)Math.Ceiling(chargeEU() * gameTime.ElapsedGameTime.TotalSeconds / Math.Max(1, chargeSeconds)));
            pendingChargeEU -= added;
            currentEU = Math.Min(totalEU, currentEU + added);
            if (currentEU >= totalEU) pendingChargeEU = 0;
        }

        public void resetShieldChargePostDeath()
        {
            pendingChargeEU = 0;
            currentEU = (int)(totalEU * deathRatio);
        }

        private int chargeEU()
        {
            return (int)(totalEU * chargeRatio);
        }
    }
}
