/*
 * A boss that moves left by 3 per update until its X drops below 960, then alternates between
 * spawning seekers and firing a laser, carrying a set of walls and two switches with it. update
 * runs a state machine on state, using timer for spawn timing and the byte laserCountdown for the
 * laser charge. wasHit adds damage into timesHitSinceLastLaser, which is what moves the boss from
 * normal attacks into charging. After each state step, update repositions every wall and switch
 * relative to the boss, so those fields and laser must be assigned before update first runs.
 */
using System;
using Microsoft.Xna.Framework;

namespace Fittest
{
    class GateBoss : Enemy
    {

        public Wall gateA1;
        public Wall gateA2;
        public Wall gateB1;
        public Wall gateB2;
        public Wall top;
        public Wall bottom;
        public Wall side;

        public Switch switch1;
        public Switch switch2;

        public Laser laser;

        public int gateAaperture;
        public int gateBaperture;

        private byte laserCountdown = 255;

        private int state;//0 = enter, 1 = normal attacks, 2 = Laser charge, 3 = laser, 4 = during laser
        private int timer;
        private int delay;
        private int timesHitSinceLastLaser;

        /// <summary>
        /// Health scales with player count and the score equals the starting health, e.g. 2 players
        /// give 260 life and 260 points.
        /// </summary>
        public GateBoss(Vector2 position, ref Animation anim) : base(position, ref anim)
        {
            speed.Normalize();
            this.life = 130 * Game1.playerCount;
            this.pointValue = life;
        }

        public override int getName()
        {
            return ENEMIES.GATE_BOSS;
        }

        /// <summary>
        /// More than 10 damage since the last laser starts a new charge, once the boss is in and
        /// attacking normally (state 1).
        /// </summary>
        public override void wasHit(int plyNum, int amount)
        {
            base.wasHit(plyNum, amount);
            // Damage adds up across hits; the total is cleared when a charge starts and again when
            // a laser ends.
            timesHitSinceLastLaser = timesHitSinceLastLaser + amount;
            if(timesHitSinceLastLaser>10 && state == GATE_BOSS_STATE.SPAWNING)
            {
                state = GATE_BOSS_STATE.PREPARING_LASER;
                timer = 0;
                timesHitSinceLastLaser = 0;
            }
        }
        public override void update(int time)
        {
            // delay is never reset here, so once it passes 500 ms every later update narrows both
            // apertures by 1 until they reach 1.
            delay += time;
            if (delay > 500)
            {
                if (gateAaperture > 1)
                { gateAaperture--; }
                if (gateBaperture > 1)
                { gateBaperture--; }
            }
            switch (state)
            {
                case GATE_BOSS_STATE.ENTERING://come in
                    position.X -= 3;
                    if (position.X < 960)
                    { 
                        state = GATE_BOSS_STATE.SPAWNING; 
                    }
                    break;


                case GATE_BOSS_STATE.SPAWNING://attack 1.  Normal attacks

                   timer += time;
                   if (timer >700)
                    {
                        Game1.spawnSeekers(position);
                        timer = 0;
                    }
                   break;


                case GATE_BOSS_STATE.PREPARING_LASER://Charge laser
                    // Counting down from 255 takes 255 updates; the == 0 check switches state
                    // before the byte can wrap.
                    laserCountdown--;
                    timer = 0;
                    if (laserCountdown == 0)
                    {
                        state = GATE_BOSS_STATE.LASER;
                    }
                    break;
                    


                case GATE_BOSS_STATE.SHOOTING:
                    // A laser life of 0 ends the shot and restores the counters, so the next
                    // charge again lasts 255 updates.
                    if(laser.life==0)
                    {
                        state = GATE_BOSS_STATE.SPAWNING;
                        timesHitSinceLastLaser = 0;
                        timer = 0;
                        laser.length = 0;
                        laserCountdown = 255;
                       
                    }
                    break;
                case GATE_BOSS_STATE.LASER: //shoot a Laser
                    // The laser restarts at the boss with zero length and life 1 and is added to
                    // the shared enemy list; after that it is only watched in SHOOTING.
                    laser.setPosition(position);
                    laser.length = 0;
                    laser.life = 1;
                    Game1.enemies.Add((Enemy)laser);
                    state = GATE_BOSS_STATE.SHOOTING;
                    break;

            }
            // Gate halves sit apart by aperture plus (255 - laserCountdown) / 4; with aperture 10,
            // A1 is 44 above the boss before a charge and 107 above at laserCountdown 0 (integer
            // 255 / 4 = 63).
            gateA1.setPosition(new Vector2(position.X - 471, position.Y - 34-gateAaperture -(255-laserCountdown)/4));
            gateA2.setPosition(new Vector2(position.X - 471, position.Y + 33+gateAaperture + (255 - laserCountdown) / 4));

            gateB1.setPosition(new Vector2(position.X - 292, position.Y - 34 -gateBaperture - (255 - laserCountdown) / 4));
            gateB2.setPosition(new Vector2(position.X - 292, position.Y + 33 + gateBaperture + (255 - laserCountdown) / 4));
            
            bottom.setPosition(new Vector2(position.X - 323, position.Y + 134));
            top.setPosition(new Vector2(position.X - 323, position.Y - 134));

            side.setPosition(new Vector2(position.X + 75, position.Y));

            switch1.setPosition(position.X - 600, position.Y-50);
            switch2.setPosition(position.X - 600, position.Y+50);
        }

        /// <summary>
        /// Caps each aperture so that aperture + laserCountdown / 4 stays at most 60, e.g.
        /// laserCountdown 100 gives 25 and a cap of 35.
        /// </summary>
        private void calcAperture()
        {
            if(gateAaperture + laserCountdown / 4 > 60)
            { gateAaperture = 60 - laserCountdown / 4; }
            if (gateBaperture + laserCountdown / 4 > 60)
            { gateBaperture = 60 - laserCountdown / 4; }
        }
    }
}
