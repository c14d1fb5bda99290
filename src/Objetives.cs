/*
 * Drives one objective pickup through a per-player challenge cycle. The cycle is FLOATING (spins
 * at a random spot until a player touches it), COUNTDOWN (2 s to show the debriefing), PLAYING (a
 * type-specific rule checked on every update), then WIN or LOSE (shown for 2 s), then DISABLED.
 * Construction leaves it DISABLED, and only setState(FLOATING) puts it into play. setState resets
 * the shared timer on every call. Entering FLOATING rerolls the type, target enemy and position.
 * Entering WIN awards a random prize to the stored player. Entering DISABLED clears that player's
 * playing flag.
 */
using Microsoft.Xna.Framework;
using System;
using System.Collections.Generic;
using System.Linq;
namespace Fittest
{
    class Objetives : Actor
    {
        /// <summary>
        /// Vector2.Zero means "not captured yet". The position-holding rules fill it on their first
        /// PLAYING update.
        /// </summary>
        private Vector2 initialPosition = Vector2.Zero;
        /// <summary>
        /// Makes the "hit only the target" rule clear the player's last hit once, at the start of
        /// each round.
        /// </summary>
        private bool restartHitCounter = true;
        /// <summary>
        /// Chosen from the unlocked enemies on entering FLOATING. It is read by the type 2 rule and
        /// by getEnemyName.
        /// </summary>
        public int targetEnemy;
        protected String debriefingText;
        /// <summary>
        /// Ranges from 0 to 5. It selects both the rule checked in update and the debriefing text.
        /// </summary>
        protected int type;
        private Int32 objState;
        /// <summary>
        /// Player slot, 0 to 3, of whoever touched the objective. The prize and the final DISABLED
        /// cleanup use it.
        /// </summary>
        private int playerIndex;
        /// <summary>
        /// Milliseconds spent in the current state. It is shared by all states and zeroed by
        /// setState.
        /// </summary>
        public int timer;
        public Objetives(Vector2 pos, ref Animation anim)
            : base(pos, ref anim)
        {
            // This first roll is replaced when the objective enters FLOATING.
            type = (int)(Game1.nextRandom() * 6);//chose aleatory type

            speed.X = 0;
            speed.Y = 0;
            objState = OBJECTIVES.DISABLED;
            timer = 0;
        }
        public void setPlayerNumber(int number) // Set the name of the player who activate the objective.
        {
            playerIndex = number;
        }
        public int getType()
        {
            return type;
        }
        public void updateRotation()
        {
            rotation += 0.01f;
        }
        public float getRotation()
        {
            return rotation;
        }
        public int getState()
        {
            return objState;
        }
        public void setState(int state)
        {
            timer = 0;
            switch (state)
            {
                case OBJECTIVES.FLOATING:
                    objState = OBJECTIVES.FLOATING;
                    type = (int)(Game1.nextRandom() * 6);
                    List<int> enemies = new List<int>(); // For choose the valid enemies
                    enemies = Game1.getUnlockedEnemies();
                    // Scaling by the list's Count and truncating picks an index into the
                    // unlocked-enemy list.
                    targetEnemy = enemies[(int)(Game1.nextRandom() * enemies.Count)];             //Chose the enemy for type 3
                    speed.X = 0;
                    speed.Y = 0;
                    // With a random value in [0,1), x lands between 96 and 1304 and y between 54
                    // and 946.
                    position.X = (int)(96 + Game1.nextRandom() * (1304 - 96));
                    position.Y = (int)(54 + Game1.nextRandom() * (946 - 54));
                    timer = 0;
                    // Cleared so the next round captures the player's position afresh.
                    initialPosition = Vector2.Zero;
                    break;
                case OBJECTIVES.COUNTDOWN:
                    objState = OBJECTIVES.COUNTDOWN;
                    break;
                case OBJECTIVES.PLAYING:
                    objState = OBJECTIVES.PLAYING;
                    break;
                case OBJECTIVES.WIN:
                    // The prize is granted before the state is recorded as WIN.
                    choosePrize(playerIndex);
                    objState = OBJECTIVES.WIN;
                    break;
                case OBJECTIVES.LOSE:
                    objState = OBJECTIVES.LOSE;
                    break;
                case OBJECTIVES.DISABLED:
                    objState = OBJECTIVES.DISABLED;
                    // The objective is over: its player is no longer judged by the next one.
                    if (Game1.player[playerIndex] != null)
                        Game1.player[playerIndex].setPlayerPlayingObjetive(false);
                    break;
            }
        }

