/*
 * Sets up the shared particle system for smoke bursts of 5 to 10 particles, living 0.5 to 1 second
 * each. They are drawn with non-premultiplied alpha in the alpha-blend draw pass.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Fittest
{
    public class ExplosionSmokeParticleSystem : ParticleSystem
    {
        public ExplosionSmokeParticleSystem(Game1 game, int howManyEffects)
            : base(game, howManyEffects)
        { }

        protected override void InitializeConstants()
        {
            textureFilename = "Content/smoke";

            minInitialSpeed = 20;
            maxInitialSpeed = 200;

            // Both acceleration bounds are negative, so each particle decelerates along its launch
            // direction.
            minAcceleration = -10;
            maxAcceleration = -50;

            minLifetime = 0.5f;
            maxLifetime = 1.0f;

            minScale = 1.0f;
            maxScale = 2.0f;

            minNumParticles = 5;
            maxNumParticles = 10;

            minRotationSpeed = -MathHelper.PiOver4;
            maxRotationSpeed = MathHelper.PiOver4;

            spriteBlendMode = BlendState.NonPremultiplied;

            DrawOrder = AlphaBlendDrawOrder;
        }
    }
}
