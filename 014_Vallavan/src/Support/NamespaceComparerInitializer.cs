/*
 * Assigns the shared instances of the two namespace-name equality comparers from a static
 * constructor. It also supplies function objects that turn a name into an Identifier and an
 * Identifier back into its name.
 */
using System.Collections.Frozen;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Reflection;
using static Microsoft.FSharp.Core.ByRefKinds;
using static Microsoft.FSharp.Core.OptimizedClosures;
using static Microsoft.FSharp.Core.Operators;
using static Microsoft.FSharp.Collections.ListModule;
using static Microsoft.FSharp.Core.ExtraTopLevelOperators;
using System.Linq;
using Vallavan;
using Vallavan.Basis;
using Vallavan.Syntax;

namespace Support;

internal static class NamespaceComparerInitializer {
    internal static int NamespaceComparerInitState;

    /// <summary>
    /// Runs once, before the first access to a static member of this class, so both comparer
    /// instances are set only after such an access.
    /// </summary>
    static NamespaceComparerInitializer() {
        NamespaceNameSegmentEqualityComparer.instance = new NamespaceNameSegmentEqualityComparer();
        NamespaceNameEqualityComparer.instance = new NamespaceNameEqualityComparer();
    }

    /// <summary>Builds an identifier from a name, at the zero position.</summary>
    internal sealed class IdentifierFactory : FSharpFunc<string, Identifier> {
        internal static readonly IdentifierFactory Instance = new IdentifierFactory();

        /// <summary>
        /// Every identifier made here carries the same all-zero position, so it holds no source
        /// location.
        /// </summary>
        public override Identifier Invoke(string name) => new Identifier(name, new Position(0, 0, 0, 0));
    }

    /// <summary>Selects an identifier's name.</summary>
    internal sealed class IdentifierNameSelector : FSharpFunc<Identifier, string> {
        internal static readonly IdentifierNameSelector Instance = new IdentifierNameSelector();

        public override string Invoke(Identifier identifier) => identifier.Name;
    }
}
