/*
 * Groups the game's named numbers into small classes, each holding related ids, states, timings or
 * tuning values that other code reads as CLASS.NAME. Many classes are enumerations counting up
 * from zero, and several include a COUNT or MAX_NUMBER_OBJ entry one past the last id, which can
 * bound loops and arrays. SPAWN.ENEMY_POINTS is the only array, and its order follows the ENEMIES
 * ids. The classes hold no logic; the numbers only gain meaning where other code compares or
 * indexes with them.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Fittest
{
    /// <summary>
    /// Three rumble states, numbered 0 to 2 in the order START, COUNTDOWN, STOP.
    /// </summary>
    class RUMBLE_STATES
    {
        public const int START = 0;
        public const int COUNTDOWN = 1;
        public const int STOP = 2;
    }
    
    /// <summary>
    /// Eight formation ids from 0 to 7 that do not follow a compass order: TOP is 0, RIGHT is 3 and
    /// BOTTOM_RIGHT is 7. The names, not neighbouring values, tell which side is meant.
    /// </summary>
    class FORMATIONS
    {
        public const int TOP = 0;
        public const int LEFT = 1;
        public const int TOP_LEFT = 2;
        public const int RIGHT = 3;
        public const int TOP_RIGHT = 4;
        public const int BOTTOM = 5;
        public const int BOTTOM_LEFT = 6;
        public const int BOTTOM_RIGHT = 7;
    }


    class SPIRAL
    {
        public const int LIFE_PER_PLAYER = 130;

        public const int POINT_VALUE = 300;

        /// <summary>
        /// The same value as the 0.02 radian turn step that Floater.goToPosition uses, and as
        /// SEEKER.TURN_SPEED.
        /// </summary>
        public const float TURN_SPEED = 0.02f;

        public const float SPIRAL_TURNS = 0.2f;
        public const float SPIRAL_SEPARATION = 4f;

        
    }

  

    class SOUND
    {
        public const int MAX_SOUNDS_PER_FRAME = 4;
    }
    
    class DROPS
    {
        public const int MAX_SIZE = 20;


        public const int MAX_DROPS = 100;
        public const int TEX_SIZE = 30;

        public const int DROP_POINTS = 30;

        public const int SPAWNING_ROUND = 15;
    }


    /// <summary>
    /// Five gate boss states, numbered 0 to 4.
    /// </summary>
    class GATE_BOSS_STATE
    {
        public const int ENTERING = 0;
        public const int SPAWNING = 1;
        public const int PREPARING_LASER = 2;
        public const int LASER = 3;
        public const int SHOOTING = 4;
    }


    class SPAWN
    {
        /// <summary>
        /// Holds 13 weights, one for each id from ENEMIES.SEEKER (0) to ENEMIES.INTERDICTOR (12).
        /// ENEMY_POINTS[ENEMIES.FLOATER] is 1 and ENEMY_POINTS[ENEMIES.INTERDICTOR] is 10. Ids from
        /// ENEMIES.COUNT (13) upward have no entry. It is a static field, not a const, so its
        /// contents can change at run time.
        /// </summary>
        public static int[] ENEMY_POINTS = {6,5,1,8,9,4,7,3,8,9,3,2,10}; //how many points each enemy is worth, 
        //used to determine how many of each enemy should be spawned at once

        public const int SPAWNING_INTERVAL = 3000;

        public const int DISTANCE_TO_SPAWN_FROM_PLAYER = 50000;

        public const int MAX_POINTS_ON_SCREEN = 9;
    }
    
    /// <summary>
    /// Enemy type ids; an enemy class returns one of these from getName, as Floater returns FLOATER
    /// (2).
    /// </summary>
    class ENEMIES
    {
        public const int SEEKER = 0;
        public const int SHRINKER = 1;
        public const int FLOATER = 2;
        public const int SHOOTER = 3;
        public const int FEEDER = 4;
        public const int STIKER_HIVE = 5;
        public const int BOUNCER = 6;
        public const int ROD = 7;
        public const int SQUIDDY = 8;
        public const int ABSORBER = 9;   
        public const int LEECH = 10;
        public const int SPINNER = 11;
        public const int INTERDICTOR = 12;
        /// <summary>
        /// COUNT is 13, the number of ids above it and the length of SPAWN.ENEMY_POINTS. STIKER
        /// takes the same value 13, and it and every later id fall outside that table.
        /// </summary>
        public const int COUNT = 13;       
        public const int STIKER = 13;
        public const int DRONE = 14;
        public const int SPIKE = 15;
        public const int ENEMY_BULLET = 16;
        public const int BOSS_HIVE = 17;        
        public const int SHIELD = 18;
        public const int CORE = 19;
        public const int SUPER_SQUID = 20;
        public const int WALL = 21;
        public const int ENEMY_FIRE = 22;
        public const int WBC = 23;
        public const int PORTAL = 24;
        public const int GATE_BOSS = 25; 
        public const int LASER = 26;
        public const int SWITCH = 27; 
        public const int SPIDER_BOSS = 28;
        public const int BUBBLE_BOSS = 29;
        public const int SPRINGY_BOSS = 30;
        public const int BLADE_BOSS_BLADE = 31;
        public const int BLADE_BOSS_SHIP = 32;
        public const int SPIDER_BOSS_WEB = 33;
        public const int MISSILE = 34;
        public const int QUESTION_BOSS = 35;
        public const int SPIRAL = 36;
        public const int BEAD = 37;
        public const int SPIRAL_CONTROLLER = 38;
        public const int PRISM_BOSS = 39;
        public const int PRISM_WALL = 40;
        public const int PRISM_ORB = 41;
        public const int SIMON_BOSS = 42;  
    }
    
    /// <summary>
    /// These are the boss's own state numbers and turn speed, separate from ENEMIES.PRISM_BOSS
    /// (39), which is its enemy id.
    /// </summary>
    class PRISM_BOSS
    {
        public const int STATE_ENTERING = 0;
        public const int STATE_SHOOTING = 1;
        public const int STATE_OPENING = 2;
        public const int STATE_ROTATING = 3;
        public const float ROTATE_SPEED = 0.01f;
    }

    /// <summary>
    /// The colours (0 to 3) and the states (0 to 5) overlap in value: GREEN and FLOATING are both
    /// 0. A stored int only has meaning together with which of the two groups it was read as.
    /// </summary>
    class SIMON_BOSS
    {
        //DEFINES
        public const int MAX = 20;

        //colours
        public const int GREEN = 0;
        public const int BLUE = 1;
        public const int RED = 2;
        public const int YELLOW = 3;

        //states
        public const int FLOATING = 0;
        public const int PLAY = 1;
        public const int SHOOT = 2;
        public const int WAITING = 3;
        public const int VULNERABLE = 4;
        public const int ENTERING = 5;

        public const int INITIAL_DIFFICULTY = 4;
    }
    
    class GON_BOSS01
    {
        /// <summary>
        /// BROKEN is 0 and ACTIVE is 1. An int field left at C#'s default of 0 therefore reads as
        /// broken.
        /// </summary>
        public const int STATUS_ACTIVE = 1;
        public const int STATUS_BROKEN = 0;

        /// <summary>
        /// The ship and blade speeds are equal in size and opposite in sign, 0.1 and -0.1.
        /// </summary>
        public const float ROTATION_SPEED_SHIP = 0.1f;
        public const float ROTATION_SPEED_BLADES = -0.1f;
        //States
        public const int ENTERING = 0;
        public const int BLADECHASE = 1;
        public const int IDLE = 2;
        public const int SEARCH = 3;

    }

    /// <summary>
    /// The swapping options A_SWAP to D_SWAP (0 to 3) reuse the same numbers as the first four
    /// states, so they must be kept in a separate variable from the state.
    /// </summary>
    class QUESTION_BOSS
    {
        //States
        public const int FLOATING = 0;
        public const int SHOOTING = 1;
        public const int SWAPPING = 2;
        public const int SEEKING_AND_SHOOTING = 3;
        public const int NO_SWAP = 4;
        public const int RETURNING = 5;
        public const int ENTERING = 6;

        //SWAPPING OPTIONS
        public const int A_SWAP = 0;
        public const int B_SWAP = 1;
        public const int C_SWAP = 2;
        public const int D_SWAP = 3;

        public const int TIME_SHOOTING = 10000;
        public const int TIME_SWAPPING_AND_SHOOTING = 10000;
       
    }
    
    /// <summary>
    /// 640 is half of SCREEN.SCR_W (1280). A y of -50 lies above the top edge, because y grows
    /// downward in XNA screen coordinates.
    /// </summary>
    class SPIDER_BOSS
    {
        //DEFINES
        public const int INITIAL_START_X = 640;
        public const int INITIAL_START_Y = -50;
        public const float SPEED = 3;

        public const int SHOOT_INTERVAL = 500;
        public const int TIME_TO_SPIDER_SHOOT = 5000;

        public const float TURN_SPEED_HEAD = 0.09f;

        //STATES
        public const int ENTERING = 0;
        public const int STATE_FLOATING = 1;
        public const int STATE_SHOOTING = 2;
        public const int SPIDER_WEBS = 3;
        public const int GO_FORWARD = 4;
        public const int SHOOT_SPIDER_BOMB = 5;
        public const int IDLE = 6;

        public const int LIFE = 250;
    }

    class SUPER_SQUID
    {
        public const int STATE_SPIN = 0;
        public const int STATE_ORIENT = 1;
        public const int STATE_MOVE = 2;

        public const int LIFE = 250;
        public const float TURN_SPEED = 0.08f;
        
    }
    
    class MISSILES
    {
        public const float SPEED = 0.3f;
        public const float FRICTION = 0.95f;
        public const int DAMAGE = 5;
        public const int COST = 250;
    }
    /// <summary>
    /// Each gun id is the number of shots minus one: ONE_SHOT is 0 and THREE_SHOTS is 2.
    /// </summary>
    class GUNS
    {
        public const int ONE_SHOT = 0;
        public const int TWO_SHOTS = 1;
        public const int THREE_SHOTS = 2;
    }
    class WEAPONS
    {
        public const int BULLET = 0;
        public const int MINE = 1;
        public const int FIRE = 2;
        public const int MISSILE = 3;
    }
 
    /// <summary>
    /// LIFE is a byte, unlike the int and float values around it, so it must stay within 0 to 255.
    /// </summary>
    class EXPLOSION
    {
        public const int COUNT = 30 ;
        public const int SPREAD = 5;
        public const byte LIFE = 7;
    }
    
    /// <summary>
    /// The six DEB_TEXT strings pair by number with OBJECTIVE_01 to OBJECTIVE_06 (ids 0 to 5).
    /// MAX_NUMBER_OBJ (6) is one past the last id.
    /// </summary>
    class OBJECTIVES
    {
        public const int OBJECTIVE_01 = 0;
        public const int OBJECTIVE_02 = 1;
        public const int OBJECTIVE_03 = 2;
        public const int OBJECTIVE_04 = 3;
        public const int OBJECTIVE_05 = 4;
        public const int OBJECTIVE_06 = 5;

        public const int MAX_NUMBER_OBJ = 6;


        public const int COUNTDOWN_TIME_START = 2000;

        public const int WIN_TIME = 5000;

        public const float ROTATION_SPEED = 0.01f;
        
        //STATES
        public const int FLOATING = 0;
        public const int COUNTDOWN = 1;
        public const int PLAYING = 2;
        public const int WIN = 3;
        public const int LOSE = 4;
        public const int DISABLED = 5;

        public const string DEB_TEXT01 = "DONT MOVE FOR 5 SECONDS";
        public const string DEB_TEXT02 = "DONT SHOOT FOR 5 SECONDS";
        public const string DEB_TEXT03 = "HIT NOTHING BUT SEEKERS FOR 5 SECONDS";
        public const string DEB_TEXT04 = "DONT WARP FOR 5 SECONDS";
        public const string DEB_TEXT05 = "DO NOTHING FOR 5 SECONDS";
        public const string DEB_TEXT06 = "DONT USE LIGHTNING FOR 5 SECONDS";

        public const int KILLS_FOR_SPAWN = 30;
        public const int POINTS_FOR_WIN = 1000;
    }
    /// <summary>
    /// COUNT (10) is one past FIRE (9), so the ten power-up ids run from 0 to 9.
    /// </summary>
    class POWER_UP
    {
        public const float SPEED = 2.5f;

        public const int KILLS_TILL_POWERUP = 35;
        public const int DURATION = 10000;

        /// <summary>
        /// START_FLASHING (9000) is below DURATION (10000), which leaves the last 1000 of the
        /// duration after it.
        /// </summary>
        public const int START_FLASHING = 9000;

        //Powerups
        public const int SHOOT_SPEED = 0 ;
        public const int SHIELD = 1 ;
        public const int LIFE = 2 ;
        public const int BOMB = 3 ;
        public const int MULTISHOT = 4 ;
        public const int MISSILE = 5 ;
        public const int LIGHTNING = 6 ;
        public const int CHAFF = 7 ;
        public const int TIMESLOW = 8 ;
        public const int FIRE = 9;
		public const int COUNT = 10;

        /// <summary>
        /// There are eleven texts but only ten ids, and MINE_TEXT has no POWER_UP id of the same
        /// name.
        /// </summary>
        public const string LIFE_TEXT = "got 1 life";
        public const string SHOT_TEXT = "got more bullets";
        public const string SPEED_TEXT = "got faster shots";
        public const string BOMB_TEXT = "got 1 bomb";
        public const string SHIELD_TEXT = "got a shield";
        public const string MISSILE_TEXT = "got more missiles";
        public const string LIGHTNING_TEXT = "got improved lightning";
        public const string MINE_TEXT = "got a mine";
        public const string CHAFF_TEXT = "got improved chaffs";
        public const string SLOW_TEXT = "slowed time down";
        public const string FIRE_TEXT = "got improved flames";
    }
    
    /// <summary>
    /// Twelve game states numbered 0 to 11, with no COUNT entry.
    /// </summary>
    class GAMESTATES
    {
        public const int MENU = 0;
        public const int INGAME = 1;
        public const int EXIT = 2;
        public const int LOGOS = 3;
        public const int HIGHSCORES = 4;
        public const int NAME_ENTRY = 5;
        public const int IGM = 6;
        public const int GALLERY = 7;
        public const int CONGRATULATIONS = 8;
        public const int CONFIRMATION = 9;
        public const int HELP = 10;
        public const int LOADING = 11;

    }
    
    /// <summary>
    /// The playfield (1400 by 1000) is larger than the 1280 by 720 screen. Floater bounces and
    /// recentres against PLAYFIELDX and PLAYFIELDY, and the Drawing line methods offset points by
    /// Game1.cameraPosition.
    /// </summary>
    class SCREEN
    {
        public const int SCR_W = 1280;
        public const int SCR_H = 720;

        public const int PLAYFIELDX = 1400;
        public const int PLAYFIELDY = 1000;

        public const int TOP_OFFSET = 100;
        public const int BOTTOM_OFFSET = 100;

        public const int SAFE_ZONE_TOP = 54;
        public const int SAFE_ZONE_LEFT = 96;
    }

    class KEYS
    {
        public const int TIME_TILL_REPEAT = 500;
        public const int KEY_DELAY = 1000;
    }
    
    class DIRECTIONS
    {
        public const int UP = 0;
        public const int DOWN = 1;
        public const int LEFT = 2;
        public const int RIGHT = 3;
    }
    
    /// <summary>
    /// COUNT (16) is one past CASINO (15), so the sixteen skin ids run from 0 to 15.
    /// </summary>
    class SKINS
    {
        public const int BLOB = 0;
        public const int WHITE_N_RED = 1;
        public const int BOB = 2;
        public const int HALLOWEEN = 3;
        public const int PEACE = 4;
        public const int CELL = 5;
        public const int WHITE = 6;
        public const int SEA = 7;
        public const int MAP = 8;
        public const int MECHANICAL = 9;
        public const int VEGETABLES = 10;
        public const int INSECTS = 11;
        public const int CYAN = 12;
        public const int NEON = 13;
        public const int VICU = 14;
        public const int CASINO = 15;
        public const int COUNT = 16;
    }

    class NETWORK
    {
        public const int DELAY = 100;
    }
    
    class GAME_MODES
    {
        public const int ARCADE = 0;
        public const int ENDLESS = 1;
        public const int BOSS_RUSH = 2;
        public const int CUTTHROAT = 3;
    }
    
    class HEROES
    {
        public const int LIVES_P1 = 3;

        public const int SPAWN_INVULNERABILITY = 2000;

        public const float SPEED = 6;
    }

    class SHRINKER
    {
        public const float ROTATION_SPEED = 0.03f;
        public const int POINTVALUE = 300;
        public const int STARTING_ROUND = 50;
        public const int SPAWN_AMOUNT = 2;
        public const int SPAWN_VARIANCE = 1;
        public const int MAX_SPAWN = 5;
        public const int SHOOT_INTERVAL = 2000;
        public const int BULLET_SPEED = 8;
    }
    
    /// <summary>
    /// POINTVALUE (50) is on a separate scale from SPAWN.ENEMY_POINTS[ENEMIES.SEEKER], which is 6.
    /// In the same way, Floater sets pointValue to 25 while its ENEMY_POINTS weight is 1.
    /// </summary>
    class SEEKER
    {
        public const float SPEED = 2.3f;
        public const int POINTVALUE = 50;
        public const int STARTING_ROUND = 40;
        public const int SPAWN_AMOUNT = 7;
        public const int SPAWN_VARIANCE = 4;
        public const int MAX_SPAWN = 30;
        public const float TURN_SPEED = 0.02f;
    }
}
