/*
 * Game-session logic for the game's main class. It builds each boss and its parts, tops up
 * ordinary enemies to a per-round difficulty budget, and picks spawn positions away from players.
 * It also keeps the level list and skin/music switching, finds the closest player or enemy for
 * targeting, and tests sprite collisions, either by box corners or by bounding boxes with an
 * optional per-pixel check. startGame resets all of this shared static state for a new game. In a
 * networked session, clients return early from boss spawning, enemy spawning and collision checks,
 * so only the host or a local game creates enemies and decides hits; the host also records
 * explosion positions.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using Microsoft.Xna.Framework.Net;
using Microsoft.Xna.Framework.Storage;

namespace Fittest
{
    /// <summary>
    /// This is the main type for your game
    /// </summary>
    public partial class Game1 : Microsoft.Xna.Framework.Game
    {
        /// <summary>
        /// Builds the boss chosen by boss, sets bossOnStage and registers the boss's parts so they
        /// join the other enemies. Some bosses are new objects each time, while others reuse
        /// long-lived fields that are reset and reactivated here. An unknown value reaches default
        /// and changes nothing, not even bossOnStage.
        /// </summary>
        public void spawnBoss(int boss)
        {
            // A networked client leaves before touching any state, so only the host or a local
            // game creates bosses.
            if (networkSession != null && !networkSession.IsHost)
                return;

            switch (boss)
            {
                //gate boss (#25)
                case ENEMIES.GATE_BOSS:
                    bossOnStage = true;
                    // Only the gate, hive and bubble cases advance round here; the other bosses
                    // leave it unchanged.
                    round++;


                    // The core starts at (1400, 500). Each part is stored in a field of gateBoss,
                    // so the core object can reach its walls, gates, laser and switches.
                    GateBoss gateBoss = new GateBoss(new Vector2(1400, 500), ref aGateCore);
                    gateBoss.side = new Wall(new Vector2(100, 100), 0.0f, ref aGateBossSide);
                    gateBoss.top = new Wall(new Vector2(100, 100), 0.0f, ref aGateBoss);
                    gateBoss.bottom = new Wall(new Vector2(100, 100), 0.0f, ref aGateBoss);
                    gateBoss.gateA1 = new Wall(Vector2.Zero, 0.0f, ref aGate);
                    // Each gate pair uses one unrotated wall and one turned 180 degrees, so the
                    // two halves of a pair face opposite ways.
                    gateBoss.gateA2 = new Wall(Vector2.Zero, MathHelper.ToRadians(180), ref aGate);
                    gateBoss.gateB1 = new Wall(Vector2.Zero, 0.0f, ref aGate);
                    gateBoss.gateB2 = new Wall(Vector2.Zero, MathHelper.ToRadians(180), ref aGate);
                    gateBoss.laser = new Laser(Vector2.Zero, ref aLaser);
                    gateBoss.switch1 = new Switch(Vector2.Zero, ref aActivator);
                    gateBoss.switch2 = new Switch(Vector2.Zero, ref aActivator);
                    // Links each switch back to the boss, with 1 or 2 telling the two switches
                    // apart.
                    gateBoss.switch1.setParent(gateBoss, 1);
                    gateBoss.switch2.setParent(gateBoss, 2);

                    // Every part is added to enemies as a separate entry, so each one takes part
                    // on its own in whatever walks that list. The core is added after the switches
                    // and gates and before its outer walls.
                    enemies.Add(gateBoss.switch1);
                    enemies.Add(gateBoss.switch2);
                    enemies.Add(gateBoss.gateA1);
                    enemies.Add(gateBoss.gateA2);
                    enemies.Add(gateBoss.gateB1);
                    enemies.Add(gateBoss.gateB2);
                    enemies.Add(gateBoss);
                    enemies.Add(gateBoss.top);
                    enemies.Add(gateBoss.bottom);
                    enemies.Add(gateBoss.side);
                    break;
                //spider boss (#28)
                case ENEMIES.SPIDER_BOSS:
                    // The spider boss reuses the single spiderBossHead object rather than creating
                    // a new one. It is reset here: start position, cleared bomb and web lists,
                    // full life and active again.
                    spiderBossHead.setPosition(new Vector2(SPIDER_BOSS.INITIAL_START_X, SPIDER_BOSS.INITIAL_START_Y));
                    spiderBossBombList.Clear();
                    spiderBossWebList.Clear();

                    bossOnStage = true;
                    spiderBossHead.life = SPIDER_BOSS.LIFE;
                    spiderBossHead.isActive = true;
                    enemies.Add(spiderBossHead);
                    spiderBossHead.animation = aSpiderBossHead;
                    break;
                //hive boss (#17)
                case ENEMIES.BOSS_HIVE:
                    bossOnStage = true;
                    round++;

                    // A fresh hive boss is created at (1500, 500) on each call.
                    enemies.Add(new BossHive(new Vector2(1500, 500), ref aHiveBoss));
                    break;
                //super squid (#20)
                case ENEMIES.SUPER_SQUID:
                    bossOnStage = true;
                    // This extra flag is cleared again by startGame.
                    isSuperSquidOnStage = true;
                    // The squid starts at y = -100, above y = 0.
                    enemies.Add(new SuperSquid(new Vector2(700, -100), ref aSuperSquid));
                    break;
                //wall boss (#23)
                case ENEMIES.WBC:
                    bossOnStage = true;

                    // The constructor receives the current skin's hex animation, but the animation
                    // is replaced with aWBC a few lines below.
                    WBC = new WallBossCenter(new Vector2(700, 500), ref aHex[nextSkin]);
                    // Walls sit symmetrically around the centre (700, 500). The vertical walls at
                    // y -2375 and 3375 are each 2875 away from 500. The horizontal walls at x
                    // -2225 and 3625 are each 2925 away from 700.
                    wallV1 = new Wall(new Vector2(700, -2375), MathHelper.ToRadians(90), ref aWall);
                    wallV2 = new Wall(new Vector2(700, 3375), MathHelper.ToRadians(90), ref aWall);

                    wallH1 = new Wall(new Vector2(-2225, 500), 0.0f, ref aWall);
                    wallH2 = new Wall(new Vector2(3625, 500), 0.0f, ref aWall);

                    WBC.state = WallBossCenter.STATE_MOVE_PLAYERS;
                    wallH1.animation = aWall;
                    wallH2.animation = aWall;
                    wallV1.animation = aWall;
                    wallV2.animation = aWall;

                    WBC.animation = aWBC;

                    enemies.Add(WBC);
                    enemies.Add(wallH1);
                    enemies.Add(wallH2);
                    enemies.Add(wallV1);
                    enemies.Add(wallV2);

                    // All four portals are activated whatever the player count. A portal is handed
                    // to player slot n only when that slot holds a player, and each activator gets
                    // its animation either way.
                    portal1.isActive = true;
                    portal1.animation = aPortal;
                    if (player[0] != null)
                        player[0].portal = portal1;
                    activator1.animation = aActivator;
                    portal2.isActive = true;
                    portal2.animation = aPortal;
                    if (player[1] != null)
                        player[1].portal = portal2;
                    activator2.animation = aActivator;
                    portal3.isActive = true;
                    portal3.animation = aPortal;
                    if (player[2] != null)
                        player[2].portal = portal3;
                    activator3.animation = aActivator;
                    portal4.isActive = true;
                    portal4.animation = aPortal;
                    if (player[3] != null)
                        player[3].portal = portal4;
                    activator4.animation = aActivator;

                    break;
                //bubble boss (#29)
                case ENEMIES.BUBBLE_BOSS:
                    bossOnStage = true;
                    round++;
                    // The bubble boss is an existing object that is only switched on here; it is
                    // not added to enemies in this case.
                    bubbleBoss.isActive = true;
                    break;
                //prism boss (#39)
                case ENEMIES.PRISM_BOSS:
                    bossOnStage = true;
                    // The prism boss starts at x = 2800. The loops add exactly six orbs and four
                    // walls from its arrays.
                    PrismBoss prismBoss = new PrismBoss(new Vector2(2800, 500), ref aCirculo);
                    enemies.Add(prismBoss);

                    for (int i = 0; i < 6; i++)
                        enemies.Add(prismBoss.orbs[i]);
                    for (int i = 0; i < 4; i++)
                        enemies.Add(prismBoss.walls[i]);

                    break;
                //spring boss (#30)
                case ENEMIES.SPRINGY_BOSS:
                    bossOnStage = true;
                    // Only the main core is new; the three side cores and the shields are existing
                    // objects that receive textures here. Unlike the other cases, the cores go
                    // into enemiesToAdd, a pending list, rather than straight into enemies.
                    mainSpringBossCore = new Core(new Vector2(1480, 360));
                    mainSpringBossCore.texture = mCore;
                    mainSpringBossCore.animation = new Animation(1, 1, 1, 0, mCore);
                    SpringBossCore1.texture = mCore;
                    SpringBossCore2.texture = mCore;
                    SpringBossCore3.texture = mCore;
                    SpringBossCore1.animation = new Animation(1, 1, 1, 0, mCore);
                    SpringBossCore2.animation = new Animation(1, 1, 1, 0, mCore);
                    SpringBossCore3.animation = new Animation(1, 1, 1, 0, mCore);
                    innershield.texture = mShieldInner;
                    middleshield.texture = mShieldCenter;
                    outershield.texture = mShieldOuter;
                    enemiesToAdd.Add(mainSpringBossCore);
                    enemiesToAdd.Add(SpringBossCore1);
                    enemiesToAdd.Add(SpringBossCore2);
                    enemiesToAdd.Add(SpringBossCore3);
                    mainSpringBossCore.isActive = true;
                    break;
                //spiral boss (#36)
                case ENEMIES.SPIRAL:
                    bossOnStage = true;
                    // The spiral and its controller point at each other in both directions, and
                    // every bead in beadList becomes its own enemy.
                    Spiral spiral = new Spiral(new Vector2(1580, 360), ref aSpiralCore);
                    enemies.Add(spiral);

                    foreach (Bead bead in spiral.beadList)
                        enemies.Add(bead);

                    Controller controller = new Controller(Vector2.Zero, ref aSpiralController);
                    controller.parentSpiral = spiral;
                    enemies.Add(controller);
                    spiral.childController = controller;
                    break;
                //simon boss
                case ENEMIES.SIMON_BOSS:
                    bossOnStage = true;
                    // The Simon boss reuses simonCore: all four coloured nodes and the core are
                    // activated and animated, then added with the nodes first.
                    simonCore.greenNode.isActive = true;
                    simonCore.greenNode.animation = aSimonBossNode;
                    simonCore.yellowNode.isActive = true;
                    simonCore.yellowNode.animation = aSimonBossNode;
                    simonCore.redNode.isActive = true;
                    simonCore.redNode.animation = aSimonBossNode;
                    simonCore.blueNode.isActive = true;
                    simonCore.blueNode.animation = aSimonBossNode;
                    simonCore.isActive = true;
                    simonCore.animation = aSimonBossCore;
                    enemies.Add(simonCore.greenNode);
                    enemies.Add(simonCore.yellowNode);
                    enemies.Add(simonCore.redNode);
                    enemies.Add(simonCore.blueNode);
                    enemies.Add(simonCore);
                    break;
                //ralvoNo01
                case ENEMIES.BLADE_BOSS_SHIP:
                    // A new ship starts at the origin. One blade is made per filled player slot
                    // and targets that slot's player. blades[i] is indexed by slot, so empty slots
                    // leave their entries unset.
                    ralvoNo01_Ship = new RalvoNo01_Ship(Vector2.Zero);
                    bossOnStage = true;
                    ralvoNo01_Ship.animation = aBossGon01_Ship;
                    ralvoNo01_Ship.isActive = true;
                    enemies.Add(ralvoNo01_Ship);

                    for (int i = 0; i < 4; i++)
                    {
                        if (player[i] != null)
                        {
                            // Each blade starts 10 units right of and below the ship's position.
                            RalvoNo01_Blade blade = new RalvoNo01_Blade(ralvoNo01_Ship.getPosition() + new Vector2(10, 10), aBossGon01_Blade);
                            blade.mothership = ralvoNo01_Ship;
                            blade.animation = aBossGon01_Blade;
                            blade.targetPlayer = player[i];
                            ralvoNo01_BladeList.Add(blade);
                            enemies.Add(blade);
                            ralvoNo01_Ship.blades[i] = blade;
                        }
                    }

                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Queues every enemy of the listed ordinary kinds for removal through enemiesToRemove.
        /// Bosses, boss parts and any unlisted kind stay. Because enemies itself is not changed
        /// inside the loop, the index walk stays stable.
        /// </summary>
        private void clearArea()
        {
            for (int i = 0; i < enemies.Count; i++)
            {
                if (enemies[i].getName() == ENEMIES.ABSORBER ||
                    enemies[i].getName() == ENEMIES.BOUNCER ||
                    enemies[i].getName() == ENEMIES.DRONE ||
                    enemies[i].getName() == ENEMIES.ENEMY_BULLET ||
                    enemies[i].getName() == ENEMIES.ENEMY_FIRE ||
                    enemies[i].getName() == ENEMIES.FEEDER ||
                    enemies[i].getName() == ENEMIES.FLOATER ||
                    enemies[i].getName() == ENEMIES.INTERDICTOR ||
                    enemies[i].getName() == ENEMIES.LEECH ||
                    enemies[i].getName() == ENEMIES.MISSILE ||
                    enemies[i].getName() == ENEMIES.ROD ||
                    enemies[i].getName() == ENEMIES.SEEKER ||
                    enemies[i].getName() == ENEMIES.SHOOTER ||
                    enemies[i].getName() == ENEMIES.SHRINKER ||
                    enemies[i].getName() == ENEMIES.SPIKE ||
                    enemies[i].getName() == ENEMIES.SPINNER ||
                    enemies[i].getName() == ENEMIES.SQUIDDY ||
                    enemies[i].getName() == ENEMIES.STIKER ||
                    enemies[i].getName() == ENEMIES.STIKER_HIVE)
                    enemiesToRemove.Add(enemies[i]);
            }
        }

        /// <summary>
        /// Adds explosion and smoke particles at position. When this machine is the host of a
        /// network session, it also collects the position in explosionsSinceLastCom; clients and
        /// local games do not. It returns 0 in every case.
        /// </summary>
        public static int particleExplosion(Vector2 position, int count, int size, byte alphaStep)
        {
            explosion.AddParticles(position);
            smoke.AddParticles(position);

            if (networkSession != null)
            {
                if (networkSession.IsHost)
                    explosionsSinceLastCom.Add(position);
            }

            return 0;
        }

        /// <summary>
        /// Scales a random fraction onto the range. For example, min 2, max 6 and a draw of 0.25
        /// give 2 + 0.25 * 4 = 3.
        /// </summary>
        public static float RandomBetween(float min, float max)
        {
            return min + nextRandom() * (max - min);
        }

        /// <summary>
        /// Counts the difficulty points of the enemies already present, then keeps adding random
        /// unlocked kinds until the total reaches the round's budget. A networked client returns 0
        /// at once, and every path returns 0.
        /// </summary>
        private int spawnEnemies(int round)
        {
            if (networkSession != null && !networkSession.IsHost)
                return 0;

            // Only kinds below ENEMIES.COUNT count toward the budget, each worth SPAWN.ENEMY_POINTS
            // for its kind. Bosses and other higher kinds add nothing.
            int numberOfDifficulty = 0;
            foreach (Enemy e in enemies)
            {
                if (e.getName() < ENEMIES.COUNT)
                {
                    numberOfDifficulty += SPAWN.ENEMY_POINTS[e.getName()];
                }
            }


            // The budget uses integer division. Rounds 0 to 6 need 1 point, rounds 7 to 13 need
            // 10, and round 14 needs 19. If the enemies present already meet it, nothing spawns.
            while (numberOfDifficulty < (9 * (round / 7) + 1))
            {
                // Picks one of the unlocked kinds uniformly. Anything above INTERDICTOR is clamped
                // to it, so the switch and the ENEMY_POINTS lookup stay within the handled
                // range.
                int index = getUnlockedEnemies()[(int)(nextRandom() * getUnlockedEnemies().Count)];
                if (index > ENEMIES.INTERDICTOR)
                    index = ENEMIES.INTERDICTOR;

                switch (index)
                {
                    case ENEMIES.FLOATER://floaters
                        // Grouped kinds spawn several units per pick (5 floaters, 3 seekers, 2
                        // shrinkers, 10 leeches, 7 spinners). The total below adds the kind's
                        // points only once per pick, while the next call counts every unit
                        // separately.
                        for (int i = 0; i < 5; i++)
                            spawnFloater(ValidPositionForSpawning((int)(nextRandom() * 4)));
                        break;
                    case ENEMIES.STIKER_HIVE://hives
                        spawnStikerHive(ValidPositionForSpawning((int)(nextRandom() * 4)));
                        break;
                    case ENEMIES.SEEKER://seekers
                        for (int i = 0; i < 3; i++)
                            spawnSeekers(ValidPositionForSpawning((int)(nextRandom() * 4)));
                        break;
                    case ENEMIES.SHOOTER://shooter
                        spawnShooter(ValidPositionForSpawning((int)(nextRandom() * 4)));
                        break;
                    case ENEMIES.SHRINKER://shrinker
                        for (int i = 0; i < 2; i++)
                            spawnShrinker(ValidPositionForSpawning((int)(nextRandom() * 4)));
                        break;
                    case ENEMIES.FEEDER://feeder
                        spawnFeeder(ValidPositionForSpawning((int)(nextRandom() * 4)));
                        break;
                    case ENEMIES.BOUNCER://bouncer
                        spawnBouncer(ValidPositionForSpawning((int)(nextRandom() * 4)));
                        break;
                    case ENEMIES.ROD://rod
                        spawnRod(ValidPositionForSpawning((int)(nextRandom() * 4)));
                        // A rod always comes with one seeker, and the seeker's points are added
                        // here because the line after the switch adds only the rod's.
                        spawnSeekers(ValidPositionForSpawning((int)(nextRandom() * 4)));
                        numberOfDifficulty += SPAWN.ENEMY_POINTS[ENEMIES.SEEKER];
                        break;
                    case ENEMIES.SQUIDDY://squiddy
                        spawnSquiddy(ValidPositionForSpawning((int)(nextRandom() * 4)));
                        break;
                    case ENEMIES.ABSORBER://absorber
                        spawnAbsorber(ValidPositionForSpawning((int)(nextRandom() * 4)));
                        break;
                    case ENEMIES.LEECH://leeches
                        for (int i = 0; i < 10; i++)
                            spawnLeech(ValidPositionForSpawning((int)(nextRandom() * 4)));
                        break;
                    case ENEMIES.SPINNER://spinners
                        for (int i = 0; i < 7; i++)
                            spawnSpinner(ValidPositionForSpawning((int)(nextRandom() * 4)));
                        break;
                    // Kinds without a case spawn nothing but still add their points below, so the
                    // loop still moves towards the budget.
                    default:
                        break;
                }
                numberOfDifficulty += SPAWN.ENEMY_POINTS[index];
            }
            return 0;
        }

        /// <summary>
        /// Returns position, or a random screen point when randomize is set, unless it lies within
        /// twice the current skin's player height of player[1]. In that case a random request is
        /// retried recursively, and a fixed position gives Vector2.Zero. For example, a
        /// 64-pixel-tall sprite means anything closer than 128 is rejected. Only player[1] is
        /// checked.
        /// </summary>
        private Vector2 enemyPosition(Vector2 position, bool randomize)
        {
            if (randomize)
            {
                // rnd.Next excludes its upper bound, so x runs from 0 to SCR_W - 1 and y from 0 to
                // SCR_H - 1.
                position = new Vector2(rnd.Next(0, SCREEN.SCR_W), rnd.Next(0, SCREEN.SCR_H));
            }
            if (Vector2.Distance(player[1].getPosition(), position) < mPlayer[nextSkin].Height * 2)
            {
                if (randomize)
                {
                    position = new Vector2(rnd.Next(0, SCREEN.SCR_W), rnd.Next(0, SCREEN.SCR_H));
                    return enemyPosition(position, randomize);
                }
                else
                {
                    return Vector2.Zero;
                }
            }
            else
            {
                return position;
            }
        }

        /// <summary>
        /// Starts a skin change by taking the next level, whose skin and music cue it applies.
        /// Calls made while switchingSkins is set do nothing. skinSwitchedsinceLastCom marks the
        /// change for the network side, and skinSwitchStep restarts the transition at 0.
        /// </summary>
        public static void switchSkin(int skin)
        {
            if (!switchingSkins)
            {
                skinSwitchedsinceLastCom = true;
                switchingSkins = true;
                skinSwitchStep = 0;

                // getNextLevel removes the chosen level from levels and, when none fits, can also
                // change gameState, isPaused and gameMode.
                currentLevel = getNextLevel();

                levels.Remove(currentLevel);

                nextSkin = currentLevel.skin;

                // Only filled player slots get the new skin's animation.
                for (int i = 0; i < 4; i++)
                {
                    if (player[i] != null)
                        player[i].animation = aPlayer[nextSkin];
                }

                try
                {
                    // The old cue stops at once before the new one starts. Any exception from the
                    // audio calls is swallowed, so the rest of the switch still stands even if the
                    // new cue cannot play.
                    music.Stop(AudioStopOptions.Immediate);
                    music = soundBank.GetCue(currentLevel.music); ;
                    music.Play();
                }
                catch
                {
                }
                
            }

        }

        /// <summary>
        /// Rebuilds levels from scratch in a fixed order, and getNextLevel takes them from the
        /// front. A networked session gets seven levels, and a local game gets thirteen.
        /// </summary>
        public static void initLevels()
        {
            levels.Clear();
            if (networkSession != null)
            {
                levels.Add(new Level(0, "reflection", 20, 50,50));
                levels.Add(new Level(2, "star", 20, 50,50));
                levels.Add(new Level(15, "highway", 20, 50,50));
                levels.Add(new Level(1, "factor5", 20, 1,50));
                levels.Add(new Level(12, "glass", 39, 2,50));


                levels.Add(new Level(5, "cellular", 17, 2,50));
                levels.Add(new Level(11, "psych", 28, 1,50));
            }
            else
            {

                levels.Add(new Level(0, "reflection", 20, 50,50));
                levels.Add(new Level(2, "star", 20, 50,50));
                levels.Add(new Level(15, "highway", 20, 50,50));
                levels.Add(new Level(1, "factor5", 20, 1,50));
                
                levels.Add(new Level(12, "glass", 39, 2,50));
                levels.Add(new Level(7, "synthesis", 29, 1,50));
                levels.Add(new Level(10, "morse", 32, 1,50));
                levels.Add(new Level(8, "baroque", 30, 4,50));
                levels.Add(new Level(11, "psych", 28, 1,50));
                levels.Add(new Level(5, "cellular", 17, 1,50));
                levels.Add(new Level(4, "fusion", 36, 2,50));
                levels.Add(new Level(13, "industry", 25, 2,50));
                levels.Add(new Level(6, "cobalt", 23, 4,50));

            }

        }

        /// <summary>
        /// Takes the first level in list order whose players value is at most playerCount; in
        /// ENDLESS mode it takes any level. For example, with playerCount 1, a first level needing
        /// 2 is skipped, the second needing 1 is removed and returned, and the first stays for
        /// later.
        /// </summary>
        public static Level getNextLevel()
        {
            for (int i = 0; i < levels.Count; i++)
            {
                if (levels[i].players <= playerCount || gameMode == GAME_MODES.ENDLESS)
                {
                    Level level = levels[i];
                    levels.Remove(level);
                    return level;
                }

            }

            // When no level fits, it leaves mode other than 1 through gameState 8, paused there, and
            // forces mode 1. It refills the list only if mode was already 1. The recursive call
            // then succeeds because mode 1 accepts any level, provided the list is not empty.
            if (gameMode != GAME_MODES.ENDLESS)
            {
                gameState = GAMESTATES.CONGRATULATIONS;
                isPaused = true;
            }

            if (gameMode == GAME_MODES.ENDLESS)
                initLevels();
            gameMode = GAME_MODES.ENDLESS;
            
            return getNextLevel();
        }

        /// <summary>
        /// Returns the nearest live player, or a chaff decoy if one is nearer. It returns null only
        /// when all four slots are empty and no chaff is within the starting distance of 2400.
        /// Players and chaffs are compared by squared distance.
        /// </summary>
        public static Player closestPlayer(Actor enemy)
        {
            // 2400 squared is 5,760,000. This limit matters only for chaffs when no player exists,
            // since the first player found replaces it whatever its distance. Chaffs must be
            // strictly nearer, so a tie keeps the player.
            float currentDistance = (1200 * 2) * (1200 * 2);

            Player closest = null;
            for (int i = 0; i < 4; i++)
            {
                if (player[i] != null)
                {
                    if (closest == null)
                    {
                        closest = player[i];
                        currentDistance = (Vector2.DistanceSquared(player[i].getPosition(), enemy.getPosition()));
                    }
                    else
                    {
                        float newDistance = (Vector2.DistanceSquared(player[i].getPosition(), enemy.getPosition()));
                        if (newDistance < currentDistance)
                        {
                            currentDistance = newDistance;
                            closest = player[i];
                        }
                    }
                }
            }



            foreach (Player chaff in chaffList)
            {
                float newDistance = (Vector2.DistanceSquared(chaff.getPosition(), enemy.getPosition()));
                if (newDistance < currentDistance)
                {
                    currentDistance = newDistance;
                    closest = chaff;
                }
            }





            return closest;
        }

        /// <summary>
        /// Uses Manhattan distance |dx| + |dy| rather than a squared distance. For example, dx 300
        /// and dy -400 give 700. Enemies at 2400 or more are never chosen, and an actor that is
        /// itself in enemies finds itself at distance 0.
        /// </summary>
        public static Enemy closestEnemy(Actor actor)
        {
            float currentDistance = 1200 * 2;

            Enemy target = null;
            foreach (Enemy candidate in enemies)
            {
                float newDistance = Math.Abs(candidate.getPositionX() - actor.getPositionX()) + Math.Abs(candidate.getPositionY() - actor.getPositionY());
                if (newDistance < currentDistance)
                {
                    currentDistance = newDistance;
                    target = candidate;
                }
            }


            return target;
        }

        /// <summary>
        /// Reports a hit when any corner of actor2's rotated box lies inside actor1's own unrotated
        /// rectangle, so the test rests on actor2's corners alone. A networked client always gets
        /// false, and any exception, such as from a missing animation, also yields false.
        /// </summary>
        private bool checkCollision(Actor actor1, Actor actor2, bool isEssential)
        {
            if (networkSession != null && !networkSession.IsHost)
                return false;
            try
            {
                Vector2 origin1 = new Vector2(actor1.animation.getModuleWidth() / 2, actor1.animation.getModuleHeight() / 2);
                Vector2 origin2 = new Vector2(actor2.animation.getModuleWidth() / 2, actor2.animation.getModuleHeight() / 2);

                // Maps world points into actor1's local space: move by the negated position, undo
                // the rotation, then shift by the half-size so the top-left is (0,0). For example,
                // an unrotated 40x20 actor at (100,100) maps world (110,105) to (30,15), which is
                // inside.
                Matrix transform1 = Matrix.CreateTranslation(new Vector3(-actor1.getPosition(), 0.0f)) *
                                    Matrix.CreateRotationZ(-actor1.rotation) *
                                    Matrix.CreateTranslation(new Vector3(origin1, 0.0f));

                // Calculate the matrix to transform the second sprite's space back into world space.
                Matrix transform2 = Matrix.CreateRotationZ(actor2.rotation);

                // Calculate the world positions of the four corners of the second sprite.
                Vector2 corner1 = Vector2.Transform(-origin2, transform2) + actor2.getPosition();
                // Multiplying by (1,-1) gives (-w/2, +h/2), the bottom-left corner, and (-1,1)
                // gives the top-right, so the four lines cover all corners.
                Vector2 corner2 = Vector2.Transform(-origin2 * new Vector2(1, -1), transform2) + actor2.getPosition();
                Vector2 corner3 = Vector2.Transform(-origin2 * new Vector2(-1, 1), transform2) + actor2.getPosition();
                Vector2 corner4 = Vector2.Transform(origin2, transform2) + actor2.getPosition();

                // Transform those positions into the space of the first sprite.
                corner1 = Vector2.Transform(corner1, transform1);
                corner2 = Vector2.Transform(corner2, transform1);
                corner3 = Vector2.Transform(corner3, transform1);
                corner4 = Vector2.Transform(corner4, transform1);

                // See whether those positions fall inside the rectangle surrounding the
                // first sprite. If so, the sprites collide.
                Rectangle rectangle1 = new Rectangle(0, 0, actor1.animation.getModuleWidth(), actor1.animation.getModuleHeight());

                // Rectangle.Contains takes truncated integer points and excludes the right and
                // bottom edges.
                if (rectangle1.Contains((int)corner1.X, (int)corner1.Y) ||
                    rectangle1.Contains((int)corner2.X, (int)corner2.Y) ||
                    rectangle1.Contains((int)corner3.X, (int)corner3.Y) ||
                    rectangle1.Contains((int)corner4.X, (int)corner4.Y))
                {
                    return true;
                }

                return false;
            }
            catch
            {
                return false;
            }
        }
        /// <summary>
        /// A networked client always gets false. Otherwise this compares the world-space bounding
        /// boxes of both actors first. When isEssential is false, overlapping boxes count as a hit.
        /// When it is true, the pixels of each actor's current animFrame decide. Unlike
        /// checkCollision, there is no catch here, so errors reach the caller.
        /// </summary>
        private bool checkCollision2(Actor actor1, Actor actor2, bool isEssential)
        {


            if (networkSession != null && !networkSession.IsHost)
                return false;
            // Calculate the matrices which transform A's and B's local space
            // into world space

            Vector2 origin1 =
                new Vector2(actor1.animation.getModuleWidth() / 2, actor1.animation.getModuleHeight() / 2);

            Vector2 origin2 = new Vector2(actor2.animation.getModuleWidth() / 2, actor2.animation.getModuleHeight() / 2);

            // Maps local pixel coordinates into world space, the reverse of transform1 in
            // checkCollision. The sprite's centre lands on the actor's position, and the rotation
            // is applied about that centre.
            Matrix transformA =
                Matrix.CreateTranslation(new Vector3(-origin1, 0.0f)) *
                Matrix.CreateRotationZ(actor1.rotation) *
                Matrix.CreateTranslation(new Vector3(actor1.getPosition(), 0.0f));

            Matrix transformB =
                Matrix.CreateTranslation(new Vector3(-origin2, 0.0f)) *
                Matrix.CreateRotationZ(actor2.rotation) *
                Matrix.CreateTranslation(new Vector3(actor2.getPosition(), 0.0f));

            // Calculate the bounding rectangle of A in world space
            Rectangle rectangleA =
                                CalculateBoundingRectangle(
                                new Rectangle(0, 0, actor1.animation.getModuleWidth(), actor1.animation.getModuleHeight()),
                                transformA);

            // Calculate the bounding rectangle of B in world space
            Rectangle rectangleB =
                                CalculateBoundingRectangle(
                                new Rectangle(0, 0, actor2.animation.getModuleWidth(), actor2.animation.getModuleHeight()),
                                transformB);

            // The sprites can only be colliding if their bounding
            // rectangles intersect so check this first
            if (rectangleA.Intersects(rectangleB))
            {
                // If you get here then the bounding rectangles are colliding;
                // for essential checks do a more accurate per-pixel check to see if the sprites
                // are really colliding
                return !isEssential ||
                       IntersectPixels(transformA, actor1.animation.getModuleWidth(), actor1.animation.getModuleHeight(),
                                       actor1.animation.getModulePixels(actor1.animFrame), transformB,
                                       actor2.animation.getModuleWidth(), actor2.animation.getModuleHeight(),
                                       actor2.animation.getModulePixels(actor2.animFrame));
            }
            else
            {
                return false;
            }


        }

        /// <summary>
        /// Returns the axis-aligned box around the transformed corners. For example, a 40x20
        /// rectangle rotated by 90 degrees about (0,0) has corners (0,0), (0,40), (-20,0) and
        /// (-20,40), which gives Rectangle(-20, 0, 20, 40). The casts truncate towards zero.
        /// </summary>
        public static Rectangle CalculateBoundingRectangle(Rectangle rectangle, Matrix transform)
        {
            // Get all four corners in local space
            Vector2 leftTop = new Vector2(rectangle.Left, rectangle.Top);
            Vector2 rightTop = new Vector2(rectangle.Right, rectangle.Top);
            Vector2 leftBottom = new Vector2(rectangle.Left, rectangle.Bottom);
            Vector2 rightBottom = new Vector2(rectangle.Right, rectangle.Bottom);

            // Transform all four corners into work space
            Vector2.Transform(ref leftTop, ref transform, out leftTop);
            Vector2.Transform(ref rightTop, ref transform, out rightTop);
            Vector2.Transform(ref leftBottom, ref transform, out leftBottom);
            Vector2.Transform(ref rightBottom, ref transform, out rightBottom);

            // Find the minimum and maximum extents of the rectangle in world space
            Vector2 min = Vector2.Min(Vector2.Min(leftTop, rightTop),
                                      Vector2.Min(leftBottom, rightBottom));
            Vector2 max = Vector2.Max(Vector2.Max(leftTop, rightTop),
                                      Vector2.Max(leftBottom, rightBottom));

            // Return that as a rectangle
            return new Rectangle((int)min.X, (int)min.Y,
                                 (int)(max.X - min.X), (int)(max.Y - min.Y));
        }

        /// <summary>
        /// returns a random float from 0 to 1;
        /// </summary>
        /// <returns></returns>
        public static float nextRandom()
        {
            // Draws from the shared rnd. NextDouble lies in [0,1) before the cast to float.
            return (float)rnd.NextDouble();
        }

        /// <summary>
        /// Creates a new Random on each call and draws slots 0 to 3 until one holds a player. The
        /// loop ends only when such a slot is drawn. The missile targeting that player is queued in
        /// enemiesToAdd rather than added to enemies directly.
        /// </summary>
        public static void shootMissile(Vector2 position)
        {
            Random generator = new Random();
            bool done = false;

            while (!done)
            {
                int slot = generator.Next(4);
                if (player[slot] != null)
                {
                    enemiesToAdd.Add(new EnemyMissile(position, player[slot], ref aShot[nextSkin]));
                    done = true;
                }
            }

        }

        /// <summary>
        /// Both pixel arrays are read row by row (x + y * width), so each must hold at least width
        /// * height entries. The scan visits up to widthA * heightA pixels and stops at the first
        /// pair where both alphas are non-zero.
        /// </summary>
        public static bool IntersectPixels(Matrix transformA, int widthA, int heightA, Color[] dataA, Matrix transformB,
                                           int widthB, int heightB, Color[] dataB)
        {
            // Calculate a matrix which transforms from A's local space into
            // world space and then into B's local space
            Matrix transformAToB = transformA * Matrix.Invert(transformB);

            // When a point moves in A's local space, it moves in B's local space with a
            // fixed direction and distance proportional to the movement in A.
            // This algorithm steps through A one pixel at a time along A's X and Y axes
            // Calculate the analogous steps in B:
            Vector2 stepX = Vector2.TransformNormal(Vector2.UnitX, transformAToB);
            Vector2 stepY = Vector2.TransformNormal(Vector2.UnitY, transformAToB);

            // Calculate the top left corner of A in B's local space
            // This variable will be reused to keep track of the start of each row
            Vector2 yPosInB = Vector2.Transform(Vector2.Zero, transformAToB);

            // For each row of pixels in A
            for (int yA = 0; yA < heightA; yA++)
            {
                // Start at the beginning of the row
                Vector2 posInB = yPosInB;

                // For each pixel in this row
                for (int xA = 0; xA < widthA; xA++)
                {
                    // Round to the nearest pixel
                    int xB = (int)Math.Round(posInB.X);
                    int yB = (int)Math.Round(posInB.Y);

                    // If the pixel lies within the bounds of B
                    if (0 <= xB && xB < widthB &&
                        0 <= yB && yB < heightB)
                    {
                        // Get the colors of the overlapping pixels
                        Color colorA = dataA[xA + yA * widthA];
                        Color colorB = dataB[xB + yB * widthB];

                        // If both pixels are not completely transparent,
                        if (colorA.A != 0 && colorB.A != 0)
                        {
                            // then an intersection has been found
                            return true;
                        }
                    }

                    // Move to the next pixel in the row
                    posInB += stepX;
                }

                // Move to the next row
                yPosInB += stepY;
            }

            // No intersection found
            return false;
        }

        /// <summary>
        /// Draws a point with x from 96 to 1304 and y from 54 to 946, and retries recursively while
        /// any player is too close. The centre draw, 0.5, gives 96 + 604 = 700 and 54 + 446 = 500.
        /// </summary>
        private Vector2 ValidPositionForSpawning(int formation)
        {
            bool farFromPlayers = true;
            Vector2 position = new Vector2(0, 0);

            position = new Vector2(96 + nextRandom() * 1208, 54 + nextRandom() * 892);


            for (int i = 0; i < 4; i++)
            {
                if (player[i] != null)
                {
                    // The constant is compared against a squared distance, so it holds the square
                    // of the minimum spacing.
                    if (Vector2.DistanceSquared(player[i].getPosition(), position) < SPAWN.DISTANCE_TO_SPAWN_FROM_PLAYER)
                    {
                        farFromPlayers = false;
                    }
                }
            }

            return farFromPlayers ? position : ValidPositionForSpawning(formation);



        }

        /// <summary>
        /// Resets every session-wide field for a new single-player game, with slot i as the only
        /// player. It empties projectile pools and refills them, clears enemies and bosses,
        /// rebuilds the levels and applies the first level's skin.
        /// </summary>
        private void startGame(int i)
        {
            // Music pitch goes back to 50 both on the cue and in the pitch field below.
            music.SetVariable("Pitch", (50));

            nextFreeController = 0;

            timeSlow = false;
            pitch = 50;
            curItem = 0;
            curMenu = 0;
            rumbles.Clear();
            lifePool = HEROES.LIVES_P1;
            availableBombs = 3;
            stopAllVibrations();


            shots.Clear();
            bulletList.Clear();
            missileList.Clear();
            mineList.Clear();
            fireList.Clear();
            // Each projectile pool is refilled with 200 inactive objects at the origin. Player
            // shots use the current skin's shot animation, while enemy bullets always use
            // aShot[0].
            for (int j = 0; j < 200; j++)
            {
                shots.Add(new Bullet(Vector2.Zero, ref aShot[nextSkin]));
                bulletList.Add(new EnemyBullet(Vector2.Zero, ref aShot[0]));
                missileList.Add(new Missile(Vector2.Zero, 0, null, ref aMissile));
                mineList.Add(new Mine(Vector2.Zero, 0, ref aMine));
                fireList.Add(new Fire(Vector2.Zero, Vector2.Zero, ref aFlame, -1));
            }





            chaffsToRemove.Clear();
            // Chaffs are queued in chaffsToRemove rather than removed from chaffList while it is
            // being iterated.
            foreach (Player chaff in chaffList)
                chaffsToRemove.Add(chaff);




            gameState = GAMESTATES.INGAME;


            // The only player starts at (640, 360). availablePlayers is then set to 1, 2 and 3
            // whatever i is.
            player[i] = new Player(new Vector2(640, 360), ref aPlayer[nextSkin]);


            availablePlayers.Clear();//player 0 is taken
            availablePlayers = new List<int> { 1, 2, 3 };

            playerCount = 1;


            // In BOSS_RUSH mode the player starts with every rank at 1; otherwise every rank is 0.
            if (gameMode == GAME_MODES.BOSS_RUSH)
            {
                player[i].setAllRanks(1);
            }
            else
            {
                player[i].setAllRanks(0);
            }



            // ralvoNo01_Ship must already exist here, since it is dereferenced without a null
            // check.
            ralvoNo01_Ship.isActive = false;
            ralvoNo01_BladeList.Clear();


            // All four killedPlayer flags start false.
            killedPlayer[0] = false;
            killedPlayer[1] = false;
            killedPlayer[2] = false;
            killedPlayer[3] = false;

            numberOfkills = 0;
            nextPowerUpAt = POWER_UP.KILLS_TILL_POWERUP; //PowerUps will be spawnend after 35 kills
            nextObjectiveAt = OBJECTIVES.KILLS_FOR_SPAWN; //Objectives will be spawnend after 30 kills
            bossOnStage = false;

            isSuperSquidOnStage = false;
            // Every current enemy's life drops to 0 before the enemies are handed to destroyEnemy
            // below.
            foreach (Enemy enemy in enemies)
                enemy.life = 0;
            spiderBossBombList.Clear();
            spiderBossWebList.Clear();
            spiderBossHead.isActive = false;

            if (bubbleBoss != null)
                bubbleBoss.drops.Clear();

            // The round count restarts, so the enemy budget in spawnEnemies begins at 1 point.
            round = 0;
            player.Clone();
            // Order matters here. Enemies are cleared before initLevels and switchSkin, so the new
            // level starts empty, and currentSkin is read only after switchSkin sets currentLevel.
            // If a skin switch is already running, switchSkin does nothing and currentLevel keeps
            // its previous value. Enemies go back to their pools, which would otherwise run dry
            // game after game.
            while (enemies.Count > 0)
                destroyEnemy(enemies[0]);
            // The loop above ends only because destroyEnemy takes enemies[0] out of the list.
            numberOfkills = 0;
            initLevels();
            switchSkin(0);
            currentSkin = currentLevel.skin;
            nextSkin = currentLevel.skin;

            powerUps.Clear();




            // The objective is disabled, scores are cleared and timeSinceLastSpawn starts at the
            // full spawning interval. The power-up and objective thresholds are set again.
            obj.setState(OBJECTIVES.DISABLED);
            score.resetAll();
            timeSinceLastSpawn = SPAWN.SPAWNING_INTERVAL;
            nextPowerUpAt = POWER_UP.KILLS_TILL_POWERUP;
            nextObjectiveAt = OBJECTIVES.KILLS_FOR_SPAWN;

            // A message left on screen from the previous game is hidden.
            if (tempMessage != null)
                tempMessage.isDisplayed = false;

        }


        /// <summary>
        /// Maps controller numbers 0 to 3 onto PlayerIndex One to Four. Any other value, including
        /// a negative one, falls back to One.
        /// </summary>
        public PlayerIndex getGamePadIndex(int controller)
        {
            switch (controller)
            {
                case 0:
                    return PlayerIndex.One;
                case 1:
                    return PlayerIndex.Two;
                case 2:
                    return PlayerIndex.Three;
                case 3:
                    return PlayerIndex.Four;
                default:
                    return PlayerIndex.One;
            }
        }



    }


}
