/*
 * Node enemy that goToPosition moves one unit per call toward a destination. When it comes within
 * 10 units (distance squared under 100), it snaps onto the destination and sets arrived, after
 * which calls only clear its speed.
 */
using System;
using Microsoft.Xna.Framework;

namespace Fittest
{
    public class SimonBossNode : Enemy
    {
        public bool isActive;
        public bool isGlowing;
        public bool arrived;

        public SimonBossNode(Vector2 pos, Animation anim) : base(pos)
        {
            position = pos;
            animation = anim;
            life = 100; //hits to kill
            speed = new Vector2(1.0f, 1) * 1.0f;
            rotation = (float)Math.Atan2(speed.Y, speed.X);
        }

        public float getRotation()
        {
            return rotation;
        }

        public override int getName()
        {
            return (int)ENEMIES.SIMON_BOSS;
        }

        public void goToPosition(Vector2 destination)
        {
            // Speed is cleared before the arrived check, so it is zeroed even after arrival.
            setSpeed(Vector2.Zero);
            if (arrived)
                return;
            Vector2 dir = destination - position;
            // Normalising makes each call move exactly one unit along the line to the destination.
            dir.Normalize();
            position += dir;
            if (Vector2.DistanceSquared(destination,position)<100)
            {
                arrived=true;
                position = destination;
            }
        }
        public virtual void update()
        {
        }
    }
}
