/*
 * Checks that the shared game fixture has passed its start-up and reached the main menu with the
 * music playing.
 */
using Microsoft.Xna.Framework.Audio;
using Xunit;

namespace Fittest.Tests
{
    [Collection("game")]
    public class StartTests
    {
        readonly GameFixture game;

        public StartTests(GameFixture game)
        {
            this.game = game;
        }

        [Fact]
        public void Start_LoadsThroughLogosToMainMenuWithMusic()
        {
            Assert.Equal(GAMESTATES.MENU, game.State);
            Assert.True(Game1.music.IsPlaying);
        }
    }
}
