/*
 * Holds the state of a multiplayer XNA shooter: its textures, animations, pooled enemies and
 * projectiles, input history, network session and high-score table. The constructor sets up a
 * 1280x720 full-screen display and registers the particle systems and gamer services. Initialize
 * then builds the levels and fills the object pools. CreateSession and JoinSession each replace
 * any existing session and attach the event handlers. Those handlers keep the player array,
 * controller mapping and shared life and bomb pools in step with who is in the session. Each
 * frame, UpdateNetworkSession sends client input to the host, pumps the session, and reads
 * incoming packets for the host or client role.
 */
using System;
using System.IO;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Net;
using Microsoft.Xna.Framework.Storage;
using System.Threading;
using System.Xml.Serialization;

namespace Fittest
{
    public partial class Game1 : Microsoft.Xna.Framework.Game
    {
        private Thread loadingContentThread;

        /// <summary>
        /// Defaults to player numbers 1–3; JoinSession replaces this with 1–4.
        /// </summary>
        private bool transitioningState = false;
        private bool highScoresAvailable = false;
        private int loadCounter = 0;
        List<int> availablePlayers = new List<int>(){1, 2, 3};
        int timeSinceGameJoined = 0;

        /// <summary>
        /// File that SaveHighScore reads and writes the ranked name and score table through.
        /// </summary>
        public readonly string HighScoresFilename = "highscore.lst";
        public HighScoreData highScoreData;
        const string alphabet = "abcdefghijklmnopqrstuvwxyzaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaa";
        /// <summary>
        /// Static but created in the constructor; the game registers both as components, so they
        /// update and draw with the game.
        /// </summary>
        static ExplosionParticleSystem explosion;
        static ExplosionSmokeParticleSystem smoke;
        public string[] ButtonNames = new string[8];

        int maxEnemies;
        int maxBullets;
        public static Cue music;
        /// <summary>
        /// Used as both the local and the total gamer limit when a session is created.
        /// </summary>
        int maxGamers = 4;
        int pitch = 50;
        public int timeSlowCounter,timeSlowDuration;

        Bullet thisBullet;
        bool[] killedPlayer;
        GamePadState[] oldGamePadState;

        public static NetworkSession networkSession = null;

        /// <summary>
        /// A single writer and reader are reused for every packet instead of being allocated each
        /// frame.
        /// </summary>
        PacketWriter packetWriter = new PacketWriter();
        PacketReader packetReader = new PacketReader();

        List<Rumble> rumbles = new List<Rumble>();

        public static Level currentLevel;
        public static int nextSkin = 0;

        string recordPlayerName = "";

        /// <summary>
        /// A 4x4 timer grid, with the first index sized for four controllers.
        /// </summary>
        int[,] thumbStickTime = new int[4, 4];

        int keyDelay;

        int logoAnimationTimer = 0;
        byte mAlphaValue;

        int lineDisplacement = 0;
        int lineDisplacement2 = -150;

        /// <summary>
        /// The credits roll begins at the screen height.
        /// </summary>
        int creditYpos = SCREEN.SCR_H;
        float circRot = 0;
        /// <summary>
        /// Equals 90 degrees in radians.
        /// </summary>
        float angleToRotateTo = (float)Math.PI / 2;


        float menuRotation;
        int nextPowerUpAt = 35;
        int numberOfkills = 0;

        int nextObjectiveAt = 30;
        int curMenu = 0;
        int curItem = 0;
        public static string nextSong = "spasm";

        /// <summary>
        /// Starts at 3000 rather than zero.
        /// </summary>
        int timeSinceLastSpawn = 3000;
        double[] lastShot;
        public static int round;

        KeyboardState oldKeyboardState;
        Microsoft.Xna.Framework.GameTime sysTime;
        float[] lastTangent;
        GraphicsDeviceManager graphics;
        ContentManager content;
        public static Score score;

        public static Texture2D mCongrat;
        Texture2D mWBC;
        public static Animation aWBC;

        Texture2D mMine;
        Animation aMine;

        Animation aFlame;
        Texture2D warpField;
        Texture2D mShield;

        Texture2D mMenuBackground;
        Texture2D logo;
        Texture2D logo2;

