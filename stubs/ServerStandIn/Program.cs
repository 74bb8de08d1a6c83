// Stand-in for the accounting server's and the portable timesheet server's SOAP endpoints, run from the command line.
using System;
using System.Threading;

namespace ServerStandIn
{
    public static class Program
    {
        /// <summary>
        /// Usage: ServerStandIn.exe PORT [DATA.xml]. Serves until Ctrl+C.
        /// </summary>
        public static int Main(string[] args)
        {
            int port;
            if (args.Length < 1 || !int.TryParse(args[0], out port))
            {
                Console.WriteLine("Usage: ServerStandIn.exe PORT [DATA.xml]");
                return 1;
            }
            var server = new StandInServer();
            if (args.Length > 1) server.Start(port, args[1]);
            else server.Start(port);
            Console.WriteLine("Serving http://127.0.0.1:{0}/la and http://127.0.0.1:{0}/lts", port);

            var stop = new ManualResetEvent(false);
            Console.CancelKeyPress += (s, e) => { e.Cancel = true; stop.Set(); };
            stop.WaitOne();
            server.Stop();
            return 0;
        }
    }
}
