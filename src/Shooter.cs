/*
 * An enemy that drifts in a random direction, bouncing inside a 1400 by 1000 area and cycling its
 * animation frames. Damage that leaves life at exactly 3 scatters six spikes and opens a timed
 * canDie window.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Audio;

namespace Fittest
{
    class Shooter : Enemy
    {
        int timer;
        int canDieTimer;
        public bool canDie = false;
        public Shooter(Vector2 position, ref Animation anim) : base(position, ref anim)
        {
            // Each axis gets an independent random component before normalizing, so the direction
            // is random and the length is 1.
            speed.X = (float)(Game1.nextRandom() * 50f - 25f);
            speed.Y = (float)(Game1.nextRandom() * 50f - 25f);
            speed.Normalize();
            life = 10;
            pointValue = 100;

        }


        /// <summary>
        /// Damage is taken
        /// </summary>
        public override void wasHit(int plyNum, int amount)
        {
            life = life - amount;
            lastHitBy = plyNum;
            // Only an exact landing on 3 triggers. For example, hits of 1 starting from 10 trigger
            // on the seventh hit, while a hit taking life from 4 to 2 skips the spikes.
            if (life == 3)
            {
                // Six directions π/3 apart give unit vectors at 0°, 60° and so on up to 300°
                // around the shooter.
                double turn = MathHelper.Pi / 3;
                for (int i = 0; i < 6; ++i)
                {
                    float x = (float)Math.Cos(i * turn);
                    float y = (float)Math.Sin(i * turn);
                    Game1.spawnSpike(position, new Vector2(x, y));
                }
                canDie = true;
                canDieTimer = 0;
            }

        }

        public override int getName()
        {
            return ENEMIES.SHOOTER;
        }
        public override void update(GameTime gameTime)
        {
            int time = gameTime.ElapsedGameTime.Milliseconds;
            timer = timer + time;
            if (timer > animation.speed)
            {
                animFrame = animFrame + 1;
                if (animFrame >= animation.count)
                {
                    animFrame = 0;
                }
                timer = 0;
            }

            // The next position is tested before moving, so the axis flips before the shooter
            // would cross 0 or the far edge.
            if (position.X + speed.X > 1400 || position.X + speed.X < 0)
            {
                speed.X = speed.X * -1;
            }
            if (position.Y + speed.Y > 1000 || position.Y + speed.Y < 0)
            {
                speed.Y = speed.Y * -1;
            }

            position = position+ (speed * 2 * (float)levelMod);

            // After spikes are released, life is restored to 8 and canDie cleared once canDieTimer
            // passes 7000.
            if (canDie == true)
            {
                canDieTimer = canDieTimer + gameTime.ElapsedGameTime.Milliseconds;
                if(canDieTimer > 7000)
                {
                    canDie = false;
                    life = 8;
                    canDieTimer = 0;
                }
            }
        }
        public override void reset(int value)
        {
            canDie = false;
            base.reset(value);
        }
    }
}
