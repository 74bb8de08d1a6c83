// Stand-in for the accounting server's and the portable timesheet server's SOAP endpoints: both served on one port.
using System;
using System.IO;
using Leap.Timesheet.Webservices;

namespace ServerStandIn
{
    /// <summary>
    /// Serves the accounting endpoint at /la and the portable timesheet endpoint at /lts on
    /// 127.0.0.1, from a fresh copy of the data file; saves are kept in memory until Stop.
    /// </summary>
    public class StandInServer
    {
        public const string DataFileName = "data.xml";

        private SoapHost _host;

        public Store Store { get; private set; }

        /// <summary>
        /// Starts with the data.xml beside this program.
        /// </summary>
        public void Start(int port)
        {
            // CodeBase names the original folder also when the assembly runs from a shadow copy.
            string folder = Path.GetDirectoryName(new Uri(typeof(StandInServer).Assembly.CodeBase).LocalPath);
            Start(port, Path.Combine(folder, DataFileName));
        }

        public void Start(int port, string dataFile)
        {
            Store = new Store(Store.Load(dataFile)) { LaAddress = "http://127.0.0.1:" + port + "/la" };
            _host = new SoapHost(LaService.Ns);
            _host.Map("/la", new LaEndpoint(Store));
            _host.Map("/lts", new LtsEndpoint(Store));
            _host.Start(port);
        }

        public void Stop()
        {
            if (_host != null)
            {
                _host.Stop();
                _host = null;
            }
        }
    }
}