        Texture2D mHud;
        Texture2D mBottomHud;
        Texture2D mPlayerHud;
        Texture2D mTextFont;
        Texture2D mGauge;
        Texture2D mLightning;

        Texture2D mEscudo;
        Texture2D mLineaArriba, mLineaAbjo, mCirculo, mLineaMenu;

        // Level Components
        Texture2D mGateBoss, mGateBossSide, mGate, mLaser, mGateCore;
        Animation aGateCore, aLaser, aGateBoss, aGateBossSide, aGate;

        // Level 2 boss
        Texture2D mBossGon01_Blade, mBossGon01_Ship;
        Animation aBossGon01_Blade, aBossGon01_Ship;

        // Level 3 boss
        Texture2D mSpiderBossBomb, mSpiderBossBombExploded, mSpiderBossHead, mSpiderBossWeb;
        public int timeToShootSpiderBomb, timeToShootSpiderWeb;
        public static Animation aSpiderBossWeb, aSpiderBossBombExploted, aSpiderBossBomb, aSpiderBossHead;

        // Level 4 boss
        Texture2D mSimonBossNode, mSimonBossCore, mSimonBossShield, mSimonBossGlow;
        public static Animation aSimonBossNode, aSimonBossCore;

        // Level 5 boss
        Texture2D mQuestionBossBase, mQuestionBossShip;
        Animation aQuestionBossBase, aQuestionBossShip;

        static Texture2D mCore, mShieldOuter, mShieldCenter, mShieldInner, lightningLine;

        static Texture2D m1;
        static Texture2D m2, m3, m4;
        Texture2D mPrismWall;
        static Texture2D mWall;

        Texture2D mFire, mFlame;

        //Spiral Components
        Texture2D mSpiralBead, mSpiralCore, mSpiralController;
        public static Animation aSpiralBead;
        Animation aSpiralCore, aSpiralController;

        //Missile textures
        Texture2D mMissile;
        public static Animation aMissile;


        /// <summary>
        /// Each array holds one texture per skin, indexed by skin number.
        /// </summary>
        Texture2D[] mPlayer = new Texture2D[SKINS.COUNT];
        Texture2D[] mEnemy = new Texture2D[SKINS.COUNT];
        Texture2D[] mBackground = new Texture2D[SKINS.COUNT];
        Texture2D[] mParticle = new Texture2D[SKINS.COUNT];
        Texture2D[] mHex = new Texture2D[SKINS.COUNT];
        Texture2D[] mPenta = new Texture2D[SKINS.COUNT];
        Texture2D[] mSquare = new Texture2D[SKINS.COUNT];
        Texture2D[] mTriangle = new Texture2D[SKINS.COUNT];
        Texture2D[] mLine = new Texture2D[SKINS.COUNT];
        Texture2D[] mCircle = new Texture2D[SKINS.COUNT];
        Texture2D[] mBouncer = new Texture2D[SKINS.COUNT];
        Texture2D[] mAbsorber = new Texture2D[SKINS.COUNT];
        Texture2D[] mLeech = new Texture2D[SKINS.COUNT];
        Texture2D[] mStikers = new Texture2D[SKINS.COUNT];
        Texture2D[] mShooters = new Texture2D[SKINS.COUNT];
        Texture2D[] mSpikes = new Texture2D[SKINS.COUNT];
        Texture2D[] mRod = new Texture2D[SKINS.COUNT];
        Texture2D[] mSquid = new Texture2D[SKINS.COUNT];
        Texture2D[] mFeederShooting = new Texture2D[SKINS.COUNT];
        Texture2D[] mFeederFeeding = new Texture2D[SKINS.COUNT];
        Texture2D[] mSpinner = new Texture2D[SKINS.COUNT];
        Texture2D[] mSpinner2 = new Texture2D[SKINS.COUNT];
        Texture2D[] mSpinner3 = new Texture2D[SKINS.COUNT];
        Texture2D[] mVulnerableShooters = new Texture2D[SKINS.COUNT];
        Texture2D mHiveBoss;

        /// <summary>
        /// One texture per power-up type.
        /// </summary>
        Texture2D[] mPowerUp = new Texture2D[POWER_UP.COUNT];

        Texture2D mObj;

        Texture2D mSuperSquid;
        Texture2D mDrone;
        Texture2D mPortal, mActivator;

