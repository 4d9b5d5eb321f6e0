using System;
using System.Collections.Immutable;
using Microsoft.FSharp.Core;
using Vallavan.Basis;
using Vallavan.Syntax;

namespace Vallavan.Graph
{
    public sealed partial class NodeContext
    {
        /// <summary>
        /// The context of a node from the forest of its contextual path: its own label and name,
        /// the nearest node (itself or a container) that carries a local key, and the object and
        /// module that contain it. A node the forest does not hold gives an empty context.
        /// </summary>
        public static NodeContext FromForest(int nodeId, Forest<int, GraphNode> forest)
        {
            // Each part starts as ValueNone and is filled at most once while walking from the node
            // up through its parents, so the nearest node that supplies a part wins.
            var label = FSharpValueOption<NodeLabel>.ValueNone;
            var name = FSharpValueOption<string>.ValueNone;
            var localKey = FSharpValueOption<int>.ValueNone;
            var localKeyId = FSharpValueOption<int>.ValueNone;
            var localKeyLabel = FSharpValueOption<NodeLabel>.ValueNone;
            var moduleId = FSharpValueOption<Guid>.ValueNone;
            var objectReference = FSharpValueOption<ObjectReference>.ValueNone;
            var current = nodeId;
            // True only on the first pass, when the node is the start node itself. Label and name
            // come only from that node.
            var self = true;
            // The walk ends at a node missing from the forest or at a node with no parent, and a
            // start node missing from the forest leaves every part empty. For example, take
            // Generic 7 with no key, under Generic 4 with key 12, under an Object named Customer,
            // under a Module. Label and name come from 7; key 12, id 4 and node 4's label come
            // from 4; the object reference comes from Customer; and the module id comes from the
            // Module.
            while (forest.Nodes.TryGetValue(current, out var node))
            {
                switch (node)
                {
                    case GraphNode.Generic g:
                        if (self) { label = FSharpValueOption<NodeLabel>.NewValueSome(g.label); name = g.name; }
                        if (localKey.IsNone && g.localKey.IsSome)
                        {
                            localKey = g.localKey;
                            localKeyId = FSharpValueOption<int>.NewValueSome(g.nodeId);
                            localKeyLabel = FSharpValueOption<NodeLabel>.NewValueSome(g.label);
                        }
                        break;
                    case GraphNode.Runtime r:
                        // A Runtime start node gives a label but no name, and an Object start node
                        // gives a name but no label.
                        if (self) label = FSharpValueOption<NodeLabel>.NewValueSome(r.label);
                        break;
                    case GraphNode.Object o:
                        if (self) name = FSharpValueOption<string>.NewValueSome(o.name);
                        if (objectReference.IsNone)
                            objectReference = FSharpValueOption<ObjectReference>.NewValueSome(new ObjectReference(o.objectType,
                                Reference.NewNameReference(new QualifiedName(ImmutableArray.Create(new Identifier(o.name, new Position(0, 0, 0, 0)))))));
                        break;
                    case GraphNode.Module m:
                        if (moduleId.IsNone) moduleId = FSharpValueOption<Guid>.NewValueSome(m.moduleId);
                        break;
                }
                self = false;
                // On failure TryGetValue sets current to 0, which is why the loop breaks here
                // instead of looking that value up.
                if (!forest.forestTopology.parentByKey.TryGetValue(current, out current)) break;
            }
            return new NodeContext(moduleId, objectReference, label, localKey, name, localKeyId, localKeyLabel);
        }
    }
}
