// Stand-in for the lighting controllers and the LAN unit, for tests and trying the library without
// devices.
//   dotnet run --project stubs/ControllerStandIn -- serial
//       one controller on a socat pseudo-terminal pair; prints the port path to give the library
//   dotnet run --project stubs/ControllerStandIn -- lan [address=127.0.0.1] [port=50001] [controller numbers, default 1 2 3]
//       a LAN unit on address:port (an address of this machine) with those controllers
// Runs until Enter, Ctrl+C or SIGTERM.
using System;
using System.Linq;
using System.Net;
using System.Runtime.InteropServices;
using System.Threading;

namespace ControllerStandIn
{
    internal static class Program
    {
        private static int Main(string[] args)
        {
            string mode = args.Length > 0 ? args[0] : string.Empty;
            IDisposable standIn;
            if (mode == "serial")
            {
                SerialStandIn serial = SerialStandIn.Start();
                Console.WriteLine("Controller stand-in on serial port: " + serial.PortName);
                standIn = serial;
            }
            else if (mode == "lan")
            {
                IPAddress address = args.Length > 1 ? IPAddress.Parse(args[1]) : IPAddress.Loopback;
                int port = args.Length > 2 ? int.Parse(args[2]) : 50001;
                byte[] controllerNos = args.Length > 3 ? args.Skip(3).Select(byte.Parse).ToArray() : new byte[] { 1, 2, 3 };
                standIn = LanUnitStandIn.Start(address, port, controllerNos);
                Console.WriteLine("LAN unit stand-in on " + address + ":" + port + " with controllers " + string.Join(" ", controllerNos));
            }
            else
            {
                Console.Error.WriteLine("usage: ControllerStandIn serial | lan [address=127.0.0.1] [port=50001] [controller numbers, default 1 2 3]");
                return 2;
            }

            using (standIn)
            using (ManualResetEventSlim stop = new ManualResetEventSlim())
            {
                Console.CancelKeyPress += (sender, e) =>
                {
                    e.Cancel = true;
                    stop.Set();
                };
                // A plain kill (SIGTERM) also stops it cleanly, so socat does not outlive it.
                using PosixSignalRegistration term = PosixSignalRegistration.Create(PosixSignal.SIGTERM, context =>
                {
                    context.Cancel = true;
                    stop.Set();
                });
                // Enter stops it too; without a console input only Ctrl+C (or SIGINT) does.
                new Thread(() =>
                {
                    if (Console.ReadLine() != null)
                    {
                        stop.Set();
                    }
                }) { IsBackground = true }.Start();
                Console.WriteLine("Press Enter or Ctrl+C to stop.");
                stop.Wait();
            }
            return 0;
        }
    }
}
