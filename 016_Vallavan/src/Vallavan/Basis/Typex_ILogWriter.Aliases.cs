using Microsoft.FSharp.Core;

namespace Vallavan.Basis;

public static partial class Typex_ILogWriter
{
    /// <summary><see cref="WriteLine(ILogWriter, string)"/> under a second name.</summary>
    public static void AppendLine(ILogWriter @this, string line) => WriteLine(@this, line);

    /// <summary><see cref="WriteLine(ILogWriter, LogInstr[])"/> under a second name.</summary>
    public static void AppendLine(ILogWriter @this, params LogInstr[] instructions) => WriteLine(@this, instructions);

    /// <summary><see cref="Indented"/> under a second name.</summary>
    public static void WithIndent(ILogWriter @this, FSharpFunc<Unit, Unit> handler) => Indented(@this, handler);

    /// <summary>One "id = value" line.</summary>
    public static void WriteEqualityLine(ILogWriter @this, string id, object value)
    {
        @this.WriteEquality(id, value);
        @this.Newline();
    }
}
