/*
 * The shield's rotation opens as extension grows. extend() queues ten growth steps, and update
 * spends one per tick up to 100 and otherwise retracts one per tick down to 0. Collision uses a
 * circle of half the texture width, with a gap of 0.26 radians around the current rotation.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Fittest
{
    // ----------------------------------------------------//
    // 18 Shield
    // ----------------------------------------------------//
    public class Shield : Enemy
    {
        Core parent;
        public int extension;
        int smoothExtension;
        float maxAngle;
        public Texture2D texture;

        public Shield(Vector2 position, ref Animation anim, float maxRotation) : base(position, ref anim)
        {
            life = 1;
            maxAngle = maxRotation;
        }

        // ---------------------------------------
        // General Methods
        // ---------------------------------------
        public override int getName()
        {
            return ENEMIES.SHIELD;
        }

        public override void update(int time)
        {
            // While queued steps remain and extension is below 100, it grows by one, otherwise it
            // shrinks. So one extend() from 0 reaches 10 and then falls back.
            if (smoothExtension > 0 && extension < 100)
            { smoothExtension--; extension++; }
            else
                extension--;

            if (extension < 0)
                extension = 0;

            // The mapping is linear: extension 0 gives maxAngle, 50 gives maxAngle/2, and 100
            // gives 0.
            rotation = (float)(maxAngle - ((float)extension*maxAngle/100));
        }

        // ---------------------------------------
        // Other Methods
        // ---------------------------------------
        public void extend(int amount)
        {
            // Each call sets the queue to 10 steps regardless of amount, rather than adding to it.
            smoothExtension = 10;
        }

        public bool checkCollision(Actor other)
        {
            float distance = Vector2.Distance(other.getPosition(), position);
            // texture must be assigned before this call, because the radius is half its width.
            if (distance < texture.Width / 2)
            {
                float angleToOther = (float)Math.Atan2(other.getPosition().Y - position.Y, other.getPosition().X - position.X);
                // Inside the circle, anything within 0.26 radians of the shield's rotation does
                // not count as a collision.
                if (Math.Abs(angleToOther - rotation) < 0.26f)
                    return false;
                return true;
            }
            return false;
        }
    }
}
