/*
 * Renders every game screen for the Game1 partial class and holds a few gameplay helpers it shares
 * state with. Draw clears the screen, opens one sprite batch, dispatches on gameState to a screen
 * routine and then closes the batch, so the draw helpers rely on that batch already being open. On
 * the in-game path, drawWorld advances the skin cross-fade, calls cameraHandler to recompute
 * cameraPosition from the players' average position, and then draws layers from background to HUD,
 * adding cameraPosition to world positions. Power-ups and objectives appear once numberOfkills
 * passes thresholds that are pushed forward each time they fire.
 */
using System;
using System.Linq;
using System.Security.Cryptography;
using System.Media;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Storage;

namespace Fittest
{
    public partial class Game1 : Microsoft.Xna.Framework.Game
    {
        /// <summary>
        /// Spawns at most one power-up per call, and only once the kill count has strictly passed
        /// nextPowerUpAt.
        /// </summary>
        private void spawnPowerUp()
        {
            if (numberOfkills > nextPowerUpAt)
            {
                int powerUpType = choosePowerUp();
                // The position is uniform over [0, PLAYFIELDX) by [0, PLAYFIELDY) in world
                // coordinates; the camera offset is added only when it is drawn.
                powerUps.Add(new PowerUp(new Vector2((float)(rnd.NextDouble() * SCREEN.PLAYFIELDX), (float)(rnd.NextDouble() * SCREEN.PLAYFIELDY)), powerUpType, ref aPowerUp));
                // The threshold advances from its own value rather than from numberOfkills. With
                // nextPowerUpAt at 36 and kills jumping to 80, this call spawns one and sets 72,
                // and the next call spawns another and sets 108, so skipped thresholds are made up
                // one per call.
                nextPowerUpAt += 36;
            }
        }

        /// <summary>
        /// Picks a uniform random power-up type, rejecting any weapon upgrade that every present
        /// player already holds at rank 2 or more.
        /// </summary>
        private int choosePowerUp()
        {
            // Flags start true and turn false only when a present player is below rank 2. With no
            // players at all they stay true, and the three weapon types are never returned.
            bool allHaveGunRank2 = true;
            bool allHaveLightningRank2 = true;
            bool allHaveMissileRank2 = true;

            int powerUpType = 0;

            // Empty slots are skipped, so only joined players decide which upgrades are still
            // useful.
            for (int i = 0; i < 4; i++)
            {
                if (player[i] != null)
                {
                    if (player[i].getGunRank() < 2)
                        allHaveGunRank2 = false;
                    if (player[i].getLightningRank() < 2)
                        allHaveLightningRank2 = false;
                    if (player[i].getMissileRank() < 2)
                        allHaveMissileRank2 = false;
                }
            }


            // NextDouble is in [0, 1), so truncation gives 0 to COUNT - 1; with COUNT 5, a draw of
            // 0.99 gives 4.95 and then 4.
            powerUpType = (int)(rnd.NextDouble() * POWER_UP.COUNT);

            // Rejection sampling: an excluded type is redrawn, so the remaining types keep equal
            // chances among themselves.
            while (((powerUpType == POWER_UP.MULTISHOT) && (allHaveGunRank2 != false)) || ((powerUpType == POWER_UP.LIGHTNING) && (allHaveLightningRank2 != false)) || ((powerUpType == POWER_UP.MISSILE) && (allHaveMissileRank2 != false)))
                powerUpType = (int)(rnd.NextDouble() * POWER_UP.COUNT);

            return powerUpType;
        }

        /// <summary>
        /// Starts the objective mini-game when kills strictly pass nextObjectiveAt, moving the
        /// threshold 31 kills ahead.
        /// </summary>
        private void spawnObjectives()
        {
            // In a network session the early return happens before the threshold moves, so the
            // condition stays true on every later call but does nothing.
            if (numberOfkills > nextObjectiveAt)
            {
                //Objectives not available in online modes
                if (networkSession != null)
                    return;
                nextObjectiveAt += 31;
                // Setting FLOATING is what makes drawObjectives show the pickup sprite.
                obj.setState(OBJECTIVES.FLOATING);
            }
        }

        /// <summary>
        /// Places the camera so the players' average position sits at screen point (640, 360), then
        /// limits the offset to [-120, 0] in X and [-280, 0] in Y.
        /// </summary>
        protected void cameraHandler()
        {
            int averagePosX = 0;
            int averagePosY = 0;
            int numPlayers = 0;

            // Positions are truncated to int before summing, so the average is whole pixels.
            for (int i = 0; i < 4; i++)
            {
                if (player[i] != null)
                {
                    averagePosX += (int)player[i].getPosition().X;
                    averagePosY += (int)player[i].getPosition().Y;
                    numPlayers++;
                }
            }

            // With no players the sums stay 0, the offset becomes (640, 360), and the clamps below
            // bring it to (0, 0).
            if (numPlayers != 0) averagePosX = averagePosX / numPlayers;
            if (numPlayers != 0) averagePosY = averagePosY / numPlayers;


            // Draw code uses screen = world + cameraPosition, so this maps the average onto the
            // centre. For example, average (900, 500) gives (-260, -140), which the X clamp turns
            // into (-120, -140).
            cameraPosition.X = 640 - averagePosX;
            cameraPosition.Y = 360 - averagePosY;
            // Zero is the upper limit, so the view never moves past the left or top edge of world
            // coordinate 0.
            if (cameraPosition.X > 0) cameraPosition.X = 0;
            if (cameraPosition.Y > 0) cameraPosition.Y = 0;
            // The lower limits stop scrolling at world X 120 and Y 280 as the screen's top-left
            // corner.
            if (cameraPosition.X < -120f) cameraPosition.X = -120f;
            if (cameraPosition.Y < -280f) cameraPosition.Y = -280f;
        }

