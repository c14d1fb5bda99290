/*
 * Checks the online menu path with trial mode off. Creating a session must host it and start play
 * with one local gamer. Joining with no host must return to the menu with a message and no session
 * kept. Each test turns trial mode back on and returns to the menu in finally, because the fixture
 * is shared.
 */
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Net;
using Xunit;

namespace Fittest.Tests
{
    [Collection("game")]
    public class NetTests
    {
        readonly GameFixture game;

        public NetTests(GameFixture game)
        {
            this.game = game;
        }

        /// <summary>From the main wheel one step right wraps to its last item, ONLINE.</summary>
        void ToOnline()
        {
            game.Press(1, "DPAD_RIGHT");
            game.Press(1, "A");
            Assert.Equal(MENU.ONLINE, game["curMenu"]);
        }

        [Fact]
        public void Online_CreateSessionHostsAndStartsGame()
        {
            game.ToMenu();
            Guide.IsTrialMode = false;
            try
            {
                ToOnline();
                // A on ONLINE leads to the player limit, a second A hosts the session and moves to
                // PLAY, and a third A starts the game.
                game.Press(1, "A");
                Assert.Equal(MENU.PLAYERLIMIT, game["curMenu"]);
                game.Press(1, "A");
                Assert.True(game.Invoke(() => Game1.networkSession.IsHost));
                Assert.Equal(MENU.PLAY, game["curMenu"]);
                game.Press(1, "A");
                Assert.Equal(GAMESTATES.INGAME, game.State);
                // The gamer list fills only after the session starts, so the test waits with a
                // bound of 20 before checking that it holds just the local gamer.
                game.Until(() => Game1.networkSession.AllGamers.Count == 1, 20);
                Assert.True(game.Invoke(() => Game1.networkSession.AllGamers[0].IsLocal));
                Assert.NotNull(game.Invoke(() => Game1.player[0]));
            }
            finally
            {
                Guide.IsTrialMode = true;
                game.ToMenu();
            }
        }

        [Fact]
        public void Online_JoinSessionWithNoHostShowsNoSessionsFound()
        {
            game.ToMenu();
            Guide.IsTrialMode = false;
            try
            {
                ToOnline();
                // Right then A picks the join item, and with no host the game stays in MENU with
                // networkSession left null.
                game.Press(1, "DPAD_RIGHT");
                game.Press(1, "A");
                Assert.Equal(GAMESTATES.MENU, game.State);
                Assert.Null(game["networkSession"]);
                Assert.Equal("No Sessions Found", game.Invoke(() => Game1.tempMessage.text));

                // A session left open by an earlier online game is left, not kept once disposed.
                game.Do(() => Game1.networkSession = NetworkSession.Create(NetworkSessionType.SystemLink, 2, 2));
                // Pressing A again runs the join with that session already set, and the field must
                // come back null.
                game.Press(1, "A");
                Assert.Null(game["networkSession"]);
            }
            finally
            {
                Guide.IsTrialMode = true;
                game.ToMenu();
            }
        }
    }
}
