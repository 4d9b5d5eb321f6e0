using Microsoft.FSharp.Core;

namespace Vallavan.Basis;

public static partial class Typex_ILogWriter
{
    /// <summary><see cref="WriteLine(ILogWriter, string)"/> under its compiled name.</summary>
    public static void __n78acb6a3620f13e846893f4c(ILogWriter @this, string line) => WriteLine(@this, line);

    /// <summary><see cref="WriteLine(ILogWriter, LogInstr[])"/> under its compiled name.</summary>
    public static void __n78acb6a3620f13e846893f4c(ILogWriter @this, params LogInstr[] instructions) => WriteLine(@this, instructions);

    /// <summary><see cref="Indented"/> under its compiled name.</summary>
    public static void __ndc2204ae12ac5c7603b78f32(ILogWriter @this, FSharpFunc<Unit, Unit> handler) => Indented(@this, handler);

    /// <summary>One "id = value" line.</summary>
    public static void __n3a1ef57ea69c921ed80c33d0(ILogWriter @this, string id, object value)
    {
        @this.WriteEquality(id, value);
        @this.Newline();
    }
}