        /// <summary>
        /// Draws the game from background to foreground
        /// </summary>
        /// <param name="gameTime">Provides a snapshot of timing values.</param>
        protected override void Draw(GameTime gameTime)
        {
            // Every screen is drawn inside one Begin/End pair. A gameState with no case leaves
            // only the black clear.
            graphics.GraphicsDevice.Clear(Color.Black);
            // Deferred sorting draws sprites in call order, so the order of calls in each routine
            // is the layering. NonPremultiplied blending takes the alpha in each Color as straight
            // alpha, which the fades and translucent HUD parts depend on.
            mSpriteBatch.Begin(SpriteSortMode.Deferred, BlendState.NonPremultiplied);
            switch (gameState)
            {

                case (int)GAMESTATES.LOADING:

                    drawLoading();
                    break;

                case (int)GAMESTATES.HELP:

                    drawHelp();
                    break;

                case (int)GAMESTATES.IGM:

                    drawIGM();
                    break;

                case (int)GAMESTATES.CONGRATULATIONS:

                    drawCongrat();
                    break;

                case (int)GAMESTATES.CONFIRMATION:

                    drawConfirm();
                    break;

                case (int)GAMESTATES.LOGOS:

                    drawLogos();
                    break;

                case (int)GAMESTATES.GALLERY:

                    drawGallery();
                    break;

                case (int)GAMESTATES.MENU:

                    // The menu also shows the temporary message, so messages set outside the game
                    // are visible there.
                    drawMenu(curMenu, curItem);
                    drawTempMessage();
                    break;

                case (int)GAMESTATES.NAME_ENTRY:

                    drawNameEntry();
                    break;

                case (int)GAMESTATES.INGAME:

                    drawWorld(gameTime);
                    break;

                case (int)GAMESTATES.HIGHSCORES:

                    drawHighScores();
                    break;
            }
            // End must come after every helper has queued its sprites; drawing after it would fail
            // because the batch is closed.
            mSpriteBatch.End();
            base.Draw(gameTime);
        }

        /// <summary>
        /// Draws the name-entry prompt, the name typed so far and a 26-cell letter grid for
        /// selection with curItem.
        /// </summary>
        private void drawNameEntry()
        {
            drawString("ENTER NAME - A TO SELECT, B TO ERASE", 640, (int)fontMap.getStringHeight("a") + 20 + SCREEN.SAFE_ZONE_TOP, 0);
            drawString(recordPlayerName, 640, 154, 0);
            drawString("PRESS START TO CONTINUE", 640, SCREEN.SCR_H - (int)fontMap.getStringHeight("a") - SCREEN.SAFE_ZONE_TOP, 0);
            for (int row = 0; row < 3; row++)
            {
                int column = 0;
                // Rows 0 and 1 hold 10 cells and row 2 holds 6, so indices run 0 to 25 and
                // alphabet needs at least 26 characters, or Substring throws.
                while (column < ((row != 2) ? 10 : 6))
                {
                    // The cell index 10 * row + column is the same numbering curItem uses, so the
                    // highlight follows the selection. Cells are 50 pixels apart, starting at x =
                    // 415 and y = 260.
                    drawString(alphabet.Substring(10 * row + column, 1), column * 50 + 640 - 225, row * 50 + 360 - 100, 0, curItem == 10 * row + column ? new Color(0, 0, 139) : Color.White);
                    column++;
                }
            }
        }

        /// <summary>
        /// Shows a darkened menu background, a dimmed emblem and the first ten high-score entries.
        /// </summary>
        private void drawHighScores()
        {
            mSpriteBatch.Draw(mMenuBackground, new Rectangle(0, 0, SCREEN.SCR_W, SCREEN.SCR_H), new Color(100, 100, 100));
            mSpriteBatch.Draw(mEscudo, new Rectangle(640 - mEscudo.Width / 2, 360 - mEscudo.Height / 2, mEscudo.Width, mEscudo.Height), new Color(20, 20, 20));

            drawString("HIGSCORES", 360, 104, 0, Color.DarkGray);
            drawString("TOP TEN", 200, 154, 0);

            // Loading is lazy. If the loaded table still has a Count of 0, the file is read again
            // on every frame while this screen is shown.
            if (highScoreData.Count == 0)
            {
                highScoreData = LoadHighScores(HighScoresFilename);
            }

            // The label runs from 1 to 10 while the arrays are read from index 0 to 9, so both
            // PlayerName and Score need at least ten entries. Rows fall at y = 210 to 660 in steps
            // of 50.
            for (int i = 1; i < 11; i++)
            {
                drawString(i + "-) ", 300, 160 + i * 50, 2);
                drawString(highScoreData.PlayerName[i - 1], 350, 160 + i * 50, 1);
                drawString("" + highScoreData.Score[i - 1], 600, 160 + i * 50, 1);
            }

            drawString("PRESS START TO CONTINUE", 400, 700, 1);
        }

