/*
 * Runs the wall boss center's attack cycle, one step per update. The entering states slide the
 * four walls 10 units a frame while alpha counts to 255. MOVE_PLAYERS also pulls each player
 * toward a fixed spot. Then ROTATE turns a quarter turn at 0.008 rad per frame, and SHOOT sprays
 * enemy fire and bullets for 5 seconds before rotating again. The constructor starts in
 * STATE_ROTATE with life 100, so the entering states run only when state is assigned to them.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Fittest
{
    class WallBossCenter : Enemy
    {
        // State
        public const int STATE_ROTATE = 0;
        public const int STATE_SHOOT = 1;
        public const int STATE_ENTERING = 2;
        public const int STATE_MOVE_PLAYERS = 3;

        public int state;
        private float rotCount;
        private int timer;
        private int shotTimer;
        private int fireDelay;
        /// <summary>
        /// Counts up from 0 during the entering states. Reaching 255 takes 255 updates, which is
        /// 2550 units of travel for each wall.
        /// </summary>
        public byte alpha;
        // used to move players
        private int[] startingLocX = new int[4];
        private int[] startingLocY = new int[4];
        /// <summary>
        /// Set once a player gets within about 70.7 units of their spot (squared distance 5000).
        /// After that, the player is no longer pulled.
        /// </summary>
        bool[] reached = new bool[4];
        public WallBossCenter(Vector2 position, ref Animation anim)
            : base(position, ref anim)
        {

            startingLocX[0] = 350;
            startingLocY[0] = 250;
            startingLocX[1] = 1050;
            startingLocY[1] = 250;
            startingLocX[2] = 350;
            startingLocY[2] = 750;
            startingLocX[3] = 1050;
            startingLocY[3] = 750;

            state = STATE_ROTATE;
            rotCount = 0;
            timer = 0;
            shotTimer = 0;
            fireDelay = 0;
            alpha = 0;

            reached[0] = false;
            reached[1] = false;
            reached[2] = false;
            reached[3] = false;

            life = 100;
        }

        public override int getName()
        {
            return ENEMIES.WBC; // boss center
        }

        public override void update(GameTime gameTime)
        {
            switch (state)
            {
                case STATE_MOVE_PLAYERS:
                    for (int i = 0; i < 4; i++)
                    {
                        Vector2 place = new Vector2(startingLocX[i], startingLocY[i]);
                        if (Game1.player[i] != null)
                        {
                            if (!reached[i])
                            {
                                Vector2 direction = place - Game1.player[i].getPosition();
                                direction.Normalize();
                                // The player moves 10 units per frame along the unit direction
                                // toward the spot.
                                Game1.player[i].setPosition(Game1.player[i].getPosition() + (direction * 10));
                                if (Vector2.DistanceSquared(place, Game1.player[i].getPosition()) < 5000)
                                {
                                    reached[i] = true;
                                }
                            }
                        }
                    }

                    alpha++;
                    // V1's y increases and V2's y decreases. H1's x increases and H2's x
                    // decreases.
                    Game1.wallV1.setPositionY(Game1.wallV1.getPositionY() + 10);
                    Game1.wallV2.setPositionY(Game1.wallV2.getPositionY() - 10);
                    Game1.wallH1.setPositionX(Game1.wallH1.getPositionX() + 10);
                    Game1.wallH2.setPositionX(Game1.wallH2.getPositionX() - 10);
                    if (alpha == 255)
                    {
                        state = STATE_ROTATE;
                    }
                    break;
                case STATE_ENTERING:
                    alpha++;
                    Game1.wallV1.setPositionY(Game1.wallV1.getPositionY() + 10);
                    Game1.wallV2.setPositionY(Game1.wallV2.getPositionY() - 10);
                    Game1.wallH1.setPositionX(Game1.wallH1.getPositionX() + 10);
                    Game1.wallH2.setPositionX(Game1.wallH2.getPositionX() - 10);
                    if (alpha == 255)
                    {
                        state = STATE_ROTATE;
                    }
                    break;
                case STATE_ROTATE:
                    rotation += 0.008f;
                    rotCount += 0.008f; //2PI = 6.283  PI/4 = 0.785
                    // At 0.008 rad per frame, a quarter turn (about 1.5708 rad) takes 197 frames.
                    if (rotCount >= Math.PI / 2)
                    {
                        rotCount = 0;
                        state = STATE_SHOOT;
                    }
                    break;
                case STATE_SHOOT:
                    // All three counters use this frame's elapsed milliseconds.
                    timer += gameTime.ElapsedGameTime.Milliseconds;
                    shotTimer += gameTime.ElapsedGameTime.Milliseconds;
                    fireDelay += gameTime.ElapsedGameTime.Milliseconds;
                    // Fire spawns on any update where more than 10 ms have built up. The random
                    // offset spans half a circle around rotation minus π/2. Each shot starts 20
                    // units out and moves at speed 5.
                    if(fireDelay > 10)
                    {
                        Vector2 direction = Vector2.Transform(Vector2.UnitX, Matrix.CreateRotationZ((float)(rotation - Math.PI / 2 + ((Game1.nextRandom() * Math.PI) - Math.PI / 2))));
                        Game1.spawnEnemyFire(position + (20 * direction), 5 * direction);
                        fireDelay = 0;
                    }
                    if(shotTimer > 50)
                    {
                        // Bullets aim at the opposite half circle, centered on rotation plus π/2.
                        // They leave from the center at speed 8, once more than 50 ms have built
                        // up.
                        Vector2 direction = Vector2.Transform(Vector2.UnitX, Matrix.CreateRotationZ((float)(rotation + Math.PI / 2 + ((Game1.nextRandom() * Math.PI) - Math.PI / 2))));
                        Game1.spawnEnemyBullet(position, 8 * direction);
                        shotTimer = 0;
                    }
                    // Only the phase timer resets here. shotTimer and fireDelay carry their
                    // leftover time into the next SHOOT phase.
                    if (timer > 5000)
                    {
                        state = STATE_ROTATE;
                        timer = 0;
                    }
                    break;
                default:
                    break;
            }
        }
    }
}
