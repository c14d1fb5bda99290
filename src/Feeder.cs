/*
 * An enemy that chases the player like the other steering enemies but turns four times faster, and
 * it stores the bullets it eats. eatBullet adds to the store, and isFeederShooting, polled with
 * the game time, releases the stored bullets one at a time once eight have built up. reset sets
 * life from its value argument. A networked feeder only moves along its speed, with no animation
 * or steering.
 */
using System;
using Microsoft.Xna.Framework;

namespace Fittest
{
    class Feeder : Enemy
    {
        /// <summary>
        /// This is the number of stored bullets: eatBullet raises it and each shot released lowers
        /// it.
        /// </summary>
        int numberOfBullets;
        /// <summary>
        /// Total game time, in seconds, of the last shot released.
        /// </summary>
        double lastShot;
        public bool shooting;
        public bool isNetworked;
        float shotInterval = 0.1f;
        public Feeder(Vector2 position, ref Animation anim)
            : base(position, ref anim)
        {
            life = 1;
            speed.X = Game1.nextRandom();
            speed.Y = Game1.nextRandom();
            speed.Normalize();
        }

        public override int getName()
        {
            return ENEMIES.FEEDER;
        }

        public override void reset(int value)
        {
            shooting = false;
            // Life grows by one per 300 of value using integer division: a value of 650 gives 4 +
            // 2 = 6.
            life = 4 + value / 300;
            base.reset(value);
        }

        public override void update(Player player, int time)
        {
            // A networked copy moves by its raw speed and skips everything below.
            if (isNetworked)
            {
                position += speed;
                return;
            }
            timer += time;
            if (timer > animation.speed)
            {
                animFrame++;
                if (animFrame >= animation.count)
                    animFrame = 0;
                timer = 0;
            }

            // Behaviour
            Vector2 dir = Vector2.Zero;
            if(player != null)
                dir = player.getPosition() - position;
            // Rotating by minus the heading expresses the target direction relative to the
            // direction of travel.
            dir = Vector2.Transform(dir, Matrix.CreateRotationZ(-(float)Math.Atan2(speed.Y, speed.X)));
            float angle = (float)Math.Atan2(dir.Y, dir.X);
            if (angle < 0)
                angle += MathHelper.TwoPi;
            if (angle > MathHelper.TwoPi)
                angle -= MathHelper.TwoPi;

            // An angle above π turns by −0.08×levelMod radians and one below π turns by
            // +0.08×levelMod; exactly behind gives no turn.
            if (angle > Math.PI)
            {
                speed = Vector2.Transform(speed, Matrix.CreateRotationZ(-0.08f * levelMod));
            }
            else if (angle < Math.PI)
            {
                speed = Vector2.Transform(speed, Matrix.CreateRotationZ(0.08f * levelMod));
            }
            // Speed stays unit length after rotation, so each step is levelMod units.
            position += speed * 1* levelMod;
            rotation = (float)Math.Atan2(speed.Y, speed.X);
        }

        public int eatBullet()
        {
            numberOfBullets++;
            // Shooting starts at the eighth stored bullet and stays on as more are eaten.
            if (numberOfBullets >= 8) shooting = true;
            return 0;
        }
        public bool isFeederShooting(GameTime gametime)
        {
            if (shooting)
            {
                // Shots are throttled by real game time, at most one per shotInterval seconds
                // (0.1 s).
                if (gametime.TotalGameTime.TotalSeconds - lastShot > shotInterval)
                {
                    lastShot = gametime.TotalGameTime.TotalSeconds; 
                    // Each release spends one bullet. When the store reaches 0, shooting turns off
                    // and this call returns false, so with 8 stored, 7 calls return true and the
                    // 8th returns false.
                    numberOfBullets--;
                    if (numberOfBullets < 1) shooting = false;
                    return shooting;
                }
            }
            return false;
        }

        public bool Shooting()
        {
            return shooting;
        }
    }
}
