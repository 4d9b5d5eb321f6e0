namespace Vallavan.Syntax;

/// <summary>The file-level initialisation state of ModuleSearchFilter (reset when the type is first used).</summary>
internal static class ModuleSearchFilterInitializer
{
    internal static int ModuleSearchFilterInitState;
}
