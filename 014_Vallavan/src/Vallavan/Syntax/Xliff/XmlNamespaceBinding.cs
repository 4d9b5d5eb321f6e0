/*
 * Pairs a prefix string with a URI string in a read-only value that only stores and exposes them.
 * ToString prints both through the FSharp.Core %+A printer.
 */
using Microsoft.FSharp.Core;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;

namespace Vallavan.Syntax.Xliff;

[CompilationMapping(SourceConstructFlags.RecordType)]
[NoEquality]
[NoComparison]
public readonly struct XmlNamespaceBinding {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal readonly string prefix;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal readonly string uri;

    [CompilationMapping(SourceConstructFlags.Field, 0)]
    public string Prefix => prefix;

    [CompilationMapping(SourceConstructFlags.Field, 1)]
    public string Uri => uri;

    /// <summary>
    /// Both strings are stored as given, with no validation and no null checks.
    /// </summary>
    [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(XmlNamespaceBinding))]
    public XmlNamespaceBinding(string prefix, string uri) {
        this.prefix = prefix;
        this.uri = uri;
    }

    public override string ToString() {
        return ExtraTopLevelOperators.PrintFormatToString(new PrintfFormat<FSharpFunc<XmlNamespaceBinding, string>, Unit, string, string, XmlNamespaceBinding>("%+A")).Invoke(this);
    }
}
