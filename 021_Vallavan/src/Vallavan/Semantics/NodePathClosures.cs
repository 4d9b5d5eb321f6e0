using System;
using Microsoft.FSharp.Core;

namespace Vallavan.Semantics;

/// <summary>
/// The choosers NodePath hands to Choose when it looks up its enclosing object.
/// </summary>
[CompilationMapping(SourceConstructFlags.Module)]
internal static class NodePathClosures
{
    /// <summary>The object symbol that the path's Top records.</summary>
    [Serializable]
    internal sealed class ObjectSymbolChooser : FSharpFunc<NodePath, FSharpValueOption<int>>
    {
        internal static readonly ObjectSymbolChooser Instance = new();

        public override FSharpValueOption<int> Invoke(NodePath path) =>
            path is NodePath.Top top ? FSharpValueOption<int>.NewValueSome(top.Item.ObjectSymbol) : FSharpValueOption<int>.ValueNone;
    }

    /// <summary>The same chooser, under the name TryFindObjectSymbol reads it.</summary>
    internal static class TryFindObjectSymbolChooser
    {
        internal static readonly ObjectSymbolChooser Instance = ObjectSymbolChooser.Instance;
    }

    /// <summary>The syntax of the nearest object step.</summary>
    [Serializable]
    internal sealed class TryObjectChooser : FSharpFunc<NodePath, FSharpValueOption<Syntax.AlObject>>
    {
        internal static readonly TryObjectChooser Instance = new();

        public override FSharpValueOption<Syntax.AlObject> Invoke(NodePath path) =>
            path is NodePath.ObjectStep step ? FSharpValueOption<Syntax.AlObject>.NewValueSome(step.Item.Node) : FSharpValueOption<Syntax.AlObject>.ValueNone;
    }
}
