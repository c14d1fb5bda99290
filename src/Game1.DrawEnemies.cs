/*
 * Draws enemies, drops, player bullets, lightning and players with the shared mSpriteBatch, and
 * removes destroyed enemies from play. Every sprite is placed at its world position plus
 * cameraPosition. Most enemy draw methods share the signature (Enemy, byte alpha, int skin): skin
 * picks a texture or Animation from a per-skin array, and alpha becomes the alpha channel of a
 * white tint. For animated enemies, animFrame picks the source rectangle through
 * getCurrentModuleRect, and the origin is half the module or texture size, so the sprite rotates
 * about its centre and is centred on its position. destroyEnemy updates numberOfkills, appends the
 * enemy to the list for its ENEMIES type and then removes it from enemies, recursing into the
 * beads and child controller of a Spiral.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using System.Xml.Serialization;

namespace Fittest
{
    /// <summary>
    /// This is the main type for your game
    /// </summary>
    public partial class Game1 : Microsoft.Xna.Framework.Game
    {
        /// <summary>
        /// Stretches m4 into a square whose side is twice drop.getTexOffset(), centred on the
        /// drop's screen position. For example, texOffset 16, position (100,50) and a zero camera
        /// give the rectangle (84,34,32,32). The int casts truncate, so fractional positions snap
        /// toward zero. Unlike the enemy methods, this draws without rotation and at full opacity.
        /// </summary>
        private void drawBossLayer4(Drop drop)
        {
            // The destination-rectangle overload of Draw scales the whole texture to fit, so the
            // sprite's drawn size follows texOffset and not the texture's pixel size.
            mSpriteBatch.Draw(m4, new Rectangle((int)(drop.getPosition().X + cameraPosition.X - (drop.getTexOffset())),
                                                 (int)(drop.getPosition().Y + cameraPosition.Y - (drop.getTexOffset())),
                                                 (int)(drop.getTexOffset() * 2), (int)(drop.getTexOffset() * 2)), Color.White);
        }
        /// <summary>
        /// Uses the same aStikers animation as drawStiker, but at scale 1.0 instead of 0.5, so the
        /// hive draws at twice the size of a single stiker with the same frame.
        /// </summary>
        private void drawStikerHive(Enemy stikerHive, byte alpha, int skin)
        {
            mSpriteBatch.Draw(aStikers[skin].texture, stikerHive.getPosition() + cameraPosition,
                                aStikers[skin].getCurrentModuleRect(stikerHive.animFrame),
                                new Color(255, 255, 255, (int)alpha),
                                stikerHive.rotation,
                                new Vector2(aStikers[skin].getModuleWidth() / 2, aStikers[skin].getModuleHeight() / 2),
                                1.0f,
                                SpriteEffects.None,
                                0);
        }
        /// <summary>
        /// Animated draw from aBouncer, with the frame taken from bouncer.animFrame and the
        /// rotation taken from the enemy.
        /// </summary>
        private void drawBouncer(Enemy bouncer, byte alpha, int skin)
        {
            mSpriteBatch.Draw(aBouncer[skin].texture, bouncer.getPosition() + cameraPosition,
                                aBouncer[skin].getCurrentModuleRect(bouncer.animFrame),
                                new Color(255, 255, 255, (int)alpha),
                                bouncer.rotation,
                                new Vector2(aBouncer[skin].getModuleWidth() / 2, aBouncer[skin].getModuleHeight() / 2),
                                1.0f,
                                SpriteEffects.None,
                                0);
        }

        /// <summary>
        /// Animated draw from aAbsorber, full scale, rotated about the module centre.
        /// </summary>
        private void drawAbsorber(Enemy absorber, byte alpha, int skin)
        {
            mSpriteBatch.Draw(aAbsorber[skin].texture, absorber.getPosition() + cameraPosition,
                                aAbsorber[skin].getCurrentModuleRect(absorber.animFrame),
                                new Color(255, 255, 255, (int)alpha),
                                absorber.rotation,
                                new Vector2(aAbsorber[skin].getModuleWidth() / 2, aAbsorber[skin].getModuleHeight() / 2),
                                1.0f,
                                SpriteEffects.None,
                                0);
        }

        /// <summary>
        /// Animated draw from aLeech. drawHero also uses this animation for leeches stuck to a
        /// player, there at half scale and with the player's frame.
        /// </summary>
        private void drawLeech(Enemy leech, byte alpha, int skin)
        {
            mSpriteBatch.Draw(aLeech[skin].texture, leech.getPosition() + cameraPosition,
                                aLeech[skin].getCurrentModuleRect(leech.animFrame),
                                new Color(255, 255, 255, (int)alpha),
                                leech.rotation,
                                new Vector2(aLeech[skin].getModuleWidth() / 2, aLeech[skin].getModuleHeight() / 2),
                                1.0f,
                                SpriteEffects.None,
                                0);
        }
        /// <summary>
        /// Half-scale draw of the aStikers animation. The origin is given in unscaled module
        /// pixels, so centring still holds after scaling.
        /// </summary>
        private void drawStiker(Enemy stiker, byte alpha, int skin)
        {
            mSpriteBatch.Draw(aStikers[skin].texture, stiker.getPosition() + cameraPosition,
                                aStikers[skin].getCurrentModuleRect(stiker.animFrame),
                                new Color(255, 255, 255, (int)alpha),
                                stiker.rotation,
                                new Vector2(aStikers[skin].getModuleWidth() / 2, aStikers[skin].getModuleHeight() / 2),
                                0.5f,
                                SpriteEffects.None,
                                0);

        }
        /// <summary>
        /// Draws the whole mHex texture for the skin at half scale. drawShrinker draws the same
        /// texture at full scale when getSides() is 5.
        /// </summary>
        private void drawDrone(Enemy drone, byte alpha, int skin)
        {
            // The source rectangle covers the full texture. Width / 2 is integer division, so a
            // 33-pixel-wide texture gets an origin x of 16.
            mSpriteBatch.Draw(mHex[skin], drone.getPosition() + cameraPosition,
                                new Rectangle(0, 0, mHex[skin].Width, mHex[skin].Height),
                                new Color(255, 255, 255, (int)alpha),
                                drone.rotation,
                                new Vector2(mHex[skin].Width / 2, mHex[skin].Height / 2),
                                0.5f,
                                SpriteEffects.None,
                                0);
        }

        /// <summary>
        /// Draws mCirculo with a pure-green tint. drawPrismOrb uses the same texture untinted, so
        /// the boss and its orbs differ only in colour and position.
        /// </summary>
        private void drawPrismBoss(Enemy prism, byte alpha, int skin)
        {
            mSpriteBatch.Draw(mCirculo, prism.getPosition() + cameraPosition,
                                new Rectangle(0, 0, mCirculo.Width, mCirculo.Height),
                                new Color(0, 255, 0, (int)alpha),
                                prism.rotation,
                                new Vector2(mCirculo.Width / 2, mCirculo.Height / 2),
                                1.0f,
                                SpriteEffects.None,
                                0);
        }
        /// <summary>
        /// Full-texture draw of mPrismWall, rotated by the wall's rotation about its centre.
        /// </summary>
        private void drawPrismWall(Enemy wall, byte alpha, int skin)
        {
            mSpriteBatch.Draw(mPrismWall, wall.getPosition() + cameraPosition,
                                new Rectangle(0, 0, mPrismWall.Width, mPrismWall.Height),
                                new Color(255, 255, 255, (int)alpha),
                                wall.rotation,
                                new Vector2(mPrismWall.Width / 2, mPrismWall.Height / 2),
                                1.0f,
                                SpriteEffects.None,
                                0);
        }

        /// <summary>
        /// Same texture and geometry as drawPrismBoss, with a white tint.
        /// </summary>
        private void drawPrismOrb(Enemy orb, byte alpha, int skin)
        {
            mSpriteBatch.Draw(mCirculo, orb.getPosition() + cameraPosition,
                                new Rectangle(0, 0, mCirculo.Width, mCirculo.Height),
                                new Color(255, 255, 255, (int)alpha),
                                orb.rotation,
                                new Vector2(mCirculo.Width / 2, mCirculo.Height / 2),
                                1.0f,
                                SpriteEffects.None,
                                0);
        }

        /// <summary>
        /// Ignores the alpha and skin arguments. Opacity comes from the EnemyFire's own alpha
        /// field, and the sprite is drawn unrotated at half scale.
        /// </summary>
        private void drawEnemyFire(Enemy enemy, byte alpha, int skin)
        {
            // An explicit cast, so any Enemy that is not an EnemyFire throws InvalidCastException
            // here.
            EnemyFire fire = (EnemyFire)enemy;
            mSpriteBatch.Draw(mFire, fire.getPosition() + cameraPosition,
                                new Rectangle(0, 0, mFire.Width, mFire.Height),
                                new Color(255, 255, 255, (int)fire.alpha),
                                0,
                                new Vector2(mFire.Width / 2, mFire.Height / 2),
                                0.5f,
                                SpriteEffects.None,
                                0);
        }
        /// <summary>
        /// Single-texture boss sprite at full scale. The skin argument is unused.
        /// </summary>
        private void drawHiveBoss(Enemy hive, byte alpha, int skin)
        {
            mSpriteBatch.Draw(mHiveBoss, hive.getPosition() + cameraPosition,
                                new Rectangle(0, 0, mHiveBoss.Width, mHiveBoss.Height),
                                new Color(255, 255, 255, (int)alpha),
                                hive.rotation,
                                new Vector2(mHiveBoss.Width / 2, mHiveBoss.Height / 2),
                                1.0f,
                                SpriteEffects.None,
                                0);
        }

        /// <summary>
        /// Chooses a polygon texture from the shrinker's current side count. Each case draws a
        /// texture one step below that count's name: 5 draws mHex, 4 draws mPenta, 3 draws mSquare,
        /// 2 draws mTriangle and 1 draws mLine.
        /// </summary>
        private void drawShrinker(Enemy shrinker, byte alpha, int skin)
        {
            // The cast throws InvalidCastException if the enemy is not a Shrinker.
            Shrinker theShrinker = (Shrinker)shrinker;

            // A side count outside 1 to 5, including 0, matches no case, so nothing is drawn for
            // that shrinker.
            switch (theShrinker.getSides())
            {
                case 5:
                    {
                        mSpriteBatch.Draw(mHex[skin], shrinker.getPosition() + cameraPosition,
                                            new Rectangle(0, 0, mHex[skin].Width, mHex[skin].Height),
                                            new Color(255, 255, 255, (int)alpha),
                                            shrinker.rotation,
                                            new Vector2(mHex[skin].Width / 2, mHex[skin].Height / 2),
                                            1.0f,
                                            SpriteEffects.None,
                                            0);
                    } break;
                case 4:
                    {
                        mSpriteBatch.Draw(mPenta[skin], shrinker.getPosition() + cameraPosition,
                                            new Rectangle(0, 0, mPenta[skin].Width, mPenta[skin].Height),
                                            new Color(255, 255, 255, (int)alpha),
                                            shrinker.rotation,
                                            new Vector2(mPenta[skin].Width / 2, mPenta[skin].Height / 2),
                                            1.0f,
                                            SpriteEffects.None,
                                            0);

                    } break;
                case 3:
                    {
                        mSpriteBatch.Draw(mSquare[skin], shrinker.getPosition() + cameraPosition,
                                            new Rectangle(0, 0, mSquare[skin].Width, mSquare[skin].Height),
                                            new Color(255, 255, 255, (int)alpha),
                                            shrinker.rotation,
                                            new Vector2(mSquare[skin].Width / 2, mSquare[skin].Height / 2),
                                            1.0f,
                                            SpriteEffects.None,
                                            0);

                    } break;
                case 2:
                    {
                        mSpriteBatch.Draw(mTriangle[skin], shrinker.getPosition() + cameraPosition,
                                            new Rectangle(0, 0, mTriangle[skin].Width, mTriangle[skin].Height),
                                            new Color(255, 255, 255, (int)alpha),
                                            shrinker.rotation,
                                            new Vector2(mTriangle[skin].Width / 2, mTriangle[skin].Height / 2),
                                            1.0f,
                                            SpriteEffects.None,
                                            0);
                    } break;
                case 1:
                    {
                        mSpriteBatch.Draw(mLine[skin], shrinker.getPosition() + cameraPosition,
                                            new Rectangle(0, 0, mLine[skin].Width, mLine[skin].Height),
                                            new Color(255, 255, 255, (int)alpha),
                                            shrinker.rotation,
                                            new Vector2(mLine[skin].Width / 2, mLine[skin].Height / 2),
                                            1.0f,
                                            SpriteEffects.None,
                                            0);
                    } break;
            }
        }

        /// <summary>
        /// Picks the sprite set from canDie. While canDie is true, aVulnerableShooters is drawn;
        /// otherwise aShooters is drawn. The frame, rotation and alpha are the same either way.
        /// </summary>
        private void drawShooter(Enemy enemy, byte alpha, int skin)
        {
            // The cast requires a Shooter instance and throws InvalidCastException on any other
            // Enemy.
            Shooter theShooter = (Shooter)enemy;
            if (theShooter.canDie)
            {
                mSpriteBatch.Draw(aVulnerableShooters[skin].texture, enemy.getPosition() + cameraPosition,
                                                aVulnerableShooters[skin].getCurrentModuleRect(enemy.animFrame),
                                                new Color(255, 255, 255, (int)alpha),
                                                enemy.rotation,
                                                new Vector2(aVulnerableShooters[skin].getModuleWidth() / 2, aVulnerableShooters[skin].getModuleHeight() / 2),
                                                1.0f,
                                                SpriteEffects.None,
                                                0);
            }
            else
            {
                mSpriteBatch.Draw(aShooters[skin].texture, enemy.getPosition() + cameraPosition,
                                aShooters[skin].getCurrentModuleRect(enemy.animFrame),
                                new Color(255, 255, 255, (int)alpha),
                                enemy.rotation,
                                new Vector2(aShooters[skin].getModuleWidth() / 2, aShooters[skin].getModuleHeight() / 2),
                                1.0f,
                                SpriteEffects.None,
                                0);
            }
        }

        /// <summary>
        /// Full-texture spike sprite from mSpikes for the given skin, centred and rotated.
        /// </summary>
        private void drawSpike(Enemy spike, byte alpha, int skin)
        {
            mSpriteBatch.Draw(mSpikes[skin], spike.getPosition() + cameraPosition,
                                                new Rectangle(0, 0, mSpikes[skin].Width, mSpikes[skin].Height),
                                                new Color(255, 255, 255, (int)alpha),
                                                spike.rotation,
                                                new Vector2(mSpikes[skin].Width / 2, mSpikes[skin].Height / 2),
                                                1.0f,
                                                SpriteEffects.None,
                                                0);
        }

        /// <summary>
        /// Goes through every bullet in shots. The skin and alpha parameters are not read: each
        /// bullet uses its own alpha field, and the default animation is indexed by the nextSkin
        /// field.
        /// </summary>
        protected void drawBullets(int skin, byte alpha)
        {
            Animation currAnim;
            foreach (Bullet bullet in shots)
            {
                // Starts from the skinned shot animation. Only FIRE, MINE and MISSILE replace it,
                // so every other weapon type keeps aShot[nextSkin].
                currAnim = aShot[nextSkin];
                switch (bullet.type)
                {
                    case WEAPONS.FIRE: currAnim = aFlame; break;
                    case WEAPONS.MINE: currAnim = aMine; break;
                    case WEAPONS.MISSILE: currAnim = aMissile; break;
                }
                // The animation is chosen even for inactive bullets, but only active ones are
                // drawn.
                if (bullet.isActive)
                    mSpriteBatch.Draw(currAnim.texture, bullet.getPosition() + cameraPosition,
                                                currAnim.getCurrentModuleRect(bullet.animFrame),
                                                new Color(255, 255, 255, bullet.alpha),
                                                bullet.rotation,
                                                new Vector2(currAnim.getModuleWidth() / 2, currAnim.getModuleHeight() / 2),
                                                1.0f,
                                                SpriteEffects.None,
                                                0);
            }
        }
        /// <summary>
        /// Draws a chain of bolts between consecutive entries of lightningList. Each pair gets a
        /// jagged two-segment path through a randomly displaced midpoint, plus a fainter straight
        /// line between the two points. The random offset is drawn again each call, so the path
        /// changes every frame. Positions go to drawing.drawLine as they are, without
        /// cameraPosition.
        /// </summary>
        protected void drawLightning()
        {
            // The loop stops at Count - 1 so that i + 1 stays valid. With zero or one entries,
            // nothing is drawn.
            for (int i = 0; i < lightningList.Count - 1; i++)
            {
                // Each offset component is nextRandom() * 7 - 3. For example, a nextRandom() of
                // 0.5 gives 0.5 before the scaling below.
                Vector2 offset = new Vector2(nextRandom() * 7f - 3f, nextRandom() * 7f - 3f);
                Vector2 mid = new Vector2((lightningList[i].getPosition().X + lightningList[i + 1].getPosition().X) / 2,
                                        (lightningList[i].getPosition().Y + lightningList[i + 1].getPosition().Y) / 2);
                // Scales the offset by 10 before moving the midpoint. An offset component of 0.5
                // moves the midpoint 5 pixels on that axis.
                mid = mid + 10 * offset;
                drawing.drawLine((int)lightningList[i].getPosition().X, (int)lightningList[i].getPosition().Y,
                                             (int)mid.X, (int)mid.Y, new Color(255, 255, 255, 200));
                drawing.drawLine((int)mid.X, (int)mid.Y,
                                 (int)lightningList[i + 1].getPosition().X, (int)lightningList[i + 1].getPosition().Y, new Color(255, 255, 255, 200));

                // Draws the straight segment at alpha 100 under the jagged pair at alpha 200,
                // which leaves a softer core line between the two points.
                drawing.drawLine((int)lightningList[i].getPosition().X, (int)lightningList[i].getPosition().Y,
                                (int)lightningList[i + 1].getPosition().X, (int)lightningList[i + 1].getPosition().Y, new Color(255, 255, 255, 100));
            }
        }


        /// <summary>
        /// Draws up to four players, one per slot in player, and skips null slots. A player that is
        /// not warping gets a slot-coloured ship, a flickering shield while invulnerable, and rings
        /// of attached stikers and leeches. A warping player gets a faint ghost of the ship, unless
        /// isHit is set, and a warp-field sprite whose opacity and size follow warpTime.
        /// </summary>
        protected void drawHero(int skin, byte alpha)
        {
            for (int playerNum = 0; playerNum < 4; playerNum++)
            {
                // Empty slots are skipped, so fewer than four players can be drawn without errors.
                if (player[playerNum] != null)
                {
                    if (!(player[playerNum].isWarping()))
                    {
                        Color color = Color.White;
                        // The tint comes from the slot index matched against the PlayerStatus
                        // values. If no case matches, the tint stays Color.White, which ignores
                        // the alpha argument.
                        switch (playerNum)
                        {
                            case (int)PlayerStatus.Red: color = new Color(255, 0, 0, (int)alpha); break;
                            case (int)PlayerStatus.Green: color = new Color(0, 255, 0, (int)alpha); break;
                            case (int)PlayerStatus.Blue: color = new Color(0, 0, 255, (int)alpha); break;
                            case (int)PlayerStatus.Yellow: color = new Color(255, 255, 0, (int)alpha); break;
                        }
                        mSpriteBatch.Draw(mPlayer[skin], player[playerNum].getPosition() + cameraPosition,
                                                    new Rectangle(0, 0, mPlayer[skin].Width, mPlayer[skin].Height),
                                                    color,
                                                    player[playerNum].rotation,
                                                    new Vector2(mPlayer[skin].Width / 2, mPlayer[skin].Height / 2),
                                                    1.0f,
                                                    SpriteEffects.None,
                                                    0);
                        // The shield is drawn only while the player is not vulnerable. Its alpha
                        // is random, up to about 200, so it flickers from frame to frame.
                        if (!(player[playerNum].isVulnerable))
                        {
                            // This overload takes a top-left position, so half the shield size is
                            // subtracted to centre it. It draws without rotation or scale.
                            mSpriteBatch.Draw(mShield, player[playerNum].getPosition() + cameraPosition -
                                                    new Vector2(mShield.Width / 2, mShield.Height / 2),
                                                    new Color(255, 255, 255, (int)(byte)(nextRandom() * 200f)));
                        }
                        // Places up to eight stikers at 45-degree steps on a radius-8 circle
                        // around the player. For example, i = 2 gives an angle of pi/2, which puts
                        // the stiker 8 pixels below the player's centre on screen. A count above
                        // eight wraps onto the same eight positions.
                        for (int i = 0; i < player[playerNum].attachedStikers; i++)
                        {
                            // The ring is computed in double from the world position, and
                            // cameraPosition is added only after the conversion to a float
                            // Vector2.
                            double xpos = player[playerNum].getPosition().X + 8 * Math.Cos(i * Math.PI * 2 / 8);
                            double ypos = player[playerNum].getPosition().Y + 8 * Math.Sin(i * Math.PI * 2 / 8);
                            // Each stiker is also turned by its ring angle on top of the player's
                            // rotation, so it faces outward as the player spins.
                            mSpriteBatch.Draw(mStikers[skin], new Vector2((float)xpos, (float)ypos) + cameraPosition,
                                        new Rectangle(0, 0, mStikers[skin].Width, mStikers[skin].Height),
                                        Color.White,
                                        player[playerNum].rotation + i * (float)Math.PI * 2 / 8,
                                        new Vector2(mStikers[skin].Width / 2, mStikers[skin].Height / 2),
                                        0.5f,
                                        SpriteEffects.None,
                                        0);
                        }
                        // Attached leeches use the same eight ring positions as stikers. When both
                        // are present they overlap at the same angles.
                        for (int i = 0; i < player[playerNum].attachedLeeches; i++)
                        {
                            double xpos = player[playerNum].getPosition().X + 8 * Math.Cos(i * Math.PI * 2 / 8);
                            double ypos = player[playerNum].getPosition().Y + 8 * Math.Sin(i * Math.PI * 2 / 8);

                            // The leech frame comes from the player's animFrame, not from a
                            // leech's own state, so all attached leeches animate together.
                            mSpriteBatch.Draw(aLeech[skin].texture, new Vector2((float)xpos, (float)ypos) + cameraPosition,
                                                aLeech[skin].getCurrentModuleRect(player[playerNum].animFrame),
                                                new Color(255, 255, 255, (int)alpha),
                                                player[playerNum].rotation + i * (float)Math.PI * 2 / 8,
                                                new Vector2(aLeech[skin].getModuleWidth() / 2, aLeech[skin].getModuleHeight() / 2),
                                                0.5f,
                                                SpriteEffects.None,
                                                0);
                        }
                    }
                    else
                    {

                        // While warping, the ship is drawn faintly at alpha 80 only if isHit is
                        // false.
                        if (!player[playerNum].isHit)
                        {
                            mSpriteBatch.Draw(mPlayer[skin], player[playerNum].getPosition() + cameraPosition,
                                                    new Rectangle(0, 0, mPlayer[skin].Width, mPlayer[skin].Height),
                                                    new Color(255, 255, 255, 80),
                                                    player[playerNum].rotation,
                                                    new Vector2(mPlayer[skin].Width / 2, mPlayer[skin].Height / 2),
                                                    1.0f,
                                                    SpriteEffects.None,
                                                    0);
                        }
                        // The warp field's alpha is 255 minus warpTime and its scale is warpTime /
                        // 100. As warpTime grows, the field gets larger and fainter. The division
                        // happens before the float cast, so if warpTime is an integer type the
                        // scale moves in whole steps: 150 gives 1.0.
                        mSpriteBatch.Draw(warpField, player[playerNum].getPosition() + cameraPosition,
                                                    new Rectangle(0, 0, warpField.Width, warpField.Height),
                                                    new Color(255, 255, 255, (int)(byte)(255 - player[playerNum].warpTime)),
                                                    0,
                                                    new Vector2(warpField.Width / 2, warpField.Height / 2),
                                                    (float)(player[playerNum].warpTime / 100),
                                                    SpriteEffects.None,
                                                    0);
                    }
                }
            }
        }

        /// <summary>
        /// Estimates a string's pixel width at a fixed 28 pixels per character, so "GO" gives 56
        /// and an empty string gives 0. A null string throws NullReferenceException.
        /// </summary>
        public int getWidth(String text)
        {
            return text.Length * 28;
        }




        /// <summary>
        /// Counts a kill and moves the enemy out of play. Most types are appended to their own
        /// list, then every enemy is removed from enemies, whichever case ran. A type with no case
        /// is still counted and removed.
        /// </summary>
        public void destroyEnemy(Enemy enemy)
        {
            // The kill is counted up front. Spikes, enemy bullets and enemy fire undo it below, so
            // they add nothing to numberOfkills.
            numberOfkills++;
            switch (enemy.getName())
            {
                case (int)ENEMIES.SEEKER:
                    {
                        seekerList.Add(enemy);
                    } break;
                case (int)ENEMIES.SHRINKER:
                    {
                        shrinkerList.Add(enemy);
                    } break;
                case (int)ENEMIES.FLOATER:
                    {
                        floaterList.Add(enemy);
                    } break;
                case (int)ENEMIES.SHOOTER:
                    {
                        shooterList.Add(enemy);
                    } break;
                case (int)ENEMIES.FEEDER:
                    {
                        feederList.Add(enemy);
                    } break;
                case (int)ENEMIES.STIKER_HIVE:
                    {
                        stikerHiveList.Add(enemy);
                    } break;
                case (int)ENEMIES.ROD:
                    {
                        rodList.Add(enemy);
                    } break;
                case (int)ENEMIES.BOUNCER:
                    {
                        bouncerList.Add(enemy);
                    } break;
                case (int)ENEMIES.ABSORBER:
                    {
                        absorberList.Add(enemy);
                    } break;
                case (int)ENEMIES.LEECH:
                    {
                        leechList.Add(enemy);
                    } break;
                case (int)ENEMIES.SQUIDDY:
                    {
                        squiddyList.Add(enemy);
                    } break;
                case (int)ENEMIES.STIKER:
                    {
                        stikerList.Add(enemy);
                    } break;
                // A Spinner is not put into any list. It only has idle set before being removed
                // from enemies. The cast throws InvalidCastException if the object is not a
                // Spinner.
                case (int)ENEMIES.SPINNER:
                    {
                        Spinner spinner = (Spinner)enemy;
                        spinner.idle = true;
                    } break;
                case (int)ENEMIES.SPIKE:
                    {
                        // Cancels the increment above, so destroying a spike leaves numberOfkills
                        // unchanged.
                        numberOfkills--;
                        spikeList.Add(enemy);
                    } break;
                case (int)ENEMIES.DRONE:
                    {
                        droneList.Add(enemy);
                    } break;
                case (int)ENEMIES.INTERDICTOR:
                    {
                        interdictorList.Add(enemy);
                    } break;
                case (int)ENEMIES.ENEMY_BULLET:
                    {
                        // Cancels the increment above, so enemy bullets do not count as kills.
                        numberOfkills--;
                        bulletList.Add(enemy);
                    } break;
                case (int)ENEMIES.ENEMY_FIRE:
                    {
                        // Cancels the increment above, so enemy fire does not count as a kill.
                        numberOfkills--;
                        enemyFireList.Add(enemy);
                    } break;
                // Destroying a Spiral recursively destroys each bead and then the child
                // controller. Each of those goes through the full method, so it is counted and
                // removed from enemies in its own call, and the spiral itself also counts one
                // kill. A spiral with three beads therefore adds five to numberOfkills, before any
                // decrements that a bead's or the controller's own case applies.
                case (int)ENEMIES.SPIRAL:
                    {
                        Spiral spiral = (Spiral)enemy;
                        // This loop iterates spiral.beadList. The recursive calls remove beads
                        // from enemies, not from this list.
                        foreach (Bead bead in spiral.beadList)
                        {
                            destroyEnemy(bead);
                        }
                        destroyEnemy(spiral.childController);
                    } break;
            }

            // Runs after the case-specific handling, including the recursive Spiral calls, so
            // children leave enemies before their parent does.
            enemies.Remove(enemy);
        }
    }
}
