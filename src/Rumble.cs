/*
 * Record of one vibration request: owning player, duration, left and right strengths, and an
 * action value that starts at 0.
 */
namespace Fittest
{
    class Rumble
    {
        public int owner;
        public int length;
        public float left;
        public float right;
        public int action;

        public Rumble(int player, int duration, float leftStrength, float rightStrength)
        {
            owner = player;
            length = duration;
            left = leftStrength;
            right = rightStrength;
            action = 0;
        }
    }
}
