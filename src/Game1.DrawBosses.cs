/*
 * Draws bosses, enemies, bullets, portals and boss parts into the shared sprite batch, each
 * turning a world position into a screen position by adding cameraPosition. Most sprites pass the
 * centre of their texture or animation module as origin, so the given position marks the sprite's
 * centre and rotation turns it about that centre. Skinned enemies pick their sprite sheet from
 * per-skin arrays indexed by skin. Boss methods read boss objects held by the game, such as
 * simonCore, questionBossBase or the spring boss cores, and several draw energy lines through the
 * drawing helper before or after their sprites. The drawing order inside each method decides which
 * pieces are issued later.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
namespace Fittest
{
    public partial class Game1 : Microsoft.Xna.Framework.Game
    {

        #region Enemy Drawing

        /// <summary>
        /// Draws the squid boss with its own animation frame and rotation, tinted by its blue
        /// field. The tint keeps red at 220 and sets green and blue to 255 minus blue: blue 0 gives
        /// (220, 255, 255, alpha), blue 100 gives (220, 155, 155, alpha).
        /// </summary>
        private void drawSquiddyBoss(Enemy enemy, byte alpha, int skin)
        {
            try
            {
                // If the enemy is not a SuperSquid this cast throws, and the catch draws the enemy
                // plainly instead. The catch also takes any exception raised by the Draw call in
                // this block.
                SuperSquid superSquid = (SuperSquid)enemy;

				mSpriteBatch.Draw(superSquid.animation.texture, superSquid.getPosition() + cameraPosition,
					superSquid.animation.getCurrentModuleRect(superSquid.animFrame), new Color((byte)220,
                  (byte)(255 - superSquid.blue), (byte)(255 - superSquid.blue), alpha), superSquid.rotation, new Vector2(superSquid.animation.getModuleWidth() / 2, superSquid.animation.getModuleHeight() / 2),
				1.0f, SpriteEffects.None, 0f);
            }
            catch
            {
                // Fallback draw with a white tint at the given alpha, using the enemy's own
                // animation, frame and rotation.
                mSpriteBatch.Draw(enemy.animation.texture, enemy.getPosition() + cameraPosition,
                    enemy.animation.getCurrentModuleRect(enemy.animFrame), new Color((byte)255, (byte)255, (byte)255, alpha), enemy.rotation, new Vector2(enemy.animation.getModuleWidth() / 2, enemy.animation.getModuleHeight() / 2),
                    1.0f, SpriteEffects.None, 0f);
            }
        }


        /// <summary>
        /// The spinner's count picks one of three per-skin sheets. Counts other than 1, 2 or 3
        /// match no case, and the spinner is not drawn.
        /// </summary>
        private void drawSpinner(Spinner spinner, int skin, byte alpha)
        {
            switch (spinner.count)
            {
                case 1:
                    mSpriteBatch.Draw(aSpinner[skin].texture, spinner.getPosition() + cameraPosition,
                    aSpinner[skin].getCurrentModuleRect(spinner.animFrame), new Color((byte)255, (byte)255, (byte)255, alpha), spinner.rotation, new Vector2(aSpinner[skin].getModuleWidth() / 2, aSpinner[skin].getModuleHeight() / 2),
                    1.0f, SpriteEffects.None, 0f);
                    break;
                case 2:
                    mSpriteBatch.Draw(aSpinner2[skin].texture, spinner.getPosition() + cameraPosition,
                    aSpinner2[skin].getCurrentModuleRect(spinner.animFrame), new Color((byte)255, (byte)255, (byte)255, alpha), spinner.rotation, new Vector2(aSpinner2[skin].getModuleWidth() / 2, aSpinner2[skin].getModuleHeight() / 2),
                    1.0f, SpriteEffects.None, 0f);
                    break;
                case 3:
                    mSpriteBatch.Draw(aSpinner3[skin].texture, spinner.getPosition() + cameraPosition,
                    aSpinner3[skin].getCurrentModuleRect(spinner.animFrame), new Color((byte)255, (byte)255, (byte)255, alpha), spinner.rotation, new Vector2(aSpinner3[skin].getModuleWidth() / 2, aSpinner3[skin].getModuleHeight() / 2),
                    1.0f, SpriteEffects.None, 0f);
                    break;
            }
        }

        /// <summary>
        /// The laser is stretched over a destination rectangle with a white tint, and the whole
        /// texture is the source. Its right edge sits at the laser's X and it extends length pixels
        /// left. It is centred vertically on the laser's Y with the module height: laser at (500,
        /// 300), length 200, module height 20 and camera (0, 0) give the rectangle (300, 290, 200,
        /// 20).
        /// </summary>
        private void drawLaser(Laser laser, byte alpha, int skin)
        {
            mSpriteBatch.Draw(laser.animation.texture,
                new Rectangle((int)(laser.getPositionX()) - laser.length + (int)cameraPosition.X, (int)cameraPosition.Y + (int)laser.getPositionY() - laser.animation.getModuleHeight() / 2, laser.length, laser.animation.getModuleHeight()),
                Color.White);
        }

        /// <summary>
        /// Seekers are drawn from the shared per-skin aEnemy sheet, not from the enemy's own
        /// animation.
        /// </summary>
        private void drawSeeker(Enemy seeker, byte alpha, int skin)
        {
            mSpriteBatch.Draw(aEnemy[skin].texture, seeker.getPosition() + cameraPosition,
                aEnemy[skin].getCurrentModuleRect(seeker.animFrame), new Color((byte)255, (byte)255, (byte)255, alpha), seeker.rotation, new Vector2(aEnemy[skin].getModuleWidth() / 2, aEnemy[skin].getModuleHeight() / 2),
                1.0f, SpriteEffects.None, 0f);
        }

        /// <summary>
        /// A shooting feeder uses the shooting sheet and returns at once, so each call draws
        /// exactly one of the two sheets.
        /// </summary>
        private void drawFeeder(Feeder feeder, byte alpha, int skin)
        {
            if (feeder.Shooting())
            {
                mSpriteBatch.Draw(aFeederShooting[skin].texture, feeder.getPosition() + cameraPosition,
                aFeederShooting[skin].getCurrentModuleRect(feeder.animFrame), new Color((byte)255, (byte)255, (byte)255, alpha), feeder.rotation, new Vector2(aFeederShooting[skin].getModuleWidth() / 2, aFeederShooting[skin].getModuleHeight() / 2),
                1.0f, SpriteEffects.None, 0f);
                return;
            }

            mSpriteBatch.Draw(aFeederFeeding[skin].texture, feeder.getPosition() + cameraPosition,
                aFeederFeeding[skin].getCurrentModuleRect(feeder.animFrame), new Color((byte)255, (byte)255, (byte)255, alpha), feeder.rotation, new Vector2(aFeederFeeding[skin].getModuleWidth() / 2, aFeederFeeding[skin].getModuleHeight() / 2),
                1.0f, SpriteEffects.None, 0f);
        }

        /// <summary>
        /// Bullets use a single whole texture per skin: the source rectangle covers all of
        /// mEnemyShot[skin] and the origin is its centre.
        /// </summary>
        private void drawEnemyBullet(Enemy bullet, byte alpha, int skin)
        {
            mSpriteBatch.Draw(mEnemyShot[skin], bullet.getPosition() + cameraPosition,
                new Rectangle(0, 0, mEnemyShot[skin].Width, mEnemyShot[skin].Height), new Color((byte)255, (byte)255, (byte)255, alpha), bullet.rotation, new Vector2(mEnemyShot[skin].Width / 2, mEnemyShot[skin].Height / 2),
                1.0f, SpriteEffects.None, 0f);
        }

        /// <summary>
        /// Floaters are drawn from the per-skin aCircle sheet at the floater's frame and rotation.
        /// </summary>
        private void drawFloater(Enemy floater, byte alpha, int skin)
        {
            mSpriteBatch.Draw(aCircle[skin].texture, floater.getPosition() + cameraPosition,
                aCircle[skin].getCurrentModuleRect(floater.animFrame), new Color((byte)255, (byte)255, (byte)255, alpha), floater.rotation, new Vector2(aCircle[skin].getModuleWidth() / 2, aCircle[skin].getModuleHeight() / 2),
                1.0f, SpriteEffects.None, 0f);
        }

        /// <summary>
        /// Rods are drawn from the per-skin aRod sheet at the rod's frame and rotation.
        /// </summary>
        private void drawRod(Enemy rod, byte alpha, int skin)
        {
            mSpriteBatch.Draw(aRod[skin].texture, rod.getPosition() + cameraPosition,
                aRod[skin].getCurrentModuleRect(rod.animFrame), new Color((byte)255, (byte)255, (byte)255, alpha), rod.rotation, new Vector2(aRod[skin].getModuleWidth() / 2, aRod[skin].getModuleHeight() / 2),
                1.0f, SpriteEffects.None, 0f);
        }

        /// <summary>
        /// Draws the spring boss: white energy lines from the main core to each of the three
        /// satellite cores, then the four cores, then three shield layers stacked on the main core.
        /// The lines are issued first so the core sprites come after them in the batch.
        /// </summary>
        private void drawSpringyBoss()
        {
            //draw the energy line
            drawing.drawEnergyLine(mainSpringBossCore.getPosition(), SpringBossCore1.getPosition(), Color.White, 20);
            // Width 20 is the same for all three tethers. Each tether starts at the main core.
            drawing.drawEnergyLine(mainSpringBossCore.getPosition(), SpringBossCore2.getPosition(), Color.White, 20);
            // The third tether goes to SpringBossCore3.
            drawing.drawEnergyLine(mainSpringBossCore.getPosition(), SpringBossCore3.getPosition(), Color.White, 20);
            #region cores
            //draw the Springy Boss Cores
            mSpriteBatch.Draw(mCore, mainSpringBossCore.getPosition() + cameraPosition,
               new Rectangle(0, 0, mCore.Width, mCore.Height), new Color((byte)255, (byte)mainSpringBossCore.life, (byte)mainSpringBossCore.life), 0, new Vector2(mCore.Width / 2, mCore.Height / 2),
               1.0f, SpriteEffects.None, 0.0f);
            // Satellite cores redden as damage rises, the opposite of the main core, which reddens
            // as life falls. Damage 0 draws white, damage 155 draws (255, 100, 100). The
            // three-byte Color constructor makes each core opaque.
            mSpriteBatch.Draw(mCore, SpringBossCore1.getPosition() + cameraPosition,
               new Rectangle(0, 0, mCore.Width, mCore.Height), new Color((byte)255, (byte)(255 - SpringBossCore1.damage), (byte)(255 - SpringBossCore1.damage)), 0, new Vector2(mCore.Width / 2, mCore.Height / 2),
               1.0f, SpriteEffects.None, 0.0f);
            // Same damage tint as the first satellite, applied to SpringBossCore2.
            mSpriteBatch.Draw(mCore, SpringBossCore2.getPosition() + cameraPosition,
               new Rectangle(0, 0, mCore.Width, mCore.Height), new Color((byte)255, (byte)(255 - SpringBossCore2.damage), (byte)(255 - SpringBossCore2.damage)), 0, new Vector2(mCore.Width / 2, mCore.Height / 2),
               1.0f, SpriteEffects.None, 0.0f);
            // Same damage tint, applied to SpringBossCore3.
            mSpriteBatch.Draw(mCore, SpringBossCore3.getPosition() + cameraPosition,
               new Rectangle(0, 0, mCore.Width, mCore.Height), new Color((byte)255, (byte)(255 - SpringBossCore3.damage), (byte)(255 - SpringBossCore3.damage)), 0, new Vector2(mCore.Width / 2, mCore.Height / 2),
               1.0f, SpriteEffects.None, 0.0f);

            #endregion

            #region Shields
            // All three shields are centred on the main core and each turns by its own rotation
            // object. They are issued outer, centre, inner, so the inner shield comes last.
            mSpriteBatch.Draw(mShieldOuter, mainSpringBossCore.getPosition() + cameraPosition,
               new Rectangle(0, 0, mShieldOuter.Width, mShieldOuter.Height), Color.White, outershield.rotation, new Vector2(mShieldOuter.Width / 2, mShieldOuter.Height / 2),
               1.0f, SpriteEffects.None, 0.0f);
            // The centre shield turns with middleshield.rotation.
            mSpriteBatch.Draw(mShieldCenter, mainSpringBossCore.getPosition() + cameraPosition,
               new Rectangle(0, 0, mShieldCenter.Width, mShieldCenter.Height), Color.White, middleshield.rotation, new Vector2(mShieldCenter.Width / 2, mShieldCenter.Height / 2),
               1.0f, SpriteEffects.None, 0.0f);
            // The inner shield turns with innershield.rotation.
            mSpriteBatch.Draw(mShieldInner, mainSpringBossCore.getPosition() + cameraPosition,
               new Rectangle(0, 0, mShieldInner.Width, mShieldInner.Height), Color.White, innershield.rotation, new Vector2(mShieldInner.Width / 2, mShieldInner.Height / 2),
               1.0f, SpriteEffects.None, 0.0f);
            #endregion
        }

        /// <summary>
        /// Draws the Ralvo boss: a red tether from the ship to every blade that is non-null and not
        /// in bladeState 2, then the ship on top. The ship is tinted red while isVulnerable is true
        /// and white otherwise.
        /// </summary>
        private void drawRalvoNo01(int elapsedMs)
        {
            foreach (RalvoNo01_Blade blade in ralvoNo01_Ship.blades)
            {
                // Blades in state 2 lose their tether. Null slots in the blade collection are
                // skipped, not dereferenced.
                if (blade != null && blade.bladeState != 2)
                {
                    drawing.drawEnergyLine(blade.getPosition(), ralvoNo01_Ship.getPosition(), Color.Red, 5);
                }
            }
            // The ship is drawn after the tethers, and its sprite is rotated by getRotation about
            // its centre.
            mSpriteBatch.Draw(mBossGon01_Ship, ralvoNo01_Ship.getPosition() + cameraPosition,
                   new Rectangle(0, 0, mBossGon01_Ship.Width, mBossGon01_Ship.Height), (ralvoNo01_Ship.isVulnerable == true) ? Color.Red : Color.White, ralvoNo01_Ship.getRotation(), new Vector2(mBossGon01_Ship.Width / 2, mBossGon01_Ship.Height / 2),
                   1.0f, SpriteEffects.None, 0.0f);

        }

        /// <summary>
        /// The ship sprite is centred on its position and rotated by getRotation.
        /// </summary>
        public void drawQuestionBossShip(int elapsedMs)
        {
            // Vector4 colour components are read on a 0 to 1 scale and clamped, so 255 in each
            // channel gives opaque white.
            mSpriteBatch.Draw(mQuestionBossShip, questionBossShip.getPosition() + cameraPosition,
                new Rectangle(0, 0, mQuestionBossShip.Width, mQuestionBossShip.Height), new Color(new Vector4(255, 255, 255, 255)), questionBossShip.getRotation(), new Vector2(mQuestionBossShip.Width / 2, mQuestionBossShip.Height / 2),
                1.0f, SpriteEffects.None, 0.0f);
        }

        /// <summary>
        /// Draws the question boss base. The outline or player links depend on its state, then the
        /// base sprite comes unrotated.
        /// </summary>
        public void drawQuestionBossBase(int elapsedMs)
        {
            // Corners come from the base position and half the texture size in world coordinates,
            // with no camera offset; every drawEnergyLine call in this file gets world positions.
            // Base at (400, 300) with a 200 by 100 texture gives top-left (300, 250) and
            // bottom-right (500, 350). Width / 2 is integer division, so odd sizes lose half a
            // pixel.
            Vector2 topLeft = new Vector2(questionBossBase.getPositionX() - mQuestionBossBase.Width / 2, questionBossBase.getPositionY() - mQuestionBossBase.Height / 2);
            Vector2 topRight = new Vector2(questionBossBase.getPositionX() + mQuestionBossBase.Width / 2, questionBossBase.getPositionY() - mQuestionBossBase.Height / 2);
            Vector2 bottomLeft = new Vector2(questionBossBase.getPositionX() - mQuestionBossBase.Width / 2, questionBossBase.getPositionY() + mQuestionBossBase.Height / 2);
            Vector2 bottomRight = new Vector2(questionBossBase.getPositionX() + mQuestionBossBase.Width / 2, questionBossBase.getPositionY() + mQuestionBossBase.Height / 2);

            // The order is TL, TR, BL, BR. The outline below walks 0 to 1 to 3 to 2 and back to 0,
            // so it traces the perimeter instead of crossing the diagonals.
            Vector2[] corners = { topLeft, topRight, bottomLeft, bottomRight };
            //drawing the active energy lines
            if (questionBossBase.state == QUESTION_BOSS.FLOATING || questionBossBase.state == QUESTION_BOSS.SHOOTING)
            {
                // Outline drawn while the base is floating or shooting.
                drawing.drawEnergyLine(corners[0], corners[1], Color.Pink, 3);
                drawing.drawEnergyLine(corners[1], corners[3], Color.Pink, 3);
                drawing.drawEnergyLine(corners[3], corners[2], Color.Pink, 3);
                drawing.drawEnergyLine(corners[2], corners[0], Color.Pink, 3);
            }
            // While swapping, corner i is linked to player i. This needs player to hold at least
            // four entries, and empty slots get no line.
            if ((questionBossBase.state == QUESTION_BOSS.SWAPPING))
            {
                for (int i = 0; i < 4; i++)
                {
                    if (player[i] != null)
                    {
                        drawing.drawEnergyLine(corners[i], player[i].getPosition(), Color.Pink, 3);
                    }
                }
            }
            // The base sprite is drawn with rotation 0 about its centre, after the lines.
            mSpriteBatch.Draw(mQuestionBossBase, questionBossBase.getPosition() + cameraPosition,
                new Rectangle(0, 0, mQuestionBossBase.Width, mQuestionBossBase.Height), new Color(new Vector4(255, 255, 255, 255)), 0, new Vector2(mQuestionBossBase.Width / 2, mQuestionBossBase.Height / 2),
                1.0f, SpriteEffects.None, 0.0f);

        }

        /// <summary>
        /// Draws the Simon boss: four coloured nodes, the violet core, glows on lit nodes during
        /// PLAY, a shield while guarded or entering, and entry beams while entering.
        /// </summary>
        public void drawSimonBoss(int elapsedMs)
        {
            // The same node texture serves all four nodes, and only the tint and each node's own
            // position and rotation tell them apart.
            mSpriteBatch.Draw(mSimonBossNode, simonCore.greenNode.getPosition() + cameraPosition,
                new Rectangle(0, 0, mSimonBossNode.Width, mSimonBossNode.Height), Color.Green, simonCore.greenNode.getRotation(), new Vector2(mSimonBossNode.Width / 2, mSimonBossNode.Height / 2),
                1.0f, SpriteEffects.None, 0.0f);
            mSpriteBatch.Draw(mSimonBossNode, simonCore.redNode.getPosition() + cameraPosition,
                new Rectangle(0, 0, mSimonBossNode.Width, mSimonBossNode.Height), Color.Red, simonCore.redNode.getRotation(), new Vector2(mSimonBossNode.Width / 2, mSimonBossNode.Height / 2),
                1.0f, SpriteEffects.None, 0.0f);
            mSpriteBatch.Draw(mSimonBossNode, simonCore.blueNode.getPosition() + cameraPosition,
                new Rectangle(0, 0, mSimonBossNode.Width, mSimonBossNode.Height), Color.Blue, simonCore.blueNode.getRotation(), new Vector2(mSimonBossNode.Width / 2, mSimonBossNode.Height / 2),
                1.0f, SpriteEffects.None, 0.0f);
            mSpriteBatch.Draw(mSimonBossNode, simonCore.yellowNode.getPosition() + cameraPosition,
                new Rectangle(0, 0, mSimonBossNode.Width, mSimonBossNode.Height), Color.Yellow, simonCore.yellowNode.getRotation(), new Vector2(mSimonBossNode.Width / 2, mSimonBossNode.Height / 2),
                1.0f, SpriteEffects.None, 0.0f);

            // The core is issued after the nodes.
            mSpriteBatch.Draw(mSimonBossCore, simonCore.getPosition() + cameraPosition,
               new Rectangle(0, 0, mSimonBossCore.Width, mSimonBossCore.Height), Color.Violet, simonCore.getRotation(), new Vector2(mSimonBossCore.Width / 2, mSimonBossCore.Height / 2),
               1.0f, SpriteEffects.None, 0.0f);
            //simon is active
            if (simonCore.state == SIMON_BOSS.PLAY)
            {
                // Glows use the glow texture in the node's colour at alpha 100, drawn over the
                // node at its rotation. Any number of nodes can glow at once.
                if (simonCore.redNode.isGlowing)
                {
                    mSpriteBatch.Draw(mSimonBossGlow, simonCore.redNode.getPosition() + cameraPosition,
                        new Rectangle(0, 0, mSimonBossGlow.Width, mSimonBossGlow.Height), new Color(255, 0, 0, 100), simonCore.redNode.getRotation(), new Vector2(mSimonBossGlow.Width / 2, mSimonBossGlow.Height / 2),
                        1.0f, SpriteEffects.None, 0.0f);
                }
                if (simonCore.greenNode.isGlowing)
                {
                    mSpriteBatch.Draw(mSimonBossGlow, simonCore.greenNode.getPosition() + cameraPosition,
                        new Rectangle(0, 0, mSimonBossGlow.Width, mSimonBossGlow.Height), new Color(0, 255, 0, 100), simonCore.greenNode.getRotation(), new Vector2(mSimonBossGlow.Width / 2, mSimonBossGlow.Height / 2),
                        1.0f, SpriteEffects.None, 0.0f);
                }
                if (simonCore.blueNode.isGlowing)
                {
                    mSpriteBatch.Draw(mSimonBossGlow, simonCore.blueNode.getPosition() + cameraPosition,
                        new Rectangle(0, 0, mSimonBossGlow.Width, mSimonBossGlow.Height), new Color(0, 0, 255, 100), simonCore.blueNode.getRotation(), new Vector2(mSimonBossGlow.Width / 2, mSimonBossGlow.Height / 2),
                        1.0f, SpriteEffects.None, 0.0f);
                }
                if (simonCore.yellowNode.isGlowing)
                {
                    mSpriteBatch.Draw(mSimonBossGlow, simonCore.yellowNode.getPosition() + cameraPosition,
                        new Rectangle(0, 0, mSimonBossGlow.Width, mSimonBossGlow.Height), new Color(255, 255, 0, 100), simonCore.yellowNode.getRotation(), new Vector2(mSimonBossGlow.Width / 2, mSimonBossGlow.Height / 2),
                        1.0f, SpriteEffects.None, 0.0f);
                }
            }
            // The shield shows whenever the core is not vulnerable and also throughout ENTERING,
            // whatever isVulnerable holds then.
            if ((!simonCore.isVulnerable) || simonCore.state == SIMON_BOSS.ENTERING)
            {
                mSpriteBatch.Draw(mSimonBossShield, simonCore.getPosition() + cameraPosition,
                   new Rectangle(0, 0, mSimonBossShield.Width, mSimonBossShield.Height), Color.Violet, simonCore.getRotation(), new Vector2(mSimonBossShield.Width / 2, mSimonBossShield.Height / 2),
                   1.0f, SpriteEffects.None, 0.0f);
            }

            if (simonCore.state == SIMON_BOSS.ENTERING)
            {
                // During ENTERING each node gets a beam of width 25 to the fixed world point (700,
                // 500), in the node's own colour.
                drawing.drawEnergyLine(simonCore.greenNode.getPosition(), new Vector2(700, 500), Color.Green, 25);
                drawing.drawEnergyLine(simonCore.blueNode.getPosition(), new Vector2(700, 500), Color.Blue, 25);
                drawing.drawEnergyLine(simonCore.redNode.getPosition(), new Vector2(700, 500), Color.Red, 25);
                drawing.drawEnergyLine(simonCore.yellowNode.getPosition(), new Vector2(700, 500), Color.Yellow, 25);
            }

        }

        /// <summary>
        /// States 0 and 3 draw the intact bomb at its live position. State 1 draws the explosion at
        /// explodedPosition. Any other state draws nothing.
        /// </summary>
        private void drawSpiderBomb()
        {
            // States 0 or 3 and state 1 cannot both hold, so each bomb yields at most one sprite.
            foreach (Spider_Boss_Bomb bomb in spiderBossBombList)
            {
                if (bomb.spiderBombState == 0 || bomb.spiderBombState == 3)
                {
                    mSpriteBatch.Draw(mSpiderBossBomb, bomb.getPosition() + cameraPosition,
                        new Rectangle(0, 0, mSpiderBossBomb.Width, mSpiderBossBomb.Height), new Color(new Vector4(255, 255, 255, 255)), bomb.getRotation(), new Vector2(mSpiderBossBomb.Width / 2, mSpiderBossBomb.Height / 2),
                        1.0f, SpriteEffects.None, 0.0f);
                }
                if (bomb.spiderBombState == 1)
                {
                    // The explosion is drawn at explodedPosition instead of the bomb's current
                    // position, with no rotation.
                    mSpriteBatch.Draw(mSpiderBossBombExploded, bomb.explodedPosition + cameraPosition,
                        new Rectangle(0, 0, mSpiderBossBombExploded.Width, mSpiderBossBombExploded.Height), new Color(new Vector4(255, 255, 255, 255)), 0, new Vector2(mSpiderBossBombExploded.Width / 2, mSpiderBossBombExploded.Height / 2),
                        1.0f, SpriteEffects.None, 0.0f);
                }
            }
        }
        /// <summary>
        /// Draws every web in spiderBossWebList at its position.
        /// </summary>
        private void drawSpiderWeb()
        {
            if (spiderBossWebList.Count != 0)
            {
                foreach (Spider_Boss_Web web in spiderBossWebList)
                {
                    // Origin (0, 0) pins the web's top-left corner at its position and turns it
                    // about that corner. The rotation is reduced by a quarter pi, 45 degrees.
                    mSpriteBatch.Draw(mSpiderBossWeb, web.getPosition() + cameraPosition,
                        new Rectangle(0, 0, mSpiderBossWeb.Width, mSpiderBossWeb.Height), new Color(new Vector4(255, 255, 255, 255)), web.getRotation() - MathHelper.PiOver4, new Vector2(0, 0),
                        1.0f, SpriteEffects.None, 0.0f);
                }
            }

        }

        /// <summary>
        /// Draws the spider head first, then its webs, then its bombs, so webs and bombs come after
        /// the head in the batch.
        /// </summary>
        private void drawSpiderBoss()
        {
            mSpriteBatch.Draw(mSpiderBossHead, spiderBossHead.getPosition() + cameraPosition,
                        new Rectangle(0, 0, mSpiderBossHead.Width, mSpiderBossHead.Height), new Color(new Vector4(255, 255, 255, 255)), spiderBossHead.getRotation(), new Vector2(mSpiderBossHead.Width / 2, mSpiderBossHead.Height / 2),
                        1.0f, SpriteEffects.None, 0.0f);
            drawSpiderWeb();
            drawSpiderBomb();
        }

        /// <summary>
        /// The portal that equals activePortal by reference is tinted red and all others white. The
        /// whole texture is drawn, not an animation frame.
        /// </summary>
        private void drawPortal(Portal portal)
        {
            bool isActivePortal = (portal == activePortal);
            Vector2 pos = portal.getPosition();
            Color color;
            if (isActivePortal)
                color = Color.Red;
            else
                color = Color.White;
            mSpriteBatch.Draw(portal.animation.texture, pos + cameraPosition,
                new Rectangle(0, 0, portal.animation.texture.Width, portal.animation.texture.Height), color, 0, new Vector2(portal.animation.texture.Width / 2, portal.animation.texture.Height / 2),
                1.0f, SpriteEffects.None, 0.0f);
        }

        /// <summary>
        /// The boss is drawn in four passes over the same drops, one layer per pass. Every drop's
        /// first layer is issued before any drop's second layer, and so on, so overlapping drops
        /// stack by layer instead of one drop over another.
        /// </summary>
        private void drawBubbleBoss()
        {
            foreach (Drop drop in bubbleBoss.drops)
            {
                drawBossLayer1(drop);
            }
            foreach (Drop drop in bubbleBoss.drops)
            {
                drawBossLayer2(drop);
            }
            foreach (Drop drop in bubbleBoss.drops)
            {
                drawBossLayer3(drop);
            }
            foreach (Drop drop in bubbleBoss.drops)
            {
                // The fourth pass calls drawBossLayer4 for each drop.
                drawBossLayer4(drop);
            }
        }

        /// <summary>
        /// The layer texture is stretched into a square of side twice the drop's texture offset,
        /// centred on the drop. A drop at (100, 80) with offset 16 and camera (0, 0) gives (84, 64,
        /// 32, 32). The int casts truncate toward zero.
        /// </summary>
        private void drawBossLayer1(Drop drop)
        {
            mSpriteBatch.Draw(m1, new Rectangle((int)((drop.getPosition().X) + cameraPosition.X - drop.getTexOffset()),
                (int)((drop.getPosition().Y) + cameraPosition.Y - drop.getTexOffset()),
                (int)(drop.getTexOffset() * 2), (int)(drop.getTexOffset() * 2)), Color.White);
        }

        /// <summary>
        /// Same square as layer 1, filled with texture m2.
        /// </summary>
        private void drawBossLayer2(Drop drop)
        {
            mSpriteBatch.Draw(m2, new Rectangle((int)((drop.getPosition().X) + cameraPosition.X - drop.getTexOffset()),
                (int)((drop.getPosition().Y) + cameraPosition.Y - drop.getTexOffset()),
                (int)(drop.getTexOffset() * 2), (int)(drop.getTexOffset() * 2)), Color.White);


        }

        /// <summary>
        /// Same square as layer 1, filled with texture m3.
        /// </summary>
        private void drawBossLayer3(Drop drop)
        {
            mSpriteBatch.Draw(m3, new Rectangle((int)((drop.getPosition().X) + cameraPosition.X - drop.getTexOffset()),
                (int)((drop.getPosition().Y) + cameraPosition.Y - drop.getTexOffset()),
                (int)(drop.getTexOffset() * 2), (int)(drop.getTexOffset() * 2)), Color.White);
        }
        #endregion
    }
}
