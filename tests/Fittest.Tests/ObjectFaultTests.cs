/*
 * Exercises single game objects directly by building them or taking them from the game, then
 * checks one outcome each. The objects are the fluid, enemies, shooter, gate boss, mines, score,
 * question boss ship and Simon boss core. Their update methods are driven with fixed time steps.
 * Most updates run inside game.Do, and only the gate boss test starts an arcade game to spawn
 * into.
 */
using System;
using System.Reflection;
using Microsoft.Xna.Framework;
using Xunit;

namespace Fittest.Tests
{
    [Collection("game")]
    public class ObjectFaultTests
    {
        readonly GameFixture game;

        public ObjectFaultTests(GameFixture game)
        {
            this.game = game;
        }

        [Fact]
        public void Fluid_ForceFollowsDirectionAndDensityStrength()
        {
            DynamicFluid fluid = new DynamicFluid();
            // uPrev and densPrev are private, so they are read by reflection after each setForce
            // call.
            FieldInfo uPrev = typeof(DynamicFluid).GetField("uPrev", BindingFlags.NonPublic | BindingFlags.Instance);
            FieldInfo densPrev = typeof(DynamicFluid).GetField("densPrev", BindingFlags.NonPublic | BindingFlags.Instance);
            fluid.setForce(new Vector2(250, 250), new Vector2(-3, 0), false);
            // A leftward push at (250, 250) must leave a negative value in cell [25, 25], and a
            // zero push with the density flag must add no density there.
            Assert.True(((float[,])uPrev.GetValue(fluid))[25, 25] < 0);
            fluid.setForce(new Vector2(250, 250), Vector2.Zero, true);
            Assert.Equal(0, ((float[,])densPrev.GetValue(fluid))[25, 25]);
        }

        [Fact]
        public void Enemies_AnimationStepsOncePer60Ms()
        {
            Enemy squid = new Enemy(Vector2.Zero, ref Game1.aSuperSquid) { name = 20 };
            // Six updates of 20 ms, 120 ms in all, must leave the squid's animFrame at 1.
            game.Do(() =>
            {
                for (int i = 0; i < 6; i++)
                    squid.update(20);
            });
            Assert.Equal(1, squid.animFrame);
        }

        [Fact]
        public void Shooter_RecoversLifeSevenSecondsAfterReleasingSpikes()
        {
            Shooter shooter = new Shooter(new Vector2(700, 500), ref Game1.aShooters[0]);
            game.Do(() =>
            {
                // After the hit, 500 updates of 16 ms run for 8000 ms, past the seven seconds; the
                // shooter must then be unable to die and back at life 8.
                shooter.wasHit(0, 7);
                for (int i = 0; i < 500; i++)
                    shooter.update(new GameTime(TimeSpan.Zero, TimeSpan.FromMilliseconds(16)));
            });
            Assert.False(shooter.canDie);
            Assert.Equal(8, shooter.life);
        }

        [Fact]
        public void GateBoss_HitWhileTheLaserFiresAddsNoSecondLaser()
        {
            game.ToMenu();
            game.StartArcade();
            int lasers = game.Invoke(() =>
            {
                game.Game.spawnBoss(ENEMIES.GATE_BOSS);
                GateBoss boss = (GateBoss)Game1.enemies.Find(e => e is GateBoss);
                // Each boss update is 16 ms, so 200 updates make 3200 ms and 260 make 4160 ms.
                Action<int> updates = n => { for (int i = 0; i < n; i++) boss.update(16); };
                updates(200); // enters
                boss.wasHit(0, 11);
                updates(260); // charges and fires
                boss.wasHit(0, 11);
                updates(300);
                // Counting the enemies equal to boss.laser shows whether the second hit added the
                // laser a second time.
                return Game1.enemies.FindAll(e => e == boss.laser).Count;
            });
            Assert.Equal(1, lasers);
        }

        [Fact]
        public void Mines_ReusedMineExplodesAfterTheSameTime()
        {
            int[] updates = new int[2];
            game.Do(() =>
            {
                Mine mine = Game1.mineList[0];
                for (int n = 0; n < 2; n++)
                {
                    // The same pooled mine is armed twice, and updates are counted until it
                    // reaches state 2, capped at 400 so that a mine which never gets there still
                    // ends the loop.
                    mine.newMine(new Vector2(300, 300), 0);
                    while (mine.state != 2 && updates[n] < 400)
                    {
                        mine.update(16);
                        updates[n]++;
                    }
                }
            });
            // 300 to 350 updates of 16 ms is 4800 to 5600 ms, and the reused mine must take
            // exactly as many updates.
            Assert.InRange(updates[0], 300, 350);
            Assert.Equal(updates[0], updates[1]);
        }

        [Fact]
        public void Score_LostPointsLeaveTheMultiplierAtOne()
        {
            Score score = new Score();
            game.Do(() =>
            {
                score.addPoints(1000, 0);
                score.suckScore(10);
                score.suckScore(500);
                score.addPoints(100, 0);
            });
            // The points taken by suckScore do not show in getScore: 1000 + 100 gives 1100, with
            // the multiplier left at 1.
            Assert.Equal(1, score.multiplier);
            Assert.Equal(1100, score.getScore());
        }

        [Fact]
        public void QuestionBossShip_ChasesAnotherPlayerOnceItsTargetLeaves()
        {
            QuestionBossShip ship = new QuestionBossShip(new Vector2(640, 360), null);
            ship.state = QUESTION_BOSS.SEEKING_AND_SHOOTING;
            // attackTo names player slot 1, which stays null in the array passed to update, so the
            // ship must switch to player 0.
            ship.attackTo = 1;
            ship.needTarget = false;
            Player[] players = new Player[4];
            game.Do(() =>
            {
                players[0] = new Player(new Vector2(100, 360), ref Game1.aPlayer[0]);
                ship.update(players, 16);
            });
            Assert.Equal(0, ship.attackTo);
            Assert.True(ship.getSpeed().X < 1); // (1, 1) turns towards the player on the left
        }

        [Fact]
        public void SimonBoss_SurvivesSequencesPastTwentyEntries()
        {
            SimonBossCore core = new SimonBossCore(new Vector2(640, 360), Game1.aSimonBossCore);
            game.Do(() =>
            {
                core.state = 0;
                for (int sequence = 0; sequence < 18; sequence++)
                {
                    core.update(5001); // floats, then shows a new sequence
                    while (core.state == 1)
                        core.update(700);
                    while (core.state == 3)
                    {
                        // Each step answers with the entry the core expects next, so every
                        // sequence is passed and the core moves on to the next round.
                        core.nodeHit = core.orderArray[core.counter];
                        core.update(0);
                    }
                    core.update(2500); // vulnerable time ends
                }
            });
            // Eighteen passes must bring round to 20 without the core failing on the longer
            // sequences.
            Assert.Equal(20, core.round);
        }
    }
}