        /// <summary>
        /// Draws the playfield, advancing a cross-fade between skins when one is in progress. Each
        /// frame adds 3 to skinSwitchStep, so a fade lasts 85 frames (255 / 3) before nextSkin
        /// becomes currentSkin.
        /// </summary>
        private void drawWorld(GameTime gameTime)
        {

            if (switchingSkins == true)
                skinSwitchStep += 3;
            // When the step reaches 255 it resets in the same frame, so that frame already takes
            // the normal branch with the new skin.
            if (skinSwitchStep >= 255)
            {
                skinSwitchStep = 0;
                switchingSkins = false;
                currentSkin = nextSkin;
            }

            // The camera is updated before any layer is drawn, so every layer of a frame shares
            // one offset.
            cameraHandler();

            if (switchingSkins != true)
            {
                // Call order is draw order, from background through enemies, bosses, shots and
                // pickups up to the hero and HUD on top.
                drawBackGround(currentSkin, 255);
                drawEnemies(currentSkin, 255);
                if (bubbleBoss != null) drawBubbleBoss();
                if (mainSpringBossCore.isActive) drawSpringyBoss();
                if (portal1.isActive){ drawPortal(portal1); drawPortal(activator1);}
                if (portal2.isActive){ drawPortal(portal2); drawPortal(activator2);}
                if (portal3.isActive){ drawPortal(portal3); drawPortal(activator3);}
                if (portal4.isActive){ drawPortal(portal4); drawPortal(activator4);}
                if (ralvoNo01_Ship != null && ralvoNo01_Ship.isActive) drawRalvoNo01(gameTime.ElapsedGameTime.Milliseconds);
                if (spiderBossHead != null && spiderBossHead.isActive) drawSpiderBoss();
                // The Simon boss is drawn only while all four nodes exist and are active.
                if (simonCore.redNode != null && simonCore.redNode.isActive &&
                    simonCore.yellowNode != null && simonCore.yellowNode.isActive &&
                    simonCore.greenNode != null && simonCore.greenNode.isActive &&
                    simonCore.blueNode != null && simonCore.blueNode.isActive
                    ) drawSimonBoss(sysTime.ElapsedGameTime.Milliseconds);
                if (questionBossBase != null) drawQuestionBossBase(gameTime.ElapsedGameTime.Milliseconds);
                if (questionBossShip != null) drawQuestionBossShip(gameTime.ElapsedGameTime.Milliseconds);
                drawLightning();
                drawBullets(currentSkin, 255);
                drawPowerUps(currentSkin, 255);
                drawObjectives(currentSkin, 255);
                drawTempMessage();
                drawChaffs(currentSkin, 255);
                drawHero(currentSkin, 255);
                drawHud(gameTime);
            }
            else
            {
                // During a fade the step is 3 to 252, so the two alphas always sum to 255. Layers
                // drawn twice, once per skin, blend from old to new.
                drawBackGround(currentSkin, (byte)(255 - skinSwitchStep));
                drawBackGround(nextSkin, (byte)(skinSwitchStep));
                drawEnemies(currentSkin, (byte)(255 - skinSwitchStep));
                drawEnemies(nextSkin, (byte)(skinSwitchStep));
                drawTempMessage();
                drawBullets(currentSkin, (byte)(255 - skinSwitchStep));
                drawBullets(nextSkin, (byte)(skinSwitchStep));
                // Power-ups and the bubble boss keep full opacity during the fade. Portals,
                // lightning and most bosses are not drawn in this branch.
                drawPowerUps(currentSkin, 255);
                drawObjectives(currentSkin, (byte)(255 - skinSwitchStep));
                if (bubbleBoss != null) drawBubbleBoss();
                drawChaffs(currentSkin, (byte)(255 - skinSwitchStep));
                drawHero(currentSkin, (byte)(255 - skinSwitchStep));
                drawHero(nextSkin, (byte)(skinSwitchStep));
                drawHud(gameTime);
            }
        }

        /// <summary>
        /// Each chaff reuses the player texture at a fixed alpha of 50, rotated about its centre by
        /// PiOver2 - atan2(vy, -vx). Moving right (vx 1, vy 0) gives Pi/2 - Pi = -Pi/2.
        /// </summary>
        protected void drawChaffs(int skin, byte alpha)
        {
            foreach (Player chaff in chaffList)
            {
                mSpriteBatch.Draw(mPlayer[skin], chaff.getPosition() + cameraPosition, new Rectangle(0, 0, mPlayer[skin].Width, mPlayer[skin].Height), new Color(255, 255, 255, 50), (float)(MathHelper.PiOver2 - Math.Atan2(chaff.getSpeedY(), -chaff.getSpeedX())), new Vector2(mPlayer[skin].Width / 2, mPlayer[skin].Height / 2), 1f, SpriteEffects.None, 0f);
            }
        }


        /// <summary>
        /// The message is centred on screen, and its colour takes its RGB from the message and the
        /// alpha from tempMessage.alpha, which lets it fade.
        /// </summary>
        private void drawTempMessage()
        {
            if (tempMessage != null && tempMessage.isDisplayed == true)
            {
                drawString(tempMessage.text, 640, 360, 0, new Color(tempMessage.col.R, tempMessage.col.G, tempMessage.col.B, tempMessage.alpha));
            }
        }

