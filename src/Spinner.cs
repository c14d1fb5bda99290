/*
 * Bouncing enemy that can stand for several merged spinners through count. A killing hit spawns a
 * spinner with count - 1, and each update handles the merge cooldown, eases speed back to unit
 * length, bounces inside 1400 by 1000 and spins more slowly as count grows.
 */
using System;
using Microsoft.Xna.Framework;

namespace Fittest
{
    public class Spinner : Enemy
    {
        public bool idle = true;
        public int count = 1;
        int mergeTimer;
        public bool canMerge = true;

        public Spinner(Vector2 position,ref Animation anim) : base(position,ref anim)
        {
            speed.X = (float)(Game1.nextRandom() * 50 - 25);
            speed.Y = (float)(Game1.nextRandom() * 50 - 25);
            speed.Normalize();
            life = 2; //hits to kill
            pointValue = 30;
        }

        public override int getName()
        {
            return (int)ENEMIES.SPINNER;
        }

        public override void wasHit(int plyNum, int amount)
        {
            // A hit above 9 sets count to 1, so no smaller spinner is spawned from it.
            if (amount > 9)
            {
                life = 0;
                count=1;
            }
            lastHitBy = plyNum;
            // Normal hits take one life each, so the starting 2 lives need two hits.
            life--;
            if (life == 0 && count > 1)
            {
                Game1.spawnSpinner(position, count-1);
            }
        }

        public override void update(int time) //miliseconds
        {
            // mergeTimer only runs while canMerge is false, and merging is re-enabled after more
            // than 1000 ms.
            if (!canMerge)
                mergeTimer += time;
            if (mergeTimer > 1000)
            {
                canMerge = true;
                mergeTimer = 0;
            }
            // Speed above unit length loses 5 percent per update, and anything that drops below
            // unit length is normalised back. A knocked spinner therefore settles at a steady unit
            // speed.
            if (speed.LengthSquared() > 1)
                speed *= .95f;
            if (speed.LengthSquared() < 1)
                speed.Normalize();
            // The next position, not the current one, is tested against the bounds, so the
            // reflection happens before the step would cross.
            if (position.X + speed.X > 1400 || position.X + speed.X < 0)
                speed.X *= -1;
            if (position.Y + speed.Y > 1000 || position.Y + speed.Y < 0)
                speed.Y *= -1;
            
            position += speed * 2.5f;
            // Larger groups spin more slowly: count 3 gives 0.02 per update.
            rotation += (float)(0.06 / count);
            animTimer += time; //miliseconds;
            if (animTimer > animation.speed)
            {
                animFrame++;
                // Frames advance on animation.speed, but they wrap at the frame count of the
                // current skin's spinner animation.
                if (animFrame >= Game1.aSpinner[Game1.nextSkin].count)
                {
                    animFrame = 0;
                }
                animTimer = 0;
            }
        }
    }
}
