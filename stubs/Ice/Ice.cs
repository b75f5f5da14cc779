// Stand-in for the ZeroC Ice runtime, which no registry here serves: a small working RPC runtime
// with its own wire format over TCP (one connection a call), holding only the members that
// CentralControl and the stand-ins call.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text.RegularExpressions;
using System.Threading;

namespace Ice
{
    public enum DispatchStatus { DispatchOK }

    public enum OperationMode { Normal, Nonmutating, Idempotent }

    public class Current
    {
        public string id = "";
        public string facet = "";
        public string operation = "";
        public OperationMode mode;
        public Dictionary<string, string> ctx = new Dictionary<string, string>();
    }

    public class LocalException : Exception
    {
        public LocalException(string message, Exception inner = null) : base(message, inner) { }
    }

    public class MarshalException : LocalException
    {
        public string reason = "";
        public MarshalException() : base("marshal error") { }
        public override string Message { get { return reason; } }
    }

    public class ConnectFailedException : LocalException
    {
        public ConnectFailedException(Exception inner) : base("connect failed: " + inner.Message, inner) { }
    }

    public class TimeoutException : LocalException
    {
        public TimeoutException(Exception inner) : base("timeout", inner) { }
    }

    public class UnknownException : LocalException
    {
        public UnknownException(string message) : base(message) { }
    }

    public class RequestFailedException : LocalException
    {
        public string id, facet, operation;
        public RequestFailedException(string what, string id, string facet, string operation)
            : base(what + ": " + id + " " + operation)
        {
            this.id = id;
            this.facet = facet;
            this.operation = operation;
        }
    }

    public class ObjectNotExistException : RequestFailedException
    {
        public ObjectNotExistException(string id, string facet, string operation) : base("no object", id, facet, operation) { }
    }

    public class OperationNotExistException : RequestFailedException
    {
        public OperationNotExistException(string id, string facet, string operation) : base("no operation", id, facet, operation) { }
    }

    // Class-by-value streams: never used by this project's types
    public interface OutputStream { }
    public interface InputStream { }

    public interface Object
    {
        bool ice_isA(string s, Current current__);
        string ice_id(Current current__);
        string[] ice_ids(Current current__);
        DispatchStatus dispatch__(IceInternal.Incoming inS__, Current current__);
    }

    public abstract class ObjectImpl : Object
    {
        public static readonly Current defaultCurrent = new Current();
        public static string[] ids__ = { "::Ice::Object" };

        public virtual bool ice_isA(string s) { return ice_isA(s, defaultCurrent); }
        public virtual bool ice_isA(string s, Current current__) { return s == ids__[0]; }
        public virtual string[] ice_ids() { return ice_ids(defaultCurrent); }
        public virtual string[] ice_ids(Current current__) { return ids__; }
        public virtual string ice_id() { return ice_id(defaultCurrent); }
        public virtual string ice_id(Current current__) { return ids__[0]; }
        public static string ice_staticId() { return ids__[0]; }

        public abstract DispatchStatus dispatch__(IceInternal.Incoming inS__, Current current__);

        public static void checkMode__(OperationMode expected, OperationMode received)
        {
            // Any mismatch throws in this stub; Ice's check also lets an operation declared
            // Idempotent accept a call sent as Nonmutating.
            if (expected != received)
            {
                MarshalException ex = new MarshalException();
                ex.reason = "operation mode " + received + " where " + expected + " is declared";
                throw ex;
            }
        }

        public static DispatchStatus ice_isA___(Object obj, IceInternal.Incoming inS__, Current current__)
        {
            IceInternal.BasicStream is__ = inS__.istr();
            is__.startReadEncaps();
            string id = is__.readString();
            is__.endReadEncaps();
            inS__.ostr().writeBool(obj.ice_isA(id, current__));
            return DispatchStatus.DispatchOK;
        }

        public static DispatchStatus ice_ping___(Object obj, IceInternal.Incoming inS__, Current current__)
        {
            inS__.istr().skipEmptyEncaps();
            return DispatchStatus.DispatchOK;
        }

        public static DispatchStatus ice_id___(Object obj, IceInternal.Incoming inS__, Current current__)
        {
            inS__.istr().skipEmptyEncaps();
            inS__.ostr().writeString(obj.ice_id(current__));
            return DispatchStatus.DispatchOK;
        }

        public static DispatchStatus ice_ids___(Object obj, IceInternal.Incoming inS__, Current current__)
        {
            inS__.istr().skipEmptyEncaps();
            inS__.ostr().writeStringSeq(obj.ice_ids(current__));
            return DispatchStatus.DispatchOK;
        }

