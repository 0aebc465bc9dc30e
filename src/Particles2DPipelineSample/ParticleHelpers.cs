using System;

namespace Particles2DPipelineSample
{
    /// <summary>
    /// This class includes helper methods for the Particles2D sample.
    /// </summary>
    public static class ParticleHelpers
    {
        /// <summary>
        /// Helper to generate a random number between two gievn bounds.
        /// </summary>
        public static readonly Random Random = new Random();
        /// <summary>
        /// Result lies in [min, max) because NextDouble never returns 1.
        /// </summary>
        public static float RandomBetween(float min, float max)
        {
            return min + (float)Random.NextDouble() * (max - min);
        }
    }
}
