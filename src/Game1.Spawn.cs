/*
 * Spawns enemies and shots by taking pre-built objects from per-type pools, and also handles
 * player weapons, chain lightning, bombs and gamepad button checks for Game1. Each spawner takes
 * the first object from its pool (spinners instead use the first one flagged idle), sets its skin,
 * life, position and speed, calls reset and adds it to the shared enemies list. Enemy life often
 * grows with round through integer division by 300. Shooting reads and writes the per-player
 * lastShot timers, and shots are reused from the shots list or taken from fireList. Chain
 * lightning depends on getNearestEnemy, which uses up candidates from LightningAvailableEnemies.
 */
#region Using Statements
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Net;
#endregion

namespace Fittest {

    public partial class Game1 : Microsoft.Xna.Framework.Game {

        #region Controller Assignments

        /// <summary>
        /// playerController is indexed by controller slot and holds the player number assigned to
        /// that slot.
        /// </summary>
        int getPlayerFromController(int controller) {
            return playerController[controller];
        }

        /// <summary>
        /// Reverse lookup over the four controller slots, returning the first slot mapped to the
        /// player. If two slots hold the same player, the lower slot wins, and -1 means no slot is
        /// mapped.
        /// </summary>
        int getControllerFromPlayer(int player) {

            for (int i = 0; i < 4; i++) {
                if (playerController[i] == player) {
                    return i;
                }
            }

            return -1;
        }

        #endregion

        #region Enemy Ability Stuff
        /// <summary>
        /// Picks a random enemy that lightning or homing effects may aim at, or returns null when
        /// none qualifies.
        /// </summary>
        public Enemy findTargetableEnemy() {
            List<Enemy> targetables = new List<Enemy>();

            foreach (Enemy e in enemies) {
                // Walls, enemy fire, lasers and bouncers are never picked, so a screen holding
                // only those gives null.
                if (e.getName() != ENEMIES.WALL && e.getName() != ENEMIES.ENEMY_FIRE && e.getName() != ENEMIES.LASER && e.getName() != ENEMIES.BOUNCER) {
                    targetables.Add(e);
                }
            }

            if (targetables.Count < 1) {
                return null;
            }

            // Scales nextRandom by the candidate count and truncates. With 4 candidates, 0.6 gives
            // 2.4, which becomes index 2. The index stays in range as long as nextRandom stays
            // below 1.
            Enemy retVal = targetables[(int)(nextRandom() * targetables.Count)];

            return retVal;
        }

        /// <summary>
        /// Draws one lightning segment from source, damages the nearest available enemy, then calls
        /// itself from that enemy until jumpsRemaining runs out. With 3 jumps the chain goes player
        /// to e1 (2 left), e1 to e2 (1 left), e2 to e3 (0 left), and then stops.
        /// </summary>
        void lightning(Actor source, int jumpsRemaining, int originalShooter) {
            player[originalShooter].isShootingLightning = true;
            // The sound and lightningPressedSinceLastCom are set only on the first hop, where the
            // source is the shooter. Recursive hops pass an enemy as the source.
            if (source == player[originalShooter]) {
                Play("Fittest Lightning Ver 2 Mastered");
                player[originalShooter].lightningPressedSinceLastCom = true;
            }
            lightningList.Add(new Lightning(source, 5));

            if (enemies.Count > 0) {

                // getNearestEnemy removes the enemy it returns from LightningAvailableEnemies, so
                // one chain cannot strike the same enemy twice. When that list is empty the result
                // is null and the chain ends below.
                Enemy nearest = getNearestEnemy(source);

                if (nearest != null) {
                    // A rod is still picked as a target and drawn to, but it takes no damage.
                    if (nearest.getName() != ENEMIES.ROD) {
                        nearest.wasHit(originalShooter, 1);
                    }

                    jumpsRemaining--;
                    // The chain stops at a rod, when no jumps remain, or when enemies is empty. In
                    // each of these cases isLightningShooting is cleared.
                    if (jumpsRemaining > 0 && enemies.Count > 0 && nearest.getName() != ENEMIES.ROD) {
                        lightning(nearest, jumpsRemaining, originalShooter);
                    }
                    else {
                        isLightningShooting = false;
                    }
                }
                else {
                    isLightningShooting = false;
                }
            }
            else {
                jumpsRemaining = 0;
            }
        }

