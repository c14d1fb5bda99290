/*
 * A boss body driven by update through three states held in state. ENTERING steers it toward (640,
 * 640) with goToPosition until its Y passes 360, then sets FLOATING, which update leaves alone.
 * SHOOTING fires missiles in timed bursts. SWAPPING makes the boss vulnerable and, once per stay
 * in that state, hands every present player a random node to attack. needAssignSwapAttack links
 * the two: SHOOTING re-arms it and SWAPPING consumes it.
 */
using System;
using Microsoft.Xna.Framework;

namespace Fittest
{
    class QuestionBossBase : Enemy
    {
        
        public int swapId;
        public int timeShooting;
        public int timeWithoutShooting;
        public bool isVulnerable;
        public bool needAssignSwapAttack = true;
        public bool hasArrived = false;
        public int stateTime;
        

        public int state = QUESTION_BOSS.ENTERING;

        public QuestionBossBase(Vector2 pos, Animation anim): base(pos)
        {
            position = pos;
            animation = anim;
            life = 100;
            speed = new Vector2(1, 1) * 1; 
            rotation = (float)Math.Atan2(speed.Y, speed.X);
        }

        /// <summary>
        /// player must hold at least four slots; empty slots are null and skipped.
        /// </summary>
        public void update(Player[] player, int gameTime)
        {
            stateTime = stateTime + gameTime;

            if (state == QUESTION_BOSS.SWAPPING) //Vulnerability
            {
                timeShooting = 0;
                timeWithoutShooting = 0;
                isVulnerable = true;
                
                if (needAssignSwapAttack == true)
                {
                    for (int i = 0; i < 4; i++)
                    {
                        // Each slot gets its own draw from 0 to 3, so players can receive
                        // different nodes; swapId keeps only the last draw.
                        swapId = new System.Random().Next(4);

                        if (player[i] != null)
                        {
                            player[i].warpPower = 0;
                            player[i].attackByQuestionBossNode = swapId;
                        }
                    }

                    needAssignSwapAttack = false;
                }

            }


            if (state == QUESTION_BOSS.SHOOTING) //Normal
            {
                isVulnerable = false;
                needAssignSwapAttack = true;
                timeShooting = timeShooting + gameTime;
                timeWithoutShooting = timeWithoutShooting + gameTime;

                // Missiles are fired every update during the first 1000 ms of each cycle, and the
                // cycle restarts once timeWithoutShooting passes 7000 ms.
                if (timeShooting < 1000)
                {
                    Game1.shootMissile(this.position);
                }

                if (timeWithoutShooting > 7000)
                {
                    
                    timeShooting = 0;
                    timeWithoutShooting = 0;
                }
            }

            if (state == QUESTION_BOSS.ENTERING) //Coming
            {
                if (hasArrived == false)
                {
                    goToPosition(new Vector2(640, 640));
                }

                if (this.position.Y > 360)
                {
                    hasArrived = true;
                    state = QUESTION_BOSS.FLOATING;
                }
            }
        }

        public override int getName()
        {
            return ENEMIES.QUESTION_BOSS;
        }

        /// <summary>
        /// Steers by turning the velocity 0.09 rad per call toward the target. The offset to the
        /// target is rotated into the frame of the current heading and its angle mapped into 0 to
        /// 2π; angles below π turn one way, above π the other, and exactly 0 or π give no turn.
        /// Rotation keeps speed's length, so with (1, 1) each call moves about 3.25 units.
        /// </summary>
        public void goToPosition(Vector2 destination)
        {
            Vector2 destVec = destination - position;
            Microsoft.Xna.Framework.Matrix toHeadingFrame = Microsoft.Xna.Framework.Matrix.CreateRotationZ(-(float)Math.Atan2(speed.Y, speed.X));
            destVec = Vector2.Transform(destVec, toHeadingFrame);

            float destAngle = (float)Math.Atan2(destVec.Y, destVec.X);

            if (destAngle < 0)
            {
                destAngle = destAngle + MathHelper.TwoPi;
            }

            if (destAngle > MathHelper.TwoPi)
            {
                destAngle = destAngle - MathHelper.TwoPi;
            }

            if (destAngle > Math.PI)
            {
                speed = Vector2.Transform(speed, Microsoft.Xna.Framework.Matrix.CreateRotationZ(-0.090f));
            }
            else if (destAngle < Math.PI)
            {
                speed = Vector2.Transform(speed, Microsoft.Xna.Framework.Matrix.CreateRotationZ(0.090f));
            }

            position = position + (speed * 2.3f);
            rotation = (float)Math.Atan2(speed.Y, speed.X);

        }
    }
}
