/*
 * An enemy whose side count is life / 3, so the count drops as it is damaged. It spins while it
 * has more than one side. Once hits bring it to one side or fewer, it turns its speed toward the
 * player who hit it. update moves it by speed and accumulates timeSinceLastShot.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Audio;

namespace Fittest
{
    class Shrinker : Enemy
    {
        public int timeSinceLastShot = 0;

        public Shrinker(Vector2 position, ref Animation anim): base(position, ref anim)
        {
            this.life = 15;
            this.pointValue = 300;
        }

        public override int getName()
        {
            return ENEMIES.SHRINKER;
        }

        /// <summary>
        /// Returns current life, not pointValue.
        /// </summary>
        public int getPoints()
        {
            return life;
        }

        public void update(int time)
        {
            position = position + speed;
            rotation = rotation + ((getSides() > 1) ? .03f : 0); 
            timeSinceLastShot = timeSinceLastShot + time;
        }

        /// <summary>
        /// Calculates number of sides based on the life
        /// </summary>
        /// <returns>number of sides</returns>
        public int getSides()
        {
            return life / 3;
        }
        /// <summary>
        /// Damage is taken
        /// </summary>
        public override void wasHit(int plyNum, int amount)
        {
            
            life = life - amount;
            // Starting life 15 gives 5 sides, and life 5 gives 1 side, so the charge begins once
            // life falls to 5 or below. If that player slot is null, the current speed is just
            // rescaled to length 10.
            if (getSides() <= 1)
            {
                if (Game1.player[plyNum] != null)
                {
                    speed = Game1.player[plyNum].getPosition() - position;
                }
                speed.Normalize();
                speed = speed * 10;
                rotation = (float)(Math.PI * 1.5f + Math.Atan2(speed.Y, speed.X));
            }
            lastHitBy = plyNum;
        }

        public float getRotation()
        {
            return rotation;
        }

    }

}
