/*
 * Keeps raw points per player and a shared total scaled by a multiplier. addPoints also feeds a
 * run counter; when the counter reaches pointsTillNext, the threshold doubles, the multiplier
 * rises and the counter value is stored as previousJumpAt. suckScore drains the counter and can
 * lower the multiplier. getPercentage reports progress from the last jump toward the next
 * threshold.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Fittest
{
    public class Score
    {
        public int multiplier;
        int pointsTillNext;
        int totalScore;
        int[] playerScore = new int[5];
        int pointsSinceLastReset;
        int previousJumpAt;

        public Score()
        {
            pointsTillNext = SCORE.POINTSTILLX2;
            multiplier = 1;
            pointsSinceLastReset = 0;
            previousJumpAt = 0;
        }

        public void suckScore(int amount)
        {
            pointsSinceLastReset -= amount;
            if (pointsSinceLastReset < 0) pointsSinceLastReset = 0;
            // Falling below the last jump point loses one multiplier level, down to 1, and the jump
            // point is halved.
            if (pointsSinceLastReset < previousJumpAt && multiplier > 1)
            {
                multiplier--;
                previousJumpAt /= 2;
                Game1.tempMessage = new TempMessage("X" + multiplier, 2 * 1000, Color.Red);
            }
        }

        public void resetMultiplier()
        {
            // Only the multiplier run is cleared; totalScore and the per-player scores are kept.
            multiplier = 1;
            pointsTillNext = SCORE.POINTSTILLX2;
            pointsSinceLastReset = 0;
            previousJumpAt = 0;
        }

        public void resetAll()
        {
            for (int i=0; i<4; i++)
            {
               playerScore[i] = 0;
            }
            totalScore = 0;
            pointsTillNext = SCORE.POINTSTILLX2;
            multiplier = 1;
            pointsSinceLastReset = 0;
            previousJumpAt = 0;
        }

        public float getPercentage()
        {
            // Progress between jump points: counter 1500, previous jump 1000 and next threshold
            // 2000 give 0.5.
            return ((float)pointsSinceLastReset - (float)previousJumpAt) / ((float)pointsTillNext - (float)previousJumpAt);
        }

        public int getScore()
        {
            return totalScore;
        }

        public void setScore(int newScore)
        {
            totalScore = newScore;
        }

        public int getScore(int playerIndex)
        {
            return playerScore[playerIndex];
        }

        public void addPoints(int pointsToAdd,int playerIndex)
        {
            playerScore[playerIndex] += pointsToAdd;
            // Per-player scores get raw points, while the total and the run counter get points
            // times the multiplier.
            totalScore += pointsToAdd * multiplier;
            pointsSinceLastReset += pointsToAdd * multiplier;
            // At most one step is taken per call. With threshold 1000 and counter 900, adding 200
            // at x1 gives counter 1100, threshold 2000, multiplier 2 and jump point 1100.
            if (pointsSinceLastReset >= pointsTillNext)
            {
                pointsTillNext *= 2;
                multiplier++;
                previousJumpAt = pointsSinceLastReset;
                Game1.tempMessage = new TempMessage("X" + multiplier, 2 * 1000, Color.Red);
            }
        }
    }
}
