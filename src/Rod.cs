/*
 * The Rod enemy bounces inside a fixed 1400 by 1000 area from a random unit direction, moving 2.5
 * × levelMod units per update. It has one life, is worth 25 points and steps its own animation
 * frames.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Fittest
{
    // ----------------------------------------------------//
    // 7 Rod
    // -----------------------------------------------------//
    class Rod : Enemy
    {
        public Rod(Vector2 position, ref Animation anim) : base(position, ref anim)
        {
            speed.X = (float)(Game1.nextRandom() * 50f - 25f);
            speed.Y = (float)(Game1.nextRandom() * 50f - 25f);
            speed.Normalize();
            life = 1;
            pointValue = 25;
        }

        public override int getName()
        {
            return ENEMIES.ROD;
        }

        public override void update(int time)
        {
            // The bounce test looks one unscaled speed step ahead, while the actual move is 2.5 ×
            // levelMod times that step.
            if (position.X + speed.X > 1400 || position.X + speed.X < 0)
                speed.X *= -1;
            if (position.Y + speed.Y > 1000 || position.Y + speed.Y < 0)
                speed.Y *= -1;

            position += speed * 2.5f * levelMod;

            // Frames advance once timer passes the animation speed, then timer restarts from 0.
            timer += time;
            if (timer > animation.speed)
            {
                animFrame++;
                if (animFrame >= animation.count) animFrame = 0;
                timer = 0;
            }
        }
    }
}