        public virtual void write__(IceInternal.BasicStream os__) { os__.writeTypeId(ice_staticId()); }

        public virtual void read__(IceInternal.BasicStream is__, bool rid__)
        {
            if (rid__)
            {
                is__.readTypeId();
            }
        }

        public virtual void write__(OutputStream outS__) { }
        public virtual void read__(InputStream inS__, bool rid__) { }
    }

    public interface ObjectPrx
    {
        ObjectPrx ice_twoway();
        ObjectPrx ice_timeout(int t);
        ObjectPrx ice_secure(bool b);
        bool ice_isA(string id__);
    }

    public interface ObjectDel_
    {
        bool ice_isA(string id__, Dictionary<string, string> context__);
    }

    public class ObjectPrxHelperBase : ObjectPrx
    {
        private IceInternal.Reference reference_;

        public ObjectPrx ice_twoway() { return this; } // every call here is two-way

        public ObjectPrx ice_timeout(int t)
        {
            ObjectPrxHelperBase p = (ObjectPrxHelperBase)MemberwiseClone();
            p.reference_ = reference_.changeTimeout(t);
            return p;
        }

        public ObjectPrx ice_secure(bool b) { return this; } // endpoints here are plain tcp

        public bool ice_isA(string id__) { return getDelegate__().ice_isA(id__, null); }

        internal void setup(IceInternal.Reference r) { reference_ = r; }

        public void copyFrom__(ObjectPrx from) { reference_ = ((ObjectPrxHelperBase)from).reference_; }

        public ObjectDel_ getDelegate__()
        {
            ObjectDelM_ d = createDelegateM__();
            d.reference__ = reference_;
            return d;
        }

        protected virtual ObjectDelM_ createDelegateM__() { return new ObjectDelM_(); }
    }

    public class ObjectDelM_ : ObjectDel_
    {
        protected internal IceInternal.Reference reference__;

        protected IceInternal.Outgoing getOutgoing__(string operation, OperationMode mode, Dictionary<string, string> context__)
        {
            return new IceInternal.Outgoing(reference__, operation, mode, context__);
        }

        public bool ice_isA(string id__, Dictionary<string, string> context__)
        {
            IceInternal.Outgoing og__ = getOutgoing__("ice_isA", OperationMode.Nonmutating, context__);
            og__.ostr().writeString(id__);
            IceInternal.BasicStream is__ = og__.invoke();
            is__.startReadEncaps();
            bool ret__ = is__.readBool();
            is__.endReadEncaps();
            return ret__;
        }
    }

    public sealed class ObjectAdapter
    {
        private readonly TcpListener listener_;
        private readonly Dictionary<string, Object> servants_ = new Dictionary<string, Object>();

        internal ObjectAdapter(string host, int port)
        {
            listener_ = new TcpListener(IPAddress.Parse(host), port);
        }

        public void add(Object servant, string identity)
        {
            lock (servants_)
            {
                // A second add under the same name silently replaces the first servant in this
                // stub, whereas Ice throws AlreadyRegisteredException; Ice's add also takes an
                // Identity rather than a string.
                servants_[identity] = servant;
            }
        }

        public void activate()
        {
            listener_.Start();
            new Thread(accept) { IsBackground = true }.Start();
        }

        public void deactivate() { listener_.Stop(); }

        private void accept()
        {
            try
            {
                while (true)
                {
                    TcpClient c = listener_.AcceptTcpClient();
                    new Thread(() => serve(c)) { IsBackground = true }.Start();
                }
            }
            catch (Exception)
            {
                // listener stopped
            }
        }

        private void serve(TcpClient c)
        {
            using (c)
            {
                NetworkStream ns = c.GetStream();
                IceInternal.BasicStream req;
                while ((req = IceInternal.BasicStream.receive(ns)) != null)
                {
                    Current current = new Current();
                    current.id = req.readString();
                    current.facet = req.readString();
                    current.operation = req.readString();
                    current.mode = (OperationMode)req.readByte();
                    for (int n = req.readSize(); n > 0; --n)
                    {
                        current.ctx[req.readString()] = req.readString();
                    }
                    IceInternal.BasicStream reply;
                    try
                    {
                        Object servant;
                        lock (servants_)
                        {
                            servants_.TryGetValue(current.id, out servant);
                        }
                        if (servant == null)
                        {
                            throw new ObjectNotExistException(current.id, current.facet, current.operation);
                        }
                        IceInternal.Incoming inS = new IceInternal.Incoming(req);
                        servant.dispatch__(inS, current);
                        reply = inS.ostr();
                        reply.endWriteEncaps();
                    }
                    catch (Exception ex)
                    {
                        reply = new IceInternal.BasicStream();
                        reply.writeByte((byte)(ex is ObjectNotExistException ? 1 : ex is OperationNotExistException ? 2 : 3));
                        reply.writeString(ex.Message);
                    }
                    reply.send(ns);
                }
            }
        }
    }