        public static Animation aWall, aSuperSquid, aCirculo, aPrismWall;
        Animation[] aBackground = new Animation[SKINS.COUNT];
        public static Animation aDrone;
        public static Animation aHiveBoss;
        Animation aPowerUp;
        public static Animation aShieldOuter, aShieldInner, aShieldCenter;
        public static Animation aFire;
        public static Animation aPortal, aActivator;

        public static Animation aObj;

        public static SpriteBatch mSpriteBatch;

        //Sound Variables
        AudioEngine audioEngine;
        WaveBank waveBank;
        static SoundBank soundBank;
        List<Enemy> enemiesToRemove = new List<Enemy>();
        List<Enemy> LightningAvailableEnemies = new List<Enemy>();

        List<Lightning> lightningList = new List<Lightning>();
        List<PowerUp> powerUps = new List<PowerUp>();
        /// <summary>
        /// aObj is static, so it can be passed by ref from a field initializer.
        /// </summary>
        Objetives obj = new Objetives(new Vector2(0, 0), ref aObj);

        /// <summary>
        /// A field initializer cannot read instance members, so portal1 must be static.
        /// </summary>
        Portal activePortal = portal1;

        static QuestionBossBase questionBossBase;
        static QuestionBossShip questionBossShip;

        /// <summary>
        /// Holds a message with a duration and a colour; the session code sets it to report join
        /// failures and host shutdown.
        /// </summary>
        public static TempMessage tempMessage = null;
        public static int messageSinceLastCom = 0;
        public static int messageSinceLastComPlayer = 0;
        int networkTimer = 0;
        int lowerPriorityNetworkTimer = 0;
        int nextFreeController = 0;
        bool needCheck = true;
        public static IAsyncResult result;
        public static object stateobj;

        /// <summary>
        /// A negative Y places the super squid above the top edge of the screen until it is moved.
        /// </summary>
        public static Vector2 superSquidPosition = new Vector2(0, -100);
        bool isSuperSquidOnStage;

        Texture2D mArrow;

        List<Enemy> floaterList = new List<Enemy>();
        List<Enemy> absorberList = new List<Enemy>();
        List<Enemy> bouncerList = new List<Enemy>();
        List<Enemy> droneList = new List<Enemy>();
        List<Enemy> feederList = new List<Enemy>();
        List<Enemy> leechList = new List<Enemy>();
        List<Enemy> rodList = new List<Enemy>();
        List<Enemy> shooterList = new List<Enemy>();
        List<Enemy> shrinkerList = new List<Enemy>();
        List<Enemy> squiddyList = new List<Enemy>();
        List<Enemy> stikerList = new List<Enemy>();
        List<Enemy> stikerHiveList = new List<Enemy>();
        List<Enemy> interdictorList = new List<Enemy>();
        List<Enemy> enemyMissileList = new List<Enemy>();



        int[] Buttons = new int[8];

        /// <summary>
        /// Built with a capacity argument of 9.
        /// </summary>
        public static HighScoreData data2save = new HighScoreData(9);
        public static Microsoft.Xna.Framework.Storage.StorageDevice device;

        private HighScoreData data;

        /// <summary>
        /// Inserts the current score into the stored table and shifts lower entries down one place,
        /// so the last entry drops off. Only a score strictly greater than an entry takes its
        /// place, so ties stay below older scores. Example: stored [500, 300, 100] and score 300
        /// gives index 2, and the table becomes [500, 300, 300]. If no entry is beaten, nothing is
        /// written.
        /// </summary>
        private void SaveHighScore()
        {
            // This local shadows the data field; the table is reloaded from file on each call.
            HighScoreData data = LoadHighScores(HighScoresFilename);
            int scoreIndex = -1;
            for (int i = 0; i < data.Count; i++)
            {
                if (score.getScore() > data.Score[i])
                {
                    scoreIndex = i;
                    break;
                }
            }

            if (scoreIndex > -1)
            {

                // Walks from the bottom up so each entry is copied before it is overwritten.
                for (int i = data.Count - 1; i > scoreIndex; i--)
                {
                    data.PlayerName[i] = data.PlayerName[i - 1];
                    data.Score[i] = data.Score[i - 1];
                }
                data.PlayerName[scoreIndex] = recordPlayerName;
                data.Score[scoreIndex] = score.getScore();

                SaveHighScores(data, HighScoresFilename);
            }
        }

