using Microsoft.FSharp.Core;
using Vallavan.Graph.Procedural;

namespace GraphServerAsync {

    static partial class ProceduralGraphHelpers {

        internal sealed partial class PropertyPredicate {
            /// <summary>Whether the property marks its procedure an event publisher.</summary>
            public override bool Invoke(ProceduralNodeProperty property) =>
                property is ProceduralNodeProperty.ProcedureKind kind && kind.Item.IsEventPublisher;
        }

        internal sealed partial class PropertyPredicateAlt {
            /// <summary>Whether the property marks its procedure an event subscriber.</summary>
            public override bool Invoke(ProceduralNodeProperty property) =>
                property is ProceduralNodeProperty.ProcedureKind kind && kind.Item.IsEventSubscriber;
        }

        internal sealed partial class DeclarationNodeSequence {
            internal DeclarationNodeSequence(ProceduralGraph @this, System.Collections.Immutable.ImmutableArray<int> declarationNodes,
                System.Collections.Generic.IEnumerator<int> @enum, int State, int current) {
                this.@this = @this; this.declarationNodes = declarationNodes; this.@enum = @enum; this.State = State; this.current = current;
            }

            /// <summary>Stops the walk early: the open enumerator is released and the sequence ends.</summary>
            public override void Close() {
                if (State is 1 or 2) {
                    State = 3;
                    LanguagePrimitives.IntrinsicFunctions.Dispose(@enum);
                    @enum = null;
                    current = default;
                }
            }
        }
    }
}
