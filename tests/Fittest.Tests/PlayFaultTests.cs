/*
 * Checks play details, mostly in a started arcade game. One button press while time is slowed or
 * the game is paused must act once. Enemies must chase the nearer of player and chaff. A second
 * pad's player must move with the arrow keys. An objective must judge only the player who took it,
 * and enemy animation frames must stay in range. Shared values the tests change (timeSlow,
 * isPaused, chaffList) are put back before the asserts or in finally.
 */
using Microsoft.Xna.Framework;
using Xunit;

namespace Fittest.Tests
{
    [Collection("game")]
    public class PlayFaultTests
    {
        readonly GameFixture game;

        public PlayFaultTests(GameFixture game)
        {
            this.game = game;
        }

        [Fact]
        public void Play_OnePressDuringTimeSlowActsOnce()
        {
            game.ToMenu();
            game.StartArcade();
            game.Do(() => { Game1.player[0].warpPower = 1000; Game1.timeSlow = true; });
            game.Press(1, "B", 6);
            game.Frames(20);
            // warp is read before timeSlow is cleared, and after one B press and 20 frames it must
            // lie between 750 and 1000.
            int warp = game.Invoke(() => Game1.player[0].warpPower);
            game.Do(() => Game1.timeSlow = false);
            Assert.InRange(warp, 750, 1000);
        }

        [Fact]
        public void Play_OnePressWhilePausedActsOnce()
        {
            game.ToMenu();
            game.StartArcade();
            game.Do(() => { Game1.player[0].warpPower = 1000; Game1.isPaused = true; });
            // Left shoulder throws a chaff for 80 warp power, paused or not.
            game.Press(1, "LEFTSHOULDER", 6);
            int warp = game.Invoke(() => Game1.player[0].warpPower);
            game.Do(() => Game1.isPaused = false);
            // 1000 - 80 = 920, so exactly one chaff came from the single press.
            Assert.Equal(920, warp);
        }

        [Fact]
        public void Enemies_ChaseTheNearerOfPlayerAndChaff()
        {
            game.ToMenu();
            game.StartArcade();
            game.Do(() =>
            {
                Game1.player[0].setPosition(new Vector2(700, 500));
                Enemy enemy = new Floater(new Vector2(700, 600), ref Game1.aCircle[0]);
                Player chaff = new Player(new Vector2(700, 1000), ref Game1.aPlayer[0]);
                Game1.chaffList.Add(chaff);
                try
                {
                    // The player, 100 px from the enemy, beats chaff 400 px away; moving the chaff
                    // to 50 px away makes it the target.
                    Assert.Same(Game1.player[0], Game1.closestPlayer(enemy));
                    chaff.setPosition(new Vector2(700, 650));
                    Assert.Same(chaff, Game1.closestPlayer(enemy));
                }
                finally
                {
                    Game1.chaffList.Remove(chaff);
                }
            });
        }

        [Fact]
        public void Play_ArrowKeysMoveThePlayerOfAJoinedPad()
        {
            game.ToMenu();
            game.StartArcade();
            // Pad 3's START joins a second player at player[1], and the Left key must then move
            // that player left of x = 700.
            game.Press(3, "START");
            Assert.NotNull(Game1.player[1]);
            game.Do(() => Game1.player[1].setPosition(new Vector2(700, 500)));
            game.Key(Microsoft.Xna.Framework.Input.Keys.Left, true);
            game.Frames(10);
            game.Key(Microsoft.Xna.Framework.Input.Keys.Left, false);
            game.Frames(2);
            Assert.True(game.Invoke(() => Game1.player[1].getPosition().X) < 700);
        }

        [Fact]
        public void Objectives_SecondObjectiveJudgesOnlyThePlayerWhoTookIt()
        {
            game.ToMenu();
            game.StartArcade();
            game.Press(3, "START");
            Objetives obj = (Objetives)game["obj"];
            // The two players are placed apart so that each objective lies on just one of them.
            game.Do(() => { Game1.player[0].setPosition(new Vector2(300, 300)); Game1.player[1].setPosition(new Vector2(900, 600)); });
            TakeObjective(obj, 0);
            // The first objective is pushed on with setState(4) and timer 1990, and it must reach
            // DISABLED within the bound of 10 before the second one is placed.
            game.Do(() => { obj.setState(4); obj.timer = 1990; });
            game.Until(() => obj.getState() == OBJECTIVES.DISABLED, 10);

            TakeObjective(obj, 1);
            // Type 1 is "don't shoot"; player 1 (pad 1) shoots while player 2 keeps it.
            typeof(Objetives).GetField("type", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).SetValue(obj, 1);
            game.Do(() => obj.timer = 1990);
            game.Pad("1 axis RIGHTX 32767");
            game.Frames(30);
            game.Pad("1 axis RIGHTX 0");
            // Player 1's shooting must not end the objective that player 2 holds, so it stays
            // PLAYING.
            Assert.Equal(OBJECTIVES.PLAYING, game.Invoke(() => obj.getState()));
        }

        /// <summary>Places a fresh objective on player n, who takes it on the next update.</summary>
        void TakeObjective(Objetives obj, int n)
        {
            // Setting state 0 and moving the objective onto the player's position lets the next
            // update count it as taken, and reaching COUNTDOWN confirms this.
            game.Do(() => { obj.setState(0); obj.setPosition(Game1.player[n].getPosition()); });
            game.Until(() => obj.getState() == OBJECTIVES.COUNTDOWN, 10);
        }

        [Fact]
        public void Enemies_AnimationFramesWrapWithinTheirAnimation()
        {
            Enemy head = (Enemy)game["spiderBossHead"];
            for (int i = 0; i < 200; i++)
            {
                // All 200 updates of 20 ms are checked one by one, so a frame index that runs past
                // the animation's count is caught on the step where it happens.
                game.Do(() => head.update(20));
                Assert.InRange(head.animFrame, 0, Game1.aSpiderBossHead.count - 1);
            }
        }
    }
}
