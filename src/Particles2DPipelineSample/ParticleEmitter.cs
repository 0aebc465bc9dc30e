using System;
using Microsoft.Xna.Framework;

using StoryData;

namespace Particles2DPipelineSample
{
    /// <summary>
    /// A type of particle emitter which "follows" the given object while
    /// creating particles, so as to give the effect of a particle stream
    /// lingering behind the object.
    /// </summary>
    public class ParticleEmitter
    {
        private ParticleSystem particleSystem;
        private float timeBetweenParticles;
        private Vector2 position;
        private float timeLeftOver;

        /// <summary>
        /// Gets the emitter's position. Useful for emitters which are
        /// attached to moving objects.
        /// </summary>
        /// <value>The position.</value>
        public Vector2 Position
        {
            get { return position; }
        }

        /// <summary>
        /// Constructs a new particle emitter for the given particle
        /// system. The number of particles per second determines the
        /// maximum number of particles this emitter will produce.
        /// </summary>
        /// <param name="particleSystem">The particle system.</param>
        /// <param name="particlesPerSecond">The particles per second.</param>
        /// <param name="initialPosition">The initial position.</param>
        public ParticleEmitter(ParticleSystem particleSystem,
            float particlesPerSecond, Vector2 initialPosition)
        {
            this.particleSystem = particleSystem;
            // For example 50 particles per second gives one particle every 0.02 s.
            this.timeBetweenParticles = 1.0f / particlesPerSecond;
            this.position = initialPosition;
        }


        /// <summary>
        /// Update the emitter so that it will create the appropriate new
        /// particles, and move its position to be the given parameter value.
        /// 
        /// </summary>
        /// <param name="gameTime">Game time.</param>
        /// <param name="newPosition">New position.</param>
        public void Update(GameTime gameTime, Vector2 newPosition, float depth)
        {
            // Zero elapsed time only moves the emitter, avoiding a division by zero for velocity.
            if (gameTime == null)
                throw new ArgumentNullException("gameTime");

            float elapsedTime = (float)gameTime.ElapsedGameTime.TotalSeconds;

            if (elapsedTime > 0)
            {
                // Work out the particle velocity based on the distance the
                // emitter moved while creating particles this frame.
                Vector2 velocity = (newPosition - position) / elapsedTime;

                // Carries unspent time over frames so emission stays steady when frame time is not
                // a multiple of the interval.
                float unitsToSpawn = timeLeftOver + elapsedTime;
                // Starts negative so the first particle lands where the previous frame's interval
                // ended.
                float currentTime = -timeLeftOver;

                // Create the appropriate number of particles.
                while (unitsToSpawn > timeBetweenParticles)
                {
                    currentTime += timeBetweenParticles;
                    unitsToSpawn -= timeBetweenParticles;

                    // Fraction of this frame's movement, placing particles evenly between old and
                    // new positions.
                    float timeAlongPath = currentTime / elapsedTime;

                    Vector2 particlePosition =
                        Vector2.Lerp(position, newPosition, timeAlongPath);

                    particleSystem.AddParticles(particlePosition, velocity, depth);
                }

                // Always below timeBetweenParticles, so at most a partial interval is carried.
                timeLeftOver = unitsToSpawn;
            }

            position = newPosition;
        }
    }
}
