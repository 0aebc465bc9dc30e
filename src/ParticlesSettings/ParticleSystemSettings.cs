using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace ParticlesSettings
{
    /// <summary>
    /// How a particle's acceleration is chosen when it is emitted.
    /// </summary>
    public enum AccelerationMode
    {
        None,
        Scalar,
        EndVelocity,
        Vector
    }

    /// <summary>
    /// The settings of one particle system, read from Content/Particles through the content pipeline.
    /// Angles are in degrees, times in seconds, speeds in pixels per second.
    /// </summary>
    public class ParticleSystemSettings
    {
        public string TextureFilename = "";

        public int MinNumParticles;
        public int MaxNumParticles;

        public float MinDirectionAngle = 0;
        public float MaxDirectionAngle = 360;

        public float MinInitialSpeed;
        public float MaxInitialSpeed;

        public float EmitterVelocitySensitivity = 1;

        public AccelerationMode AccelerationMode = AccelerationMode.None;

        public float EndVelocity = 1;
        public float MinAccelerationScale;
        public float MaxAccelerationScale;
        public Vector2 MinAccelerationVector = Vector2.Zero;
        public Vector2 MaxAccelerationVector = Vector2.Zero;

        public Vector2 Gravity = Vector2.Zero;

        public float MinLifetime = 1;
        public float MaxLifetime = 1;

        public float MinSize = 1;
        public float MaxSize = 1;

        public float MinRotationSpeed;
        public float MaxRotationSpeed;

        public Blend SourceBlend = Blend.One;
        public Blend DestinationBlend = Blend.InverseSourceAlpha;
    }
}
