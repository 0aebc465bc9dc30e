/*
 * Holds one particle's motion, spin, depth and age. Initialize resets it for reuse with a random
 * starting angle, and Update advances it by one time step. Active stays true until the accumulated
 * time reaches Lifetime.
 */
using Microsoft.Xna.Framework;

namespace Particles2DPipelineSample
{
    /// <summary>
    /// One particle of a ParticleSystem: it moves with its velocity and acceleration, spins, and
    /// turns inactive once its lifetime has passed.
    /// </summary>
    public class Particle
    {
        public Vector2 Position;
        public Vector2 Velocity;
        public Vector2 Acceleration;
        public float Lifetime;
        public float TimeSinceStart;
        public float Scale;
        public float Rotation;
        public float RotationSpeed;
        public float depth;

        public bool Active
        {
            // A zero or negative lifetime leaves the particle inactive from the start.
            get { return TimeSinceStart < Lifetime; }
        }

        public void Initialize(Vector2 position, Vector2 velocity, Vector2 acceleration,
            float lifetime, float scale, float rotationSpeed, float depthDisplay)
        {
            Position = position;
            Velocity = velocity;
            Acceleration = acceleration;
            Lifetime = lifetime;
            Scale = scale;
            RotationSpeed = rotationSpeed;
            depth = depthDisplay;
            TimeSinceStart = 0.0f;
            Rotation = ParticleHelpers.RandomBetween(0, MathHelper.TwoPi);
        }

        public void Update(float dt)
        {
            // Velocity is updated before position, so each move already uses the new velocity. For
            // example, a velocity of 10 and an acceleration of 2 with dt 1 moves the particle 12.
            Velocity += Acceleration * dt;
            Position += Velocity * dt;
            Rotation += RotationSpeed * dt;
            TimeSinceStart += dt;
        }
    }
}
