// Stand-in for the ERP the till talks to (Business Central, a whole host program), started by hand:
//   dotnet run --project stubs/ErpStandIn -- data.json 5080 [token]
// It prints the base URL to put into the till's config.json (BusinessCentral.BaseUrl) and the one
// bearer token it accepts, and runs until Enter (with a console) or Ctrl+C.
namespace ErpStandIn;

public static class Program
{
    public static int Main(string[] args)
    {
        if (args.Length < 1)
        {
            Console.Error.WriteLine("usage: ErpStandIn <data.json> [port, 0 = free] [token]");
            return 2;
        }
        using var server = ErpServer.Start(args[0], args.Length > 1 ? int.Parse(args[1]) : 0, args.Length > 2 ? args[2] : null);
        Console.WriteLine($"ERP stand-in at {server.BaseUrl}");
        Console.WriteLine($"Bearer token: {server.AcceptedToken}");
        var enter = Task.Run(() => { while (Console.ReadLine() is null) Thread.Sleep(Timeout.Infinite); });
        Task.WaitAny(enter, server.Stopped);
        return 0;
    }
}
