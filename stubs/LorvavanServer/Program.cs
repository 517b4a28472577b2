// Stand-in for the Lorvavan API server: command line. Usage: LorvavanServer [--port 5080] [--data seed.json]
// It listens on 127.0.0.1 only; stop it with Ctrl+C.
using System;
using System.Threading.Tasks;

namespace LorvavanServer
{
    public static class Program
    {
        public static async Task<int> Main(string[] args)
        {
            int port = 5080;
            string data = null;
            for (int i = 0; i < args.Length; i++)
            {
                if (args[i] == "--port" && i + 1 < args.Length && int.TryParse(args[++i], out var p)) port = p;
                else if (args[i] == "--data" && i + 1 < args.Length) data = args[++i];
                else { Console.Error.WriteLine("Usage: LorvavanServer [--port 5080] [--data seed.json]"); return 2; }
            }
            await using var host = await LorvavanServerHost.StartAsync(port, data);
            Console.WriteLine($"Lorvavan stand-in server listening on {host.BaseUrl} (Ctrl+C stops it).");
            await host.WaitForShutdownAsync();
            return 0;
        }
    }
}
