using System;
using System.Collections.Concurrent;
using System.IO;
using System.Diagnostics;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Runtime.ExceptionServices;
using System.Threading;
using Fittest;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Xunit;

namespace Fittest.Tests
{
    /// <summary>
    /// One real Game1 for the whole test run, started the way Program starts it (under Xvfb with
    /// ALSOFT_DRIVERS=null) and stepped frame by frame until it reaches the main menu. Everything
    /// that touches the game runs on one thread of its own, the one that owns the GL context.
    /// High scores go to a temporary folder through the storage stand-in. Four virtual pads come
    /// from ../shared/tools/vpad, loaded into this process before the game starts SDL.
    /// </summary>
    public sealed class GameFixture : IDisposable
    {
        const BindingFlags All = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static;

        public Game1 Game;
        public readonly string DataFolder = Path.Combine(Path.GetTempPath(), "fittest-tests-" + Guid.NewGuid().ToString("N"));
        readonly BlockingCollection<Action> work = new BlockingCollection<Action>();
        readonly Thread thread;
        object platform;

        /// <summary>MonoGame's platform object, whose loop the fixture steps in its place.</summary>
        public object Platform
        {
            get { return platform; }
        }
        MethodInfo pollEvents, runQueuedGlWork;

        [DllImport("libc")]
        static extern int setenv(string name, string value, int overwrite);

        public GameFixture()
        {
            Directory.CreateDirectory(DataFolder);
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", DataFolder);
            StartPads();
            thread = new Thread(() => { foreach (Action a in work.GetConsumingEnumerable()) a(); }) { IsBackground = true };
            thread.Start();
            Invoke<object>(() =>
            {
                Game = new Game1();
                Game.RunOneFrame();
                platform = typeof(Game).GetField("Platform", All).GetValue(Game);
                pollEvents = platform.GetType().GetMethod("SdlRunLoop", All);
                runQueuedGlWork = typeof(Game).Assembly.GetType("Microsoft.Xna.Framework.Threading").GetMethod("Run", All);
                return null;
            });
            Until(() => State == GAMESTATES.MENU, 3000);
        }

        string padFifo;
        StreamWriter pads;

        void StartPads()
        {
            string root = AppContext.BaseDirectory;
            while (!Directory.Exists(Path.Combine(root, "tests")))
                root = Path.GetDirectoryName(root.TrimEnd('/'));
            string library = Path.Combine(DataFolder, "libvpad.so");
            Process gcc = Process.Start("gcc", "-shared -fPIC -O2 -o " + library + " " + Path.Combine(root, "../shared/tools/vpad/vpad.c") + " -ldl -lpthread");
            gcc.WaitForExit();
            Assert.Equal(0, gcc.ExitCode);
            padFifo = Path.Combine(DataFolder, "vpad.fifo");
            setenv("VPAD_COUNT", "4", 1);
            setenv("VPAD_FIFO", padFifo, 1);
            NativeLibrary.Load(library);
        }

        /// <summary>Sends one vpad command ("1 down A", "2 axis LEFTX -32768", "3 reset").</summary>
        public void Pad(string command)
        {
            if (pads == null)
            {
                Until(() => File.Exists(padFifo) && GamePadConnected(), 600);
                pads = new StreamWriter(new FileStream(padFifo, FileMode.Open, FileAccess.Write)) { AutoFlush = true };
            }
            pads.WriteLine(command);
            Thread.Sleep(30);
        }

        bool GamePadConnected()
        {
            return GamePad.GetState(PlayerIndex.Four).IsConnected;
        }

        /// <summary>Presses and releases one button of pad n (1-4).</summary>
        public void Press(int pad, string button, int heldFrames = 2)
        {
            Hold(pad, pad + " down " + button, pad + " up " + button, heldFrames);
        }

        /// <summary>
        /// Sends down, holds for heldFrames from the frame where the game sees the pad change, sends
        /// up and waits until the game sees it back, so a busy machine cannot drop or stretch a press.
        /// </summary>
        public void Hold(int pad, string down, string up, int heldFrames = 2)
        {
            PlayerIndex index = (PlayerIndex)(pad - 1);
            GamePadState before = Invoke(() => GamePad.GetState(index));
            Func<bool> same = () =>
            {
                GamePadState now = GamePad.GetState(index);
                return now.Buttons == before.Buttons && now.DPad == before.DPad && now.Triggers == before.Triggers && now.ThumbSticks == before.ThumbSticks;
            };
            Pad(down);
            Until(() => !same(), 60);
            Frames(heldFrames);
            Pad(up);
            Until(same, 60);
            Frames(2);
        }

