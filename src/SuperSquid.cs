/*
 * Boss cycling through three states. In spin it fires two missiles per player each second. After
 * seven volleys it orients: it flashes blue, fires one missile per second and turns toward the
 * closest player. Once lined up it dashes at 90 times speed, then either orients again near the
 * edges or spins again. Each update also publishes its position to Game1.superSquidPosition.
 */
using System;
using Microsoft.Xna.Framework;

namespace Fittest
{
    class SuperSquid : Enemy
    {
        int state = SUPER_SQUID.STATE_SPIN;
        int timer = 0;
        int missilesShot;
        public byte blue = 255;
        public int blueShift = 11;

        public SuperSquid(Vector2 position,ref Animation anim) : base(position,ref anim)
        {
            speed.X = (float)(Game1.nextRandom() * 50 - 25);
            speed.Y = (float)(Game1.nextRandom() * 50 - 25);
            speed.Normalize();
            // Life is 250 per player, and pointValue copies it.
            life = 250 * Game1.playerCount;
            pointValue = life;
        }

        public override int getName()
        {
            return (int)ENEMIES.SUPER_SQUID;
        }

        public override void update(int elapsedTime) 
        {
            animTimer += elapsedTime;
            if (animTimer > animation.speed)
            {
                animFrame++;
                if (animFrame >= animation.count)
                {
                    animFrame = 0;
                }
                animTimer = 0;
            }
            Game1.superSquidPosition = position;
            switch (state)
            {
                case SUPER_SQUID.STATE_SPIN:
                    rotation += 0.01f;
                    timer += elapsedTime;
                    if (timer > 1000)
                    {
                        // Each volley fires two missiles and plays the sound once per player.
                        for (int i = 0; i < Game1.playerCount; i++)
                        {
                            Game1.shootMissile(position);
                            Game1.shootMissile(position);
                            Game1.Play("Fittest Boss BlowfishHomingMissile Ver1");
                        }
                        timer = 0;
                        missilesShot++;
                    }
                    // missilesShot counts volleys, so orienting starts after the seventh, about 7
                    // s into the spin.
                    if (missilesShot > 6)
                        state = SUPER_SQUID.STATE_ORIENT;
                    break;
                case SUPER_SQUID.STATE_ORIENT: //alert state
                    timer += elapsedTime;
                    // blue flips between 0 and 255 every update as an alert flash; any other value
                    // is left unchanged.
                    switch (blue)
                    {
                        case 0: blue = 255; break;
                        case 255: blue = 0; break;
                    }
                    if (timer > 1000)
                    {
                        Game1.shootMissile(position);
                        timer = 0;
                        missilesShot++;
                    }

                    Player closest = Game1.closestPlayer(this);
                    Vector2 moveTo = (closest == null ? Vector2.Zero : closest.getPosition()) - position;
                    // The target is rotated into the heading frame, so the angle is measured from
                    // straight ahead before the 0.08 rad turn.
                    moveTo = Vector2.Transform(moveTo, Matrix.CreateRotationZ(-(float)Math.Atan2(speed.Y, speed.X)));
                    float angle = (float)Math.Atan2(moveTo.Y, moveTo.X);
                    if (angle < 0)
                        angle += (float)(2 * Math.PI);
                    if (angle > (2 * Math.PI))
                        angle = (float)(angle - (2 * Math.PI));
                    if (angle > Math.PI)
                        speed = Vector2.Transform(speed, Matrix.CreateRotationZ(-0.08f));
                    else if (angle < Math.PI)
                        speed = Vector2.Transform(speed, Matrix.CreateRotationZ(0.08f));
                    // 5.783185307179586 is 2pi - 0.5, so the dash starts when the target is within
                    // 0.5 rad either side of straight ahead.
                    if (angle < 0.5 || angle > 5.783185307179586)
                    {
                        state = SUPER_SQUID.STATE_MOVE;
                        blue = 255;
                        // From unit length at 90, the dash falls below the summed-component limit
                        // of 10 after 21 to 25 updates, covering roughly 800 units.
                        speed *= 90;
                    }
                    rotation = (float)Math.Atan2(speed.Y, speed.X);
                    break;
                case SUPER_SQUID.STATE_MOVE:  //stop moving

                    position += speed;
                    speed *= 0.9f;
                    if (Math.Abs(speed.X) + Math.Abs(speed.Y) < 10)
                    {
                        // Stopping within 100 units of the 1400 by 1000 bounds leads straight to
                        // another aim and dash instead of spinning there.
                        if (position.X < 100 || position.X > 1300 || position.Y < 100 || position.Y > 900)
                        {
                            state = SUPER_SQUID.STATE_ORIENT;
                        }
                        else
                        {
                            state = SUPER_SQUID.STATE_SPIN;
                        }
                        // Normalising restores a unit heading so the turning steps work on
                        // direction, and missilesShot is cleared so the next spin runs its seven
                        // volleys.
                        speed.Normalize();
                        missilesShot = 0;
                    }
                    break;
            }
        }
    }
}
