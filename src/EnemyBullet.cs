/*
 * Enemy projectile that adds its speed to its position every update and faces along that speed
 * using Atan2. Its life is set to 0 once it leaves the playfield rectangle.
 */
using System;
using Microsoft.Xna.Framework;
namespace Fittest
{
    public class EnemyBullet : Enemy
    {
        public EnemyBullet(Vector2 position, Vector2 speed, ref Animation anim) :base(position,ref anim)
        {
            setSpeed(speed);
            rotation = (float)Math.Atan2(speed.Y, speed.X);
        }

        public EnemyBullet(Vector2 position,ref Animation anim) : base(position,ref anim)
        {
        }

        /// <summary>
        /// When a bullet is reused, speed must already hold the new velocity, because rotation is
        /// recomputed from it here.
        /// </summary>
        public override void reset(int value)
        {
            life = value;
            rotation = (float)Math.Atan2(speed.Y, speed.X);
        }

        public override int getName()
        {
            return ENEMIES.ENEMY_BULLET;
        }

        public override void update(int time) //miliseconds
        {
            position += speed;
            if (position.X < 0 || position.Y < 0 || position.X > SCREEN.PLAYFIELDX || position.Y > SCREEN.PLAYFIELDY)
                life = 0;
        }
    }
}
