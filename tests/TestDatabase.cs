using System;
using System.IO;

namespace Lanravia.Tests
{
    /// <summary>
    /// Every run gets its own database file and site folder: App.config points the DatabasePath and
    /// SitePath settings into TestRun/, emptied once per run before the first test.
    /// </summary>
    public static class TestDatabase
    {
        private static readonly object Lock = new object();
        private static bool ready;
        public static readonly string Folder = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "TestRun", "site");

        public static void Use()
        {
            lock (Lock)
            {
                if (ready) return;
                var run = Path.GetDirectoryName(Folder);
                if (Directory.Exists(run)) Directory.Delete(run, true);
                Directory.CreateDirectory(Folder);
                // as the program's start does: the database and its default site
                WebInfoManager.GetWebInfoList();
                ready = true;
            }
        }
    }
}
