/*
 * Passive target with no movement, tied to one gate of a gate boss. setParent links the boss and
 * gate number, and each hit widens that gate.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Fittest
{
    class Switch : Enemy
    {
        int gate;
        GateBoss parent;
        public Switch(Vector2 position, ref Animation anim) : base(position, ref anim)
        {
        }
        public void setParent(GateBoss boss, int gateNumber)
        {
            parent = boss;
            gate = gateNumber;
        }

        public override int getName()
        {
            return ENEMIES.SWITCH;
        }

        public override void update(int time)
        {
        }

        public override void wasHit(int plyNum, int amount)
        {
            // Gate 1 widens gateAaperture and gate 2 gateBaperture by 10 per hit only while below
            // 60, so 55 becomes 65. Any other gate number, including the default 0 before
            // setParent, does nothing.
            switch (gate)
            {
                case 1:
                    if(parent.gateAaperture < 60)
                    {parent.gateAaperture += 10;}
                    break;
                case 2:
                    if (parent.gateBaperture < 60)
                    { parent.gateBaperture += 10; }
                    break;

            }
        }
    }
}
