// Stands in for Microsoft SQL Server: `SqlServer <port> <script.sql> [more.sql ...]` runs the scripts
// (batches separated by lines holding only GO) on a fresh in-memory database, then serves TDS on 127.0.0.1:<port>.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text.RegularExpressions;
using System.Threading;

namespace SqlServerStandIn
{
    static class Program
    {
        static int Main(string[] args)
        {
            if (args.Length < 1 || !int.TryParse(args[0], out int port))
            {
                Console.Error.WriteLine("usage: SqlServer <port> [script.sql ...]   (e.g. 14330 db/schema.sql data.sql)");
                return 2;
            }
            var engine = new Engine();
            for (int f = 1; f < args.Length; f++)
            {
                var batches = Regex.Split(File.ReadAllText(args[f]), @"^[ \t]*GO[ \t]*;?[ \t]*\r?$", RegexOptions.Multiline | RegexOptions.IgnoreCase);
                for (int b = 0; b < batches.Length; b++)
                {
                    if (batches[b].Trim().Length == 0) continue;
                    try { engine.RunBatch(batches[b], null, new List<Result>()); }
                    catch (SqlError e)
                    {
                        // A failing batch stops startup with exit code 1, whereas sqlcmd by
                        // default reports the error and goes on with the next batch.
                        Console.Error.WriteLine(args[f] + ": batch " + (b + 1) + ": " + e.Message);
                        return 1;
                    }
                }
            }
            var listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            Console.WriteLine("SQL Server stand-in listening on 127.0.0.1:" + port);
            while (true)
            {
                var client = listener.AcceptTcpClient();
                client.NoDelay = true;
                new Thread(() =>
                {
                    try { new Tds(engine, client).Serve(); }
                    catch (Exception e) when (e is IOException || e is SocketException || e is ObjectDisposedException) { }
                    catch (Exception e) { Console.Error.WriteLine("connection: " + e); }
                    finally { client.Close(); }
                }) { IsBackground = true }.Start();
            }
        }
    }
}
