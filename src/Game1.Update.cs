/*
 * Advances the game by one frame. Global audio and pause checks run first, then a switch on
 * gameState runs the background content loader, the two-logo intro, controller remapping in the
 * controls menu, or a full gameplay tick, and finally each pad's state is recorded. A gameplay
 * tick follows a fixed order: network and rumble bookkeeping, bosses kept outside the enemy list,
 * players and deaths, waves, shots against every target, enemy updates and contacts, portals and
 * power-ups. Kills found in the enemy loops go to enemiesToRemove and are destroyed after the
 * loops, and ring volleys from the question ship go through enemiesToAdd, which feeds one enemy
 * per frame. The loader thread writes texture, animation, audio and gameState fields that the game
 * thread reads in later frames.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using Microsoft.Xna.Framework.Storage;
using System.Xml.Serialization;

namespace Fittest
{
    public partial class Game1 : Microsoft.Xna.Framework.Game
    {
        
        #region original methods

        /// <summary>
        /// Called by the XNA game loop once per frame. Most timers here add
        /// gameTime.ElapsedGameTime.Milliseconds, which is the whole-millisecond part of the frame
        /// time, so a 60 Hz frame of about 16.7 ms adds 16.
        /// </summary>
        protected override void Update(GameTime gameTime)
        {
            // High-water marks of the enemy and shot lists; each is written to the console only
            // when a new maximum is reached.
            if (enemies.Count > maxEnemies) { maxEnemies = enemies.Count; Console.WriteLine("maxEnemies is " + maxEnemies); }
            if (shots.Count > maxBullets) { maxBullets = shots.Count; Console.WriteLine("maxBullets is " + maxBullets); }
            // Opening the platform Guide overlay during play pauses the game and moves to the
            // in-game menu state; because this runs before the state switch, the INGAME case is
            // not entered this frame.
            if (Microsoft.Xna.Framework.GamerServices.Guide.IsVisible && gameState == GAMESTATES.INGAME) { isPaused = true; gameState = GAMESTATES.IGM; }
            // Pitch ramp, started downward by the time-slow pick-up and upward when time slow
            // ends: one step per frame, pushed to the music cue's Pitch variable, so a full ramp
            // between 0 and 50 takes 50 frames.
            if (pitchDown || pitchUp)
            {
                if (pitchUp)
                    pitch++;
                else
                    pitch--;
                music.SetVariable("Pitch", (float)pitch);
                // Both flags clear at either end, so the ramp stops there; since pitch moves by
                // exactly 1 per frame it lands on 0 or 50 rather than passing them.
                if (pitch == 0 || pitch == 50)
                {
                    pitchDown = false;
                    pitchUp = false;
                }
            }
            // The XACT audio engine is updated every frame and in every state, so cues keep
            // advancing and stopping.
            audioEngine.Update();
            // sysTime keeps this frame's GameTime in a field; later code in this call that reads
            // sysTime.ElapsedGameTime sees the same value as gameTime.
            sysTime = gameTime;
            // soundsThisFrame counts down by one each frame while positive and is never taken
            // below zero here.
            if (soundsThisFrame > 0)
                soundsThisFrame--;
            // Keyboard input is read in every state, before the per-state logic.
            CheckKeyboardInput();

            switch (gameState)
            {

                //Loading Screen
                case GAMESTATES.LOADING:
                    // A separate ContentManager built on the game's Services is handed to the
                    // loader thread; every asset path passed to it starts with Content/.
                    ContentManager loader = new ContentManager(Services);
                    // A new thread object is built on each LOADING frame, but it is started only
                    // while loadCounter is below 1. Its body loads textures, builds Animations
                    // from them, opens the audio banks, reads high scores and starts music, and it
                    // moves the game on by setting gameState to LOGOS.
                    loadingContentThread = new Thread(new ThreadStart(() =>
                    {
                        // loadCounter is raised as the body's first step, which is what keeps
                        // later LOADING frames from starting the thread again once that step has
                        // run; it rises again after most steps, so it works as a progress count.
                        loadCounter++;
                        mArrow = loader.Load<Texture2D>("Content/arrow");
                        mSpiderBossBomb = loader.Load<Texture2D>("Content/Spider_Boss/spiderBomb");
                        mSpiderBossBombExploded = loader.Load<Texture2D>("Content/Spider_Boss/spiderBombExploted");
                        mSpiderBossHead = loader.Load<Texture2D>("Content/Spider_Boss/head");
                        mSpiderBossWeb = loader.Load<Texture2D>("Content/Spider_Boss/spiderWeb");
                        // Each Animation is built only after the texture it is given has been
                        // loaded above; keep load and construction in this order when adding
                        // assets, since the constructor receives the texture reference as it
                        // stands.
                        aSpiderBossWeb = new Animation(1, 1, 1, 0, mSpiderBossWeb);
                        aSpiderBossBomb = new Animation(1, 1, 1, 0, mSpiderBossBomb);
                        aSpiderBossBombExploted = new Animation(1, 1, 1, 0, mSpiderBossBombExploded);
                        aSpiderBossHead = new Animation(1, 1, 1, 0, mSpiderBossHead);
                        loadCounter++;
                        mQuestionBossBase = loader.Load<Texture2D>("Content/QUESTION_BOSS/questionBossBase");
                        loadCounter++;
                        mQuestionBossShip = loader.Load<Texture2D>("Content/QUESTION_BOSS/questionBossShip");
                        loadCounter++;
                        aQuestionBossBase = new Animation(1, 1, 1, 0, mQuestionBossBase);
                        loadCounter++;
                        aQuestionBossShip = new Animation(1, 1, 1, 0, mQuestionBossShip);
                        loadCounter++;
                        mSimonBossNode = loader.Load<Texture2D>("Content/SIMON_BOSS/simonNode");
                        loadCounter++;
                        mSimonBossCore = loader.Load<Texture2D>("Content/SIMON_BOSS/simonNode");
                        loadCounter++;
                        mSimonBossShield = loader.Load<Texture2D>("Content/SIMON_BOSS/shield1");
                        loadCounter++;
                        mSimonBossGlow = loader.Load<Texture2D>("Content/SIMON_BOSS/glow");
                        loadCounter++;
                        aSimonBossNode = new Animation(1, 1, 1, 0, mSimonBossNode);
                        loadCounter++;
                        aSimonBossCore = new Animation(1, 1, 1, 0, mSimonBossCore);
                        loadCounter++;
                        mBossGon01_Blade = loader.Load<Texture2D>("Content/Bosses_Gon/blade");
                        loadCounter++;
                        mBossGon01_Ship = loader.Load<Texture2D>("Content/Bosses_Gon/ship");
                        loadCounter++;
                        aBossGon01_Blade = new Animation(1, 1, 1, 1000, mBossGon01_Blade);
                        loadCounter++;
                        aBossGon01_Ship = new Animation(1, 1, 1, 0, mBossGon01_Ship);
                        loadCounter++;
                        loadCounter++;
                        mCongrat = loader.Load<Texture2D>("Content/congrat");
                        loadCounter++;
                        warpField = loader.Load<Texture2D>("Content/warp");
                        loadCounter++;
                        mWBC = loader.Load<Texture2D>("Content/wallbosscenter");
                        loadCounter++;
                        aWBC = new Animation(1, 1, 1, 0, mWBC);
                        mHud = loader.Load<Texture2D>("Content/hud1b&w");
                        loadCounter++;
                        mBottomHud = loader.Load<Texture2D>("Content/bottomhud");
                        loadCounter++;
                        mPlayerHud = loader.Load<Texture2D>("Content/playerHud");
                        loadCounter++;
                        mLightning = loader.Load<Texture2D>("Content/lightning");
                        loadCounter++;
                        lightningLine = loader.Load<Texture2D>("Content/line");
                        loadCounter++;
                        mCore = loader.Load<Texture2D>("Content/core");
                        loadCounter++;
                        mShieldOuter = loader.Load<Texture2D>("Content/shieldbig");
                        loadCounter++;
                        mShieldCenter = loader.Load<Texture2D>("Content/shieldmid");
                        loadCounter++;
                        mShieldInner = loader.Load<Texture2D>("Content/shieldsmall");
                        loadCounter++;
                        mPrismWall = loader.Load<Texture2D>("Content/PrismBoss/sidewall");
                        loadCounter++;
                        mWall = loader.Load<Texture2D>("Content/wall");
                        loadCounter++;
                        mFire = loader.Load<Texture2D>("Content/fire");
                        loadCounter++;
                        mFlame = loader.Load<Texture2D>("Content/flame");
                        loadCounter++;
                        mSpiralBead = loader.Load<Texture2D>("Content/Spiral/bead");
                        loadCounter++;
                        mSpiralController = loader.Load<Texture2D>("Content/Spiral/controller");
                        loadCounter++;
                        mSpiralCore = loader.Load<Texture2D>("Content/Spiral/core");
                        aSpiralBead = new Animation(1, 1, 1, 0, mSpiralBead);
                        aSpiralController = new Animation(1, 1, 1, 0, mSpiralController);
                        aSpiralCore = new Animation(1, 1, 1, 0, mSpiralCore);
                        loadCounter++;
                        mMissile = loader.Load<Texture2D>("Content/missile");
                        loadCounter++;
                        aMissile = new Animation(1, 1, 1, 0, mMissile);
                        mMine = loader.Load<Texture2D>("Content/mine");
                        aMine = new Animation(2, 1, 2, 0, mMine);
                        loadCounter++;

                        //Skin textures
                        for (int skin = 0; skin < SKINS.COUNT; skin++)
                        {
                            string folder = "Content/Skin" + skin;
                            mPlayer[skin] = loader.Load<Texture2D>(folder + "/whiteplayer");
                            mEnemy[skin] = loader.Load<Texture2D>(folder + "/redclone");
                            mShot[skin] = loader.Load<Texture2D>(folder + "/yellowshot");
                            mEnemyShot[skin] = loader.Load<Texture2D>(folder + "/enemyshot");
                            mBackground[skin] = loader.Load<Texture2D>(folder + "/death_star2");
                            mParticle[skin] = loader.Load<Texture2D>(folder + "/particle");
                            mHex[skin] = loader.Load<Texture2D>(folder + "/hexa");
                            mPenta[skin] = loader.Load<Texture2D>(folder + "/penta");
                            mSquare[skin] = loader.Load<Texture2D>(folder + "/square");
                            mTriangle[skin] = loader.Load<Texture2D>(folder + "/triangle");
                            mLine[skin] = loader.Load<Texture2D>(folder + "/line");
                            mCircle[skin] = loader.Load<Texture2D>(folder + "/circle");
                            mStikers[skin] = loader.Load<Texture2D>(folder + "/bluecircle");
                            mShooters[skin] = loader.Load<Texture2D>(folder + "/redcircle");
                            mVulnerableShooters[skin] = loader.Load<Texture2D>(folder + "/vulnerableShooter");
                            mSpikes[skin] = loader.Load<Texture2D>(folder + "/spike");
                            mFeederShooting[skin] = loader.Load<Texture2D>(folder + "/FeederShooting");
                            mFeederFeeding[skin] = loader.Load<Texture2D>(folder + "/FeederFeeding");
                            mSpinner[skin] = loader.Load<Texture2D>(folder + "/spinner");
                            mSpinner2[skin] = loader.Load<Texture2D>(folder + "/spinner2");
                            mSpinner3[skin] = loader.Load<Texture2D>(folder + "/spinner3");
                            mRod[skin] = loader.Load<Texture2D>(folder + "/rod");
                            mSquid[skin] = loader.Load<Texture2D>(folder + "/squid");
                            mAbsorber[skin] = loader.Load<Texture2D>(folder + "/absorber");
                            mBouncer[skin] = loader.Load<Texture2D>(folder + "/bouncer");
                            mLeech[skin] = loader.Load<Texture2D>(folder + "/leech");
                            // Progress is counted once per skin, not once per texture.
                            loadCounter++;
                        }
                        // Power-up textures are numbered files: index 0 reads Content/PU0, index 1
                        // Content/PU1, and so on up to POWER_UP.COUNT - 1.
                        for (int index = 0; index < POWER_UP.COUNT; index++)
                        {
                            mPowerUp[index] = loader.Load<Texture2D>("Content/PU" + index);
                        }
                        mHiveBoss = loader.Load<Texture2D>("Content/hive");
                        mObj = loader.Load<Texture2D>("Content/obj");
                        mSuperSquid = loader.Load<Texture2D>("Content/super_squid");
                        lightningLine = loader.Load<Texture2D>("Content/line");
                        loadCounter++;
                        m1 = loader.Load<Texture2D>("Content/1");
                        loadCounter++;
                        m2 = loader.Load<Texture2D>("Content/2");
                        loadCounter++;
                        m3 = loader.Load<Texture2D>("Content/3");
                        loadCounter++;
                        m4 = loader.Load<Texture2D>("Content/4");
                        loadCounter++;
                        mDrone = loader.Load<Texture2D>("Content/drone");
                        loadCounter++;
                        mPortal = loader.Load<Texture2D>("Content/portal");
                        loadCounter++;
                        mActivator = loader.Load<Texture2D>("Content/activator");
                        loadCounter++;
                        // The drawing helper receives the sprite batch and the line texture, so
                        // this call has to stay after lightningLine is loaded.
                        drawing.InitTextures(mSpriteBatch, lightningLine);

                        //Skin animations
                        for (int skin = 0; skin < SKINS.COUNT; skin++)
                        {
                            aPlayer[skin] = new Animation(2, 2, 4, 100, mPlayer[skin]);
                            aEnemy[skin] = new Animation(1, 1, 1, 60, mEnemy[skin]);
                            aShot[skin] = new Animation(1, 1, 1, 60, mShot[skin]);
                            aEnemyShot[skin] = new Animation(1, 1, 1, 60, mEnemyShot[skin]);
                            aHex[skin] = new Animation(1, 1, 1, 60, mHex[skin]);
                            aPenta[skin] = new Animation(1, 1, 1, 60, mPenta[skin]);
                            aSquare[skin] = new Animation(1, 1, 1, 60, mSquare[skin]);
                            aTriangle[skin] = new Animation(1, 1, 1, 60, mTriangle[skin]);
                            aLine[skin] = new Animation(1, 1, 1, 60, mLine[skin]);
                            aCircle[skin] = new Animation(1, 1, 1, 60, mCircle[skin]);
                            aDrone = new Animation(1, 1, 1, 60, mDrone);
                            aAbsorber[skin] = new Animation(1, 1, 1, 60, mAbsorber[skin]);
                            aBouncer[skin] = new Animation(1, 1, 1, 60, mBouncer[skin]);
                            aLeech[skin] = new Animation(1, 1, 1, 60, mLeech[skin]);
                            aStikers[skin] = new Animation(1, 1, 1, 60, mStikers[skin]);
                            aShooters[skin] = new Animation(1, 1, 1, 60, mShooters[skin]);
                            aVulnerableShooters[skin] = new Animation(1, 1, 1, 60, mVulnerableShooters[skin]);
                            aSpikes[skin] = new Animation(1, 1, 1, 60, mSpikes[skin]);
                            aFeederShooting[skin] = new Animation(1, 1, 1, 60, mFeederShooting[skin]);
                            aFeederFeeding[skin] = new Animation(1, 1, 1, 60, mFeederFeeding[skin]);
                            aSpinner[skin] = new Animation(1, 1, 1, 60, mSpinner[skin]);
                            aSpinner2[skin] = new Animation(1, 1, 1, 60, mSpinner2[skin]);
                            aSpinner3[skin] = new Animation(1, 1, 1, 60, mSpinner3[skin]);
                            aRod[skin] = new Animation(1, 1, 1, 0, mRod[skin]);
                            aSquid[skin] = new Animation(1, 1, 1, 0, mSquid[skin]);
                        }
                        loadCounter++;
                        aHiveBoss = new Animation(1, 1, 1, 0, mHiveBoss);
                        aObj = new Animation(4, 2, 8, 80, mObj);
                        // obj is given aObj here, so obj must already exist when the loader thread
                        // reaches this point.
                        obj.animation = aObj;
                        aSuperSquid = new Animation(3, 2, 6, 60, mSuperSquid);
                        // setAnimations runs only after every per-skin animation and the hive,
                        // objective and super-squid animations have been assigned.
                        setAnimations();
                        mGateBoss = loader.Load<Texture2D>("Content/Gate_Boss/ship");
                        loadCounter++;
                        mGateBossSide = loader.Load<Texture2D>("Content/Gate_Boss/side");
                        loadCounter++;
                        mGate = loader.Load<Texture2D>("Content/Gate_Boss/gate");
                        loadCounter++;
                        mLaser = loader.Load<Texture2D>("Content/Gate_Boss/laser");
                        mGateCore = loader.Load<Texture2D>("Content/Gate_Boss/core");
                        aGateCore = new Animation(1, 1, 1, 0, mGateCore);
                        aGate = new Animation(1, 1, 1, 0, mGate);
                        aGateBoss = new Animation(1, 1, 1, 0, mGateBoss);
                        aGateBossSide = new Animation(1, 1, 1, 0, mGateBossSide);
                        aLaser = new Animation(1, 1, 1, 0, mLaser);
                        // The power-up animation is built from the first power-up texture only.
                        aPowerUp = new Animation(1, 1, 1, 0, mPowerUp[0]);
                        aShieldCenter = new Animation(1, 1, 1, 0, mShieldCenter);
                        aShieldOuter = new Animation(1, 1, 1, 0, mShieldOuter);
                        aShieldInner = new Animation(1, 1, 1, 0, mShieldInner);
                        aCirculo = new Animation(1, 1, 1, 0, mCirculo);
                        aPrismWall = new Animation(1, 1, 1, 0, mPrismWall);
                        aWall = new Animation(1, 1, 1, 0, mWall);
                        aFire = new Animation(1, 1, 1, 0, mFire);
                        aFlame = new Animation(5, 1, 5, 58, mFlame);
                        aPortal = new Animation(1, 1, 1, 0, mPortal);
                        aActivator = new Animation(1, 1, 1, 0, mActivator);
                        loadCounter++;

                        //Audio
                        waveBank = new WaveBank(audioEngine, "Content/Wave Bank.xwb");
                        loadCounter++;
                        // The wave bank is opened before the sound bank, both on the same audio
                        // engine; the cues taken from soundBank below play waves from that bank.
                        soundBank = new SoundBank(audioEngine, "Content/Sound Bank.xsb");
                        // The state moves to LOGOS here, while this thread still has high scores,
                        // music and the enemy-fire pool ahead of it, so the intro begins on the
                        // game thread while these last steps run.
                        gameState = GAMESTATES.LOGOS;
                        // A failure to read the high-score file is swallowed and loading carries
                        // on.
                        try
                        {
                            LoadHighScores(HighScoresFilename);
                        }
                        catch { }
                        loadCounter++;
                        // Any failure to get or play the cue is swallowed; music then keeps
                        // whatever value it had.
                        try
                        {
                            music = soundBank.GetCue("door");
                            music.Play();
                        }
                        catch { }
                        if (aFire == null)
                            Console.WriteLine("afire not loaded");
                        // Preallocates 200 EnemyFire objects at the origin with zero velocity,
                        // each given the aFire animation by reference; the null check just above
                        // only logs.
                        for (int fireIndex = 0; fireIndex < 200; fireIndex++)
                        {
                            enemyFireList.Add(new EnemyFire(Vector2.Zero, Vector2.Zero, ref aFire));
                        }
                    })) { Name = "Loading Thread", Priority = ThreadPriority.Normal, IsBackground = true };
                    // IsBackground, set above, means the thread does not keep the process alive
                    // when the game exits.
                    if (loadCounter < 1)
                        loadingContentThread.Start();
                    break;
                //Intro Screen
                case GAMESTATES.LOGOS:
                    // Intro timeline in milliseconds: 0 to 2000 fade the first logo in, 2000 to
                    // 4000 fade it out, at exactly 4000 swap to logo2 and its music, 4000 to 6000
                    // fade in, then fade out past 6000 and go to the menu once alpha is below 2.
                    logoAnimationTimer += gameTime.ElapsedGameTime.Milliseconds;
                    //Draws the original logo for 2 seconds while fading it in
                    if (logoAnimationTimer < 2000)
                        mAlphaValue += 2;
                    // If the fade-in reaches full alpha early, the timer jumps to 2000 so the
                    // fade-out starts on the next frame. At exactly 2000 neither the fade-in nor
                    // the fade-out branch runs.
                    if (mAlphaValue > 254 && logoAnimationTimer < 2000)
                        logoAnimationTimer = 2000;
                    
                    //Draws the original logo for 2 seconds while fading it out
                    if (logoAnimationTimer > 2000 && logoAnimationTimer < 4000)
                     
                    {
                        // Alpha moves by 2 per frame, not per millisecond, so fade speed follows
                        // the frame rate.
                        mAlphaValue -= 2;
                    }
                    //Switches logos
                    if (logoAnimationTimer == 4000)
                    {
                        // This block runs only on a frame where the timer equals 4000 exactly; for
                        // example, from the 2000 jump, 125 frames of 16 ms reach it.
                        logo = logo2;
                        try
                        {
                            music.Stop(AudioStopOptions.Immediate);
                            music = soundBank.GetCue("rebel");
                            music.Play();
                        }
                        catch { }
                        // Alpha restarts at 1 so the second logo fades in from almost transparent.
                        mAlphaValue = 1;
                    }

                    //Draws the logo for 2 seconds while fading it in
                    if (logoAnimationTimer > 4000 && logoAnimationTimer < 6000)
                    {
                        mAlphaValue += 2;
                    }
                    // Same early jump for the second logo: once alpha passes 254 after 4000, the
                    // timer is set to 6000 and the fade-out begins on the next frame.
                    if (mAlphaValue > 254 && logoAnimationTimer > 4000)
                        logoAnimationTimer = 6000;
                    
                    //Draws the logo for 2 seconds while fading it out
                    if (logoAnimationTimer > 6000)
                    {
                        mAlphaValue -= 2;
                    }
                    //Returns to the menu
                    if (mAlphaValue < 2 && logoAnimationTimer > 6000)
                    {
                        // Leaving the intro resets the menu cursor and rotation target, swaps to
                        // the menu music and zeroes the timer, so a later return to LOGOS replays
                        // the whole sequence.
                        gameState = GAMESTATES.MENU;
                        curItem = 0;
                        menuRotation = 0.00f;
                        angleToRotateTo = MathHelper.PiOver2;

                        try
                        {
                            music.Stop(AudioStopOptions.Immediate);

                            music = soundBank.GetCue("dark");
                            music.Play();
                        }
                        catch { }
                        curItem = 0;
                        logoAnimationTimer = 0;
                    }
                    break;
                //Menu
                case GAMESTATES.MENU:
                    // Temporary on-screen messages keep counting down while in the menu.
                    if (tempMessage != null)
                        if (tempMessage.isDisplayed)
                            tempMessage.update(gameTime.ElapsedGameTime.Milliseconds);
                    // Controller remapping: for each of the four pads, a press of button code k
                    // gives k to the selected action curItem by swapping entries, so if Buttons
                    // holds each code 0 to 7 once it still does afterwards. Example: Buttons
                    // {0,1,2,3,...} with curItem 3, pressing code 1 gives Buttons[1] = 3 and
                    // Buttons[3] = 1.
                    if (curMenu == MENU.CONTROLS)
                    {
                        for (int i = 0; i < 4; i++)
                        {
                            // Code 0 differs from the rest: while transitioningState is set, a
                            // press only clears that flag and remaps nothing.
                            if (isButtonPressed(0, i, true))
                            {
                                if (!transitioningState)
                                {
                                    // Finds the entry that currently holds the pressed code and
                                    // gives it curItem's old code; if no entry among the first
                                    // eight holds it, nothing changes, and if that entry is
                                    // curItem itself the swap has no effect.
                                    for (int j = 0; j < 8; j++)
                                    {
                                        if (Buttons[j] == 0)
                                        {
                                            Buttons[j] = Buttons[curItem];
                                            Buttons[curItem] = 0;
                                            break;
                                        }

                                    }
                                }
                                else { transitioningState = false; }
                            }
                            // Codes 1 to 7 use the same swap without the transitioningState check.
                            // Code 6 is tested before code 5, which changes the result only when
                            // both are pressed in the same frame.
                            if (isButtonPressed(1, i, true))
                            {
                                for (int j = 0; j < 8; j++)
                                {
                                    if (Buttons[j] == 1)
                                    {
                                        Buttons[j] = Buttons[curItem];
                                        Buttons[curItem] = 1;
                                        break;
                                    }

                                }
                            }
                            if (isButtonPressed(2, i, true))
                            {
                                for (int j = 0; j < 8; j++)
                                {
                                    if (Buttons[j] == 2)
                                    {
                                        Buttons[j] = Buttons[curItem];
                                        Buttons[curItem] = 2;
                                        break;
                                    }

                                }
                            }
                            if (isButtonPressed(3, i, true))
                            {
                                for (int j = 0; j < 8; j++)
                                {
                                    if (Buttons[j] == 3)
                                    {
                                        Buttons[j] = Buttons[curItem];
                                        Buttons[curItem] = 3;
                                        break;
                                    }
                                }
                            }
                            if (isButtonPressed(4, i, true))
                            {
                                for (int j = 0; j < 8; j++)
                                {
                                    if (Buttons[j] == 4)
                                    {
                                        Buttons[j] = Buttons[curItem];
                                        Buttons[curItem] = 4;
                                        break;
                                    }
                                }
                            }
                            if (isButtonPressed(6, i, true))
                            {
                                for (int j = 0; j < 8; j++)
                                {
                                    if (Buttons[j] == 6)
                                    {
                                        Buttons[j] = Buttons[curItem];
                                        Buttons[curItem] = 6;
                                        break;
                                    }
                                }
                            }
                            if (isButtonPressed(5, i, true))
                            {
                                for (int j = 0; j < 8; j++)
                                {
                                    if (Buttons[j] == 5)
                                    {
                                        Buttons[j] = Buttons[curItem];
                                        Buttons[curItem] = 5;
                                        break;
                                    }
                                }
                            }
                            if (isButtonPressed(7, i, true))
                            {
                                for (int j = 0; j < 8; j++)
                                {
                                    if (Buttons[j] == 7)
                                    {
                                        Buttons[j] = Buttons[curItem];
                                        Buttons[curItem] = 7;
                                        break;
                                    }
                                }
                            }
                        }
                    }
                    break;
                //Gameplay
                case GAMESTATES.INGAME:
                    // Network sync runs only with a session, once more than 100 ms have built up;
                    // the timer resets to 0, so any excess over 100 is dropped.
                    if (networkSession != null)
                    {
                        networkTimer += gameTime.ElapsedGameTime.Milliseconds;
                        // These two timers only accumulate here.
                        timeSinceGameJoined += gameTime.ElapsedGameTime.Milliseconds;
                        lowerPriorityNetworkTimer += gameTime.ElapsedGameTime.Milliseconds;
                        if (networkTimer > 100)
                        {
                            networkTimer = 0;
                            UpdateNetworkSession();
                        }
                    }

                    // The spawn timer keeps accumulating even while paused, because the pause
                    // break comes after it.
                    timeSinceLastSpawn += gameTime.ElapsedGameTime.Milliseconds;
                    // Rumble state machine: START turns vibration on and moves to COUNTDOWN,
                    // COUNTDOWN spends frame time, and STOP turns vibration off and queues the
                    // entry. A 500 ms rumble at 16 ms frames counts down for 32 frames (500 - 512
                    // = -12), stops, and is removed on the following frame.
                    List<Rumble> toBeRemoved = new List<Rumble>();
                    foreach (Rumble rumble in rumbles)
                    {
                        switch (rumble.action)
                        {
                            case RUMBLE_STATES.STOP:
                                GamePad.SetVibration(getGamePadIndex(rumble.owner), 0f, 0f);
                                toBeRemoved.Add(rumble);
                                break;
                            case RUMBLE_STATES.COUNTDOWN:
                                rumble.length -= gameTime.ElapsedGameTime.Milliseconds;
                                if (rumble.length < 1)
                                    rumble.action = RUMBLE_STATES.STOP;
                                break;
                            case RUMBLE_STATES.START:
                                GamePad.SetVibration(getGamePadIndex(rumble.owner), rumble.left, rumble.right);
                                rumble.action = RUMBLE_STATES.COUNTDOWN;
                                break;
                        }
                    }

                    // Finished entries are removed after the foreach, since the list cannot change
                    // while it is being enumerated.
                    foreach (Rumble finishedRumble in toBeRemoved)
                    {
                        rumbles.Remove(finishedRumble);
                    }
                    toBeRemoved.Clear();

                    // The rumble state machine above runs even while paused, so pending vibrations
                    // are still stopped and removed. Everything below stops while paused; the pad
                    // states are still taken at the end of Update.
                    if (isPaused)
                        break;

                    if (tempMessage != null)
                        if (tempMessage.isDisplayed)
                            tempMessage.update(gameTime.ElapsedGameTime.Milliseconds);
                    // Bosses kept outside the enemy list are updated here, each only when its
                    // object exists.
                    if (bubbleBoss != null && bubbleBoss.isActive)
                        bubbleBoss.update();
                    if (ralvoNo01_Ship != null)
                        ralvoNo01_Ship.Update(gameTime.ElapsedGameTime.Milliseconds);
                    // Question boss cycle between base and ship: FLOATING becomes SHOOTING; after
                    // TIME_SHOOTING the base swaps while the ship seeks and shoots; after
                    // TIME_SWAPPING_AND_SHOOTING both return; when the ship reports arrival both
                    // float again and the cycle restarts. Only the base's stateTime is reset and
                    // tested here.
                    if (questionBossBase != null && questionBossShip != null)
                    {
                        if (questionBossBase.state == QUESTION_BOSS.FLOATING)
                        {
                            questionBossBase.state = QUESTION_BOSS.SHOOTING;
                            questionBossBase.stateTime = 0;
                        }

                        if (questionBossBase.state == QUESTION_BOSS.SHOOTING && questionBossBase.stateTime > QUESTION_BOSS.TIME_SHOOTING)
                        {
                            questionBossBase.stateTime = 0;
                            questionBossBase.state = QUESTION_BOSS.SWAPPING;
                            questionBossShip.state = QUESTION_BOSS.SEEKING_AND_SHOOTING;
                        }
                        if (questionBossBase.state == QUESTION_BOSS.SWAPPING && questionBossBase.stateTime > QUESTION_BOSS.TIME_SWAPPING_AND_SHOOTING)
                        {
                            questionBossBase.state = QUESTION_BOSS.RETURNING;
                            questionBossShip.state = QUESTION_BOSS.RETURNING;
                            questionBossBase.stateTime = 0;
                            // hasArrived is cleared on entering RETURNING; otherwise a leftover
                            // true would satisfy the RETURNING check just below and end the return
                            // in the same frame.
                            questionBossShip.hasArrived = false;
                        }
                        if (questionBossBase.state == QUESTION_BOSS.RETURNING && questionBossShip.hasArrived)
                        {
                            questionBossShip.state = QUESTION_BOSS.FLOATING;
                            questionBossBase.state = QUESTION_BOSS.FLOATING;
                            questionBossShip.hasArrived = false;
                        }
                        // The base is updated after the transitions, with the player array and
                        // this frame's milliseconds.
                        questionBossBase.update(player, sysTime.ElapsedGameTime.Milliseconds);
                    }
                    else if (questionBossBase != null && questionBossShip == null)
                        questionBossBase.state = QUESTION_BOSS.SWAPPING;

                    // The ship runs its own FLOATING-to-SHOOTING step, independent of the base.
                    if (questionBossShip != null)
                    {
                        if (questionBossShip.state == QUESTION_BOSS.FLOATING)
                        {
                            questionBossShip.state = QUESTION_BOSS.SHOOTING;
                        }

                        questionBossShip.update(player, sysTime.ElapsedGameTime.Milliseconds);
                        if (questionBossShip.state == QUESTION_BOSS.SEEKING_AND_SHOOTING || questionBossShip.state == QUESTION_BOSS.SHOOTING)
                        {
                            if (questionBossShip.isShooting)
                            {
                                // Ring volley of 17 bullets, TwoPi/17 apart, starting at the
                                // ship's rotation. The vector (sin a, -cos a) points up the screen
                                // at a = 0 and turns clockwise as a grows; each bullet starts 15
                                // px out along it with velocity direction * 8.
                                float incPerBullet = MathHelper.TwoPi / 17;
                                Vector2 direction = new Vector2(100, 0);
                                for (int i = 0; i <= 16; i++)
                                {
                                    direction.X = (float)Math.Sin(questionBossShip.getRotation() + ((i) * (incPerBullet)));
                                    direction.Y = -1f * (float)Math.Cos(questionBossShip.getRotation() + ((i) * (incPerBullet)));
                                    direction.Normalize();
                                    // Bullets go to enemiesToAdd, not enemies; that queue feeds
                                    // one enemy per frame near the end of the gameplay tick, so a
                                    // 17-bullet ring joins over 17 frames if the queue was empty.
                                    enemiesToAdd.Add(new EnemyBullet(Vector2.Add(questionBossShip.getPosition(), direction * 15), direction * 8, ref aShot[nextSkin]));
                                }
                            }
                        }
                    }
                    // The Simon core and its four nodes update only while all five are active; the
                    // core gets both its plain update and a timed update each frame.
                    if (simonCore.greenNode != null && simonCore.greenNode.isActive && simonCore.blueNode != null && simonCore.blueNode.isActive && simonCore.yellowNode != null && simonCore.yellowNode.isActive && simonCore.redNode != null && simonCore.redNode.isActive && simonCore != null && simonCore.isActive)
                    {
                        simonCore.update();
                        simonCore.greenNode.update();
                        simonCore.redNode.update();
                        simonCore.yellowNode.update();
                        simonCore.blueNode.update();
                        simonCore.update(gameTime.ElapsedGameTime.Milliseconds);

                        // A spawn request brings 2 × round floaters at once, so round 3 gives 6.
                        // Each position comes from ValidPositionForSpawning with an index made by
                        // scaling nextRandom() by 4 and truncating. Clearing spawnEnemies makes
                        // each request spawn once.
                        if (simonCore.spawnEnemies)
                        {
                            for (int i = 0; i < 2 * simonCore.round; i++)
                            {
                                spawnFloater(ValidPositionForSpawning((int)(nextRandom() * 4f)));
                            }
                            simonCore.spawnEnemies = false;
                        }
                    }

                    // Bombs are updated every frame, each aimed using the player closest to the
                    // spider head, whether or not the head is active.
                    foreach (Spider_Boss_Bomb spiderBomb in spiderBossBombList)
                    {
                        spiderBomb.update(sysTime.ElapsedGameTime.Milliseconds, closestPlayer(spiderBossHead));
                    }

                    if (spiderBossHead.isActive && spiderBossHead != null)
                    {
                        spiderBossHead.update(sysTime.ElapsedGameTime.Milliseconds, closestPlayer(spiderBossHead));
                        // Six bullets, TwoPi/6 (60°) apart, from 15 px out with velocity direction
                        // * 8; setTimeSinceLastShot(350) is called inside the loop, once per
                        // bullet.
                        if (spiderBossHead.getState() == SPIDER_BOSS.STATE_SHOOTING && spiderBossHead.timeSinceLastShot > SPIDER_BOSS.SHOOT_INTERVAL)
                        {

                            float incPerBullet = MathHelper.TwoPi / 6;
                            Vector2 direction = new Vector2(100, 0);
                            for (int i = 0; i <= 5; i++)
                            {
                                direction.X = (float)Math.Sin(spiderBossHead.getRotation() + ((i) * (incPerBullet)));
                                direction.Y = -1f * (float)Math.Cos(spiderBossHead.getRotation() + ((i) * (incPerBullet)));
                                direction.Normalize();
                                spawnEnemyBullet(Vector2.Add(spiderBossHead.getPosition(), direction * 15), direction * 8);
                                spiderBossHead.setTimeSinceLastShot(350);
                            }

                        }

                        // In the bomb state a bomb is dropped at the head's position each time
                        // more than 1000 ms have built up; bombShootingRound counts the drops.
                        if (spiderBossHead.getState() == SPIDER_BOSS.SHOOT_SPIDER_BOMB)
                        {
                            timeToShootSpiderBomb += gameTime.ElapsedGameTime.Milliseconds;
                            if (timeToShootSpiderBomb > 1000)
                            {
                                timeToShootSpiderBomb = 0;

                                Spider_Boss_Bomb bomb = new Spider_Boss_Bomb(spiderBossHead.getPosition(), aSpiderBossBomb);
                                spiderBossBombList.Add(bomb);
                                spiderBossHead.bombShootingRound++;
                            }
                        }

                        if (spiderBossHead.getState() == SPIDER_BOSS.SPIDER_WEBS)
                        {

                            // The web timer gets the frame time here and, while standing, again
                            // below, so it runs at double speed when the spider is not walking.
                            // After a web it restarts at 0: walking ends once it passes 1000
                            // (about 63 frames of 16 ms), then standing adds 32 per frame and the
                            // next web comes when it passes 1500, about 16 frames later.
                            timeToShootSpiderWeb += gameTime.ElapsedGameTime.Milliseconds;
                            if (!spiderBossHead.isWalking)
                            {

                                // While standing, the spider turns toward the nearest player
                                // before each web.
                                spiderBossHead.rotateInPosition(closestPlayer(spiderBossHead).getPosition());
                                timeToShootSpiderWeb += gameTime.ElapsedGameTime.Milliseconds;
                                if (timeToShootSpiderWeb > 1500)
                                {
                                    timeToShootSpiderWeb = 0;

                                    // Each web starts at the head's position and rotation;
                                    // shooting one switches the spider to walking and counts a
                                    // round.
                                    Spider_Boss_Web web = new Spider_Boss_Web(spiderBossHead.getPosition(), spiderBossHead.getRotation(), aSpiderBossWeb);

                                    spiderBossWebList.Add(web);

                                    spiderBossHead.isWalking = true;

                                    spiderBossHead.spiderWebsRound++;
                                }
                            }
                            else
                            {
                                spiderBossHead.goToPosition(closestPlayer(spiderBossHead).getPosition());
                                if (timeToShootSpiderWeb > 1000)
                                {
                                    spiderBossHead.isWalking = false;
                                }

                            }
                        }
                    }

                    // Any player overlapping any web has their speed set to zero on every frame of
                    // the overlap.
                    foreach (Spider_Boss_Web web in spiderBossWebList)
                    {
                        for (int i = 0; i < 4; i++)
                        {
                            if (player[i] != null)
                            {
                                if (checkCollision(player[i], web, false))
                                {
                                    player[i].setSpeed(new Vector2(0, 0));
                                }
                            }
                        }
                    }
                    // Spring boss shields are updated with 0 elapsed time while the main core is
                    // active.
                    if (mainSpringBossCore.isActive)
                    {
                        outershield.update(0);
                        middleshield.update(0);
                        innershield.update(0);
                    }

                    //Update chaffs
                    foreach (Player chaff in chaffList)
                    {

                        // Chaffs are Player objects; each one updates and is queued for removal
                        // once its position leaves the playfield rectangle from 0 to
                        // SCREEN.PLAYFIELDX by 0 to SCREEN.PLAYFIELDY.
                        chaff.update(sysTime.ElapsedGameTime.Milliseconds);

                        if (chaff.getPositionX() > SCREEN.PLAYFIELDX || chaff.getPositionX() < 0 || chaff.getPositionY() > SCREEN.PLAYFIELDY || chaff.getPositionY() < 0)
                        {
                            chaffsToRemove.Add(chaff);
                        }
                    }

                    // Removal happens after the foreach over chaffList, which cannot change during
                    // enumeration.
                    foreach (Player chaff in chaffsToRemove)
                    {
                        chaffList.Remove(chaff);
                    }

                    for (int i = 0; i < 4; i++)
                    {
                        if (player[i] != null)
                        {
                            // Each player's attached leeches drain score on every frame through
                            // suckScore.
                            player[i].update(sysTime.ElapsedGameTime.Milliseconds);
                            score.suckScore(player[i].attachedLeeches);
                            // Death effects run once per death: on the frame isHit is first seen
                            // deathTime is still 0, and the block below raises it above 0 in the
                            // same frame. They burst particles, play the death cue, queue a 500 ms
                            // full-strength rumble on both motors, reset the multiplier and clear
                            // the area.
                            if (player[i].isHit == true && player[i].deathTime == 0)
                            {
                                particleExplosion(player[i].getPosition(), 1000, 500, 5);
                                Play("Fittest PlayerNarrative PlayerDies Ver1");
                                rumbles.Add(new Rumble(getControllerFromPlayer(i), 500, 1f, 1f));


                                score.resetMultiplier();
                                clearArea();
                                // A hit while lifePool is below 1 removes the player for good:
                                // playerCount drops and killedPlayer marks the slot, which is set
                                // to null at the end of this same iteration.
                                if (player[i].isHit && lifePool < 1)
                                {
                                    playerCount--;
                                    killedPlayer[i] = true;
                                }
                            }

                            // For 2000 ms after a hit the player is flagged as warping; then they
                            // respawn at (640, 360) without vulnerability and with isHit cleared.
                            if (player[i].isHit == true)
                            {
                                if (player[i].deathTime < 2000)
                                {
                                    player[i].deathTime += gameTime.ElapsedGameTime.Milliseconds;
                                    player[i].warping = true;
                                }
                                else
                                {
                                    player[i].deathTime = 0;
                                    player[i].setPosition(new Vector2(640, 360));
                                    player[i].warping = false;
                                    player[i].isVulnerable = false;
                                    player[i].isHit = false;
                                }
                            }
                            if (killedPlayer[i])
                            {
                                player[i] = null;
                            }

                        }
                    }

                    // Game over when no players remain: vibrations stop and all four controller
                    // slots return to Not_Set. With high scores available, a score above the entry
                    // at index 9 leads to name entry, otherwise to the score table; without them
                    // the game returns to the menu. The state change does not break, so the rest
                    // of this frame's gameplay still runs.
                    if (playerCount < 1)
                    {
                        stopAllVibrations();
                        playerController = new int[] { PlayerState.Not_Set, PlayerState.Not_Set, PlayerState.Not_Set, PlayerState.Not_Set };

                        if (highScoresAvailable)
                        {
                            highScoreData = LoadHighScores(HighScoresFilename);

                            if (highScoreData.Score[9] < score.getScore())
                            {
                                gameState = GAMESTATES.NAME_ENTRY;
                            }
                            else if (highScoresAvailable)
                            {
                                gameState = GAMESTATES.HIGHSCORES;
                            }
                            else
                            {
                                gameState = GAMESTATES.MENU;
                                curItem = 0;
                                menuRotation = 0.00f;
                                angleToRotateTo = MathHelper.PiOver2;
                                for (int i = 0; i < 5; i++) { player[i] = null; }
                                tempMessage = new TempMessage("Storage Device Not Available", 5000, Color.Red);
                                music.Stop(AudioStopOptions.Immediate);
                                music = soundBank.GetCue("dark");
                                music.Play();
                            }
                        }
                        else
                        {
                            gameState = GAMESTATES.MENU;
                        }
                    }

                    if (isPaused)
                        break;

                    // Boss trigger: when the level's round countdown is exactly 0 and no boss is
                    // out, arcade mode spawns the level boss and endless mode only resets the
                    // skin. In endless mode switchSkin(0) repeats each frame until the next wave
                    // lowers the count to -1.
                    if ((currentLevel.roundsBeforeBoss == 0) && !bossOnStage)
                    {
                        switch (gameMode)
                        {
                            case GAME_MODES.ARCADE:
                                spawnBoss(currentLevel.boss);
                                break;
                            case GAME_MODES.ENDLESS:
                                switchSkin(0);
                                break;
                        }

                    }

                    // Boss rush spawns the level's boss on any frame when none is on stage.
                    if (!bossOnStage && gameMode == GAME_MODES.BOSS_RUSH)
                    {
                        spawnBoss(currentLevel.boss);
                    }
                    // A wave spawns when more than SPAWNING_INTERVAL ms have built up and no boss
                    // is present. Size is 1 + round / 3 in integer math after round is raised, so
                    // rounds 1 and 2 give 1 enemy, 3 to 5 give 2, 6 to 8 give 3.
                    if (timeSinceLastSpawn > SPAWN.SPAWNING_INTERVAL && !bossOnStage)
                    {
                        timeSinceLastSpawn = 0;
                        round++;
                        currentLevel.roundsBeforeBoss--;
                        spawnEnemies(1 + (round / 3));
                    }

                    // Lightning bolts update and are removed once life drops below 1.
                    List<Lightning> lightningsToRemove = new List<Lightning>();
                    foreach (Lightning lightning in lightningList)
                    {
                        lightning.update();
                        if (lightning.life < 1)
                            lightningsToRemove.Add(lightning);
                    }

                    foreach (Lightning lightning in lightningsToRemove)
                    {
                        lightningList.Remove(lightning);
                    }


                    foreach (Lightning lightning in lightningsToRemove)
                    {
                        lightningList.Remove(lightning);
                    }

                    // Players holding fire shoot with their current weapon; only BULLET and FIRE
                    // are dispatched here, and any other weapon value fires nothing from this
                    // loop.
                    for (int i = 0; i < 4; i++)
                    {
                        if (player[i] != null && player[i].isShooting())
                        {
                            switch (player[i].currentWeapon)
                            {
                                case WEAPONS.BULLET:
                                    shoot(i, sysTime.ElapsedGameTime.Milliseconds);
                                    break;
                                case WEAPONS.FIRE:
                                    shootFire(i, sysTime.ElapsedGameTime.Milliseconds);
                                    break;
                            }
                        }
                    }

                    // Shot pass by index over shots: each active shot is tested against the Simon
                    // nodes, portal activators, spring shields, bubble drops and every enemy.
                    // destroyBullet does not leave these loops, so one shot can still register
                    // against several targets in the same frame.
                    for (int i = 0; i < shots.Count; i++)
                    {
                        thisBullet = shots[i];
                        if (thisBullet.isActive)
                        {
                            thisBullet.update(gameTime.ElapsedGameTime.Milliseconds);
                            // While the Simon boss waits, a shot touching a node records it in
                            // nodeHit; if it touches more than one, the last test wins, in the
                            // order red, green, yellow, blue.
                            if (simonCore.isActive && simonCore.state == SIMON_BOSS.WAITING)
                            {
                                if (checkCollision(simonCore.redNode, thisBullet, false))
                                {
                                    simonCore.nodeHit = SIMON_BOSS.RED;
                                }

                                if (checkCollision(simonCore.greenNode, thisBullet, false))
                                {
                                    simonCore.nodeHit = SIMON_BOSS.GREEN;
                                }
                                if (checkCollision(simonCore.yellowNode, thisBullet, false))
                                {
                                    simonCore.nodeHit = SIMON_BOSS.YELLOW;
                                }

                                if (checkCollision(simonCore.blueNode, thisBullet, false))
                                {
                                    simonCore.nodeHit = SIMON_BOSS.BLUE;
                                }
                            }
                            // Shooting an activator while its portal is active makes that portal
                            // the activePortal used by the teleports below, and uses up the shot.
                            if (portal1.isActive && checkCollision(activator1, thisBullet, false))
                            {
                                activePortal = portal1;
                                thisBullet.destroyBullet();
                            }
                            if (portal2.isActive && checkCollision(activator2, thisBullet, false))
                            {
                                activePortal = portal2;
                                thisBullet.destroyBullet();
                            }
                            if (portal3.isActive && checkCollision(activator3, thisBullet, false))
                            {
                                activePortal = portal3;
                                thisBullet.destroyBullet();
                            }
                            if (portal4.isActive && checkCollision(activator4, thisBullet, false))
                            {
                                activePortal = portal4;
                                thisBullet.destroyBullet();
                            }
                            // Each of the three spring shields absorbs any shot that collides with
                            // it.
                            if (mainSpringBossCore.isActive)
                            {
                                if (outershield.checkCollision(thisBullet)) {
                                    
                                    thisBullet.destroyBullet();
                                }
                                if (middleshield.checkCollision(thisBullet))
                                {
                                    
                                    thisBullet.destroyBullet();
                                }
                                if (innershield.checkCollision(thisBullet))
                                {
                                    
                                    thisBullet.destroyBullet();
                                }
                            }
                            // Bubble-boss drops take damage and are pushed by 0.8 of the shot's
                            // velocity.
                            if (bubbleBoss != null && bubbleBoss.isActive)
                            {
                                foreach (Drop drop in bubbleBoss.drops)
                                {
                                    if (drop.checkCollision(thisBullet))
                                    {
                                        // The damage test picks MISSILES.DAMAGE when the shot's
                                        // ToString gives "Fittest.Missile", which is what the
                                        // default ToString returns for an object of type
                                        // Fittest.Missile; anything else deals BULLET.DAMAGE. The
                                        // same test repeats in each branch below.
                                        drop.wasHit(thisBullet.getPlayerNumber(), ("Fittest.Missile".Equals(thisBullet.ToString())) ? MISSILES.DAMAGE : BULLET.DAMAGE);
                                        drop.setSpeed(drop.getSpeed() + thisBullet.getSpeed() * 0.8f);
                                        thisBullet.destroyBullet();
                                    }
                                }
                            }
                            for (int j = 0; j < enemies.Count; j++)
                            {
                                // A mine in state 2 deals 10 damage to each enemy this loop
                                // reaches within a squared distance of 50000 (about 224 px),
                                // whether or not it collides.
                                if (thisBullet.type == WEAPONS.MINE && thisBullet.state == 2)
                                {
                                    if (Vector2.DistanceSquared(thisBullet.getPosition(), enemies[j].getPosition()) < 50000)
                                    {
                                        enemies[j].wasHit(thisBullet.getPlayerNumber(), 10);
                                    }
                                }
                                // On a hit the owner, if still alive, records the enemy kind; a
                                // mine switches to state 2, so enemies later in this loop fall
                                // under its area damage, and it is destroyed at the end of this
                                // shot's pass.
                                if (checkCollision(enemies[j], thisBullet, true))
                                {
                                    if (player[thisBullet.getPlayerNumber()] != null)
                                    {
                                        player[thisBullet.getPlayerNumber()].setLastEnemyHit(enemies[j].getName());
                                    }
                                    if (thisBullet.type == WEAPONS.MINE)
                                    {
                                        thisBullet.state = 2;
                                    }
                                    Play("Fittest EnemyNarrative EnemyHit Ver1");
                                    switch (enemies[j].getName())
                                    {
                                        case ENEMIES.BOSS_HIVE:
                                            // Hitting the hive also spawns a drone for the shooter
                                            // at a random offset of 0 to 100 px on each axis,
                                            // always in the positive X and Y directions from the
                                            // hive.
                                            spawnDrone(Vector2.Add(enemies[j].getPosition(), new Vector2((float)(rnd.NextDouble() * 100), (float)(rnd.NextDouble() * 100))), thisBullet.getPlayerNumber());
                                            enemies[j].wasHit(thisBullet.getPlayerNumber(), ("Fittest.Missile".Equals(thisBullet.ToString())) ? MISSILES.DAMAGE : BULLET.DAMAGE);
                                            break;
                                        case ENEMIES.SEEKER:
                                        case ENEMIES.FLOATER:
                                        case ENEMIES.ROD:
                                        case ENEMIES.STIKER:
                                        case ENEMIES.DRONE:
                                        case ENEMIES.ENEMY_BULLET:
                                        case ENEMIES.ENEMY_FIRE:
                                            enemies[j].wasHit(thisBullet.getPlayerNumber(), ("Fittest.Missile".Equals(thisBullet.ToString())) ? MISSILES.DAMAGE : BULLET.DAMAGE);
                                            break;
                                        case ENEMIES.SHRINKER:
                                            enemies[j].wasHit(thisBullet.getPlayerNumber(), ("Fittest.Missile".Equals(thisBullet.ToString())) ? MISSILES.DAMAGE : BULLET.DAMAGE);
                                            break;
                                        case ENEMIES.STIKER_HIVE:
                                            enemies[j].wasHit(thisBullet.getPlayerNumber(), ("Fittest.Missile".Equals(thisBullet.ToString())) ? MISSILES.DAMAGE : BULLET.DAMAGE);
                                            break;
                                        case ENEMIES.SHOOTER:
                                            enemies[j].wasHit(thisBullet.getPlayerNumber(), ("Fittest.Missile".Equals(thisBullet.ToString())) ? MISSILES.DAMAGE : BULLET.DAMAGE);
                                            break;
                                        case ENEMIES.BOUNCER:
                                            // Bouncers deflect rather than take damage: the shot's
                                            // velocity is rotated by nextRandom() radians, its
                                            // drawn rotation follows the new heading, and the shot
                                            // survives the check after this switch.
                                            thisBullet.setSpeed(Vector2.Transform(thisBullet.getSpeed(), Matrix.CreateRotationZ(nextRandom())));
                                            thisBullet.rotation = (float)Math.Atan2(thisBullet.getSpeedY(), thisBullet.getSpeedX());
                                            Play("Fittest EnemyAttack BouncerBounce Ver1");
                                            break;
                                        case ENEMIES.FEEDER:
                                            // A feeder eats a plain bullet when the bullet's unit
                                            // direction plus the feeder's speed has length below
                                            // 0.5. Example: heading (1, 0) against feeder speed
                                            // (-0.8, 0) gives (0.2, 0), length 0.2, so it is
                                            // eaten; the same bullet against speed (0.8, 0) gives
                                            // length 1.8 and deals damage.
                                            Feeder feeder = (Feeder)enemies[j];
                                            Vector2 sum = thisBullet.getSpeed();
                                            sum.Normalize();
                                            sum = Vector2.Add(sum, enemies[j].getSpeed());
                                            if (thisBullet.type == WEAPONS.BULLET) //regular bullets are eaten
                                            {
                                                if (sum.Length() < 0.5)
                                                {
                                                    feeder.eatBullet();
                                                }
                                                else
                                                    feeder.wasHit(thisBullet.getPlayerNumber(), ("Fittest.Missile".Equals(thisBullet.ToString())) ? MISSILES.DAMAGE : BULLET.DAMAGE);
                                            }
                                            else //missiles and lasers are not
                                            {
                                                feeder.wasHit(thisBullet.getPlayerNumber(), ("Fittest.Missile".Equals(thisBullet.ToString())) ? MISSILES.DAMAGE : BULLET.DAMAGE);
                                            }
                                            break;
                                        case ENEMIES.SIMON_BOSS:
                                            // The Simon core takes damage only while isVulnerable;
                                            // other hits on it do nothing.
                                            if (simonCore.isVulnerable)
                                                enemies[j].wasHit(thisBullet.getPlayerNumber(), ("Fittest.Missile".Equals(thisBullet.ToString())) ? MISSILES.DAMAGE : BULLET.DAMAGE);
                                            break;
                                        case ENEMIES.SQUIDDY:
                                        case ENEMIES.ABSORBER:
                                        case ENEMIES.LEECH:
                                        case ENEMIES.SPINNER:
                                        case ENEMIES.INTERDICTOR:
                                        case ENEMIES.SPIKE:
                                        case ENEMIES.SHIELD:
                                        case ENEMIES.CORE:
                                        case ENEMIES.SUPER_SQUID:
                                        case ENEMIES.WALL:
                                        default:
                                            enemies[j].wasHit(thisBullet.getPlayerNumber(), ("Fittest.Missile".Equals(thisBullet.ToString())) ? MISSILES.DAMAGE : BULLET.DAMAGE);
                                            break;
                                    }
                                    // Every shot that hits is used up except on a bouncer.
                                    if (enemies[j].getName() != ENEMIES.BOUNCER)
                                        thisBullet.destroyBullet();
                                }
                            }
                        }

                        // Runs after the enemy checks whether or not the shot was active,
                        // destroying any shot in state 2 with a small particle burst, except for
                        // fire.
                        if (thisBullet.state == 2)
                        {
                            thisBullet.destroyBullet();
                            if (thisBullet.type != WEAPONS.FIRE)
                                particleExplosion(thisBullet.getPosition(), 90, 20, 10);
                        }
                    }

                    // Objectives update while enabled; spawnObjectives is called on each frame
                    // their state is DISABLED.
                    if (obj.getState() != OBJECTIVES.DISABLED)
                        obj.update(sysTime.ElapsedGameTime.Milliseconds, player);
                    else
                        spawnObjectives();

                    // While time slow is active, everything below runs only about once every 50
                    // ms. When it ends after 10 s the pitch ramps back up and the rest of that
                    // frame's play is skipped; the pad states are still taken at the end of Update.
                    if (timeSlow == true)
                    {
                        timeSlowDuration += gameTime.ElapsedGameTime.Milliseconds;
                        if (timeSlowDuration > 10000)
                        {
                            timeSlow = false;
                            pitchUp = true;
                            timeSlowDuration = 0;
                            timeSlowCounter = 0;
                            break;
                        }
                        else
                        {
                            timeSlowCounter += gameTime.ElapsedGameTime.Milliseconds;
                            if (timeSlowCounter > 50)
                            {
                                timeSlowCounter = 0;
                            }
                            else
                                break;
                        }
                    }

                    // Spinner merging: each active, mergeable pair closer than MERGE_DISTANCE_SQ
                    // (a squared distance) merges into the lower index if their counts total 3 or
                    // less. Example: counts 1 and 2 make one spinner of count 3 with the aSpinner3
                    // art, while 2 and 2 stay apart.
                    for (int i = 0; i < spinnerList.Count - 1; i++)
                        if (!spinnerList[i].idle && spinnerList[i].canMerge)
                            for (int j = i + 1; j < spinnerList.Count; j++)
                                if (!spinnerList[j].idle && spinnerList[j].canMerge && Vector2.DistanceSquared(spinnerList[i].getPosition(), spinnerList[j].getPosition()) < SPINNER.MERGE_DISTANCE_SQ && spinnerList[i].count + spinnerList[j].count <= 3)
                                {
                                    spinnerList[i].count += spinnerList[j].count;
                                    switch (spinnerList[i].count)
                                    {
                                        case 2:
                                            spinnerList[i].animation = aSpinner2[nextSkin];
                                            break;
                                        case 3:
                                            spinnerList[i].animation = aSpinner3[nextSkin];
                                            break;
                                    }
                                    // The absorbed spinner leaves enemies but stays in
                                    // spinnerList; being idle keeps it out of every later pair, in
                                    // this pass and after.
                                    spinnerList[j].idle = true;
                                    enemies.Remove(spinnerList[j]);
                                }
                    // Main enemy pass, in order for each enemy: handle death, push it away from
                    // warping players, run its kind-specific update, then test contact with each
                    // player.
                    for (int i = 0; i < enemies.Count; i++)
                    {
                        #region killenemies
                        // A dead enemy is queued rather than removed, so indices stay valid during
                        // the loop; its points go to lastHitBy. Bullets, spikes and enemy fire die
                        // without an explosion, and enemy fire also without the destroy cue.
                        if (enemies[i].life <= 0)
                        {
                            enemiesToRemove.Add(enemies[i]);
                            if (enemies[i].getName() != ENEMIES.ENEMY_BULLET && enemies[i].getName() != ENEMIES.SPIKE && enemies[i].getName() != ENEMIES.ENEMY_FIRE)
                                particleExplosion(enemies[i].getPosition(), EXPLOSION.COUNT, EXPLOSION.SPREAD, EXPLOSION.LIFE);
                            score.addPoints(enemies[i].pointValue, enemies[i].lastHitBy);
                            if (enemies[i].getName() != ENEMIES.ENEMY_FIRE)
                                Play("Fittest EnemyNarrative EnemyDestroyed Ver1");
                            // Boss deaths clear bossOnStage, reset the skin with switchSkin(0) and
                            // tear down their parts: linked enemies are queued for removal or have
                            // their life set to 0 so the death check picks them up.
                            if (enemies[i].getName() == ENEMIES.SPIRAL)
                            {
                                bossOnStage = false;
                                switchSkin(0);
                            }
                            if (enemies[i].getName() == ENEMIES.PRISM_BOSS)
                            {
                                bossOnStage = false;
                                PrismBoss prismBoss = (PrismBoss)enemies[i];
                                for (int j = 0; j < 4; j++)
                                    enemiesToRemove.Add(prismBoss.walls[j]);
                                for (int j = 0; j < 6; j++)
                                    enemiesToRemove.Add(prismBoss.orbs[j]);
                                switchSkin(0);

                            }
                            if (enemies[i].getName() == ENEMIES.CORE)
                            {
                                bossOnStage = false;

                                // With life 0, each sub-core is queued when the loop reaches it:
                                // this frame if it comes later in the list, next frame otherwise.
                                SpringBossCore1.life = 0;
                                SpringBossCore2.life = 0;
                                SpringBossCore3.life = 0;
                                mainSpringBossCore.isActive = false;
                                switchSkin(0);
                            }
                            if (enemies[i].getName() == ENEMIES.BLADE_BOSS_SHIP)
                            {
                                bossOnStage = false;
                                ralvoNo01_Ship.isActive = false;
                                foreach (RalvoNo01_Blade blade in ralvoNo01_Ship.blades)
                                {
                                    if (blade != null)
                                        blade.life = 0;
                                }
                                switchSkin(0);
                            }
                            // Spider death queues the head itself and drops every bomb and web.
                            if (enemies[i].getName() == ENEMIES.SPIDER_BOSS)
                            {
                                spiderBossHead.isActive = false;
                                enemiesToRemove.Add(spiderBossHead);
                                spiderBossBombList.Clear();
                                spiderBossWebList.Clear();
                                bossOnStage = false;
                                switchSkin(0);
                            }
                            if (enemies[i].getName() == ENEMIES.SIMON_BOSS)
                            {
                                simonCore.isActive = false;
                                simonCore.greenNode.isActive = false;
                                simonCore.redNode.isActive = false;
                                simonCore.yellowNode.isActive = false;
                                simonCore.blueNode.isActive = false;
                                bossOnStage = false;
                                enemiesToRemove.Add(simonCore.greenNode);
                                enemiesToRemove.Add(simonCore.redNode);
                                enemiesToRemove.Add(simonCore.yellowNode);
                                enemiesToRemove.Add(simonCore.blueNode);
                                enemiesToRemove.Add(simonCore);
                                switchSkin(0);
                            }
                            if (enemies[i].getName() == ENEMIES.GATE_BOSS)
                            {
                                GateBoss gateBoss = (GateBoss)enemies[i];
                                enemiesToRemove.Add(gateBoss.gateA1);
                                enemiesToRemove.Add(gateBoss.gateA2);
                                enemiesToRemove.Add(gateBoss.gateB1);
                                enemiesToRemove.Add(gateBoss.gateB2);
                                enemiesToRemove.Add(gateBoss.switch1);
                                enemiesToRemove.Add(gateBoss.switch2);
                                enemiesToRemove.Add(gateBoss.bottom);
                                enemiesToRemove.Add(gateBoss.top);
                                enemiesToRemove.Add(gateBoss.side);
                                bossOnStage = false;
                                switchSkin(0);
                            }
                            if (enemies[i].getName() == ENEMIES.BOSS_HIVE)
                            {
                                bossOnStage = false;
                                switchSkin(0);
                            }
                            // WBC also matches the combined check just below, which additionally
                            // clears isSuperSquidOnStage.
                            if (enemies[i].getName() == ENEMIES.WBC)
                            {
                                bossOnStage = false;
                                wallH1.life = 0;
                                wallH2.life = 0;
                                wallV1.life = 0;
                                wallV2.life = 0;
                                portal1.isActive = false;
                                portal2.isActive = false;
                                portal3.isActive = false;
                                portal4.isActive = false;
                                switchSkin(0);
                            }
                            if (enemies[i].getName() == ENEMIES.SUPER_SQUID || enemies[i].getName() == ENEMIES.WBC || enemies[i].getName() == ENEMIES.BUBBLE_BOSS || enemies[i].getName() == ENEMIES.SPRINGY_BOSS)
                            {
                                bossOnStage = false;
                                isSuperSquidOnStage = false;
                                switchSkin(0);
                            }

                        }
                        #endregion

                        #region fixenemiesposition
                        // Warp push: except for walls, an enemy within a squared distance of 50000
                        // (about 224 px) of a warping player's warp position moves 10 px straight
                        // away from it each frame, once for each such player.
                        if (enemies[i].getName() != ENEMIES.WALL)
                        {
                            for (int j = 0; j < 4; j++)
                            {
                                if (player[j] != null && player[j].isWarping() && Vector2.DistanceSquared(enemies[i].getPosition(), player[j].getWarpPosition()) < 50000)
                                {
                                    Vector2 push = Vector2.Subtract(enemies[i].getPosition(), player[j].getWarpPosition());
                                    push.Normalize();
                                    push = push * 10;
                                    enemies[i].setPosition(Vector2.Add(enemies[i].getPosition(), push));
                                }
                            }
                        }
                        #endregion

                        // Kind-specific update. Any exception thrown inside, including a failed
                        // cast, falls back to the parameterless update().
                        try
                        {
                            switch (enemies[i].getName())
                            {
                                case ENEMIES.BOSS_HIVE:
                                    BossHive bossHive = (BossHive)enemies[i];
                                    bossHive.update(gameTime.ElapsedGameTime.Milliseconds);
                                    // A still hive spawns an ownerless drone (owner -1) each time
                                    // timeSinceLastDrone passes DRONE_SPAWN_SPEED.
                                    if ((bossHive.bossState == BOSS_HIVE.STATE_STILL) && (bossHive.timeSinceLastDrone > BOSS_HIVE.DRONE_SPAWN_SPEED))
                                    {
                                        spawnDrone(enemies[i].getPosition(), -1);
                                        bossHive.timeSinceLastDrone = 0;
                                    }
                                    break;
                                case ENEMIES.SEEKER:
                                case ENEMIES.BOUNCER:
                                    // Chasers receive the closest player as their target along
                                    // with the frame time.
                                    enemies[i].update(closestPlayer(enemies[i]), gameTime.ElapsedGameTime.Milliseconds);
                                    break;
                                case ENEMIES.LEECH:
                                    enemies[i].update(closestPlayer(enemies[i]), gameTime.ElapsedGameTime.Milliseconds);
                                    break;
                                case ENEMIES.SQUIDDY:
                                    enemies[i].update(closestPlayer(enemies[i]), gameTime.ElapsedGameTime.Milliseconds);
                                    break;
                                case ENEMIES.SHRINKER:
                                    Shrinker shrinker = (Shrinker)enemies[i];
                                    shrinker.update(sysTime.ElapsedGameTime.Milliseconds);
                                    // A shrinker fires getSides() + 1 bullets evenly spaced from
                                    // its rotation plus 90°: with 3 sides that is 4 bullets, 90°
                                    // apart, each 15 px out with velocity direction * 8.
                                    if (shrinker.timeSinceLastShot > SHRINKER.SHOOT_INTERVAL)
                                    {
                                        float incPerBullet = MathHelper.TwoPi / (shrinker.getSides() + 1);
                                        Vector2 direction = new Vector2();
                                        for (int j = 0; j <= shrinker.getSides(); j++)
                                        {
                                            direction.X = (float)Math.Sin(shrinker.rotation + MathHelper.PiOver2 + ((j) * (incPerBullet)));
                                            direction.Y = -1f * (float)Math.Cos(shrinker.rotation + MathHelper.PiOver2 + ((j) * (incPerBullet)));
                                            direction.Normalize();
                                            spawnEnemyBullet(Vector2.Add(shrinker.getPosition(), direction * 15), direction * 8);
                                            shrinker.timeSinceLastShot = 0;
                                        }


                                    }
                                    break;
                                case ENEMIES.FLOATER:
                                case ENEMIES.ENEMY_BULLET:
                                    ((Actor)enemies[i]).update(gameTime.ElapsedGameTime.Milliseconds);
                                    break;
                                case ENEMIES.ABSORBER:
                                    ((Actor)enemies[i]).update(gameTime.ElapsedGameTime.Milliseconds);
                                    break;
                                case ENEMIES.WBC:
                                    enemies[i].update(gameTime);
                                    break;
                                case ENEMIES.STIKER_HIVE:
                                    StikerHive hive = (StikerHive)enemies[i];
                                    ((Actor)hive).update(sysTime.ElapsedGameTime.Milliseconds);
                                    // An exploded hive releases 8 stikers and is queued for
                                    // removal; the explode cue is played once for each stiker.
                                    if (hive.HiveExploded())
                                    {
                                        for (int j = 0; j < 8; j++)
                                        {
                                            Play("Fittest EnemyAttack StickerExplodes Ver1");
                                            // With steps of Math.PI / 4, j from 0 to 7 puts
                                            // the 8 stickers 45° apart on a 40 px circle.
                                            float stikerX = hive.getPositionX() + (float)(40 * Math.Cos(j * (Math.PI / 4)));
                                            float stikerY = hive.getPositionY() + (float)(40 * Math.Sin(j * (Math.PI / 4)));

                                            spawnStiker(new Vector2(stikerX, stikerY));
                                        }
                                        particleExplosion(enemies[i].getPosition(), 50, 15, 3);
                                        enemiesToRemove.Add(enemies[i]);
                                    }
                                    break;
                                case ENEMIES.STIKER:
                                    enemies[i].update(closestPlayer(enemies[i]), gameTime.ElapsedGameTime.Milliseconds);
                                    break;
                                case ENEMIES.SHOOTER:
                                    // Shooters are updated with the whole GameTime.
                                    enemies[i].update(sysTime);
                                    break;
                                case ENEMIES.FEEDER:
                                    enemies[i].update(closestPlayer(enemies[i]), gameTime.ElapsedGameTime.Milliseconds);
                                    Feeder feeder = (Feeder)enemies[i];
                                    // A shooting feeder fires one bullet from its own position
                                    // with velocity 15 × its speed, so the bullet travels along
                                    // the feeder's heading.
                                    if (feeder.isFeederShooting(sysTime))
                                    {
                                        spawnEnemyBullet(feeder.getPosition(), feeder.getSpeed() * 15);
                                    }
                                    break;
                                case ENEMIES.CORE:
                                    Core core = (Core)enemies[i];
                                    core.update(sysTime.ElapsedGameTime.Milliseconds);
                                    // Only a core with a parent shoots, every 4000 ms: 6 bullets
                                    // TwoPi/6 apart.
                                    if ((core.timeSinceLastShot > 4000) && (core.parent != null))
                                    {
                                        float incPerBullet = MathHelper.TwoPi / 6;
                                        Vector2 direction = new Vector2();
                                        for (int j = 0; j < 6; j++)
                                        {
                                            direction.X = (float)Math.Sin(core.rotation + ((j) * (incPerBullet)));
                                            direction.Y = -1f * (float)Math.Cos(core.rotation + ((j) * (incPerBullet)));
                                            direction.Normalize();
                                            spawnEnemyBullet(Vector2.Add(core.getPosition(), direction * 15), direction * 8);
                                            core.timeSinceLastShot = 0;
                                        }


                                    }
                                    break;
                                // The spider head is updated earlier in this method, so its entry
                                // here does nothing.
                                case ENEMIES.SPIDER_BOSS:
                                    break;
                                default:
                                    ((Actor)enemies[i]).update(gameTime.ElapsedGameTime.Milliseconds);
                                    break;
                            }
                        }
                        catch (Exception)
                        {
                            enemies[i].update();
                        }

                        for (int j = 0; j < 4; j++)
                        {
                            if (player[j] != null)
                            {
                                // Walls and interdictors cancel a player's warp on contact,
                                // whatever the player's vulnerability.
                                if (enemies[i].getName() == ENEMIES.WALL || enemies[i].getName() == ENEMIES.INTERDICTOR)
                                {
                                    if (checkCollision(enemies[i], player[j], false))
                                    {
                                        player[j].stopWarp();
                                    }
                                }
                            }

                            // Contact with a vulnerable, non-warping player: stikers and leeches
                            // attach and are removed, webs stop the player, walls do nothing, and
                            // anything else clears attachments and costs a life. The Simon boss is
                            // tested separately just below with the other collision mode.
                            if (player[j] != null && player[j].isVulnerable && enemies[i].getName() != ENEMIES.SIMON_BOSS && !player[j].isWarping() && checkCollision(enemies[i], player[j], true))
                            {
                                switch (enemies[i].getName())
                                {
                                    case ENEMIES.WALL:
                                    case ENEMIES.SIMON_BOSS:
                                        break;
                                    case ENEMIES.STIKER:
                                        player[j].attachedStikers += 1;
                                        enemiesToRemove.Add(enemies[i]);
                                        break;
                                    case ENEMIES.LEECH:
                                        player[j].attachedLeeches += 1;
                                        enemiesToRemove.Add(enemies[i]);
                                        break;
                                    case ENEMIES.SPIDER_BOSS_WEB:
                                        player[j].setSpeed(Vector2.Zero);
                                        break;

                                    default:
                                        player[j].attachedStikers = 0;
                                        player[j].attachedLeeches = 0;
                                        Play("Fittest PlayerNarrative PlayerDies Ver1");
                                        player[j].loseLife();
                                        break;
                                }
                            }
                            // The break leaves the player loop for this enemy, so once the Simon
                            // boss hits a player no later player is tested against it this frame.
                            if (player[j] != null && player[j].isVulnerable && enemies[i].getName() == ENEMIES.SIMON_BOSS && !player[j].isWarping() && checkCollision(enemies[i], player[j], false))
                            {
                                player[j].attachedStikers = 0;
                                Play("Fittest PlayerNarrative PlayerDies Ver1");
                                player[j].loseLife();
                                break;

                            }
                            // Shielded players, invulnerable with respawnTimer -1 as the shield
                            // pick-up leaves them: touching any enemy spends the shield by making
                            // the player vulnerable again, and the common kinds listed are also
                            // destroyed; bosses and other kinds survive.
                            if (player[j] != null && !player[j].isVulnerable && player[j].respawnTimer == -1 && checkCollision(enemies[i], player[j], true))
                            {
                                if (enemies[i].getName() == ENEMIES.ABSORBER || enemies[i].getName() == ENEMIES.BOUNCER || enemies[i].getName() == ENEMIES.DRONE || enemies[i].getName() == ENEMIES.ENEMY_BULLET || enemies[i].getName() == ENEMIES.ENEMY_FIRE || enemies[i].getName() == ENEMIES.FEEDER || enemies[i].getName() == ENEMIES.FLOATER || enemies[i].getName() == ENEMIES.INTERDICTOR || enemies[i].getName() == ENEMIES.LEECH || enemies[i].getName() == ENEMIES.MISSILE || enemies[i].getName() == ENEMIES.ROD || enemies[i].getName() == ENEMIES.SEEKER || enemies[i].getName() == ENEMIES.SHOOTER || enemies[i].getName() == ENEMIES.SHRINKER || enemies[i].getName() == ENEMIES.SPIKE || enemies[i].getName() == ENEMIES.SPINNER || enemies[i].getName() == ENEMIES.SQUIDDY || enemies[i].getName() == ENEMIES.STIKER || enemies[i].getName() == ENEMIES.STIKER_HIVE)
                                {
                                    enemiesToRemove.Add(enemies[i]);
                                }
                                player[j].isVulnerable = true;
                            }
                        }
                    }

                    // Queued removals are applied after the pass, through destroyEnemy.
                    foreach (Enemy enemyToRemove in enemiesToRemove)
                    {
                        destroyEnemy(enemyToRemove);
                    }
                    // Only the first queued addition joins enemies each frame; the rest wait in
                    // order.
                    if (enemiesToAdd.Count > 0)
                    {
                        enemies.Add(enemiesToAdd[0]);
                        enemiesToAdd.Remove(enemiesToAdd[0]);
                    }
                    // The removal queue is emptied for the next frame; enemiesToAdd keeps what is
                    // left.
                    enemiesToRemove.Clear();

                    // Portal teleport for vulnerable, non-warping players. Touching the active
                    // portal moves the player from player[i].portal by a corner offset: (100,100)
                    // for portal 1, (-100,100) for 2, (100,-100) for 3, (-100,-100) for 4.
                    // Touching any other active portal sends the player to the active portal plus
                    // (100,100).
                    for (int i = 0; i < 4; i++)
                    {
                        if (player[i] != null && player[i].isVulnerable && !player[i].isWarping())
                        {
                            if (portal1.isActive && checkCollision(portal1, player[i], true))
                            {
                                if (portal1 == activePortal)
                                    player[i].setPosition(Vector2.Add(player[i].portal.getPosition(), new Vector2(100, 100)));
                                else
                                    player[i].setPosition(Vector2.Add(activePortal.getPosition(), new Vector2(100, 100)));
                            }
                            if (portal2.isActive && checkCollision(portal2, player[i], true))
                            {
                                if (portal2 == activePortal)
                                    player[i].setPosition(Vector2.Add(player[i].portal.getPosition(), new Vector2(-100, 100)));
                                else
                                    player[i].setPosition(Vector2.Add(activePortal.getPosition(), new Vector2(100, 100)));
                            }
                            if (portal3.isActive && checkCollision(portal3, player[i], true))
                            {
                                if (portal3 == activePortal)
                                    player[i].setPosition(Vector2.Add(player[i].portal.getPosition(), new Vector2(100, -100)));
                                else
                                    player[i].setPosition(Vector2.Add(activePortal.getPosition(), new Vector2(100, 100)));
                            }
                            if (portal4.isActive && checkCollision(portal4, player[i], true))
                            {
                                if (portal4 == activePortal)
                                    player[i].setPosition(Vector2.Add(player[i].portal.getPosition(), new Vector2(-100, -100)));
                                else
                                    player[i].setPosition(Vector2.Add(activePortal.getPosition(), new Vector2(100, 100)));

                            }
                        }
                    }


                    //spawn/update/kill powerups
                    spawnPowerUp();
                    // spawnPowerUp runs every frame. Each power-up updates and is tested against
                    // all four players, so every player touching it in the same frame gets its
                    // effect and it is queued once per such player.
                    foreach (PowerUp powerup in powerUps)
                    {
                        powerup.update(gameTime.ElapsedGameTime.Milliseconds);

                        for (int i = 0; i < 4; i++)
                        {
                            if (player[i] != null && checkCollision(powerup, player[i], false))
                            {
                                if (powerup.getType() == POWER_UP.LIFE)
                                {
                                    player[i].gainLife();

                                    Play("Fittest PlayerPowerup Life Ver1");
                                    tempMessage = new TempMessage("Player " + (i + 1) + " got 1 life", 2000);
                                    // messageSinceLastCom and messageSinceLastComPlayer record the
                                    // latest pick-up's kind and player index; each branch below
                                    // sets both.
                                    messageSinceLastCom = POWER_UP.LIFE;
                                    messageSinceLastComPlayer = (byte)i;
                                }
                                if (powerup.getType() == POWER_UP.MULTISHOT)
                                {
                                    player[i].addGunRank();
                                    Play("Fittest PlayerPowerup Bomb Ver1");
                                    tempMessage = new TempMessage("Player " + (i + 1) + " got more bullets", 2000);
                                    messageSinceLastCom = POWER_UP.MULTISHOT;
                                    messageSinceLastComPlayer = (byte)i;
                                }
                                if (powerup.getType() == POWER_UP.SHOOT_SPEED)
                                {
                                    player[i].addShootSpeed(10);
                                    Play("Fittest PlayerPowerup Bomb Ver1");
                                    tempMessage = new TempMessage("Player " + (i + 1) + " got faster shots", 2000);
                                    messageSinceLastCom = POWER_UP.SHOOT_SPEED;
                                    messageSinceLastComPlayer = (byte)i;
                                }
                                if (powerup.getType() == POWER_UP.BOMB)
                                {
                                    // Bombs go to the single availableBombs count rather than to
                                    // the collecting player.
                                    availableBombs++;
                                    Play("Fittest PlayerPowerup Bomb Ver1");
                                    tempMessage = new TempMessage("Player " + (i + 1) + " got 1 bomb", 2000);
                                    messageSinceLastCom = POWER_UP.BOMB;
                                    messageSinceLastComPlayer = (byte)i;
                                }
                                if (powerup.getType() == POWER_UP.SHIELD)
                                {
                                    Play("Fittest PlayerPowerup Shield Ver1");
                                    // The shield is isVulnerable false with respawnTimer -1, the
                                    // pair the contact check above treats as a shield.
                                    player[i].isVulnerable = false;
                                    player[i].respawnTimer = -1;
                                    tempMessage = new TempMessage("Player " + (i + 1) + " got a shield", 2000);
                                    messageSinceLastCom = POWER_UP.SHIELD;
                                    messageSinceLastComPlayer = (byte)i;
                                }
                                if (powerup.getType() == POWER_UP.LIGHTNING)
                                {
                                    player[i].lightningRank++;
                                    Play("Fittest PlayerPowerup Bomb Ver1");
                                    tempMessage = new TempMessage("Player " + (i + 1) + " got improved lightning", 2000);
                                    messageSinceLastCom = POWER_UP.LIGHTNING;
                                    messageSinceLastComPlayer = (byte)i;
                                }
                                if (powerup.getType() == POWER_UP.MISSILE)
                                {
                                    player[i].missileCount++;
                                    Play("Fittest PlayerPowerup Bomb Ver1");
                                    tempMessage = new TempMessage("Player " + (i + 1) + " got more missiles", 2000);
                                    messageSinceLastCom = POWER_UP.MISSILE;
                                    messageSinceLastComPlayer = (byte)i;
                                }
                                if (powerup.getType() == POWER_UP.CHAFF)
                                {
                                    player[i].chaffLevel++;
                                    Play("Fittest PlayerPowerup Bomb Ver1");
                                    messageSinceLastCom = POWER_UP.CHAFF;
                                    messageSinceLastComPlayer = (byte)i;
                                    tempMessage = new TempMessage("Player " + (i + 1) + " got improved chaffs", 2000);
                                }
                                if (powerup.getType() == POWER_UP.TIMESLOW)
                                {
                                    Play("Fittest PlayerPowerup Bomb Ver1");
                                    // A second time-slow pick-up while one is running does not
                                    // extend it; only the message repeats.
                                    if (timeSlow == false)
                                    {
                                        timeSlow = true;
                                        pitchDown = true;
                                    }
                                    tempMessage = new TempMessage("TIMESLOW", 2000);
                                    messageSinceLastCom = POWER_UP.TIMESLOW;
                                    messageSinceLastComPlayer = (byte)i;
                                }
                                if (powerup.getType() == POWER_UP.FIRE)
                                {
                                    player[i].flameRank++;
                                    tempMessage = new TempMessage("Player " + (i + 1) + " got improved flames", 2000);
                                    messageSinceLastCom = POWER_UP.FIRE;
                                    messageSinceLastComPlayer = (byte)i;
                                }
                                powerUpsToRemove.Add(powerup);
                            }
                        }
                    }
                    // Picked-up power-ups are removed after the foreach, which cannot change the
                    // list during enumeration.
                    foreach (PowerUp powerUpToRemove in powerUpsToRemove)
                    {
                        powerUps.Remove(powerUpToRemove);
                    }
                    powerUpsToRemove.Clear();
                    break;

                //About Us
                case 2:
                    // Keyboard input is read a second time in this state, after the read before
                    // the switch.
                    CheckKeyboardInput();
                    break;
            }
            // base.Update lets XNA update the game's registered components.
            base.Update(gameTime);
            // Each pad's state is saved after all handling, so the next frame's checks see this
            // frame's states as the previous ones.
            for (int i = 0; i < 4; i++)
            {
                oldGamePadState[i] = GamePad.GetState(getGamePadIndex(i));
            }
        }

        #endregion
    }
}
