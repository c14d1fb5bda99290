namespace Fittest
{
    /// <summary>
    /// SQUIDDY's wave starts at round 150, the latest of the wave tables here. Its state values
    /// only need to be distinct from each other.
    /// </summary>
    class SQUIDDY                           //stork spawns from map
    {
        public const float SPEED = 2.0f;
        public const int POINTVALUE = 50;
        /// <summary>
        /// With SPAWN_AMOUNT 3 and SPAWN_VARIANCE 1, a wave can reach 4, still under MAX_SPAWN 6.
        /// </summary>
        public const int STARTING_ROUND = 150;
        public const int SPAWN_AMOUNT = 3;  //starting spawn amount
        public const int SPAWN_VARIANCE = 1;
        public const int MAX_SPAWN = 6;

        public const float TURN_SPEED = 0.05f;
        public const int STATE_TURNING = 0;
        public const int STATE_MOVING = 1;
    }
    /// <summary>
    /// The three STATE_ values must stay distinct. SPAWNING_ROUND 30 is the same round at which
    /// SPINNER waves start.
    /// </summary>
    class BOSS_HIVE//used as boss round
    {
        public const int STATE_ENTERING = 0;
        public const float ROTATION_SPEED = 0.03f;
        public const int STATE_SPINNING = 1;
        public const int STATE_STILL = 2;
        public const int MOVE_SPEED = 1;
        public const int END_POSITION_X = 500;
        /// <summary>
        /// 2000 milliseconds is one drone every 2 seconds.
        /// </summary>
        public const int DRONE_SPAWN_SPEED = 2000;//milliseconds

        //variables used for enemy wwave
        public const int SPAWNING_ROUND = 30; //round needed progress to green wheel
        /// <summary>
        /// At BULLET.DAMAGE of 1, LIFE 100 takes 100 hits if each hit subtracts its damage.
        /// </summary>
        public const int LIFE = 100;
    }
    /// <summary>
    /// Wave start rounds in this file run FLOATER 0, SHOOTER 10, STIKER 20, SPINNER 30, ROD 60,
    /// BOUNCER 80, LEECH 90, FEEDER 110, ABSORBER 130, SQUIDDY 150. In every table, SPAWN_AMOUNT
    /// plus SPAWN_VARIANCE stays below MAX_SPAWN. For example, FLOATER reaches 8 of 30.
    /// </summary>
    class FLOATER //flys slowly from sides to other
    {
        public const float SPEED = 10f;
        public const int POINTVALUE = 25;
        //variables used for enemy wave
        public const int STARTING_ROUND = 0;           //starting round
        public const int SPAWN_AMOUNT = 5;  //starting spawn amount
        public const int SPAWN_VARIANCE = 3;
        public const int MAX_SPAWN = 30;
    }
    /// <summary>
    /// MERGE_DISTANCE_SQ is a squared distance, so 5000 is about 70.7 units between spinners.
    /// </summary>
    class SPINNER               //spin around map clearings
    {
        public const float SPEED = 2.50f;
        public const int POINTVALUE = 30;
        /// <summary>
        /// LIFE 2 means a spinner survives the first hit.
        /// </summary>
        public const int LIFE = 2;    //times to be hit before die

        //variables used for enemy wave
        public const int STARTING_ROUND = 30;           //starting round
        public const int SPAWN_AMOUNT = 8;  //starting spawn amount
        public const int SPAWN_VARIANCE = 5;
        public const int MAX_SPAWN = 30;

        //variable to determinate how close the spinner goto to other spinner to merge. the lower the closer
        //for it to merge
        public const int MERGE_DISTANCE_SQ = 5000;
    }
    class BOUNCER//bounce around
    {
        public const float SPEED = 2.50f;
        public const int POINTVALUE = 25;
        //variables used for enemy wave
        public const int STARTING_ROUND = 80;           //starting round
        /// <summary>
        /// BOUNCER has the tightest margin after ABSORBER and SHOOTER: 3 plus 3 is 6 of a maximum
        /// of 8.
        /// </summary>
        public const int SPAWN_AMOUNT = 3;  //starting spawn amount
        public const int SPAWN_VARIANCE = 3;
        public const int MAX_SPAWN = 8;
    }
    class ROD//bounce off map clearing
    { 
        public const float SPEED = 2.50f;
        public const int POINTVALUE = 25;
        //variables used for enemy wave
        public const int STARTING_ROUND = 60;           //starting round
        public const int SPAWN_AMOUNT = 6;  //starting spawn amount
        public const int SPAWN_VARIANCE = 3;
        public const int MAX_SPAWN = 20;
    }
    class ABSORBER//attach to from l the hive 
    {
        public const float SPEED = 2.50f;
        public const int POINTVALUE = 25;
        //variables used for enemy wave
        public const int STARTING_ROUND = 130;           //starting round
        public const int SPAWN_AMOUNT = 1;  //starting spawn amount
        public const int SPAWN_VARIANCE = 1;
        public const int MAX_SPAWN = 3;
    }
    class LEECH//seek out the queen
    {
        public const float SPEED = 2.50f;
        public const int POINTVALUE = 25;
        //variables used for enemy wave
        public const int STARTING_ROUND = 90;           //starting round
        public const int SPAWN_AMOUNT = 5;  //starting spawn amount
        public const int SPAWN_VARIANCE = 2;
        public const int MAX_SPAWN = 20;
    }
    class STIKER                        //Spawn at start.  attach to player.
    {
        /// <summary>
        /// MAX_STIKERS_ATTACHED copies this count, so changing it also changes how many attachments
        /// the player can take.
        /// </summary>
        public const int NUMBER_OF_STIKERS = 8;
        public const double SPAWNING_RADIUS = 1.1780972450961724;//used for ensuring that stikers aren't spawning on top of eachother

        public const float TIME_TO_EXPLODE = 3000.0f;    // 3 seconds
        /// <summary>
        /// This is a float copy of an int constant: 8 becomes 8.0f.
        /// </summary>
        public const float MAX_STIKERS_ATTACHED = NUMBER_OF_STIKERS;     //How many times to hit player before death
        public const int TYPE_OF_STIKER = 0;

        public const float SPEED = 5f;
        public const int POINTVALUE = 25;
        /// <summary>
        /// POINTVALUE_HIVE of 250 is ten times the plain POINTVALUE of 25.
        /// </summary>
        public const int POINTVALUE_HIVE = 250;
        //variables used for enemy wave
        public const int STARTING_ROUND = 20;           //starting round
        public const int SPAWN_AMOUNT = 1;  //starting spawn amount
        public const int SPAWN_VARIANCE = 1;
        public const int MAX_SPAWN = 5;
    }
    class SHOOTER//fires spikes in circle when hit
    {
        public const float SPEED = 2.0f;
        /// <summary>
        /// If the six spikes are evenly spaced in the circle, they sit 60 degrees apart.
        /// </summary>
        public const int NUMBER_OF_SPIKES = 6;
        public const int TIMES_TO_BE_HIT_BEFORE_FIREING = 7;
        public const int TIME_TO_REGROW_SPIKES = 7000;
        public const int POINTVALUE = 100;
        //variables used for enemy wave
        public const int STARTING_ROUND = 10;           //starting round
        public const int SPAWN_AMOUNT = 3;  //starting spawn amount
        public const int SPAWN_VARIANCE = 2;
        public const int MAX_SPAWN = 6;
    }
    class SPIKE            //spawns from a shooter
    {
        /// <summary>
        /// SPIKE speed 8 matches BULLET speed 8.0.
        /// </summary>
        public const float SPEED = 8f;
    }
    class BULLET               //fired by player
    {
        public const float SPEED = 8.0f;
        public const int DAMAGE = 1;
    }
    class FEEDER              //follows bullets
    {
        public const float SPEED = 1.0f;
        public const int NUMBER_MAX_BULLETS = 8;
        public const int STARTING_ROUND = 110;          //starting round
        public const int SPAWN_AMOUNT = 3;  //starting spawn amount
        public const int SPAWN_VARIANCE = 2;
        public const int MAX_SPAWN = 7;

        /// <summary>
        /// FEEDER turns faster than SQUIDDY: 0.08 against 0.05 per step.
        /// </summary>
        public const float TURN_SPEED = 0.08f;
    }

    class DRONE
    {
        public const float SPEED = 5f;
        /// <summary>
        /// At 10 points, a drone is worth the least of any enemy here.
        /// </summary>
        public const int POINTVALUE = 10;
    }
    /// <summary>
    /// The item counts are built from the arrays above them. Static initializers run in text order,
    /// so they must stay below every array they read.
    /// </summary>
    class MENU
    {
        // Y position for menu item off the screen, so they can slide when the menu is started
        public const int FROM_TOP = 600;
        // the identifier and count for each menu
        public const int MAIN = 0;
        /// <summary>
        /// Each menu id is an index into ITEMCOUNT. CONTROLS (1) maps to HELPMENUITEM's count and
        /// PLAYERLIMIT (7) to MULTIPLAYERCOUNTMENU's count. DEMOMAINMENUITEM has no slot of its
        /// own, but it has the same 8 entries as MAINMENUITEM.
        /// </summary>
        public const int CONTROLS = 1;
        public const int HIGHSCORE = 2;
        public const int CREDITS = 3;
        public const int QUIT = 4;
        public const int PLAY = 5;
        public const int ONLINE = 6;
        public const int PLAYERLIMIT = 7;
        // The contents of each menu as strings
        public static string[]
            MAINMENUITEM =
            {
                "NEW GAME",
                "QUIT",
                "CREDITS",
                "HIGH SCORE",
                "GALLERY",
                "CONTROLS",
                "HELP",
                "ONLINE"
            },
            DEMOMAINMENUITEM =
            {
                "NEW GAME",
                "QUIT",
                "CREDITS",
                "HIGH SCORE",
                "GALLERY",
                "CONTROLS",
                "HELP",
                "BUY"
            },
            MULTIPLAYERCOUNTMENU =
            {
                "TWO",
                "THREE",
                "FOUR"
            },
            PLAYMENUITEM =
            {
                "ARCADE",
                "ENDLESS", 
                "BOSS RUSH"
            },
            ONLINEMENUITEM =
            {
                "CREATE SESSION",
                "JOIN SESSION"
            },
            HELPMENUITEM =
            {
                "Toggle Gun",
                "Toggle Flame",
                "Homing Missiles",
                "Chain Lightning",
                "Warp",
                "Chaff",
                "Mine",
                "Bomb"
            },
            HIGHSCOREMENUITEM = 
            {
                "FEATURE NOT YET AVAILABLE"
            },
            CREDITMENUITEM =
            {
                "Northwind Studios ltd",
                "Copperleaf Entertainment",
                "",
                "",
                "Original Design & Concept",
                "--------------------",
                "Alex Carter",
                "",
                "",
                "Game Design",
                "--------------------",
                "Alex Carter",
                "",
                "",
                "Producers",
                "--------------------",
                "Alex Carter",
                "Sam Rivera",
                "",
                "",
                "Programmers",
                "--------------------",
                "Chris Doyle",
                "Sam Rivera",
                "Pat Morgan",
                "",
                "",
                "Skin Artists",
                "--------------------",
                "Robin Hale",
                "Sam Rivera",
                "Taylor Brooks",
                "Casey Lin",
                "",
                "",
                "Music",
                "--------------------",
                "Drew Palmer",
                "Jamie Ford",
                "",
                "",
                "Sound",
                "--------------------",
                "Kim Ellis"
            },
            QUITMENUITEM =
            {
                "No",
                "Yes"
            };
        // the amount of entries in each of the above menus
        public static int[] ITEMCOUNT = { MAINMENUITEM.Length, HELPMENUITEM.Length, HIGHSCOREMENUITEM.Length, CREDITMENUITEM.Length, QUITMENUITEM.Length, PLAYMENUITEM.Length, ONLINEMENUITEM.Length, MULTIPLAYERCOUNTMENU.Length };
    }
    class SCORE
    {
        // points at which a score is worth double.
        public const int POINTSTILLX2 = 1000;
    }
    class LIGHTNING_GUN
    {
        public const int MAX_JUMPS = 15;    // how many enemies can be hit per lightning bolt fired
        public const int MAX_DISTANCE = 200; // the max distance before the bolt will stop chaining.
    }
    /// <summary>
    /// FADE_INTERVAL is a byte, so any new value must fit in 0 to 255.
    /// </summary>
    class LOGO_ANIMATION
    {
        // used to count down, when value is 0 the fade state changes
        public const byte FADE_INTERVAL = 5;
        // Respresent the delay between drawing each frame
        public const double FRAME_DELAY = .035;
    }
}
