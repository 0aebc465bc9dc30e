/*
 * Random-number helpers built on one shared Random instance. They give integer rolls from 1 to an
 * upper bound, a float in [0, 1), averaged or maximum rolls, and a jittered point around a center.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace GenericActionGameDisplay
{
    class Utilities
    {
        private Random myRandom = new Random();
        
        public Int32 getRandomRange(Int32 Upper)
        {
            // Next(Upper) yields 0 to Upper-1, so the result runs from 1 to Upper. An Upper of 0
            // yields 1.
            return myRandom.Next(Upper) + 1;
        }

        public float getRandomFloat()
        {
            return (float)myRandom.NextDouble();
        }

        /// <summary>
        /// Integer average of several rolls, truncated toward zero. tries must be above 0, or the
        /// division throws.
        /// </summary>
        public Int32 getRandomRangeAverage(Int32 Upper, int tries)
        {
            int total = 0;

            for (int x = 0; x< tries;x++)
            {
                total += getRandomRange(Upper);
            }

            total = total / tries;

            return total;
        }

        public Vector2 getRandomVector(Vector2 center, int xRange, int yRange, int tightPercent)
        {
            Vector2 returnValue = center;

            // A roll above tightPercent spreads the offset both ways, from 1-xRange to xRange (for
            // example, -9 to 10 when xRange is 10). Otherwise the offset is 1 to xRange, positive
            // only. A tightPercent of 30 gives the wide spread 70% of the time.
            if (getRandomRange(100) > tightPercent)
            {
                returnValue.X = returnValue.X + (getRandomRange(xRange * 2) - xRange);
                returnValue.Y = returnValue.Y + (getRandomRange(yRange * 2) - yRange);
            }
            else
            {
                returnValue.X = returnValue.X + getRandomRange(xRange);
                returnValue.Y = returnValue.Y + getRandomRange(yRange);
            }

            return returnValue;

        }
        
        /// <summary>
        /// Best of several rolls. A tries value of 0 returns 0.
        /// </summary>
        public Int32 getRandomRangeMax(Int32 Upper, Int32 tries)
        {
            int returnValue = 0;
            int currentValue = 0;

            for(int x = 0; x < tries;x++)
            {
                currentValue = getRandomRange(Upper);
                if (currentValue > returnValue)
                    returnValue = currentValue;
            }

            return returnValue;
        }



    }
}