        /// <summary>
        /// Shows the objective by state: the pickup sprite while floating, then text for the
        /// countdown, the timed attempt and the result. Only the floating sprite uses alpha.
        /// </summary>
        protected void drawObjectives(int skin, byte alpha)
        {
            switch (obj.getState())
            {
                case ((int)OBJECTIVES.FLOATING):
                    mSpriteBatch.Draw(aObj.texture, obj.getPosition() + cameraPosition, aObj.getCurrentModuleRect(obj.animFrame), new Color((byte)255, (byte)255, (byte)255, alpha), obj.rotation, new Vector2(aObj.getModuleWidth() / 2, aObj.getModuleHeight() / 2), 1f, SpriteEffects.None, 0f);
                    break;
                case ((int)OBJECTIVES.COUNTDOWN):

                    drawString("PLAYER " + obj.getPlayerNumber(), 640, 450, 0);
                    drawString(obj.getDebriefing(), 640, 500, 0);

                    // Integer division rounds the remaining time toward zero and then adds 1. With
                    // 2500 ms remaining this shows 3, and with 999 ms it shows 1, so 0 is never
                    // displayed while time is left.
                    int secondsToStart = 1 + (OBJECTIVES.COUNTDOWN_TIME_START - obj.timer) / 1000;

                    drawString("START IN " + secondsToStart, 640, 550, 0);
                    break;
                case ((int)OBJECTIVES.PLAYING):
                    drawString(obj.getDebriefing(), 640, 500, 0);
                    drawString("PLAYER " + obj.getPlayerNumber(), 640, 450, 0);
                    // The same formula is used against WIN_TIME, and the singular wording is used
                    // only when the value is exactly 1.
                    int secondsLeft = 1 + (OBJECTIVES.WIN_TIME - obj.timer) / 1000;
                    drawString(secondsLeft + ((secondsLeft != 1) ? " SECONDS LEFT" : " SECOND LEFT"), 640, 550, 0);
                    break;
                case ((int)OBJECTIVES.WIN):
                    drawString("PLAYER " + obj.getPlayerNumber() + " SUCCEDED", 640, 450, 0);
                    break;
                case ((int)OBJECTIVES.LOSE):
                    drawString("PLAYER " + obj.getPlayerNumber() + " FAILED", 640, 450, 0);
                    break;
                default:
                    break;

            }
        }

        /// <summary>
        /// Draws each power-up centred on its position, with the texture chosen by type, so types
        /// must stay valid indices into mPowerUp.
        /// </summary>
        protected void drawPowerUps(int skin, byte alpha)
        {
            foreach (PowerUp powerUp in powerUps)
            {
                // A flashing power-up gets a new random alpha every frame, which makes it flicker;
                // others use the alpha passed in.
                byte powerUpAlpha = powerUp.flashing == true ? (byte)(nextRandom() * 255) : alpha;
                mSpriteBatch.Draw(mPowerUp[powerUp.getType()], powerUp.getPosition() + cameraPosition, new Rectangle(0, 0, mPowerUp[powerUp.getType()].Width, mPowerUp[powerUp.getType()].Height), new Color((byte)255, (byte)255, (byte)255, powerUpAlpha), 0f, new Vector2(mPowerUp[powerUp.getType()].Width / 2, mPowerUp[powerUp.getType()].Height / 2), 1f, SpriteEffects.None, 0f);
            }
        }

