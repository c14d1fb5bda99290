/*
 * Looks up glyph rectangles in a bitmap font. The four parallel arrays hold x, y, width and height
 * for the character at the same index of chars, laid out in four rows of 13, 13, 12 and 11
 * entries. Text is upper-cased first, so lower-case letters share the capital glyphs.
 */
using System;
using Microsoft.Xna.Framework;

namespace Fittest
{
    class fontMap
    {

        static int[] x = new int[] {8, 56, 99, 142, 188, 231, 273, 317, 365, 402, 447, 486, 529,
        8, 56, 99, 142, 188, 231, 273, 317, 358, 402, 447, 486, 529,
        15, 61, 100, 148, 188, 231, 273, 317, 358, 408, 451, 486,
        8, 56, 99, 142, 188, 231, 273, 317, 358, 402, 529};

        static int[] y = new int[] {10, 10, 10, 10, 10, 10, 10, 10, 10, 10, 10, 10, 10,
        51, 51, 51, 51, 51, 51, 51, 51, 51, 51, 51, 51, 51,
        90, 90, 90, 90, 90, 90, 90, 90, 90, 90, 90, 90,
        127, 127, 127, 127, 127, 127, 127, 127, 127, 127, 127};

        static int[] w = new int[] {28, 28, 28, 28, 28, 28, 28, 28, 14, 28, 28, 28, 28,
        28, 28, 28, 28, 28, 28, 28, 28, 28, 28, 28, 28, 28,
        18, 18, 28, 18, 28, 28, 28, 28, 28, 18, 18, 28,
        28, 28, 28, 28, 28, 28, 28, 28, 28, 28, 20};

        static int[] h = new int[] {28, 28, 28, 28, 28, 28, 28, 28, 28, 28, 28, 28, 28,
        28, 28, 28, 28, 28, 28, 28, 28, 28, 28, 28, 28, 28,
        28, 28, 28, 28, 28, 28, 28, 28, 28, 28, 28, 28,
        28, 28, 28, 28, 28, 28, 28, 28, 28, 28, 28};

        static string chars = "ABCDEFGHIJKLMNOPQRSTUVWXYZ,.?!#:%&*()-0123456789 ";

        /// <summary>
        /// Sums glyph widths with no spacing, e.g. "HI" is 28 + 14 = 42. A character missing from
        /// chars gives IndexOf -1 and an out-of-range index.
        /// </summary>
        public static int getStringWidth(string str)
        {
            str = str.ToUpper();
            int width = 0;

            for (int i = 0; i < str.Length; i++)
            {
                width = width + w[chars.IndexOf(str[i])];
            }

            return width;

        }

        /// <summary>
        /// Returns 30 for any string, two more than the glyph height of 28 used by every entry.
        /// </summary>
        public static int getStringHeight(string str)
        {
            return 30;
        }

        public static Rectangle getLetterBox(char letter)
        {
            letter = char.ToUpper(letter);
            return new Rectangle(x[chars.IndexOf(letter)], y[chars.IndexOf(letter)], 
                w[chars.IndexOf(letter)], h[chars.IndexOf(letter)]);
        }
    }
}
