/*
 * Drives the shared game through its menus with simulated pad and keyboard input and checks the
 * state each step reaches. It covers exiting, pausing, credits, the skin gallery, control
 * remapping, help and the buy item. Every test first calls ToMenu so that it starts from the main
 * wheel. Most tests put back what they changed (exit requests, skin, button map, trial mode) in
 * finally blocks, because the next test inherits the fixture's state. Choose turns the wheel and
 * presses A, while ExitRequested and KeepRunning read and clear the platform's private exit
 * counter by reflection.
 */
using System;
using System.Reflection;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;
using Xunit;

namespace Fittest.Tests
{
    /// <summary>
    /// The "game" collection has xUnit share one GameFixture with the other test classes in it and
    /// run them one after another, never in parallel.
    /// </summary>
    [Collection("game")]
    public class MenuTests
    {
        const BindingFlags All = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance;
        readonly GameFixture game;

        public MenuTests(GameFixture game)
        {
            this.game = game;
        }

        [Fact]
        public void Exit_EscapeOnMenuEndsTheProgram()
        {
            game.ToMenu();
            try
            {
                // One frame with Escape down on the menu must be enough for an exit request to be
                // counted.
                Escape(true);
                Assert.True(ExitRequested());
            }
            finally
            {
                // Escape is released and a frame is run before the counter is cleared, so that a
                // request raised in the release frame is cleared too.
                Escape(false);
                KeepRunning();
                game.ToMenu();
            }
        }

        [Fact]
        public void Exit_EscapeInPlayDoesNotEndTheProgram()
        {
            game.ToMenu();
            game.StartArcade();
            try
            {
                // Escape is held across two frames of play, yet the request count must stay at
                // zero and play must go on in INGAME.
                Escape(true);
                game.Frames(2);
                Escape(false);
                Assert.False(ExitRequested());
                Assert.Equal(GAMESTATES.INGAME, game.State);
            }
            finally
            {
                KeepRunning();
                game.ToMenu();
            }
        }

        [Fact]
        public void Exit_QuitNoReturnsToWheelQuitYesEndsTheProgram()
        {
            game.ToMenu();
            try
            {
                Choose(1);
                Assert.Equal(MENU.QUIT, (int)game["curMenu"]);
                // A as the prompt opens answers no and returns to the wheel with no exit request;
                // a left press first moves the choice, so the next A asks to exit.
                game.Press(1, "A");
                Assert.Equal(MENU.MAIN, (int)game["curMenu"]);
                Assert.False(ExitRequested());
                Choose(1);
                game.Press(1, "DPAD_LEFT");
                game.Press(1, "A");
                Assert.True(ExitRequested());
            }
            finally
            {
                KeepRunning();
                game.ToMenu();
            }
        }

        [Fact]
        public void Pause_StartPausesStartResumesBackThenAQuitsToMenu()
        {
            game.ToMenu();
            game.StartArcade();
            // START toggles the pause: once into IGM with isPaused set, and again back to INGAME
            // with it cleared.
            game.Press(1, "START");
            Assert.Equal(GAMESTATES.IGM, game.State);
            Assert.True(game.Invoke(() => Game1.isPaused));
            game.Press(1, "START");
            Assert.Equal(GAMESTATES.INGAME, game.State);
            Assert.False(game.Invoke(() => Game1.isPaused));
            // Paused again, BACK asks for confirmation and A leaves to the menu, which must clear
            // player 0 and the pause flag.
            game.Press(1, "START");
            game.Press(1, "BACK");
            Assert.Equal(GAMESTATES.CONFIRMATION, game.State);
            game.Press(1, "A");
            Assert.Equal(GAMESTATES.MENU, game.State);
            Assert.Null(game.Invoke(() => Game1.player[0]));
            Assert.False(game.Invoke(() => Game1.isPaused));
        }