        /// <summary>
        /// Draws the HUD in screen coordinates, without the camera offset. It places edge arrows
        /// pointing to an off-screen super squid, top and bottom panels for score, multiplier,
        /// lives and bombs, and a corner panel with a warp gauge for each present player.
        /// </summary>
        protected void drawHud(GameTime gameTime)
        {
            // arrowPos is shared by the four tests below, but each one sets both coordinates, so
            // no value carries over between them.
            Vector2 arrowPos = new Vector2();
            // The visible world spans -cameraPosition to -cameraPosition plus the screen size.
            // Each edge is tested on its own, so a squid beyond a corner gets two arrows.
            if (isSuperSquidOnStage)
            {
                // Off the left edge, the arrow is pinned to the left safe-zone line, with Y
                // following the squid's screen Y clamped to the safe zone, and is rotated by Pi.
                if(superSquidPosition.X < (-cameraPosition.X))
                {
                    arrowPos.X = SCREEN.SAFE_ZONE_LEFT;
                    arrowPos.Y = superSquidPosition.Y + cameraPosition.Y;
                    if(arrowPos.Y < SCREEN.SAFE_ZONE_TOP)
                        arrowPos.Y = SCREEN.SAFE_ZONE_TOP;
                    if(arrowPos.Y > SCREEN.SCR_H - SCREEN.SAFE_ZONE_TOP)
                        arrowPos.Y = SCREEN.SCR_H - SCREEN.SAFE_ZONE_TOP;

                    mSpriteBatch.Draw(mArrow, arrowPos,
                                    new Rectangle(0, 0, mArrow.Width, mArrow.Height),
                                    Color.White, MathHelper.Pi, new Vector2(mArrow.Width / 2, mArrow.Height / 2),
                                    1f, SpriteEffects.None, 0f);
                }
                // Off the top, the arrow is pinned to the top safe-zone line, with X clamped the
                // same way, and is rotated by -Pi/2.
                if(superSquidPosition.Y < (-cameraPosition.Y))
                {
                    arrowPos.Y = SCREEN.SAFE_ZONE_TOP;
                    arrowPos.X = superSquidPosition.X + cameraPosition.X;
                    if(arrowPos.X < SCREEN.SAFE_ZONE_LEFT)
                        arrowPos.X = SCREEN.SAFE_ZONE_LEFT;
                    if(arrowPos.X > SCREEN.SCR_W - SCREEN.SAFE_ZONE_LEFT)
                        arrowPos.X = SCREEN.SCR_W - SCREEN.SAFE_ZONE_LEFT;

                    mSpriteBatch.Draw(mArrow, arrowPos,
                                    new Rectangle(0, 0, mArrow.Width, mArrow.Height),
                                    Color.White, -MathHelper.PiOver2, new Vector2(mArrow.Width / 2, mArrow.Height / 2),
                                    1f, SpriteEffects.None, 0f);
                }
                // Off the right edge, the arrow is mirrored to the right safe-zone line with no
                // rotation.
                if(superSquidPosition.X > (-cameraPosition.X + SCREEN.SCR_W))
                {
                    arrowPos.X = SCREEN.SCR_W - SCREEN.SAFE_ZONE_LEFT;
                    arrowPos.Y = superSquidPosition.Y + cameraPosition.Y;
                    if(arrowPos.Y < SCREEN.SAFE_ZONE_TOP)
                        arrowPos.Y = SCREEN.SAFE_ZONE_TOP;
                    if(arrowPos.Y > SCREEN.SCR_H - SCREEN.SAFE_ZONE_TOP)
                        arrowPos.Y = SCREEN.SCR_H - SCREEN.SAFE_ZONE_TOP;

                    mSpriteBatch.Draw(mArrow, arrowPos,
                                    new Rectangle(0, 0, mArrow.Width, mArrow.Height),
                                    Color.White, 0, new Vector2(mArrow.Width / 2, mArrow.Height / 2),
                                    1f, SpriteEffects.None, 0f);
                }
                // Below the screen, the arrow is pinned to the bottom safe-zone line and is
                // rotated by Pi/2.
                if(superSquidPosition.Y > (-cameraPosition.Y + SCREEN.SCR_H))
                {
                    arrowPos.Y = SCREEN.SCR_H - SCREEN.SAFE_ZONE_TOP;
                    arrowPos.X = superSquidPosition.X + cameraPosition.X;
                    if(arrowPos.X < SCREEN.SAFE_ZONE_LEFT)
                        arrowPos.X = SCREEN.SAFE_ZONE_LEFT;
                    if(arrowPos.X > SCREEN.SCR_W - SCREEN.SAFE_ZONE_LEFT)
                        arrowPos.X = SCREEN.SCR_W - SCREEN.SAFE_ZONE_LEFT;

                    mSpriteBatch.Draw(mArrow, arrowPos,
                                    new Rectangle(0, 0, mArrow.Width, mArrow.Height),
                                    Color.White, MathHelper.PiOver2, new Vector2(mArrow.Width / 2, mArrow.Height / 2),
                                    1f, SpriteEffects.None, 0f);
                }
            }

            // The top panel is drawn at alpha 200, so the playfield shows through it.
            mSpriteBatch.Draw(mHud, new Rectangle(640 - mHud.Width / 2, SCREEN.SAFE_ZONE_TOP, mHud.Width, mHud.Height), new Color(255, 255, 255, 200));
            drawString("" + score.getScore(), 640, (int)fontMap.getStringHeight("A") / 2 + 3 + SCREEN.SAFE_ZONE_TOP, 0);

            mSpriteBatch.Draw(mBottomHud, new Vector2(640 - mBottomHud.Width / 2, SCREEN.SCR_H - SCREEN.SAFE_ZONE_TOP), new Color(255, 255, 255, 200));
            // lifePool is truncated to an int, and negative values are shown as 0.
            drawString(((int)lifePool) >= 0 ? ((int)lifePool).ToString() : "0", 619, SCREEN.SCR_H - SCREEN.SAFE_ZONE_TOP + 13, 0);
            drawString((availableBombs).ToString(), 682, SCREEN.SCR_H - SCREEN.SAFE_ZONE_TOP + 13, 0);
            drawString("" + score.multiplier, 640, 122, 0);

            // The score gauge is 160 pixels wide at a percentage of 1, and its red channel scales
            // with it. At 0.5 it is 80 pixels wide with red 127.
            mSpriteBatch.Draw(mGauge, new Rectangle(640 - mHud.Width / 2 + 22, 91,
                    (int)(160 * score.getPercentage()), mGauge.Height + 2),
                    new Color((byte)((255f) * score.getPercentage()), (byte)10, (byte)10, (byte)255));

            // Multiplying before dividing keeps small values: a warpPower of 500 gives 129 * 500 /
            // 1000 = 64 pixels. Each slot has its own corner and gauge colour.
            if(player[0] != null)
            {
                mSpriteBatch.Draw(mPlayerHud, new Rectangle(SCREEN.SAFE_ZONE_LEFT, SCREEN.SAFE_ZONE_TOP, mPlayerHud.Width, mPlayerHud.Height),
                               new Color(255, 255, 255, 150));
                mSpriteBatch.Draw(mGauge, new Rectangle(107, 71, 129 * player[0].warpPower / 1000, 9),
                    new Color(255, 255, 0, 150));
            }
            if(player[1] != null)
            {
                mSpriteBatch.Draw(mPlayerHud, new Rectangle(SCREEN.SCR_W - mPlayerHud.Width - SCREEN.SAFE_ZONE_LEFT, SCREEN.SAFE_ZONE_TOP, mPlayerHud.Width, mPlayerHud.Height),
                    new Color(255, 255, 255, 150));
                mSpriteBatch.Draw(mGauge, new Rectangle(SCREEN.SCR_W - mPlayerHud.Width - SCREEN.SAFE_ZONE_LEFT + 11, 71, 129 * player[1].warpPower / 1000, 9),
                    new Color(0, 255, 0, 150));
            }
            if(player[2] != null)
            {
                mSpriteBatch.Draw(mPlayerHud, new Rectangle(SCREEN.SAFE_ZONE_LEFT, SCREEN.SCR_H - mPlayerHud.Height - SCREEN.SAFE_ZONE_TOP, mPlayerHud.Width, mPlayerHud.Height),
                    new Color(255, 255, 255, 150));
                mSpriteBatch.Draw(mGauge, new Rectangle(107, SCREEN.SCR_H - mPlayerHud.Height - SCREEN.SAFE_ZONE_TOP + 17, 129 * player[2].warpPower / 1000, 9),
                    new Color(0, 0, 255, 150));
            }
            if(player[3] != null)
            {
                mSpriteBatch.Draw(mPlayerHud, new Rectangle(SCREEN.SCR_W - mPlayerHud.Width - SCREEN.SAFE_ZONE_LEFT, SCREEN.SCR_H - mPlayerHud.Height - SCREEN.SAFE_ZONE_TOP, mPlayerHud.Width, mPlayerHud.Height),
                    new Color(255, 255, 255, 150));
                mSpriteBatch.Draw(mGauge, new Rectangle(SCREEN.SCR_W - mPlayerHud.Width - SCREEN.SAFE_ZONE_LEFT + 11, SCREEN.SCR_H - mPlayerHud.Height - SCREEN.SAFE_ZONE_TOP + 17, 129 * player[3].warpPower / 1000, 9),
                    new Color(255, 0, 0, 150));
            }
        }

