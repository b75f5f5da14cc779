// Stand-in for the media server (its admin service and the application teach_app), which can't be
// had here. It speaks the own format of the native stand-ins in stubs/native: one request or reply
// a line, fields split by tabs. Usage: mono MediaServer.exe [-p port] admin password [live stream ...]
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Miredex.Rtmp;

namespace MediaServer
{
    public class MediaServer
    {
        private readonly string admin_, password_;
        private readonly List<string> live_;
        private readonly TcpListener listener_;
        private int connected_;

        public MediaServer(int port, string admin, string password, IEnumerable<string> live)
        {
            admin_ = admin;
            password_ = password;
            live_ = new List<string>(live);
            listener_ = new TcpListener(IPAddress.Loopback, port);
        }

        public void Start()
        {
            listener_.Start();
            new Thread(() =>
            {
                try
                {
                    while (true)
                    {
                        TcpClient c = listener_.AcceptTcpClient();
                        new Thread(() => Serve(c)) { IsBackground = true }.Start();
                    }
                }
                catch (SocketException)
                {
                    // stopped
                }
            }) { IsBackground = true }.Start();
        }

        public void Stop()
        {
            listener_.Stop();
        }

        private void Serve(TcpClient c)
        {
            Interlocked.Increment(ref connected_);
            try
            {
                using (c)
                using (StreamReader reader = new StreamReader(c.GetStream(), new UTF8Encoding(false)))
                using (StreamWriter writer = new StreamWriter(c.GetStream(), new UTF8Encoding(false)) { AutoFlush = true, NewLine = "\n" })
                {
                    bool admin = false;
                    string line;
                    while ((line = reader.ReadLine()) != null)
                    {
                        string[] f = line.Split('\t');
                        switch (f[0])
                        {
                            case "connect":
                                writer.WriteLine("ok");
                                break;
                            case "admin":
                                admin = f.Length == 4 && f[2] == admin_ && f[3] == password_;
                                writer.WriteLine(admin ? "ok" : "refused");
                                break;
                            case "call":
                                Call(f, admin);
                                break;
                            case "call2":
                                writer.WriteLine(Call(f, admin));
                                break;
                        }
                    }
                }
            }
            catch (IOException)
            {
                // the client went away
            }
            finally
            {
                Interlocked.Decrement(ref connected_);
            }
        }

        // f[1] is the method, then its parameters
        private string Call(string[] f, bool admin)
        {
            string failed = AMFDefine.CALL_FAILED + ",";
            string success = AMFDefine.CALL_SUCCESS + ",";
            lock (live_)
            {
                switch (f.Length > 1 ? f[1] : "")
                {
                    case AdminService.GET_LIVE_STREAMS:
                        if (!admin)
                            return failed;
                        for (int i = 0; i < live_.Count; i++)
                            success += i + "=" + live_[i] + ",";
                        return success;
                    case AdminService.GET_LIVE_STREAMSTATS:
                        return admin && f.Length > 3 && live_.Contains(f[3]) ? success + "name=" + f[3] + ",type=publishing," : failed;
                    case "play":
                        return f.Length > 2 && live_.Contains(f[2]) ? success : failed;
                    case RtmpService.GET_CONNECTNUM:
                        return success + AMFDefine.TAG_PARAM + connected_ + ",";
                    case RtmpService.CLEAR_STREAMS:
                        live_.Clear();
                        return success;
                    case RtmpService.BROADCAST_MESSAGE:
                    case RtmpService.SEND_MESSAGE:
                        Console.WriteLine(string.Join(" ", f, 1, f.Length - 1));
                        return success;
                }
            }
            return failed;
        }

        public static void Main(string[] args)
        {
            int port = 1935, first = 0;
            if (args.Length > 1 && args[0] == "-p")
            {
                port = int.Parse(args[1]);
                first = 2;
            }
            if (args.Length < first + 2)
            {
                Console.WriteLine("usage: MediaServer.exe [-p port] admin password [live stream ...]");
                return;
            }
            List<string> live = new List<string>(args);
            live.RemoveRange(0, first + 2);
            new MediaServer(port, args[first], args[first + 1], live).Start();
            Console.WriteLine("media server stand-in on port {0}, live: {1}", port, string.Join(" ", live));
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
