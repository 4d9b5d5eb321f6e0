/*
 * A mutable tree node holding a tag, an ordered list of children and an optional link back to its
 * parent. Add keeps both directions in step, while moving to the root or bottom, walking and
 * printing are all handed to TopologyTraceOps.
 */
using System;
using System.Collections.Generic;
using System.Text;
using App.Formatting;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;

namespace Vallavan.Basis.TreeTrace;

[global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.ObjectType)]
[global::System.Serializable]
public sealed class LinkedTraceNode<T>
{
    internal T tag;
    internal List<LinkedTraceNode<T>> children;
    /// <summary>
    /// Null (F# None) for a root; set by Add or by the Parent setter.
    /// </summary>
    internal FSharpOption<LinkedTraceNode<T>> parent;

    public LinkedTraceNode(T tag)
    {
        this.tag = tag;
        children = new List<LinkedTraceNode<T>>();
    }

    public T Tag =>
        tag;

    public FSharpOption<LinkedTraceNode<T>> Parent
    {
        get =>
            parent;
        // Assigns only this pointer; neither the old nor the new parent's children list is
        // changed.
        set =>
            parent = value;
    }

    public LinkedTraceNode<T> Root =>
        TopologyTraceOps.root(this);

    public List<LinkedTraceNode<T>> Children =>
        children;

    public bool IsBottom =>
        children.Count == 0;

    public LinkedTraceNode<T> Bottom =>
        TopologyTraceOps.bottom(this);

    /// <summary>
    /// Appends without checking for an existing parent, so a node added under a second parent also
    /// stays in the first parent's list.
    /// </summary>
    public void Add(LinkedTraceNode<T> node)
    {
        children.Add(node);
        node.parent = FSharpOption<LinkedTraceNode<T>>.Some(this);
    }

    public FSharpList<LinkedTraceNode<T>> Recurse(RecursionDirection direction)
    {
        var @this = this;

        // Tag 1 is BottomUp, which starts from this node's Bottom and calls recurseUp; any other
        // tag starts from Root and calls recurseDown.
        switch (direction.Tag)
        {
            case 1:
                var bottom = @this.Bottom;

                return TopologyTraceOps.recurseUp(bottom);

            default:
                var root = @this.Root;

                return TopologyTraceOps.recurseDown(root);
        }
    }

    public void Print(StringBuilder sb, FSharpFunc<T, string> fmt) =>
        TopologyTraceOps.printImpl(sb, fmt, 0, this);

    /// <summary>
    /// Gathers Print output in a fresh StringBuilder and returns its text.
    /// </summary>
    public string PrintToString(FSharpFunc<T, string> fmt)
    {
        var sb = new StringBuilder();

        Print(sb, fmt);

        return sb.ToString();
    }
}