        /// <summary>
        /// Returns the closest enemy in LightningAvailableEnemies that is not already targeted and
        /// lies within LIGHTNING_GUN.MAX_DISTANCE of source, or null.
        /// </summary>
        Enemy getNearestEnemy(Actor source) {
            int closest = LIGHTNING_GUN.MAX_DISTANCE;
            Enemy retVal = null;

            if (enemies.Count == 0) {
                return null;
            }

            // The guard above checks enemies, but this loop reads LightningAvailableEnemies. A
            // full enemies list with an empty candidate list still returns null.
            foreach (Enemy e in LightningAvailableEnemies) {
                if (Vector2.Distance(e.getPosition(), source.getPosition()) < closest && !e.isTargeted) {
                    retVal = e;
                    // The distance is truncated to int, so a match at 120.7 makes later candidates
                    // beat 120 rather than 120.7.
                    closest = (int)Vector2.Distance(e.getPosition(), source.getPosition());
                }
            }

            // This uses up the chosen candidate. When nothing was chosen, retVal is null and the
            // list stays unchanged.
            LightningAvailableEnemies.Remove(retVal);
            return retVal;
        }

        void missileLaunch() {
            throw new Exception("The method or operation is not implemented.");
        }
        #endregion

        #region Spawning Stuff

        /// <summary>
        /// Every spawner in this region follows one pattern. If the pool is empty, nothing happens.
        /// Otherwise the pool's first object is configured, added to enemies and removed from the
        /// pool. The return value is always 0.
        /// </summary>
        int spawnShrinker(Vector2 pos) {
            if (shrinkerList.Count > 0) {
                shrinkerList[0].animation = aHex[nextSkin];
                // Shrinkers are the only pool-spawned enemy here whose speed is zeroed, and their
                // life is a flat 15 that does not grow with round.
                shrinkerList[0].setSpeed(Vector2.Zero);
                shrinkerList[0].life = 15;
                shrinkerList[0].setPosition(pos);
                shrinkerList[0].reset(0);
                enemies.Add(shrinkerList[0]);
                // Removing the object from its pool after adding it to enemies keeps it in exactly
                // one of the two lists.
                shrinkerList.Remove(shrinkerList[0]);
                Play("Fittest Enemy Spawning");
            }

            return 0;
        }

        int spawnFloater(Vector2 pos) {
            if (floaterList.Count > 0) {
                floaterList[0].animation = aCircle[nextSkin];
                // Integer division makes life rise by 1 every 300 rounds. Round 650 gives 1 + 2 =
                // 3, and any round below 300 gives 1.
                floaterList[0].life = 1 + round / 300;
                floaterList[0].setPosition(pos);
                floaterList[0].reset(0);
                enemies.Add(floaterList[0]);
                floaterList.Remove(floaterList[0]);
                Play("Fittest Enemy Spawning");
            }

            return 0;
        }

        int spawnBouncer(Vector2 pos) {
            if (bouncerList.Count > 0) {
                bouncerList[0].animation = aBouncer[nextSkin];
                bouncerList[0].life = 1 + round / 300;
                // Unlike most spawners, reset runs before setPosition here, so the position passed
                // in is applied last.
                bouncerList[0].reset(0);
                bouncerList[0].setPosition(pos);
                enemies.Add(bouncerList[0]);
                bouncerList.Remove(bouncerList[0]);
                Play("Fittest Enemy Spawning");
            }

            return 0;
        }

        int spawnAbsorber(Vector2 pos) {
            if (absorberList.Count > 0) {
                absorberList[0].animation = aAbsorber[nextSkin];
                absorberList[0].life = 1 + round / 300;
                absorberList[0].setPosition(pos);
                absorberList[0].reset(0);
                enemies.Add(absorberList[0]);
                absorberList.Remove(absorberList[0]);
                Play("Fittest Enemy Spawning");
            }

            return 0;
        }

