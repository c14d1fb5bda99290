using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;

namespace Fittest
{
    class Laser : Enemy
    {
        new public int length;
        public Laser(Vector2 position, ref Animation anim)
            : base(position, ref anim)
        {
        }

        public override int getName()
        {
            return ENEMIES.LASER; // laser
        }

        public override void wasHit(int plyNum, int amount)
        {
            // ignore -- shoots for free
        }

        public override void update(int time)
        {
            timer += time;
            // The laser grows 10 units each time more than 10 ms of update time has built up.
            if (timer > 10)
            {
                length += 10;  // increasing laser length makes it grow
                timer = 0;
            }
            // Past a length of 1000 it is marked dead, and the length resets so the object can be
            // reused.
            if (length > 1000)
            {
                life = 0; // the laser has reached its end, dead
                length = 0;
            }
        }
    }
}
