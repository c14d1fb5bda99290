/*
 * Sets up an additive-blended explosion burst of 10 to 12 particles that live 0.25 to 0.5 seconds.
 * The per-particle setup replaces the zero acceleration with a braking force, so each particle
 * comes to rest exactly when its life ends.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Fittest
{
    public class ExplosionParticleSystem : ParticleSystem
    {
        public ExplosionParticleSystem(Game1 game, int howManyEffects)
            : base(game, howManyEffects)
        {
        }

        protected override void InitializeConstants()
        {
            textureFilename = "Content/explosion";

            minInitialSpeed = 40;
            maxInitialSpeed = 500;

            // Both bounds are zero, but InitializeParticle overwrites each particle's acceleration
            // afterward.
            minAcceleration = 0.0f;
            maxAcceleration = 0.0f;

            minLifetime = 0.25f;
            maxLifetime = 0.5f;

            minScale = 0.3f;
            maxScale = 1.0f;

            minNumParticles = 10;
            maxNumParticles = 12;

            minRotationSpeed = -MathHelper.PiOver4;
            maxRotationSpeed = MathHelper.PiOver4;

            spriteBlendMode = BlendState.Additive;
            DrawOrder = 200;
        }

        protected override void InitializeParticle(Particle p, Vector2 where)
        {
            base.InitializeParticle(p, where);

            // Particle.Update adds Acceleration times dt to the velocity, so after Lifetime
            // seconds the velocity reaches zero. Example: velocity 400 and lifetime 0.5 give
            // acceleration -800, and after 0.5 s the velocity is 0.
            p.Acceleration = -p.Velocity / p.Lifetime;
        }
    }
}
