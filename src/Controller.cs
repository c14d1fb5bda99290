/*
 * An enemy that orbits its parent Spiral, turning by -0.02 radians around it each update, and
 * drives the spiral's rotation. Once its timer passes 100, every update turns the spiral and all
 * its beads by SPIRAL.TURN_SPEED. A hit resets that timer, pausing the beads for another 100 time
 * units.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Fittest
{
    // ----------------------------------------------------//
    // Controller
    // ----------------------------------------------------//
    class Controller : Enemy
    {
        public Spiral parentSpiral;
        public Vector2 relativePosition;

        public Controller(Vector2 position, ref Animation anim) : base(position, ref anim)
        {
            // The controller starts 400 units right of the spiral centre, and parentSpiral must be
            // set before the first update.
            relativePosition = new Vector2(400, 0);
        }

        public override int getName()
        {
            return ENEMIES.SPIRAL_CONTROLLER;
        }

        public override void wasHit(int plyNum, int amount)
        {
            // A hit does not reduce life here, and only restarts the delay before the beads turn
            // again.
            timer = 0;
        }

        public override void update(int time)
        {
            relativePosition = Vector2.Transform(relativePosition, Matrix.CreateRotationZ(-0.02f));
            position = parentSpiral.getPosition() + relativePosition;

            timer += time;
            if (timer > 100)
            {
                parentSpiral.rotation += SPIRAL.TURN_SPEED;
                foreach (Bead bead in parentSpiral.beadList)
                {
                    // Each bead offset is rotated about the spiral centre and its absolute
                    // position rebuilt from it, so beads follow the spiral if it moves.
                    bead.relativePosition = Vector2.Transform(bead.relativePosition, Matrix.CreateRotationZ(SPIRAL.TURN_SPEED));
                    bead.setPosition(parentSpiral.getPosition() + bead.relativePosition);
                }
            }
        }
    }
}