        int spawnLeech(Vector2 pos) {
            if (leechList.Count > 0) {
                leechList[0].animation = aLeech[nextSkin];
                leechList[0].life = 1 + round / 300;
                leechList[0].setPosition(pos);
                leechList[0].reset(0);
                enemies.Add(leechList[0]);
                leechList.Remove(leechList[0]);
                Play("Fittest Enemy Spawning");
            }

            return 0;
        }

        int spawnRod(Vector2 pos) {
            if (rodList.Count > 0) {
                rodList[0].animation = aRod[nextSkin];
                rodList[0].life = 1 + round / 300;
                rodList[0].setPosition(pos);
                rodList[0].reset(0);
                enemies.Add(rodList[0]);
                rodList.Remove(rodList[0]);
                Play("Fittest Enemy Spawning");
            }

            return 0;
        }

        /// <summary>
        /// Drones always use the single aDrone animation, whatever nextSkin is. They get a fixed
        /// life of 3 and pass target to reset instead of 0. No spawn sound plays.
        /// </summary>
        void spawnDrone(Vector2 pos, int target) {
            if (droneList.Count > 0) {
                droneList[0].animation = aDrone;
                droneList[0].setPosition(pos);
                droneList[0].life = 3;
                droneList[0].reset(target);
                enemies.Add(droneList[0]);
                droneList.Remove(droneList[0]);
            }
        }

        /// <summary>
        /// Because this method is static it can reach only static members, so spikeList, enemies,
        /// aSpikes and nextSkin are all static. The caller supplies the speed, and life is always
        /// 1.
        /// </summary>
        public static void spawnSpike(Vector2 pos, Vector2 speed) {
            if (spikeList.Count > 0) {
                spikeList[0].animation = aSpikes[nextSkin];
                spikeList[0].life = 1;
                spikeList[0].setPosition(pos);
                spikeList[0].setSpeed(speed);
                spikeList[0].reset(0);
                enemies.Add(spikeList[0]);
                spikeList.Remove(spikeList[0]);
            }
        }

        int spawnSquiddy(Vector2 pos) {
            if (squiddyList.Count > 0) {
                squiddyList[0].animation = aSquid[nextSkin];
                // Squiddies start at 3 life, so at round 600 they have 3 + 2 = 5.
                squiddyList[0].life = 3 + round / 300;
                squiddyList[0].setPosition(pos);
                squiddyList[0].reset(0);
                enemies.Add(squiddyList[0]);
                squiddyList.Remove(squiddyList[0]);
                Play("Fittest Enemy Spawning");
            }

            return 0;
        }
        #endregion

