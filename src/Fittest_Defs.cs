namespace Fittest
{
    /// <summary>
    /// Both letter offsets are 58, twice the number offset and width of 29. CHAR_I_W 9 is narrower
    /// than the usual CHAR_W 27.
    /// </summary>
    class FONTS
    {
        // offsets used when drawing the alphabet.
        public const int OFFSET_UP_LOW_Y = 43,
        // map starting position
        MAP_START_Y = 0,
        MAP_START_UP_X = 1,
        OFFSET_UP_X = 58,
        MAP_START_LOW_X = 30,
        OFFSET_LOW_X = 58,
        MAP_START_NUM_X = 1,
        OFFSET_NUM_X = 29,
        CHAR_NUM_W = 29,
        CHAR_I_W = 9,
        CHAR_W = 27,
        CHAR_H = 35,
        CHAR_SPACE = 30,
        // the start position for the text to be drawn
        START_Y = 500,
        // 3 states of text alignment
        CENTER = 0,
        LEFT = 1,
        RIGHT = 2;
    }
    class STATE
    {
        // object states
        public const int IDLE = 0;
        /// <summary>
        /// The two states must keep distinct values.
        /// </summary>
        public const int ACTIVE = 1;
    }
    class PlayerState
    {
        // the controller of a player slot that no pad has taken
        public const int Not_Set = 4;
    }
    class PlayerStatus
    {
        // the player colours by slot, as the HUD gauges draw them
        public const int Yellow = 0;
        public const int Green = 1;
        public const int Blue = 2;
        public const int Red = 3;
    }
}
