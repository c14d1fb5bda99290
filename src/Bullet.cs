/*
 * Projectiles move each tick and switch themselves off when they leave the playfield or expire.
 * The missile and fire subclasses also move from Game1.shots into their own reuse lists when
 * destroyed, and newMissile and newFire re-arm a reused instance. Missiles coast briefly, then
 * steer toward a locked enemy and re-pick the closest enemy when the lock dies. Fire drifts with
 * growing jitter and fades out by alpha.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace Fittest
{
    // ----------------------------------------------------//
    // 4 Bullet
    // ----------------------------------------------------//
    public class Bullet : Actor
    {
        /// <summary>
        /// Fire sets this to 2 once its alpha reaches zero, and newFire resets it to 0.
        /// </summary>
        public int state;
        public int playerNum;
        public bool isActive;
        public int type;
        public int alpha = 255;

        /// <summary>
        /// A new bullet starts inactive, and newBullet later supplies its motion and owner and
        /// turns it on.
        /// </summary>
        public Bullet(Vector2 pos, ref Animation anim) : base(pos, ref anim)
        {
            isActive = false;
        }

        // ---------------------------------------
        // General Methods
        // ---------------------------------------
        public override void update(int time)
        {
            position += speed;
            // The check runs after the move, so the bullet is switched off on the first tick its
            // new position lies outside 0..PLAYFIELDX by 0..PLAYFIELDY.
            if (position.X < 0 || position.X > SCREEN.PLAYFIELDX || position.Y < 0 || position.Y > SCREEN.PLAYFIELDY)
            {
                destroyBullet();
            }
        }

        // ---------------------------------------
        // Other Methods
        // ---------------------------------------
        public int getPlayerNumber()
        {
            return playerNum;
        }

        public void newBullet(Vector2 pos, Vector2 speed, int plyrNum, ref Animation anim)
        {
            position = pos;
            setSpeed(speed);
            playerNum = plyrNum;
            // Rotation is the travel angle from +X, so speed (0,5) gives Pi/2.
            rotation = (float)Math.Atan2(speed.Y, speed.X);
            animation = anim;
            isActive = true;
        }

        virtual public void destroyBullet()
        {
            isActive = false;
        }
    }

    // ----------------------------------------------------//
    // 34 Missile
    // ----------------------------------------------------//
    public class Missile : Bullet
    {
        private Enemy lockTarget;
        private int lifetime, initialBoostTimer;

        public Missile(Vector2 pos, int source, Enemy target, ref Animation anim) :
            base(pos, ref anim)
        {
            type = WEAPONS.MISSILE;
            playerNum = source;
            // The random vector is normalized and scaled, so the launch speed is 10 units per tick
            // whatever length the raw random components had.
            speed = new Vector2(Game1.nextRandom()*100-50, Game1.nextRandom()*100-50);
            speed.Normalize();
            speed = speed * 10;
            position = pos;
            rotation = (float)Math.Atan2(speed.Y, speed.X);
            lockTarget = target;
            isActive = true;
        }

        /// <summary>
        /// The missile is queued in Game1.missileList for reuse by newMissile and dropped from the
        /// active Game1.shots list.
        /// </summary>
        public override void destroyBullet()
        {
            Game1.missileList.Add(this);
            Game1.shots.Remove(this);
            isActive = false;
        }

        public void newMissile(Vector2 pos, int source, Enemy target)
        {
            // Both timers are reset so a reused missile gets the full lifetime and the coasting
            // period again.
            lifetime = 0;
            initialBoostTimer = 0;
            playerNum = source;
            speed = new Vector2(Game1.nextRandom() * 100 - 50, Game1.nextRandom() * 100 - 50);
            speed.Normalize();
            speed = speed * 10;
            position = pos;
            rotation = (float)Math.Atan2(speed.Y, speed.X);
            lockTarget = target;
            isActive = true;
        }

        public override void update(int time)
        {
            lifetime += time;
            // Lifetime accumulates the time argument, and after 5000 units the missile is recycled
            // and bursts with a particle explosion at its position.
            if (lifetime > 5000)
            {
                destroyBullet();
                Game1.particleExplosion(position, 0, 0, 0);
                
            }

            // Allows a 100 unit margin beyond the field before the missile is recycled, unless it
            // has just burst above.
            else if (position.X < -100 || position.X > 1500 || position.Y < -100 || position.Y > 1100)
            {
                destroyBullet();
            }

            // If target is dead, find the next closest target
            if (lockTarget != null && lockTarget.life < 1)
            {
                // With no enemies left the lock is cleared, and the missile falls into the
                // accelerate branch below.
                if (Game1.enemies.Count > 0)
                    lockTarget = Game1.closestEnemy(this);
                else
                    lockTarget = null;
            }

            // Move to target if it exists
            if (initialBoostTimer < 10)
            {
                // For the first 10 updates the missile coasts on its random launch vector without
                // steering.
                initialBoostTimer++;
            }
            else if (lockTarget != null)
            {
                // Each tick adds a pull of fixed length MISSILES.SPEED toward the target, and the
                // friction multiply below damps the accumulated speed.
                Vector2 toTarget = lockTarget.getPosition() - position;
                toTarget.Normalize();
                speed += (toTarget * MISSILES.SPEED);
            }
            // If target doesn't exist, speed up
            else
                speed = speed * 1.2f;
            
            // Friction
            speed = speed * MISSILES.FRICTION;

            // Update position
            position += speed;

            // Point to movement direction
            rotation = (float)Math.Atan2(speed.Y, speed.X);
        }
    }

    // ----------------------------------------------------//
    // 35 Fire
    // ----------------------------------------------------//
    public class Fire : Bullet
    {
        int timer;

        public Fire(Vector2 position, Vector2 spd, ref Animation anim, int owner)
            : base(position, ref anim)
        {
            type = WEAPONS.FIRE;
            speed = spd;
            playerNum = owner;
            isActive = true;
        }

        /// <summary>
        /// Alpha, state, timer and frame are reset so a reused Fire starts a fresh fade from full
        /// opacity.
        /// </summary>
        public void newFire(Vector2 pos, Vector2 spd, ref Animation anim, int owner)
        {
            type = WEAPONS.FIRE;
            position = pos;
            speed = spd;
            playerNum = owner;
            alpha = 255;
            state = 0;
            timer = 0;
            animFrame = 0;
            rotation = (float)Math.Atan2(speed.Y, speed.X);
            isActive = true;
        }

        /// <summary>
        /// The instance is returned to Game1.fireList for reuse and removed from Game1.shots.
        /// </summary>
        public override void destroyBullet()
        {
            isActive = false;
            Game1.fireList.Add(this);
            Game1.shots.Remove(this);
        }

        public override void update(int time)
        {
            timer += time;
            if (timer > animation.speed)
            {
                animFrame++;
                if (animFrame >= animation.count) animFrame = 0;
                timer = 0;
            }
            // The random spread is divided by alpha, so the wobble grows as the flame fades: at
            // alpha 15 it is 17 times wider than at 255.
            float jitterX = (Game1.nextRandom() * 2 - 1) / alpha;
            float jitterY = (Game1.nextRandom() * 2 - 1) / alpha;
            speed.X += jitterX;
            speed.Y += jitterY;

            position += speed;

            // Alpha drops 15 per update, so a fresh flame reaches exactly 0 after 17 updates (255
            // = 17 × 15) and is marked with state 2.
            alpha -= 15;
            if (alpha <= 0)
                state = 2;
        }
    }
}