        #region Player input
        /// <summary>
        /// With ifFirst true, this reports only the frame a button goes down: pressed now and
        /// released in oldGamePadState[controller]. With ifFirst false, it reports while held. Buttons
        /// 0 to 5 are A, B, X, Y, LeftShoulder and RightShoulder, 6 and 7 are the left and right
        /// triggers, and any other value returns false.
        /// </summary>
        public bool isButtonPressed(int button, int controller, bool ifFirst) {
            // Every case reads GamePad.GetState again instead of caching it, and compares against
            // oldGamePadState[controller]. Edge detection therefore reports a press relative to
            // whenever that stored state was last refreshed.
            switch (button) {
                case 0: {
                    if (ifFirst) {
                        return
                            GamePad.GetState(getGamePadIndex(controller)).Buttons.A == ButtonState.Pressed
                            && oldGamePadState[controller].Buttons.A == ButtonState.Released;
                    }
                    else {
                        return
                            (GamePad.GetState(getGamePadIndex(controller)).Buttons.A == ButtonState.Pressed);
                    }
                }
                case 1: {
                    if (ifFirst) {
                        return
                            GamePad.GetState(getGamePadIndex(controller)).Buttons.B == ButtonState.Pressed
                            && oldGamePadState[controller].Buttons.B == ButtonState.Released;
                    }
                    else {
                        return
                            (GamePad.GetState(getGamePadIndex(controller)).Buttons.B == ButtonState.Pressed);
                    }
                }
                case 2: {
                    if (ifFirst) {
                        return
                            GamePad.GetState(getGamePadIndex(controller)).Buttons.X == ButtonState.Pressed
                            && oldGamePadState[controller].Buttons.X == ButtonState.Released;
                    }
                    else {
                        return
                            (GamePad.GetState(getGamePadIndex(controller)).Buttons.X == ButtonState.Pressed);
                    }
                }
                case 3: {
                    if (ifFirst) {
                        return
                            GamePad.GetState(getGamePadIndex(controller)).Buttons.Y == ButtonState.Pressed
                            && oldGamePadState[controller].Buttons.Y == ButtonState.Released;
                    }
                    else {
                        return
                            (GamePad.GetState(getGamePadIndex(controller)).Buttons.Y == ButtonState.Pressed);
                    }
                }
                case 4: {
                    if (ifFirst) {
                        return
                            GamePad.GetState(getGamePadIndex(controller)).Buttons.LeftShoulder == ButtonState.Pressed
                            && oldGamePadState[controller].Buttons.LeftShoulder == ButtonState.Released;
                    }
                    else {
                        return
                            (GamePad.GetState(getGamePadIndex(controller)).Buttons.LeftShoulder == ButtonState.Pressed);
                    }
                }
                case 5: {
                    if (ifFirst) {
                        return
                            GamePad.GetState(getGamePadIndex(controller)).Buttons.RightShoulder == ButtonState.Pressed
                            && oldGamePadState[controller].Buttons.RightShoulder == ButtonState.Released;
                    }
                    else {
                        return
                            (GamePad.GetState(getGamePadIndex(controller)).Buttons.RightShoulder == ButtonState.Pressed);
                    }
                }
                case 6: {
                    if (ifFirst) {
                        // Triggers count as pressed above 0.5 and as released below 0.5. A stored
                        // value of exactly 0.5 is neither, so going from 0.5 to 0.8 does not count
                        // as a first press.
                        return
                            GamePad.GetState(getGamePadIndex(controller)).Triggers.Left > 0.5
                            && oldGamePadState[controller].Triggers.Left < 0.5;
                    }
                    else {
                        return
                            (GamePad.GetState(getGamePadIndex(controller)).Triggers.Left > 0.5);
                    }
                }
                case 7: {
                    if (ifFirst) {
                        return
                            GamePad.GetState(getGamePadIndex(controller)).Triggers.Right > 0.5
                            && oldGamePadState[controller].Triggers.Right < 0.5;
                    }
                    else {
                        return
                            (GamePad.GetState(getGamePadIndex(controller)).Triggers.Right > 0.5);
                    }
                }
            }

            return false;
        }
        #endregion

