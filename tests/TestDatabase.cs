using System;
using System.IO;
using Lanravia.MySystemData;

namespace Lanravia.Tests
{
    /// <summary>
    /// Every run gets its own database file in a temporary folder (the DatabasePath setting).
    /// </summary>
    public static class TestDatabase
    {
        private static readonly object Lock = new object();
        private static bool ready;

        public static void Use()
        {
            lock (Lock)
            {
                if (ready) return;
                var dir = Path.Combine(Path.GetTempPath(), "lanravia-tests-" + Guid.NewGuid().ToString("N"));
                var settings = System.Configuration.ConfigurationManager.AppSettings;
                typeof(System.Collections.Specialized.NameObjectCollectionBase).GetProperty("IsReadOnly",
                    System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).SetValue(settings, false);
                settings.Set("DatabasePath", Path.Combine(dir, "test.db"));
                ready = true;
            }
        }
    }
}
