/*
 * Describes a sprite sheet laid out as a grid of equal-size modules and maps a frame index to that
 * module's rectangle or pixel data. Frames are numbered row by row, countX to a row.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Fittest
{
    public class Animation
    {
        public int countX; // number of modules on the x axis
        public int countY; // number of modules on the y axis
        public int count; // total number of modules
        public int speed; // amount of steps untill the next module is shown
        public int timer; // step counter
        public Texture2D texture;

        public Animation(int modX, int modY, int total, int frameDelay, Texture2D tex)
        {
            count = total;
            countX = modX;
            countY = modY;
            speed = frameDelay;
            texture = tex;
        }

        public void update(int time)
        {
        }

        /// <summary>
        /// Integer division means a texture width that is not a multiple of countX loses the
        /// leftover pixels; the same applies to the height below.
        /// </summary>
        public int getModuleWidth() { return texture.Width / countX; }
        public int getModuleHeight() { return texture.Height / countY; }

        public Rectangle getCurrentModuleRect(int frame)
        {
            // The column is frame mod countX and the row is frame / countX: with countX 4, frame 6
            // is column 2, row 1, so 32-pixel modules give (64, 32).
            int moduleX = (frame % countX) * getModuleWidth();
            int moduleY = (int)(Math.Floor((double)(frame / countX)) * getModuleHeight());

            return new Rectangle(moduleX, moduleY, getModuleWidth(), getModuleHeight());
        }

        public Color[] getModulePixels(int frame)
        {
            int modHeight = getModuleHeight();
            int modWidth = getModuleWidth();

            // This holds one Color per module pixel, row by row, filled by GetData from the module
            // rectangle.
            Color[] colors1D = new Color[modWidth * modHeight];

            int moduleX = (frame % countX) * modWidth;
            int moduleY = (int)(Math.Floor((double)(frame / countX)) * modHeight);

            // If GetData throws, the exception is dropped and the array comes back with default
            // Color values (transparent black).
            try
            {
                texture.GetData(0,
                new Rectangle(moduleX, moduleY, modWidth, modHeight),
                colors1D, 0, modHeight * modWidth);
            }
            catch
            {
            }
            return colors1D;
        }
    }
}
