/*
 * Two-state enemy. While turning, it rotates its unit heading 0.05 rad per update toward the
 * player, or the origin when null. Once the target is within 0.1 rad of straight ahead, it
 * multiplies speed by 20 and dashes. While dashing, it moves and loses 5 percent of its speed per
 * update until the summed absolute components fall under 10, then normalises and turns again.
 */
using System;
using Microsoft.Xna.Framework;

namespace Fittest
{
    class Squiddy : Enemy
    {
        int state;

        public Squiddy(Vector2 position,ref Animation anim) : base(position,ref anim)
        {
            life = 3;  //hits to kill
            pointValue = 50;
            // The starting heading points along (640, 360), normalised to unit length.
            speed = new Vector2(640.0f, 360.0f);
            speed.Normalize();
            rotation = (float)Math.Atan2(speed.Y, speed.X);
        }

        public override int getName()
        {
            return (int)ENEMIES.SQUIDDY;
        }

        public override void update(Player player, int time) //miliseconds
        {
            timer += time;
            if (timer > animation.speed)
            {

                animFrame++;
                if (animFrame >= Game1.aSquid[Game1.nextSkin].count)
                {
                    animFrame = 0;
                }
                timer = 0;
            }
            switch (state)
            {
                case SQUIDDY.STATE_TURNING: //wander the board in circles
                    Vector2 moveTo = (player == null ? Vector2.Zero : player.getPosition()) - position;
                    // The target is rotated into the heading frame, so above pi means turn
                    // negative and below pi means turn positive.
                    moveTo = Vector2.Transform(moveTo, Matrix.CreateRotationZ(-(float)Math.Atan2(speed.Y, speed.X)));
                    float angle = (float)Math.Atan2(moveTo.Y, moveTo.X);
                    if (angle < 0)
                        angle += (float)(2 * Math.PI);
                    if (angle > (2 * Math.PI))
                        angle -= (float)(2 * Math.PI);
                    if (angle > Math.PI)
                        speed = Vector2.Transform(speed, Matrix.CreateRotationZ(-0.05f));
                    else if (angle < Math.PI)
                        speed = Vector2.Transform(speed, Matrix.CreateRotationZ(0.05f));
                    if (angle < 0.1 || angle > (2 * Math.PI) - 0.1)
                    {
                        state = SQUIDDY.STATE_MOVING;
                        // A 20-unit dash falls below the summed-component limit of 10 after 14
                        // updates when axis-aligned, and after 21 when diagonal, where the sum
                        // starts near 28.3.
                        speed *= 20;
                    }
                    // Rotation is only refreshed while turning, so the sprite keeps its dash
                    // facing while moving.
                    rotation = (float)Math.Atan2(speed.Y, speed.X);
                    break;
                case SQUIDDY.STATE_MOVING:
                    position += speed;
                    speed *= .95f;
                    if (Math.Abs(speed.X) + Math.Abs(speed.Y) < 10)
                    {
                        state = SQUIDDY.STATE_TURNING;
                        speed.Normalize();
                    }
                    break;
            }
        }
    }
}
