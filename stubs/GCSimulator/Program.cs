// Stand-in for the GC simulator program: hosts SimulatorServer until Enter is pressed.
namespace GCSimulator
{
    using System;
    using System.ServiceModel;

    internal static class Program
    {
        /// <summary>Usage: GCSimulator instrumentName [port]</summary>
        private static int Main(string[] args)
        {
            if (args.Length < 1)
            {
                Console.WriteLine("usage: GCSimulator instrumentName [port]");
                return 1;
            }
            using (ServiceHost host = SimulatorServer.Open(args[0], "localhost", args.Length > 1 ? args[1] : "38600"))
            {
                Console.WriteLine("GC simulator listening at " + host.Description.Endpoints[0].Address + "; Enter stops it.");
                Console.ReadLine();
            }
            return 0;
        }
    }
}
