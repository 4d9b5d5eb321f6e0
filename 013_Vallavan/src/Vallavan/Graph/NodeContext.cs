/*
 * Models references to semantic entities in two ways: as a two-case union (a declaration already
 * known, or a node path that must be looked up) and as a record of optional facts about a graph
 * node. NodeContext joins its module id and object reference into a qualified object reference.
 * That qualified reference drives both the symbol lookup and the building of a link: a code-line
 * link when a local key is present, and an external object link otherwise. The two async methods
 * only wrap step objects from LinkResolution in a delayed async computation, so nothing runs until
 * the caller starts it. All values are immutable once constructed.
 */
using System;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using GraphServerAsync;
using Vallavan.Index.Symbol;
using Vallavan.Semantics;
using Vallavan.Syntax;
using Vallavan.Workspace;

namespace Vallavan.Graph
{
    /// <summary>
    /// Union whose case is decided by runtime subclass: Declaration is case 0 and Path is case 1.
    /// The constructor is internal, so code outside the assembly can only get instances through
    /// NewDeclaration and NewPath.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [RequireQualifiedAccess]
    [CompilationMapping(SourceConstructFlags.SumType)]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public abstract class SemanticReference
    {
        [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicNestedTypes | DynamicallyAccessedMemberTypes.NonPublicNestedTypes | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(SemanticReference))]
        [DebuggerNonUserCode]
        internal SemanticReference() { }

        [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
        [DebuggerNonUserCode]
        public static SemanticReference NewDeclaration(DeclarationReference item)
        {
            return new SemanticReference.Declaration(item);
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [DebuggerNonUserCode]
        public bool IsDeclaration => (object)this is SemanticReference.Declaration;

        [CompilationMapping(SourceConstructFlags.UnionCase, 1)]
        [DebuggerNonUserCode]
        public static SemanticReference NewPath(NodePath item)
        {
            return new SemanticReference.Path(item);
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [DebuggerNonUserCode]
        public bool IsPath => (object)this is SemanticReference.Path;

        /// <summary>
        /// Tag is computed from the runtime type rather than stored. A Path gives 1 and every other
        /// instance gives 0, matching the UnionCase numbers on the two factory methods.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [DebuggerNonUserCode]
        public int Tag => (object)this is SemanticReference.Path ? 1 : 0;

        [DebuggerNonUserCode]
        internal object __DebugDisplay()
        {
            // The debugger text uses F# structured printing (%A), like ToString below, but with
            // the extra 0.8 flags in the format string.
            return ExtraTopLevelOperators.PrintFormatToString(new PrintfFormat<FSharpFunc<SemanticReference, string>, Unit, string, string, string>("%+0.8A")).Invoke(this);
        }

        public override string ToString()
        {
            return ExtraTopLevelOperators.PrintFormatToString(new PrintfFormat<FSharpFunc<SemanticReference, string>, Unit, string, string, SemanticReference>("%+A")).Invoke(this);
        }

        /// <summary>
        /// Resolves this reference to a declaration. A Declaration already holds one and returns it
        /// as Some without touching the index. A Path hands the work to its NodePath, and whatever
        /// option that returns is passed through unchanged.
        /// </summary>
        public FSharpOption<DeclarationReference> TryDeclarationReference(WorkspaceSymbolIndex symbols)
        {
            // Any instance that is not a Path is cast to Declaration. This is sound only because
            // those two subclasses are the sole cases.
            if (!((object)this is SemanticReference.Path))
            {
                SemanticReference.Declaration declaration = (SemanticReference.Declaration)(object)this;
                return FSharpOption<DeclarationReference>.Some(declaration.Item);
            }
            SemanticReference.Path path = (SemanticReference.Path)(object)this;
            FSharpOption<DeclarationReference> option = path.Item.TryDeclarationReference(symbols);
            return option;
        }

        /// <summary>
        /// Case 0: wraps a DeclarationReference that is already known. The debugger shows it
        /// through DeclarationDebugView instead of the hidden field.
        /// </summary>
        [Serializable]
        [DebuggerDisplay("{__DebugDisplay(),nq}")]
        [DebuggerTypeProxy(typeof(SemanticReference.DeclarationDebugView))]
        public class Declaration : SemanticReference
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly DeclarationReference item;

            [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(SemanticReference))]
            [DebuggerNonUserCode]
            internal Declaration(DeclarationReference item) { this.item = item; }

            [CompilationMapping(SourceConstructFlags.Field, 0, 0)]
            [DebuggerNonUserCode]
            public DeclarationReference Item => this.item;
        }

        /// <summary>
        /// Case 1: wraps a NodePath whose declaration must be looked up in a WorkspaceSymbolIndex
        /// when it is needed.
        /// </summary>
        [Serializable]
        [DebuggerDisplay("{__DebugDisplay(),nq}")]
        [DebuggerTypeProxy(typeof(SemanticReference.PathDebugView))]
        public class Path : SemanticReference
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly NodePath item;

            [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(SemanticReference))]
            [DebuggerNonUserCode]
            internal Path(NodePath item) { this.item = item; }

