/*
 * Boss enemy that drifts left one unit per update while spinning until its x drops below 500. It
 * then bounces diagonally at one unit per axis, reversing a velocity component when its sprite
 * edge passes a playfield border. Life and point value scale with the player count.
 */
using Microsoft.Xna.Framework;

namespace Fittest
{
    class BossHive : Enemy
    {
        public int timeSinceLastDrone;
        public int bossState;

        public BossHive(Vector2 position,ref Animation anim) : base(position,ref anim)
        {
            timeSinceLastDrone = 0;
            bossState = 0;
            // Life is 100 per player and pointValue copies it, so two players give 200 life and
            // 200 points.
            life = 100 * Game1.playerCount;
            pointValue = life;
            speed = new Vector2(-1, 1);
        }

        public override int getName()
        {
            return ENEMIES.BOSS_HIVE;
        }

        public float getRotation()
        {
            return rotation;
        }

        public void update(int time) //miliseconds
        {
            switch (bossState)
            {
                case 0: //move left toward the center a little
                    setPositionX(getPositionX()-1);
                    rotation += 0.03f;
                    if (getPositionX() < 500)
                        bossState = 2;
                    break;
                case 1: //generate drones
                    break;
                case 2: //drones repel us!
                    timeSinceLastDrone += time;
                    rotation += 0.03f;
                    position += speed;
                    // The test treats position as the sprite centre, so an edge crosses a border
                    // when the centre is within half a module size of it.
                    if (position.X - animation.getModuleWidth() / 2 < 0 || position.X + animation.getModuleWidth() / 2 > SCREEN.PLAYFIELDX)
                        speed.X *= -1;
                    if (position.Y - animation.getModuleHeight() / 2 < 0 || position.Y + animation.getModuleHeight() / 2 > SCREEN.PLAYFIELDY)
                        speed.Y *= -1;
                    break;
            }
        }
    }
}
