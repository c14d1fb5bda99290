/*
 * An enemy that stays where it is placed, starts at a given angle and spins 0.1 radians every
 * update.
 */
using Microsoft.Xna.Framework;

namespace Fittest
{
    class Interdictor : Enemy
    {
        public Interdictor(Vector2 position, float startRotation, ref Animation anim)
            : base(position, ref anim)
        {
            life = 1;
            rotation = startRotation;
        }

        public override int getName()
        {
            return ENEMIES.INTERDICTOR;
        }

        public override void update(int time)
        {
            rotation += 0.1f;
        }
    }
}
