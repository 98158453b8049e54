// Stand-in server entry point.
//   dotnet run --project stubs/Server [-- --http-port 8600 --game-port 8601 --replies <dir>]
//   dotnet run --project stubs/Server -- write <source.txt> <out.bytes> [--table]
using System;
using System.IO;
using System.Threading;

public class Program
{
    public static int Main(string[] args)
    {
        if (args.Length >= 3 && args[0] == "write")
        {
            DataWriter.WriteFile(args[1], args[2], args.Length > 3 && args[3] == "--table");
            return 0;
        }
        int httpPort = 8600;
        int gamePort = 8601;
        string replies = Path.Combine(AppContext.BaseDirectory, "replies");
        for (int i = 0; i + 1 < args.Length; i += 2)
        {
            if (args[i] == "--http-port") httpPort = int.Parse(args[i + 1]);
            else if (args[i] == "--game-port") gamePort = int.Parse(args[i + 1]);
            else if (args[i] == "--replies") replies = args[i + 1];
            else { Console.Error.WriteLine("unknown argument " + args[i]); return 1; }
        }
        new StandInServer(httpPort, gamePort, replies).Start();
        Console.WriteLine("login http://127.0.0.1:{0}/  game 127.0.0.1:{1}  replies {2}", httpPort, gamePort, replies);
        Thread.Sleep(Timeout.Infinite);
        return 0;
    }
}
