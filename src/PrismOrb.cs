/*
 * A tough enemy that does not move. Its distance value rises by 0.5 per hit, up to 2, and decays
 * by 0.03 per update, down to 0.
 */
using Microsoft.Xna.Framework;

namespace Fittest
{
    class PrismOrb : Enemy
    {
        public float distance;
        public Vector2 relativePosition;

        public PrismOrb(Vector2 position, ref Animation anim)
            : base(position, ref anim)
        {
            speed.X = (float)(Game1.nextRandom() * 50 - 25);
            speed.Y = (float)(Game1.nextRandom() * 50 - 25);
            speed.Normalize();

            life = 75;
            // The score scales with player count: two players make it worth 600.
            pointValue = 300 * Game1.playerCount;
        }

        public override int getName()
        {
            return ENEMIES.PRISM_ORB;
        }

        public override void wasHit(int plyNum, int amount)
        {
            distance += 0.5f;
            if (distance > 2)
                distance = 2;
        }

        public override void update(int time)
        {
            // From the maximum of 2, distance takes about 67 hitless updates to return to 0.
            distance -= 0.03f;
            if (distance < 0)
                distance = 0;
        }
    }
}
