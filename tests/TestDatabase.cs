using System;
using System.Configuration;
using System.IO;
using System.Reflection;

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
                var path = Path.Combine(dir, "test.db");
                // Mono builds a new AppSettings collection on every read, from the configuration
                // its config system keeps, so the setting goes into that configuration; the .NET
                // Framework keeps one collection, which is made writable.
                var system = typeof(ConfigurationManager).GetField("configSystem", BindingFlags.NonPublic | BindingFlags.Static)?.GetValue(null);
                var config = system?.GetType().GetProperty("Configuration", BindingFlags.NonPublic | BindingFlags.Instance)?.GetValue(system) as Configuration;
                if (config != null)
                {
                    config.AppSettings.Settings.Remove("DatabasePath");
                    config.AppSettings.Settings.Add("DatabasePath", path);
                }
                else
                {
                    var settings = ConfigurationManager.AppSettings;
                    typeof(System.Collections.Specialized.NameObjectCollectionBase).GetProperty("IsReadOnly",
                        BindingFlags.Instance | BindingFlags.NonPublic).SetValue(settings, false);
                    settings.Set("DatabasePath", path);
                }
                if (ConfigurationManager.AppSettings["DatabasePath"] != path)
                    throw new InvalidOperationException("the DatabasePath setting could not be set for the tests");
                ready = true;
            }
        }
    }
}
