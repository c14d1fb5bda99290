/*
 * Homing enemy worth 25 points with one life, which turns toward the given player each update and
 * moves 5 units scaled by levelMod.
 */
using System;
using Microsoft.Xna.Framework;

namespace Fittest
{
    class Stiker : Enemy
    {
        public Stiker(Vector2 position, ref Animation anim)
            : base(position, ref anim)
		{
            this.life = 1;
            pointValue = 25;
		}

        public override int getName()
        {
            return ENEMIES.STIKER;
        }

        public override void update(Player player, int time)
        {
            //Updating speed.
            if (player != null)
            {
                speed = player.getPosition() - position;
            }
            // With a null player the previous direction is renormalized, so the stiker keeps
            // flying straight.
            speed.Normalize();
            position = position + speed * 5 * (float)levelMod;
            // Three quarter turns are added so the sprite faces along its motion.
            double angle = Math.PI * 1.5 + Math.Atan2(speed.Y, speed.X);
            this.rotation = (float)angle;
        }
    }
}
