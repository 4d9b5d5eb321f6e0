namespace Vallavan.Services.WorkspaceQuery
{
    using System;
    using Microsoft.FSharp.Core;

    public static partial class PaletteFlags
    {
        /// <summary>
        /// Whether the enum property of that name is set to the value, ignoring case; an absent property never is.
        /// </summary>
        internal static bool enumPropertyIs(FSharpFunc<string, FSharpOption<string>> enumOf, string name, string value) =>
            enumOf.Invoke(name) is { } literal && string.Equals(literal.Value, value, StringComparison.OrdinalIgnoreCase);
    }
}
