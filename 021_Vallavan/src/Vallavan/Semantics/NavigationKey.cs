using System;
using Microsoft.FSharp.Core;
using Vallavan.Index.Symbol;
using Vallavan.Workspace;

namespace Vallavan.Semantics;

/// <summary>
/// Where to navigate to: an object and a local key (a character offset in the object's source),
/// with an optional label saying what is found there.
/// </summary>
[Serializable]
[CompilationMapping(SourceConstructFlags.RecordType)]
public sealed class NavigationKey : IEquatable<NavigationKey>
{
    public NavigationKey(QualifiedObjectReference objectReference, int localKey, FSharpOption<string> label)
    {
        ObjectReference = objectReference;
        LocalKey = localKey;
        Label = label;
    }

    [CompilationMapping(SourceConstructFlags.Field, 0)]
    public QualifiedObjectReference ObjectReference { get; }

    [CompilationMapping(SourceConstructFlags.Field, 1)]
    public int LocalKey { get; }

    [CompilationMapping(SourceConstructFlags.Field, 2)]
    public FSharpOption<string> Label { get; }

    /// <summary>The key of a local key in the object with that symbol, named by its qualified reference.</summary>
    public static NavigationKey Create(WorkspaceSymbolIndex symbols, int objectSymbol, int localKey, FSharpOption<string> label) =>
        new NavigationKey(symbols.QualifiedObjectReference(objectSymbol), localKey, label);

    public bool Equals(NavigationKey other) =>
        other is not null && ObjectReference.Equals(other.ObjectReference) && LocalKey == other.LocalKey && Equals(Label, other.Label);

    public override bool Equals(object obj) => Equals(obj as NavigationKey);

    public override int GetHashCode() => HashCode.Combine(ObjectReference, LocalKey, Label);

    public override string ToString() => $"{ObjectReference}@{LocalKey}" + (Label == null ? "" : " " + Label.Value);
}
