/*
 * Turns a ModuleFormats flag set into an F# list of the individual formats it contains, each
 * tested with HasFlag.
 */
namespace Vallavan.Workspace;

public static class Typex_ModuleFormats {
  // Enumerate the distinct modern package formats named by a flag set.
  public static Microsoft.FSharp.Collections.FSharpList<ModuleFormats> SelectFormats(ModuleFormats a) {
    // The collector keeps insertion order, so AppJson always comes before NavxManifestXml. A set
    // that has neither flag gives an empty list.
    var c = new Microsoft.FSharp.Core.CompilerServices.ListCollector<ModuleFormats>();
    if (ShouldIncludeAppJson(a)) c.Add(ModuleFormats.AppJson);
    if (ShouldIncludeNavxManifest(a)) c.Add(ModuleFormats.NavxManifestXml);
    return c.Close();
  }
  public static bool ShouldIncludeAppJson(ModuleFormats a) => a.HasFlag(ModuleFormats.AppJson);
  public static bool ShouldIncludeNavxManifest(ModuleFormats a) => a.HasFlag(ModuleFormats.NavxManifestXml);
}