        /// <summary>
        /// Display settings here are only preferences; the graphics device manager applies them
        /// when the device is created.
        /// </summary>
        public Game1()
        {
            graphics = new GraphicsDeviceManager(this);
            content = new ContentManager(Services);

            graphics.PreferredBackBufferWidth = 1280;
            graphics.PreferredBackBufferHeight = 720;
            graphics.IsFullScreen = true;

            // Five slots, one more than the four controller-indexed arrays below.
            killedPlayer = new bool[5];

            explosion = new ExplosionParticleSystem(this, 3);
            Components.Add(explosion);
            smoke = new ExplosionSmokeParticleSystem(this, 10);
            Components.Add(smoke);

            // Capturing the starting keyboard and pad states means the first frame's edge checks
            // compare against real input, so buttons already held are not seen as fresh presses.
            oldKeyboardState = Keyboard.GetState();

            oldGamePadState = new GamePadState[4];
            // getGamePadIndex maps each of the four slots to a PlayerIndex before the first state
            // is read.
            for (int i = 0; i < 4; i++)
                oldGamePadState[i] = GamePad.GetState(getGamePadIndex(i));

            score = new Score();

            lastTangent = new float[4];
            lastShot = new double[4];

            // XNA networking requires gamer services, so this component must be registered before
            // any session is created or found.
            Components.Add(new Microsoft.Xna.Framework.GamerServices.GamerServicesComponent(this));
        }

        private void CreateSession()
        {
            // Dispose the old session first; only one session object is live at a time.
            if (networkSession != null)
            {
                networkSession.Dispose();
                networkSession = null;
            }
            // Clears the four player slots so that GamerJoined, raised for each gamer in the new
            // session, fills them by session index.
            for (int i = 0; i < 4; i++)
                player[i] = null;
            try
            {
                // If creation throws, the exception is swallowed. networkSession is then null,
                // so callers can tell that creation failed by checking for null.
                networkSession = NetworkSession.Create(NetworkSessionType.SystemLink, maxGamers, maxGamers);
                HookSessionEvents();
            }
            catch (Exception e) { }
        }
        /// <summary>
        /// Resets all player slots and controller mappings, then joins the first system-link
        /// session found. Returns true on success; otherwise it returns false and shows a
        /// three-second red "No Sessions Found" message. Failures from Find or Join are caught and
        /// reported the same way.
        /// </summary>
        private bool JoinSession()
        {
            for (int i = 0; i < 4; i++)
            {
                player[i] = null;
                // Gamer indices stay below maxGamers (4), so 4 matches no session gamer until
                // GamerJoined assigns a real index.
                playerController[i] = 4;
            }
            availablePlayers.Clear();
            availablePlayers = new List<int>(){1, 2, 3, 4};
            try
            {
                if (networkSession != null)
                {
                    networkSession.Dispose();
                    networkSession = null;
                }
                // Searches for sessions that accept up to 3 local gamers, with no property filter;
                // disposing the collection frees the search results once the join is done.
                using (AvailableNetworkSessionCollection availableSessions =
                    NetworkSession.Find(NetworkSessionType.SystemLink, 3,
                    null))
                {
                    Console.WriteLine("number of session = " + availableSessions.Count);
                    if (availableSessions.Count > 0)
                    {
                        networkSession = NetworkSession.Join(availableSessions[0]);
                        HookSessionEvents();
                        return true;
                    }
                    else
                        tempMessage = new TempMessage("No Sessions Found", 3000, Color.Red);
                }
            }
            catch (Exception e) { tempMessage = new TempMessage("No Sessions Found", 3000, Color.Red); }

            return false;
        }

        /// <summary>
        /// Handlers are attached to the current session instance, so this must run after each
        /// Create or Join that produces a new session.
        /// </summary>
        private void HookSessionEvents()
        {
            networkSession.GamerJoined +=
                new EventHandler<GamerJoinedEventArgs>
                    (GamerJoinedEventHandler);

            networkSession.SessionEnded +=
                new EventHandler<NetworkSessionEndedEventArgs>
                    (SessionEndedEventHandler);

            networkSession.GamerLeft +=
                new EventHandler<GamerLeftEventArgs>
                    (GamerLeftEventHandler);

        }

