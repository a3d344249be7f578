// STAND-IN: a simulated SeaTag on a serial line, for tests and development; not the tag's firmware.
//
// It opens a pseudo-terminal, prints the slave's path (the "serial port" to configure) as its first
// line, and answers the $ sentences addressed to id 0 (DeviceProxy's), logging each exchange
// after that line:
//   GT,FIELD        -> RT,FIELD,value   from its field table (a field not in the table: no answer)
//   ST,FIELD,value  -> OK,FIELD         and the table holds the new value
//   AD,LR           -> OK,LR            log read: back to the first packet
//   AD,LS,n         -> OK,LS            log seek to packet n
//   AD,LN           -> RT,LN,hex        the next logged packet, "00" past the end
//   AD,E            -> OK,E             erases the log
// Replies go from its id to the request's source, with SOLLATRACommand's checksum.
// Usage: mono SeaTagStandIn.exe FIELDS-FILE [LOG-FILE]
//   FIELDS-FILE: NAME=value lines (e.g. SN=1234); LOG-FILE: one hex packet a line.
// It ends when its standard input ends.
using SOLLATRA.IO.Formats.DollarSign;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;

namespace SeaTagStandIn
{
    internal static class Program
    {
        private const int O_RDWR = 2;
        private const int O_NOCTTY = 0x100;
        // A tag on a serial line answers after the line's transfer time. SOLLATRACommandGate drops a
        // reply that arrives before the caller waits for it, and callers send first and then wait,
        // so the replies from this pty, which would come at once, wait this long.
        private static readonly TimeSpan ReplyDelay = TimeSpan.FromMilliseconds(30);

        [DllImport("libc", SetLastError = true)] private static extern int posix_openpt(int flags);
        [DllImport("libc", SetLastError = true)] private static extern int grantpt(int fd);
        [DllImport("libc", SetLastError = true)] private static extern int unlockpt(int fd);
        [DllImport("libc", SetLastError = true)] private static extern IntPtr ptsname(int fd);
        [DllImport("libc", SetLastError = true)] private static extern int open(string path, int flags);
        [DllImport("libc", SetLastError = true)] private static extern IntPtr read(int fd, byte[] buf, IntPtr count);
        [DllImport("libc", SetLastError = true)] private static extern IntPtr write(int fd, byte[] buf, IntPtr count);
        [DllImport("libc", SetLastError = true)] private static extern int tcgetattr(int fd, byte[] termios);
        [DllImport("libc", SetLastError = true)] private static extern int tcsetattr(int fd, int actions, byte[] termios);
        [DllImport("libc")] private static extern void cfmakeraw(byte[] termios);

        private static readonly Dictionary<string, string> Fields = new Dictionary<string, string>();
        private static readonly List<string> Log = new List<string>();
        private static int _logIndex;
        private const string Id = "0";
        private static int _master;

        private static int Main(string[] args)
        {
            if (args.Length < 1)
            {
                Console.Error.WriteLine("usage: SeaTagStandIn.exe FIELDS-FILE [LOG-FILE]");
                return 2;
            }
            foreach (string line in File.ReadAllLines(args[0]).Select(l => l.Trim()))
            {
                int eq = line.IndexOf('=');
                if (eq > 0) Fields[line.Substring(0, eq).Trim()] = line.Substring(eq + 1).Trim();
            }
            if (args.Length > 1)
                Log.AddRange(File.ReadAllLines(args[1]).Select(l => l.Trim()).Where(l => l.Length > 0));

            string slave = OpenPty();
            Console.WriteLine(slave);

            var stdin = new Thread(() =>
            {
                while (Console.In.ReadLine() != null) { }
                Environment.Exit(0);
            }) { IsBackground = true };
            stdin.Start();

            var tokenizer = new SOLLATRATokenizer();
            tokenizer.Success += (s, a) => Answer(new SOLLATRACommand(a));
            byte[] buffer = new byte[512];
            while (true)
            {
                long n = (long)read(_master, buffer, (IntPtr)buffer.Length);
                if (n <= 0)
                {
                    Thread.Sleep(50);
                    continue;
                }
                tokenizer.Enqueue(Encoding.ASCII.GetString(buffer, 0, (int)n));
            }
        }

        /// <summary>
        /// Opens a pty pair in raw mode and returns the slave's path. The slave stays open here too,
        /// so the master keeps working while no client has the port open.
        /// </summary>
        private static string OpenPty()
        {
            _master = posix_openpt(O_RDWR | O_NOCTTY);
            if (_master < 0 || grantpt(_master) != 0 || unlockpt(_master) != 0)
                throw new IOException("posix_openpt failed: errno " + Marshal.GetLastWin32Error());
            string slave = Marshal.PtrToStringAnsi(ptsname(_master));
            int slaveFd = open(slave, O_RDWR | O_NOCTTY);
            byte[] termios = new byte[256];
            if (slaveFd < 0 || tcgetattr(slaveFd, termios) != 0)
                throw new IOException("cannot open " + slave + ": errno " + Marshal.GetLastWin32Error());
            cfmakeraw(termios);
            tcsetattr(slaveFd, 0, termios);
            return slave;
        }

        private static void Answer(SOLLATRACommand request)
        {
            Console.WriteLine("> " + request.CommandTextNoEnd);
            if (request.Destination != Id) return;

            string[] d = request.Data;
            string key = d.Length > 0 ? d[0] : "";
            string value;
            switch (request.Command)
            {
                case "GT":
                    if (Fields.TryGetValue(key, out value)) Reply(request, "RT", key, value);
                    break;
                case "ST":
                    if (Fields.ContainsKey(key) && d.Length > 1)
                    {
                        Fields[key] = d[1];
                        Reply(request, "OK", key);
                    }
                    break;
                case "AD":
                    if (key == "LR")
                        _logIndex = 0;
                    else if (key == "LS" && d.Length > 1 && int.TryParse(d[1], out int index))
                        _logIndex = index;
                    else if (key == "LN")
                    {
                        Reply(request, "RT", key, _logIndex < Log.Count ? Log[_logIndex++] : "00");
                        break;
                    }
                    else if (key == "E")
                    {
                        Log.Clear();
                        _logIndex = 0;
                    }
                    else
                    {
                        Reply(request, "NO", key);
                        break;
                    }
                    Reply(request, "OK", key);
                    break;
                default:
                    Reply(request, "NO", request.Command);
                    break;
            }
        }

        private static void Reply(SOLLATRACommand request, string code, params string[] data)
        {
            var reply = new SOLLATRACommand(Id, request.Source, code, data);
            Thread.Sleep(ReplyDelay);
            byte[] bytes = Encoding.ASCII.GetBytes(reply.CommandText);
            write(_master, bytes, (IntPtr)bytes.Length);
            Console.WriteLine("< " + reply.CommandTextNoEnd);
        }
    }
}
