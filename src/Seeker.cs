/*
 * Homing enemy that, each update, turns its velocity by a fixed step toward the player, or toward
 * the origin when the player is null, and moves 2.3 times that velocity. Every 3 s alive, speed
 * and turn rate grow by 10 percent. reset scales life and speed with Game1.round, and update also
 * cycles animation frames.
 */
using System;
using Microsoft.Xna.Framework;

namespace Fittest
{
    class Seeker : Enemy
    {
        int timeAlive;
        float turnSpeedMod = 1;

        public Seeker(Vector2 position, ref Animation anim) : base(position,ref anim)
        {
            life = 1;  //hits to kill
            pointValue = 50;
            speed = new Vector2((float)Game1.nextRandom(), (float)Game1.nextRandom());
            speed.Normalize();
            rotation = (float)Math.Atan2(speed.Y, speed.X);
        }

        public override void reset(int value)
        {
            life = 1 + Game1.round/300;
            // Integer division makes the factor 1 for rounds 0 to 299 and 2 for rounds 300 to 599,
            // applied to both life and speed.
            speed = Vector2.UnitX * (1 + Game1.round / 300);
            turnSpeedMod = 1;
            base.reset(value);
        }

        public override int getName()
        {
            return (int)ENEMIES.SEEKER;
        }

        public override void update(Player player, int time) //miliseconds
        {
            timeAlive += time;
            if (timeAlive > 3000)
            {
                timeAlive = 0;
                speed *= 1.1f;
                turnSpeedMod *= 1.1f;
            }
            Vector2 moveTo = (player == null ? Vector2.Zero : player.getPosition()) - position;
            // The target vector is rotated into the seeker's heading frame, so the angle is
            // measured from straight ahead.
            moveTo = Vector2.Transform(moveTo, Matrix.CreateRotationZ(-(float)Math.Atan2(speed.Y, speed.X)));
            float angle = (float)Math.Atan2(moveTo.Y, moveTo.X);
            if (angle < 0)
                angle += (float)(2 * Math.PI);
            if (angle > (2 * Math.PI))
                angle -= (float)(2 * Math.PI);
            // Once mapped to 0..2pi, angles above pi lie on the negative-y side and turn the
            // heading by a negative step; smaller angles turn it by a positive step.
            if (angle > Math.PI)
                speed = Vector2.Transform(speed, Matrix.CreateRotationZ(-0.02f * turnSpeedMod * levelMod));
            else if (angle < Math.PI)
                speed = Vector2.Transform(speed, Matrix.CreateRotationZ(0.02f * turnSpeedMod * levelMod));
            position += speed * 2.3f;

            rotation = (float)Math.Atan2(speed.Y, speed.X);
            timer += time;
            // After animation.speed milliseconds the frame advances, wraps to 0 at
            // animation.count, and the timer restarts.
            if (timer > animation.speed)
            {
                animFrame++;
                if (animFrame >= animation.count)
                {
                    animFrame = 0;
                }
                timer = 0;
            }
        }
    }
}
