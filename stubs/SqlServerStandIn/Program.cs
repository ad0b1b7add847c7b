// SQL Server stand-in (not SQL Server): starts the TDS server over SQLite files.
// mono SqlServerStandIn.exe --port N --data DIR --user U --password P [--create NAME=SCRIPT.sql]...
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;

namespace SqlServerStandIn
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            int port = 1433;
            string data = "data", user = "sa", password = "";
            List<string> creates = new List<string>();
            for (int i = 0; i + 1 < args.Length; i += 2)
            {
                switch (args[i])
                {
                    case "--port": port = int.Parse(args[i + 1]); break;
                    case "--data": data = args[i + 1]; break;
                    case "--user": user = args[i + 1]; break;
                    case "--password": password = args[i + 1]; break;
                    case "--create": creates.Add(args[i + 1]); break;
                    default: Console.Error.WriteLine("unknown option " + args[i]); return 2;
                }
            }
            TdsServer server = new TdsServer(port, data, user, password);
            foreach (string create in creates)
            {
                string[] parts = create.Split(new[] { '=' }, 2);
                // Each --create replaces any database of that name before running its script.
                server.CreateDatabase(parts[0]);
                server.RunScript(parts[0], File.ReadAllText(parts[1]));
            }
            server.Start();
            Console.WriteLine("SQL Server stand-in listening on 127.0.0.1," + port);
            Thread.Sleep(Timeout.Infinite);
            return 0;
        }
    }
}
