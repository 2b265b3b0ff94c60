// Stand-in for the 3D sensor device: runs the simulated sensor on 127.0.0.2 until Enter is pressed.
using System;

namespace SensorSim
{
    internal static class Program
    {
        private static void Main(string[] args)
        {
            string address = args.Length > 0 ? args[0] : "127.0.0.2";
            using (var sim = new SensorSimulator(address))
            {
                sim.Start();
                Console.WriteLine("sensor simulator on {0}: commands tcp {1}, events tcp {2}, live image udp {3}; Enter stops it",
                    address, sim.CommandPort, sim.EventPort, sim.ImagePort);
                Console.ReadLine();
            }
        }
    }
}