        /// <summary>
        /// Shows a loading screen with a percentage taken from loadCounter against 68 steps.
        /// </summary>
        protected void drawLoading()
        {
            mSpriteBatch.Draw(mMenuBackground, new Rectangle(0, 0, SCREEN.SCR_W, SCREEN.SCR_H), new Color(100, 100, 100));
            mSpriteBatch.Draw(mEscudo, new Rectangle(640 - mEscudo.Width / 2, 360 - mEscudo.Height / 2, mEscudo.Width, mEscudo.Height), new Color(20, 20, 20));
            drawString("LOADING", 640, 360, 0);
            // This is integer arithmetic, so a loadCounter of 34 shows 50% and 67 shows 98%.
            drawString("" + 100 * loadCounter / 68 + "%", 640, 380, 0);
            // loadCounter is also written to the console on every frame this screen is drawn.
            Console.WriteLine(loadCounter);
        }

        /// <summary>
        /// Repeats drawHud's layout with fixed sample values and full gauges, then adds yellow
        /// labels. Position changes in drawHud need matching changes here for the help screen to
        /// line up.
        /// </summary>
        protected void drawHelp()
        {
            mSpriteBatch.Draw(mMenuBackground, new Rectangle(0, 0, SCREEN.SCR_W, SCREEN.SCR_H), new Color(100, 100, 100));
            mSpriteBatch.Draw(mEscudo, new Rectangle(640 - mEscudo.Width / 2, 360 - mEscudo.Height / 2, mEscudo.Width, mEscudo.Height), new Color(20, 20, 20));
            mSpriteBatch.Draw(mHud, new Rectangle(640 - mHud.Width / 2, SCREEN.SAFE_ZONE_TOP, mHud.Width, mHud.Height), new Color(255, 255, 255, 200));
            drawString("0", 640, (int)fontMap.getStringHeight("A") / 2 + 3 + SCREEN.SAFE_ZONE_TOP, 0);
            mSpriteBatch.Draw(mBottomHud, new Vector2(640 - mBottomHud.Width / 2, SCREEN.SCR_H - SCREEN.SAFE_ZONE_TOP), new Color(255, 255, 255, 200));
            drawString("3", 619, SCREEN.SCR_H - SCREEN.SAFE_ZONE_TOP + 13, 0);
            drawString("3", 682, SCREEN.SCR_H - SCREEN.SAFE_ZONE_TOP + 13, 0);
            drawString("1", 640, 122, 0);
            // The width is fixed at half of the 160-pixel gauge, but the colour still comes from
            // the live score percentage.
            mSpriteBatch.Draw(mGauge, new Rectangle(640 - mHud.Width / 2 + 22, 91, 80, mGauge.Height + 2), new Color((byte)((255f) * score.getPercentage()), (byte)10, (byte)10, (byte)255));
            mSpriteBatch.Draw(mPlayerHud, new Rectangle(SCREEN.SAFE_ZONE_LEFT, SCREEN.SAFE_ZONE_TOP, mPlayerHud.Width, mPlayerHud.Height), new Color(255, 255, 255, 150));
            mSpriteBatch.Draw(mGauge, new Rectangle(107, 71, 129, 9), new Color(255, 255, 0, 150));
            mSpriteBatch.Draw(mPlayerHud, new Rectangle(SCREEN.SCR_W - mPlayerHud.Width - SCREEN.SAFE_ZONE_LEFT, SCREEN.SAFE_ZONE_TOP, mPlayerHud.Width, mPlayerHud.Height), new Color(255, 255, 255, 150));
            mSpriteBatch.Draw(mGauge, new Rectangle(SCREEN.SCR_W - mPlayerHud.Width - SCREEN.SAFE_ZONE_LEFT + 11, 71, 129, 9), new Color(0, 255, 0, 150));
            mSpriteBatch.Draw(mPlayerHud, new Rectangle(SCREEN.SAFE_ZONE_LEFT, SCREEN.SCR_H - mPlayerHud.Height - SCREEN.SAFE_ZONE_TOP, mPlayerHud.Width, mPlayerHud.Height), new Color(255, 255, 255, 150));
            mSpriteBatch.Draw(mGauge, new Rectangle(107, SCREEN.SCR_H - mPlayerHud.Height - SCREEN.SAFE_ZONE_TOP + 17, 129, 9), new Color(0, 0, 255, 150));
            mSpriteBatch.Draw(mPlayerHud, new Rectangle(SCREEN.SCR_W - mPlayerHud.Width - SCREEN.SAFE_ZONE_LEFT, SCREEN.SCR_H - mPlayerHud.Height - SCREEN.SAFE_ZONE_TOP, mPlayerHud.Width, mPlayerHud.Height), new Color(255, 255, 255, 150));
            mSpriteBatch.Draw(mGauge, new Rectangle(SCREEN.SCR_W - mPlayerHud.Width - SCREEN.SAFE_ZONE_LEFT + 11, SCREEN.SCR_H - mPlayerHud.Height - SCREEN.SAFE_ZONE_TOP + 17, 129, 9), new Color(255, 0, 0, 150));
            // Labels at the left safe-zone edge pass 1 and those at the right edge pass 2 as
            // drawString's last argument.
            drawString("Player 1", SCREEN.SAFE_ZONE_LEFT, SCREEN.SAFE_ZONE_TOP + 2 * mPlayerHud.Height, 1, Color.Yellow);
            drawString("Player 2", SCREEN.SCR_W - SCREEN.SAFE_ZONE_LEFT, SCREEN.SAFE_ZONE_TOP + 2 * mPlayerHud.Height, 2, Color.Yellow);
            drawString("Player 3", SCREEN.SAFE_ZONE_LEFT, SCREEN.SCR_H - SCREEN.SAFE_ZONE_TOP - 2 * mPlayerHud.Height - (int)fontMap.getStringHeight("A"), 1, Color.Yellow);
            drawString("Player 4", SCREEN.SCR_W - SCREEN.SAFE_ZONE_LEFT, SCREEN.SCR_H - SCREEN.SAFE_ZONE_TOP - 2 * mPlayerHud.Height - (int)fontMap.getStringHeight("A"), 2, Color.Yellow);
            drawString("ENERGY", SCREEN.SAFE_ZONE_LEFT, SCREEN.SAFE_ZONE_TOP + 2 * mPlayerHud.Height + (int)fontMap.getStringHeight("A"), 1, Color.Yellow);
            drawString("ENERGY", SCREEN.SCR_W - SCREEN.SAFE_ZONE_LEFT, SCREEN.SAFE_ZONE_TOP + 2 * mPlayerHud.Height + (int)fontMap.getStringHeight("A"), 2, Color.Yellow);
            drawString("ENERGY", SCREEN.SAFE_ZONE_LEFT, SCREEN.SCR_H - SCREEN.SAFE_ZONE_TOP - 2 * mPlayerHud.Height, 1, Color.Yellow);
            drawString("ENERGY", SCREEN.SCR_W - SCREEN.SAFE_ZONE_LEFT, SCREEN.SCR_H - SCREEN.SAFE_ZONE_TOP - 2 * mPlayerHud.Height, 2, Color.Yellow);
            drawString("Score", 680, (int)fontMap.getStringHeight("A") / 2 + 3 + SCREEN.SAFE_ZONE_TOP, 1, Color.Yellow);
            drawString("multiplier", 640, 162, 0, Color.Yellow);
            drawString("Lives   Bombs", 640, SCREEN.SCR_H - 104, 0, Color.Yellow);
            drawString("Press back to return to menu", 640, 360, 0);
        }

