/*
 * A memory-game boss that shows a colour sequence on four nodes and waits for the nodes to be hit
 * in the same order. It becomes vulnerable on success and fires missiles on a mistake. update runs
 * one branch per state: ENTERING pulls the nodes from the screen corners to the diagonal spots 200
 * units from the core, FLOATING waits 5000 ms and builds a sequence of round entries with
 * generateOrder, PLAY lights each entry, and WAITING compares nodeHit. SHOOT or VULNERABLE then
 * returns to FLOATING. nodeHit is only read and cleared here, so it must be set from outside to
 * the colour of the node hit.
 */
using System;
using Microsoft.Xna.Framework;

namespace Fittest
{
    public class SimonBossCore : Enemy
    {
        public int state = SIMON_BOSS.ENTERING;
        public int counter;
        public int[] orderArray = new int[SIMON_BOSS.MAX];
        public bool needGetOrder = true;
        public int nodeHit = -1;
        public bool isActive;
        public int round = SIMON_BOSS.INITIAL_DIFFICULTY;
        public bool nodeGlowingStart;
        public int timeGlowing;
        public int timeFloating = 0;
        public bool isVulnerable;
        public int timeShooting;
        public int timeVulnerable;
        public bool spawnEnemies;

        public SimonBossNode greenNode;
        public SimonBossNode blueNode;
        public SimonBossNode yellowNode;
        public SimonBossNode redNode;

        /// <summary>
        /// The core starts with zero speed and places its four nodes at the corners (0,0),
        /// (1400,0), (0,1000) and (1400,1000): green, blue, yellow and red in that order.
        /// </summary>
        public SimonBossCore(Vector2 pos, Animation anim): base(pos)
        {
            position = pos;
            animation = anim;
            life = 200;
            speed = new Vector2(1, 1) * 0; 
            rotation = (float)Math.Atan2(speed.Y, speed.X);

            greenNode = new SimonBossNode(new Vector2(0, 0), Game1.aSimonBossNode);
            blueNode = new SimonBossNode(new Vector2(1400, 0), Game1.aSimonBossNode);
            yellowNode = new SimonBossNode(new Vector2(0, 1000), Game1.aSimonBossNode);
            redNode = new SimonBossNode(new Vector2(1400, 1000), Game1.aSimonBossNode); 
        }

        public float getRotation()
        {
            return rotation;
        }

        public override int getName()
        {
            return ENEMIES.SIMON_BOSS;
        }

