/*
 * Drives the shared game fixture through the end of an arcade game to check the high-score flow. A
 * score that beats the table leads to name entry, is inserted at the top, saved and read back
 * after a simulated restart, while a score equal to the last entry goes straight to the table
 * unchanged. Finishing the last level offers endless play or name entry. Each test returns to the
 * menu before starting and again in a finally block, so the fixture is left at the menu for the
 * next test.
 */
using Xunit;

namespace Fittest.Tests
{
    [Collection("game")]
    public class ScoreTests
    {
        readonly GameFixture game;

        public ScoreTests(GameFixture game)
        {
            this.game = game;
        }

        /// <summary>The table as stored, through the game's own load.</summary>
        HighScoreData Table()
        {
            return game.Invoke(() =>
            {
                HighScoreData t = game.Game.LoadHighScores(game.Game.HighScoresFilename);
                // The arrays are cloned so that later changes to the game's table cannot alter
                // this snapshot.
                return new HighScoreData { Count = t.Count, Score = (int[])t.Score.Clone(), PlayerName = (string[])t.PlayerName.Clone() };
            });
        }

        /// <summary>Ends the game with the given score: the only player loses the last life.</summary>
        void GameOver(int points)
        {
            game.Invoke<object>(() =>
            {
                Game1.score.setScore(points);
                // With the pool at one, the life lost next is the last one, so the game ends.
                Game1.lifePool = 1;
                Game1.player[0].loseLife();
                return null;
            });
            game.Until(() => game.State != GAMESTATES.INGAME, 60);
        }

        [Fact]
        public void GameOver_ScoreThatBeatsTableIsNamedSavedShownAndKeptAfterRestart()
        {
            game.ToMenu();
            try
            {
                HighScoreData old = Table();
                // Adding 100 to the top score beats every entry, so the new score is expected to
                // take first place.
                int points = old.Score[0] + 100;
                game.StartArcade();
                GameOver(points);
                Assert.Equal(GAMESTATES.NAME_ENTRY, game.State);

                // The name and cursor are reset so that the presses below start from a known
                // position; the assertion after them checks that they spell "kl".
                game["recordPlayerName"] = "";
                game["curItem"] = 0;
                game.Press(1, "DPAD_DOWN");
                game.Press(1, "A");
                game.Press(1, "A");
                game.Press(1, "B");
                game.Press(1, "DPAD_RIGHT");
                game.Press(1, "A");
                Assert.Equal("kl", game["recordPlayerName"]);
                game.Press(1, "START");

                Assert.Equal(GAMESTATES.HIGHSCORES, game.State);
                HighScoreData shown = (HighScoreData)game["highScoreData"];
                Assert.Equal("kl", shown.PlayerName[0]);
                Assert.Equal(points, shown.Score[0]);
                // Each old entry is expected one place lower: for example, the old first entry is
                // now at index 1, and the old tenth entry has dropped off.
                for (int i = 1; i < 10; i++)
                {
                    Assert.Equal(old.PlayerName[i - 1], shown.PlayerName[i]);
                    Assert.Equal(old.Score[i - 1], shown.Score[i]);
                }

                // A new start: no storage device chosen and nothing loaded, so the table that
                // drawHighScores shows is read back from the file.
                game.Invoke<object>(() =>
                {
                    Game1.device = null;
                    game["data"] = new HighScoreData();
                    game.Game.highScoreData = new HighScoreData();
                    return null;
                });
                game.Frames(1);
                shown = (HighScoreData)game["highScoreData"];
                Assert.Equal("kl", shown.PlayerName[0]);
                Assert.Equal(points, shown.Score[0]);
                // The old ninth score is now last, which shows that the shifted table was saved
                // and not just shown.
                Assert.Equal(old.Score[8], shown.Score[9]);
            }
            finally
            {
                game.ToMenu();
            }
        }

        [Fact]
        public void GameOver_ScoreEqualToLastEntryGoesStraightToTableUnsaved()
        {
            game.ToMenu();
            try
            {
                HighScoreData old = Table();
                game.StartArcade();
                // A tie with the last entry does not qualify, so the table read from storage
                // afterwards must be unchanged.
                GameOver(old.Score[9]);
                Assert.Equal(GAMESTATES.HIGHSCORES, game.State);
                Assert.Equal(old.Score, Table().Score);
                Assert.Equal(old.PlayerName, Table().PlayerName);
            }
            finally
            {
                game.ToMenu();
            }
        }

        /// <summary>
        /// Plays the last one-player arcade level to its end: its boss (the hive) spawns with no
        /// rounds left and is killed, with every level for this player count already played.
        /// </summary>
        void ToCongratulations()
        {
            game.StartArcade();
            game.Until(() => !Game1.switchingSkins, 200);
            game.Invoke<object>(() =>
            {
                // The last level is found before the removal below, so the local variable still
                // holds it after it leaves the list.
                Level last = Game1.levels.Find(l => l.music == "cellular");
                Game1.levels.RemoveAll(l => l.players <= Game1.playerCount);
                // With no rounds left, the boss spawns at once, which the next wait relies on.
                last.roundsBeforeBoss = 0;
                Game1.currentLevel = last;
                return null;
            });
            game.Until(() => Game1.bossOnStage, 10);
            // Setting the hive's life to zero kills it; the game then moves to congratulations
            // because no levels remain.
            game.Invoke(() => Game1.enemies.Find(e => e.getName() == ENEMIES.BOSS_HIVE).life = 0);
            game.Until(() => game.State == GAMESTATES.CONGRATULATIONS, 10);
        }

        [Fact]
        public void Congratulations_StartContinuesInEndless()
        {
            game.ToMenu();
            try
            {
                ToCongratulations();
                game.Press(1, "START");
                Assert.Equal(GAMESTATES.INGAME, game.State);
                Assert.False((bool)game["isPaused"]);
                Assert.Equal(GAME_MODES.ENDLESS, game["gameMode"]);
                Assert.NotNull(game.Invoke(() => Game1.player[0]));
            }
            finally
            {
                game.ToMenu();
            }
        }

        [Fact]
        public void Congratulations_BackGoesToNameEntry()
        {
            game.ToMenu();
            try
            {
                ToCongratulations();
                game.Press(1, "BACK");
                Assert.Equal(GAMESTATES.NAME_ENTRY, game.State);
                Assert.False((bool)game["isPaused"]);
            }
            finally
            {
                game.ToMenu();
            }
        }
    }
}