        [Fact]
        public void Pause_TwoPadsPressingStartTogetherPauseAndStartResumes()
        {
            game.ToMenu();
            game.StartArcade();
            game.Press(3, "START");
            // Pad 3 has joined, and then both pads' START go down in one step and up in the next;
            // the result must be a single pause, not two toggles that cancel out.
            game.Hold(1, "1 down START\n3 down START", "1 up START\n3 up START");
            Assert.Equal(GAMESTATES.IGM, game.State);
            Assert.True(game.Invoke(() => Game1.isPaused));
            game.Press(1, "START");
            Assert.Equal(GAMESTATES.INGAME, game.State);
            Assert.False(game.Invoke(() => Game1.isPaused));
        }

        [Fact]
        public void Pause_ConfirmBReturnsToPauseNotToMenu()
        {
            game.ToMenu();
            game.StartArcade();
            game.Press(1, "START");
            game.Press(1, "BACK");
            // B on the confirmation backs out to the pause screen and keeps player 0 in play.
            game.Press(1, "B");
            Assert.Equal(GAMESTATES.IGM, game.State);
            Assert.NotNull(game.Invoke(() => Game1.player[0]));
            game.ToMenu();
        }

        [Fact]
        public void Credits_OpenFromWheelScrollAndBReturns()
        {
            game.ToMenu();
            Choose(2);
            Assert.Equal(MENU.CREDITS, (int)game["curMenu"]);
            int y = (int)game["creditYpos"];
            game.Frames(2);
            // creditYpos falling across two frames shows that the credits scroll upwards.
            Assert.True((int)game["creditYpos"] < y);
            game.Press(1, "B");
            Assert.Equal(MENU.MAIN, (int)game["curMenu"]);
        }

        [Fact]
        public void Gallery_OpensFromWheelTriggerChangesSkinOnceBReturns()
        {
            game.ToMenu();
            int skin = game.Invoke(() => Game1.currentSkin);
            try
            {
                game.Invoke(() => Game1.currentSkin = 6);
                Choose(4);
                Assert.Equal(GAMESTATES.GALLERY, game.State);
                // With skin 6 set beforehand, one trigger pull must give exactly 7.
                PullTrigger();
                Assert.Equal(7, game.Invoke(() => Game1.currentSkin));
                game.Press(1, "B");
                Assert.Equal(GAMESTATES.MENU, game.State);
            }
            finally
            {
                game.Invoke(() => Game1.currentSkin = skin);
            }
        }

        [Fact]
        public void Gallery_TriggerSkipsMissingSkinsAndWrapsToFirst()
        {
            game.ToMenu();
            int skin = game.Invoke(() => Game1.currentSkin);
            try
            {
                game.State = GAMESTATES.GALLERY;
                game.Invoke(() => Game1.currentSkin = 8);
                // From 8, one pull must land on 10, passing over skin 9; from 15 it must wrap to
                // 0.
                PullTrigger();
                Assert.Equal(10, game.Invoke(() => Game1.currentSkin));
                game.Invoke(() => Game1.currentSkin = 15);
                PullTrigger();
                Assert.Equal(0, game.Invoke(() => Game1.currentSkin));
            }
            finally
            {
                game.Invoke(() => Game1.currentSkin = skin);
                game.ToMenu();
            }
        }

        [Fact]
        public void Controls_RemappedButtonFiresTheActionInPlay()
        {
            game.ToMenu();
            // buttons is the game's own array, so reads through it see the game's changes and
            // restoring its contents restores the map.
            int[] buttons = (int[])game["Buttons"];
            int[] saved = (int[])buttons.Clone();
            try
            {
                Choose(5);
                Assert.Equal(MENU.CONTROLS, (int)game["curMenu"]);
                Assert.Equal(saved, game.Invoke(() => (int[])buttons.Clone()));
                // DPAD_DOWN then B in the controls menu must change the map to the order below,
                // and B in play must then move player 0 from weapon 0 to weapon 2.
                game.Press(1, "DPAD_DOWN");
                game.Press(1, "B");
                Assert.Equal(MENU.CONTROLS, (int)game["curMenu"]);
                Assert.Equal(new[] { 2, 1, 3, 0, 5, 4, 7, 6 }, game.Invoke(() => (int[])buttons.Clone()));
                game.Press(1, "BACK");
                Assert.Equal(MENU.MAIN, (int)game["curMenu"]);
                game.StartArcade();
                Assert.Equal(0, game.Invoke(() => Game1.player[0].currentWeapon));
                game.Press(1, "B");
                Assert.Equal(2, game.Invoke(() => Game1.player[0].currentWeapon));
            }
            finally
            {
                // The saved values are copied back into the same array on the game thread instead
                // of assigning a new array, so the game keeps reading the array it holds.
                game.Invoke(() => { Array.Copy(saved, buttons, saved.Length); return 0; });
                game.ToMenu();
            }
        }

