namespace Fittest
{
    /// <summary>
    /// Settings for one level; values are stored as given.
    /// </summary>
    public class Level
    {

        public int skin;
        public string music;
        public int boss;
        public int players;
        public int roundsBeforeBoss;

        public Level(int sk, string bckgrndMusic, int chief, int numPlayers, int rounds)
        {
            skin = sk;
            music = bckgrndMusic;
            boss = chief;
            players = numPlayers;
            roundsBeforeBoss = rounds;
        }
    }
}
