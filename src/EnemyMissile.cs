/*
 * A homing missile. It launches in a random direction at speed 10 and coasts for its first 10
 * updates, then pulls toward its target each update. Friction damps it every update, and it faces
 * its heading.
 */
using System;
using Microsoft.Xna.Framework;

namespace Fittest
{
    internal class EnemyMissile : EnemyBullet
    {
        private int state;
        private Player lockTarget;
        private int initialBoostTimer;

        public EnemyMissile(Vector2 pos, Player target, ref Animation anim)
            : base(pos, ref anim)
        {
            speed = new Vector2(Game1.nextRandom()*100 -50, Game1.nextRandom() *100 -50);
            speed.Normalize();
            speed *= 10;
            position = pos;
            rotation = (float)Math.Atan2(speed.Y, speed.X);
            lockTarget = target;
            state = 1;
        }

        public override int getName()
        {
            return ENEMIES.MISSILE;
        }

        public override void update(int time)
        {
            Vector2 dir;
            // initialBoostTimer starts at 0, so the first 10 updates skip steering and only apply
            // friction.
            if (initialBoostTimer < 10)
            {
                initialBoostTimer++;
            }
            else if (lockTarget != null)
            {
                dir = lockTarget.getPosition() - position;
                dir.Normalize();
                // A unit vector toward the target is added each update, so the missile curves
                // toward the target rather than snapping to it.
                speed += dir * MISSILES.SPEED;
            }
            else speed *= 1.2f;
            speed *= MISSILES.FRICTION;
            // The step is not scaled by time, so movement is per update.
            position += speed;
            rotation = (float)Math.Atan2(speed.Y, speed.X);
        }
    }
}
