/*
 * Timed mine bullet whose update adds elapsed milliseconds to timer and advances lastLandMark in
 * 250 ms steps. The blink frame is keyed off that landmark, and the state becomes EXPLODE at 5000
 * ms. destroyBullet moves the mine from Game1.shots into Game1.mineList, and newMine resets the
 * same object's position, owner, state and timers.
 */
using System;
using Microsoft.Xna.Framework;

namespace Fittest
{
    public class Mine : Bullet
    {
        private enum States
        {
            LIGHT_OFF,
            LIGHT_ON,
            EXPLODE
        };

        public int timer = 0;
        public int lastLandMark = 0;

        public Mine(Vector2 pos, int source, ref Animation anim) : base(pos, ref anim)
        {
            state = (int)States.LIGHT_OFF;
            type = 1;
            playerNum = source;
            position = pos;
            isActive = true;
        }

        /// <summary>
        /// The mine is added to mineList before it is removed from shots, so the object is kept
        /// rather than dropped.
        /// </summary>
        public override void destroyBullet()
        {
            Game1.mineList.Add(this);
            Game1.shots.Remove(this);
        }

        public void newMine(Vector2 pos, int source)
        {
            state = (int)States.LIGHT_OFF;
            playerNum = source;
            position = pos;
            lastLandMark = 0;
            timer=0;
        }

        public override void update(int time)
        {
            timer += time;
            // Advances at most one 250 ms step per call, so lastLandMark lands on every multiple
            // of 250 in turn. For example, timer 260 gives landmark 250, and the exact-match cases
            // below are all reached even after long frames.
            if (timer > lastLandMark + 250)
            {
                lastLandMark += 250;
            }

            System.Console.WriteLine("update mine " + state);

            // Landmarks not listed leave animFrame unchanged. The light flips at 1, 2, 3 and 4 s,
            // then every 250 ms until 5 s.
            switch (lastLandMark)
            {
                case 1000:
                    animFrame = (int)States.LIGHT_ON;
                    break;
                case 2000:
                    animFrame = (int)States.LIGHT_OFF;
                    break;
                case 3000:
                    animFrame = (int)States.LIGHT_ON;
                    break;
                case 4000:
                    animFrame = (int)States.LIGHT_OFF;
                    break;
                case 4250:
                    animFrame = (int)States.LIGHT_ON;
                    break;
                case 4500:
                    animFrame = (int)States.LIGHT_OFF;
                    break;
                case 4750:
                    animFrame = (int)States.LIGHT_ON;
                    break;
                case 5000:
                    state = (int)States.EXPLODE;
                    break;
            };
        }
    }
}
