/*
 * Core enemy that either rides a shield around the spring boss or, with no shield, drifts left as
 * a plain target with five lives. Hits on a shielded core push the shield outward and add up
 * damage. Update then places the core along that extension, keeps the shield centred on the boss,
 * and discharges once damage passes 255.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Fittest
{
    public class Core : Enemy
    {
        public Shield parent;
        public bool isActive;
        public int timeSinceLastShot = 0;
        private Vector2 relativePosition;
        private Vector2 relativeDirection;
        public int damage = 0;

        public Texture2D texture;
		public Core(Vector2 position, ref Shield shield) : base(position)
		{
            relativePosition = position;
            isActive = true;
            life = 1;
            // relativeDirection is the offset scaled down by 150, so offset (300,0) gives (2,0)
            // and a shield extension of 10 puts the core 20 units further out.
            relativeDirection = position;
            Vector2.Normalize(relativeDirection);
            relativeDirection = relativeDirection / 150f;
            parent = shield;
		}

        public Core(Vector2 position) : base(position)
        {
            life = 5;
        }
        public override int getName()
        {
            return ENEMIES.CORE;
        }

        public void update(int time)
        {
            timeSinceLastShot += time;
            if (parent != null)
            {
                position = Game1.mainSpringBossCore.getPosition() + relativePosition + relativeDirection * parent.extension;
                parent.setPosition(Game1.mainSpringBossCore.getPosition());
            }
            // Past 255 damage the shield snaps back to zero extension, and each player within
            // about 22 units (squared distance 500) loses a life before damage restarts from 0.
            if (damage > 255 && parent != null)
            {
                parent.extension = 0;
                Game1.particleExplosion(position, 50, 50, 7);
                for (int k = 0; k < 4; k++)
                {
                    if ((Game1.player[k] != null) && (Vector2.DistanceSquared(position, Game1.player[k].getPosition()) < 500f))
                    {
                        Game1.player[k].loseLife();
                    }
                }
                damage = 0;
            }

            // A shieldless core slides left 5 units per update until x is 700 or less.
            if ((parent == null) && position.X > 700)
            {
                position.X -= 5f;
            }
        }

        public override void wasHit(int plyNum, int amount)
        {
            if (parent != null)
            {
                parent.extend(10);
                damage += amount;
            }
            else
            {
                life--;
            }
        }

    }
}
