/*
 * Straight-flying projectile enemy with one life that ignores hits and dies on leaving the screen
 * area.
 */
using System;
using Microsoft.Xna.Framework;

namespace Fittest
{
    class Spike : Enemy
    {
        public Spike(Vector2 position, Vector2 direction, ref Animation anim) : base(position, ref anim)
        {
            speed = direction;
            // Speed is normalized, so a spike always moves 8 units per update whatever direction's
            // length.
            speed.Normalize();
            life = 1;
            // Adding a quarter turn to the travel angle lines the sprite up with its path; reset
            // restores life and recomputes this from the stored speed.
            double angle = Math.Atan2(speed.Y, speed.X) + Math.PI / 2;
            rotation = (float)angle;
        }

        public override void reset(int value)
        {
            life = 1;
            double angle = Math.Atan2(speed.Y, speed.X) + Math.PI / 2;
            rotation = (float)angle;
        }

        public override int getName()
        {
            return ENEMIES.SPIKE;
        }
        public override void wasHit(int plyNum, int amount)
        {
        }
        public override void update(int time)
        {
            position += speed * 8;
            // Leaving the area from 0 to 1400 across and 0 to 1000 down sets life to 0, so the
            // spike is gone after its last move.
            if (position.X < 0 || position.Y < 0 || position.X > 1400 || position.Y > 1000)
            {
                life = 0;
            }
        }
    }
}