    public sealed class Communicator
    {
        private readonly List<ObjectAdapter> adapters_ = new List<ObjectAdapter>();
        private readonly ManualResetEvent shutdown_ = new ManualResetEvent(false);

        private static string option(string endpoint, string flag, string dflt)
        {
            Match m = Regex.Match(endpoint, flag + @"\s+(\S+)");
            return m.Success ? m.Groups[1].Value : dflt;
        }

        // "Name:tcp -h H -p P [-t T]"
        public ObjectPrx stringToProxy(string s)
        {
            // A string with no colon makes Substring throw in this stub, whereas Ice reads it as
            // an indirect proxy with no endpoints.
            int colon = s.IndexOf(':');
            string endpoint = s.Substring(colon + 1);
            IceInternal.Reference r = new IceInternal.Reference();
            r.identity = s.Substring(0, colon).Trim();
            r.host = option(endpoint, "-h", "127.0.0.1");
            r.port = int.Parse(option(endpoint, "-p", "0"));
            r.timeout = int.Parse(option(endpoint, "-t", "-1"));
            ObjectPrxHelperBase p = new ObjectPrxHelperBase();
            p.setup(r);
            return p;
        }

        // "tcp -p P [-h H]"
        public ObjectAdapter createObjectAdapterWithEndpoints(string name, string endpoints)
        {
            ObjectAdapter a = new ObjectAdapter(option(endpoints, "-h", "0.0.0.0"), int.Parse(option(endpoints, "-p", "0")));
            lock (adapters_)
            {
                adapters_.Add(a);
            }
            return a;
        }

        public void shutdown()
        {
            lock (adapters_)
            {
                adapters_.ForEach(a => a.deactivate());
            }
            shutdown_.Set();
        }

        public void waitForShutdown() { shutdown_.WaitOne(); }

        /// <summary>
        /// destroy only calls shutdown in this stub, so the communicator stays usable; in Ice,
        /// destroy also tears it down, and later use throws CommunicatorDestroyedException.
        /// </summary>
        public void destroy() { shutdown(); }
    }

    public static class Util
    {
        public static Communicator initialize() { return new Communicator(); }
    }
}

namespace IceInternal
{
    public sealed class Reference
    {
        public string identity, host;
        public int port, timeout = -1;

        public Reference changeTimeout(int t)
        {
            Reference r = (Reference)MemberwiseClone();
            r.timeout = t;
            return r;
        }
    }

    // A request: identity, facet, operation, mode, context, then the encapsulated in-parameters.
    // A reply: a status byte (0 ok, 1 no object, 2 no operation, 3 failure), then the encapsulated
    // results, or the error text. Each travels as its byte count and its bytes.
    public sealed class Outgoing
    {
        private readonly Reference ref_;
        private readonly string operation_;
        private readonly BasicStream os_ = new BasicStream();

        public Outgoing(Reference r, string operation, Ice.OperationMode mode, Dictionary<string, string> ctx)
        {
            ref_ = r;
            operation_ = operation;
            os_.writeString(r.identity);
            os_.writeString("");
            os_.writeString(operation);
            os_.writeByte((byte)mode);
            os_.writeSize(ctx == null ? 0 : ctx.Count);
            if (ctx != null)
            {
                foreach (KeyValuePair<string, string> e in ctx)
                {
                    os_.writeString(e.Key);
                    os_.writeString(e.Value);
                }
            }
            os_.startWriteEncaps();
        }

        public BasicStream ostr() { return os_; }

        // Sends the request and gives the reply, positioned at its results
        public BasicStream invoke()
        {
            os_.endWriteEncaps();
            using (TcpClient c = new TcpClient())
            {
                int timeout = ref_.timeout > 0 ? ref_.timeout : Timeout.Infinite;
                try
                {
                    IAsyncResult ar = c.BeginConnect(ref_.host, ref_.port, null, null);
                    if (!ar.AsyncWaitHandle.WaitOne(timeout))
                    {
                        throw new SocketException((int)SocketError.TimedOut);
                    }
                    c.EndConnect(ar);
                }
                catch (SocketException ex)
                {
                    throw new Ice.ConnectFailedException(ex);
                }
                c.ReceiveTimeout = c.SendTimeout = Math.Max(timeout, 0);
                BasicStream is__;
                try
                {
                    os_.send(c.GetStream());
                    is__ = BasicStream.receive(c.GetStream());
                }
                catch (IOException ex)
                {
                    throw new Ice.TimeoutException(ex);
                }
                if (is__ == null)
                {
                    throw new Ice.LocalException("connection lost");
                }
                switch (is__.readByte())
                {
                    case 0:
                        return is__;
                    case 1:
                        throw new Ice.ObjectNotExistException(ref_.identity, "", operation_);
                    case 2:
                        throw new Ice.OperationNotExistException(ref_.identity, "", operation_);
                    default:
                        throw new Ice.UnknownException(is__.readString());
                }
            }
        }
    }

