/*
 * Moves a floating enemy that steers toward a hidden guide point instead of flying straight. The
 * guide point moves ten auxSpeed steps per update and bounces inside the playfield. Each update
 * turns the floater's unit-length heading 0.02 radians toward the guide and then moves it, so it
 * trails the guide on smooth curves. If the floater leaves the playfield, the guide jumps to the
 * centre to pull it back. update also steps the animation frame on a timer.
 */
using System;
using Microsoft.Xna.Framework;

namespace Fittest
{
    class Floater : Enemy
    {
        Vector2 auxPosition;
        Vector2 auxSpeed;
        /// <summary>
        /// auxSpeed and auxPosition are taken before Normalize, so the guide keeps the raw random
        /// vector while speed has length one. The guide starts five raw steps behind the spawn
        /// point: a random speed of (10, -4) puts it at position + (-50, 20).
        /// </summary>
        public Floater(Vector2 position, ref Animation anim): base(position, ref anim)
        {
            speed.X = Game1.nextRandom() * 50 - 25;
            speed.Y = Game1.nextRandom() * 50 - 25;

            auxSpeed = speed;

            auxPosition = position - 5 * speed;

            speed.Normalize();
            life = 1;

            pointValue = 25;
        }

        public override int getName()
        {
            return ENEMIES.FLOATER;
        }

        public override void update(int time)
        {            
            // The check tests the same ten steps as the move, so the hidden point reverses before
            // leaving the field.
            if(auxPosition.X + auxSpeed.X * 10 > SCREEN.PLAYFIELDX || auxPosition.X + auxSpeed.X * 10 < 0)
            {
                auxSpeed.X *= -1;
            }

            if(auxPosition.Y + auxSpeed.Y * 10 > SCREEN.PLAYFIELDY || auxPosition.Y + auxSpeed.Y * 10 < 0)
            {
                auxSpeed.Y *= -1;
            }

            // Recentres the guide at (700, 500), half the playfield size, whenever the floater
            // itself is outside the field. The guide's bounced direction is kept.
            if(position.X > SCREEN.PLAYFIELDX || position.X < 0 || position.Y > SCREEN.PLAYFIELDY || position.Y < 0)
            {
                auxPosition = new Vector2(SCREEN.PLAYFIELDX / 2, SCREEN.PLAYFIELDY / 2);
            }

            auxPosition += auxSpeed * 10;

            goToPosition(auxPosition);

            // When the timer passes animation.speed it restarts at 0, dropping any excess. The
            // frame wraps at the count held in Game1.aCircle for Game1.nextSkin.
            timer += time;

            if (timer > animation.speed)
            {
                animFrame++;

                if (animFrame >= Game1.aCircle[Game1.nextSkin].count)
                    animFrame = 0;

                timer = 0;
            }
            
        }

        /// <summary>
        /// Rotating toDestination by minus the heading angle puts the heading along +X, so the
        /// angle of the result, moved into the range 0 to 2π, tells which side the target is on.
        /// Above π the heading turns by -0.02 radians and below π by +0.02. A target straight ahead
        /// (angle 0) still turns it; only exactly π leaves the heading unchanged.
        /// </summary>
        public void goToPosition(Vector2 destination)
        {
            Vector2 toDestination;

            float angle;
            
            toDestination = destination - position;

            //Rotate Vector
            toDestination = Vector2.Transform(toDestination, Matrix.CreateRotationZ(-(float)(Math.Atan2(speed.Y, speed.X))));

            angle = (float)Math.Atan2(toDestination.Y,toDestination.X);             
            
            if (angle < 0)
                angle += MathHelper.TwoPi;
            if (angle > (Math.PI * 2))
                angle -= MathHelper.TwoPi;

            if (angle > Math.PI)
            {
                //RIGHT
                speed = Vector2.Transform(speed, Matrix.CreateRotationZ(-0.02f));
            }
            else if (angle < Math.PI)
            {
                //LEFT
                speed = Vector2.Transform(speed, Matrix.CreateRotationZ(0.02f));
            }
            
            // Because speed has length one, each update moves the floater 3 * levelMod units, and
            // rotation follows the new heading.
            position += speed * 3 * levelMod;

            rotation = (float)Math.Atan2(speed.Y, speed.X);
        }
    }
}
