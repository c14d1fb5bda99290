/*
 * A motionless prism enemy: update does nothing and hits are ignored.
 */
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;

namespace Fittest
{
    class PrismWall : Enemy
    {
        public Vector2 relativePosition;
        public PrismWall(Vector2 position, ref Animation anim)
            : base(position, ref anim)
        {
        }

        public override void wasHit(int plyNum, int amount)
        {
            // ignore -- shoots for free
        }

        public override int getName()
        {
           return ENEMIES.PRISM_WALL; // prism
        }
        public override void update(int time)
        {
        }
    }
}
