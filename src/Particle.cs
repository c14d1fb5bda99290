/*
 * A single particle advanced with explicit per-step integration. Initialize resets its motion,
 * lifetime, scale and age and gives it a random starting rotation, so one instance can be reused
 * for many bursts. Update(dt) advances velocity, then position, rotation and age. Active turns
 * false once the age reaches Lifetime.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Fittest
{
    public class Particle
    {
        public Vector2 Position;
        public Vector2 Velocity;
        public Vector2 Acceleration;

        float lifetime;
        public float Lifetime
        {
            get { return lifetime; }
            set { lifetime = value; }
        }

        float timeSinceStart;
        public float TimeSinceStart
        {
            get { return timeSinceStart; }
            set { timeSinceStart = value; }
        }

        float scale;
        public float Scale
        {
            get { return scale; }
            set { scale = value; }
        }

        float rotation;
        public float Rotation
        {
            get { return rotation; }
            set { rotation = value; }
        }

        float rotationSpeed;
        public float RotationSpeed
        {
            get { return rotationSpeed; }
            set { rotationSpeed = value; }
        }

        /// <summary>
        /// A lifetime of 0 makes the particle inactive immediately after Initialize.
        /// </summary>
        public bool Active
        {
            get { return TimeSinceStart < Lifetime; }
        }

        public void Initialize(
            Vector2 position,
            Vector2 velocity,
            Vector2 acceleration,
            float lifetime,
            float scale,
            float rotationSpeed)
        {
            Position = position;
            Velocity = velocity;
            Acceleration = acceleration;
            Lifetime = lifetime;
            Scale = scale;
            RotationSpeed = rotationSpeed;

            // reset the time since we started drawing it
            TimeSinceStart = 0.0f;

            // randomize the rotation
            Rotation = Game1.RandomBetween(0f, (float)System.Math.PI * 2);
        }

        /// <summary>
        /// Update the particle simulation
        /// </summary>
        /// <param name="dt">Elapsed time in seconds (milliseconds divided by 1000)</param>
        public void Update(float dt)
        {
            // linear velocity integration
            Velocity += Acceleration * dt;
            // The position uses the velocity already updated in this step. Example: v = 100, a =
            // -200, dt = 0.1 gives v = 80 and a move of 8.
            Position += Velocity * dt;

            // rotation integration
            Rotation += RotationSpeed * dt;

            // lifetime integration
            TimeSinceStart += dt;
        }
    }
}
