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
		static List<Vector2> explosionsSinceLastCom = new List<Vector2>();
		static int missilesSinceLastCom = 0;
		static bool skinSwitchedsinceLastCom = true;
		#endregion

		public static int availableBombs = 30; 
		//---------Controles----------
		static private bool[] controllerAssigned = new bool[4];
		/// <summary>
		/// The value 4 marks a player slot with no controller assigned.
		/// </summary>
		static private int[] playerController = new int[] { 4, 4, 4, 4 };
		public static int soundsThisFrame = 0;

		public static bool pitchUp = false;
		public static bool pitchDown = false;
		public static bool timeSlow = false;

		public static bool isPaused = false;

		public static int lifePool = 3;
		public static List<Level> levels = new List<Level>();
		public static int currentSkin = 6;

        public static int gameMode = 0;
        public static int playerCount = 0;
        public static bool bossOnStage = false;

		public static bool switchingSkins = false;
		public static int skinSwitchStep = 0;

		public static Random rnd = new Random();
		public static Vector2 cameraPosition = new Vector2(0, 0);
		static bool isLightningShooting = false;

		#region Textures
		static Texture2D[] mShot = new Texture2D[16];
		static Texture2D[] mEnemyShot = new Texture2D[16];
		#endregion

		#region Animations
		public static Animation[] aPlayer = new Animation[16];
		public static Animation[] aEnemy = new Animation[16];
		public static Animation[] aShot = new Animation[16];
		public static Animation[] aEnemyShot = new Animation[16];
		public static Animation[] aParticle = new Animation[16];
		public static Animation[] aHex = new Animation[16];
		public static Animation[] aPenta = new Animation[16];
		public static Animation[] aSquare = new Animation[16];
		public static Animation[] aTriangle = new Animation[16];
		public static Animation[] aLine = new Animation[16];

        public static Animation[] aCircle = new Animation[16];
		public static Animation[] aBouncer = new Animation[16];
		public static Animation[] aAbsorber = new Animation[16];
		public static Animation[] aLeech = new Animation[16];

        public static Animation[] aStikers = new Animation[16];
        public static Animation[] aShooters = new Animation[16];
        public static Animation[] aSpikes = new Animation[16];
        public static Animation[] aRod = new Animation[16];
        public static Animation[] aSquid = new Animation[16];
        public static Animation[] aFeederShooting = new Animation[16];
        public static Animation[] aFeederFeeding = new Animation[16];
        public static Animation[] aVulnerableShooters = new Animation[16];
        public static Animation[] aSpinner = new Animation[16];
        public static Animation[] aSpinner2 = new Animation[16];
        public static Animation[] aSpinner3 = new Animation[16];
		#endregion
		
		#region Character Lists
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
        /// <summary>
        /// These static initialisers read other statics such as aSimonBossCore and nextSkin. They
        /// only see values that were already assigned when this class was first initialised.
        /// </summary>
        static SimonBossCore simonCore = new SimonBossCore(new Vector2(SCREEN.PLAYFIELDX / 2, SCREEN.PLAYFIELDY / 2), aSimonBossCore);
        static WallBossCenter WBC = new WallBossCenter(new Vector2(SCREEN.PLAYFIELDX / 2, SCREEN.PLAYFIELDY / 2), ref aHex[nextSkin]);

		public static Wall wallV1 = new Wall(new Vector2(SCREEN.PLAYFIELDX / 2, -2450), MathHelper.PiOver2, ref aWall);
		public static Wall wallV2 = new Wall(new Vector2(SCREEN.PLAYFIELDX / 2, 3450), MathHelper.PiOver2, ref aWall);
		public static Wall wallH1 = new Wall(new Vector2(-2550, SCREEN.PLAYFIELDY / 2), 0, ref aWall);
		public static Wall wallH2 = new Wall(new Vector2(3950,  SCREEN.PLAYFIELDY / 2), 0, ref aWall);
        #endregion
		
		static Shield outershield = new Shield(mainSpringBossCore.getPosition(), ref aShieldOuter, 2.5f);
		static Shield innershield = new Shield(mainSpringBossCore.getPosition(), ref aShieldInner, 6f);
		static Shield middleshield = new Shield(mainSpringBossCore.getPosition(), ref aShieldCenter, 4f);
		
		static Core SpringBossCore1 = new Core(new Vector2(-200, -200), ref outershield);
		static Core SpringBossCore2 = new Core(new Vector2(200, -200), ref middleshield);
		static Core SpringBossCore3 = new Core(new Vector2(0, 250), ref innershield);
		#endregion

		#region GameStates
		public static int gameState = 11;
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

	[Serializable]
	public struct HighScoreData
	{
		/// <summary>
		/// The names and scores are parallel arrays of length Count. The XmlSerializer import
		/// suggests the struct is written to disk as XML.
		/// </summary>
		public string[] PlayerName;
		public int[] Score;
		public int Count;

		public HighScoreData(int count)
		{
			PlayerName = new string[count];
			Score = new int[count];

			Count = count;
		}
	}

    public class TempMessage
    {
        public TempMessage(string newText, int len)
        {
            text = newText;
            length = len;
            isDisplayed = true;
            alpha = 0;
            frame = 0;
            col = Color.White;
        }
        public TempMessage(string newText, int len, Color color)
        {
            text = newText;
            length = len;
            isDisplayed = true;
            alpha = 0;
            frame = 0;
            col = color;
        }
        public bool isDisplayed;
        public byte alpha;
        public string text = "";
        public int length;
        public int frame;
        public Color col;

        public void update(int time)
        {
            frame += time;
            // Integer division is used here, so for length below 3 the fade-in branch never runs.
            // A length of zero would divide by zero in the alpha formula whenever the fade-out
            // branch is reached.
            if (length / 3 > frame)
            {
                // Alpha ramps up over the first third of length: 765 / length per unit of frame
                // reaches 255 at frame = length / 3. For example, with length 900 at frame 150,
                // alpha = 150 * 765 / 900 = 127.
                alpha = (byte)(frame * 765 / length);
            }
            else if (2 * length / 3 < frame)
            {
                // Alpha ramps down over the last third, mirroring the fade-in. In the middle third
                // alpha keeps its last value, so the text stays near full opacity.
                alpha = (byte)((length - frame) * 765 / length);
            }
            // The message is hidden only after frame passes length. The caller is expected to drop
            // messages whose isDisplayed is false.
            if (frame > length)
            {
                isDisplayed = false;
            }
        }
    }
    /// <summary>
    /// A homing enemy that steers gradually towards the player and cycles its own animation frames.
    /// </summary>
    class Leech : Enemy
    {
        public Leech(Vector2 position, ref Animation anim)
            : base(position, ref anim)
        {
            life = 1;
            pointValue = 25;
            speed.X = (float)Game1.nextRandom();
            speed.Y = (float)Game1.nextRandom();
            // The speed is normalised to unit length, then scaled. The leech's heading is random,
            // but its base speed is always 2.
            speed.Normalize();
            speed *= 2;
            rotation = (float)Math.Atan2((double)speed.Y, (double)speed.X);
        }

        public override int getName()
        {
            return 10;
        }

        public override void update(Player player, int time)
        {
            // With no player, the leech homes on the world origin instead.
            Vector2 dir = (player != null ? player.getPosition() : Vector2.Zero) - position;
            // This rotates the vector to the player into the enemy's own heading frame. Its angle
            // then tells which side of the current direction the player lies on.
            dir = Vector2.Transform(dir, Matrix.CreateRotationZ(-(float)Math.Atan2(speed.Y, speed.X)));
            float angle = (float)Math.Atan2(dir.Y, dir.X);
            // This wraps the angle into 0..2π. Angles above π then mean the player is on one side
            // of the heading, and below π the other side.
            if (angle < 0)
                angle += MathHelper.TwoPi;
            if (angle > MathHelper.TwoPi)
                angle -= MathHelper.TwoPi;

            // The heading is turned by a fixed step per update rather than snapped. This gives a
            // limited turn rate that grows with levelMod. When the angle is exactly π, the heading
            // is left unchanged.
            if (angle > Math.PI)
            {
                speed = Vector2.Transform(speed, Matrix.CreateRotationZ(-0.02f * levelMod));
            }
            else if (angle < Math.PI)
            {
                speed = Vector2.Transform(speed, Matrix.CreateRotationZ(0.02f * levelMod));
            }
            // The effective step is 2 * 2.3 * levelMod per update, so leeches get faster at higher
            // levels as well as turning sharper.
            position += speed * 2.3f * levelMod; // Actual movement
            rotation = (float)Math.Atan2((double)speed.Y, (double)speed.X);
            // Evolve the frame
            timer += time;
            if (timer > animation.speed)
            {
                animFrame++;
                if (animFrame >= animation.count)
                    animFrame = 0;
                timer = 0;
            }
        }
    }
    /// <summary>
    /// An enemy that homes on the player and stores eaten bullets. Once it holds eight, it switches
    /// to shooting them back out one at a time.
    /// </summary>
    class Feeder : Enemy
    {
        int numberOfBullets;
        double lastShot;
        public bool shooting;
        public bool isNetworked;
        float shootingSpeed = 0.1f;
        public Feeder(Vector2 position, ref Animation anim)
            : base(position, ref anim)
        {
            life = 1;
            speed.X = (float)Game1.nextRandom();
            speed.Y = (float)Game1.nextRandom();
            speed.Normalize();
        }

        public override int getName()
        {
            return 4;
        }

        public override void reset(int value)
        {
            shooting = false;
            // Life scales with the reset value. For example, a value of 900 gives 4 + 3 = 7 life.
            life = 4 + value / 300;
            base.reset(value);
        }

        public override void update(Player player, int time)
        {
            // Networked feeders only drift along their current speed. Their steering and animation
            // are left to the remote side.
            if (isNetworked)
            {
                position += speed;
                return;
            }
            timer += time;
            if (timer > animation.speed)
            {
                animFrame++;
                if (animFrame >= animation.count)
                    animFrame = 0;
                timer = 0;
            }

            // Behaviour
            Vector2 dir = Vector2.Zero;
            if(player != null)
                dir = player.getPosition() - position;
            dir = Vector2.Transform(dir, Matrix.CreateRotationZ(-(float)Math.Atan2(speed.Y, speed.X)));
            float angle = (float)Math.Atan2(dir.Y, dir.X);
            if (angle < 0)
                angle += MathHelper.TwoPi;
            if (angle > MathHelper.TwoPi)
                angle -= MathHelper.TwoPi;

            if (angle > Math.PI)
            {
                // The turn step of 0.08 per update is four times the leech's 0.02, so feeders turn
                // much tighter.
                speed = Vector2.Transform(speed, Matrix.CreateRotationZ(-0.08f * levelMod));
            }
            else if (angle < Math.PI)
            {
                speed = Vector2.Transform(speed, Matrix.CreateRotationZ(0.08f * levelMod));
            }
            position += speed * 1* levelMod;
            rotation = (float)Math.Atan2((double)speed.Y, (double)speed.X);
        }

        public int eatBullet()
        {
            numberOfBullets++;
            // Shooting starts at eight stored bullets. Eating more while shooting keeps raising
            // the count, so the burst lasts longer.
            if (numberOfBullets >= 8) shooting = true;
            return 0;
        }
        public bool isFeederShooting(GameTime gametime)
        {
            if (shooting)
            {
                // Shots are throttled by real game time, at most one per shootingSpeed seconds
                // (0.1 s).
                if (gametime.TotalGameTime.TotalSeconds - lastShot > shootingSpeed)
                {
                    lastShot = gametime.TotalGameTime.TotalSeconds; 
                    numberOfBullets--;
                    if (numberOfBullets < 1) shooting = false;
                    // This returns the flag after decrementing the count. The shot that empties
                    // the store reports false and ends shooting.
                    return shooting;
                }
            }
            return false;
        }

        public bool Shooting()
        {
            return shooting;
        }
    }
    /// <summary>
    /// A missile that drifts for its first 10 updates, then accelerates towards its locked target.
    /// </summary>
    internal class EnemyMissile : EnemyBullet
    {
        private int state;
        private Player lockTarget;
        private int initialBoostTimer;

        public EnemyMissile(Vector2 pos, Player target, ref Animation anim)
            : base(pos, ref anim)
        {
            // The start heading is random, with both components drawn in -50..50, then set to
            // length 10.
            speed = new Vector2(Game1.nextRandom()*100 -50, Game1.nextRandom() *100 -50);
            speed.Normalize();
            speed *= 10;
            position = pos;
            rotation = (float)Math.Atan2((double)speed.Y, (double)speed.X);
            lockTarget = target;
            state = 1;
        }

        public override int getName()
        {
            return 34;
        }

        public override void update(int time)
        {
            Vector2 dir;
            if (initialBoostTimer < 10)
            {
                initialBoostTimer++;
            }
            else if (lockTarget != null)
            {
                dir = lockTarget.getPosition() - position;
                dir.Normalize();
                // Homing adds a fixed pull each update. Combined with the 0.95 damping, speed
                // settles where 0.3 is balanced by the 5% loss, at about 6 units per update.
                speed += dir * 0.3f;
            }
            else speed *= 1.2f;
            speed *= 0.95f;
            position += speed;
            rotation = (float)Math.Atan2((double)speed.Y, (double)speed.X);
        }
    }
    class Bead : Enemy
    {
        public Color col;
        public Vector2 relativePosition;

        public Bead(Vector2 position, ref Animation anim, Color color)
            : base(position, ref anim)
        {
            col = color;
        }

        public override int getName()
        {
            return 37;
        }

        /// <summary>
        /// Beads ignore hits, so they cannot be damaged by shots.
        /// </summary>
        public override void wasHit(int plyNum, int amount)
        {
        }
        
        public override void update(int time)
        {
            // Evolve the frame
            timer += time;
            if (timer > animation.speed)
            {
                animFrame++;
                if (animFrame >= animation.count)
                    animFrame = 0;
                timer = 0;
            }
        }
    }
    /// <summary>
    /// A sprite sheet split into countX by countY equal modules. Frames are numbered row by row
    /// from the top left.
    /// </summary>
    public class Animation
    {
        public int countX; // number of modules on the x axis
        public int countY; // number of modules on the y axis
        public int count; // total number of modules
        public int speed; // amount of steps untill the next module is shown
        public int timer; // step counter
        public Texture2D texture;

        public Animation(int modX, int modY, int total, int sp, Texture2D tex)
        {
            count = total;
            countX = modX;
            countY = modY;
            speed = sp;
            texture = tex;
        }

        public void update(int time)
        {
        }

        public int getModuleWidth() { return texture.Width / countX; }
        public int getModuleHeight() { return texture.Height / countY; }

        public Rectangle getCurrentModuleRect(int frame)
        {
            int moduleX = (frame % countX) * getModuleWidth();
            // Integer division already floors here. For example, frame 7 with countX 4 is column
            // 3, row 1.
            int moduleY = (int)(Math.Floor((double)(frame / countX)) * getModuleHeight());

            return new Rectangle(moduleX, moduleY, getModuleWidth(), getModuleHeight());
        }

        public Color[] getModulePixels(int frame)
        {
            int modHeight = getModuleHeight();
            int modWidth = getModuleWidth();

            Color[] colors1D = new Color[modWidth * modHeight];

            int moduleX = (frame % countX) * modWidth;
            int moduleY = (int)(Math.Floor((double)(frame / countX)) * modHeight);

            // Any failure to read texture data leaves the array at its default transparent black,
            // and no exception is thrown.
            try
            {
                texture.GetData(0,
                new Rectangle(moduleX, moduleY, modWidth, modHeight),
                colors1D, 0, modHeight * modWidth);
            }
            catch
            {
            }
            return colors1D;
        }
    }

    public class Player : Actor
    {
        public bool isReal = true;
        public bool isLocal = true;
        public int chaffLevel = 1;
        bool isPlayerShooting;
        bool playingObjectives;

        public bool lightningPressedSinceLastCom;
        public bool bombReleasedSinceLastCom;

        public int flameRank;

        public int deathTime;
        public bool isHit;

        public int currentWeapon;

        public int missileCount = 1;
        public bool isVulnerable;
        private int lastEnemyHitted = -1;

        public int respawnTimer;
        private float shootSpeed = 100;

        private float lastTangent;

        public int attachedStikers;
        public int attachedLeeches;

        private int gunRank;
        public int lightningRank;
        public bool isShootingLightning;
        public Vector2 shotDirrection;

        public int warpTime = 1001;
        public int warpPower = 1000;
        private Vector2 warpPosition = new Vector2();
        public bool warping = false;
        bool canWarp = true;

        public int availableMines = 0;
        public Vector2 warpDirection;
		
		public Portal portal;

        public int attackByQuestoinBossNode = 4;

        public Player(Vector2 pos, ref Animation anim)
            : base(pos, ref anim)
        {
            shotDirrection = new Vector2(-15, 0);
        }
        public void lastEnemyHittedIs(int enemyName)
        {
            this.lastEnemyHitted = enemyName;
        }
        public int getLasEnemyHitted()
        {
            return this.lastEnemyHitted;
        }
        public void startShooting()
        {
            isPlayerShooting = true;
        }
        public void stopShooting()
        {
            isPlayerShooting = false;
        }
        public bool isShooting()
        {
            return isPlayerShooting;
        }

        public bool isPlayingObjectives()
        {
            return playingObjectives;
        }
        public void setPlayerPlayingObjetive(bool state)
        {
            playingObjectives = state;
        }

        public int getGunRank()
        {
            return gunRank;
        }

        public void setAllRanks(int level)
        {
            gunRank = level;
            lightningRank = level;
            flameRank = level;
        }

        public int getMissileRank()
        {
            return this.missileCount;
        }

        public int getLightningRank()
        {
            return this.lightningRank;
        }

        public float getShootSpeed()
        {
            return shootSpeed;
        }

        public int addShootSpeed(float newShootSpeed)
        {
            shootSpeed -= newShootSpeed;
            if (shootSpeed < 50)
            {
                shootSpeed = 50;
            }
            return 0;
        }

        public int addGunRank()
        {
            gunRank++;
            if (gunRank > 2)
            {
                gunRank = 2;
            }
            return 0;
        }
        public void looseLife()
        {
            Game1.lifePool--;
            respawnTimer = 0;
            isHit = true;
        }
        public void gainLife()
        {
            Game1.lifePool++;
        }

        public int update(int time)
        {
            // Change the animation frame
			animTimer += time;
			if (animTimer > animation.speed)
			{
				animFrame++;
				// The frame wraps using the circle animation count of the current skin, not this
				// player's own animation.
				if (animFrame >= Game1.aCircle[Game1.nextSkin].count) animFrame = 0;
				animTimer = 0;
			}
            animation.update(time);
            //Movement
            if (!warping)
            {
				// Each attached stiker cuts the move speed by one eighth, so eight stikers stop
				// normal movement entirely.
				position += speed  * (6f - (6f * attachedStikers / 8f));
            }
            else
            {
                // While warping, the player moves along warpDirection at three times the full base
                // speed of 6.
                position += warpDirection * 6 * 3;
            }
            // This clamps the player to the play area of 96..1304 by 54..946. The clamp is skipped
            // for players that are not real.
            CheckBoundaryCollision(96, 54, 1304, 946);

            // Respawn
            if (!isVulnerable && respawnTimer != -1)
            {
                respawnTimer += time;
            }
            // After 2000 time units without being vulnerable, the player becomes vulnerable again.
            if (respawnTimer > 2000)
            {
                respawnTimer = 0;
                isVulnerable = true;
            }
            // Charge Power
            if (warping)
                warpTime += time;
            // For the first 500 time units after a warp, the method returns early. This skips
            // power recharge, the warp landing and the rotation update.
            if (warpTime < 500) return 0;
            // Warp power recharges by 2 per update up to 1000. Warping is only allowed again once
            // the power is full.
            if (warpPower < 1000)
                warpPower += 2;
            else
                canWarp = true;

            if (warping)
            {
                // After the warp delay, the player jumps to the precomputed target and warping
                // ends.
                position = warpPosition; // Warp
                warping = false;
            }
            if (attachedStikers > 8)
                speed = Vector2.Zero;
            
            // The rotation is measured from the Y axis, with X mirrored, to match the sprite's
            // orientation. When the player is standing still, the last heading is kept so the ship
            // does not snap.
            rotation = speed == new Vector2(0, 0) ? lastTangent : ((float)Math.PI / 2.0f - (float)Math.Atan2((double)speed.Y, (double)-speed.X));
            lastTangent = rotation;
            return 0;
        }

        public bool CheckBoundaryCollision(int aMinX, int aMinY, int aMaxX, int aMaxY)
        {
            bool hadCollission = false;
            if (!isReal)
                return hadCollission;

            if (position.X > aMaxX)
            {
                position.X = aMaxX;
                hadCollission = true;
            }
            else if (position.X < aMinX)
            {
                position.X = aMinX;
                hadCollission = true;
            }

            if (position.Y > aMaxY)
            {
                position.Y = aMaxY;
                hadCollission = true;
            }
            else if (position.Y < aMinY)
            {
                position.Y = aMinY;
                hadCollission = true;
            }
            return hadCollission;
        }

        public void setShotDirrection(Vector2 dir)
        {
            dir.Normalize();
            shotDirrection = dir * 15;
        }

        public void warp(GameTime gameTime)
        {
            if (!canWarp)
                return;
            warpTime = 0;
            attachedStikers = 0;
            attachedLeeches = 0;
            // The target is the current velocity projected 800 updates ahead, clamped to the
            // screen. When the player is standing still, the warp lands in place.
            warpPosition = position + Vector2.Multiply(speed, 800);
            if (warpPosition.X < 0)
                warpPosition.X = 0;
            if (warpPosition.Y < 0)
                warpPosition.Y = 0;
            if (warpPosition.X > SCREEN.PLAYFIELDX)
                warpPosition.X = SCREEN.PLAYFIELDX;
            if (warpPosition.Y > SCREEN.PLAYFIELDY)
                warpPosition.Y = SCREEN.PLAYFIELDY;
            warping = true;
            // Each warp spends 350 of the 1000 power. Because canWarp only comes back at full
            // power, the next warp must wait for a full recharge.
            warpPower -= 350;
            Game1.Play("Fittest Warping Demo");
            canWarp = false;
        }

        public bool isWarping()
        {
            return warping;
        }

        public void stopWarp()
        {
            // Stopping a warp pulls the player back 15 steps against its velocity. Setting
            // warpTime to 500 lets the next update finish the warp state.
            warpPosition = position - speed * 15;
            position = warpPosition;
            warpTime = 500;
        }
        public Vector2 getWarpPosition()
        {
            return warpPosition;
        }

    }
    class Lightning
    {
        public bool visible = false;
        public int life = 0;
        public float rotation;

        private Vector2 position;
        private int count = 0;
        private Actor target;

        public Lightning(Actor tgt, int duration)
        {
            if (tgt != null)
                position = tgt.getPosition();
            life = duration;
            rotation = (float)Game1.nextRandom();
            visible = true;
            target = tgt;
        }

        /// <summary>
        /// Visibility toggles every fourth call, and each toggle costs one life. A duration of n
        /// therefore flickers for about 4n updates.
        /// </summary>
        public void update()
        {
            count++;
            if (count > 3)
            {
                visible = !visible;
                life--;
                count = 0;
            }
            if (target != null) // Update the position
                position = target.getPosition();
        }

        public Vector2 getPosition()
        {
            return position;
        }

        public void setPositionX(int X)
        {
            position.X = X;
        }
        public void setPositionY(int Y)
        {
            position.Y = Y;
        }
    }
    class Interdictor : Enemy
    {
        public Interdictor(Vector2 position, float rot, ref Animation anim)
            : base(position, ref anim)
        {
            life = 1;
            rotation = rot;
        }

        public override int getName()
        {
            return 12;
        }

        public override void update(int time)
        {
            rotation += 0.1f;
        }
    }
    /// <summary>
    /// An orb whose distance rises by 0.5 per hit, up to 2, and decays by 0.03 per update back to
    /// 0. Hits push it outward without reducing its life.
    /// </summary>
    class PrismOrb : Enemy
    {
        public float distance;
        public Vector2 relativePosition;

        public PrismOrb(Vector2 position, ref Animation anim)
            : base(position, ref anim)
        {
            speed.X = (float)(Game1.nextRandom() * 50 - 25);
            speed.Y = (float)(Game1.nextRandom() * 50 - 25);
            speed.Normalize();

            life = 75;
            // The point value scales with the number of players. With no players, it is worth
            // nothing.
            pointValue = 300 * Game1.playerCount;
        }

        public override int getName()
        {
            return 41;
        }

        public override void wasHit(int plyNum, int amount)
        {
            distance += 0.5f;
            if (distance > 2)
                distance = 2;
        }

        public override void update(int time)
        {
            distance -= 0.03f;
            if (distance < 0)
                distance = 0;
        }
    }
    class Bouncer : Enemy
    {
        public Bouncer(Vector2 position, ref Animation anim)
            : base(position, ref anim)
        {
            speed.X = (float)(Game1.nextRandom() * 50 - 25);
            speed.Y = (float)(Game1.nextRandom() * 50 - 25);
            speed.Normalize();

            life = 1;
            pointValue = 25;
        }

        public override int getName()
        {
            return 6;
        }

        public override void update(Player player, int time)
        {
            Vector2 dir = (player != null ? player.getPosition() : Vector2.Zero) - position;
            dir = Vector2.Transform(dir, Matrix.CreateRotationZ(-(float)Math.Atan2(speed.Y, speed.X)));
            float angle = (float)Math.Atan2(dir.Y, dir.X);
            if (angle < 0)
                angle += MathHelper.TwoPi;
            if (angle > MathHelper.TwoPi)
                angle -= MathHelper.TwoPi;

            if (angle > Math.PI)
            {
                speed = Vector2.Transform(speed, Matrix.CreateRotationZ(-0.02f * levelMod));
            }
            else if (angle < Math.PI)
            {
                speed = Vector2.Transform(speed, Matrix.CreateRotationZ(0.02f * levelMod));
            }
            // Unlike the leech, this movement is not scaled by levelMod. Only the turn rate grows
            // with the level.
            position += speed * 2.3f;
            rotation = (float)Math.Atan2((double)speed.Y, (double)speed.X);
        }
    }
    class Absorber : Enemy
    {
        public Absorber(Vector2 position, ref Animation anim)
            : base(position, ref anim)
        {
            speed.X = (float)(Game1.nextRandom() * 50 - 25);
            speed.Y = (float)(Game1.nextRandom() * 50 - 25);
            speed.Normalize();

            life = 1;
            pointValue = 25;
        }

        public override int getName()
        {
            return 9;
        }

        public override void update(int time)
        {
            // The velocity reflects on any axis where the next step would leave the screen. The
            // check uses the unscaled speed, while the move is 2.5 times larger, so the absorber
            // can slightly overshoot an edge.
            if (position.X + speed.X > SCREEN.PLAYFIELDX || position.X + speed.X < 0)
                speed.X *= -1;
            if (position.Y + speed.Y > SCREEN.PLAYFIELDY || position.Y + speed.Y < 0)
                speed.Y *= -1;

            position += speed * 2.5f;
            // Evolve the frame
            timer += time;
            if (timer > animation.speed)
            {
                animFrame++;
                if (animFrame >= animation.count)
                    animFrame = 0;
                timer = 0;
            }
        }
    }
    class RalvoNo01_Blade : Enemy
    {
        public int status = 1;
        public int hits;
        public Player targetPlayer;
        public int bladeState;
        public bool isActive;
        public RalvoNo01_Ship mothership;

        public RalvoNo01_Blade(Vector2 pos, Animation anim) : base(pos)
        {
            speed = new Vector2(1, 1) * 0.5f;
        }

        public override int getName()
        {
            return 31;
        }

        public float getRotation()
        {
            return rotation;
        }

        public override void update(int time)
        {
            // State 0 rides on the mothership, state 1 chases targetPlayer, and state 2 stays in
            // place. State 1 requires targetPlayer to be set, and state 0 requires mothership to
            // be set.
            switch (bladeState)
            {
                case 0:
                    position = mothership.getPosition();
                    break;
                case 1:
                    goToPosition(targetPlayer.getPosition());
                    break;
                case 2:
                    break;
            }
        }

        public override void wasHit(int plyNum, int amount)
        {
            hits++;
            // The eleventh hit knocks the blade into the idle state and resets its hit count.
            if (hits > 10)
            {
                hits = 0;
                bladeState = 2;
            }
        }

        public void goToPosition(Vector2 destination)
        {
            Vector2 dir = destination - position;
            dir = Vector2.Transform(dir, Matrix.CreateRotationZ(-(float)Math.Atan2(speed.Y, speed.X)));
            float angle = (float)Math.Atan2(dir.Y, dir.X);
            if (angle < 0)
                angle += MathHelper.TwoPi;
            if (angle > MathHelper.TwoPi)
                angle -= MathHelper.TwoPi;

            if (angle > Math.PI)
            {
                speed = Vector2.Transform(speed, Matrix.CreateRotationZ(-0.09f));
            }
            else if (angle < Math.PI)
            {
                speed = Vector2.Transform(speed, Matrix.CreateRotationZ(0.09f));
            }
            position += speed * 3;
            // Subtracting a negative value spins the blade by 0.1 radians per update, independent
            // of its travel direction.
            rotation -= -0.1f;
        }
    }
}
