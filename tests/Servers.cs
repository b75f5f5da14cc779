/*
 * Stands up the two test servers and a throwaway working folder once, and xUnit shares that one
 * Servers instance across the "servers" collection. Test parallelization is off because the fixed
 * ports and the process-wide current directory are shared state.
 */
using System;
using System.IO;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ImportStream.Tests
{
    // The DataSvr stand-in on 127.0.0.1:11131 over a fresh database, the media-server stand-in on
    // 127.0.0.1:1935 (admin/admin as in ImportStream.exe.config), and a working folder for the program.
    public class Servers : IDisposable
    {
        public static readonly string[] Live = { "cam101", "cam201", "spare1", "spare2" };
        /// <summary>
        /// The "N" format gives 32 hex digits without hyphens, so each run gets its own folder.
        /// </summary>
        public readonly string Dir = Path.Combine(Path.GetTempPath(), "ImportStream.Tests." + Guid.NewGuid().ToString("N"));
        public readonly MediaServer.MediaServer Media = new MediaServer.MediaServer(1935, "admin", "admin", Live);
        public Ice.Communicator DataSvr;

        public Servers()
        {
            Directory.CreateDirectory(Dir);
            // The current directory is process-wide, so relative paths in every test resolve
            // against Dir.
            Environment.CurrentDirectory = Dir;
            StartDataSvr();
            Media.Start();
        }

        public void StartDataSvr()
        {
            DataSvr = DataSvrServer.DataSvrI.Start(Path.Combine(Dir, "test.db3"), "tcp -h 127.0.0.1 -p 11131");
        }

        // The sample data again, and the program's own settings
        public Miredex.DataSvr.DataSvr Reset()
        {
            string bin = AppDomain.CurrentDomain.BaseDirectory;
            // Overwrite is on so repeated Reset calls replace any earlier copy.
            File.Copy(Path.Combine(bin, "ImportStream.exe.config"), Path.Combine(Dir, "ImportStream.exe.config"), true);
            Miredex.DataSvr.DataSvr db = new Miredex.DataSvr.DataSvr();
            Assert.True(db.Open("127.0.0.1", Miredex.DataSvr.DataSvr.DATASVR_WEB));
            // Drops both tables, then runs schema.sql in one batch; the caller owns the returned
            // open connection.
            db.ExecuteNonQuery("drop table tClassRoom; drop table tBuild; " + File.ReadAllText(Path.Combine(bin, "schema.sql")));
            return db;
        }

        public void Dispose()
        {
            DataSvr.shutdown();
            Media.Stop();
            // Runs last because the folder holds test.db3.
            Directory.Delete(Dir, true);
        }
    }

    /// <summary>
    /// Test classes marked [Collection("servers")] get this one shared Servers instance.
    /// </summary>
    [CollectionDefinition("servers")]
    public class ServersCollection : ICollectionFixture<Servers>
    {
    }
}
