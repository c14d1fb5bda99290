// Stands in for XNA's Microsoft.Xna.Framework.Net (System Link sessions), which MonoGame lacks.
// A plain stand-in: sessions live in this process only. Each NetworkSession object is one
// machine's view of a session and holds one local gamer. Roster changes reach a view with their
// GamerJoined/GamerLeft/SessionEnded events, on its next Update(). Packets are queued in memory.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using Microsoft.Xna.Framework.GamerServices;

namespace Microsoft.Xna.Framework.Net
{
    public enum NetworkSessionType
    {
        SystemLink,
    }

    public enum SendDataOptions
    {
        None,
    }

    /// <summary>
    /// Search properties for Find; the game passes null and none are matched.
    /// </summary>
    public class NetworkSessionProperties
    {
    }

    public class GamerJoinedEventArgs : EventArgs
    {
        private readonly NetworkGamer gamer;

        internal GamerJoinedEventArgs(NetworkGamer gamer)
        {
            this.gamer = gamer;
        }

        public NetworkGamer Gamer
        {
            get { return gamer; }
        }
    }

    public class GamerLeftEventArgs : EventArgs
    {
        private readonly NetworkGamer gamer;

        internal GamerLeftEventArgs(NetworkGamer gamer)
        {
            this.gamer = gamer;
        }

        public NetworkGamer Gamer
        {
            get { return gamer; }
        }
    }

    public class NetworkSessionEndedEventArgs : EventArgs
    {
    }

    /// <summary>
    /// The state that the views of one session share: its members (one view each, in join
    /// order, the first being the host) and whether it can still be found.
    /// </summary>
    internal sealed class SharedSession
    {
        public readonly NetworkSessionType Type;
        public readonly int MaxGamers;
        public readonly List<NetworkSession> Views = new List<NetworkSession>();
        public NetworkSession Host;

        public SharedSession(NetworkSessionType type, int maxGamers)
        {
            Type = type;
            MaxGamers = maxGamers;
        }
    }

    public sealed class NetworkSession : IDisposable
    {
        // Guards every shared list and queue: the open sessions, the members, events and packets.
        internal static readonly object Sync = new object();
        private static readonly List<SharedSession> openSessions = new List<SharedSession>();

        private readonly SharedSession shared;
        private readonly Dictionary<NetworkSession, NetworkGamer> gamers = new Dictionary<NetworkSession, NetworkGamer>();
        private readonly List<NetworkGamer> allGamers = new List<NetworkGamer>();
        private readonly List<LocalNetworkGamer> localGamers = new List<LocalNetworkGamer>();
        private readonly GamerCollection<NetworkGamer> allGamersView;
        private readonly GamerCollection<LocalNetworkGamer> localGamersView;
        private readonly Queue<Action> pendingEvents = new Queue<Action>();
        private bool disposed;

        public event EventHandler<GamerJoinedEventArgs> GamerJoined;
        public event EventHandler<GamerLeftEventArgs> GamerLeft;
        public event EventHandler<NetworkSessionEndedEventArgs> SessionEnded;

        private NetworkSession(SharedSession shared)
        {
            this.shared = shared;
            allGamersView = new GamerCollection<NetworkGamer>(allGamers);
            localGamersView = new GamerCollection<LocalNetworkGamer>(localGamers);
        }

        /// <summary>
        /// Hosts a new session with the local gamer as host; GamerJoined follows on Update().
        /// </summary>
        public static NetworkSession Create(NetworkSessionType sessionType, int maxLocalGamers, int maxGamers)
        {
            lock (Sync)
            {
                SharedSession shared = new SharedSession(sessionType, maxGamers);
                NetworkSession session = new NetworkSession(shared);
                shared.Host = session;
                shared.Views.Add(session);
                openSessions.Add(shared);
                session.QueueJoined(session);
                return session;
            }
        }

        /// <summary>
        /// Lists the sessions of this process that are of this type, still open and not full.
        /// </summary>
        public static AvailableNetworkSessionCollection Find(NetworkSessionType sessionType, int maxLocalGamers,
            NetworkSessionProperties searchProperties)
        {
            lock (Sync)
            {
                List<AvailableNetworkSession> found = new List<AvailableNetworkSession>();
                foreach (SharedSession shared in openSessions)
                {
                    if (shared.Type == sessionType && shared.Views.Count < shared.MaxGamers)
                        found.Add(new AvailableNetworkSession(shared));
                }
                return new AvailableNetworkSessionCollection(found);
            }
        }