        /// <summary>
        /// Stretches the whole background texture over the playfield-sized rectangle starting at
        /// the camera offset, so the texture's own size does not matter.
        /// </summary>
        protected void drawBackGround(int skin, byte alpha)
        {
            mSpriteBatch.Draw(mBackground[skin], new Rectangle((int)cameraPosition.X, (int)cameraPosition.Y, SCREEN.PLAYFIELDX, SCREEN.PLAYFIELDY),
                new Rectangle(0, 0, mBackground[skin].Width, mBackground[skin].Height), new Color((byte)255, (byte)255, (byte)255, alpha));
        }

        /// <summary>
        /// Draws a bead with its own animation and colour, ignoring skin and the fade alpha. The
        /// cast throws if the enemy is not a Bead, so it is only reached through the BEAD case.
        /// </summary>
        private void drawBead(Enemy enemy)
        {
            Bead bead = (Bead)enemy;
            mSpriteBatch.Draw(bead.animation.texture, bead.getPosition() + cameraPosition,
                    bead.animation.getCurrentModuleRect(bead.animFrame), bead.col,
                    bead.rotation, new Vector2(bead.animation.getModuleWidth() / 2,
                    bead.animation.getModuleHeight() / 2), 1f, SpriteEffects.None, 0f);
        }

