/*
 * Stores a position and an integer speed given to the constructor; update receives the frame's
 * GameTime but changes neither value.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace Fittest
{
    class Emitter
    {
        Vector2 position;
        int speed;

        public Emitter(Vector2 newPosition, int newSpeed)
        {
            position = newPosition;
            speed = newSpeed;
        }

        public void update(GameTime gameTime)
        {
            
        }


    }
}
