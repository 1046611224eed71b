using System;
using System.Configuration;
using System.Diagnostics;
using System.IO;
using Xunit;

namespace SyriTia.Inquiry.Tests
{
    /// <summary>
    /// Starts the SQL Server stand-in on db/schema.sql and tests/data.sql on the port of the
    /// program's setting SqlServer, which test.sh points at a free local port.
    /// </summary>
    public class DbFixture : IDisposable
    {
        /// <summary>
        /// Killed in Dispose. Every test in the "db" collection shares this one process.
        /// </summary>
        private readonly Process server;

        public DbFixture()
        {
            string root = AppDomain.CurrentDomain.BaseDirectory;
            while (!File.Exists(Path.Combine(root, "db", "schema.sql")))
                root = Path.GetDirectoryName(root.TrimEnd('/'));

            // The part after the comma is the port, e.g. "localhost,14330" gives "14330".
            string port = ConfigurationManager.AppSettings["SqlServer"].Split(',')[1];
            server = Process.Start(new ProcessStartInfo("dotnet",
                "stubs/SqlServer/bin/Debug/net10.0/SqlServer.dll " + port + " db/schema.sql tests/data.sql")
            {
                WorkingDirectory = root,
                UseShellExecute = false,
                RedirectStandardOutput = true
            });
            if (server.StandardOutput.ReadLine() == null)
                throw new InvalidOperationException("the SQL Server stand-in did not start");
        }

        public void Dispose()
        {
            server.Kill();
        }
    }

    [CollectionDefinition("db")]
    public class DbCollection : ICollectionFixture<DbFixture> { }
}
