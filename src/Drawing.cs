/*
 * Draws rectangles, straight lines and jagged energy lines with a SpriteBatch by stretching and
 * rotating one pixel texture. InitTextures stores the batch and texture and must run before any
 * draw call, since both fields are unset until then. Every draw also has to fall between the
 * batch's Begin and End. Line methods place points relative to Game1.cameraPosition, while
 * drawRect uses the coordinates as given.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Fittest
{
    public class Drawing
    {
        Texture2D pixel;
                
        SpriteBatch spriteBatch;
        public Drawing()
        {

        }

        public void InitTextures(SpriteBatch batch, Texture2D pixelTexture)
        {
            pixel = pixelTexture;
            spriteBatch = batch;
        }

        /// <summary>
        /// No camera offset is added here, unlike in both drawLine overloads.
        /// </summary>
        public void drawRect(int x1, int y1, int width, int height, Color color)
        {
            spriteBatch.Draw(pixel, new Rectangle(x1, y1, width, height), color);
        }

        /// <summary>
        /// Stretches the texture to the segment length, truncated to int, and rotates it about its
        /// left-centre. A line from (0,0) to (3,4) becomes a bar 5 long at about 0.93 radians.
        /// </summary>
        public void drawLine(int x1, int y1, int x2, int y2, Color color)
        {
            float rotation;
            int distance;

            rotation = (float)Math.Atan2(y2 - y1, x2 - x1);
            distance = (int)Vector2.Distance(new Vector2(x1, y1), new Vector2(x2, y2));

            spriteBatch.Draw(pixel, new Rectangle((int)(x1 + Game1.cameraPosition.X), (int)(y1 + Game1.cameraPosition.Y), distance, pixel.Height),
                new Rectangle(0, 0, pixel.Width, pixel.Height), color, rotation, new Vector2(0, pixel.Height / 2), SpriteEffects.None, 0);
        }

        /// <summary>
        /// Splits the span from origin to dest into steps equal parts and draws steps + 1 segments.
        /// With steps of zero or less the loop is skipped and one straight line from origin to dest
        /// is drawn.
        /// </summary>
        public void drawEnergyLine(Vector2 origin, Vector2 dest, Color color, int steps)
        {
            Vector2 dir, newPoint, nextPoint;

            int i;
            
            dir = new Vector2(dest.X - origin.X, dest.Y - origin.Y);

            dir.X /= steps;
            dir.Y /= steps;

            newPoint = origin;

            for(i=0;i<steps;i++)
            {
                // Each random offset is added to the previous jittered point plus one step, so the
                // error builds up along the path instead of staying near the straight line.
                nextPoint = new Vector2(Game1.nextRandom() * 30 - 15, Game1.nextRandom() * 30 - 15) + newPoint + dir;

                drawLine(newPoint, nextPoint, color);

                newPoint = nextPoint;
            }

            // This closing segment pins the end of the path to dest, however far the jittered
            // points have drifted.
            drawLine(newPoint, dest, color);
        }

        public void drawLine(Vector2 origin, Vector2 dest, Color color)
        {
            float rotation;
            int distance;

            rotation = (float)Math.Atan2(dest.Y - origin.Y, dest.X - origin.X);
            distance = (int)Vector2.Distance(origin, dest);
            
            spriteBatch.Draw(pixel, new Rectangle((int)(origin.X + Game1.cameraPosition.X), (int)(origin.Y + Game1.cameraPosition.Y), distance, pixel.Height), 
                new Rectangle(0, 0, pixel.Width, pixel.Height), color, rotation, new Vector2(0, pixel.Height / 2), SpriteEffects.None, 0);
        }


    }
}
