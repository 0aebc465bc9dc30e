/*
 * Runs a pooled 2D particle effect as a DrawableGameComponent. LoadContent loads the settings and
 * texture from the Particles content folder, so AddParticles and Draw need it to have run first.
 * AddParticles takes particles from a free queue, growing the pool by ten when the queue is empty,
 * and InitializeParticle gives each one a random direction, speed, lifetime, size, spin and
 * acceleration. Update advances active particles under gravity and returns those that have just
 * expired to the queue. Draw fades each particle in and out over its life, grows it slightly and
 * offsets it by shake.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using ParticlesSettings;

namespace Particles2DPipelineSample
{
    /// <summary>
    /// Simulates a particle system for simple particle effects.
    /// </summary>
    public class ParticleSystem : DrawableGameComponent
    {
        #region Enumerations        
        /// <summary>
        /// Draw-order values for alpha-blended and additive systems; the additive value is higher,
        /// so those systems draw later.
        /// </summary>
        public const int AlphaBlendDrawOrder = 100;
        public const int AdditiveDrawOrder = 200;
        #endregion
        #region Fields


        SpriteBatch spriteBatch;
        Texture2D texture;
        Vector2 origin;

        /// <summary>
        /// particles holds every particle ever created, active or not, while freeParticles holds
        /// the ones available for reuse; the list only ever grows.
        /// </summary>
        List<Particle> particles;
        Queue<Particle> freeParticles;

        ParticleSystemSettings settings;
        string settingsAssetName;

        /// <summary>
        /// Built in LoadContent from the settings' source and destination blend, which apply to
        /// both colour and alpha.
        /// </summary>
        BlendState blendState;
        #endregion
        #region Properties        
        /// <summary>
        /// Gets the number of unused particles on the queue 
        /// </summary>
        public int FreeParticleCount
        {
            get { return freeParticles.Count; }
        }
        #endregion
        #region Constructors        

        /// <summary>
        /// Creates a new particle system with a default number of particles
        /// </summary>
        public ParticleSystem(Game game, string settingsAssetName)
            : this(game, settingsAssetName, 10)
        {
        }


        /// <summary>
        /// Creates a new particle system with the specified number of particles
        /// </summary>
        public ParticleSystem(Game game, string settingsAssetName, int initialParticleCount)
            : base(game)
        {
            // Pre-fills the pool with initialParticleCount particles and puts every one of them in
            // the free queue.
            this.settingsAssetName = settingsAssetName;
            particles = new List<Particle>(initialParticleCount);
            freeParticles = new Queue<Particle>(initialParticleCount);
            for (int i = 0; i < initialParticleCount; i++)
            {
                particles.Add(new Particle());
                freeParticles.Enqueue(particles[i]);
            }
        }
        #endregion

        #region Initialization        
        /// <summary>
        /// Loads all of the system's content
        /// </summary>
        protected override void LoadContent()
        {            
            settings = Game.Content.Load<ParticleSystemSettings>(
                "Particles/" + settingsAssetName);            
            
            texture = Game.Content.Load<Texture2D>(
                "Particles/" + settings.TextureFilename);
            
            // The origin is the texture centre using integer division, so a texture 33 pixels wide
            // gets an origin X of 16; particles rotate and scale about this point.
            origin.X = texture.Width / 2;
            origin.Y = texture.Height / 2;

            spriteBatch = new SpriteBatch(GraphicsDevice);
            blendState = new BlendState()
            {
                AlphaSourceBlend = settings.SourceBlend,
                ColorSourceBlend = settings.SourceBlend,
                AlphaDestinationBlend = settings.DestinationBlend,
                ColorDestinationBlend = settings.DestinationBlend,
            };

            base.LoadContent();
        }
        #endregion

        #region Updating and Drawing        
        /// <summary>
        /// Picks a random direction within the settings' angle range.
        /// </summary>
        private Vector2 PickRandomDirection()
        {

            // Settings angles are in degrees; 90 becomes π/2, giving a direction of about (0, 1),
            // which points down in screen coordinates.
            float angle = ParticleHelpers.RandomBetween(settings.MinDirectionAngle, settings.MaxDirectionAngle);
            angle = MathHelper.ToRadians(angle);

            return new Vector2((float)Math.Cos(angle), (float)Math.Sin(angle));
        }

        /// <summary>
        /// Offset added to every particle position when drawn.
        /// </summary>
        public Vector2 shake = Vector2.Zero;
        /// <summary>
        /// Adds new particles to the system.
        /// </summary>
        public void AddParticles(Vector2 where, Vector2 velocity, Single displayDepth)
        {

            // The number of particles emitted is drawn at random from the settings' min and max.
            int numParticles = ParticleHelpers.Random.Next(settings.MinNumParticles, settings.MaxNumParticles);


            for (int i = 0; i < numParticles; i++)
            {
                // When the queue is empty, the pool grows by ten particles at once and each is
                // added to both collections.
                if (freeParticles.Count == 0)
                    for (int j = 0; j < 10; j++)
                    {
                        Particle p = new Particle();
                        particles.Add(p);
                        freeParticles.Enqueue(p);
                    }

                Particle particle = freeParticles.Dequeue();
                InitializeParticle(particle, where, velocity, displayDepth);
            }
        }

        /// <summary>
        /// Initializes a particle taken from the free queue.
        /// </summary>
        private void InitializeParticle(Particle p, Vector2 where, Vector2 velocity, Single depthDisplay)
        {            
            // The emitter velocity is scaled first, and then a random direction times a random
            // speed is added to it.
            velocity *= settings.EmitterVelocitySensitivity;
            
            Vector2 randomDirection = PickRandomDirection();
            
            float speed = ParticleHelpers.RandomBetween(settings.MinInitialSpeed, settings.MaxInitialSpeed);
            velocity += randomDirection * speed;
            
            float lifetime = ParticleHelpers.RandomBetween(settings.MinLifetime, settings.MaxLifetime);
            float scale = ParticleHelpers.RandomBetween(settings.MinSize, settings.MaxSize);
            float rotationSpeed = ParticleHelpers.RandomBetween(settings.MinRotationSpeed, settings.MaxRotationSpeed);
            rotationSpeed = MathHelper.ToRadians(rotationSpeed);
            Vector2 acceleration = Vector2.Zero;
            
            switch (settings.AccelerationMode)
            {
                // Scalar mode: the acceleration points along the same random direction as the
                // launch.
                case AccelerationMode.Scalar:
                    float accelScale = ParticleHelpers.RandomBetween(settings.MinAccelerationScale,
                        settings.MaxAccelerationScale);
                    acceleration = (randomDirection * accelScale);
                    break;
                case AccelerationMode.EndVelocity:
                    // EndVelocity mode: a constant acceleration that takes velocity to velocity *
                    // EndVelocity over the lifetime. A velocity of 100 with EndVelocity 0.5 and a
                    // lifetime of 2 gives -25 per second², which over 2 seconds brings it to 50.
                    acceleration = velocity * (settings.EndVelocity - 1.0f) / lifetime;
                    break;
                case AccelerationMode.Vector:
                    // Vector mode: each axis is drawn independently between the min and max
                    // vectors.
                    acceleration = new Vector2(
                        ParticleHelpers.RandomBetween(settings.MinAccelerationVector.X,
                                                         settings.MaxAccelerationVector.X),
                        ParticleHelpers.RandomBetween(settings.MinAccelerationVector.Y,
                                                         settings.MaxAccelerationVector.Y));
                    break;
            }
            p.Initialize(where, velocity, acceleration, lifetime, scale, rotationSpeed, depthDisplay);        
        }


        /// <summary>
        /// Updates the particle system.
        /// </summary>
        public override void Update(GameTime gameTime)
        {
            //time passed since last update
            float timeInSeconds = (float)gameTime.ElapsedGameTime.TotalSeconds;

            // Gravity is added to each particle's acceleration on every update, so the
            // acceleration keeps growing over time rather than staying constant.
            foreach (Particle p in particles)
            {
                if (p.Active == false)
                    continue;
                p.Acceleration += settings.Gravity * timeInSeconds;
                // A particle that this update turns inactive is queued once here; inactive
                // particles are skipped at the top of the loop, so none is queued twice.
                p.Update(timeInSeconds);

                //particles that just became inactive go back to the free queue
                if (!p.Active)
                    freeParticles.Enqueue(p);
            }

            base.Update(gameTime);
        }


        /// <summary>
        /// Draws the particle system.
        /// </summary>
        public override void Draw(GameTime gameTime)
        {

            // Uses Deferred sorting, under which SpriteBatch does not sort by the per-particle
            // layer depth.
            spriteBatch.Begin(SpriteSortMode.Deferred, blendState);

            foreach (Particle p in particles)
            {
                if (p.Active == false)
                    continue;                
                
                //normalize the lifetime
                float normalizedLifetime = p.TimeSinceStart / p.Lifetime;

                // alpha is 4t(1 - t): it is 0 at birth and death and 1 at mid-life, and t = 0.25
                // gives 0.75.
                float alpha = 4 * normalizedLifetime * (1 - normalizedLifetime);

                // Color * float scales every channel, so gray fades together with alpha.
                Color color = Color.Gray * alpha;             

                // Size grows from 75% to 100% of p.Scale over the particle's life, and at t = 0.5
                // it is 87.5%.
                float scale = p.Scale * (.75f + .25f * normalizedLifetime);

                // shake offsets every particle as it is drawn without changing its stored
                // position.
                spriteBatch.Draw(texture, p.Position+shake, null, color,
                    p.Rotation, origin, scale, SpriteEffects.None, p.depth);
            }            
            spriteBatch.End();

            base.Draw(gameTime);
        }        
        #endregion
    }
}
