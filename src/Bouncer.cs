/*
 * An enemy that homes on the player. Each update it turns its unit-length speed a small step
 * toward the target, moves along it and faces its heading.
 */
using System;
using Microsoft.Xna.Framework;

namespace Fittest
{
    class Bouncer : Enemy
    {
        public Bouncer(Vector2 position, ref Animation anim)
            : base(position, ref anim)
        {
            speed.X = Game1.nextRandom() * 50 - 25;
            speed.Y = Game1.nextRandom() * 50 - 25;
            speed.Normalize();

            life = 1;
            pointValue = 25;
        }

        public override int getName()
        {
            return ENEMIES.BOUNCER;
        }

        public override void update(Player player, int time)
        {
            // With no player, it steers toward the origin instead.
            Vector2 dir = (player != null ? player.getPosition() : Vector2.Zero) - position;
            // Rotating by minus the current heading puts the target in the enemy's own frame, so
            // the angle below is measured from the direction of travel.
            dir = Vector2.Transform(dir, Matrix.CreateRotationZ(-(float)Math.Atan2(speed.Y, speed.X)));
            float angle = (float)Math.Atan2(dir.Y, dir.X);
            if (angle < 0)
                angle += MathHelper.TwoPi;
            if (angle > MathHelper.TwoPi)
                angle -= MathHelper.TwoPi;

            // After wrapping into [0, 2π), an angle above π turns by −0.02×levelMod radians and
            // one below π turns by +0.02×levelMod; exactly π (directly behind) gives no turn.
            if (angle > Math.PI)
            {
                speed = Vector2.Transform(speed, Matrix.CreateRotationZ(-0.02f * levelMod));
            }
            else if (angle < Math.PI)
            {
                speed = Vector2.Transform(speed, Matrix.CreateRotationZ(0.02f * levelMod));
            }
            // Rotation keeps the unit length, so each step is 2.3 units.
            position += speed * 2.3f;
            rotation = (float)Math.Atan2(speed.Y, speed.X);
        }
    }
}