            [CompilationMapping(SourceConstructFlags.Field, 1, 0)]
            [DebuggerNonUserCode]
            public NodePath Item => this.item;
        }

        /// <summary>
        /// Debugger proxy for Declaration. When such a value is inspected, the debugger shows this
        /// Item property in place of the raw internal field.
        /// </summary>
        internal class DeclarationDebugView
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal SemanticReference.Declaration _obj;

            [CompilationMapping(SourceConstructFlags.Field, 0, 0)]
            [DebuggerNonUserCode]
            public DeclarationReference Item => this._obj.item;

            [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(SemanticReference))]
            [DebuggerNonUserCode]
            public DeclarationDebugView(SemanticReference.Declaration obj) { this._obj = obj; }
        }

        /// <summary>
        /// Debugger proxy for Path, built the same way as DeclarationDebugView, exposing the
        /// wrapped NodePath as Item.
        /// </summary>
        internal class PathDebugView
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal SemanticReference.Path _obj;

            [CompilationMapping(SourceConstructFlags.Field, 1, 0)]
            [DebuggerNonUserCode]
            public NodePath Item => this._obj.item;

            [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(SemanticReference))]
            [DebuggerNonUserCode]
            public PathDebugView(SemanticReference.Path obj) { this._obj = obj; }
        }
    }

    [CompilationMapping(SourceConstructFlags.RecordType)]
    [Serializable]
    public sealed partial class NodeContext
    {
        /// <summary>
        /// Every field is a value option, and any of them may be absent. ModuleId and
        /// ObjectReference must both be present before a qualified reference, an object symbol or a
        /// link can be derived.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly FSharpValueOption<Guid> moduleId;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly FSharpValueOption<ObjectReference> objectReference;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly FSharpValueOption<NodeLabel> label;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly FSharpValueOption<int> localKey;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly FSharpValueOption<string> name;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly FSharpValueOption<int> localKeyId;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly FSharpValueOption<NodeLabel> localKeyLabel;

        [CompilationMapping(SourceConstructFlags.Field, 0)]
        [DebuggerNonUserCode]
        public FSharpValueOption<Guid> ModuleId => this.moduleId;

        [CompilationMapping(SourceConstructFlags.Field, 1)]
        [DebuggerNonUserCode]
        public FSharpValueOption<ObjectReference> ObjectReference => this.objectReference;

        [CompilationMapping(SourceConstructFlags.Field, 2)]
        [DebuggerNonUserCode]
        public FSharpValueOption<NodeLabel> Label => this.label;

        [CompilationMapping(SourceConstructFlags.Field, 3)]
        [DebuggerNonUserCode]
        public FSharpValueOption<int> LocalKey => this.localKey;

        [CompilationMapping(SourceConstructFlags.Field, 4)]
        [DebuggerNonUserCode]
        public FSharpValueOption<string> Name => this.name;

        [CompilationMapping(SourceConstructFlags.Field, 5)]
        [DebuggerNonUserCode]
        public FSharpValueOption<int> LocalKeyId => this.localKeyId;

        [CompilationMapping(SourceConstructFlags.Field, 6)]
        [DebuggerNonUserCode]
        public FSharpValueOption<NodeLabel> LocalKeyLabel => this.localKeyLabel;

        /// <summary>
        /// Stores the arguments exactly as given, with no checks. Any mix of present and absent
        /// values is accepted, and the derived members below handle the absent cases.
        /// </summary>
        [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(NodeContext))]
        public NodeContext(
            FSharpValueOption<Guid> moduleId,
            FSharpValueOption<ObjectReference> objectReference,
            FSharpValueOption<NodeLabel> label,
            FSharpValueOption<int> localKey,
            FSharpValueOption<string> name,
            FSharpValueOption<int> localKeyId,
            FSharpValueOption<NodeLabel> localKeyLabel
            )
        {
            this.moduleId = moduleId;
            this.objectReference = objectReference;
            this.label = label;
            this.localKey = localKey;
            this.name = name;
            this.localKeyId = localKeyId;
            this.localKeyLabel = localKeyLabel;
        }

        /// <summary>
        /// Renders the record with F# structured %A formatting, so each of the seven fields
        /// appears, including those that are ValueNone.
        /// </summary>
        public override string ToString()
        {
            return ExtraTopLevelOperators.PrintFormatToString(
                    new PrintfFormat<FSharpFunc<NodeContext, string>, Unit, string, string, NodeContext>("%+A")
                    ).Invoke(this);
        }

        /// <summary>
        /// Combines the module id and object reference into one qualified reference, and is
        /// recomputed on every access. For example, ValueSome g with ValueSome r gives
        /// Some(QualifiedObjectReference(g, r)). If either part is ValueNone, the result is None.
        /// </summary>
        public FSharpOption<QualifiedObjectReference> QualifiedObjectReference
        {
            get
            {
                FSharpValueOption<Guid> moduleId = this.moduleId;
                FSharpValueOption<Vallavan.Syntax.ObjectReference> objectReference = this.objectReference;
                // Tag 1 means ValueSome. Both options must carry a value before their Item can be
                // read.
                if (moduleId.Tag == 1 && objectReference.Tag == 1)
                {
                    Vallavan.Syntax.ObjectReference objectReference2 = objectReference.Item;
                    Guid value = moduleId.Item;
                    return FSharpOption<QualifiedObjectReference>.Some(new QualifiedObjectReference(value, objectReference2));
                }
                // Returning null is how an F# None option is represented, so F# callers see None
                // here.
                return null;
            }
        }

        /// <summary>
        /// Returns ValueNone straight away when there is no qualified reference. Otherwise the
        /// lookup is left to the index's context-free object symbol search, and its result is
        /// returned as is.
        /// </summary>
        public FSharpValueOption<int> TryObjectSymbol(WorkspaceSymbolIndex symbols)
        {
            FSharpOption<QualifiedObjectReference> qualifiedObjectReference = this.QualifiedObjectReference;
            if (qualifiedObjectReference is null) return FSharpValueOption<int>.ValueNone;
            return symbols.TryContextFreeObjectSymbol(qualifiedObjectReference.Value);
        }

        /// <summary>
        /// Builds a link only from a qualified object reference. The local key picks which kind of
        /// link is made. Module, object and key all present gives a code-line link. Module and
        /// object without a key gives an external object link. Missing module or object gives None.
        /// </summary>
        public FSharpOption<Vallavan.Semantics.Link> Link
        {
            get
            {
                FSharpOption<QualifiedObjectReference> referenceOption = this.QualifiedObjectReference;
                FSharpValueOption<int> localKey = this.localKey;
                if (referenceOption is not null)
                {
                    FSharpOption<QualifiedObjectReference> qualifiedObjectReference = referenceOption;
                    // With a local key, e.g. ValueSome 42, the code-line link is created for key
                    // 42 and then tied to the qualified object through WithObject.
                    if (localKey.Tag == 1)
                    {
                        QualifiedObjectReference value = qualifiedObjectReference.Value;
                        int item = localKey.Item;
                        Vallavan.Semantics.Link link = Vallavan.Semantics.Link.NewCodeLineLink(item);
                        return FSharpOption<Vallavan.Semantics.Link>.Some(link.WithObject(value));
                    }
                    // Without a local key, the link points to the object as a whole, and no usage
                    // metadata is attached.
                    QualifiedObjectReference value2 = qualifiedObjectReference.Value;
                    return FSharpOption<Vallavan.Semantics.Link>.Some(Vallavan.Semantics.Link.NewExternalObjectLink(value2, FSharpValueOption<ObjectUsageMetadata>.ValueNone));
                }
                return null;
            }
        }

        /// <summary>
        /// Only packages the resolution step into a delayed async computation. Neither this context
        /// nor the symbol index is consulted until the returned async is run, and each run executes
        /// the step anew.
        /// </summary>
        public FSharpAsync<FSharpOption<SemanticReference>> TrySemanticReferenceAsync(WorkspaceSymbolIndex symbols)
        {
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<FSharpOption<SemanticReference>>(
                new LinkResolution.ReferenceResolutionStep(this, symbols));
        }

        /// <summary>
        /// Deferred like TrySemanticReferenceAsync. The work is done by the
        /// TrySemanticReferenceStep object built with this context and the index, and it runs only
        /// when the returned async is started.
        /// </summary>
        public FSharpAsync<FSharpOption<Vallavan.Semantics.DeclarationReference>> TryDeclarationReferenceAsync(WorkspaceSymbolIndex symbols)
        {
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<FSharpOption<Vallavan.Semantics.DeclarationReference>>(
                new LinkResolution.TrySemanticReferenceStep(this, symbols));
        }
    }
}
