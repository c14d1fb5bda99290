/*
 * Runs a boss fight made of a pool of Drop actors. Each update spawns one drop while in the
 * spawning phase and moves the boss one unit toward the closest player. It then updates every
 * drop: a drop touching a vulnerable player costs that player a life, a dead drop of size 1 or
 * less is scored and removed, touching fusable drops merge, and a low-life drop larger than 1
 * splits into two. Removals and additions are collected in side lists and applied after the loop,
 * so indices stay stable while iterating. When the list empties, the fight ends and shared game
 * flags are reset.
 */
using Microsoft.Xna.Framework;
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework.Graphics;

namespace Fittest
{
    public class BubbleBoss : Actor
    {
        /// <summary>
        /// Set to false when the fight ends; nothing here sets it to true.
        /// </summary>
        public bool isActive;
        /// <summary>
        /// 0 while spawning drops, 1 while waiting for the remaining drops to be cleared.
        /// </summary>
        private int state;
        /// <summary>
        /// Reset to 0 at the end of the fight so a later fight spawns a full wave again.
        /// </summary>
        private int dropsSpawned;
        /// <summary>
        /// Public, so other code can read or draw the same drops this method updates.
        /// </summary>
        public List<Drop> drops;
        public BubbleBoss(Vector2 pos)
            : base(pos)
        {
            drops = new List<Drop>();
        }

        /// <summary>
        /// State 0 spawns one drop per frame at (700,0) until dropsSpawned passes 100; state 1 waits for
        /// every drop to die, then ends the boss fight.
        /// </summary>
        public void update()
        {
            if (state == 0)
            {
                dropsSpawned++;
                // The horizontal speed is the random value scaled by 10 and shifted by -5, so it
                // can point either way. The vertical speed has no shift.
                drops.Add(new Drop(new Vector2(700, 0), new Vector2(Game1.nextRandom() * 10 - 5, Game1.nextRandom() * 5)));
                // The count is incremented before the check, so 101 drops are spawned: after the
                // 101st spawn, dropsSpawned is 101 and the state switches.
                if (dropsSpawned > 100)
                {
                    state = 1;
                }

            }
            // This is not an else branch, so a switch to state 1 is checked in the same call. The
            // list still holds the drop just added, so the fight cannot end on that frame.
            if (state == 1)
            {
                if (drops.Count < 1)
                {
                    state = 0;
                    isActive = false;
                    dropsSpawned = 0;

                    Game1.bossOnStage = false;
                    Game1.switchSkin(8);
                }
            }
            // Subtracting the normalized away-vector moves the boss exactly one unit toward the
            // player on each call.
            Vector2 awayFromPlayer = position - Game1.closestPlayer(this).getPosition();
            awayFromPlayer.Normalize();
            position -= awayFromPlayer;

            // Drops are not removed or added inside the loop. Doing so would shift indices and
            // skip or repeat drops.
            List<Drop> remove = new List<Drop>();
            List<Drop> add = new List<Drop>();
            for (int i = 0; i < drops.Count; i++)
            {
                ((Actor)drops[i]).update(0);
                // All four player slots are checked and empty slots are skipped. Stickers are
                // cleared only when the hit actually costs a life.
                for (int k = 0; k < 4; k++)
                {
                    if (Game1.player[k] != null)
                        if (drops[i].checkCollision(Game1.player[k]) && Game1.player[k].isVulnerable == true)
                        {
                            Game1.player[k].attachedStikers = 0;
                            Game1.player[k].loseLife();
                        }
                }
                
                // The points go to the player recorded in lastHitBy on the drop.
                if (drops[i].life < 1 && drops[i].getSize() <= 1)
                {
                    remove.Add(drops[i]);
                    Game1.score.addPoints(DROPS.DROP_POINTS, drops[i].lastHitBy);
                }
                // Only later indices are tested, so each pair is checked once. The break limits
                // drop i to absorbing one other drop per frame.
                for (int j = i + 1; j < drops.Count; j++)
                {
                    // Only drops under size 20 that still allow fusion, and that are not already
                    // being removed, can merge; a merged drop is capped at 20.
                    if (drops[i].checkCollision(drops[j]) && drops[i].getSize() < DROPS.MAX_SIZE && drops[j].getSize() < DROPS.MAX_SIZE && drops[i].isFusable() && drops[j].isFusable() && !remove.Contains(drops[i]) && !remove.Contains(drops[j]))
                    {
                        // The merged speed is weighted by both sizes before they are summed.
                        drops[i].setSpeed((drops[i].getSpeed() * drops[i].getSize() + drops[j].getSpeed() * drops[j].getSize()) / (drops[i].getSize() + drops[j].getSize()));
                        // Sizes add up. A sum past DROPS.MAX_SIZE is clamped back to it by the
                        // next check.
                        drops[i].setSize(drops[i].getSize() + drops[j].getSize());
                        if (drops[i].getSize() > DROPS.MAX_SIZE)
                        {
                            drops[i].setSize(DROPS.MAX_SIZE);
                        }
                        remove.Add(drops[j]);
                        break;
                    }
                }
                // A drop splits into two halves of equal size: the original keeps the halved size
                // and the new drop copies it.
                if (drops[i].life < 2 && drops[i].getSize() > 1)
                {
                    drops[i].setSize(drops[i].getSize() / 2);
                    Vector2 splitSpeed;
                    // The new direction is the current speed turned by 45 degrees. Normalizing and
                    // scaling by 45 gives both pieces a speed of 45, whatever the drop's speed
                    // was.
                    splitSpeed = Vector2.Transform(drops[i].getSpeed(), Matrix.CreateRotationZ(MathHelper.PiOver4));
                    splitSpeed.Normalize();
                    splitSpeed *= 45;
                    Drop half = new Drop(drops[i].getPosition(), splitSpeed);
                    half.setSize(drops[i].getSize());
                    add.Add(half);
                    // The original flies off opposite the new half, so the two separate from the
                    // same starting point.
                    drops[i].setSpeed(Vector2.Negate(splitSpeed));
                    // Both pieces start at the same position and would collide at once. Blocking
                    // fusion keeps them from merging straight back.
                    drops[i].preventFusion();
                    half.preventFusion();
                }
            }
            // Drops merged into another or dead are dropped only now, after every index has been
            // processed.
            foreach (Drop d in remove)
            {
                drops.Remove(d);
            }
            foreach (Drop d in add)
            {
                drops.Add(d);
            }
            add.Clear();
            remove.Clear();
        }
    }
}