        [Fact]
        public void Help_OpensFromWheelAndBReturns()
        {
            game.ToMenu();
            Choose(6);
            Assert.Equal(GAMESTATES.HELP, game.State);
            game.Press(1, "B");
            Assert.Equal(GAMESTATES.MENU, game.State);
        }

        [Fact]
        public void Buy_TrialShowsSignInMessageFullGameOpensOnline()
        {
            game.ToMenu();
            Choose(7);
            Assert.Equal(MENU.MAIN, (int)game["curMenu"]);
            // In trial mode, item 7 stays on the wheel and sets the sign-in message; the null
            // check keeps the lambda from throwing when no message exists.
            Assert.Equal("SIGN IN TO LIVE TO SEE THE MARKETPLACE", game.Invoke(() => Game1.tempMessage == null ? null : Game1.tempMessage.text));
            game.ToMenu();
            try
            {
                // With trial mode off, the same item opens ONLINE, and finally turns trial mode
                // back on for the tests that follow.
                Guide.IsTrialMode = false;
                Choose(7);
                Assert.Equal(MENU.ONLINE, (int)game["curMenu"]);
            }
            finally
            {
                Guide.IsTrialMode = true;
                game.ToMenu();
            }
        }

        /// <summary>Turns the main wheel to item with the D-pad, the shorter way round, and presses A.</summary>
        void Choose(int item)
        {
            // Left presses are used when item lies in the first half of the wheel and right
            // presses otherwise, going round the other side. On a wheel of 9 items, item 2 takes 2
            // left presses, and item 7 (above 9 / 2 = 4) takes 9 - 7 = 2 right presses.
            int steps = item <= MENU.ITEMCOUNT[0] / 2 ? item : MENU.ITEMCOUNT[0] - item;
            for (int i = 0; i < steps; i++)
                game.Press(1, item <= MENU.ITEMCOUNT[0] / 2 ? "DPAD_LEFT" : "DPAD_RIGHT");
            // The wheel must sit on item before A is pressed, so a missed press fails here rather
            // than opening the wrong screen.
            Assert.Equal(item, (int)game["curItem"]);
            game.Press(1, "A");
        }

        void PullTrigger()
        {
            // The right trigger goes to full 32767 and back to 0, which makes one pull; the
            // gallery must count it once.
            game.Hold(1, "1 axis TRIGGERRIGHT 32767", "1 axis TRIGGERRIGHT 0");
        }

        /// <summary>Holds or releases Escape for one frame of the game.</summary>
        void Escape(bool down)
        {
            game.Key(Keys.Escape, down);
            game.Frames(1);
        }

        /// <summary>
        /// Game.Exit() only asks: the Tick that ran it hands the request to the platform
        /// (SdlGamePlatform._isExiting), whose run loop then ends the program. The fixture steps
        /// frames without that loop, so the shared game lives on: tests read the count and clear it.
        /// </summary>
        bool ExitRequested()
        {
            // Any count above zero means at least one Exit call since the last KeepRunning, and
            // the read goes through Invoke like the other game reads.
            return game.Invoke(() => (int)ExitingField().GetValue(game.Platform) > 0);
        }

        void KeepRunning()
        {
            // Zeroing the counter keeps a request from this test from being seen by the next test
            // on the shared game.
            game.Invoke(() => { ExitingField().SetValue(game.Platform, 0); return 0; });
        }

        FieldInfo ExitingField()
        {
            // The field is looked up on the platform's runtime type because it is private to that
            // class.
            return game.Platform.GetType().GetField("_isExiting", All);
        }
    }
}
