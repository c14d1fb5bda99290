/*
 * Holds one level's settings: skin index, music name, boss id, player count and rounds before the
 * boss, each copied unchanged by the constructor.
 */
namespace Fittest
{
    public class Level
    {

        public int skin;
        public string music;
        public int boss;
        public int players;
        public int roundsBeforeBoss;

        public Level(int skinIndex, string backgroundMusic, int bossId, int numPlayers, int roundCount)
        {
            skin = skinIndex;
            music = backgroundMusic;
            boss = bossId;
            players = numPlayers;
            roundsBeforeBoss = roundCount;
        }
    }
}