    public sealed class Incoming
    {
        private readonly BasicStream is_;
        private readonly BasicStream os_ = new BasicStream();

        public Incoming(BasicStream is__)
        {
            is_ = is__;
            os_.writeByte(0);
            os_.startWriteEncaps();
        }

        public BasicStream istr() { return is_; }
        public BasicStream ostr() { return os_; }
    }

    public class BasicStream
    {
        private readonly MemoryStream buf_;
        private readonly BinaryWriter w_;
        private readonly BinaryReader r_;
        private readonly Stack<long> encaps_ = new Stack<long>();

        public BasicStream() : this(new MemoryStream()) { }

        private BasicStream(MemoryStream buf)
        {
            buf_ = buf;
            w_ = new BinaryWriter(buf);
            r_ = new BinaryReader(buf);
        }

        public void send(Stream s)
        {
            byte[] data = buf_.ToArray();
            s.Write(BitConverter.GetBytes(data.Length), 0, 4);
            s.Write(data, 0, data.Length);
        }

        // null when the peer has closed the connection
        public static BasicStream receive(Stream s)
        {
            byte[] head = readFully(s, 4);
            return head == null ? null : new BasicStream(new MemoryStream(readFully(s, BitConverter.ToInt32(head, 0)) ?? new byte[0]));
        }

        private static byte[] readFully(Stream s, int n)
        {
            byte[] data = new byte[n];
            for (int got = 0, k; got < n; got += k)
            {
                if ((k = s.Read(data, got, n - got)) == 0)
                {
                    return null;
                }
            }
            return data;
        }

        public void writeByte(byte v) { w_.Write(v); }
        public byte readByte() { return r_.ReadByte(); }
        public void writeBool(bool v) { w_.Write(v); }
        public bool readBool() { return r_.ReadBoolean(); }
        public void writeInt(int v) { w_.Write(v); }
        public int readInt() { return r_.ReadInt32(); }
        public void writeSize(int v) { w_.Write(v); }
        public int readSize() { return r_.ReadInt32(); }
        public void writeString(string v) { w_.Write(v ?? ""); }
        public string readString() { return r_.ReadString(); }
        public void writeTypeId(string id) { writeString(id); }
        public string readTypeId() { return readString(); }

        public void writeByteSeq(byte[] v)
        {
            writeSize(v == null ? 0 : v.Length);
            w_.Write(v ?? new byte[0]);
        }

        public byte[] readByteSeq() { return r_.ReadBytes(readSize()); }

        public void writeStringSeq(string[] v)
        {
            writeSize(v == null ? 0 : v.Length);
            foreach (string s in v ?? new string[0])
            {
                writeString(s);
            }
        }

        public string[] readStringSeq()
        {
            string[] v = new string[readSize()];
            for (int i = 0; i < v.Length; ++i)
            {
                v[i] = readString();
            }
            return v;
        }

        // An encapsulation is its byte count, then its bytes
        public void startWriteEncaps()
        {
            encaps_.Push(buf_.Position);
            w_.Write(0);
        }

        public void endWriteEncaps()
        {
            long start = encaps_.Pop(), end = buf_.Position;
            buf_.Position = start;
            w_.Write((int)(end - start - 4));
            buf_.Position = end;
        }

        public void startReadEncaps()
        {
            int size = r_.ReadInt32();
            encaps_.Push(buf_.Position + size);
        }

        public void endReadEncaps() { buf_.Position = encaps_.Pop(); }

        public void skipEmptyEncaps() { buf_.Position += r_.ReadInt32(); }

        // Slices carry no marker in this format
        public void startWriteSlice() { }
        public void endWriteSlice() { }
        public void startReadSlice() { }
        public void endReadSlice() { }
    }
}

namespace IceUtilInternal
{
    public static class StringUtil
    {
        public static readonly StringComparer OrdinalStringComparer = StringComparer.Ordinal;
    }
}
