/*
 * Sensor stand-in (not part of the program): starts the simulated sensor with the given options
 * (see Sensor.cs and the README) and answers until it is killed; stubs/run.sh removes the link.
 */
using System;
using System.Threading;

namespace SensorStandIn
{
    static class Program
    {
        static void Main(string[] args)
        {
            Sensor sensor = new Sensor(SensorOptions.Parse(args));
            sensor.Start();
            Console.WriteLine("sensor stand-in on " + sensor.Opt.Link);
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