        /// <summary>
        /// Joins with one local gamer. The new view learns of the members already there, then of
        /// itself; every other view learns of the newcomer. All on their next Update().
        /// </summary>
        public static NetworkSession Join(AvailableNetworkSession availableSession)
        {
            lock (Sync)
            {
                SharedSession shared = availableSession.Shared;
                if (!openSessions.Contains(shared))
                    throw new InvalidOperationException("The session has ended.");
                if (shared.Views.Count >= shared.MaxGamers)
                    throw new InvalidOperationException("The session is full.");
                NetworkSession session = new NetworkSession(shared);
                foreach (NetworkSession other in shared.Views)
                {
                    session.QueueJoined(other);
                    other.QueueJoined(session);
                }
                shared.Views.Add(session);
                session.QueueJoined(session);
                return session;
            }
        }

        public GamerCollection<NetworkGamer> AllGamers
        {
            get { return allGamersView; }
        }

        public GamerCollection<LocalNetworkGamer> LocalGamers
        {
            get { return localGamersView; }
        }

        public NetworkGamer Host
        {
            get
            {
                lock (Sync)
                {
                    return GamerOf(shared.Host);
                }
            }
        }

        public bool IsHost
        {
            get { return shared.Host == this; }
        }

        internal SharedSession Shared
        {
            get { return shared; }
        }

        /// <summary>
        /// Raises the events queued for this view, in order. Stops once the view is disposed,
        /// which a SessionEnded handler may do.
        /// </summary>
        public void Update()
        {
            while (true)
            {
                Action raise;
                lock (Sync)
                {
                    if (disposed || pendingEvents.Count == 0)
                        return;
                    raise = pendingEvents.Dequeue();
                }
                raise();
            }
        }

        /// <summary>
        /// Leaves the session. When the host leaves, the session ends for every other view;
        /// otherwise the others see this view's gamer leave. The rosters are left as they are.
        /// </summary>
        public void Dispose()
        {
            lock (Sync)
            {
                if (disposed)
                    return;
                disposed = true;
                shared.Views.Remove(this);
                if (shared.Host == this)
                {
                    openSessions.Remove(shared);
                    foreach (NetworkSession other in shared.Views)
                        other.QueueEnded();
                }
                else
                {
                    foreach (NetworkSession other in shared.Views)
                        other.QueueLeft(this);
                }
            }
        }

        /// <summary>
        /// This view's gamer for the member that is the view given: local for this view itself.
        /// </summary>
        internal NetworkGamer GamerOf(NetworkSession member)
        {
            NetworkGamer gamer;
            if (!gamers.TryGetValue(member, out gamer))
            {
                gamer = member == this ? new LocalNetworkGamer(this, member) : new NetworkGamer(this, member);
                gamers.Add(member, gamer);
            }
            return gamer;
        }

        /// <summary>
        /// This view's own gamer.
        /// </summary>
        internal LocalNetworkGamer LocalGamer
        {
            get { return (LocalNetworkGamer)GamerOf(this); }
        }

        // A gamer enters the roster just before GamerJoined is raised for it.
        private void QueueJoined(NetworkSession member)
        {
            NetworkGamer gamer = GamerOf(member);
            pendingEvents.Enqueue(delegate
            {
                allGamers.Add(gamer);
                LocalNetworkGamer local = gamer as LocalNetworkGamer;
                if (local != null)
                    localGamers.Add(local);
                EventHandler<GamerJoinedEventArgs> handler = GamerJoined;
                if (handler != null)
                    handler(this, new GamerJoinedEventArgs(gamer));
            });
        }

        // A gamer stays in the roster while GamerLeft is raised, so the handler can still find
        // its index in AllGamers, and goes just after.
        private void QueueLeft(NetworkSession member)
        {
            NetworkGamer gamer = GamerOf(member);
            pendingEvents.Enqueue(delegate
            {
                EventHandler<GamerLeftEventArgs> handler = GamerLeft;
                if (handler != null)
                    handler(this, new GamerLeftEventArgs(gamer));
                allGamers.Remove(gamer);
            });
        }

        private void QueueEnded()
        {
            pendingEvents.Enqueue(delegate
            {
                EventHandler<NetworkSessionEndedEventArgs> handler = SessionEnded;
                if (handler != null)
                    handler(this, new NetworkSessionEndedEventArgs());
            });
        }
    }

    public sealed class AvailableNetworkSession
    {
        private readonly SharedSession shared;

        internal AvailableNetworkSession(SharedSession shared)
        {
            this.shared = shared;
        }

        internal SharedSession Shared
        {
            get { return shared; }
        }
    }