        public void update(int time)
        {
            if (state == SIMON_BOSS.FLOATING) //Floating
            {
                timeFloating += time;
                if (timeFloating > 5000)
                {
                    nodeHit = -1;
                    needGetOrder = true;

                    nodeHit = -1;
                    timeFloating = 0;
                    timeGlowing = 0;
                    timeShooting = 0;
                    timeVulnerable = 0;
                    timeFloating = 0;
                    
                    // Only the first round entries are rewritten; later entries keep older values
                    // but are never read, because counter stays below round whenever orderArray is
                    // indexed.
                    generateOrder(round);

                    counter = 0;
                    nodeGlowingStart = true;
                    state = SIMON_BOSS.PLAY;
                }
            }
            else if (state == SIMON_BOSS.PLAY) //Showing
            {
                // Each entry takes about 1500 ms: it is lit for the first 1000 ms, then all nodes
                // stay dark until 1500, then counter moves on. With round 3, the whole display
                // lasts about 4.5 s before WAITING.
                timeGlowing += time;
                if (timeGlowing > 1000)
                {
                    if (timeGlowing > 1500)
                    {
                        timeGlowing = 0;
                        counter++;
                        nodeGlowingStart = true;

                    }
                    else
                    {
                        redNode.isGlowing = false;
                        greenNode.isGlowing = false;
                        yellowNode.isGlowing = false;
                        blueNode.isGlowing = false;
                    }

                    if (counter == round)
                    {
                        spawnEnemies = true;
                        // spawnEnemies is raised here and never cleared in this class.
                        state = SIMON_BOSS.WAITING;
                        counter = 0; 
                        timeGlowing = 0;
                    }
                }
                else
                {
                    // nodeGlowingStart makes the lighting run once per entry rather than on every
                    // update of the lit phase.
                    if (nodeGlowingStart == true)
                    {
                        nodeGlowingStart= false;

                        greenNode.isGlowing = false;
                        redNode.isGlowing = false;
                        yellowNode.isGlowing = false;
                        blueNode.isGlowing = false;

                        if (orderArray[counter] == SIMON_BOSS.RED)
                        {
                            redNode.isGlowing = true;
                            System.Console.WriteLine("RED");
                        }
                        else if (orderArray[counter] == SIMON_BOSS.GREEN)
                        {
                            greenNode.isGlowing = true;
                            System.Console.WriteLine("GREEN");
                        }
                        else if (orderArray[counter] == SIMON_BOSS.YELLOW)
                        {
                            yellowNode.isGlowing = true;
                            System.Console.WriteLine("YELLOW");
                        }
                        else if (orderArray[counter] == SIMON_BOSS.BLUE)
                        {
                            blueNode.isGlowing = true;
                            System.Console.WriteLine("BLUE");
                        }
                    }
                    
                }

            }
            else if (state == SIMON_BOSS.WAITING) //State 3: Waiting
            {
                if (nodeHit != -1)
                {
                    // A single wrong node ends the attempt at once; a right one advances counter
                    // and clears nodeHit, so the next hit is judged against the next entry.
                    if (nodeHit != orderArray[counter])
                    {
                        state = SIMON_BOSS.SHOOT;
                        timeShooting = 0;
                    }
                    else
                    {
                        counter++;

                        nodeHit = -1;

                        if (counter >= round)
                        {
                            state = SIMON_BOSS.VULNERABLE;
                            timeFloating = 0;
                            timeVulnerable = 0;
                            isVulnerable = true;
                        }
                    }
                }
            }

            else if (state == SIMON_BOSS.SHOOT) //State 2: Shooting random stuff
            {
                // Missiles are fired each update for about the first 100 ms. The boss then returns
                // to FLOATING with the same round, so a failed sequence is retried at the same
                // length with new random entries.
                timeShooting += time;
                if (timeShooting < 100)
                {
                    Game1.shootMissile(getPosition());

                }
                else
                {
                    state = SIMON_BOSS.FLOATING;
                    timeShooting = 0; 
                    timeFloating = 0; 
                    nodeHit = -1;
                    
                }
            }

            else if (state == SIMON_BOSS.VULNERABLE) //State 4: When Vulnerable
            {
                timeVulnerable += time;
                if (timeVulnerable >= 2500)
                {
                    state = SIMON_BOSS.FLOATING;
                    // The next sequence is one entry longer, up to the 20 entries of orderArray.
                    if (round < orderArray.Length)
                        round++;

                    timeFloating = 0;
                    timeVulnerable = 0;
                    isVulnerable = false;
                }
            }
            else if (state == SIMON_BOSS.ENTERING)
            {
                greenNode.goToPosition(new Vector2(this.getPositionX() - 200, this.getPositionY() - 200));
                blueNode.goToPosition(new Vector2(this.getPositionX() + 200, this.getPositionY() - 200));
                yellowNode.goToPosition(new Vector2(this.getPositionX() - 200, this.getPositionY() + 200));
                redNode.goToPosition(new Vector2(this.getPositionX() + 200, this.getPositionY() + 200));

                // All four nodes must report arrived before the fight starts; until then, this
                // branch steers them on every update.
                if (greenNode.arrived && blueNode.arrived && yellowNode.arrived && redNode.arrived)
                {
                    state = SIMON_BOSS.FLOATING;
                }
            }
        }

        /// <summary>
        /// Fills orderArray[0] to orderArray[number - 1] with random values 0 to 3, so number must
        /// not exceed orderArray.Length; the if chain stores colour unchanged.
        /// </summary>
        public void generateOrder(int number)
        {
            System.Random random = new System.Random();
            for (int i = 0; i < number; i++)
            {
                int colour = random.Next(4);
                if (colour == 0)
                {
                    orderArray[i] = 0;
                }
                else if (colour == 1)
                {
                    orderArray[i] = 1;
                }
                else if (colour == 2)
                {
                    orderArray[i] = 2;
                }
                else if (colour == 3)
                {
                    orderArray[i] = 3;
                }
            }
        }

        /// <summary>
        /// Same turning rule as the other bosses, but with a 0.009 rad turn per call. Rotating the
        /// zero speed set in the constructor leaves it zero, so calls move the core only after
        /// speed is given a length.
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
                speed = Vector2.Transform(speed, Microsoft.Xna.Framework.Matrix.CreateRotationZ(-0.009000001f));
            }
            else if (destAngle < Math.PI)
            {
                speed = Vector2.Transform(speed, Microsoft.Xna.Framework.Matrix.CreateRotationZ(0.009000001f));
            }

            position = position + (speed * 2.3f);
            rotation = (float)Math.Atan2(speed.Y, speed.X);
        }
    }
 }
