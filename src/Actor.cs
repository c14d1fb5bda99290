/*
 * Holds the position, speed, animation and rotation shared by moving game objects, with getters
 * and setters for whole vectors or single axes. The base update only advances the attached
 * animation, and subclasses override it to move. A fixed-radius collision test and a heading
 * calculation that remembers its last value are also provided.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Fittest
{
    public class Actor
    {
        protected Vector2 position;
        protected Vector2 speed;
        public Animation animation;
        public float rotation;
        public int animFrame, animTimer;
        float lastTangent;

        // ---------------------------------------
        // Core Actor methods
        // ---------------------------------------
        public virtual void update(int timer)
        {
            animation.update(timer);
        }

        /// <summary>
        /// This constructor leaves animation unset, so animation must be assigned before update is
        /// called, because update calls into it.
        /// </summary>
        public Actor(Vector2 pos)
        {
            position = pos;
            speed = new Vector2(0, 0);
        }

        /// <summary>
        /// Speed keeps its default zero vector here, so the actor stays still until a setter or
        /// subclass gives it motion.
        /// </summary>
        public Actor(Vector2 pos, ref Animation anim)
        {
            position = pos;
            animation = anim;
        }

        // ---------------------------------------
        // Get and Set
        // ---------------------------------------
        public Vector2 getPosition()
        {
            return position;
        }

        public float getPositionX()
        {
            return position.X;
        }

        public float getPositionY()
        {
            return position.Y;
        }

        public void setPosition(Vector2 pos)
        {
            position = pos;
        }

        public void setPosition(float posX, float posY)
        {
            position.X = posX;
            position.Y = posY;
        }

        public void setPositionX(float posX)
        {
            position.X = posX;
        }

        public void setPositionY(float posY)
        {
            position.Y = posY;
        }

        public void setPositionX(Vector2 pos)
        {
            position.X = pos.X;
        }

        public void setPositionY(Vector2 pos)
        {
            position.Y = pos.Y;
        }

        public Vector2 getSpeed()
        {
            return speed;
        }

        public float getSpeedX()
        {
            return speed.X;
        }

        public float getSpeedY()
        {
            return speed.Y;
        }

        public void setSpeed(Vector2 spd)
        {
            speed = spd;
        }

        public void setSpeed(float speedX, float speedY)
        {
            speed.X = speedX;
            speed.Y = speedY;
        }

        public void setSpeedX(float speedX)
        {
            speed.X = speedX;
        }

        public void setSpeedY(float speedY)
        {
            speed.Y = speedY;
        }

        public void setSpeedX(Vector2 spd)
        {
            speed.X = spd.X;
        }

        public void setSpeedY(Vector2 spd)
        {
            speed.Y = spd.Y;
        }

        // ---------------------------------------
        // Other methods
        // ---------------------------------------
        public bool CheckCollision(Vector2 colPosition)
        {
            // 2025 is 45 squared, so this is a circle of radius 45 around position, and comparing
            // squared distances avoids a square root. For example, a point offset by (30, 30)
            // gives 1800 and counts as a hit.
            if (Vector2.DistanceSquared(colPosition, position) < 2025)
                return true;
            return false;
        }

        public float getTangent()
        {
            // The angle is measured from +Y toward +X: speed (1,0) gives PiOver2 - 0 = PiOver2,
            // and speed (0,1) gives 0. A zero speed has no direction, so the last returned tangent
            // is reused, and that is 0 before any moving call.
            float tangent = (getSpeed() == new Vector2(0, 0)) ? lastTangent : (float)(MathHelper.PiOver2 - Math.Atan2(getSpeedY(), getSpeedX()));
            lastTangent = tangent;
            return tangent;
        }
    }
}
