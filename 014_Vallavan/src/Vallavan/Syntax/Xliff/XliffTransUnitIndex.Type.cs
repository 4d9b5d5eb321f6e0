using Microsoft.FSharp.Core;

namespace Vallavan.Syntax.Xliff;

/// <summary>
/// The trans-unit index of one XLIFF file: the runs of translation units with their byte offsets,
/// ordered by start (XliffTransUnitIndexModule reads and orders them).
/// </summary>
[CompilationMapping(SourceConstructFlags.RecordType)]
public sealed class XliffTransUnitIndex
{
    public XliffTransUnitIndex(XliffTransUnitRange[] ranges) => Ranges = ranges;

    public XliffTransUnitRange[] Ranges { get; }
}
