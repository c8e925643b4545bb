// Phone platform stand-in: the start program, a phone that opens the app and tells what it shows.
using System;
using System.Linq;
using System.Threading;

namespace RenreLia.PhonePlatform
{
    public static class Program
    {
        /// <summary>
        /// Opens the app against RENRELIA_SERVICE_URL (default http://localhost:5080/), prints the
        /// page it shows, and exits; with --stay it keeps running and prints each new page.
        /// </summary>
        public static int Main(string[] args)
        {
            Console.WriteLine("Service: " + (Environment.GetEnvironmentVariable("RENRELIA_SERVICE_URL") ?? "http://localhost:5080/"));
            Phone.Start();
            Phone.StartApp();
            try
            {
                // Until OnStart and the first page's loading are through.
                Phone.WaitFor(() => Phone.IsIdle);
            }
            catch (TimeoutException)
            {
                Console.WriteLine("(the app is still busy)");
            }
            var shown = Phone.Describe();
            Console.WriteLine(shown);
            var told = 0;
            do
            {
                lock (Phone.Alerts)
                {
                    foreach (var alert in Phone.Alerts.Skip(told).ToList())
                    {
                        Console.WriteLine($"{alert.Kind}: {alert.Title} / {alert.Message} [{string.Join(", ", alert.Buttons)}] -> {alert.Answer}");
                        told++;
                    }
                }
                if (Phone.Describe() != shown)
                {
                    shown = Phone.Describe();
                    Console.WriteLine(shown);
                }
            }
            while (args.Contains("--stay") && Sleep());
            return Phone.Errors.Count == 0 ? 0 : 1;
        }

        private static bool Sleep()
        {
            Thread.Sleep(500);
            return true;
        }
    }
}
