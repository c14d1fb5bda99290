// Stands in for XNA's Microsoft.Xna.Framework.GamerServices (the Guide, sign-in and billing),
// which MonoGame lacks. Plain stand-ins: the Guide is never shown, the game runs as an unpaid
// trial, and one local profile on PlayerIndex.One is signed in, but not to Live.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Runtime.CompilerServices;
using System.Threading;
using Microsoft.Xna.Framework.Storage;

[assembly: InternalsVisibleTo("Fittest.Tests")]

namespace Microsoft.Xna.Framework.GamerServices
{
    public static class Guide
    {
        private static bool isTrialMode = true;

        public static bool IsVisible
        {
            get { return false; }
        }

        /// <summary>
        /// True: the game is unpaid. Only a test may set it otherwise.
        /// </summary>
        public static bool IsTrialMode
        {
            get { return isTrialMode; }
            internal set { isTrialMode = value; }
        }

        /// <summary>
        /// Opens no store.
        /// </summary>
        public static void ShowMarketplace(PlayerIndex player)
        {
        }

        /// <summary>
        /// Shows no UI: picks the one device at once, calls the callback with the completed result
        /// before returning, and returns that result.
        /// </summary>
        public static IAsyncResult BeginShowStorageDeviceSelector(AsyncCallback callback, object state)
        {
            DeviceSelectorResult result = new DeviceSelectorResult(state, new StorageDevice());
            if (callback != null)
                callback(result);
            return result;
        }

        public static StorageDevice EndShowStorageDeviceSelector(IAsyncResult result)
        {
            DeviceSelectorResult selected = result as DeviceSelectorResult;
            if (selected == null)
                throw new ArgumentException("Not a result of BeginShowStorageDeviceSelector.", "result");
            return selected.Device;
        }

        private sealed class DeviceSelectorResult : IAsyncResult
        {
            private readonly object state;
            private readonly StorageDevice device;
            private ManualResetEvent waitHandle;

            public DeviceSelectorResult(object state, StorageDevice device)
            {
                this.state = state;
                this.device = device;
            }

            public StorageDevice Device
            {
                get { return device; }
            }

            public object AsyncState
            {
                get { return state; }
            }

            public WaitHandle AsyncWaitHandle
            {
                get
                {
                    if (waitHandle == null)
                        waitHandle = new ManualResetEvent(true);
                    return waitHandle;
                }
            }

            public bool CompletedSynchronously
            {
                get { return true; }
            }

            public bool IsCompleted
            {
                get { return true; }
            }
        }
    }

    /// <summary>
    /// A read-only, live view of a list of gamers.
    /// </summary>
    public class GamerCollection<T> : ReadOnlyCollection<T> where T : Gamer
    {
        internal GamerCollection(IList<T> list) : base(list)
        {
        }
    }

    public abstract class Gamer
    {
        private static readonly GamerCollection<SignedInGamer> signedInGamers =
            new GamerCollection<SignedInGamer>(new List<SignedInGamer> { new SignedInGamer(PlayerIndex.One) });

        internal Gamer()
        {
        }

        public static GamerCollection<SignedInGamer> SignedInGamers
        {
            get { return signedInGamers; }
        }
    }

    public sealed class SignedInGamer : Gamer
    {
        private readonly PlayerIndex playerIndex;

        internal SignedInGamer(PlayerIndex playerIndex)
        {
            this.playerIndex = playerIndex;
        }

        public PlayerIndex PlayerIndex
        {
            get { return playerIndex; }
        }

        public bool IsSignedInToLive
        {
            get { return false; }
        }
    }

    /// <summary>
    /// Does nothing: there is no service to pump.
    /// </summary>
    public class GamerServicesComponent : GameComponent
    {
        public GamerServicesComponent(Game game) : base(game)
        {
        }
    }
}
