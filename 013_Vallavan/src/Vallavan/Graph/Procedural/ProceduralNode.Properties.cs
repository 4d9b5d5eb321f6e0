/*
 * Reads single properties of a procedural node by scanning its Properties in order and returning
 * the first property of the wanted kind.
 */
using System;
using Microsoft.FSharp.Core;

namespace Vallavan.Graph.Procedural
{
    /// <summary>The node's first property of each kind, if it has one.</summary>
    public sealed partial class ProceduralNode
    {
        public FSharpValueOption<Guid> TryIdProperty
        {
            get
            {
                // Every read scans the list again. A node with two Id properties reports the
                // first, and a node with none gives ValueNone; the other three getters follow the
                // same rule.
                foreach (var prop in Properties)
                    if (prop is ProceduralNodeProperty.Id id) return FSharpValueOption<Guid>.NewValueSome(id.Item);
                return FSharpValueOption<Guid>.ValueNone;
            }
        }

        public FSharpValueOption<string> TryNameProperty
        {
            get
            {
                foreach (var prop in Properties)
                    if (prop is ProceduralNodeProperty.Name name) return FSharpValueOption<string>.NewValueSome(name.Item);
                return FSharpValueOption<string>.ValueNone;
            }
        }

        public FSharpValueOption<int> TryLocalKeyProperty
        {
            get
            {
                foreach (var prop in Properties)
                    if (prop is ProceduralNodeProperty.LocalKey key) return FSharpValueOption<int>.NewValueSome(key.Item);
                return FSharpValueOption<int>.ValueNone;
            }
        }

        public FSharpValueOption<int> TryNoProperty
        {
            get
            {
                foreach (var prop in Properties)
                    if (prop is ProceduralNodeProperty.No no) return FSharpValueOption<int>.NewValueSome(no.Item);
                return FSharpValueOption<int>.ValueNone;
            }
        }
    }
}
