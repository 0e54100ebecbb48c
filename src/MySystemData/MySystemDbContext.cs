/*
 * Configures EF6 to use SQLite and defines the single context, which works on a file database. On
 * first use, a missing or empty file gets its schema from an embedded SQL script. Every context
 * gets its connection from OpenConnection, which runs EnsureDatabase before connecting with
 * foreign keys on. The model is assembled by finding each concrete subclass of
 * MySystemDataServiceBase<> in the assembly and calling its ModelCreating. ReferenceNavigations is
 * shared with the read and write paths to decide which properties are related models.
 */
using Lanravia.Models;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data.Entity;
using System.Data.Entity.Core.Common;
using System.Data.SQLite;
using System.Data.SQLite.EF6;
using System.IO;
using System.Linq;
using System.Reflection;

namespace Lanravia.MySystemData
{
    /// <summary>
    /// EF6 提供程序注册（SQLite）
    /// </summary>
    public class MySystemDbConfiguration : DbConfiguration
    {
        public MySystemDbConfiguration()
        {
            // Both invariant names are registered with the same factory and provider services, so
            // a connection declared under either name resolves to SQLite.
            SetProviderFactory("System.Data.SQLite", SQLiteFactory.Instance);
            SetProviderFactory("System.Data.SQLite.EF6", SQLiteProviderFactory.Instance);
            var services = (DbProviderServices)SQLiteProviderFactory.Instance.GetService(typeof(DbProviderServices));
            SetProviderServices("System.Data.SQLite", services);
            SetProviderServices("System.Data.SQLite.EF6", services);
            // A null initializer stops EF from creating or checking the database; the schema comes
            // from EnsureDatabase instead.
            SetDatabaseInitializer<MySystemDbContext>(null);
        }
    }

    /// <summary>
    /// 唯一的数据上下文：收集所有服务类的 ModelCreating
    /// </summary>
    [DbConfigurationType(typeof(MySystemDbConfiguration))]
    public class MySystemDbContext : DbContext
    {
        /// <summary>
        /// Serializes EnsureDatabase so that two contexts created at the same time cannot both run
        /// the schema script.
        /// </summary>
        private static readonly object Lock = new object();
        /// <summary>
        /// Last path already checked. Later calls skip the file check until DatabasePath resolves
        /// to a different path.
        /// </summary>
        private static string createdPath;

        /// <summary>
        /// Passing true gives the context ownership of the connection, so disposing the context
        /// disposes the connection too.
        /// </summary>
        public MySystemDbContext() : base(OpenConnection(), true)
        {
            // With lazy loading and proxies off, entities are plain objects, and related models
            // arrive only through explicit Include.
            Configuration.LazyLoadingEnabled = false;
            Configuration.ProxyCreationEnabled = false;
        }

        /// <summary>
        /// 数据库文件路径（设置 DatabasePath；相对路径以程序目录为准）
        /// </summary>
        public static string DatabasePath
        {
            get
            {
                // Without the setting, the file is App_Data/lanravia.db under the application base
                // directory.
                var path = ConfigurationManager.AppSettings["DatabasePath"] ?? "App_Data/lanravia.db";
                // A leading ~/ is dropped so a path like ~/App_Data/x.db resolves against the base
                // directory. Path.Combine keeps an absolute path as it is.
                if (path.StartsWith("~/")) path = path.Substring(2);
                return Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, path));
            }
        }

        /// <summary>
        /// 新文件时运行随程序发布的表结构
        /// </summary>
        public static void EnsureDatabase()
        {
            var path = DatabasePath;
            lock (Lock)
            {
                if (createdPath == path) return;
                // A zero-length file counts as new, because opening SQLite on a missing path
                // leaves an empty file behind.
                if (!File.Exists(path) || new FileInfo(path).Length == 0)
                {
                    // Creates any missing parent directories; existing ones are left as they are.
                    Directory.CreateDirectory(Path.GetDirectoryName(path));
                    string sql;
                    using (var stream = typeof(MySystemDbContext).Assembly.GetManifestResourceStream("Lanravia.MySystemData.schema.sql"))
                    using (var reader = new StreamReader(stream))
                        sql = reader.ReadToEnd();
                    using (var conn = new SQLiteConnection("Data Source=" + path))
                    {
                        conn.Open();
                        using (var cmd = conn.CreateCommand())
                        {
                            cmd.CommandText = sql;
                            // The whole script is sent as one command text, and System.Data.SQLite
                            // runs each statement in it.
                            cmd.ExecuteNonQuery();
                        }
                    }
                }
                // Set even when the file already existed, so the file check runs only once for
                // each path.
                createdPath = path;
            }
        }

        private static SQLiteConnection OpenConnection()
        {
            EnsureDatabase();
            // Foreign key enforcement is switched on per connection through the connection string.
            // Each connection passes through SqliteFunctions.Bind before EF uses it.
            return SqliteFunctions.Bind(new SQLiteConnection("Data Source=" + DatabasePath + ";Foreign Keys=True"));
        }

        protected override void OnModelCreating(DbModelBuilder modelBuilder)
        {
            // EF normally runs this once per context type and caches the model. Each service needs
            // a public parameterless constructor for Activator.CreateInstance.
            foreach (var type in typeof(MySystemDbContext).Assembly.GetTypes().Where(t => !t.IsAbstract && IsService(t)))
            {
                var method = type.GetMethod("ModelCreating");
                // The service instance exists only to apply its mapping and is then discarded.
                method.Invoke(Activator.CreateInstance(type), new object[] { modelBuilder });
            }
        }

        private static bool IsService(Type type)
        {
            // Walks the whole base chain, so a class that derives from another service class also
            // counts.
            for (var t = type.BaseType; t != null; t = t.BaseType)
                if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(MySystemDataServiceBase<>)) return true;
            return false;
        }

        /// <summary>
        /// 实体的引用导航属性（类型为模型的属性）
        /// </summary>
        public static IList<PropertyInfo> ReferenceNavigations(Type type)
        {
            // A property counts when its type implements IModels and it has a setter. List<T> does
            // not implement IModels, so collection properties are not included.
            return type.GetProperties().Where(p => typeof(IModels).IsAssignableFrom(p.PropertyType) && p.CanWrite).ToList();
        }
    }
}
