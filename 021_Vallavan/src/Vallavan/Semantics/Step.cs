using System;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;

namespace Vallavan.Semantics;

#nullable enable

/// <summary>A subnode foldé upon a <see cref="NodePath"/></summary>
[Serializable]
public readonly struct Step<T>
{
    /// <summary>The node</summary>
    public T Node { [DebuggerNonUserCode] get => node; }
    /// <summary>The node, as the path readers name it</summary>
    public T Syntax { [DebuggerNonUserCode] get => node; }
    /// <summary>The node, as the path rebuilders name it</summary>
    public T Value { [DebuggerNonUserCode] get => node; }
    /// <summary>
    /// Hidden so debugger views show this value once, through Node; the field stays internal so
    /// code in this assembly can read it without the property getter.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal readonly T node;

    /// <summary>The node's path</summary>
    public NodePath Up { [DebuggerNonUserCode] get => up; }
    /// <summary>
    /// Hidden for the same reason as node: Up already shows this path in the debugger.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal readonly NodePath up;

    /// <summary>Creation</summary>
    [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(Step<>))]
    public Step(T node, NodePath up) => (this.node, this.up) = (node, up);

    /// <inheritdoc/>
    override public string ToString() => $"{node}";
}
