/*
 * An enemy that drifts in a random fixed direction, bounces off the playfield edges and loops
 * through its animation frames.
 */
using Microsoft.Xna.Framework;

namespace Fittest
{
    class Absorber : Enemy
    {
        public Absorber(Vector2 position, ref Animation anim)
            : base(position, ref anim)
        {
            // The random value times 50 minus 25 centres each component around zero, and Normalize
            // keeps only the direction, so every update moves exactly 2.5 units.
            speed.X = Game1.nextRandom() * 50 - 25;
            speed.Y = Game1.nextRandom() * 50 - 25;
            speed.Normalize();

            life = 1;
            pointValue = 25;
        }

        public override int getName()
        {
            return ENEMIES.ABSORBER;
        }

        public override void update(int time)
        {
            // The test uses the next position, so a component reverses before the step that would
            // cross 0 or the playfield size.
            if (position.X + speed.X > SCREEN.PLAYFIELDX || position.X + speed.X < 0)
                speed.X *= -1;
            if (position.Y + speed.Y > SCREEN.PLAYFIELDY || position.Y + speed.Y < 0)
                speed.Y *= -1;

            position += speed * 2.5f;
            // Evolve the frame
            timer += time;
            // The timer builds up elapsed time; once it passes the animation's delay, the frame
            // advances, wraps to 0 after the last one and the timer restarts.
            if (timer > animation.speed)
            {
                animFrame++;
                if (animFrame >= animation.count)
                    animFrame = 0;
                timer = 0;
            }
        }
    }
}
