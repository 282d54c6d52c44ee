// Stand-ins for the servers and devices that TaltaDex talks to and that can't be had here.
// One exe, one sub-command per stand-in: `mono stubs/out/Stubs.exe <name> [args]`.
using System;

namespace Stubs
{
    static class Program
    {
        static int Main(string[] args)
        {
            switch (args.Length > 0 ? args[0] : "")
            {
                case "site":
                    return Site.Run(args);
                case "webserver":
                    return WebServer.Run(args);
                case "pos":
                    return Pos.Run(args);
                case "device":
                    return Device.Run(args);
                default:
                    Console.Error.WriteLine("usage: Stubs.exe <stand-in> [args]");
                    return 2;
            }
        }
    }
}
