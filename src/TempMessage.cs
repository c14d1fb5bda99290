/*
 * A timed message that fades in over the first third of its length, holds, fades out over the last
 * third, and marks itself hidden once frame passes length.
 */
using Microsoft.Xna.Framework;

namespace Fittest
{
    public class TempMessage
    {
        public TempMessage(string newText, int duration)
        {
            text = newText;
            length = duration;
            isDisplayed = true;
            alpha = 0;
            frame = 0;
            col = Color.White;
        }
        public TempMessage(string newText, int duration, Color color)
        {
            text = newText;
            length = duration;
            isDisplayed = true;
            alpha = 0;
            frame = 0;
            col = color;
        }
        public bool isDisplayed;
        public byte alpha;
        public string text = "";
        public int length;
        public int frame;
        public Color col;

        public void update(int time)
        {
            frame += time;
            if (length / 3 > frame)
            {
                // 765 is 3 × 255, so alpha reaches about 255 at length/3: with length 300 and
                // frame 50, alpha = 50 × 765 / 300 = 127.
                alpha = (byte)(frame * 765 / length);
            }
            else if (2 * length / 3 < frame)
            {
                // This mirrors the fade-in on the remaining time; in the middle third, alpha keeps
                // its last value.
                alpha = (byte)((length - frame) * 765 / length);
            }
            // Once frame passes length, the message reports itself as no longer displayed.
            if (frame > length)
            {
                isDisplayed = false;
            }
        }
    }
}
