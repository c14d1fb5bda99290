/*
 * Boss that spins while carrying four walls and six orbs, each placed at an offset from its centre
 * that is rotated a little every update. Opposite orbs share the larger of their two distances. A
 * state machine first slides the boss left, then alternates a 10 s shooting phase with a 5 s phase
 * in which walls 0 and 2 are stacked onto walls 1 and 3 and then rotated back.
 */
using System;
using Microsoft.Xna.Framework;

namespace Fittest
{
    class PrismBoss : Enemy
    {
        int bossState;
        int timeSinceLastShot;
        float shootType;
        public PrismWall[] walls = new PrismWall[4];
        public PrismOrb[] orbs = new PrismOrb[6];

        public PrismBoss(Vector2 position,ref Animation anim) : base(position,ref anim)
        {
            // Both components are random, and normalising keeps only a random direction at unit
            // speed.
            speed.X = (float)(Game1.nextRandom() * 50 - 25);
            speed.Y = (float)(Game1.nextRandom() * 50 - 25);
            speed.Normalize();
            life=25;  //hits to kill
            pointValue=300 * Game1.playerCount;

            for(int i=0; i<4; i++)
            {
              walls[i]= new PrismWall(Vector2.Zero,ref Game1.aPrismWall);
              // The offset (half the wall height, 0) is rotated by i times 90 degrees, so the
              // walls sit at 0, 90, 180 and 270 degrees.
              walls[i].relativePosition = Vector2.Transform(new Vector2(Game1.aPrismWall.getModuleHeight() / 2, 0),Matrix.CreateRotationZ(i * (float)Math.PI * 0.5f));
            }
            for(int i=0; i<6; i++)
            {
              orbs[i]= new PrismOrb(Vector2.Zero,ref Game1.aCirculo);
              // Orbs sit at the circle sprite's height from the centre, spaced every 60 degrees.
              orbs[i].relativePosition = Vector2.Transform(new Vector2(Game1.aCirculo.getModuleHeight(),0),Matrix.CreateRotationZ(i * (float)Math.PI / 3.0f));
            }

            // Each wall's rotation equals its offset angle plus pi (wall 0 at 0 gets pi, wall 1 at
            // 90 degrees gets -90), and both turn by -0.01 per update, so this pairing holds as
            // they rotate.
            walls[0].rotation = (float)Math.PI;
            walls[1].rotation = -(float)Math.PI/2;
            walls[2].rotation = 0;
            walls[3].rotation = (float)Math.PI/2;
        }

        public override int getName()
        {
            return (int)ENEMIES.PRISM_BOSS;
        }

        public override void update(int time)  //miliseconds
        {
            rotation += 0.1f;
            // Orbs i and i+3 are 180 degrees apart, and giving both the larger distance keeps each
            // opposite pair symmetric.
            orbs[0].distance = Math.Max(orbs[0].distance, orbs[3].distance);
            orbs[3].distance = orbs[0].distance;
            orbs[1].distance = Math.Max(orbs[1].distance, orbs[4].distance);
            orbs[4].distance = orbs[1].distance;
            orbs[2].distance = Math.Max(orbs[2].distance, orbs[5].distance);
            orbs[5].distance = orbs[2].distance;

            for(int i=0; i<6; i++)
            {
                orbs[i].relativePosition = Vector2.Transform(orbs[i].relativePosition, Matrix.CreateRotationZ(0.01f));
                orbs[i].rotation -= 0.01f;
                // The offset is scaled by distance + 1, so distance 0 keeps the orb at its base
                // radius and distance 1 doubles it.
                orbs[i].setPosition(position + (orbs[i].distance + 1) * orbs[i].relativePosition);
            }
            for(int i=0; i<4; i++)
            {
                walls[i].relativePosition = Vector2.Transform(walls[i].relativePosition, Matrix.CreateRotationZ(-0.01f));
                walls[i].rotation -= 0.01f;
                walls[i].setPosition(position + walls[i].relativePosition);
            }

            timer += time;
            timeSinceLastShot += time;

            switch (bossState)
            {
                case 0: //move left toward the center a little
                    position.X -= 2;
                    if (position.X < 700)
                    {
                        bossState = 1;
                        // shootType is picked only here, so the pattern chosen on arrival lasts
                        // for every later shooting phase.
                        shootType = Game1.nextRandom();
                    }
                    break;
                case 1: //Blobulate for 10 seconds
                    if (timeSinceLastShot > 100)
                    {
                        // Every 100 ms a bullet of speed 8 is fired, in a random direction when
                        // shootType exceeds 0.5 and otherwise along the current facing. Because
                        // rotation grows by 0.1 per update, the facing shots form a spiral.
                        Game1.spawnEnemyBullet(position, 8 * (shootType > 0.5f ? Vector2.Normalize(new Vector2(Game1.nextRandom() - 0.5f, Game1.nextRandom() - 0.5f)) : Vector2.Transform(Vector2.UnitX, Matrix.CreateRotationZ(rotation))));
                        timeSinceLastShot = 0;
                    }
                    if (timer > 10000)
                    {
                        bossState = 2;
                        timer = 0;
                        // Copying walls 1 and 3 onto walls 0 and 2 leaves two sides without a wall
                        // for the next phase.
                        walls[0].relativePosition = walls[1].relativePosition;
                        walls[0].rotation = walls[1].rotation;
                        walls[2].relativePosition = walls[3].relativePosition;
                        walls[2].rotation = walls[3].rotation;
                    }
                    break;
                case 2:  //Bullet Storm for 5 seconds
                    if (timer > 5000)
                    {
                        // Walls 0 and 2 turn -90 degrees from the slots of walls 1 and 3, which
                        // puts them back where they would have been, since all walls rotate at the
                        // same rate.
                        walls[0].relativePosition = Vector2.Transform(walls[0].relativePosition, Matrix.CreateRotationZ(-(float)Math.PI / 2));
                        walls[0].rotation -= (float)Math.PI / 2;
                        walls[2].relativePosition = Vector2.Transform(walls[2].relativePosition, Matrix.CreateRotationZ(-(float)Math.PI / 2));
                        walls[2].rotation -= (float)Math.PI / 2;
                        timer = 0;
                        bossState = 1;
                    }
                    break;
            }
        }
    }
}
