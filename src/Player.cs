/*
 * A player ship. update advances the animation, moves the ship and clamps it to a fixed box, times
 * respawn invulnerability, recharges warp power and completes a warp by jumping to warpPosition.
 * warp() starts a jump and stopWarp() ends one early. Lives are counted in the shared
 * Game1.lifePool rather than on the player.
 */
using System;
using Microsoft.Xna.Framework;

namespace Fittest
{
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
        /// <summary>
        /// A value of -1 means no enemy has been recorded yet.
        /// </summary>
        private int lastEnemyHit = -1;

        /// <summary>
        /// Time built up since the last loss of life, counted while the player is not vulnerable;
        /// -1 stops it.
        /// </summary>
        public int respawnTimer;
        /// <summary>
        /// The shot delay: addShootSpeed lowers it but never below 50.
        /// </summary>
        private float shootSpeed = 100;

        /// <summary>
        /// The last facing, reused when speed is zero so the ship keeps pointing the same way.
        /// </summary>
        private float lastTangent;

        /// <summary>
        /// Each attached sticker takes one eighth off normal movement speed.
        /// </summary>
        public int attachedStikers;
        public int attachedLeeches;

        private int gunRank;
        public int lightningRank;
        public bool isShootingLightning;
        public Vector2 shotDirection;

        /// <summary>
        /// Starting at 1001, well past the 500 gate in update, means recharge and rotation run from
        /// the first update.
        /// </summary>
        public int warpTime = 1001;
        /// <summary>
        /// Warp power tops out at 1000 and each warp costs 350.
        /// </summary>
        public int warpPower = 1000;
        private Vector2 warpPosition = new Vector2();
        public bool warping = false;
        /// <summary>
        /// This is set again only when warpPower has refilled to 1000: after one warp (650), that
        /// takes 175 gated updates of +2, then one more.
        /// </summary>
        bool canWarp = true;

        public int availableMines = 0;
        public Vector2 warpDirection;
		
		public Portal portal;

        public int attackByQuestionBossNode = 4;

        public Player(Vector2 pos, ref Animation anim)
            : base(pos, ref anim)
        {
            // The default shot points left with length 15, the same length that setShotDirection
            // gives.
            shotDirection = new Vector2(-15, 0);
        }
        public void setLastEnemyHit(int enemyId)
        {
            lastEnemyHit = enemyId;
        }
        public int getLastEnemyHit()
        {
            return lastEnemyHit;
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
        public void setPlayerPlayingObjetive(bool playing)
        {
            playingObjectives = playing;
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
            return missileCount;
        }

        public int getLightningRank()
        {
            return lightningRank;
        }

        public float getShootSpeed()
        {
            return shootSpeed;
        }

        /// <summary>
        /// This subtracts the reduction and clamps at 50, so 100 − 60 gives 50; it returns 0.
        /// </summary>
        public int addShootSpeed(float reduction)
        {
            shootSpeed -= reduction;
            if (shootSpeed < 50)
            {
                shootSpeed = 50;
            }
            return 0;
        }

        /// <summary>
        /// Gun rank goes up by one and is capped at 2.
        /// </summary>
        public int addGunRank()
        {
            gunRank++;
            if (gunRank > 2)
            {
                gunRank = 2;
            }
            return 0;
        }
        /// <summary>
        /// This resets the respawn timer to 0 but leaves isVulnerable unchanged.
        /// </summary>
        public void loseLife()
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
				// The frame count comes from the current skin's animation in Game1.aCircle, not
				// from this player's animation.
				if (animFrame >= Game1.aCircle[Game1.nextSkin].count) animFrame = 0;
				animTimer = 0;
			}
            animation.update(time);
            //Movement
            if (!warping)
            {
				// The factor is 6 × (1 − stickers/8): 4 stickers give 3 and 8 give 0.
				position += speed  * (6f - (6f * attachedStikers / 8f));
            }
            else
            {
                // While warping, the ship moves 18 units per update along warpDirection.
                position += warpDirection * 6 * 3;
            }
            // This clamps to the box (96, 54)–(1304, 946); players that are not real are left
            // unclamped.
            CheckBoundaryCollision(96, 54, 1304, 946);

            // Respawn
            if (!isVulnerable && respawnTimer != -1)
            {
                // The respawn timer advances only while the player is not vulnerable and the timer
                // is not -1.
                respawnTimer += time;
            }
            // After more than 2000 time units, the player becomes vulnerable and the timer
            // restarts at 0.
            if (respawnTimer > 2000)
            {
                respawnTimer = 0;
                isVulnerable = true;
            }
            // Charge Power
            if (warping)
                warpTime += time;
            // Within 500 time units of a warp starting, update stops here, skipping recharge,
            // landing, the sticker stop and rotation.
            if (warpTime < 500) return 0;
            if (warpPower < 1000)
                warpPower += 2;
            else
                canWarp = true;

            if (warping)
            {
                // Landing teleports the ship to the warp target and ends the warp.
                position = warpPosition; // Warp
                warping = false;
            }
            if (attachedStikers > 8)
                speed = Vector2.Zero;
            
            // The facing is π/2 − atan2(y, −x): a speed of (1, 0) gives atan2(0, −1) = π, so the
            // rotation is −π/2.
            rotation = speed == new Vector2(0, 0) ? lastTangent : (MathHelper.PiOver2 - (float)Math.Atan2(speed.Y, -speed.X));
            lastTangent = rotation;
            return 0;
        }

        /// <summary>
        /// This returns whether any coordinate was clamped; players that are not real are never
        /// clamped.
        /// </summary>
        public bool CheckBoundaryCollision(int aMinX, int aMinY, int aMaxX, int aMaxY)
        {
            bool hadCollision = false;
            if (!isReal)
                return hadCollision;

            // Each axis is clamped against at most one bound, whichever side it overshoots.
            if (position.X > aMaxX)
            {
                position.X = aMaxX;
                hadCollision = true;
            }
            else if (position.X < aMinX)
            {
                position.X = aMinX;
                hadCollision = true;
            }

            if (position.Y > aMaxY)
            {
                position.Y = aMaxY;
                hadCollision = true;
            }
            else if (position.Y < aMinY)
            {
                position.Y = aMinY;
                hadCollision = true;
            }
            return hadCollision;
        }

        public void setShotDirection(Vector2 dir)
        {
            // The direction is normalized and scaled to length 15, whatever its input length.
            dir.Normalize();
            shotDirection = dir * 15;
        }

        public void warp(GameTime gameTime)
        {
            if (!canWarp)
                return;
            warpTime = 0;
            attachedStikers = 0;
            attachedLeeches = 0;
            // The target is 800 × speed ahead, clamped to 0..PLAYFIELD on each axis; this is a
            // different box from the one in CheckBoundaryCollision.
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
            warpPower -= 350;
            // This plays a sound by name when the warp starts.
            Game1.Play("Fittest Warping Demo");
            canWarp = false;
        }

        public bool isWarping()
        {
            return warping;
        }

        public void stopWarp()
        {
            // The landing point is pulled back by 15 × speed from the current position. With
            // warpTime at 500, the next update passes the gate and lands here.
            warpPosition = position - speed * 15;
            position = warpPosition;
            warpTime = 500;
        }
        public Vector2 getWarpPosition()
        {
            return warpPosition;
        }

    }
}
