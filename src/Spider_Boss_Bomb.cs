using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Fittest
{
    class Spider_Boss_Bomb : Enemy
    {
        public int creatingBombTime;
        public bool isActive;
        public Vector2 explodedPosition;
        public bool hasTarget;
        public Vector2 targetDirection;
        public int spiderBombState;
        private Vector2 speedFactor = new Vector2(0.04f, 0.04f);


        public float getRotation()
        {
            return this.rotation;
        }

        public Spider_Boss_Bomb(Vector2 pos, Animation anim)
            : base(pos, ref anim)
        {
            pointValue = 200;

        }

        public void update(int time, Player player)
        {
            if (!hasTarget)
            {
                // The direction is captured once, so the bomb flies straight toward where the
                // player was, not toward where the player moves.
                targetDirection = player.getPosition() - position;//The bullet should follow it allways

                hasTarget = true;
            }
            if (spiderBombState == 0) // Shooting status
            {
                rotation += 0.1f; //the bomb will rotate. its our status waving.
                // The step is 4% of the original offset per frame, so the bomb reaches the target
                // point in about 25 frames.
                position += targetDirection * speedFactor;
                if (player.CheckCollision(position)) // if the player has collided with the bomb AKA. has been destroyed.
                {
                    spiderBombState = 1; // the new state will be exploted.
                    explodedPosition = player.getPosition(); // The position where the player was destroyed is kept to do it the hole again
                }
            }
            if (spiderBombState == 1) // if the bullet was exploted
            {
                if (player.CheckCollision(position)) //and the player collided with it again, it will be holded and stunned.
                {
                    // While the player touches the exploded bomb, their speed is zeroed every
                    // frame.
                    player.setSpeed(new Vector2(0, 0));
                }
            }
        }
    }
}
