/*
 * Contains the base enemy behaviour, several specific enemies, a power-up and the first boss ship.
 * Enemy moves by speed and steps animation frames in UpdateAnim, which wraps each frame count
 * against the Game1 animation table chosen by getName(). Spiral builds a coloured ring of 40 beads
 * in its constructor and slides in from the right. The boss ship runs a state machine: it parks
 * near (700,500), chases a blade whose bladeState becomes 2, and takes damage only while every
 * present blade has bladeState 2. PowerUp bounces inside the playfield and queues itself for
 * removal after POWER_UP.DURATION.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Fittest
{
    public class Enemy : Actor
    {
        /// <summary>
        /// levelMod scales movement in subclasses such as Rod, and reset() recomputes it from the
        /// round number.
        /// </summary>
        public int levelMod = 1;
        public bool isTargeted;
        public int name = -1;
        public int pointValue;
        public int life = 1;
        /// <summary>
        /// Player number of the latest damaging hit, set by wasHit.
        /// </summary>
        public int lastHitBy = 0;
        public int timer;

        // ---------------------------------------
        // Core Enemy Methods
        // ---------------------------------------
        public Enemy(Vector2 position, ref Animation anim)
            : base(position, ref anim)
        {

        }

        public Enemy(Vector2 position)
            : base(position)
        {

        }

        /// <summary>
        /// Life is subtracted without clamping and can go negative, and code here treats life &lt;
        /// 1 as dead.
        /// </summary>
        public virtual void wasHit(int plyNum, int amount)
        {
            life -= amount;
            lastHitBy = plyNum;
        }

        /// <summary>
        /// This overload only moves, and unlike the timed overloads it does not advance the
        /// animation.
        /// </summary>
        public virtual void update()
        {
            position += speed;
        }

        public override void update(int time)
        {
            position += speed;
            UpdateAnim(time);
        }

        public virtual void reset(int value)
        {
            // Integer division is used, so rounds 0..299 give 1, and round 450 gives 1 + 1 = 2.
            levelMod = 1 + Game1.round / 300;
        }

        public virtual void update(Player player, int time)
        {
            position += speed;
            UpdateAnim(time);
        }

        public virtual void update(GameTime gameTime)
        {
            position += speed;
            // Only the Milliseconds component of elapsed time is passed, and it equals the whole
            // elapsed time while a frame lasts under one second.
            UpdateAnim(gameTime.ElapsedGameTime.Milliseconds);
        }

        public virtual int getName()
        {
            return name;
        }

        // ---------------------------------------
        // Other methods
        // ---------------------------------------
        void UpdateAnim(int time)
        {
            // Frames step once the counter passes 60 ms, and the counter starts again from 0.
            animTimer += time;
            if (animTimer > 60)
            {
                animTimer = 0;
                animFrame++;
                // Each getName() id wraps against its own animation table; ids not listed keep
                // counting without wrapping.
                switch (getName())
                {
                    case ENEMIES.SEEKER:
                        // Skinned enemies read the table entry for the current Game1.nextSkin, and
                        // STIKER_HIVE and STIKER share the aStikers table.
                        if (animFrame >= Game1.aEnemy[Game1.nextSkin].count) animFrame = 0;
                        break;
                    case ENEMIES.FLOATER:
                        if (animFrame >= Game1.aCircle[Game1.nextSkin].count) animFrame = 0;
                        break;
                    case ENEMIES.STIKER_HIVE:
                        if (animFrame >= Game1.aStikers[Game1.nextSkin].count) animFrame = 0;
                        break;
                    case ENEMIES.BOUNCER:
                        if (animFrame >= Game1.aBouncer[Game1.nextSkin].count) animFrame = 0;
                        break;
                    case ENEMIES.ROD:
                        if (animFrame >= Game1.aRod[Game1.nextSkin].count) animFrame = 0;
                        break;
                    case ENEMIES.SQUIDDY:
                        if (animFrame >= Game1.aSquid[Game1.nextSkin].count) animFrame = 0;
                        break;
                    case ENEMIES.ABSORBER:
                        if (animFrame >= Game1.aAbsorber[Game1.nextSkin].count) animFrame = 0;
                        break;
                    case ENEMIES.LEECH:
                        if (animFrame >= Game1.aLeech[Game1.nextSkin].count) animFrame = 0;
                        break;
                    case ENEMIES.STIKER:
                        if (animFrame >= Game1.aStikers[Game1.nextSkin].count) animFrame = 0;
                        break;
                    case ENEMIES.DRONE:
                        if (animFrame >= Game1.aDrone.count) animFrame = 0;
                        break;
                    case ENEMIES.SPIKE:
                        if (animFrame >= Game1.aSpikes[Game1.nextSkin].count) animFrame = 0;
                        break;
                    case ENEMIES.SUPER_SQUID:
                        if (animFrame >= Game1.aSuperSquid.count) animFrame = 0;
                        break;
                    case ENEMIES.ENEMY_FIRE:
                        // Enemy fire always stays on the first frame.
                        animFrame = 0;
                        break;
                    case ENEMIES.SPIDER_BOSS:
                        if (animFrame >= Game1.aSpiderBossHead.count) animFrame = 0;
                        break;
                    case ENEMIES.SPIDER_BOSS_WEB:
                        if (animFrame >= Game1.aSpiderBossWeb.count) animFrame = 0;
                        break;
                    case ENEMIES.MISSILE:
                        if (animFrame >= Game1.aMissile.count) animFrame = 0;
                        break;
                }
            }
        }
    }

    // ----------------------------------------------------//
    // 36 Spiral
    // ----------------------------------------------------//
    class Spiral : Enemy
    {
        /// <summary>
        /// The beads are created here, and Controller rotates them and rewrites their positions.
        /// </summary>
        public List<Bead> beadList = new List<Bead>();
        public Controller childController;
        public int bossState = 0;

        public Spiral(Vector2 position, ref Animation anim)
            : base(position, ref anim)
        {
            // The starting colour is pure red, and the per-bead delta is applied before each bead
            // is created.
            int red = 250, blue = 0, green = 0, deltaR = 0, deltaB = 0, deltaG = 0;
            // The first bead sits half a module width to the right of the spiral centre.
            Vector2 offset = new Vector2(anim.getModuleWidth() / 2, 0);
            life = SPIRAL.LIFE_PER_PLAYER * Game1.playerCount;
            // Health and score scale with player count, so 2 players give a pointValue of 50.
            pointValue = 25 * Game1.playerCount;

            // Every ten beads the delta changes, giving bead 0 (250,0,25), bead 9 (250,0,250),
            // bead 19 (0,0,250), bead 29 (0,250,250) and bead 39 (0,250,0).
            for (int i = 0; i < 40; i++)
            {
                switch (i)
                {
                    case 0:
                        deltaR = 0; deltaG = 0; deltaB = 25;
                        break;
                    case 10:
                        deltaR = -25; deltaG = 0; deltaB = 0;
                        break;
                    case 20:
                        deltaR = 0; deltaG = 25; deltaB = 0;
                        break;
                    case 30:
                        deltaR = 0; deltaG = 0; deltaB = -25;
                        break;
                    case 40:
                        deltaR = 25; deltaG = 0; deltaB = 0;
                        break;
                }
                red += deltaR; green += deltaG; blue += deltaB;
                beadList.Add(new Bead(position + offset, ref Game1.aSpiralBead, new Color((byte)red, (byte)green, (byte)blue)));
                beadList[beadList.Count - 1].relativePosition = offset;
                // Each step turns the offset by 4/(i+6) radians and pushes it 7 units outward.
                // Early turns are large (0.67 rad at i=0) and later ones shrink (about 0.089 rad
                // at i=39), which traces a widening spiral.
                offset = Vector2.Transform(offset, Matrix.CreateRotationZ((float)4/(i+6)));
                offset = offset + (Vector2.Normalize(offset) * 7);
            }

        }

        public override int getName()
        {
            return ENEMIES.SPIRAL;
        }

        public override void update(int time)
        {
            switch (bossState)
            {
                // The spiral slides left 3 units per update until x drops below 640, then stays in
                // state 1, which does nothing.
                case 0:
                    position.X -= 3;
                    if (position.X < 640)
                        bossState = 1;
                    break;
                case 1:
                    break;
            }

            timer += time;
            // The frame advances once timer passes the animation speed, wrapping at the frame
            // count.
            if (timer > animation.speed)
            {
                animFrame++;
                if (animFrame >= animation.count) animFrame = 0;
                timer = 0;
            }
        }
    }

    // ----------------------------------------------------//
    // 33 Spider Boss Web
    // ----------------------------------------------------//
    class Spider_Boss_Web : Enemy
    {
        public Spider_Boss_Web(Vector2 pos, float targetAngle, Animation anim)
            : base(pos, ref anim)
        {
            rotation = targetAngle;
            position = pos;
        }

        /// <summary>
        /// Only the Player overload is overridden, so calls to update(int) still take Enemy's
        /// move-and-animate path, where the default zero speed keeps the web in place.
        /// </summary>
        public override void update(Player player, int time)
        {
            // Do nothing
        }

        public float getRotation()
        {
            return rotation;
        }

        public override int getName()
        {
            return ENEMIES.SPIDER_BOSS_WEB;
        }
    }

    // ----------------------------------------------------//
    // 29 Power Up
    // ----------------------------------------------------//
    public class PowerUp : Actor
    {
        public bool flashing;
        private int timer;
        protected int type;

        public PowerUp(Vector2 pos, int powerUpType, ref Animation anim)
            : base(pos, ref anim)
        {
            type = powerUpType;

            // The random direction is normalized to length 1, and update scales the actual step by
            // POWER_UP.SPEED.
            speed.X = Game1.nextRandom() * 100f - 50f;
            speed.Y = Game1.nextRandom() * 100f - 50f;
            speed.Normalize();
        }

        public void setType(int newType)
        {
            type = newType;
        }

        public int getType()
        {
            return type;
        }

        /// <summary>
        /// This has the same signature as Actor.update but no override, so it hides it, and a call
        /// through an Actor reference reaches Actor.update instead.
        /// </summary>
        public void update(int time)
        {
            timer += time;
            if (timer > POWER_UP.DURATION)
            {
                // The power-up is added on every update after DURATION, not only once, so the
                // removal list can receive it several times before it is processed.
                Game1.powerUpsToRemove.Add(this);
            }
            if (timer > POWER_UP.START_FLASHING)
            {
                //Create flash effect
                flashing = true;
            }

            // Each axis looks one unscaled speed step ahead and flips its sign if that step would
            // leave the playfield.
            if(position.X + speed.X > SCREEN.PLAYFIELDX || position.X + speed.X < 0)
                speed.X *= -1;
            if (position.Y + speed.Y > SCREEN.PLAYFIELDY || position.Y + speed.Y < 0)
                speed.Y *= -1;

            position += speed * POWER_UP.SPEED;
        }
    }

    // ----------------------------------------------------//
    // 32 Boss 01 Ship
    // ----------------------------------------------------//
    class RalvoNo01_Ship : Enemy
    {
        /// <summary>
        /// There are up to four blades, unset slots stay null, and every loop over the array skips
        /// them.
        /// </summary>
        public RalvoNo01_Blade[] blades = new RalvoNo01_Blade[4];
        public bool isActive;
        public int bossState;
        public int bossTime;
        public bool isVulnerable;
        /// <summary>
        /// The value -1 means no blade is being recharged, and state 3 uses it as the blade index.
        /// </summary>
        public int rechargingBlade = -1;

        public RalvoNo01_Ship(Vector2 pos)
            : base(pos)
        {
            // The ship always starts at (640, -150), whatever pos is passed, and its initial speed
            // is normalized to length 1.
            position = new Vector2(640, -150);
            speed = new Vector2(Game1.nextRandom(), Game1.nextRandom());
            speed.Normalize();
            life = 50 * Game1.playerCount;

            blades[0] = null; blades[1] = null; blades[2] = null; blades[3] = null;
            // With 2 players, life is 100 and the ship is worth 200 points.
            pointValue = 2 * life;
        }

        public override int getName()
        {
            return ENEMIES.BLADE_BOSS_SHIP;
        }

        public float getRotation()
        {
            return rotation;
        }

        /// <summary>
        /// The capital U means this does not override Enemy.update(int), so it must be called by
        /// name.
        /// </summary>
        public void Update(int time)
        {
            Vector2 destination;

            // State 0 approaches (700,500), state 1 holds there watching the blades, and state 3
            // flies to a blade whose bladeState is 2. No state 2 case exists.
            switch (bossState)
            {
                case 0:
                    destination = new Vector2(700, 500);
                    goToPosition(destination);
                    // Within about 70.7 units (squared distance 5000), every present blade is set
                    // to bladeState 1 and the ship moves to state 1.
                    if (Vector2.DistanceSquared(position, destination) < 5000)
                    {
                        for(int i = 0; i < 4; ++i)
                            if (blades[i] != null)
                                blades[i].bladeState = 1;
                        bossState = 1;
                    }
                    break;
                case 1:
                    for (int i = 0; i < 4; ++i)
                    {
                        // The first blade found with bladeState 2 is chosen, and the loop stops
                        // there.
                        if (blades[i] != null && blades[i].bladeState == 2)
                        {
                            rechargingBlade = i;
                            bossState = 3;
                            break;
                        }
                    }
                    destination = new Vector2(700, 500);
                    goToPosition(destination);
                    break;
                case 3:
                    if (blades[rechargingBlade] != null)
                    {
                        destination = blades[rechargingBlade].getPosition();
                        goToPosition(destination);
                        // Within 100 units (squared 10000), that blade is restored to state 1 with
                        // zero hits, and the ship returns to state 1.
                        if (Vector2.DistanceSquared(position, destination) < 10000)
                        {
                            blades[rechargingBlade].bladeState = 1;
                            blades[rechargingBlade].hits = 0;
                            rechargingBlade = -1;
                            bossState = 1;
                        }
                        // Vulnerability is true only if every present blade has bladeState 2. It
                        // is re-evaluated only in state 3 and keeps its last value in other
                        // states.
                        isVulnerable = true;
                        for (int i = 0; i < 4; ++i)
                        {
                            if (blades[i] != null && blades[i].bladeState != 2)
                                isVulnerable = false;
                        }
                    }
                    break;
            }
            // Blades are updated every tick regardless of the ship's state.
            for (int i = 0; i < 4; ++i)
            {
                if (blades[i] != null)
                    blades[i].update(time);
            }
        }

        public void updateShootingBlades(int nextState, int gameTime, int timeToChangeState, Player player)
        {
            Vector2 screenCentre = new Vector2(640,360);
            goToPosition(screenCentre);
        }

        public override void wasHit(int plyNum, int amount)
        {
            // While the ship is not vulnerable a hit changes nothing, including lastHitBy.
            if(isVulnerable)
                base.wasHit(plyNum, amount);
        }

        /// <summary>
        /// The method steers rather than jumping toward the target. The offset to the destination
        /// is rotated into the ship's heading frame, and speed turns 0.09 radians toward the side
        /// where the destination lies. Rotation keeps the speed length at 1, so the ship moves 3.6
        /// units per update. A destination straight ahead gives angle 0, which is below Pi, so
        /// speed still turns +0.09.
        /// </summary>
        public void goToPosition(Vector2 destination)
        {
            rotation -= 0.1f;
            Vector2 distance = destination - position;

            distance = Vector2.Transform(distance, Matrix.CreateRotationZ(-(float)Math.Atan2(speed.Y, speed.X)));
            float angle = (float)Math.Atan2(distance.Y, distance.X);
            // Atan2's result is mapped from -Pi..Pi into 0..2Pi, so one comparison with Pi decides
            // the turn side.
            if (angle < 0) angle += MathHelper.TwoPi;
            if (angle > MathHelper.TwoPi) angle -= MathHelper.TwoPi;
            if (angle > Math.PI)
                speed = Vector2.Transform(speed, Matrix.CreateRotationZ(-0.09f));
            else if (angle < Math.PI)
                speed = Vector2.Transform(speed, Matrix.CreateRotationZ(0.09f));

            position += speed * 3 * 1.2f;
        }
    }
}
