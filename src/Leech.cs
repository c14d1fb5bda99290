/*
 * An enemy that homes on the player. It turns 0.02×levelMod radians per update toward the target,
 * moves, faces its heading and loops its animation.
 */
using System;
using Microsoft.Xna.Framework;

namespace Fittest
{
    class Leech : Enemy
    {
        public Leech(Vector2 position, ref Animation anim)
            : base(position, ref anim)
        {
            life = 1;
            pointValue = 25;
            speed.X = (float)Game1.nextRandom();
            speed.Y = (float)Game1.nextRandom();
            speed.Normalize();
            // After normalizing, the speed has length 2, so each update moves 2 × 2.3 × levelMod =
            // 4.6×levelMod units.
            speed *= 2;
            rotation = (float)Math.Atan2(speed.Y, speed.X);
        }

        public override int getName()
        {
            return ENEMIES.LEECH;
        }

        public override void update(Player player, int time)
        {
            // With no player, the leech steers toward the origin.
            Vector2 dir = (player != null ? player.getPosition() : Vector2.Zero) - position;
            // Rotating by minus the heading measures the target's angle from the direction of
            // travel.
            dir = Vector2.Transform(dir, Matrix.CreateRotationZ(-(float)Math.Atan2(speed.Y, speed.X)));
            float angle = (float)Math.Atan2(dir.Y, dir.X);
            if (angle < 0)
                angle += MathHelper.TwoPi;
            if (angle > MathHelper.TwoPi)
                angle -= MathHelper.TwoPi;

            // After wrapping into [0, 2π), an angle above π turns one way and one below π turns
            // the other; a target exactly behind gets no turn.
            if (angle > Math.PI)
            {
                speed = Vector2.Transform(speed, Matrix.CreateRotationZ(-0.02f * levelMod));
            }
            else if (angle < Math.PI)
            {
                speed = Vector2.Transform(speed, Matrix.CreateRotationZ(0.02f * levelMod));
            }
            position += speed * 2.3f * levelMod; // Actual movement
            rotation = (float)Math.Atan2(speed.Y, speed.X);
            // Evolve the frame
            timer += time;
            // The frame advances once the accumulated time exceeds the animation delay, wrapping
            // after the last frame.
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
