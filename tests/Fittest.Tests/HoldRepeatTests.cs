/*
 * Checks that holding a direction on pad 1, on the D-pad or the left stick, keeps stepping both
 * the main menu wheel and the name-entry cursor instead of moving once.
 */
using Xunit;

namespace Fittest.Tests
{
    [Collection("game")]
    public class HoldRepeatTests
    {
        readonly GameFixture game;

        public HoldRepeatTests(GameFixture game)
        {
            this.game = game;
        }

        /// <summary>Holds one direction of pad 1 for three seconds and counts the steps taken.</summary>
        int StepsWhileHeld(string down, string up, System.Func<int> position)
        {
            int start = position();
            game.Pad("1 " + down);
            game.Frames(180);
            // A single press would give one step, so the tests demand more than one to prove the
            // hold repeats.
            int steps = System.Math.Abs(position() - start);
            game.Pad("1 " + up);
            game.Frames(3);
            return steps;
        }

        [Theory]
        [InlineData("down DPAD_RIGHT", "up DPAD_RIGHT")]
        [InlineData("axis LEFTX 32767", "axis LEFTX 0")]
        public void Menus_HeldDirectionRepeatsOnWheelAndInNameEntry(string down, string up)
        {
            game.State = GAMESTATES.MENU;
            game["curMenu"] = 0;
            // Dividing the wheel's target angle by this step and rounding gives an item count;
            // with, say, 6 items, 2π/3 gives 2.
            float step = Microsoft.Xna.Framework.MathHelper.TwoPi / MENU.ITEMCOUNT[0];
            Assert.True(StepsWhileHeld(down, up, () => (int)System.Math.Round((float)game["angleToRotateTo"] / step)) > 1);

            game.State = GAMESTATES.NAME_ENTRY;
            game["curItem"] = 0;
            Assert.True(StepsWhileHeld(down, up, () => (int)game["curItem"]) > 1);
            // Leaves the shared game back in the menu for the next test of the collection.
            game.State = GAMESTATES.MENU;
            game["curItem"] = 0;
        }
    }
}