    public sealed class AvailableNetworkSessionCollection : ReadOnlyCollection<AvailableNetworkSession>, IDisposable
    {
        internal AvailableNetworkSessionCollection(IList<AvailableNetworkSession> sessions) : base(sessions)
        {
        }

        public void Dispose()
        {
        }
    }

    /// <summary>
    /// One member of a session, as one view (one machine) sees it.
    /// </summary>
    public class NetworkGamer : Gamer
    {
        private readonly NetworkSession view;
        private readonly NetworkSession member;

        internal NetworkGamer(NetworkSession view, NetworkSession member)
        {
            this.view = view;
            this.member = member;
        }

        public bool IsLocal
        {
            get { return member == view; }
        }

        public bool IsHost
        {
            get { return view.Shared.Host == member; }
        }

        internal NetworkSession View
        {
            get { return view; }
        }

        internal NetworkSession Member
        {
            get { return member; }
        }
    }

    public sealed class LocalNetworkGamer : NetworkGamer
    {
        private readonly Queue<Packet> inbox = new Queue<Packet>();

        internal LocalNetworkGamer(NetworkSession view, NetworkSession member) : base(view, member)
        {
        }

        public bool IsDataAvailable
        {
            get
            {
                lock (NetworkSession.Sync)
                {
                    return inbox.Count > 0;
                }
            }
        }

        /// <summary>
        /// Queues the written bytes for every other gamer of the session and empties the writer.
        /// </summary>
        public void SendData(PacketWriter data, SendDataOptions options)
        {
            byte[] bytes = data.TakeBytes();
            lock (NetworkSession.Sync)
            {
                foreach (NetworkSession other in View.Shared.Views)
                {
                    if (other != Member)
                        other.LocalGamer.Deliver(bytes, Member);
                }
            }
        }

        /// <summary>
        /// Queues the written bytes for one gamer, if it is still in the session, and empties the
        /// writer.
        /// </summary>
        public void SendData(PacketWriter data, SendDataOptions options, NetworkGamer recipient)
        {
            byte[] bytes = data.TakeBytes();
            lock (NetworkSession.Sync)
            {
                NetworkSession target = recipient.Member;
                if (View.Shared.Views.Contains(target))
                    target.LocalGamer.Deliver(bytes, Member);
            }
        }

        /// <summary>
        /// Loads the oldest packet into the reader, from its start, and returns its length.
        /// </summary>
        public int ReceiveData(PacketReader data, out NetworkGamer sender)
        {
            Packet packet;
            lock (NetworkSession.Sync)
            {
                if (inbox.Count == 0)
                    throw new InvalidOperationException("No data available.");
                packet = inbox.Dequeue();
                sender = View.GamerOf(packet.From);
            }
            data.Load(packet.Bytes);
            return packet.Bytes.Length;
        }

        internal void Deliver(byte[] bytes, NetworkSession from)
        {
            inbox.Enqueue(new Packet((byte[])bytes.Clone(), from));
        }

        private struct Packet
        {
            public readonly byte[] Bytes;
            public readonly NetworkSession From;

            public Packet(byte[] bytes, NetworkSession from)
            {
                Bytes = bytes;
                From = from;
            }
        }
    }

    /// <summary>
    /// A binary writer over a growing byte buffer, which SendData takes and empties.
    /// </summary>
    public class PacketWriter : BinaryWriter
    {
        private readonly MemoryStream buffer;

        public PacketWriter() : this(new MemoryStream())
        {
        }

        private PacketWriter(MemoryStream buffer) : base(buffer)
        {
            this.buffer = buffer;
        }

        public void Write(Vector2 value)
        {
            Write(value.X);
            Write(value.Y);
        }

        internal byte[] TakeBytes()
        {
            Flush();
            byte[] bytes = buffer.ToArray();
            buffer.SetLength(0);
            return bytes;
        }
    }

    /// <summary>
    /// A binary reader over the bytes of the last packet received into it.
    /// </summary>
    public class PacketReader : BinaryReader
    {
        private readonly MemoryStream buffer;

        public PacketReader() : this(new MemoryStream())
        {
        }

        private PacketReader(MemoryStream buffer) : base(buffer)
        {
            this.buffer = buffer;
        }

        public Vector2 ReadVector2()
        {
            float x = ReadSingle();
            float y = ReadSingle();
            return new Vector2(x, y);
        }

        internal void Load(byte[] bytes)
        {
            buffer.SetLength(0);
            buffer.Write(bytes, 0, bytes.Length);
            buffer.Position = 0;
        }
    }
}