        #region Shooting
        /// <summary>
        /// Fires flames when the player's lastShot timer, advanced by time, goes past 20. flameRank
        /// decides the pattern: rank 0 fires one flame forward, rank 1 fires forward and backward,
        /// and any other rank fires forward plus both sides.
        /// </summary>
        public void shootFire(int playerNum, int time) {
            // lastShot is shared with shoot, so bullets and flames for one player accumulate into
            // the same timer.
            lastShot[playerNum] += time;

            if (lastShot[playerNum] > 20) {

                // The sound plays once the timer passes 20, even when fireList has no flame left
                // to fire.
                Play("Fittest PlayerAttack FlameFiring Ver1");
                switch (player[playerNum].flameRank) {
                    case 0: {
                        if (fireList.Count > 0) {
                            shots.Add(fireList[0]);
                            // Each flame starts one shotDirection step away from the player so it
                            // doesn't spawn on top of them. At rank 0 the speed is shotDirection
                            // / 1.5, so a direction of length 6 gives a speed of 4.
                            fireList[0].newFire(player[playerNum].getPosition() + player[playerNum].shotDirection, player[playerNum].shotDirection / 1.5f, ref aFlame, playerNum);
                            fireList.Remove(fireList[0]);
                            // The timer resets only when a flame was actually taken from fireList.
                            // With an empty pool, lastShot keeps growing, and the next call fires
                            // at once after flames return.
                            lastShot[playerNum] = 0;
                        }
                        break;
                    }
                    // Rank 1 fires two flames in opposite directions, each at shotDirection / 1.2.
                    // A direction of length 6 gives a speed of 5.
                    case 1: {
                        if (fireList.Count > 0) {
                            shots.Add(fireList[0]);
                            fireList[0].newFire(player[playerNum].getPosition() + player[playerNum].shotDirection, player[playerNum].shotDirection / 1.2f, ref aFlame, playerNum);
                            fireList.Remove(fireList[0]);
                            lastShot[playerNum] = 0;
                        }

                        if (fireList.Count > 0) {
                            shots.Add(fireList[0]);
                            fireList[0].newFire(player[playerNum].getPosition() - player[playerNum].shotDirection, -player[playerNum].shotDirection / 1.2f, ref aFlame, playerNum);
                            fireList.Remove(fireList[0]);
                            lastShot[playerNum] = 0;
                        }
                        break;
                    }
                    // Every flameRank other than 0 and 1 lands here, including any value above 2.
                    // These flames move at the full shotDirection speed.
                    default: {
                        if (fireList.Count > 0) {
                            shots.Add(fireList[0]);
                            fireList[0].newFire(player[playerNum].getPosition() + player[playerNum].shotDirection, player[playerNum].shotDirection, ref aFlame, playerNum);
                            fireList.Remove(fireList[0]);
                            lastShot[playerNum] = 0;
                        }

                        // Rotating by PiOver2 gives the perpendicular of shotDirection. The flames
                        // at +dir and -dir go out to the two sides, so with the forward flame this
                        // fires in three directions.
                        Vector2 dir = Vector2.Transform(player[playerNum].shotDirection, Matrix.CreateRotationZ(MathHelper.PiOver2));

                        if (fireList.Count > 0) {
                            shots.Add(fireList[0]);
                            fireList[0].newFire(player[playerNum].getPosition() + dir, dir, ref aFlame, playerNum);
                            fireList.Remove(fireList[0]);
                            lastShot[playerNum] = 0;
                        }

                        if (fireList.Count > 0) {
                            shots.Add(fireList[0]);
                            fireList[0].newFire(player[playerNum].getPosition() - dir, -dir, ref aFlame, playerNum);
                            fireList.Remove(fireList[0]);
                            lastShot[playerNum] = 0;
                        }
                     
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Fires bullets for a player when lastShot, advanced by time, goes past the player's
        /// getShootSpeed. getGunRank picks the spread.
        /// </summary>
        public void shoot(int playerNum, int time) {

            // In a network session only the host runs this, so clients neither advance the timer
            // nor fire. With no session at all, the method always proceeds.
            if (networkSession != null && !networkSession.IsHost) {
                return;
            }

            lastShot[playerNum] += time;
            if (lastShot[playerNum] > player[playerNum].getShootSpeed()) {
                // Unlike shootFire, the timer resets before any bullet is found, so a full shots
                // list still uses up the shot.
                lastShot[playerNum] = 0;
                // Any exception from PlayCue is swallowed, so a failing sound cue never stops the
                // shot.
                try {
                    soundBank.PlayCue("Fittest Demo Laser Shot");
                }
                catch {
                }

                // A gun rank that matches none of the three GUNS cases fires nothing, although the
                // timer was already reset.
                int gunLevel = player[playerNum].getGunRank();

                switch (gunLevel) {
                    case GUNS.ONE_SHOT: {
                        // the shot in the middle
                        foreach (Bullet b in shots) {
                            if (!b.isActive) {
                                b.newBullet(player[playerNum].getPosition(), player[playerNum].shotDirection, playerNum, ref aShot[nextSkin]);
                                break;
                            }
                        }
                        break;
                    }
                    case GUNS.TWO_SHOTS: {
                        // the two offset from the shot in the middle, by 5 degrees
                        foreach (Bullet b in shots) {
                            if (!b.isActive) {
                                // The rotation is in radians: 0.1 is about 5.7 degrees either side
                                // of shotDirection, and 0.2 in rank 2 is about 11.5 degrees.
                                b.newBullet(player[playerNum].getPosition(), Vector2.Transform(player[playerNum].shotDirection, Matrix.CreateRotationZ(0.1f)), playerNum, ref aShot[nextSkin]);
                                break;
                            }
                        }

                        foreach (Bullet b in shots) {
                            if (!b.isActive) {
                                b.newBullet(player[playerNum].getPosition(), Vector2.Transform(player[playerNum].shotDirection, Matrix.CreateRotationZ(-0.1f)), playerNum, ref aShot[nextSkin]);
                                break;
                            }
                        }
                        break;
                    }
                    case GUNS.THREE_SHOTS: {
                        foreach (Bullet b in shots) {
                            if (!b.isActive) {
                                b.newBullet(player[playerNum].getPosition(), Vector2.Transform(player[playerNum].shotDirection, Matrix.CreateRotationZ(0.2f)), playerNum, ref aShot[nextSkin]);
                                break;
                            }
                        }

                        foreach (Bullet b in shots) {
                            if (!b.isActive) {
                                b.newBullet(player[playerNum].getPosition(), player[playerNum].shotDirection, playerNum, ref aShot[nextSkin]);
                                break;
                            }
                        }

                        foreach (Bullet b in shots) {
                            if (!b.isActive) {
                                b.newBullet(player[playerNum].getPosition(), Vector2.Transform(player[playerNum].shotDirection, Matrix.CreateRotationZ(-0.2f)), playerNum, ref aShot[nextSkin]);
                                break;
                            }
                        }
                        break;
                    }
                }
            }
        }
        #endregion

        /// <summary>
        /// Replaces specific skin slots of the animation arrays with new Animation objects, each
        /// built from the m-prefixed array entry at the same index. Only the listed indices (0, 1,
        /// 2, 3, 4, 6, 7, 12 and 15) change. All other slots keep whatever they held before.
        /// </summary>
        private void setAnimations() {
            aLeech[2] = new Animation(1, 4, 4, 60, mLeech[2]);
            aEnemy[7] = new Animation(2, 2, 4, 60, mEnemy[7]);
            aCircle[7] = new Animation(4, 2, 7, 60, mCircle[7]);
            aAbsorber[7] = new Animation(4, 2, 8, 60, mAbsorber[7]);
            aLeech[7] = new Animation(4, 2, 7, 60, mLeech[7]);
            aShooters[7] = new Animation(2, 1, 2, 60, mShooters[7]);
            aVulnerableShooters[7] = new Animation(2, 1, 2, 60, mVulnerableShooters[7]);
            aRod[7] = new Animation(2, 1, 2, 60, mRod[7]);
            aSquid[7] = new Animation(3, 2, 5, 60, mSquid[7]);
            aLeech[6] = new Animation(1, 4, 4, 60, mLeech[6]);
            aLeech[1] = new Animation(1, 4, 4, 60, mLeech[1]);
            aLeech[12] = new Animation(1, 4, 4, 60, mLeech[12]);
            aAbsorber[4] = new Animation(5, 1, 5, 60, mAbsorber[4]);
            aSpinner[4] = new Animation(4, 2, 7, 60, mSpinner[4]);
            aSpinner2[4] = new Animation(7, 1, 7, 60, mSpinner2[4]);
            aSpinner3[4] = new Animation(4, 2, 7, 60, mSpinner3[4]);
            aSquid[4] = new Animation(4, 2, 8, 60, mSquid[4]);
            aSquid[0] = new Animation(6, 1, 6, 60, mSquid[0]);
            aSpinner[0] = new Animation(4, 1, 4, 60, mSpinner[0]);
            aSpinner2[0] = new Animation(4, 1, 4, 60, mSpinner2[0]);
            aSpinner3[0] = new Animation(4, 1, 4, 60, mSpinner3[0]);
            aLeech[3] = new Animation(4, 1, 4, 60, mLeech[3]);
            aFeederFeeding[3] = new Animation(8, 1, 8, 60, mFeederFeeding[3]);
            aFeederShooting[3] = new Animation(8, 1, 8, 60, mFeederShooting[3]);
            aShooters[3] = new Animation(5, 1, 5, 60, mShooters[3]);
            aVulnerableShooters[3] = new Animation(5, 1, 8, 60, mVulnerableShooters[3]);
            aSquid[3] = new Animation(5, 1, 5, 60, mSquid[3]);
            aSpinner[15] = new Animation(5, 2, 10, 60, mSpinner[15]);
            aSpinner2[15] = new Animation(10, 1, 10, 60, mSpinner2[15]);
            aSpinner3[15] = new Animation(5, 2, 10, 60, mSpinner3[15]);
        }



        /// <summary>
        /// Uses up one bomb: it starts a rumble, plays an explosion, may damage everything, and
        /// always emits a particle burst at the player.
        /// </summary>
        public void bomb(int playerNum) {
            // With no bombs, the count is clamped to 0 and the method returns before any effect. A
            // negative count is also reset to 0.
            if (availableBombs < 1) {
                availableBombs = 0;
                return;
            }

            availableBombs--;

            // The rumble goes to getControllerFromPlayer(playerNum), which is -1 when no
            // controller slot maps to this player.
            rumbles.Add(new Rumble(getControllerFromPlayer(playerNum), 500, 0.7f, 0.7f));

            Play("Fittest Demo Explosion");

            // When this check passes, every enemy, and every drop of bubbleBoss if it exists,
            // takes wasHit with 10. The loop runs by index over enemies.
            if (absorberList.Count == 30) {
                player[playerNum].bombReleasedSinceLastCom = true;

                for (int i = 0; i < enemies.Count; i++) {
                    enemies[i].wasHit(playerNum, 10);
                }

                if (bubbleBoss != null) {
                    foreach (Drop d in bubbleBoss.drops) {
                        d.wasHit(playerNum, 10);
                    }
                }
            }

            // The particle burst happens whenever a bomb was available, whether or not the damage
            // block above ran.
            particleExplosion(player[playerNum].getPosition(), 300, 200, 5);
        }

        #region Enemy Spawners
        /// <summary>
        /// Static spawner. Seekers keep whatever life reset gives them, and reset runs before
        /// setPosition.
        /// </summary>
        public static int spawnSeekers(Vector2 pos) {
            if (seekerList.Count > 0) {
                seekerList[0].animation = aEnemy[nextSkin];
                seekerList[0].reset(0);
                seekerList[0].setPosition(pos);
                enemies.Add(seekerList[0]);
                seekerList.Remove(seekerList[0]);
                Play("Fittest Enemy Spawning");
            }

            return 0;
        }

        /// <summary>
        /// Hives start at 8 life, so round 300 gives 9. They share the aStikers skins with the
        /// small stikers spawned below.
        /// </summary>
        int spawnStikerHive(Vector2 pos) {
            if (stikerHiveList.Count > 0) {
                stikerHiveList[0].animation = aStikers[nextSkin];
                stikerHiveList[0].life = 8 + round / 300;
                stikerHiveList[0].setPosition(pos);
                stikerHiveList[0].reset(0);
                enemies.Add(stikerHiveList[0]);
                stikerHiveList.Remove(stikerHiveList[0]);
                Play("Fittest Enemy Spawning");
            }

            return 0;
        }

        /// <summary>
        /// Same as a regular spawner, but without the spawn sound.
        /// </summary>
        int spawnStiker(Vector2 pos) {
            if (stikerList.Count > 0) {
                stikerList[0].animation = aStikers[nextSkin];
                stikerList[0].life = 1 + round / 300;
                stikerList[0].setPosition(pos);
                stikerList[0].reset(0);
                enemies.Add(stikerList[0]);
                stikerList.Remove(stikerList[0]);
            }

            return 0;
        }

        /// <summary>
        /// Spawns up to count spinners. Each one takes the first spinner flagged idle, and spinners
        /// stay in spinnerList, with the idle flag marking which ones are free. If no spinner is
        /// idle, that pass spawns nothing.
        /// </summary>
        public static int spawnSpinner(Vector2 pos, int count) {

            for (int j = 0; j < count; j++) {

                for (int i = 0; i < spinnerList.Count; i++) {
                    if (spinnerList[i].idle) {
                        spinnerList[i].canMerge = false;
                        spinnerList[i].animation = aSpinner[nextSkin];
                        spinnerList[i].setPosition(pos);
                        // The current speed is normalized to a unit vector, rotated by nextRandom
                        // radians and then scaled to 8. The start direction is therefore the
                        // spinner's previous heading, turned by a random angle.
                        Vector2 direction = spinnerList[i].getSpeed();
                        direction.Normalize();
                        spinnerList[i].setSpeed(direction);

                        spinnerList[i].setSpeed(Vector2.Transform(spinnerList[i].getSpeed(), Matrix.CreateRotationZ(nextRandom())));
                        spinnerList[i].setSpeed(spinnerList[i].getSpeed() * 8); //Spinner start spped

                        // This overload never calls reset, and it clears canMerge, which the
                        // single-spinner overload below leaves as it is.
                        spinnerList[i].life = SPINNER.LIFE; // spinner life!
                        // Clearing idle is what takes this spinner out of the free set. Without
                        // it, the next pass of the outer loop would pick the same spinner again.
                        spinnerList[i].idle = false;
                        enemies.Add(spinnerList[i]);
                        spinnerList[i].count = 1;
                        break;
                    }
                }
            }


            return 0;
        }

        /// <summary>
        /// Single-spinner overload. Speed and life scale with round: at round 900, speed is the
        /// unit heading times 1 + 3 = 4, and life is SPINNER.LIFE + 3.
        /// </summary>
        public static int spawnSpinner(Vector2 pos) {

            for (int i = 0; i < spinnerList.Count; i++) {
                if (spinnerList[i].idle) {
                    spinnerList[i].animation = aSpinner[nextSkin];
                    spinnerList[i].setPosition(pos);
                    Vector2 direction = spinnerList[i].getSpeed();
                    direction.Normalize();
                    // The factor is integer division, so the speed steps up only every 300 rounds.
                    spinnerList[i].setSpeed(direction * (1 + round / 300));

                    spinnerList[i].life = SPINNER.LIFE + round / 300;
                    spinnerList[i].idle = false;

                    spinnerList[i].reset(0);
                    enemies.Add(spinnerList[i]);
                    spinnerList[i].count = 1;
                    break;
                }
            }



            return 0;
        }

        /// <summary>
        /// Enemy bullets take their speed from the caller and reset with 1 rather than 0. They play
        /// the enemy-fire sound instead of the spawn sound.
        /// </summary>
        public static int spawnEnemyBullet(Vector2 pos, Vector2 speed) {
            if (bulletList.Count > 0) {
                bulletList[0].animation = aEnemyShot[nextSkin];
                bulletList[0].setPosition(pos);
                bulletList[0].setSpeed(speed);
                bulletList[0].reset(1);
                enemies.Add(bulletList[0]);
                bulletList.Remove(bulletList[0]);
                Play("Fittest EnemyAttack EnemyFire Ver1");
            }

            return 0;
        }

        int spawnShooter(Vector2 pos) {
            if (shooterList.Count > 0) {
                shooterList[0].animation = aShooters[nextSkin];
                // Shooters start at 10 life plus 1 every 300 rounds.
                shooterList[0].life = 10 + round / 300;
                shooterList[0].setPosition(pos);
                shooterList[0].reset(0);
                enemies.Add(shooterList[0]);
                shooterList.Remove(shooterList[0]);
                Play("Fittest Enemy Spawning");
            }

            return 0;
        }

        /// <summary>
        /// Feeders pass round into reset instead of setting life here, and reset runs before the
        /// animation and position are set.
        /// </summary>
        public int spawnFeeder(Vector2 pos) {
            if (feederList.Count > 0) {
                feederList[0].reset(round);
                feederList[0].animation = aFeederFeeding[nextSkin];
                feederList[0].setPosition(pos);
                enemies.Add(feederList[0]);
                feederList.Remove(feederList[0]);
                Play("Fittest Enemy Spawning");
            }

            return 0;
        }

        /// <summary>
        /// Static spawner for enemy fire. It sets no animation and plays no sound, and resets with
        /// 1 like enemy bullets do. An empty pool drops the request.
        /// </summary>
        public static void spawnEnemyFire(Vector2 pos, Vector2 dir) {
            if (enemyFireList.Count > 0) {
                enemyFireList[0].setPosition(pos);
                enemyFireList[0].setSpeed(dir);
                enemyFireList[0].reset(1);
                enemies.Add(enemyFireList[0]);
                enemyFireList.Remove(enemyFireList[0]);
            }
        }
        #endregion
    }
}
