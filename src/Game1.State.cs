/*
 * Holds the game's shared static state as part of the Game1 class: button enums, per-frame and
 * networking counters, controller assignment, game flags, per-skin animation tables, entity lists
 * and pre-built boss objects. Every member is static, so all parts of Game1 read and write the
 * same single copy. Within this file, static field initializers run in textual order, so any field
 * whose initializer reads another field must stay below it. The game begins in the loading state,
 * with pause, slow-time and boss flags cleared.
 */
#region Using Statements

using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Media;
using Microsoft.Xna.Framework.Input;
using System.Xml.Serialization;

#endregion

namespace Fittest
{
	public partial class Game1 : Microsoft.Xna.Framework.Game
	{
		#region enums
		/// <summary>
		/// Both enums give explicit values 0 to 7, so a member can be cast to int and used directly
		/// as an index into an eight-slot array.
		/// </summary>
		private enum ActionButton : int
		{
			SHOT = 0,
			FLAME = 1,
			MISSILES = 2,
			LIGHTNING = 3,
			WARP = 4,
			CHAFF = 5,
			MINE = 6,
			BOMB = 7
		};
		private enum ButtonEnum : int
		{
			A = 0,
			B = 1,
			X = 2,
			Y = 3,
			LS = 4,
			RS = 5,
			LT = 6,
			RT = 7
		};
		#endregion

		#region Networking
		/// <summary>
		/// Starts empty and at zero. The skin-switch flag alone starts true.
		/// </summary>
		static List<Vector2> explosionsSinceLastCom = new List<Vector2>();
		static int missilesSinceLastCom = 0;
		static bool skinSwitchedsinceLastCom = true;
		#endregion

		public static int availableBombs = 30; 
		//---------Controles----------
		static private bool[] controllerAssigned = new bool[4];
		/// <summary>
		/// Each of the four slots starts at 4, one past the last index of the four-entry
		/// controllerAssigned array.
		/// </summary>
		static private int[] playerController = new int[] { 4, 4, 4, 4 };
		public static int soundsThisFrame = 0;

		public static bool pitchUp = false;
		public static bool pitchDown = false;
		public static bool timeSlow = false;

		public static bool isPaused = false;

		public static int lifePool = 3;
		public static List<Level> levels = new List<Level>();
		/// <summary>
		/// Chooses which entry of each SKINS.COUNT-sized array below is used. A value of 6
		/// therefore needs SKINS.COUNT to be at least 7.
		/// </summary>
		public static int currentSkin = 6;

        public static int gameMode = 0;
        public static int playerCount = 0;
        public static bool bossOnStage = false;

		public static bool switchingSkins = false;
		public static int skinSwitchStep = 0;

		/// <summary>
		/// A single shared Random serves all callers, rather than each creating its own.
		/// </summary>
		public static Random rnd = new Random();
		public static Vector2 cameraPosition = new Vector2(0, 0);
		static bool isLightningShooting = false;

		#region Textures
		static Texture2D[] mShot = new Texture2D[SKINS.COUNT];
		static Texture2D[] mEnemyShot = new Texture2D[SKINS.COUNT];
		#endregion

		#region Animations
		/// <summary>
		/// Each table has one slot per skin, indexed by a skin number such as currentSkin. Every
		/// slot starts null until an Animation is assigned to it.
		/// </summary>
		public static Animation[] aPlayer = new Animation[SKINS.COUNT];
		public static Animation[] aEnemy = new Animation[SKINS.COUNT];
		public static Animation[] aShot = new Animation[SKINS.COUNT];
		public static Animation[] aEnemyShot = new Animation[SKINS.COUNT];
		public static Animation[] aParticle = new Animation[SKINS.COUNT];
		public static Animation[] aHex = new Animation[SKINS.COUNT];
		public static Animation[] aPenta = new Animation[SKINS.COUNT];
		public static Animation[] aSquare = new Animation[SKINS.COUNT];
		public static Animation[] aTriangle = new Animation[SKINS.COUNT];
		public static Animation[] aLine = new Animation[SKINS.COUNT];

        public static Animation[] aCircle = new Animation[SKINS.COUNT];
		public static Animation[] aBouncer = new Animation[SKINS.COUNT];
		public static Animation[] aAbsorber = new Animation[SKINS.COUNT];
		public static Animation[] aLeech = new Animation[SKINS.COUNT];

        public static Animation[] aStikers = new Animation[SKINS.COUNT];
        public static Animation[] aShooters = new Animation[SKINS.COUNT];
        public static Animation[] aSpikes = new Animation[SKINS.COUNT];
        public static Animation[] aRod = new Animation[SKINS.COUNT];
        public static Animation[] aSquid = new Animation[SKINS.COUNT];
        public static Animation[] aFeederShooting = new Animation[SKINS.COUNT];
        public static Animation[] aFeederFeeding = new Animation[SKINS.COUNT];
        public static Animation[] aVulnerableShooters = new Animation[SKINS.COUNT];
        public static Animation[] aSpinner = new Animation[SKINS.COUNT];
        public static Animation[] aSpinner2 = new Animation[SKINS.COUNT];
        public static Animation[] aSpinner3 = new Animation[SKINS.COUNT];
		#endregion
		
		#region Character Lists
		/// <summary>
		/// Has five slots, while the controller arrays above have four.
		/// </summary>
		public static Player[] player = new Player[5];
		public static List<Enemy> enemies = new List<Enemy>();

