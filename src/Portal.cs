/*
 * Enemy kind that reports itself as a portal and keeps a portal flag from its constructor; it has
 * no per-frame behaviour of its own.
 */
using Microsoft.Xna.Framework;

namespace Fittest
{
    public class Portal : Enemy
    {
        public bool isActive;
        public bool isPortal;
        public Portal(Vector2 position, ref Animation anim,bool portal)
            : base(position, ref anim)
        {
            isPortal = portal;
            animation = anim;
        }
        public override int getName()
        {
            return ENEMIES.PORTAL;
        }
        public void update(int time)
        {

        }
        /// <summary>
        /// Empty, so a hit leaves this enemy unchanged and scores nothing here.
        /// </summary>
        public override void wasHit(int plyNum, int amount)
        {

        }
    }
}
