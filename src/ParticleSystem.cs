using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Fittest
{
    /// <summary>
    /// Base class for effects that use the particle system to draw
    /// screen-facing billboard particles.
    /// </summary>
    public abstract class ParticleSystem : DrawableGameComponent
    {
        /// <summary>
        /// Number of pooled particles ready for reuse.
        /// </summary>
        public int FreeParticleCount { get { return freeParticles.Count; } }

        public const int AlphaBlendDrawOrder = 100;
        public const int AdditiveDrawOrder = 200;

        private Game1 game;
        private Texture2D texture;
        private Vector2 origin;
        private int howManyEffects;
        private Particle[] particles;
        private Queue<Particle> freeParticles;


        // Set the values of the following constants in the InitializeConstants() function
        // of ParticleSystem subclasses
        protected int minNumParticles;
        protected int maxNumParticles;
        protected string textureFilename;

        protected float minInitialSpeed;
        protected float maxInitialSpeed;

        protected float minAcceleration;
        protected float maxAcceleration;

        protected float minRotationSpeed;
        protected float maxRotationSpeed;

        protected float minLifetime;
        protected float maxLifetime;

        protected float minScale;
        protected float maxScale;

        protected BlendState spriteBlendMode;


        protected abstract void InitializeConstants();

        /// <summary>
        /// howManyEffects is the number of effects that can be on screen at once; it sizes the
        /// pool.
        /// </summary>
        protected ParticleSystem(Game1 game, int howManyEffects)
            : base(game)
        {
            this.game = game;
            this.howManyEffects = howManyEffects;
        }

        public override void Initialize()
        {
            InitializeConstants();

            // calculate exactly how many particles we'll need
            int totalParticles = howManyEffects * maxNumParticles;

            // create and intialize the arrays
            particles = new Particle[totalParticles];

            // Every particle is created once up front, and effects only recycle them, so nothing
            // is allocated during play.
            freeParticles = new Queue<Particle>(totalParticles);

            // prepare the particles
            for (int i = 0; i < particles.Length; i++)
            {
                particles[i] = new Particle();
                freeParticles.Enqueue(particles[i]);
            }

            base.Initialize();
        }

        protected override void LoadContent()
        {
            texture = game.Content.Load<Texture2D>(textureFilename);

            // calculate our sprite's origin after loading the texture
            origin.X = texture.Width / 2;
            origin.Y = texture.Height / 2;

            base.LoadContent();
        }

        /// <summary>
        /// Add a few particles of this type to the system.
        /// 
        /// Before we can draw the particles, we need to get them initialized with
        /// all of their starting property values. There can be many different types
        /// of effects, each requiring dozens of particles, so we need to be able to
        /// initialize particles in several ways. The AddParticles() and
        /// InitializeParticle() functions handle this work.
        /// 
        /// AddParticles() controls the general process of getting particles
        /// initialized. It takes a Vector2 which says where in the world the basic
        /// effect should be created; most effects are composed of several particles,
        /// so the parameter gives just a starting point. The function doesn't do the actual
        /// initialization of each particle, but hands each free particle off to
        /// InitializeParticle(), for that function to do the real work of preparing
        /// each and every particle.
        /// </summary>
        /// <param name="where">The origin of the effect to be added.</param>
        public void AddParticles(Vector2 where)
        {
            // the number of particles we want for this effect is a random number
            // somewhere between the two constants specified by the subclasses.
            int numParticles = (int)
                Game1.RandomBetween(minNumParticles, maxNumParticles);

            // create that many particles, if you can.
            for (int i = 0; i < numParticles && freeParticles.Count > 0; i++)
            {
                // grab a particle from the freeParticles queue, and Initialize it.
                Particle p = freeParticles.Dequeue();
                // Once the queue is empty, the effect gets fewer particles than asked for instead
                // of growing the pool.
                InitializeParticle(p, where);
            }
        }

        /// <summary>
        /// This function calculates a random direction vector by selecting a
        /// random angle and then finding the unit vector pointing that way.
        /// InitializeParticle() uses this function to determine how to go about
        /// calculating a velocity for the particle.
        /// </summary>
        /// <returns>A random normalized vector (a vector that points at a
        ///          random direction and has a length of 1).</returns>
        protected virtual Vector2 PickRandomDirection()
        {
            float angle = Game1.RandomBetween(0, MathHelper.TwoPi);
            return new Vector2((float)Math.Cos(angle), (float)Math.Sin(angle));
        }


        /// <summary>
        /// InitializeParticle randomizes some properties for a particle, then
        /// calls initialize on it. This is normally called by AddParticles()
        /// to get a new particle to create an effect, and that effect is positioned
        /// based on the value passed in to where.
        /// </summary>
        /// <param name="p">The particle you would like to initialize.</param>
        /// <param name="where">Where the particle should be placed</param>
        protected virtual void InitializeParticle(Particle p, Vector2 where)
        {
            // first, call PickRandomDirection to figure out which way the particle
            // will be moving. Velocity and acceleration's values will come from this.
            Vector2 direction = PickRandomDirection();

            // pick some random values for our particle
            float velocity =
                Game1.RandomBetween(minInitialSpeed, maxInitialSpeed);
            float acceleration =
                Game1.RandomBetween(minAcceleration, maxAcceleration);
            float lifetime = Game1.RandomBetween(minLifetime, maxLifetime);
            float scale = Game1.RandomBetween(minScale, maxScale);
            float rotationSpeed =
                Game1.RandomBetween(minRotationSpeed, maxRotationSpeed);

            // create a particle using this initializtion data.
            p.Initialize(where, velocity * direction, acceleration * direction,
                         lifetime, scale, rotationSpeed);
        }

        public override void Update(GameTime gameTime)
        {
            float elapsedTime =
                (float)gameTime.ElapsedGameTime.TotalSeconds;

            // go through all of the particles...
            foreach (Particle p in particles)
            {
                // A particle goes back into the queue only on the update where it turns inactive,
                // so it is queued once.
                if (p.Active)
                {
                    // ... and if they're active, update them.
                    p.Update(elapsedTime);

                    // if that update inactivated the particle, free it up!
                    if (!p.Active)
                    {
                        freeParticles.Enqueue(p);
                    }
                }
            }

            base.Update(gameTime);
        }

        public override void Draw(GameTime gameTime)
        {
            // tell sprite batch to begin, using the spriteBlendMode specified in
            // initializeConstants
            Game1.mSpriteBatch.Begin(SpriteSortMode.Deferred, spriteBlendMode);

            foreach (Particle p in particles)
            {
                // skip inactive particles
                if (!p.Active)
                    continue;

                // normalized lifetime is a value from 0 to 1 and represents how far
                // a particle is through its life. 0 means it just started, .5 is half
                // way through, and 1.0 means it's just about to be finished.
                // this value will be used to calculate alpha and scale, to avoid 
                // having particles suddenly appear or disappear.
                float normalizedLifetime = p.TimeSinceStart / p.Lifetime;

                // we want particles to fade in and fade out, so we'll calculate alpha
                // to be (normalizedLifetime) * (1-normalizedLifetime). This way, when
                // normalizedLifetime is 0 or 1, alpha is 0. The maximum value is at
                // normalizedLifetime = .5, and is
                // (normalizedLifetime) * (1-normalizedLifetime)
                // (.5)                 * (1-.5)
                // .25
                // since we want the maximum alpha to be 1, not .25, we'll scale the 
                // entire equation by 4.
                float alpha = 4 * normalizedLifetime * (1 - normalizedLifetime);
                // Alpha is 0 at birth and death and 1 halfway, e.g. at 0.25 of its life alpha is 4
                // * 0.25 * 0.75 = 0.75.
                Color color = new Color(new Vector4(1, 1, 1, alpha));

                // make particles grow as they age. they'll start at 75% of their size,
                // and increase to 100% once they're finished.
                float scale = p.Scale * (.75f + .25f * normalizedLifetime);


                // Particle positions are in world space; the camera offset moves them into screen
                // space.
                Game1.mSpriteBatch.Draw(texture, p.Position + Game1.cameraPosition, null, color,
                                  p.Rotation, origin, scale, SpriteEffects.None, 0.0f);
            }

            Game1.mSpriteBatch.End();

            base.Draw(gameTime);
        }
    }
}