        /// <summary>
        /// Leaves any state through the high-score table's own Back path, which resets the menu,
        /// empties the player slots and restarts the menu music; a session is left first.
        /// </summary>
        public void ToMenu()
        {
            for (int i = 1; i <= 4; i++)
                Pad(i + " reset");
            Until(() =>
            {
                for (int i = 0; i < 4; i++)
                {
                    GamePadState pad = GamePad.GetState((PlayerIndex)i);
                    if (pad.Buttons != new GamePadButtons() || pad.DPad != new GamePadDPad() || pad.ThumbSticks != new GamePadThumbSticks() || pad.Triggers != new GamePadTriggers())
                        return false;
                }
                return true;
            }, 60);
            Do(() =>
            {
                if (Game1.networkSession != null)
                    Game1.networkSession.Dispose();
                Game1.networkSession = null;
                Game1.isPaused = false;
                Game1.timeSlow = false;
                // Left over from a boss or a skin fade, these would carry into the next game.
                Game1.bubbleBoss.isActive = false;
                Game1.switchingSkins = false;
                Game1.currentSkin = Game1.nextSkin;
                State = GAMESTATES.HIGHSCORES;
            });
            Press(1, "BACK");
            Assert.Equal(GAMESTATES.MENU, State);
        }

        /// <summary>From the main menu: NEW GAME, then ARCADE, with Start on pad 1.</summary>
        public void StartArcade()
        {
            Press(1, "START");
            Press(1, "START");
            Assert.Equal(GAMESTATES.INGAME, State);
            Assert.Equal(GAME_MODES.ARCADE, this["gameMode"]);
        }

        /// <summary>Holds or releases a key, as the platform does on SDL's key events.</summary>
        public void Key(Keys key, bool down)
        {
            Invoke<object>(() =>
            {
                var keys = (System.Collections.Generic.List<Keys>)platform.GetType().GetField("_keys", All).GetValue(platform);
                if (down) keys.Add(key); else keys.Remove(key);
                return null;
            });
        }

        /// <summary>Runs f on the game's thread and hands back its result or its exception.</summary>
        public T Invoke<T>(Func<T> f)
        {
            if (Thread.CurrentThread == thread)
                return f();
            T result = default(T);
            ExceptionDispatchInfo error = null;
            using (ManualResetEventSlim done = new ManualResetEventSlim())
            {
                work.Add(() =>
                {
                    try { result = f(); }
                    catch (Exception e) { error = ExceptionDispatchInfo.Capture(e is TargetInvocationException ? e.InnerException : e); }
                    done.Set();
                });
                done.Wait();
            }
            if (error != null)
                error.Throw();
            return result;
        }

        public void Do(Action a)
        {
            Invoke<object>(() => { a(); return null; });
        }

        public int State
        {
            get { return (int)this["gameState"]; }
            set { this["gameState"] = value; }
        }

        public object this[string name]
        {
            get { return Invoke(() => { FieldInfo f = typeof(Game1).GetField(name, All); return f != null ? f.GetValue(Game) : typeof(Game1).GetProperty(name, All).GetValue(Game); }); }
            set { Invoke<object>(() => { FieldInfo f = typeof(Game1).GetField(name, All); if (f != null) f.SetValue(Game, value); else typeof(Game1).GetProperty(name, All).SetValue(Game, value); return null; }); }
        }

        public object Call(string name, params object[] args)
        {
            return Invoke(() => typeof(Game1).GetMethod(name, All).Invoke(Game, args));
        }

        /// <summary>One pass of the platform's own loop: input events, Tick, queued GL work.</summary>
        public void Frames(int count)
        {
            Invoke<object>(() =>
            {
                for (int i = 0; i < count; i++)
                {
                    pollEvents.Invoke(platform, null);
                    Game.Tick();
                    runQueuedGlWork.Invoke(null, null);
                }
                return null;
            });
        }

        /// <summary>Steps frames until the condition holds; fails after max frames.</summary>
        public void Until(Func<bool> condition, int max)
        {
            Invoke<object>(() =>
            {
                for (int i = 0; i < max && !condition(); i++)
                    Frames(1);
                Assert.True(condition(), "not reached in " + max + " frames; state " + State);
                return null;
            });
        }

        public void Dispose()
        {
            if (pads != null)
                pads.Dispose();
            Invoke<object>(() => { Game.Dispose(); return null; });
            work.CompleteAdding();
            try { Directory.Delete(DataFolder, true); } catch (IOException) { }
        }
    }

    [CollectionDefinition("game")]
    public class GameCollection : ICollectionFixture<GameFixture> { }
}
