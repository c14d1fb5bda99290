/*
 * An escort ship whose update runs a state machine on state. ENTERING steers it toward (640, 640)
 * until Y passes 360 and then sets FLOATING, and RETURNING steers it to (640, 360) until it is
 * within 10 units on both axes. SEEKING_AND_SHOOTING chases a randomly chosen player. In the two
 * shooting states it does not fire itself; it only toggles the public isShooting flag on a
 * repeating timer. Movement in every state goes through goToPosition.
 */
using System;
using Microsoft.Xna.Framework;

namespace Fittest
{
    class QuestionBossShip : Enemy
    {
        public int state = QUESTION_BOSS.ENTERING;
        public int attackTo; //Node where attack
        public int timeShooting;
        public int timeWithoutShooting;
        public bool needTarget = true;
        public bool isShooting = true;
        public bool hasArrived = false;

        public QuestionBossShip(Vector2 pos, Animation anim): base(pos)
        {
            position = pos;
            animation = anim;
            life = 50;
            speed = new Vector2(1, 1) * 1; 
            rotation = (float)Math.Atan2(speed.Y, speed.X);
        }

        /// <summary>
        /// player must hold at least four slots, since the random draws index 0 to 3.
        /// </summary>
        public void update(Player[] player, int gameTime)
        {
            if (state == QUESTION_BOSS.SEEKING_AND_SHOOTING) //Persecution
            {
                // A random occupied slot is chosen once per target, and again once that slot
                // empties. At least one entry must be non-null, or the loop never ends.
                if (needTarget || player[attackTo] == null)
                {
                    attackTo = new System.Random().Next(4);
                    if (player[attackTo] != null)
                    {
                        needTarget = false;
                    }
                    else
                    {
                        while (player[attackTo] == null)
                        {
                            attackTo = new System.Random().Next(4);
                        }
                        needTarget = false;
                    }
                }
                // The chase follows the player's current position each update, so the ship keeps
                // curving after a moving target.
                goToPosition(player[attackTo].getPosition());

                timeShooting = timeShooting + gameTime;
                timeWithoutShooting = timeWithoutShooting + gameTime;

                if (timeShooting >= 100)
                {
                    isShooting = false;
                }
                else
                {
                    isShooting = true;
                }

                if (timeWithoutShooting > 5000)
                {
                    timeShooting = 0;
                    timeWithoutShooting = 0; 
                }
            }

            if (state == QUESTION_BOSS.SHOOTING)//Normal
            {
                timeShooting = timeShooting + gameTime;
                timeWithoutShooting = timeWithoutShooting + gameTime;

                // The SHOOTING burst is shorter. At 16 ms updates, timeShooting reads 16, 32 and
                // 48 while isShooting is true, and 64 when it turns false; this lasts until
                // timeWithoutShooting passes 5000 and both timers restart.
                if (timeShooting >= 50)
                {
                    isShooting = false;
                }
                else
                {
                    isShooting = true;
                }

                if (timeWithoutShooting > 5000)
                {
                    timeShooting = 0;
                    timeWithoutShooting = 0;
                }
            }

            if (state == QUESTION_BOSS.RETURNING) //Coming
            {
                if (hasArrived == false)
                {
                    goToPosition(new Vector2(640, 360));
                }

                // Arrival is a 10-unit box test because each step moves a fixed distance and
                // rarely lands exactly on the point; once hasArrived is true, steering stops.
                if (Math.Abs(this.position.X - 640) < 10 && Math.Abs(this.position.Y - 360) < 10)
                {
                    hasArrived = true;
                }
            }
            if (state == QUESTION_BOSS.ENTERING) //Coming2
            {
                if (hasArrived == false)
                {
                    goToPosition(new Vector2(640, 640));
                }

                // hasArrived is set only by RETURNING; once true, it also stops the steering in
                // this state.
                if (this.position.Y > 360)
                {
                    state = QUESTION_BOSS.FLOATING;
                }
            }
        }
   
        /// <summary>
        /// Same turning rule as QuestionBossBase.goToPosition: a fixed 0.09 rad turn per call
        /// toward the side the target lies on in the heading frame, then a move of 2.3 times speed.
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

        public override int getName()
        {
            return ENEMIES.QUESTION_BOSS;
        }

        public float getRotation()
        {
            return rotation;
        }
    }
}
