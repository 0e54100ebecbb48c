// Replacement for the original database provider's build (stand-in, not part of the module):
// System.Data.SQLite.EF6 1.0.115.5 calls the internal SQLiteConnection.ParseConnectionString(string, bool, bool)
// of System.Data.SQLite 1.0.x. In 2.0.4 that method takes a fourth "strict" flag. This tool rewrites that one
// call to pass false for it, and points the provider's reference at System.Data.SQLite 2.0.4.0.
// Usage: SqliteEf6Patch <input System.Data.SQLite.EF6.dll> <System.Data.SQLite.dll 2.0.4> <output dll>
using System;
using System.IO;
using System.Linq;
using Mono.Cecil;
using Mono.Cecil.Cil;

var resolver = new DefaultAssemblyResolver();
resolver.AddSearchDirectory(Path.GetDirectoryName(Path.GetFullPath(args[1])));
var provider = AssemblyDefinition.ReadAssembly(args[0], new ReaderParameters { AssemblyResolver = resolver });
var sqlite = AssemblyDefinition.ReadAssembly(args[1]);
var module = provider.MainModule;

var sqliteRef = module.AssemblyReferences.First(r => r.Name == "System.Data.SQLite");
sqliteRef.Version = sqlite.Name.Version;

var target = sqlite.MainModule.GetType("System.Data.SQLite.SQLiteConnection").Methods
    .First(m => m.Name == "ParseConnectionString" && m.Parameters.Count == 4 && m.Parameters[0].ParameterType.Name == "String");
var patched = 0;
foreach (var method in module.Types.SelectMany(t => new[] { t }.Concat(t.NestedTypes)).SelectMany(t => t.Methods).Where(m => m.HasBody))
{
    var il = method.Body.GetILProcessor();
    foreach (var call in method.Body.Instructions.Where(i => i.OpCode == OpCodes.Call && i.Operand is MethodReference r
                 && r.Name == "ParseConnectionString" && r.Parameters.Count == 3).ToList())
    {
        il.InsertBefore(call, il.Create(OpCodes.Ldc_I4_0));
        call.Operand = module.ImportReference(target);
        patched++;
    }
}
if (patched == 0) { Console.Error.WriteLine("ParseConnectionString call not found"); return 1; }
Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(args[2])));
provider.Write(args[2]);
Console.WriteLine($"patched {patched} call(s) into {args[2]}");
return 0;
