/*
 * Wall enemy placed at a fixed rotation with one life; it reports the WALL name, and its update
 * and hit handlers do nothing.
 */
using Microsoft.Xna.Framework;

namespace Fittest
{
    public class Wall : Enemy
    {
        public Wall(Vector2 position, float startRotation, ref Animation anim)
            : base(position, ref anim)
        {
            life = 1;
            rotation = startRotation;
        }
        public override int getName()
        {
            return ENEMIES.WALL;
        }
        public override void update(int time)
        {
            
        }
        /// <summary>
        /// Empty, so this handler never spends the wall's single life.
        /// </summary>
        public override void wasHit(int plyNum, int amount)
        {

        }
    }
}