        public static List<Player> chaffList = new List<Player>();
        public static List<Player> chaffsToRemove = new List<Player>();

		public static List<Enemy> enemiesToAdd = new List<Enemy>();
		public static List<Bullet> shots = new List<Bullet>();
		public static List<PowerUp> powerUpsToRemove = new List<PowerUp>();
		#endregion
		
		public static Drawing drawing = new Drawing();
		
        #region Bosses
		public static BubbleBoss bubbleBoss = new BubbleBoss(new Vector2(0, 0));
		public static Core mainSpringBossCore = new Core(new Vector2(640, 360));
		/// <summary>
		/// Each activator sits 100 pixels farther out on both axes than its matching portal. For
		/// example, portal1 is at (200,200) and activator1 at (100,100), and portal4 is at
		/// (1200,800) and activator4 at (1300,900). Portals pass true as the last argument and
		/// activators pass false.
		/// </summary>
		static Portal portal1 = new Portal(new Vector2(200, 200), ref aPortal, true);
		static Portal portal2 = new Portal(new Vector2(1200, 200), ref aPortal, true);
		static Portal portal3 = new Portal(new Vector2(200, 800), ref aPortal, true);
		static Portal portal4 = new Portal(new Vector2(1200, 800), ref aPortal, true);

		static Portal activator1 = new Portal(new Vector2(100, 100), ref aActivator, false);
		static Portal activator2 = new Portal(new Vector2(1300, 100), ref aActivator, false);
		static Portal activator3 = new Portal(new Vector2(100, 900), ref aActivator, false);
		static Portal activator4 = new Portal(new Vector2(1300, 900), ref aActivator, false);
        
        #region RalvoNo01
        static List<RalvoNo01_Blade> ralvoNo01_BladeList = new List<RalvoNo01_Blade>();
        static RalvoNo01_Ship ralvoNo01_Ship = new RalvoNo01_Ship(new Vector2(640, 360));
        #endregion

        #region SpiderBoss
        static Spider_Boss_Head spiderBossHead = new Spider_Boss_Head(new Vector2(640, -50));
        static List<Spider_Boss_Bomb> spiderBossBombList = new List<Spider_Boss_Bomb>();
        static List<Spider_Boss_Web> spiderBossWebList = new List<Spider_Boss_Web>();
        #endregion

        #region QuestionSimonBoss
        static SimonBossCore simonCore = new SimonBossCore(new Vector2(SCREEN.PLAYFIELDX / 2, SCREEN.PLAYFIELDY / 2), aSimonBossCore);
        /// <summary>
        /// Indexes into aHex, so aHex must be declared above this line. If it were below, the array
        /// would still be null here and the indexing would throw.
        /// </summary>
        static WallBossCenter WBC = new WallBossCenter(new Vector2(SCREEN.PLAYFIELDX / 2, SCREEN.PLAYFIELDY / 2), ref aHex[nextSkin]);

		/// <summary>
		/// The four walls start thousands of pixels outside the playfield, one on each side of its
		/// centre. The vertical pair is rotated a quarter turn (PiOver2) and the horizontal pair is
		/// not rotated.
		/// </summary>
		public static Wall wallV1 = new Wall(new Vector2(SCREEN.PLAYFIELDX / 2, -2450), MathHelper.PiOver2, ref aWall);
		public static Wall wallV2 = new Wall(new Vector2(SCREEN.PLAYFIELDX / 2, 3450), MathHelper.PiOver2, ref aWall);
		public static Wall wallH1 = new Wall(new Vector2(-2550, SCREEN.PLAYFIELDY / 2), 0, ref aWall);
		public static Wall wallH2 = new Wall(new Vector2(3950,  SCREEN.PLAYFIELDY / 2), 0, ref aWall);
        #endregion
		
		/// <summary>
		/// All three shields are centred on mainSpringBossCore's position, which is read during
		/// initialization. mainSpringBossCore must therefore stay declared above them.
		/// </summary>
		static Shield outershield = new Shield(mainSpringBossCore.getPosition(), ref aShieldOuter, 2.5f);
		static Shield innershield = new Shield(mainSpringBossCore.getPosition(), ref aShieldInner, 6f);
		static Shield middleshield = new Shield(mainSpringBossCore.getPosition(), ref aShieldCenter, 4f);
		
		/// <summary>
		/// Each core takes one shield by ref, so the shields must be created above these lines. The
		/// cores sit at fixed offsets from the origin: (-200,-200), (200,-200) and (0,250).
		/// </summary>
		static Core SpringBossCore1 = new Core(new Vector2(-200, -200), ref outershield);
		static Core SpringBossCore2 = new Core(new Vector2(200, -200), ref middleshield);
		static Core SpringBossCore3 = new Core(new Vector2(0, 250), ref innershield);
		#endregion

		#region GameStates
		/// <summary>
		/// The game starts in GAMESTATES.LOADING.
		/// </summary>
		public static int gameState = GAMESTATES.LOADING;
		static List<Enemy> bulletList = new List<Enemy>();
		static List<Enemy> seekerList = new List<Enemy>();
		static List<Enemy> spikeList = new List<Enemy>();
		static List<Enemy> enemyFireList = new List<Enemy>();
		public static List<Spinner> spinnerList = new List<Spinner>();
		public static List<Missile> missileList = new List<Missile>();
		public static List<Mine> mineList = new List<Mine>();
		public static List<Fire> fireList = new List<Fire>();
        #endregion

	}
}
