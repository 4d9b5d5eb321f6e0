using Microsoft.FSharp.Core;
using System.Runtime.CompilerServices;

namespace Vallavan.Basis;

/// <summary>
/// <para>Null and string active patterns.</para>
/// </summary>
/// <category>Utilities</category>
///
/// <exclude />
[AutoOpen]
[CompilationMapping(SourceConstructFlags.Module)]
public static class IntrinsicStringActivePatterns
{
    /// <summary>
    /// A null or white-space check active pattern.
    /// </summary>
    ///
    /// <exclude />
    [SpecialName]
    [return: Struct]
    public static FSharpValueOption<string> NullOrWhiteSpace(string str) =>
        string.IsNullOrWhiteSpace(str)
            ? FSharpValueOption<string>.NewValueSome(str)
            : FSharpValueOption<string>.ValueNone;

    /// <summary>
    /// A null or empty check active pattern.
    /// </summary>
    ///
    /// <exclude />
    [SpecialName]
    [return: Struct]
    public static FSharpValueOption<string> NullOrEmpty(string str) =>
        str is null or ""
            ? FSharpValueOption<string>.NewValueSome(str)
            : FSharpValueOption<string>.ValueNone;
}
