/*
 * An enemy that only plays its animation. It never moves on its own and ignores hits, and its
 * colour and relativePosition are set by the caller.
 */
using Microsoft.Xna.Framework;

namespace Fittest
{
    class Bead : Enemy
    {
        public Color col;
        public Vector2 relativePosition;

        public Bead(Vector2 position, ref Animation anim, Color color)
            : base(position, ref anim)
        {
            col = color;
        }

        public override int getName()
        {
            return ENEMIES.BEAD;
        }

        /// <summary>
        /// This empty override means a hit has no effect on a bead.
        /// </summary>
        public override void wasHit(int plyNum, int amount)
        {
        }
        
        public override void update(int time)
        {
            // Evolve the frame
            timer += time;
            // The frame advances once the accumulated time passes the animation delay, then wraps
            // to 0 after the last frame.
            if (timer > animation.speed)
            {
                animFrame++;
                if (animFrame >= animation.count)
                    animFrame = 0;
                timer = 0;
            }
        }
    }
}
