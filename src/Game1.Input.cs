/*
 * Turns one sample of the keyboard and the four gamepads into changes of the shared game state.
 * That state covers gameState, curMenu, curItem, the menu wheel's target angle, the player slots
 * and in-game actions such as moving, shooting, warping and weapon use. The outer switch on
 * gameState runs one handler per call. Each handler loops over controller indexes 0 to 3, reads
 * the pad through getGamePadIndex and compares it with oldGamePadState to spot fresh presses. Each
 * switch to GAMESTATES.MENU resets curItem, menuRotation and angleToRotateTo together. At the end
 * the keyboard snapshot is stored for the next call's edge tests.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using Microsoft.Xna.Framework.Net;
using Microsoft.Xna.Framework.Storage;

namespace Fittest
{
    /// <summary>
    /// This is the main type for your game
    /// </summary>
    public partial class Game1 : Microsoft.Xna.Framework.Game
    {
        /// <summary>
        /// Check input from keyboard and gamepad.
        /// </summary>
        /// 
        #region InputCheck
        protected void CheckKeyboardInput()
        {
            // The keyboard is sampled once. Every keyboard test below, including the debug keys in
            // INGAME, reads this snapshot, and it becomes oldKeyboardState at the end of the call.
            KeyboardState keyboardState = Keyboard.GetState();
            Keys[] pressedKeys = keyboardState.GetPressedKeys();
            // Returning here also skips the oldKeyboardState update at the bottom, so the stored
            // keyboard state stays as it was before the guide opened.
            if (Guide.IsVisible)
                return;
            // Speed and shooting are cleared before any input is read. In INGAME they are set
            // again only while arrow keys or sticks are held, so letting go stops the player on
            // the same frame.
            for (int i = 0; i < 4; i++)
            {
                // In a network session a slot is reset only when the gamer at the same index in
                // AllGamers is local. The Count check keeps the index inside the list, and players
                // of remote gamers are left alone.
                if (player[i] != null && networkSession != null && networkSession.AllGamers.Count > i && networkSession.AllGamers[i].IsLocal)
                {
                    player[i].setSpeed(0, 0);
                    player[i].stopShooting();
                }
                // Without a network session every filled slot from 0 to 3 is reset.
                if (player[i] != null && networkSession == null)
                {
                    player[i].setSpeed(0, 0);
                    player[i].stopShooting();
                }
            }

            switch (gameState)
            {
                // B or Back counts while held, not only on a fresh press, so any pad holding
                // either one returns to the menu.
                case GAMESTATES.HELP:
                    for (int i = 0; i < 4; i++)
                    {
                        GamePadState currentState = GamePad.GetState(getGamePadIndex(i));//pass index
                        GamePadButtons buttons = currentState.Buttons;

                        if (buttons.B == ButtonState.Pressed || buttons.Back == ButtonState.Pressed)
                        {
                            gameState = GAMESTATES.MENU;
                            curItem = 0;
                            menuRotation = 0;
                            // A quarter turn is the angle the menu wheel is aimed at whenever item
                            // 0 of a menu is freshly selected. The same three resets appear on
                            // every path back to the menu.
                            angleToRotateTo = MathHelper.TwoPi / 4;
                        }
                    }
                    break;

                // The gallery leaves on B or Back and cycles the shown skin with either trigger.
                case GAMESTATES.GALLERY:
                    for (int i = 0; i < 4; i++)
                    {
                        GamePadState currentState = GamePad.GetState(getGamePadIndex(i));//pass index
                        GamePadButtons buttons = currentState.Buttons;
                        if (buttons.B == ButtonState.Pressed || buttons.Back == ButtonState.Pressed)
                        {
                            gameState = GAMESTATES.MENU;
                            curItem = 0;
                            menuRotation = 0;
                            angleToRotateTo = MathHelper.TwoPi / 4;
                        }

                        GamePadState padState = GamePad.GetState(getGamePadIndex(i));
                        GamePadTriggers triggers = padState.Triggers;
                        // A trigger fires only when it crosses 0.5 between frames. For example,
                        // moving from 0.3 last frame to 0.8 now advances the skin once, and
                        // staying at 0.8 does nothing more. A value of exactly 0.5 counts as
                        // neither side.
                        if ((triggers.Left > 0.5f && oldGamePadState[i].Triggers.Left < 0.5f) || (padState.Triggers.Right > 0.5f && oldGamePadState[i].Triggers.Right < 0.5f))
                        {
                            currentSkin++;
                            // Skips any skin number not in the listed set. Those left out are 9
                            // (MECHANICAL), 14 (VICU) and 16, and values above 16 wrap to 0. For example, 8
                            // steps to 9, which is skipped, then to 10.
                            while (currentSkin != SKINS.WHITE_N_RED && currentSkin != SKINS.WHITE && currentSkin != SKINS.VEGETABLES && currentSkin != SKINS.SEA && currentSkin != SKINS.PEACE && currentSkin != SKINS.NEON && currentSkin != SKINS.MAP && currentSkin != SKINS.INSECTS && currentSkin != SKINS.HALLOWEEN && currentSkin != SKINS.CYAN && currentSkin != SKINS.CELL && currentSkin != SKINS.CASINO && currentSkin != SKINS.BOB && currentSkin != SKINS.BLOB)
                            {
                                currentSkin++;
                                if (currentSkin > 16)
                                    currentSkin = 0;
                            }
                        }
                    }
                    break;
                // The logo screen moves to the menu and switches the music to the "dark" cue.
                case GAMESTATES.LOGOS:
                    for (int i = 0; i < 4; i++)
                    {
                        GamePadState currentState = GamePad.GetState(getGamePadIndex(i));//pass index
                        GamePadButtons buttons = currentState.Buttons;
                        // && binds tighter than ||, so A counts while held, while Start counts
                        // only on a fresh press.
                        if (buttons.A == ButtonState.Pressed || buttons.Start == ButtonState.Pressed && oldGamePadState[i].Buttons.Start != ButtonState.Pressed)
                        {
                            gameState = GAMESTATES.MENU;
                            curItem = 0;
                            menuRotation = 0;
                            angleToRotateTo = MathHelper.TwoPi / 4;
                            // Any exception from stopping or starting the cue is swallowed, so the
                            // switch to the menu above still stands even if the audio calls fail.
                            try
                            {
                                music.Stop(AudioStopOptions.Immediate);
                                music = soundBank.GetCue("dark");
                                music.Play();
                            }
                            catch
                            {
                            }
                        }
                    }
                    break;
                // Initials entry works on a grid of letters indexed by curItem. Start confirms,
                // the stick or D-pad moves, A appends a letter and B deletes one.
                case GAMESTATES.NAME_ENTRY:
                    for (int i = 0; i < 4; i++)
                    {
                        GamePadState currentState = GamePad.GetState(getGamePadIndex(i));//pass index
                        GamePadButtons buttons = currentState.Buttons;

                        // Start acts only on a fresh press, so holding it does not save the score
                        // again on later frames.
                        if (buttons.Start == ButtonState.Pressed)
                        {
                            if (oldGamePadState[i].Buttons.Start != ButtonState.Pressed)
                            {
                                // SaveHighScore runs before LoadHighScores, so the reloaded
                                // highScoreData already holds the entry just saved when the high
                                // score screen draws it.
                                if (highScoresAvailable)
                                {
                                    gameState = GAMESTATES.HIGHSCORES;
                                    SaveHighScore();
                                    highScoreData = LoadHighScores(HighScoresFilename);
                                }
                                else
                                {
                                    // Without storage the name is dropped. Play returns to the
                                    // menu with all player slots cleared and a red message.
                                    gameState = GAMESTATES.MENU;
                                    curItem = 0;
                                    menuRotation = 0;
                                    angleToRotateTo = MathHelper.TwoPi / 4;
                                    for (int j = 0; j < 5; j++)
                                    {
                                        // Five slots are cleared here, one more than the four pad
                                        // indexes used elsewhere in this method.
                                        player[j] = null;
                                    }
                                    tempMessage = new TempMessage("No Storage Device Available", 5000, Color.Red);
                                    music.Stop(AudioStopOptions.Immediate);
                                    music = soundBank.GetCue("dark");
                                    music.Play();
                                }
                            }
                        }
                        // A fresh push past 0.5 on the left stick, or a fresh D-pad press, moves
                        // one step. Left and right move by 1, up and down by 10.
                        GamePadThumbSticks thumbSticks = GamePad.GetState(getGamePadIndex(i)).ThumbSticks;
                        if (thumbSticks.Left.X > 0.5 && oldGamePadState[i].ThumbSticks.Left.X < 0.5 || GamePad.GetState(getGamePadIndex(i)).DPad.Right == ButtonState.Pressed && oldGamePadState[i].DPad.Right != ButtonState.Pressed)
                        {
                            curItem++;
                        }
                        thumbSticks = GamePad.GetState(getGamePadIndex(i)).ThumbSticks;
                        if (thumbSticks.Left.X < -0.5 && oldGamePadState[i].ThumbSticks.Left.X > -0.5 || GamePad.GetState(getGamePadIndex(i)).DPad.Left == ButtonState.Pressed && oldGamePadState[i].DPad.Left != ButtonState.Pressed)
                        {
                            curItem--;
                        }
                        thumbSticks = GamePad.GetState(getGamePadIndex(i)).ThumbSticks;
                        if (thumbSticks.Left.Y > 0.5 && oldGamePadState[i].ThumbSticks.Left.Y < 0.5 || GamePad.GetState(getGamePadIndex(i)).DPad.Up == ButtonState.Pressed && oldGamePadState[i].DPad.Up != ButtonState.Pressed)
                        {
                            // Up subtracts 10 and down adds 10, which moves a whole row of a
                            // ten-wide grid.
                            curItem -= 10;
                        }
                        thumbSticks = GamePad.GetState(getGamePadIndex(i)).ThumbSticks;
                        if (thumbSticks.Left.Y < -0.5 && oldGamePadState[i].ThumbSticks.Left.Y > -0.5 || GamePad.GetState(getGamePadIndex(i)).DPad.Down == ButtonState.Pressed && oldGamePadState[i].DPad.Down != ButtonState.Pressed)
                        {
                            curItem += 10;
                        }

                        thumbSticks = GamePad.GetState(getGamePadIndex(i)).ThumbSticks;
                        // The hold timers grow only when the direction was held both last frame
                        // and now. So the first frame of a push is handled by the single step
                        // above, and only a sustained hold counts toward auto-repeat.
                        if (thumbSticks.Left.X > 0.5 && oldGamePadState[i].ThumbSticks.Left.X > 0.5 || GamePad.GetState(getGamePadIndex(i)).DPad.Right == ButtonState.Pressed && oldGamePadState[i].DPad.Right == ButtonState.Pressed)
                            thumbStickTime[i, DIRECTIONS.RIGHT] += sysTime.ElapsedGameTime.Milliseconds;
                        thumbSticks = GamePad.GetState(getGamePadIndex(i)).ThumbSticks;
                        if (thumbSticks.Left.X < -0.5 && oldGamePadState[i].ThumbSticks.Left.X < -0.5 || GamePad.GetState(getGamePadIndex(i)).DPad.Left == ButtonState.Pressed && oldGamePadState[i].DPad.Left == ButtonState.Pressed)
                            thumbStickTime[i, DIRECTIONS.LEFT] += sysTime.ElapsedGameTime.Milliseconds;
                        // keyDelay is one field shared by all pads and is added to once per pad in
                        // this loop. With a 16 ms frame it grows by 64 per call, so the repeat gap
                        // in real time is a quarter of KEYS.KEY_DELAY.
                        keyDelay += sysTime.ElapsedGameTime.Milliseconds;
                        // Once the right hold passes KEYS.TIME_TILL_REPEAT, curItem steps again
                        // each time keyDelay passes KEYS.KEY_DELAY. Zeroing keyDelay spaces out
                        // the repeats.
                        if (thumbStickTime[i, DIRECTIONS.RIGHT] > KEYS.TIME_TILL_REPEAT && keyDelay > KEYS.KEY_DELAY)
                        {
                            curItem++;
                            keyDelay = 0;
                        }
                        // The left repeat waits for a hold of more than 350 ms, a fixed value kept
                        // apart from KEYS.TIME_TILL_REPEAT. Changing that constant does not change
                        // this threshold.
                        if (thumbStickTime[i, DIRECTIONS.LEFT] > 350 && keyDelay > KEYS.KEY_DELAY)
                        {
                            curItem--;
                            keyDelay = 0;
                        }
                        thumbSticks = GamePad.GetState(getGamePadIndex(i)).ThumbSticks;
                        // The hold timer resets only when both the stick and the D-pad have let
                        // go of that direction.
                        if (thumbSticks.Left.X < 0.5 && GamePad.GetState(getGamePadIndex(i)).DPad.Right == ButtonState.Released)
                            thumbStickTime[i, DIRECTIONS.RIGHT] = 0;
                        thumbSticks = GamePad.GetState(getGamePadIndex(i)).ThumbSticks;
                        if (thumbSticks.Left.X > -0.5 && GamePad.GetState(getGamePadIndex(i)).DPad.Left == ButtonState.Released)
                            thumbStickTime[i, DIRECTIONS.LEFT] = 0;

                        // The index is clamped, not wrapped, to 0 to 25 before alphabet is read.
                        // For example, 20 plus Down gives 30 and is clamped to 25, while 3 minus
                        // Up gives -7 and becomes 0. So alphabet needs at least 26 entries.
                        if (curItem > 25)
                            curItem = 25;
                        if (curItem < 0)
                            curItem = 0;
                        // The name is capped at eight characters. With seven characters, one more
                        // A makes eight, and further presses are ignored until B removes one.
                        if (recordPlayerName.Length < 8)
                        {
                            if (GamePad.GetState(getGamePadIndex(i)).Buttons.A == ButtonState.Pressed)
                            {
                                if (oldGamePadState[i].Buttons.A != ButtonState.Pressed)
                                {
                                    recordPlayerName = recordPlayerName + alphabet[curItem];
                                }
                            }
                        }
                        // B removes the last character on each fresh press. At length zero it is
                        // ignored, which keeps Substring from getting a negative length.
                        if (recordPlayerName.Length > 0)
                        {
                            if (GamePad.GetState(getGamePadIndex(i)).Buttons.B == ButtonState.Pressed)
                            {
                                if (oldGamePadState[i].Buttons.B != ButtonState.Pressed)
                                {
                                    recordPlayerName = recordPlayerName.Substring(0, recordPlayerName.Length - 1);

                                }
                            }
                        }


                    }
                    break;
                // On the high score screen a fresh Start press or a held B or Back returns to the
                // menu with all player slots cleared.
                case GAMESTATES.HIGHSCORES:
                    for (int i = 0; i < 4; i++)
                    {
                        GamePadState currentState = GamePad.GetState(getGamePadIndex(i));//pass index
                        GamePadButtons buttons = currentState.Buttons;
                        if (buttons.Start == ButtonState.Pressed)
                        {
                            if (oldGamePadState[i].Buttons.Start != ButtonState.Pressed)
                            {
                                gameState = GAMESTATES.MENU;
                                curItem = 0;
                                menuRotation = 0;
                                angleToRotateTo = MathHelper.TwoPi / 4;
                                for (int j = 0; j < 5; j++)
                                {
                                    player[j] = null;
                                }
                                tempMessage = null;
                                music.Stop(AudioStopOptions.Immediate);
                                music = soundBank.GetCue("dark");
                                music.Play();
                            }

                        }
                        // This exit also forces curMenu back to MAIN, which the Start exit above
                        // does not do.
                        buttons = GamePad.GetState(getGamePadIndex(i)).Buttons;
                        if (buttons.Back == ButtonState.Pressed || buttons.B == ButtonState.Pressed)
                        {
                            gameState = GAMESTATES.MENU;
                            curMenu = MENU.MAIN;
                            curItem = 0;
                            menuRotation = 0;
                            angleToRotateTo = MathHelper.TwoPi / 4;
                            for (int j = 0; j < 5; j++)
                            {
                                player[j] = null;
                            }
                            tempMessage = null;
                            music.Stop(AudioStopOptions.Immediate);
                            music = soundBank.GetCue("dark");
                            music.Play();
                        }
                    }
                    break;
                // The menu is a wheel. Left and right change curItem and turn angleToRotateTo by
                // one item's share of a full turn. CONTROLS also takes up and down, and A or Start
                // confirms the current item.
                case GAMESTATES.MENU:
                    for (int i = 0; i < 4; i++)
                    {

                        GamePadState currentState = GamePad.GetState(getGamePadIndex(i));//pass index
                        GamePadDPad dPad = currentState.DPad;
                        // Right moves curItem down by one and turns the wheel positively. Left,
                        // further below, does the reverse.
                        if (dPad.Right == ButtonState.Pressed && oldGamePadState[i].DPad.Right != ButtonState.Pressed || GamePad.GetState(getGamePadIndex(i)).ThumbSticks.Left.X > 0.5 && oldGamePadState[i].ThumbSticks.Left.X < 0.5)
                        {
                            curItem--;
                            switch (curMenu)
                            {
                                // Each step is TwoPi divided by that menu's item count. A 4-item
                                // menu would turn a quarter turn per step, and an 8-item one an
                                // eighth. Menus not listed here, such as CONTROLS, QUIT and
                                // CREDITS, change curItem without turning the wheel.
                                case MENU.MAIN: angleToRotateTo += MathHelper.TwoPi / MENU.ITEMCOUNT[MENU.MAIN]; break;
                                case MENU.PLAY: angleToRotateTo += MathHelper.TwoPi / MENU.ITEMCOUNT[MENU.PLAY]; break;
                                case MENU.ONLINE: angleToRotateTo += MathHelper.TwoPi / MENU.ITEMCOUNT[MENU.ONLINE]; break;
                                case MENU.PLAYERLIMIT: angleToRotateTo += MathHelper.TwoPi / MENU.ITEMCOUNT[MENU.PLAYERLIMIT]; break;
                            }
                            Play("Fittest Menu Direction");
                        }
                        // Only CONTROLS reads up and down. A fresh push up moves to the previous
                        // item.
                        if (curMenu == MENU.CONTROLS)
                        {
                            dPad = GamePad.GetState(getGamePadIndex(i)).DPad;
                            if (dPad.Up == ButtonState.Pressed && oldGamePadState[i].DPad.Up != ButtonState.Pressed || GamePad.GetState(getGamePadIndex(i)).ThumbSticks.Left.Y > 0.5 && oldGamePadState[i].ThumbSticks.Left.Y < 0.5)
                            {
                                curItem--;
                            }
                        }

                        if (curMenu == MENU.CONTROLS)
                        {
                            dPad = GamePad.GetState(getGamePadIndex(i)).DPad;
                            if (dPad.Down == ButtonState.Pressed && oldGamePadState[i].DPad.Down != ButtonState.Pressed || GamePad.GetState(getGamePadIndex(i)).ThumbSticks.Left.Y < -0.5 && oldGamePadState[i].ThumbSticks.Left.Y > -0.5)
                            {
                                curItem++;
                            }
                        }

                        // A fresh left press or push increases curItem and turns the wheel back by
                        // one step.
                        dPad = GamePad.GetState(getGamePadIndex(i)).DPad;
                        if (dPad.Left == ButtonState.Pressed && oldGamePadState[i].DPad.Left != ButtonState.Pressed || GamePad.GetState(getGamePadIndex(i)).ThumbSticks.Left.X < -0.5 && oldGamePadState[i].ThumbSticks.Left.X > -0.5)
                        {
                            curItem++;
                            switch (curMenu)
                            {
                                case MENU.MAIN: angleToRotateTo -= MathHelper.TwoPi / MENU.ITEMCOUNT[MENU.MAIN]; break;
                                case MENU.PLAY: angleToRotateTo -= MathHelper.TwoPi / MENU.ITEMCOUNT[MENU.PLAY]; break;
                                case MENU.ONLINE: angleToRotateTo -= MathHelper.TwoPi / MENU.ITEMCOUNT[MENU.ONLINE]; break;
                                case MENU.PLAYERLIMIT: angleToRotateTo -= MathHelper.TwoPi / MENU.ITEMCOUNT[MENU.PLAYERLIMIT]; break;
                            }
                            Play("Fittest Menu Direction");
                        }

                        // The right and left hold timers and the shared keyDelay work as in
                        // initials entry. Held input auto-repeats the same item change and wheel
                        // turn, with a sound on each repeat.
                        if (GamePad.GetState(getGamePadIndex(i)).ThumbSticks.Left.X > 0.5 && oldGamePadState[i].ThumbSticks.Left.X > 0.5 || GamePad.GetState(getGamePadIndex(i)).DPad.Right == ButtonState.Pressed && oldGamePadState[i].DPad.Right == ButtonState.Pressed)
                            thumbStickTime[i, DIRECTIONS.RIGHT] += sysTime.ElapsedGameTime.Milliseconds;
                        if (GamePad.GetState(getGamePadIndex(i)).ThumbSticks.Left.X < -0.5 && oldGamePadState[i].ThumbSticks.Left.X < -0.5 || GamePad.GetState(getGamePadIndex(i)).DPad.Left == ButtonState.Pressed && oldGamePadState[i].DPad.Left == ButtonState.Pressed)
                            thumbStickTime[i, DIRECTIONS.LEFT] += sysTime.ElapsedGameTime.Milliseconds;
                        keyDelay += sysTime.ElapsedGameTime.Milliseconds;
                        if (thumbStickTime[i, DIRECTIONS.RIGHT] > KEYS.TIME_TILL_REPEAT && keyDelay > KEYS.KEY_DELAY)
                        {
                            curItem--;
                            switch (curMenu)
                            {
                                case MENU.MAIN: angleToRotateTo += MathHelper.TwoPi / MENU.ITEMCOUNT[MENU.MAIN]; break;
                                case MENU.PLAY: angleToRotateTo += MathHelper.TwoPi / MENU.ITEMCOUNT[MENU.PLAY]; break;
                                case MENU.ONLINE: angleToRotateTo += MathHelper.TwoPi / MENU.ITEMCOUNT[MENU.ONLINE]; break;
                                case MENU.PLAYERLIMIT: angleToRotateTo += MathHelper.TwoPi / MENU.ITEMCOUNT[MENU.PLAYERLIMIT]; break;
                            }
                            Play("Fittest Menu Direction");
                            keyDelay = 0;
                        }
                        // As in initials entry, the left repeat uses the fixed 350 ms threshold
                        // rather than KEYS.TIME_TILL_REPEAT.
                        if (thumbStickTime[i, DIRECTIONS.LEFT] > 350 && keyDelay > KEYS.KEY_DELAY)
                        {
                            curItem++;
                            switch (curMenu)
                            {
                                case MENU.MAIN: angleToRotateTo -= MathHelper.TwoPi / MENU.ITEMCOUNT[MENU.MAIN]; break;
                                case MENU.PLAY: angleToRotateTo -= MathHelper.TwoPi / MENU.ITEMCOUNT[MENU.PLAY]; break;
                                case MENU.ONLINE: angleToRotateTo -= MathHelper.TwoPi / MENU.ITEMCOUNT[MENU.ONLINE]; break;
                                case MENU.PLAYERLIMIT: angleToRotateTo -= MathHelper.TwoPi / MENU.ITEMCOUNT[MENU.PLAYERLIMIT]; break;
                            }
                            Play("Fittest Menu Direction");
                            keyDelay = 0;
                        }
                        // As in initials entry, a hold timer resets only when both the stick and
                        // the D-pad have let go of that direction.
                        if (GamePad.GetState(getGamePadIndex(i)).ThumbSticks.Left.X < 0.5 && GamePad.GetState(getGamePadIndex(i)).DPad.Right == ButtonState.Released)
                            thumbStickTime[i, DIRECTIONS.RIGHT] = 0;
                        if (GamePad.GetState(getGamePadIndex(i)).ThumbSticks.Left.X > -0.5 && GamePad.GetState(getGamePadIndex(i)).DPad.Left == ButtonState.Released)
                            thumbStickTime[i, DIRECTIONS.LEFT] = 0;

                        // A fresh B or Back press leaves the three submenus PLAY, ONLINE and
                        // PLAYERLIMIT for MAIN.
                        if (GamePad.GetState(getGamePadIndex(i)).Buttons.B == ButtonState.Pressed && oldGamePadState[i].Buttons.B != ButtonState.Pressed || GamePad.GetState(getGamePadIndex(i)).Buttons.Back == ButtonState.Pressed && oldGamePadState[i].Buttons.Back != ButtonState.Pressed)
                        {
                            if (curMenu == MENU.PLAY || curMenu == MENU.ONLINE || curMenu == MENU.PLAYERLIMIT)
                            {
                                curMenu = MENU.MAIN;
                                curItem = 0;
                                menuRotation = 0;
                                angleToRotateTo = MathHelper.TwoPi / 4;
                            }
                        }

                        // Precedence reads this as Back held, or B held outside CONTROLS. So any
                        // menu other than MAIN returns to MAIN while either is held, except that
                        // in CONTROLS only Back leaves.
                        if (GamePad.GetState(getGamePadIndex(i)).Buttons.Back == ButtonState.Pressed || GamePad.GetState(getGamePadIndex(i)).Buttons.B == ButtonState.Pressed && curMenu != MENU.CONTROLS)
                        {
                            if (curMenu != MENU.MAIN)
                            {
                                curMenu = MENU.MAIN;
                                curItem = 0;
                                menuRotation = 0;
                                angleToRotateTo = MathHelper.TwoPi / 4;
                            }
                        }
                        // Within CONTROLS, Back returns to MAIN, even though the test above
                        // already catches Back there.
                        if (GamePad.GetState(getGamePadIndex(i)).Buttons.Back == ButtonState.Pressed && curMenu == MENU.CONTROLS)
                        {
                            curMenu = MENU.MAIN;
                            curItem = 0;
                            menuRotation = 0;
                            angleToRotateTo = MathHelper.TwoPi / 4;
                        }
                        // The rest of the loop body runs only on a fresh A or Start press.
                        // Otherwise this pad is done and the next one is read.
                        if (!(GamePad.GetState(getGamePadIndex(i)).Buttons.A == ButtonState.Pressed && oldGamePadState[i].Buttons.A != ButtonState.Pressed || GamePad.GetState(getGamePadIndex(i)).Buttons.Start == ButtonState.Pressed && oldGamePadState[i].Buttons.Start != ButtonState.Pressed))
                            continue;
                        Play("Fittest Menu Confirmation");
                        switch (curMenu)
                        {
                            // Confirming inside CONTROLS does nothing. That menu is left only
                            // through Back.
                            case MENU.CONTROLS:
                                break;
                            case MENU.MAIN:
                                switch (curItem)
                                {
                                    // Starting local play clears networkSession, so later steps
                                    // treat the game as offline.
                                    case 0:
                                        curMenu = MENU.PLAY;
                                        networkSession = null;
                                        break;
                                    // In trial mode every signed-in gamer is checked in turn. One
                                    // on Live at this pad's index opens the marketplace, and each
                                    // other gamer sets the sign-in message. Outside trial mode the
                                    // item opens the online menu if anyone is signed in.
                                    case 7:
                                        if (Guide.IsTrialMode)
                                        {

                                            foreach (SignedInGamer signedInGamer in Gamer.SignedInGamers)
                                            {
                                                if (signedInGamer.PlayerIndex.Equals(getGamePadIndex(i)) && signedInGamer.IsSignedInToLive)
                                                {
                                                    Guide.ShowMarketplace(getGamePadIndex(i));
                                                }
                                                else
                                                {
                                                    tempMessage = new TempMessage("SIGN IN TO LIVE TO SEE THE MARKETPLACE", 5000, Color.Red);
                                                }
                                            }

                                        }
                                        else
                                        {
                                            if (Gamer.SignedInGamers.Count > 0)
                                            {
                                                curMenu = MENU.ONLINE;
                                            }
                                            else
                                            {
                                                tempMessage = new TempMessage("NO PLAYERS SIGNED IN", 5000, Color.Red);
                                            }
                                        }


                                        break;
                                    case 6:
                                        gameState = GAMESTATES.HELP;
                                        break;
                                    // Choosing controls also raises transitioningState alongside
                                    // the change to CONTROLS.
                                    case 5:
                                        curMenu = MENU.CONTROLS;
                                        transitioningState = true;
                                        break;
                                    case 4:
                                        gameState = GAMESTATES.GALLERY;
                                        break;
                                    // High scores open only when storage is available. Otherwise a
                                    // red message is shown with a duration of 500, one tenth of
                                    // the 5000 used by the other messages.
                                    case 3:
                                        if (highScoresAvailable)
                                        {
                                            gameState = GAMESTATES.HIGHSCORES;
                                        }
                                        else
                                        {
                                            tempMessage = new TempMessage("No Storage Device Available", 500, Color.Red);
                                        }
                                        break;
                                    case 2:
                                        curMenu = MENU.CREDITS;
                                        break;
                                    case 1:
                                        curMenu = MENU.QUIT;
                                        break;
                                }
                                // The index and wheel are reset after any MAIN choice, so the
                                // submenu or screen just entered starts at item 0 with the wheel
                                // at its resting quarter turn.
                                curItem = 0;
                                menuRotation = 0;
                                angleToRotateTo = MathHelper.TwoPi / 4;
                                break;
                            case MENU.PLAY:
                                switch (curItem)
                                {
                                    // Each play mode gives the confirming pad controller value 0
                                    // and marks the other three as PlayerState.Not_Set. It then
                                    // starts the game for the player that pad maps to and sets a
                                    // one-player count.
                                    case 0:
                                        gameMode = GAME_MODES.ARCADE;
                                        playerController[i] = 0;
                                        for (int j = 0; j < 4; j++)
                                        {
                                            if (j != i)
                                                //lo pongo como observer no disponible
                                                playerController[j] = PlayerState.Not_Set;
                                        }
                                        // playerCount is set after startGame returns, so startGame
                                        // does not see the count of 1 set here.
                                        startGame(getPlayerFromController(i));
                                        playerCount = 1;
                                        break;
                                    case 1:
                                        gameMode = GAME_MODES.ENDLESS;
                                        playerController[i] = 0;
                                        for (int j = 0; j < 4; j++)
                                        {
                                            if (j != i)
                                                //lo pongo como observer no disponible
                                                playerController[j] = PlayerState.Not_Set;
                                        }
                                        startGame(getPlayerFromController(i));
                                        playerCount = 1;
                                        break;
                                    case 2:
                                        gameMode = GAME_MODES.BOSS_RUSH;
                                        playerController[i] = 0;
                                        for (int j = 0; j < 4; j++)
                                        {
                                            if (j != i)
                                                //lo pongo como observer no disponible
                                                playerController[j] = PlayerState.Not_Set;
                                        }
                                        startGame(getPlayerFromController(i));
                                        playerCount = 1;
                                        break;
                                }
                                break;
                            case MENU.QUIT:
                                // In the quit menu, item 1 exits the game and any other item goes
                                // back to MAIN.
                                if (curItem == 1)
                                {
                                    Exit();
                                }
                                else
                                {
                                    curMenu = MENU.MAIN;
                                    curItem = 0;
                                    menuRotation = 0;
                                    angleToRotateTo = MathHelper.TwoPi / 4;
                                }
                                break;

                            case MENU.ONLINE:
                                switch (curItem)
                                {
                                    case 0://create match
                                        curMenu = MENU.PLAYERLIMIT;
                                        break;
                                    case 1://join match
                                        // A game starts only when JoinSession reports success. On
                                        // failure the menu stays on ONLINE.
                                        if (JoinSession())
                                        {
                                            startGame(getPlayerFromController(i));
                                        }
                                        break;
                                }
                                break;

                            case MENU.PLAYERLIMIT:
                                // The player limit is the chosen item plus two: item 0 gives 2
                                // gamers and item 2 gives 4. After the session is created the menu
                                // moves to PLAY, where the mode is picked.
                                maxGamers = curItem + 2;
                                CreateSession();
                                curMenu = MENU.PLAY;
                                curItem = 0;
                                menuRotation = 0;
                                angleToRotateTo = MathHelper.TwoPi / 4;

                                break;
                            // Confirming in any other menu, such as CREDITS, returns to MAIN.
                            default:
                                curMenu = MENU.MAIN;
                                curItem = 0;
                                menuRotation = 0;
                                angleToRotateTo = MathHelper.TwoPi / 4;
                                break;
                        }
                    }
                    // The keyboard works only in the menu here. Escape exits on a fresh press, and
                    // up and down move curItem without turning the wheel.
                    if (keyboardState.IsKeyDown(Keys.Escape) && !oldKeyboardState.IsKeyDown(Keys.Escape))//exit
                    {
                        Exit();
                    }
                    if (keyboardState.IsKeyDown(Keys.Up) && !oldKeyboardState.IsKeyDown(Keys.Up))//go up menu item
                    {
                        curItem--;
                    }
                    if (keyboardState.IsKeyDown(Keys.Down) && !oldKeyboardState.IsKeyDown(Keys.Down))//go down menu item
                    {
                        curItem++;
                    }

                    // Wrapping runs once after all pads and the keyboard. ITEMCOUNT needs an entry
                    // for every curMenu value. With 8 items, an index of 8 wraps to 0 and -1 wraps
                    // to 7.
                    if (curItem > MENU.ITEMCOUNT[curMenu] - 1)//if we went up all the way, go back bottom 
                        curItem = 0;

                    if (curItem < 0)//if we went down all the way, go back top 
                        curItem = MENU.ITEMCOUNT[curMenu] - 1;

                    break;
                // In the pause menu only pads that control a player act. Start resumes play and
                // Back asks for confirmation to quit.
                case GAMESTATES.IGM:
                    for (int i = 0; i < 4; i++)
                    {
                        if (player[getPlayerFromController(i)] != null)
                        {
                            GamePadState currentState = GamePad.GetState(getGamePadIndex(i));
                            GamePadButtons buttons = currentState.Buttons;
                            if (buttons.Start == ButtonState.Pressed)
                            {
                                if (oldGamePadState[i].Buttons.Start != ButtonState.Pressed)
                                {
                                    // isPaused is set, not toggled, so two pads pressing Start
                                    // in the same frame still leave it right.
                                    isPaused = false;
                                    gameState = GAMESTATES.INGAME;
                                }

                            }
                        }
                        if (player[getPlayerFromController(i)] != null)
                        {
                            GamePadState currentState = GamePad.GetState(getGamePadIndex(i));
                            GamePadButtons buttons = currentState.Buttons;
                            if (buttons.Back == ButtonState.Pressed)
                            {
                                if (oldGamePadState[i].Buttons.Back != ButtonState.Pressed)
                                {
                                    gameState = GAMESTATES.CONFIRMATION;
                                }

                            }
                        }

                    }
                    break;
                // Confirming with Start or A ends the run and returns to the menu. B or Back goes
                // back to the pause menu.
                case GAMESTATES.CONFIRMATION:
                    for (int i = 0; i < 4; i++)
                    {
                        if (player[getPlayerFromController(i)] != null)
                        {
                            GamePadButtons buttons = GamePad.GetState(getGamePadIndex(i)).Buttons;
                            if (buttons.Start == ButtonState.Pressed && oldGamePadState[i].Buttons.Start != ButtonState.Pressed
                                || buttons.A == ButtonState.Pressed && oldGamePadState[i].Buttons.A != ButtonState.Pressed)
                            {
                                // Once the player slots are cleared, later pads in this loop map
                                // to empty slots and are skipped. So only the first confirming pad
                                // acts.
                                stopAllVibrations();
                                gameState = GAMESTATES.MENU;
                                for (int j = 0; j < 5; j++)
                                {
                                    player[j] = null;
                                }
                                music.Stop(AudioStopOptions.Immediate);
                                music = soundBank.GetCue("dark");
                                music.Play();
                                tempMessage = null;
                                curItem = 0;
                                menuRotation = 0;
                                angleToRotateTo = MathHelper.TwoPi / 4;
                                isPaused = false;
                            }
                        }
                        if (player[getPlayerFromController(i)] != null)
                        {
                            GamePadButtons buttons = GamePad.GetState(getGamePadIndex(i)).Buttons;
                            if (buttons.Back == ButtonState.Pressed && oldGamePadState[i].Buttons.Back != ButtonState.Pressed
                                || buttons.B == ButtonState.Pressed && oldGamePadState[i].Buttons.B != ButtonState.Pressed)
                            {
                                gameState = GAMESTATES.IGM;
                            }
                        }

                    }
                    break;
                // After the congratulations screen, Start keeps playing. Back stops vibration and
                // moves to initials entry with the grid index at 0.
                case GAMESTATES.CONGRATULATIONS:
                    for (int i = 0; i < 4; i++)
                    {
                        if (player[getPlayerFromController(i)] != null)
                        {
                            GamePadState currentState = GamePad.GetState(getGamePadIndex(i));
                            GamePadButtons buttons = currentState.Buttons;
                            if (buttons.Start == ButtonState.Pressed)
                            {
                                if (oldGamePadState[i].Buttons.Start != ButtonState.Pressed)
                                {
                                    isPaused = false;
                                    gameState = GAMESTATES.INGAME;
                                }
                            }
                        }
                        if (player[getPlayerFromController(i)] != null)
                        {
                            GamePadState currentState = GamePad.GetState(getGamePadIndex(i));
                            GamePadButtons buttons = currentState.Buttons;
                            if (buttons.Back == ButtonState.Pressed)
                            {
                                if (oldGamePadState[i].Buttons.Back != ButtonState.Pressed)
                                {
                                    stopAllVibrations();
                                    gameState = GAMESTATES.NAME_ENTRY;
                                    curItem = 0;
                                    menuRotation = 0;
                                    angleToRotateTo = MathHelper.TwoPi / 4;
                                    isPaused = false;
                                }
                            }
                        }
                    }
                    break;
                // During play, a pad with a player can pause, move, aim, fire and use abilities. A
                // pad without one can join with Start. Afterwards the keyboard debug keys are
                // checked.
                case GAMESTATES.INGAME:
                    for (int i = 0; i < 4; i++)
                    {
                        if (player[getPlayerFromController(i)] != null)
                        {
                            GamePadState currentState = GamePad.GetState(getGamePadIndex(i));
                            GamePadButtons buttons = currentState.Buttons;
                            if (buttons.Start == ButtonState.Pressed)
                            {
                                if (oldGamePadState[i].Buttons.Start != ButtonState.Pressed)
                                {
                                    // The state change to IGM takes effect on the next call. The
                                    // rest of this pad's INGAME handling still runs this frame,
                                    // and the !isPaused checks below then skip weapon switching,
                                    // lightning, bombs and missiles.
                                    isPaused = true;
                                    gameState = GAMESTATES.IGM;
                                    stopAllVibrations();
                                }
                            }
                        }
                        // The killedPlayer check uses the pad's current mapping, before
                        // playerController[i] is reassigned. Start counts while held, but after
                        // joining the slot is filled, so it acts only once.
                        if (player[getPlayerFromController(i)] == null)
                        {
                            GamePadState currentState = GamePad.GetState(getGamePadIndex(i));
                            GamePadButtons buttons = currentState.Buttons;
                            if (buttons.Start == ButtonState.Pressed && !killedPlayer[getPlayerFromController(i)])
                            {
                                // The controller is assigned before the player is created, so
                                // getPlayerFromController(i) on the next line already points at
                                // the new slot. availablePlayers must not be empty here, or
                                // indexing it throws.
                                playerController[i] = availablePlayers[0];
                                availablePlayers.Remove(availablePlayers[0]);
                                player[getPlayerFromController(i)] = new Player(new Vector2(640, 360), ref aPlayer[nextSkin]);
                                playerCount++;

                            }
                        }


                        // Arrow keys drive the player that pad i controls, through
                        // getPlayerFromController. Keyboard speed is ±50 against a stick's ±1.
                        if (player[getPlayerFromController(i)] != null)
                        {
                            // If both Left and Right are held, Right wins because it is written
                            // last. The same holds for Down over Up.
                            if (keyboardState.IsKeyDown(Keys.Left))
                            {
                                player[getPlayerFromController(i)].setSpeedX(-50);
                            }
                            if (keyboardState.IsKeyDown(Keys.Right))
                            {
                                player[getPlayerFromController(i)].setSpeedX(50);
                            }
                            if (keyboardState.IsKeyDown(Keys.Up))
                            {
                                player[getPlayerFromController(i)].setSpeedY(-50);
                            }
                            if (keyboardState.IsKeyDown(Keys.Down))
                            {
                                player[getPlayerFromController(i)].setSpeedY(50);
                            }

                            // The stick overrides keyboard speed. Movement is blocked while
                            // warping or while WBC.state is STATE_MOVE_PLAYERS. Y is negated because stick
                            // up is positive and screen up is negative.
                            if (WBC.state != WallBossCenter.STATE_MOVE_PLAYERS && !player[getPlayerFromController(i)].isWarping())
                            {
                                // Any non-zero left stick replaces the keyboard speed with the raw
                                // stick values, which are at most 1 in size.
                                if (GamePad.GetState(getGamePadIndex(i)).ThumbSticks.Left != new Vector2(0, 0))//if left thumb is pressed
                                {
                                    player[getPlayerFromController(i)].setSpeedX(GamePad.GetState(getGamePadIndex(i)).ThumbSticks.Left.X);
                                    player[getPlayerFromController(i)].setSpeedY(GamePad.GetState(getGamePadIndex(i)).ThumbSticks.Left.Y * -1);
                                }
                            }

                            if (!player[getPlayerFromController(i)].isWarping())//if we are not warping we can rotate our character
                            {
                                // Aiming with a non-zero right stick also starts shooting. Because
                                // shooting was stopped at the top of the call, firing lasts only
                                // while the stick is off centre.
                                if (GamePad.GetState(getGamePadIndex(i)).ThumbSticks.Right != Vector2.Zero)
                                {
                                    player[getPlayerFromController(i)].setShotDirection(new Vector2(GamePad.GetState(getGamePadIndex(i)).ThumbSticks.Right.X,
                                        GamePad.GetState(getGamePadIndex(i)).ThumbSticks.Right.Y * -1));
                                    player[getPlayerFromController(i)].startShooting();//begin to shoot
                                }
                            }

                            //warp (if power allows it) and move according to current direction of left analog
                            if (!player[getPlayerFromController(i)].isWarping() && isButtonPressed(Buttons[4], i, true))
                            {
                                // The warp direction is the left stick at the moment of the press,
                                // with Y flipped for screen coordinates. A centred stick gives a
                                // zero direction.
                                player[getPlayerFromController(i)].warpDirection.X = GamePad.GetState(getGamePadIndex(i)).ThumbSticks.Left.X;
                                player[getPlayerFromController(i)].warpDirection.Y = GamePad.GetState(getGamePadIndex(i)).ThumbSticks.Left.Y * -1;
                                player[getPlayerFromController(i)].warp(sysTime);
                            }
                            //chaff (if power allows it) chaffs go in every direction (random)
                            if (isButtonPressed(Buttons[5], i, true) && player[getPlayerFromController(i)].warpPower > 10)
                            {
                                // A chaff is a decoy Player at the shooter's position using the
                                // next skin's animation. It is marked not real and kept in
                                // chaffList, apart from the player slots.
                                Player chaff = new Player(player[getPlayerFromController(i)].getPosition(), ref aPlayer[nextSkin]);
                                // Normalizing keeps only a random direction, so the chaff's speed
                                // is 1 divided by chaffLevel. For example, level 2 gives a speed
                                // of 0.5.
                                chaff.setSpeed(Vector2.Normalize(new Vector2(nextRandom() * 50f - 25f, nextRandom() * 50f - 25f)) / (float)player[getPlayerFromController(i)].chaffLevel);
                                chaff.rotation = 0;
                                chaff.isReal = false;//its not a player
                                chaffList.Add(chaff);//adding it to chaff list
                                // The check needs more than 10 power but the cost is 80, so power
                                // can fall below zero. For example, 20 becomes -60.
                                player[getPlayerFromController(i)].warpPower -= 80;//take 80 power away
                                Play("Fittest PlayerAttack ChaffFire Ver1");
                            }
                            //bomb
                            if (isButtonPressed(Buttons[6], i, true) && availableBombs > 0)
                            {
                                // availableBombs is one pool shared by all players. A mine is
                                // taken from the front of mineList, moved into shots and reset at
                                // the player's position. mineList must not be empty.
                                availableBombs--;//take one away
                                shots.Add(mineList[0]);
                                // The mine receives the pad index i, while the missiles below
                                // receive the player index from getPlayerFromController.
                                mineList[0].newMine(player[getPlayerFromController(i)].getPosition(), i);//pick up an object from the stack and relaunch
                                mineList.Remove(mineList[0]);//take it out of the stack
                            }
                            //switch
                            if (!isPaused && isButtonPressed(Buttons[1], i, false))// non repeating
                            {
                                // The two weapon switch buttons set a weapon directly, FIRE or
                                // BULLET, rather than cycling through weapons.
                                player[getPlayerFromController(i)].currentWeapon = WEAPONS.FIRE;
                            }
                            //switch back
                            if (!isPaused && isButtonPressed(Buttons[0], i, false))// non repeating
                            {
                                player[getPlayerFromController(i)].currentWeapon = WEAPONS.BULLET;
                            }
                            //lightning
                            if (!isPaused && isButtonPressed(Buttons[3], i, true) && player[getPlayerFromController(i)].warpPower > 50)
                            {
                                // Lightning needs more than 50 power and costs 50, so 51 leaves 1
                                // and exactly 50 cannot fire.
                                player[getPlayerFromController(i)].warpPower -= 50;
                                isLightningShooting = true;
                                LightningAvailableEnemies.Clear();
                                // The target list is rebuilt on each shot from the live enemies.
                                // Seven enemy kinds are left out, and lightning then jumps through
                                // this list up to LIGHTNING_GUN.MAX_JUMPS times.
                                foreach (Enemy enemy in enemies)
                                {
                                    if (enemy.getName() != ENEMIES.BEAD && enemy.getName() != ENEMIES.SPIKE && enemy.getName() != ENEMIES.WALL && enemy.getName() != ENEMIES.ENEMY_FIRE && enemy.getName() != ENEMIES.LASER && enemy.getName() != ENEMIES.PORTAL && enemy.getName() != ENEMIES.SHIELD)
                                        LightningAvailableEnemies.Add(enemy);
                                }
                                lightning(player[getPlayerFromController(i)], LIGHTNING_GUN.MAX_JUMPS, getPlayerFromController(i));
                            }
                            //playerbomb
                            if (!isPaused && isButtonPressed(Buttons[7], i, true))
                            {
                                bomb(getPlayerFromController(i));
                            }

                            //missiles
                            if (!isPaused && isButtonPressed(Buttons[2], i, true) && !isPaused && player[getPlayerFromController(i)].warpPower > MISSILES.COST)
                            {
                                // The cost is charged once per volley, and then missileCount
                                // missiles are launched. Each one is taken from the front of
                                // missileList, so the pool must hold at least missileCount
                                // entries.
                                player[getPlayerFromController(i)].warpPower -= MISSILES.COST;
                                for (int m = 0; m < player[getPlayerFromController(i)].missileCount; m++)
                                {
                                    Play("Fittest PlayerAttack MissileFire Ver1");
                                    // While the bubble boss has drops, each missile targets a
                                    // randomly picked drop. The inner Count check always holds in
                                    // this branch. Otherwise the target comes from
                                    // findTargetableEnemy. Both paths count the missile in
                                    // missilesSinceLastCom.
                                    if (bubbleBoss.drops.Count > 0)
                                    {
                                        shots.Add(missileList[0]);
                                        missileList[0].newMissile(player[getPlayerFromController(i)].getPosition(), getPlayerFromController(i), bubbleBoss.drops.Count > 0 ? bubbleBoss.drops[(int)(nextRandom() * bubbleBoss.drops.Count)] : null);
                                        missileList.Remove(missileList[0]);
                                        missilesSinceLastCom++;
                                    }
                                    else
                                    {
                                        //find availabe targetable enemy
                                        shots.Add(missileList[0]);
                                        missileList[0].newMissile(player[getPlayerFromController(i)].getPosition(), getPlayerFromController(i), findTargetableEnemy());
                                        missileList.Remove(missileList[0]);
                                        missilesSinceLastCom++;
                                    }
                                }
                            }
                        }

                    }

                    // Keyboard keys that spawn or switch things are checked only during play. Each
                    // one except T acts on a fresh press by comparing with oldKeyboardState.
                    for (int k = 0; k < pressedKeys.Length; k++)
                    {
                        if (pressedKeys[k] == Keys.T && !switchingSkins)
                        {
                            // T acts while held, but switchingSkins blocks a second start until
                            // that flag is cleared, so one skin switch runs at a time.
                            switchingSkins = true;
                            skinSwitchStep = 0;
                            // The next skin wraps at SKINS.COUNT without the gallery's skip list.
                            // For example, 8 goes to 9 here.
                            nextSkin = currentSkin + 1;
                            if (nextSkin >= SKINS.COUNT)
                                nextSkin = 0;
                        }

                        if (pressedKeys[k] == Keys.F1 && !oldKeyboardState.IsKeyDown(Keys.F1))
                        {
                            // The question boss parts are added to enemies at once, while W and E
                            // below go through enemiesToAdd instead.
                            questionBossBase = new QuestionBossBase(new Vector2(640, 0), aQuestionBossBase);
                            questionBossShip = new QuestionBossShip(new Vector2(640, 0), aQuestionBossShip);
                            enemies.Add(questionBossBase);
                            enemies.Add(questionBossShip);
                        }

                        if (pressedKeys[k] == Keys.Q && !oldKeyboardState.IsKeyDown(Keys.Q))
                        {
                            bubbleBoss.isActive = true;
                        }

                        if (pressedKeys[k] == Keys.U && !oldKeyboardState.IsKeyDown(Keys.U))
                        {
                            bossOnStage = !bossOnStage;
                        }
                        if (pressedKeys[k] == Keys.W && !oldKeyboardState.IsKeyDown(Keys.W))
                        {
                            enemiesToAdd.Add(new BossHive(new Vector2(1400, 500), ref aHiveBoss));
                        }

                        // NumPad0 activates the four coloured nodes and the core, gives them their
                        // animations and adds all five to enemies. It also marks a boss as on
                        // stage.
                        if (pressedKeys[k] == Keys.NumPad0 && !oldKeyboardState.IsKeyDown(Keys.NumPad0))
                        {
                            bossOnStage = true;
                            simonCore.greenNode.isActive = true;
                            simonCore.greenNode.animation = aSimonBossNode;

                            simonCore.yellowNode.isActive = true;
                            simonCore.yellowNode.animation = aSimonBossNode;

                            simonCore.redNode.isActive = true;
                            simonCore.redNode.animation = aSimonBossNode;

                            simonCore.blueNode.isActive = true;
                            simonCore.blueNode.animation = aSimonBossNode;

                            simonCore.isActive = true;
                            simonCore.animation = aSimonBossCore;

                            enemies.Add(simonCore.greenNode);
                            enemies.Add(simonCore.yellowNode);
                            enemies.Add(simonCore.redNode);
                            enemies.Add(simonCore.blueNode);
                            enemies.Add(simonCore);
                        }

                        if (pressedKeys[k] == Keys.P && !oldKeyboardState.IsKeyDown(Keys.P))
                        {
                            // A spinner is spawned at a position chosen by
                            // ValidPositionForSpawning from a random whole number.
                            spawnSpinner(ValidPositionForSpawning((int)(nextRandom() * 4)));
                        }


                        if (pressedKeys[k] == Keys.E && !oldKeyboardState.IsKeyDown(Keys.E))
                        {
                            // E builds a new main core at the screen centre and assigns the core
                            // and shield textures. It queues the main core and the three existing
                            // spring cores in enemiesToAdd.
                            mainSpringBossCore = new Core(new Vector2(640, 360));
                            mainSpringBossCore.texture = mCore;
                            mainSpringBossCore.animation = new Animation(1, 1, 1, 0, mCore);
                            SpringBossCore1.texture = mCore;
                            SpringBossCore2.texture = mCore;
                            SpringBossCore3.texture = mCore;
                            SpringBossCore1.animation = new Animation(1, 1, 1, 0, mCore);
                            SpringBossCore2.animation = new Animation(1, 1, 1, 0, mCore);
                            SpringBossCore3.animation = new Animation(1, 1, 1, 0, mCore);
                            innershield.texture = mShieldInner;
                            middleshield.texture = mShieldCenter;
                            outershield.texture = mShieldOuter;
                            enemiesToAdd.Add(mainSpringBossCore);
                            enemiesToAdd.Add(SpringBossCore1);
                            enemiesToAdd.Add(SpringBossCore2);
                            enemiesToAdd.Add(SpringBossCore3);
                            mainSpringBossCore.isActive = true;
                        }
                        if (pressedKeys[k] == Keys.M && !oldKeyboardState.IsKeyDown(Keys.M))
                        {
                            // M activates all four portals. Portals are handed out by player slot
                            // 0 to 3, not through the controller mapping, and empty slots are
                            // skipped.
                            portal1.isActive = true;
                            portal1.animation = aPortal;
                            if (player[0] != null)
                            {
                                player[0].portal = portal1;
                            }
                            activator1.animation = aActivator;

                            portal2.isActive = true;
                            portal2.animation = aPortal;
                            if (player[1] != null)
                            {
                                player[1].portal = portal2;
                            }
                            activator2.animation = aActivator;

                            portal3.isActive = true;
                            portal3.animation = aPortal;
                            if (player[2] != null)
                            {
                                player[2].portal = portal3;
                            }
                            activator3.animation = aActivator;

                            portal4.isActive = true;
                            portal4.animation = aPortal;
                            if (player[3] != null)
                            {
                                player[3].portal = portal4;
                            }
                            activator4.animation = aActivator;
                        }
                    }
                    break;
                // The exit screen returns to the menu on a fresh Start press. It clears all
                // players, the message and vibration, and restarts the "dark" music.
                case GAMESTATES.EXIT:
                    for (int i = 0; i < 4; i++)
                    {
                        GamePadState currentState = GamePad.GetState(getGamePadIndex(i));//pass index
                        GamePadButtons buttons = currentState.Buttons;
                        if (buttons.Start == ButtonState.Pressed)
                        {
                            if (oldGamePadState[i].Buttons.Start != ButtonState.Pressed)
                            {
                                gameState = GAMESTATES.MENU;
                                for (int j = 0; j < 5; j++)
                                {
                                    player[j] = null;
                                }
                                tempMessage = null;
                                curItem = 0;
                                menuRotation = 0;
                                angleToRotateTo = MathHelper.TwoPi / 4;
                                stopAllVibrations();
                                music.Stop(AudioStopOptions.Immediate);
                                music = soundBank.GetCue("dark");
                                music.Play();
                            }
                        }
                    }
                    break;
            }

            // Only the keyboard's previous state is saved here. oldGamePadState is read throughout
            // but not assigned in this method, so pad edge tests depend on it holding the previous
            // frame's pad state.
            oldKeyboardState = keyboardState;

        }
        #endregion InputCheck
    }
}
