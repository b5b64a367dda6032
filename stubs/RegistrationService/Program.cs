// Stands in for the product registration service: runs it on 127.0.0.1 until Enter is pressed.
using System;

namespace RegistrationService
{
    internal static class Program
    {
        /// <summary>Arguments: port (default 8765) and the folder for the registrations (default: none).</summary>
        private static int Main(string[] args)
        {
            int port = args.Length > 0 ? int.Parse(args[0]) : 8765;
            using (var service = new RegistrationServiceStandIn(port, args.Length > 1 ? args[1] : null))
            {
                Console.WriteLine("Registration service stand-in at " + service.Url + " - Enter ends it.");
                Console.ReadLine();
            }
            return 0;
        }
    }
}
