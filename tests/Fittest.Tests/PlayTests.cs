/*
 * Plays whole rounds through the menu in arcade, endless and boss-rush modes. It checks waves,
 * scoring, bosses, level order, player joining with the shared life pool, power-ups, objectives
 * and the debug spawn keys. Start enters a mode from the main menu and waits for the skin change
 * to end. Helpers read enemy names, kill or spawn enemies, and empty the field with NoWaves so
 * that a test controls what is on it. Dispose sends the shared game back to the menu after each
 * test.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Xunit;

namespace Fittest.Tests
{
    [Collection("game")]
    public class PlayTests : IDisposable
    {
        readonly GameFixture game;

        public PlayTests(GameFixture game)
        {
            this.game = game;
        }

        public void Dispose()
        {
            // xUnit disposes each test's instance when the test ends, even after a failed assert,
            // so the next test never starts mid-game.
            game.ToMenu();
        }

        /// <summary>From the main menu: PLAY (A), then mode item (left steps the wheel), A.</summary>
        void Start(int mode)
        {
            game.ToMenu();
            game.Press(1, "A", 6);
            // Each of the mode left presses steps one item, so a mode's value is its place on the
            // wheel, and Game1.gameMode confirms this.
            for (int k = 0; k < mode; k++)
                game.Press(1, "DPAD_LEFT", 6);
            game.Press(1, "A", 6);
            Assert.Equal(GAMESTATES.INGAME, game.State);
            Assert.Equal(mode, Game1.gameMode);
            // The test waits, with a bound of 200, until skin switching ends so that it starts on
            // a settled level.
            game.Until(() => !Game1.switchingSkins, 200);
        }

        List<int> EnemyNames()
        {
            // The names are copied into a new list on the game thread, which gives the test a
            // snapshot.
            return game.Invoke(() => Game1.enemies.Select(e => e.getName()).ToList());
        }

        void KillFirst(int name)
        {
            // First throws if no enemy has that name, and the frame after life is set to 0 lets
            // the game handle the death.
            game.Invoke<object>(() => { Game1.enemies.First(e => e.getName() == name).life = 0; return null; });
            game.Frames(1);
        }

        /// <summary>Spawns a floater overlapping player n (a few pixels off, so that corners fall inside).</summary>
        Enemy FloaterOn(int n)
        {
            return game.Invoke(() =>
            {
                // An empty pool gets one floater so that spawnFloater has one to place; the
                // spawned floater is then taken as the last entry in the enemy list.
                List<Enemy> pool = (List<Enemy>)game["floaterList"];
                if (pool.Count == 0)
                    pool.Add(new Floater(Vector2.Zero, ref Game1.aCircle[0]));
                game.Call("spawnFloater", Game1.player[n].getPosition() + new Vector2(8, 8));
                return Game1.enemies.Last();
            });
        }

        void NoWaves()
        {
            game.Invoke<object>(() =>
            {
                // The kill count saved here is written back after destroyEnemy clears the field,
                // and timeSinceLastSpawn set to int.MinValue / 2, that is -1,073,741,824, holds
                // off the next wave.
                object kills = game["numberOfkills"];
                while (Game1.enemies.Count > 0)
                    game.Game.destroyEnemy(Game1.enemies[0]);
                game["numberOfkills"] = kills;
                game["timeSinceLastSpawn"] = int.MinValue / 2;
                return null;
            });
        }

        [Fact]
        public void Arcade_WavesShotsScoreBossAndNextLevel()
        {
            Start(GAME_MODES.ARCADE);
            // First level a single player may play: factor5 (skin 1, super squid).
            Assert.Equal(1, Game1.currentLevel.skin);
            Assert.NotEmpty(EnemyNames());
            Assert.All(EnemyNames(), n => Assert.Contains(n, game.Invoke(() => Game1.getUnlockedEnemies())));

            Enemy target = game.Invoke(() => Game1.enemies[0]);
            game.Pad("1 axis RIGHTX 32767");
            // Each frame, the target is moved 150 px right of player 0 while the right stick
            // points right, until it is gone or the bound of 120 runs out; the score must then be
            // above zero.
            game.Until(() =>
            {
                target.setPosition(Game1.player[0].getPosition() + new Vector2(150, 0));
                return !Game1.enemies.Contains(target);
            }, 120);
            game.Pad("1 axis RIGHTX 0");
            Assert.True(Game1.score.getScore() > 0);

            // Zero rounds left must bring the level's boss in on the next frame.
            game.Invoke<object>(() => { Game1.currentLevel.roundsBeforeBoss = 0; return null; });
            game.Frames(1);
            Assert.True(Game1.bossOnStage);
            Assert.Contains(ENEMIES.SUPER_SQUID, EnemyNames());

            KillFirst(ENEMIES.SUPER_SQUID);
            Assert.False(Game1.bossOnStage);
            // glass needs 2 players, so synthesis (skin 7) comes next.
            Assert.Equal(7, Game1.currentLevel.skin);
            Assert.Equal(GAMESTATES.INGAME, game.State);
        }

        [Fact]
        public void Arcade_NewGameGivesEveryEnemyBackToItsPool()
        {
            Start(GAME_MODES.ARCADE);
            // Pooled plus active floaters give the total the game owns, and a new game must give
            // all of them back.
            Func<int> floaters = () => game.Invoke(() => ((List<Enemy>)game["floaterList"]).Count + Game1.enemies.Count(e => e.getName() == ENEMIES.FLOATER));
            int all = floaters();
            Assert.NotEmpty(EnemyNames());
            Start(GAME_MODES.ARCADE);
            Assert.Equal(all, floaters());
        }

        [Fact]
        public void Endless_NoBossLevelsChangeBySkin()
        {
            Start(GAME_MODES.ENDLESS);
            // Endless takes levels regardless of players: reflection (skin 0) first, then star (2).
            Assert.Equal(0, Game1.currentLevel.skin);
            // In endless mode, zero rounds left must move to the next level with no boss.
            game.Invoke<object>(() => { Game1.currentLevel.roundsBeforeBoss = 0; return null; });
            game.Frames(1);
            Assert.False(Game1.bossOnStage);
            Assert.DoesNotContain(ENEMIES.SUPER_SQUID, EnemyNames());
            Assert.Equal(2, Game1.currentLevel.skin);
            Assert.Equal(2, Game1.nextSkin);
        }

        [Fact]
        public void Endless_AfterLastLevelStartsOverAndPlayGoesOn()
        {
            Start(GAME_MODES.ENDLESS);
            // With the level list emptied, the end of the round must start over at skin 0 and keep
            // play running unpaused.
            game.Invoke<object>(() => { Game1.levels.Clear(); Game1.currentLevel.roundsBeforeBoss = 0; return null; });
            game.Frames(1);
            Assert.Equal(0, Game1.currentLevel.skin);
            Assert.Equal(GAMESTATES.INGAME, game.State);
            Assert.False((bool)game["isPaused"]);
        }

        [Fact]
        public void BossRush_BossOnStageAtOnceAndNextAfterItsDeath()
        {
            Start(GAME_MODES.BOSS_RUSH);
            Assert.True(Game1.bossOnStage);
            Assert.Contains(ENEMIES.SUPER_SQUID, EnemyNames());
            Assert.DoesNotContain(ENEMIES.FLOATER, EnemyNames());
            Assert.Equal(1, game.Invoke(() => Game1.player[0].getGunRank()));

            // After the squid dies, the next level's boss must come at once.
            KillFirst(ENEMIES.SUPER_SQUID);
            game.Frames(1);
            // synthesis's boss, the bubble boss, comes at once.
            Assert.Equal(ENEMIES.BUBBLE_BOSS, Game1.currentLevel.boss);
            Assert.True(Game1.bossOnStage);
            Assert.True(Game1.bubbleBoss.isActive);
        }

        [Fact]
        public void Players_JoinWithStartAndShareTheLifePool()
        {
            Start(GAME_MODES.ARCADE);
            NoWaves();
            // Pad 2's START joins a second player to the same run.
            game.Press(2, "START");
            Assert.NotNull(Game1.player[1]);
            Assert.Equal(2, Game1.playerCount);
            Assert.Equal(GAMESTATES.INGAME, game.State);

            // Player 2 is hit: the pool both players draw on goes down.
            game.Invoke<object>(() => { Game1.player[1].setPosition(new Vector2(300, 300)); Game1.player[1].isVulnerable = true; return null; });
            FloaterOn(1);
            game.Frames(1);
            // After player 2's hit, the pool must stand at 2.
            Assert.Equal(2, Game1.lifePool);

            // Player 1 is hit with the pool's last life: out for good, player 2 plays on.
            game.Invoke<object>(() => { Game1.lifePool = 1; Game1.player[0].isVulnerable = true; return null; });
            FloaterOn(0);
            game.Frames(2);
            Assert.Null(Game1.player[0]);
            Assert.NotNull(Game1.player[1]);
            Assert.Equal(1, Game1.playerCount);
            game.Press(1, "START");
            Assert.Equal(1, Game1.playerCount);
            Assert.Equal(GAMESTATES.INGAME, game.State);
        }

        [Fact]
        public void PowerUps_AppearAfter35KillsAndPickingUpApplies()
        {
            Start(GAME_MODES.ARCADE);
            // A kill count of 35 alone gives no power-up, and the next kill must add one.
            game["numberOfkills"] = 35;
            game.Frames(1);
            Assert.Empty((System.Collections.IList)game["powerUps"]);
            KillFirst(ENEMIES.FLOATER);
            List<PowerUp> powerUps = (List<PowerUp>)game["powerUps"];
            Assert.Single(powerUps);

            int lives = Game1.lifePool;
            // The power-up is made a life and placed on player 0, so the next frame picks it up
            // and lifePool becomes lives + 1.
            game.Invoke<object>(() => { powerUps[0].setType(POWER_UP.LIFE); powerUps[0].setPosition(Game1.player[0].getPosition() + new Vector2(8, 8)); return null; });
            game.Frames(1);
            Assert.Empty(powerUps);
            Assert.Equal(lives + 1, Game1.lifePool);
        }

        [Fact]
        public void PowerUps_ShieldDestroysOneEnemyOnContactThenEnds()
        {
            Start(GAME_MODES.ARCADE);
            NoWaves();
            List<PowerUp> powerUps = (List<PowerUp>)game["powerUps"];
            game.Invoke<object>(() =>
            {
                Animation animation = (Animation)game["aPowerUp"];
                // isVulnerable is set first so that its change to false shows the shield took
                // effect.
                Game1.player[0].isVulnerable = true;
                powerUps.Add(new PowerUp(Game1.player[0].getPosition() + new Vector2(8, 8), POWER_UP.SHIELD, ref animation));
                return null;
            });
            game.Frames(1);
            Assert.False(Game1.player[0].isVulnerable);
            int lives = Game1.lifePool;
            // The floater on the shielded player must be destroyed, vulnerability must return and
            // no life may be spent.
            Enemy floater = FloaterOn(0);
            game.Frames(1);
            Assert.DoesNotContain(floater, game.Invoke(() => Game1.enemies.ToList()));
            Assert.True(Game1.player[0].isVulnerable);
            Assert.Equal(lives, Game1.lifePool);
        }

        Objetives ObjectiveTouched(int type)
        {
            Start(GAME_MODES.ARCADE);
            // 30 kills plus one more bring the objective out, and it must be floating within 3.
            game["numberOfkills"] = 30;
            KillFirst(ENEMIES.FLOATER);
            Objetives obj = (Objetives)game["obj"];
            game.Until(() => obj.getState() == OBJECTIVES.FLOATING, 3);
            NoWaves();
            game.Invoke<object>(() =>
            {
                // type is private, so it is set by reflection before the objective is moved onto
                // player 0.
                typeof(Objetives).GetField("type", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(obj, type);
                obj.setPosition(Game1.player[0].getPosition());
                return null;
            });
            game.Frames(1);
            Assert.Equal(OBJECTIVES.COUNTDOWN, obj.getState());
            // The wait, up to 130, lasts until the countdown ends, which leaves the objective in
            // play for the caller.
            game.Until(() => obj.getState() != OBJECTIVES.COUNTDOWN, 130);
            return obj;
        }

        [Fact]
        public void Objectives_AppearAfter30KillsAndDontShootIsWonByNotShooting()
        {
            Objetives obj = ObjectiveTouched(OBJECTIVES.OBJECTIVE_02);
            // Without shooting, the objective must end in WIN within 320.
            game.Until(() => obj.getState() != OBJECTIVES.PLAYING, 320);
            Assert.Equal(OBJECTIVES.WIN, obj.getState());
        }

        [Fact]
        public void Objectives_DontMoveIsLostByMoving()
        {
            Objetives obj = ObjectiveTouched(OBJECTIVES.OBJECTIVE_01);
            // Pushing the left stick fully right moves player 0, which must lose the objective
            // within 30.
            game.Pad("1 axis LEFTX 32767");
            game.Until(() => obj.getState() != OBJECTIVES.PLAYING, 30);
            game.Pad("1 axis LEFTX 0");
            Assert.Equal(OBJECTIVES.LOSE, obj.getState());
        }

        /// <summary>Holds a key for a few frames.</summary>
        void Key(Microsoft.Xna.Framework.Input.Keys key)
        {
            // Three frames with the key down and two with it up give the game time to see both the
            // press and its release.
            game.Key(key, true);
            game.Frames(3);
            game.Key(key, false);
            game.Frames(2);
        }

        [Fact]
        public void Debug_KeysSpawnWhatTheirCodeSays()
        {
            Start(GAME_MODES.ARCADE);
            NoWaves();
            // W on an empty field must spawn exactly a boss hive. P then adds a spinner at the end
            // of the list, U brings a boss on stage, and T starts a skin switch to currentSkin +
            // 1.
            Key(Microsoft.Xna.Framework.Input.Keys.W);
            Assert.Equal(new List<int> { ENEMIES.BOSS_HIVE }, EnemyNames());
            Key(Microsoft.Xna.Framework.Input.Keys.P);
            Assert.Equal(ENEMIES.SPINNER, EnemyNames().Last());
            Key(Microsoft.Xna.Framework.Input.Keys.U);
            Assert.True(Game1.bossOnStage);
            Key(Microsoft.Xna.Framework.Input.Keys.T);
            Assert.True(Game1.switchingSkins);
            Assert.Equal(Game1.currentSkin + 1, Game1.nextSkin);
        }
    }
}
