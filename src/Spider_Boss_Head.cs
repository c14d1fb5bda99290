/*
 * Moves and sequences the spider boss head through phases chosen by spiderHeadState. ENTERING
 * steers toward (640,640) until y passes 360. FLOATING turns in place toward the player for 1500
 * ms. SHOOTING spins through timed rounds before switching to SHOOT_SPIDER_BOMB. GO_FORWARD chases
 * the player. The bomb and web phases end only when bombShootingRound or spiderWebsRound exceed 5.
 * Steering works by turning the unit-length speed vector 0.09 rad per call toward a target.
 * goToPosition also moves 3 units along it, while rotateInPosition only turns.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using System;

namespace Fittest
{
    class Spider_Boss_Head : Enemy
    {
        public bool isActive;
        public bool isWalking;
        private int rotateTo = new Random().Next(2);
        public bool hasArrived;
        public int spiderWebsCounter;
        public bool haveMyTarget;

        public int theTimeToChangeState;
        public int timeSinceLastShot;
        public int timeSinceLastSpiderShot;
        public int timeSinceLastSpiderBomb;
        public bool spiderWebShoot;
        public int spiderHeadState;
        public int shootingRound;
        public int bombShootingRound;
        public int currentStateTime;
        public int newRotationTo;
        public bool needNewRotation;
        public int spiderWebsRound;
        public void incSpiderWebCounter()
        {
            spiderWebsCounter++;
        }
        public int getSpiderWebCounter() { return spiderWebsCounter; }
        public void setHaveMyTarget(bool value) { spiderWebShoot = value; }
        public bool getHaveMyTarget() { return spiderWebShoot; }

        public int getTimeSinceLastSpiderShot() { return timeSinceLastSpiderShot; }
        public void setTimeSinceLastSpiderShot(int newTime) { timeSinceLastSpiderShot = newTime; }

        public int getLifes()
        {
            return life;
        }

        public override int getName()
        {
            return ENEMIES.SPIDER_BOSS; // spider boss head
        }
        public int getState()
        {
            return spiderHeadState;
        }
        public int getTimeSinceLastShot() { return timeSinceLastShot; }
        public void setTimeSinceLastShot(int time) { timeSinceLastShot = time; }
        public Spider_Boss_Head(Vector2 pos)
            : base(pos)
        {
            // Normalizing gives speed unit length. Later rotations keep that length, so
            // goToPosition always moves 3 units per call.
            speed = new Vector2((float)Game1.nextRandom(), (float)Game1.nextRandom());
            speed.Normalize();
            rotation = (float)Math.Atan2((speed.Y + 25), (speed.X + 25));
            // The head starts with SPIDER_BOSS.LIFE life, which getLifes returns.
            life = SPIDER_BOSS.LIFE;
        }

        public float getRotation()
        {
            return rotation;
        }

        public void goToPosition(Vector2 destination)
        {
            // The target vector is rotated into the head's own heading frame. Its angle, wrapped
            // into [0, 2π), then tells which side the target lies on.
            Vector2 toTarget = destination - position;
            toTarget = Vector2.Transform(toTarget, Matrix.CreateRotationZ(-(float)Math.Atan2(speed.Y, speed.X)));
            float targetAngle = (float)Math.Atan2(toTarget.Y, toTarget.X);
            if (targetAngle < 0)
                targetAngle += (float)(Math.PI * 2);
            if (targetAngle > Math.PI * 2)
                targetAngle -= (float)(Math.PI * 2);
            // Angles above π turn by -0.09 rad, and angles below π turn by +0.09 rad. Exactly π,
            // or 0 when the target is dead ahead, leaves the heading unchanged.
            if (targetAngle > Math.PI)
            {

                speed = Vector2.Transform(speed, Matrix.CreateRotationZ(-0.09f));
            }
            else if (targetAngle < Math.PI)
            {
                speed = Vector2.Transform(speed, Matrix.CreateRotationZ(0.09f));
            }
            // The head moves 3 units along its current heading.
            position += speed * 3;
            // The drawn rotation follows the heading.
            rotation = (float)Math.Atan2(speed.Y, speed.X);

        }


        /// <summary>
        /// Uses the same turning rule as goToPosition without moving. At 0.09 rad per call, a full
        /// 180-degree turn takes about 35 calls.
        /// </summary>
        public void rotateInPosition(Vector2 target)
        {
            Vector2 toTarget = target - position;
            toTarget = Vector2.Transform(toTarget, Matrix.CreateRotationZ(-(float)Math.Atan2(speed.Y, speed.X)));
            float targetAngle = (float)Math.Atan2(toTarget.Y, toTarget.X);
            if (targetAngle < 0)
                targetAngle += (float)(Math.PI * 2);
            if (targetAngle > Math.PI * 2)
                targetAngle -= (float)(Math.PI * 2);
            if (targetAngle > Math.PI)
            {

                speed = Vector2.Transform(speed, Matrix.CreateRotationZ(-0.09f));
            }
            else if (targetAngle < Math.PI)
            {
                speed = Vector2.Transform(speed, Matrix.CreateRotationZ(0.09f));
            }
            rotation = (float)Math.Atan2(speed.Y, speed.X);
        }
        public void updateFloatingState(Player targetPlayer, int timeToChangeState, int elapsedTime,int nextState)
        {
            rotateInPosition(targetPlayer.getPosition());
            currentStateTime += elapsedTime;
            // The state changes once the time accumulated in this state strictly exceeds the
            // limit. At 16 ms per call and a 1500 ms limit, that is after 94 calls (1504 ms).
            if (timeToChangeState < currentStateTime)
            {
                spiderHeadState= nextState;
                currentStateTime = 0;
            }
        }

        public void updateEnteringState()
        {
            if (!hasArrived)
            {
                goToPosition(new Vector2(640, 640)); // The spider bosshead should go to a new position.
            }
            // Arrival means y is above 360, well short of the 640 target. This check runs whether
            // or not hasArrived is already set.
            if (!(position.Y <= 360))
            {
                hasArrived = true;//Already arrived to boss position
                spiderHeadState = SPIDER_BOSS.STATE_FLOATING; // The next step is a floatingSate
            }

        }
        /// <summary>
        /// A direction of 0 turns +0.01 rad per call and 1 turns -0.01. Any other value, including
        /// 2 from the random pick, leaves the rotation unchanged. Once the first round ends,
        /// needNewRotation stays true, so the random newRotationTo overrides the argument on every
        /// later call.
        /// </summary>
        public void updateStateShooting(int initialRotateTo, int timePerRound, int numberRounds, int elapsedTime, int nextState)
        {

            if (needNewRotation == true) // When it has to create a new rotation, this must be the new rotation
                initialRotateTo = newRotationTo;
            if (initialRotateTo == 0) // Rotation to Right
            {
                rotation += 0.01f;
            }
            else if (initialRotateTo == 1) // Rotation to Left
            {
                rotation -= 0.01f;
            }
            else if (initialRotateTo == 3) // Stay placed without rotation

            {
                rotation = rotation;
            }

            timeSinceLastShot += elapsedTime;
            theTimeToChangeState += elapsedTime;
            // A round ends after more than timePerRound ms.
            if (theTimeToChangeState > timePerRound) // if it is time to finish a round, the bullets are reseted, the rotation will be change and the spider head must stay inmobile
            {
                shootingRound++;
                timeSinceLastShot = 0;
                theTimeToChangeState = 0;
                needNewRotation = true;
                newRotationTo = new Random().Next(3);
            }
            // The phase ends only when the round count exceeds numberRounds. With 3 rounds of 2000
            // ms, that means 4 rounds, a little over 8 seconds.
            if (shootingRound > numberRounds) // IF it has been done a number of rounds, the boss head state will change.
            {
                spiderHeadState = nextState;//the number to a new state
                shootingRound = 0;
                timeSinceLastShot = 0;
                theTimeToChangeState = 0;
            }

        }
        public void update(int time, Player player)
        {

            // These are separate ifs, so a state change made by one block is acted on by the
            // following blocks in the same call.
            if (spiderHeadState == SPIDER_BOSS.ENTERING)
            {
                updateEnteringState();

            }
            if (spiderHeadState == SPIDER_BOSS.STATE_FLOATING)
            {
                updateFloatingState(player, 1500, time, SPIDER_BOSS.STATE_SHOOTING);
            }
            if (spiderHeadState == SPIDER_BOSS.STATE_SHOOTING)
            {
                // The shooting phase starts by turning with direction 1 and uses 2000 ms rounds, 3
                // rounds in all.
                updateStateShooting(1, 2000, 3, time, SPIDER_BOSS.SHOOT_SPIDER_BOMB);
            }
            if (spiderHeadState == SPIDER_BOSS.GO_FORWARD) // The boss is moving in direction of the player. it has a special attack aplayed.
            {

                goToPosition(player.getPosition());

            }
            // The bomb phase ends after more than 5 bomb rounds and is followed by the web phase.
            if (spiderHeadState == SPIDER_BOSS.SHOOT_SPIDER_BOMB && bombShootingRound > 5) // has been realized a special attack 5 times, the boss will do the other attack.
            {
                spiderHeadState = SPIDER_BOSS.SPIDER_WEBS;
                bombShootingRound = 0;
            }
            if (spiderHeadState == SPIDER_BOSS.SPIDER_WEBS && spiderWebsRound > 5) //Has throwed 5 spiderwebs, the state will change: to state shooting, and the webcounter will be reseted.
            {
                // After the webs, the head returns to shooting, not floating.
                spiderHeadState = SPIDER_BOSS.STATE_SHOOTING;
                spiderWebsRound = 0;
            }

        }
    }
}