        private void choosePrize(int plyNum)
        {
            // This gives 11 outcomes, 0 to 10. Ten of them match POWER_UP constants, and the
            // literal 10 below is the points bonus.
            int prize = (int)(Game1.nextRandom() * 11);
            switch (prize)
            {
                case POWER_UP.LIFE:
                    Game1.player[plyNum].gainLife();
                    Game1.Play("Fittest PlayerPowerup Life Ver1");
                    Game1.tempMessage = new TempMessage("Player " + (plyNum + 1) + " got 1 life", 100 * 20);
                    Game1.messageSinceLastCom = POWER_UP.LIFE;
                    Game1.messageSinceLastComPlayer = plyNum;   // saves the player who took the powerup
                    break;
                case POWER_UP.MULTISHOT://AddBullets
                    Game1.player[plyNum].addGunRank();
                    Game1.Play("Fittest PlayerPowerup Bomb Ver1");
                    Game1.tempMessage = new TempMessage("Player " + (plyNum + 1) + " got more bullets", 100 * 20);
                    Game1.messageSinceLastCom = POWER_UP.MULTISHOT;
                    Game1.messageSinceLastComPlayer = plyNum;   // saves the player who took the powerup
                    break;
                case POWER_UP.SHOOT_SPEED://Addspeed
                    Game1.player[plyNum].addShootSpeed(10);
                    Game1.Play("Fittest PlayerPowerup Bomb Ver1");
                    Game1.tempMessage = new TempMessage("Player " + (plyNum + 1) + " got faster shots", 100 * 20);
                    Game1.messageSinceLastCom = POWER_UP.SHOOT_SPEED;
                    Game1.messageSinceLastComPlayer = plyNum;   // saves the player who took the powerup
                    break;
                case POWER_UP.BOMB://AddBomb
                    Game1.availableBombs++;
                    Game1.Play("Fittest PlayerPowerup Bomb Ver1");
                    Game1.tempMessage = new TempMessage("Player " + (plyNum + 1) + " got 1 bomb", 100 * 20);
                    Game1.messageSinceLastCom = POWER_UP.BOMB;
                    Game1.messageSinceLastComPlayer = plyNum;   // saves the player who took the powerup
                    break;
                case POWER_UP.SHIELD://AddShield
                    Game1.Play("Fittest PlayerPowerup Shield Ver1");
                    Game1.player[plyNum].isVulnerable = false;
                    Game1.player[plyNum].respawnTimer = -1;
                    Game1.tempMessage = new TempMessage("Player " + (plyNum + 1) + " got a shield", 100 * 20);
                    Game1.messageSinceLastCom = POWER_UP.SHIELD;
                    Game1.messageSinceLastComPlayer = plyNum;   // saves the player who took the powerup
                    break;
                case POWER_UP.LIGHTNING://Lightning upgrade
                    Game1.player[plyNum].lightningRank++;
                    Game1.Play("Fittest PlayerPowerup Bomb Ver1");
                    Game1.tempMessage = new TempMessage("Player " + (plyNum + 1) + " got improved lightning", 100 * 20);
                    Game1.messageSinceLastCom = POWER_UP.LIGHTNING;
                    Game1.messageSinceLastComPlayer = plyNum;   // saves the player who took the powerup
                    break;
                case POWER_UP.MISSILE:
                    Game1.player[plyNum].missileCount++;
                    Game1.Play("Fittest PlayerPowerup Bomb Ver1");
                    Game1.tempMessage = new TempMessage("Player " + (plyNum + 1) + " got more missiles", 100 * 20);
                    Game1.messageSinceLastCom = POWER_UP.MISSILE;
                    Game1.messageSinceLastComPlayer = plyNum;   // saves the player who took the powerup
                    break;
                case POWER_UP.CHAFF:
                    Game1.player[plyNum].chaffLevel++;
                    Game1.Play("Fittest PlayerPowerup Bomb Ver1");
                    Game1.messageSinceLastCom = POWER_UP.CHAFF;
                    Game1.messageSinceLastComPlayer = plyNum;   // saves the player who took the powerup
                    Game1.tempMessage = new TempMessage("Player " + (plyNum + 1) + " got improved chaffs", 100 * 20);
                    break;
                case POWER_UP.TIMESLOW://Timeslow
                    Game1.Play("Fittest PlayerPowerup Bomb Ver1");
                    // Both slow-time flags are set only when time is not already slowed. The
                    // message is shown either way.
                    if (!Game1.timeSlow)
                    {
                        Game1.timeSlow = true;
                        Game1.pitchDown = true;
                    }
                    Game1.tempMessage = new TempMessage("TIMESLOW", 100 * 20);
                    Game1.messageSinceLastCom = POWER_UP.TIMESLOW;
                    Game1.messageSinceLastComPlayer = plyNum;   // saves the player who took the powerup
                    break;
                case POWER_UP.FIRE://Flame upgrade
                    Game1.player[plyNum].flameRank++;
                    Game1.tempMessage = new TempMessage("Player " + (plyNum + 1) + " got improved flames", 100 * 20);
                    Game1.messageSinceLastCom = POWER_UP.FIRE;
                    Game1.messageSinceLastComPlayer = plyNum;//saves the player who took the powerup
                    break;
                case 10://Points Bonus
                    // This uses the playerIndex field, which is the same value setState passes in
                    // as plyNum.
                    Game1.score.addPoints(1000, playerIndex);
                    break;
            }
        }
        public void setPlayingPlayer(Player playingPlayer)
        {
            playingPlayer.setPlayerPlayingObjetive(true); //They inform to the player if he is playing the objective
        }
        /// <summary>
        /// Rule type 0: the player must stay within 30 units on each axis of where they stood on
        /// the first PLAYING update. Example: starting at (500,400), x 529 still counts, while x
        /// 530 loses at once. Holding still for 5000 ms wins.
        /// </summary>
        public void updateObj01(Player playerPlaying, int playerNumber, int elapsedTime) // Type01
        {
            timer += elapsedTime;
            if (initialPosition == Vector2.Zero)
            {
                initialPosition = playerPlaying.getPosition();
            }
            if (Math.Abs(initialPosition.X - playerPlaying.getPosition().X) < 30 && Math.Abs(initialPosition.Y - playerPlaying.getPosition().Y) < 30)
            {
                if (timer >= 5000)
                {
                    setState(OBJECTIVES.WIN);
                }
            }
            else
            {
                setState(OBJECTIVES.LOSE);
            }
        }
        /// <summary>
        /// Rule type 1: any frame in which the player is shooting loses. Otherwise 5000 ms wins.
        /// </summary>
        public void updateObj02(Player playerPlaying, int playerNumber, int elapsedTime) // Type02
        {
            timer += elapsedTime;
            if (playerPlaying.isShooting())
            {
                setState(OBJECTIVES.LOSE);
            }
            else
            {
                if (timer >= 5000)
                {
                    setState(OBJECTIVES.WIN);
                }
            }
        }
        /// <summary>
        /// Rule type 2: a last hit of -1 means nothing has been hit yet, so both "nothing" and
        /// "only the target" keep the round alive. Hitting any other enemy loses.
        /// </summary>
        public void updateObj03(Player playerPlaying, int playerNumber, int elapsedTime) // Type03
        {
            if (restartHitCounter)
            {
                playerPlaying.setLastEnemyHit(-1);
                restartHitCounter = false;
            }
            timer += elapsedTime;
            if (playerPlaying.getLastEnemyHit() == targetEnemy || playerPlaying.getLastEnemyHit() == -1)
            {
                if (timer >= 5000)
                {
                    setState(OBJECTIVES.WIN);
                }
            }
            else
            {
                // The last hit is cleared so the next round starts without a stale hit.
                playerPlaying.setLastEnemyHit(-1);
                setState(OBJECTIVES.LOSE);
            }
        }
        /// <summary>
        /// Rule type 3: warping loses. Surviving 5000 ms wins.
        /// </summary>
        public void updateObj04(Player playerPlaying, int playerNumber, int elapsedTime) // Type04
        {
            timer += elapsedTime;
            if (playerPlaying.isWarping())
            {
                setState(OBJECTIVES.LOSE);
            }
            if (timer >= 5000)
            {
                setState(OBJECTIVES.WIN);
            }
        }
        /// <summary>
        /// Rule type 5: lightning use is read from the global player slot, which is the same player
        /// update passes in.
        /// </summary>
        public void updateObj06(Player playerPlaying, int playerNumber, int elapsedTime) // Type06
        {
            timer += elapsedTime;
            if (Game1.player[playerNumber].isShootingLightning)
            {
                setState(OBJECTIVES.LOSE);
            }
            if (timer >= 5000)
            {
                setState(OBJECTIVES.WIN);
            }
        }
        /// <summary>
        /// Rule type 4 combines rule 0's position box with the no-shooting, no-lightning and
        /// no-warping checks. Any breach loses.
        /// </summary>
        public void updateObj05(Player playerPlaying, int playerNumber, int elapsedTime) // Type05
        {
            timer += elapsedTime;
            if (initialPosition == Vector2.Zero)
            {
                initialPosition = playerPlaying.getPosition();
            }
            if (Math.Abs(initialPosition.X - playerPlaying.getPosition().X) < 30 && Math.Abs(initialPosition.Y - playerPlaying.getPosition().Y) < 30 &&
                !playerPlaying.isShooting() && !Game1.player[playerNumber].isShootingLightning && !playerPlaying.isWarping())
            {
                if (timer >= 5000)
                {
                    setState(OBJECTIVES.WIN);
                }
            }
            else
            {
                setState(OBJECTIVES.LOSE);
            }
        }
        /// <summary>
        /// Returns a 1-based number for display.
        /// </summary>
        public int getPlayerNumber() //To know the string that is gonna be shown
        {
            return playerIndex + 1;
        }
        public String getDebriefing() // Set debriefing for every objective.
        {
            switch (type)
            {
                case 0:
                    debriefingText = "DONT MOVE FOR 5 SECONDS";
                    break;
                case 1:
                    debriefingText = "DONT SHOOT FOR 5 SECONDS";
                    break;
                case 2:
                    // getEnemyName supplies the plural name of targetEnemy.
                    debriefingText = "HIT NOTHING BUT " + getEnemyName() + " FOR 5 SECONDS";
                    break;
                case 3:
                    debriefingText = "DONT WARP FOR 5 SECONDS";
                    break;
                case 4:
                    debriefingText = "DO NOTHING FOR 5 SECONDS";
                    break;
                case 5:
                    debriefingText = "DONT USE LIGHTNING FOR 5 SECONDS";
                    break;
            }
            return debriefingText;
        }
        public String getEnemyName()
        {
            // Stays empty for a target enemy that is not listed below.
            String enemyName = "";
            switch (targetEnemy)
            {
                case ENEMIES.ABSORBER:
                    enemyName = "ABSORBERS";
                    break;
                case ENEMIES.BOUNCER:
                    enemyName = "BOUNCERS";
                    break;
                case ENEMIES.FEEDER:
                    enemyName = "FEEDERS";
                    break;
                case ENEMIES.FLOATER:
                    enemyName = "FLOATERS";
                    break;
                case ENEMIES.LEECH:
                    enemyName = "LEECHES";
                    break;
                case ENEMIES.ROD:
                    enemyName = "RODS";
                    break;
                case ENEMIES.SEEKER:
                    enemyName = "SEEKERS";
                    break;
                case ENEMIES.SHOOTER:
                    enemyName = "SHOOTERS";
                    break;
                case ENEMIES.SHRINKER:
                    enemyName = "SHRINKERS";
                    break;
                case ENEMIES.SPINNER:
                    enemyName = "SPINNERS";
                    break;
                case ENEMIES.SQUIDDY:
                    enemyName = "SQUIDDIES";
                    break;
                case ENEMIES.STIKER_HIVE:
                    enemyName = "STICKERS";
                    break;
            }
            return enemyName;
        }

