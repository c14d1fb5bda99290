/*
 * Bouncing drop enemy spawned with an initial speed, whose hit radius comes from its size. Update
 * reflects it off the playfield edges, then steers it. Drops below the maximum size are pulled
 * toward the bubble boss, and full-size drops chase the closest player. preventFusion and a timer
 * advanced in update decide when the drop may fuse again.
 */
using System;
using System.Linq;
using Microsoft.Xna.Framework;

namespace Fittest
{
    public class Drop : Enemy
    {
        private int size;                 // Based on life, used to show how big the texture will be
        private int timer = 0;
        private bool fusable = true;      // Used to prevent / allow fusion

        public Drop(Vector2 position, Vector2 spawnSpeed) : base(position)
        {
            life = 2;
            size = life;
            speed = spawnSpeed;
        }

        public bool checkCollision(Drop otherDrop)
        {
            // Box test on both axes, using the larger of the two drops' offsets as the half-width,
            // while the player and bullet tests use a circle of this drop's offset only.
            if ((Math.Abs(getPosition().X - otherDrop.getPosition().X) < Math.Max(getTexOffset(), otherDrop.getTexOffset()))
                && (Math.Abs(getPosition().Y - otherDrop.getPosition().Y) < Math.Max(getTexOffset(), otherDrop.getTexOffset())))
                return true;

            return false;
        }
        public bool checkCollision(Player player)
        {
            return Vector2.Distance(player.getPosition(), position) < getTexOffset();
        }
        public bool checkCollision(Bullet bullet)
        {
            return (Vector2.Distance(bullet.getPosition(), getPosition()) < getTexOffset());
        }
        public float getTexOffset()
        {
            return (DROPS.TEX_SIZE * (1 + size / DROPS.MAX_SIZE));
        }
        public int getSize()
        {
            return size;
        }
        public void setSize(int newSize)
        {
            // Life is kept equal to size, so a drop resized to 3 takes three hits.
            size = newSize;
            life = size;
        }
        public bool isFusable()
        {
            return fusable;
        }
        public void preventFusion()
        {
            timer = 0;
            fusable = false;
        }

        /// <summary>
        /// The timer counts update calls, not elapsed time: after preventFusion sets it to 0, 500
        /// calls bring it to 500 and the 501st makes the drop fusable again.
        /// </summary>
        public override void update(int time)
        {
            // Small timers and status updates
            if (timer < 500)
                timer ++;
            else
                fusable = true;

            if (size < DROPS.MAX_SIZE)	// Drop moving after bubble boss
            {
                // A velocity component is flipped when the next step would cross the playfield
                // edge, before the move is applied.
                if ((position.X + speed.X > SCREEN.PLAYFIELDX) || ((position.X + speed.X) < 0))
                {
                    speed.X = speed.X * -1;
                }
                if ((position.Y + speed.Y > SCREEN.PLAYFIELDY) || ((position.Y + speed.Y) < 0))
                {
                    speed.Y = speed.Y * -1;
                }


                position += speed;

                // Subtracting the unit vector from the boss to the drop bends speed toward the
                // boss; with division by 1.02, a steady speed solves v = (v + 1) / 1.02, about 50
                // units per update.
                Vector2 dirVector = position - Game1.bubbleBoss.getPosition();
                dirVector = Vector2.Normalize(dirVector);
                setSpeed(getSpeed() - dirVector);
                speed = speed / 1.02f;
            }
            else
            {

                if ((position.X + speed.X > SCREEN.PLAYFIELDX) || ((position.X + speed.X) < 0))
                {
                    speed.X = speed.X * -1;
                }
                if ((position.Y + speed.Y > SCREEN.PLAYFIELDY) || ((position.Y + speed.Y) < 0))
                {
                    speed.Y = speed.Y * -1;
                }

                position += speed;

                // A pull of 1.5 with division by 1.5 gives a steady speed v = (v + 1.5) / 1.5,
                // that is 3 units per update toward the nearest player.
                Vector2 dirVector = position - Game1.closestPlayer(this).getPosition();
                dirVector = Vector2.Normalize(dirVector) * 1.5f;
                setSpeed(getSpeed() - dirVector);
                speed = speed/1.5f;
            }



        }
    }
}
