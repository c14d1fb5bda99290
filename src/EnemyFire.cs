/*
 * Short-lived enemy shot whose speed wobbles randomly while its alpha counts down from 255 on each
 * update. When alpha reaches 0, life is set to -1 to mark the shot dead, and alpha goes back to
 * 255 so the object can be reused. Hits are ignored and it is worth no points.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Fittest
{
    class EnemyFire: Enemy
    {
        public byte alpha = 255;
        public EnemyFire(Vector2 position, Vector2 spd, ref Animation anim)
            : base(position, ref anim)
        {
            speed = spd;
            life = 1;
            pointValue = 0;
        }

        public override int getName()
        {
            return ENEMIES.ENEMY_FIRE;
        }

        public override void wasHit(int plyNum, int amount)
        {
            // ignore -- shoots for free
        }

        public override void reset(int value)
        {
            life = 1;
            pointValue = 0;
            alpha = 255;
        }
        public override void update(int time)
        {
            // The jitter is divided by alpha, so the wobble grows as the shot fades: at most about
            // 2/255 per axis at the start, and up to 2 when alpha is 1.
            float jitterX = (Game1.nextRandom() * 4 - 2) / alpha;
            float jitterY = (Game1.nextRandom() * 4 - 2) / alpha;
            speed.X += jitterX;
            speed.Y += jitterY;
            alpha--;
            // alpha is a byte, so this only matches 0. That happens after 255 decrements from 255.
            if(alpha <= 0)
            {
                life = -1;
                alpha = 255;
            }
            base.update(time);
        }
    }
}