        /// <summary>
        /// Frees the leaving gamer's slot by index. If the gamer can no longer be found, IndexOf
        /// returns -1 and the array access throws. The empty catch lets playerCount still drop in
        /// that case.
        /// </summary>
        private void GamerLeftEventHandler(object sender, GamerLeftEventArgs e)
        {
            try
            {
                player[networkSession.AllGamers.IndexOf(e.Gamer)] = null;
            }
            catch { }
            playerCount--;
        }

        /// <summary>
        /// Gives the joining gamer a Player in the slot matching its index in AllGamers. The new
        /// player starts at (700, 500) with the current skin. Local gamers are bound, in join
        /// order, to the next free controller slot. Each remote gamer adds 3 bombs and 3 lives to
        /// the shared pools.
        /// </summary>
        private void GamerJoinedEventHandler(object sender,
                                                 GamerJoinedEventArgs e)
        {

            int i = networkSession.AllGamers.IndexOf(e.Gamer);
            // Marks the skin as changed since the last communication.
            skinSwitchedsinceLastCom = true;
            playerCount++;
            player[i] = new Player(new Vector2(700, 500), ref aPlayer[nextSkin]);
            System.Console.WriteLine("creating player " + i);
            if (e.Gamer.IsLocal)
            {
                playerController[nextFreeController] = i;
                nextFreeController++;
            }
            else
            {
                availableBombs += 3;
                lifePool += 3;
            }
        }

        /// <summary>
        /// Raised from inside networkSession.Update. Clearing the field here is why
        /// UpdateNetworkSession checks for null right after that call. The handler returns to the
        /// menu, clears five player slots, swaps the music to the "dark" cue and shows a six-second
        /// message.
        /// </summary>
        private void SessionEndedEventHandler(object sender,
                                                  NetworkSessionEndedEventArgs e)
        {
            networkSession.Dispose();
            networkSession = null;
            gameState = GAMESTATES.MENU;
            for (int i = 0; i < 5; i++)
                player[i] = null;

            music.Stop(AudioStopOptions.Immediate);

            music = soundBank.GetCue("dark");
            music.Play();

            tempMessage = new TempMessage("Online Session Terminated by Host", 6000, Color.Red);
        }

        /// <summary>
        /// Sends the local state to the host, makes updates to the game session,
        /// and reads incoming network packets.
        /// </summary>
        private void UpdateNetworkSession()
        {
            // Send all outgoing messages
            foreach (LocalNetworkGamer gamer in networkSession.LocalGamers)
            {
                // A client sends one packet per local gamer, in this field order: position, speed,
                // shooting flag, shot direction, whether weapon 0 is selected, lightning flag,
                // bomb flag, and the missile count as a short. ServerReadInputFromClients must
                // read the fields in the same order.
                if (!networkSession.IsHost)
                {
                    try
                    {
                        packetWriter.Write(player[networkSession.AllGamers.IndexOf(gamer)].getPosition());
                        packetWriter.Write(player[networkSession.AllGamers.IndexOf(gamer)].getSpeed());
                        packetWriter.Write(player[networkSession.AllGamers.IndexOf(gamer)].isShooting());
                        packetWriter.Write(player[networkSession.AllGamers.IndexOf(gamer)].shotDirection);
                        packetWriter.Write(player[networkSession.AllGamers.IndexOf(gamer)].currentWeapon == 0);
                        packetWriter.Write(player[networkSession.AllGamers.IndexOf(gamer)].lightningPressedSinceLastCom);
                        packetWriter.Write(player[networkSession.AllGamers.IndexOf(gamer)].bombReleasedSinceLastCom);
                        packetWriter.Write((short)missilesSinceLastCom);
                        // SendDataOptions.None gives neither guaranteed nor ordered delivery, so a
                        // lost packet is simply replaced by the next frame's state.
                        gamer.SendData(packetWriter, SendDataOptions.None, networkSession.Host);
                        // The one-shot flags and the missile count are cleared only after a
                        // successful send, so each press is reported once. A throw, such as from
                        // an empty player slot, skips the packet and keeps the flags.
                        player[networkSession.AllGamers.IndexOf(gamer)].lightningPressedSinceLastCom = false;
                        player[networkSession.AllGamers.IndexOf(gamer)].bombReleasedSinceLastCom = false;
                        missilesSinceLastCom = 0;
                    }
                    catch { };
                    continue;
                }
                else
                    UpdateServer();
            }

            // Update pumps the session and can raise GamerJoined, GamerLeft or SessionEnded before
            // this method continues.
            networkSession.Update();
            if (networkSession == null)
                return;
            // Read all incoming data and handle it
            foreach (LocalNetworkGamer gamer in networkSession.LocalGamers)
            {
                // The host reads client input, and clients read the host's game state; the role
                // decides which packet format is expected.
                if (gamer.IsHost)
                        ServerReadInputFromClients(gamer);
                else
                    ClientReadGameStateFromServer(gamer);
            }

        }

