using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Vallavan.Folder;
using Vallavan.Syntax;
using Vallavan.Workspace;

namespace Vallavan.Semantics.PrismPath;

public static partial class PrismPathHelpers
{
    /// <summary>
    /// The node path of the construct whose identifier spans localKey: the object is folded with
    /// node paths as context and the local-key callbacks, so the first node in source order whose
    /// name holds the key gives its path. ValueNone when none does.
    /// </summary>
    internal static FSharpValueOption<NodePath> tryNodePath(int objectSymbol, int localKey, ModuleItem<AlObject> moduleObject)
    {
        NodePath top = NodePath.NewTop(new ObjectMetadataStep(moduleObject.ModuleId, objectSymbol));
        var options = new NodePathContextBuilder.NodePathContextBuilderOptions(false, false, false, false, null, null);
        return Folder.Folder.fold(moduleObject.Item, top, NodePathContextBuilder.enm(options), RecursionControlModule.NoAl,
            FSharpList<SystemField>.Empty, FSharpValueOption<NodePath>.ValueNone, localKeyCombiners(localKey));
    }
}