        /// <summary>
        /// The state blocks are separate ifs, so a transition made by one block is handled by the
        /// next block in the same call. For example, when the countdown ends, the PLAYING rule
        /// already runs once with this call's elapsedTime.
        /// </summary>
        public void update(int elapsedTime, Player[] player)
        {
            if (getState() == OBJECTIVES.FLOATING)
            {
                updateRotation();

                animTimer += elapsedTime;
                // if it's time for next animation frame, reset framecount
                if (animTimer > animation.speed)
                {
                    animFrame++;
                    // The animation frame wraps to 0 after the last frame of the animation.
                    if (animFrame >= animation.count)
                        animFrame = 0;

                    animTimer = 0;
                }

                //Player adquiring the objetive and activating it:
                for (int i = 0; i < 4; i++)
                {
                    // Only the first player to touch it takes it.
                    if (player[i] != null && getState() == OBJECTIVES.FLOATING)
                        if (player[i].CheckCollision(getPosition()))
                        {//activate objetive, if objetive has been selected
                            // The player's last hit is cleared as the objective is taken. A hit
                            // from before pickup cannot count against the type 2 rule.
                            player[i].setLastEnemyHit(-1);
                            setState(OBJECTIVES.COUNTDOWN);
                            setPlayingPlayer(player[i]);
                            setPlayerNumber(i);
                        }
                }
            }

            if (getState() == OBJECTIVES.COUNTDOWN)            // Show instructions
            {
                timer += elapsedTime;
                // The countdown lasts 2000 ms, giving time to read the debriefing.
                if (timer >= 2000)          // Hidden timer
                {
                    timer = 0;
                    // The state is set directly rather than through setState. The timer is zeroed
                    // just above instead.
                    objState = OBJECTIVES.PLAYING;
                    initialPosition = Vector2.Zero;
                    // Re-armed so the type 2 rule clears the player's last hit on its first
                    // PLAYING update.
                    restartHitCounter = true;
                    // Every player's lightning flag is cleared. A flag left over from before the
                    // round cannot trip the lightning rules on their first check.
                    for (int i = 0; i < 4; i++)
                    {
                        if (player[i] != null)
                            player[i].isShootingLightning = false; // Player CANNOT use "Player.isShootingLightning"as O1 uses it, player who makes the objective cannot shoot[i].
                    }
                }
            }

            if (getState() == OBJECTIVES.PLAYING)
            {
                for (int i = 0; i < 4; i++) // For every player
                {
                    // Only players flagged by setPlayingPlayer are judged.
                    if (player[i] != null && player[i].isPlayingObjectives()) // if player missing dont update 
                    {
                        switch (getType()) // depends on the type that is going to be done
                        {
                            case 0: /* dont move */
                                updateObj01(player[i], i, elapsedTime);
                                break;
                            case 1: // dont shoot
                                updateObj02(player[i], i, elapsedTime);
                                break;
                            case 2: // shoot target
                                updateObj03(player[i], i, elapsedTime);
                                break;
                            case 3:// dont warp
                                updateObj04(player[i], i, elapsedTime);
                                break;
                            case 4: // do nothing
                                updateObj05(player[i], i, elapsedTime);
                                break;
                            case 5: // dont use lightning
                                updateObj06(player[i], i, elapsedTime);
                                break;
                        }
                    }
                }
            }
            if (getState() == OBJECTIVES.WIN) // passed
            {
                timer += elapsedTime;
                // The result is shown for 2000 ms, then DISABLED releases the player.
                if (timer >= 2000)
                {
                    setState(OBJECTIVES.DISABLED); // die
                    timer = 0;
                }
            }

            if (getState() == OBJECTIVES.LOSE) // spoiled
            {
                timer += elapsedTime;
                if (timer >= 2000)
                {
                    setState(OBJECTIVES.DISABLED); // dies
                    timer = 0;
                }
            }
        }
    }
}
