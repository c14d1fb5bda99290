/*
 * A blinking effect that follows an actor. Every fourth update it toggles visibility and loses one
 * unit of life, and it copies the target's position each update when it has one.
 */
using Microsoft.Xna.Framework;

namespace Fittest
{
    class Lightning
    {
        public bool visible = false;
        public int life = 0;
        public float rotation;

        private Vector2 position;
        private int count = 0;
        private Actor target;

        public Lightning(Actor tgt, int duration)
        {
            if (tgt != null)
                position = tgt.getPosition();
            life = duration;
            // The starting rotation is random.
            rotation = (float)Game1.nextRandom();
            visible = true;
            target = tgt;
        }

        public void update()
        {
            count++;
            // count runs from 1 to 4, so toggling happens on every fourth call: a duration of 5
            // lasts 20 updates.
            if (count > 3)
            {
                visible = !visible;
                life--;
                count = 0;
            }
            // Without a target, the position stays wherever setPositionX and setPositionY put it.
            if (target != null) // Update the position
                position = target.getPosition();
        }

        public Vector2 getPosition()
        {
            return position;
        }

        public void setPositionX(int x)
        {
            position.X = x;
        }
        public void setPositionY(int y)
        {
            position.Y = y;
        }
    }
}
