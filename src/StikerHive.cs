/*
 * Hive that bobs vertically: movement swings between about -2 and 2 in 0.1 steps and is added to y
 * each update. HiveExploded reports true once more than 3000 ms of updates have been counted.
 */
using Microsoft.Xna.Framework;

namespace Fittest
{
    class StikerHive : Enemy
    {
        int timer;

        float movement;
        float delta = 0.1f;

        public StikerHive(Vector2 position,ref Animation anim) : base(position,ref anim)
        {
            life = 8;
            pointValue = 250;
        }

        public override int getName()
        {
            return (int)ENEMIES.STIKER_HIVE;
        }

        public override void update(int time) //miliseconds
        {
            movement += delta;
            // The sign flips only after the limit is passed, so movement briefly reaches about 2.1
            // or -2.1 before heading back.
            if (movement > 2 || movement < -2)
                delta *= -1;
            position.Y += movement;
            timer += time;
        }

        public bool HiveExploded()
        {
            if (timer > 3000)
                return true;
            return false;
        }
    }
}
