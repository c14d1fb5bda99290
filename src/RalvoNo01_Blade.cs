/*
 * A boss blade driven by bladeState. In state 0 it rides on the mothership's position, in state 1
 * it chases targetPlayer by steering 0.09 radians per update, and in state 2 it stays put. Each
 * eleventh hit sends it to state 2. Other code must set mothership or targetPlayer before the
 * state that reads it.
 */
using System;
using Microsoft.Xna.Framework;

namespace Fittest
{
    class RalvoNo01_Blade : Enemy
    {
        public int status = 1;
        public int hits;
        public Player targetPlayer;
        public int bladeState;
        public bool isActive;
        public RalvoNo01_Ship mothership;

        /// <summary>
        /// The animation argument is not passed to the base constructor.
        /// </summary>
        public RalvoNo01_Blade(Vector2 pos, Animation anim) : base(pos)
        {
            // The starting speed (0.5, 0.5) has length about 0.707; rotation keeps that length, so
            // each chase step is about 2.12 units.
            speed = new Vector2(1, 1) * 0.5f;
        }

        public override int getName()
        {
            return ENEMIES.BLADE_BOSS_BLADE;
        }

        public float getRotation()
        {
            return rotation;
        }

        public override void update(int time)
        {
            // bladeState defaults to 0, so a new blade follows its mothership.
            switch (bladeState)
            {
                case 0:
                    // This needs mothership to be set, or it fails on null.
                    position = mothership.getPosition();
                    break;
                case 1:
                    goToPosition(targetPlayer.getPosition());
                    break;
                case 2:
                    break;
            }
        }

        public override void wasHit(int plyNum, int amount)
        {
            hits++;
            // The eleventh hit parks the blade in state 2 and restarts the count.
            if (hits > 10)
            {
                hits = 0;
                bladeState = 2;
            }
        }

        public void goToPosition(Vector2 destination)
        {
            Vector2 dir = destination - position;
            // Rotating by minus the heading measures the destination's angle from the direction of
            // travel.
            dir = Vector2.Transform(dir, Matrix.CreateRotationZ(-(float)Math.Atan2(speed.Y, speed.X)));
            float angle = (float)Math.Atan2(dir.Y, dir.X);
            if (angle < 0)
                angle += MathHelper.TwoPi;
            if (angle > MathHelper.TwoPi)
                angle -= MathHelper.TwoPi;

            // An angle above π turns by −0.09 radians and one below π turns by +0.09; a
            // destination exactly behind gets no turn.
            if (angle > Math.PI)
            {
                speed = Vector2.Transform(speed, Matrix.CreateRotationZ(-0.09f));
            }
            else if (angle < Math.PI)
            {
                speed = Vector2.Transform(speed, Matrix.CreateRotationZ(0.09f));
            }
            position += speed * 3;
            // Subtracting −0.1 spins the blade by +0.1 radians per call, independent of its
            // heading.
            rotation -= -0.1f;
        }
    }
}