        protected override void Initialize()
        {
            // In XNA, base.Initialize calls LoadContent, so the animations used by the pools below
            // are loaded before these constructors receive them.
            base.Initialize();
            // Buttons holds a permutation of 0–7, indexed in parallel with ButtonNames.
            Buttons[0] = 2;
            Buttons[1] = 3;
            Buttons[2] = 1;
            Buttons[3] = 0;
            Buttons[4] = 5;
            Buttons[5] = 4;
            Buttons[6] = 7;
            Buttons[7] = 6;
            ButtonNames[0] = "A";
            ButtonNames[1] = "B";
            ButtonNames[2] = "X";
            ButtonNames[3] = "Y";
            ButtonNames[4] = "LS";
            ButtonNames[5] = "RS";
            ButtonNames[6] = "LT";
            ButtonNames[7] = "RT";
            // Levels are built before the pools are filled.
            initLevels();

            // Pre-allocates 200 of each projectile type at the origin, so gameplay can reuse
            // pooled objects instead of allocating new ones. Shots use the current skin; enemy
            // bullets use skin 0.
            for (int i = 0; i < 200; i++)
            {
                shots.Add(new Bullet(Vector2.Zero, ref aShot[nextSkin]));
                bulletList.Add(new EnemyBullet(Vector2.Zero, ref aShot[0]));
                missileList.Add(new Missile(Vector2.Zero, 0, null, ref aMissile));
                mineList.Add(new Mine(Vector2.Zero, 0, ref aMine));
                fireList.Add(new Fire(Vector2.Zero, Vector2.Zero, ref aFlame, -1));
            }
            // Thirty of each enemy type, all built with skin-0 animations. Enemy bullets get 30
            // more here, so bulletList ends with 230 entries.
            for (int i = 0; i < 30; i++)
            {
                floaterList.Add(new Floater(Vector2.Zero, ref aCircle[0]));
                absorberList.Add(new Absorber(Vector2.Zero, ref aAbsorber[0]));
                droneList.Add(new Drone(Vector2.Zero, 0, ref aDrone));
                bulletList.Add(new EnemyBullet(Vector2.Zero, ref aShot[0]));
                feederList.Add(new Feeder(Vector2.Zero, ref aFeederFeeding[0]));
                leechList.Add(new Leech(Vector2.Zero, ref aLeech[0]));
                rodList.Add(new Rod(Vector2.Zero, ref aRod[0]));
                seekerList.Add(new Seeker(Vector2.Zero, ref aEnemy[0]));
                shooterList.Add(new Shooter(Vector2.Zero, ref aShooters[0]));
                shrinkerList.Add(new Shrinker(Vector2.Zero, ref aHex[0]));
                spikeList.Add(new Spike(Vector2.Zero, Vector2.One, ref aSpikes[0]));
                squiddyList.Add(new Squiddy(Vector2.Zero, ref aSquid[0]));
                stikerList.Add(new Stiker(Vector2.Zero, ref aStikers[0]));
                stikerHiveList.Add(new StikerHive(Vector2.Zero, ref aStikers[0]));
                bouncerList.Add(new Bouncer(Vector2.Zero, ref aBouncer[0]));
                // Each pooled EnemyMissile receives whatever player[0] holds at this point.
                enemyMissileList.Add(new EnemyMissile(Vector2.Zero, player[0], ref aBouncer[0]));
                spinnerList.Add(new Spinner(Vector2.Zero, ref aSpinner[0]));
            }
        }
    }
}