        /// <summary>
        /// Dispatches each enemy to its draw routine by the value of getName. During a skin fade
        /// this runs once for each skin, so every enemy is drawn twice.
        /// </summary>
        protected void drawEnemies(int skin, byte alpha)
        {
            // Types without a case fall through to drawThing.
            foreach (Enemy curEnemy in enemies)
            {
                switch (curEnemy.getName())
                {
                    case ((int)ENEMIES.PRISM_BOSS):
                        drawPrismBoss(curEnemy, alpha, skin);
                        break;
                    case ((int)ENEMIES.PRISM_ORB):
                        drawPrismOrb(curEnemy, alpha, skin);
                        break;
                    case ((int)ENEMIES.PRISM_WALL):
                        drawPrismWall(curEnemy, alpha, skin);
                        break;
                    case ((int)ENEMIES.SQUIDDY):
                        drawSquid(curEnemy, alpha, skin);
                        break;
                    case ((int)ENEMIES.BEAD):
                        drawBead(curEnemy);
                        break;
                    case ((int)ENEMIES.ABSORBER):
                        drawAbsorber(curEnemy, alpha, skin);
                        break;
                    case ((int)ENEMIES.BOUNCER):
                        drawBouncer(curEnemy, alpha, skin);
                        break;
                    case ((int)ENEMIES.LEECH):
                        drawLeech(curEnemy, alpha, skin);
                        break;
                    case ((int)ENEMIES.DRONE):
                        drawDrone(curEnemy, alpha, skin);
                        break;
                    case ((int)ENEMIES.BOSS_HIVE):
                        drawHiveBoss(curEnemy, alpha, skin);
                        break;
                    case ((int)ENEMIES.SEEKER):
                        drawSeeker(curEnemy, alpha, skin);
                        break;
                    case ((int)ENEMIES.ENEMY_FIRE):
                        drawEnemyFire(curEnemy, alpha, skin);
                        break;
                    case ((int)ENEMIES.SHRINKER):
                        drawShrinker(curEnemy, alpha, skin);
                        break;
                    // Laser, Spinner and Feeder are cast to their types, so an enemy whose name
                    // does not match its class would throw here.
                    case ((int)ENEMIES.LASER):
                        drawLaser((Laser)curEnemy, alpha, skin);
                        break;
                    // drawSpinner takes skin before alpha, unlike its neighbours.
                    case ((int)ENEMIES.SPINNER):
                        drawSpinner((Spinner)curEnemy, skin, alpha);
                        break;
                    case ((int)ENEMIES.FLOATER):
                        drawFloater(curEnemy, alpha, skin);
                        break;
                    case ((int)ENEMIES.STIKER_HIVE):
                        drawStikerHive(curEnemy, alpha, skin);
                        break;
                    case ((int)ENEMIES.STIKER):
                        drawStiker(curEnemy, alpha, skin);
                        break;
                    case ((int)ENEMIES.SHOOTER):
                        drawShooter(curEnemy, alpha, skin);
                        break;
                    case ((int)ENEMIES.SPIKE):
                        drawSpike(curEnemy, alpha, skin);
                        break;
                    case ((int)ENEMIES.FEEDER):
                        drawFeeder((Feeder)curEnemy, alpha, skin);
                        break;
                    case ((int)ENEMIES.ENEMY_BULLET):
                        drawEnemyBullet(curEnemy, alpha, skin);
                        break;
                    case ((int)ENEMIES.ROD):
                        drawRod(curEnemy, alpha, skin);
                        break;
                    case ((int)ENEMIES.SUPER_SQUID):
                        drawSquiddyBoss(curEnemy, alpha, skin);
                        break;
                    default:
                        drawThing(curEnemy, alpha, skin);
                        break;
                }
            }
        }

        /// <summary>
        /// Fallback drawing from the enemy's own animation, centred and rotated.
        /// </summary>
        private void drawThing(Enemy thing, byte alpha, int skin)
        {
            // Any exception from drawing is swallowed, so that enemy is skipped for the frame and
            // the rest of the list still draws.
            try
            {
                mSpriteBatch.Draw(thing.animation.texture, thing.getPosition() + cameraPosition, thing.animation.getCurrentModuleRect(thing.animFrame),
                    new Color((byte)255, (byte)255, (byte)255, alpha), thing.rotation, new Vector2(thing.animation.getModuleWidth() / 2, thing.animation.getModuleHeight() / 2), 1f, SpriteEffects.None, 0f);
            }
            catch { }
        }

        /// <summary>
        /// Draws a squid from the skin-indexed animation, so each pass of a fade uses that skin's
        /// frames, and animFrame must be valid in every skin's animation.
        /// </summary>
        private void drawSquid(Enemy squid, byte alpha, int skin)
        {
            mSpriteBatch.Draw(aSquid[skin].texture, squid.getPosition() + cameraPosition, aSquid[skin].getCurrentModuleRect(squid.animFrame),
                new Color((byte)255, (byte)255, (byte)255, alpha), squid.rotation, new Vector2(aSquid[skin].getModuleWidth() / 2, aSquid[skin].getModuleHeight() / 2), 1f, SpriteEffects.None, 0f);
        }
    }
}
