/*
 * Matches XLIFF translation node identifiers against the workspace symbol index, and gives a
 * result type that records how far such a match got. hasTranslationNodeKind checks the optional
 * translation node that dkz yields for a path. tryFindObject scans the index's object descriptors
 * for one whose object type and hashed name agree with a TranslationNodeId, then turns that
 * descriptor's symbol into a qualified reference. TranslationIdMatchResult is a three-case result:
 * Unmatched, MatchedUntilProperty and FullyMatched, where the last two carry a NodePath. The only
 * shared state is the single Unmatched instance, and the index is only read.
 */
namespace Vallavan.Semantics.Xliff
{
    using Microsoft.FSharp.Core;
    using Microsoft.FSharp.Collections;
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.Runtime.CompilerServices;
    using Vallavan.Semantics;
    using Vallavan.Syntax;
    using Vallavan.Syntax.Xliff;
    using Vallavan.Index;
    using Vallavan.Index.Symbol;
    using Vallavan.Workspace;

    /// <summary>
    /// Qualify NodeId:s to create <see cref="Vallavan.Workspace.QualifiedObjectReference"/>:s.
    /// </summary>
    [RequireQualifiedAccess]
    [CompilationMapping(SourceConstructFlags.Module)]
    public static partial class XliffId
    {
        /// <summary>
        /// Returns true exactly when the last step of the path is a translation node of the given
        /// kind.
        /// </summary>
        [CompilationArgumentCounts(new int[] { 1, 1 })]
        public static bool hasTranslationNodeKind(
            NodePath @this,
            TranslationNodeKind kind
        )
        {
            // dkz returns an F# option, so a path that yields no node gives false below without
            // reading Kind.
            var matchValue =
                XliffId.dkz(
                    @this
                );

            // IsSome is checked first and && short-circuits, so Value is never read on None; any
            // kind mismatch also gives false.
            return
                matchValue.IsSome && matchValue.Value.Kind == kind;
        }

        /// <summary>
        /// Returns Some with the qualified reference of the first descriptor that matches
        /// objectNode, or None when nothing matches; index is only read.
        /// </summary>
        public static FSharpOption<QualifiedObjectReference>
        tryFindObject(
            TranslationNodeId objectNode,
            WorkspaceSymbolIndex index)
        {
            // The node kind is mapped to an object type once, outside the predicate, so each
            // descriptor only needs a plain comparison.
            var objectType = objectNode.Kind.ToObjectType();
            // The node stores a hash of the object name rather than the name, so each candidate's
            // name must be hashed the same way before comparing.
            var objectHash = objectNode.Hash;

            // TryFind walks index.ObjectDescriptors in order and stops at the first hit, so if two
            // descriptors share a type and name hash, the earlier one wins.
            var matchValue =
                SeqModule.TryFind<ObjectDescriptor>(
                    FSharpFunc<ObjectDescriptor, bool>.FromConverter(
                    (od) =>
                        {
                            // The cheap type test comes first; the name is hashed only for
                            // descriptors of the right object type.
                            if (od.Type == objectType)
                            {
                                var matchValue_1 = od.Name;

                                // Descriptors whose Name option is None can never match, even when
                                // their type agrees.
                                if (matchValue_1.IsSome)
                                {
                                    // The descriptor name is hashed from a span through
                                    // TranslationNodeHash.ofSpan, then compared with the node's
                                    // stored hash using string.Equals.
                                    return string.Equals(TranslationNodeHash.ofSpan(matchValue_1.Value.AsSpan()), objectHash);
                                }
                                else
                                {
                                    return false;
                                }
                            }
                            else
                            {
                                return false;
                            }
                        }
                ), index.ObjectDescriptors);

            // F# represents None as null, so a null here means no descriptor passed the predicate.
            if (matchValue == null)
            {
                // Returning a null option is how None is produced for F# callers.
                return (FSharpOption<QualifiedObjectReference>)null;
            }
            else
            {
                var od_1 = matchValue.Value;

                // The reference is built from the matched descriptor's Symbol, so the index is
                // what turns a symbol into a QualifiedObjectReference.
                return
                    FSharpOption<QualifiedObjectReference>.Some(
                        index.QualifiedObjectReference(od_1.Symbol)
                    );
            }
        }

        /// <summary>
        /// A closed three-case result: read the Tag or the Is* properties to tell the cases apart,
        /// then cast to MatchedUntilProperty or FullyMatched to reach their fields.
        /// </summary>
        [global::System.Serializable]
        [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
        [RequireQualifiedAccess]
        [global::System.Diagnostics.DebuggerDisplay("{__DebugDisplay(),nq}")]
        [CompilationMapping(SourceConstructFlags.SumType)]
        public abstract class TranslationIdMatchResult
        {
            /// <summary>
            /// The case with no data; all callers share one instance held in _unique_Unmatched and
            /// reached through the Unmatched property.
            /// </summary>
            [global::System.Serializable]
            [global::System.Diagnostics.DebuggerDisplay("{__DebugDisplay(),nq}")]
            [global::System.Runtime.CompilerServices.CompilerGenerated]
            [global::System.Diagnostics.DebuggerTypeProxy(typeof(TranslationIdMatchResult.UnmatchedDebugView))]
            internal class _Unmatched : TranslationIdMatchResult
            {
                [global::System.Diagnostics.CodeAnalysis.DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(TranslationIdMatchResult))]
                [global::System.Diagnostics.DebuggerNonUserCode]
                internal _Unmatched() { }
            }

            /// <summary>
            /// The case that carries a NodePath together with a TranslationNodeId kept in the field
            /// named unmatched. Create it through NewMatchedUntilProperty, since its constructor is
            /// internal.
            /// </summary>
            [global::System.Serializable]
            [global::System.Diagnostics.DebuggerDisplay("{__DebugDisplay(),nq}")]
            [global::System.Runtime.CompilerServices.CompilerGenerated]
            [global::System.Diagnostics.DebuggerTypeProxy(typeof(TranslationIdMatchResult.MatchedUntilPropertyDebugView))]
            public class MatchedUntilProperty : TranslationIdMatchResult
            {
                /// <summary>
                /// Backing field for Item1, set once in the constructor and hidden from the
                /// debugger.
                /// </summary>
                [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
                internal readonly NodePath item1;

                /// <summary>
                /// Backing field for the property unmatched. The property's lowercase name is
                /// public, so renaming either one changes the visible API.
                /// </summary>
                [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
                internal readonly TranslationNodeId _unmatched;

                [global::System.Diagnostics.CodeAnalysis.DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(TranslationIdMatchResult))]
                [global::System.Diagnostics.DebuggerNonUserCode]
                internal MatchedUntilProperty(NodePath item1, TranslationNodeId _unmatched)
                {
                    // Both fields are readonly, so a case value cannot change after it is built.
                    this.item1 = item1;
                    this._unmatched = _unmatched;
                }

                [CompilationMapping(SourceConstructFlags.Field, 1, 0)]
                [global::System.Diagnostics.DebuggerNonUserCode]
                public NodePath Item1
                {
                    [global::System.Diagnostics.DebuggerNonUserCode]
                    get
                    {
                        return this.item1;
                    }
                }

                [CompilationMapping(SourceConstructFlags.Field, 1, 1)]
                [global::System.Diagnostics.DebuggerNonUserCode]
                public TranslationNodeId unmatched
                {
                    [global::System.Diagnostics.DebuggerNonUserCode]
                    get
                    {
                        return this._unmatched;
                    }
                }
            }

            /// <summary>
            /// The case that carries only a NodePath. Its constructor is internal, so create it
            /// through NewFullyMatched.
            /// </summary>
            [global::System.Serializable]
            [global::System.Diagnostics.DebuggerDisplay("{__DebugDisplay(),nq}")]
            [global::System.Runtime.CompilerServices.CompilerGenerated]
            [global::System.Diagnostics.DebuggerTypeProxy(typeof(TranslationIdMatchResult.FullyMatchedDebugView))]
            public class FullyMatched : TranslationIdMatchResult
            {
                /// <summary>
                /// Backing field for Item, set once in the constructor.
                /// </summary>
                [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
                internal readonly NodePath item;

                [global::System.Diagnostics.CodeAnalysis.DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(TranslationIdMatchResult))]
                [global::System.Diagnostics.DebuggerNonUserCode]
                internal FullyMatched(NodePath item)
                {
                    this.item = item;
                }

                [CompilationMapping(SourceConstructFlags.Field, 2, 0)]
                [global::System.Diagnostics.DebuggerNonUserCode]
                public NodePath Item
                {
                    [global::System.Diagnostics.DebuggerNonUserCode]
                    get
                    {
                        return this.item;
                    }
                }
            }

            /// <summary>
            /// Debugger proxy for Unmatched. It exposes no members because the case holds no data.
            /// </summary>
            [SpecialName]
            internal class UnmatchedDebugView
            {
                [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
                internal TranslationIdMatchResult._Unmatched _obj;

                [global::System.Diagnostics.CodeAnalysis.DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(TranslationIdMatchResult))]
                [global::System.Diagnostics.DebuggerNonUserCode]
                public UnmatchedDebugView(TranslationIdMatchResult._Unmatched obj)
                {
                    this._obj = obj;
                }
            }

            /// <summary>
            /// Debugger proxy for MatchedUntilProperty; it reads the case's internal fields
            /// directly, so renaming those fields means changing this view as well.
            /// </summary>
            [SpecialName]
            internal class MatchedUntilPropertyDebugView
            {
                [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
                internal TranslationIdMatchResult.MatchedUntilProperty _obj;

                [global::System.Diagnostics.CodeAnalysis.DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(TranslationIdMatchResult))]
                [global::System.Diagnostics.DebuggerNonUserCode]
                public MatchedUntilPropertyDebugView(TranslationIdMatchResult.MatchedUntilProperty obj)
                {
                    this._obj = obj;
                }

                [CompilationMapping(SourceConstructFlags.Field, 1, 0)]
                [global::System.Diagnostics.DebuggerNonUserCode]
                public NodePath Item1
                {
                    [global::System.Diagnostics.DebuggerNonUserCode]
                    get
                    {
                        return this._obj.item1;
                    }
                }

                [CompilationMapping(SourceConstructFlags.Field, 1, 1)]
                [global::System.Diagnostics.DebuggerNonUserCode]
                public TranslationNodeId unmatched
                {
                    [global::System.Diagnostics.DebuggerNonUserCode]
                    get
                    {
                        return this._obj._unmatched;
                    }
                }
            }

            /// <summary>
            /// Debugger proxy for FullyMatched; it shows the case's NodePath through Item.
            /// </summary>
            [SpecialName]
            internal class FullyMatchedDebugView
            {
                [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
                internal TranslationIdMatchResult.FullyMatched _obj;

                [global::System.Diagnostics.CodeAnalysis.DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(TranslationIdMatchResult))]
                [global::System.Diagnostics.DebuggerNonUserCode]
                public FullyMatchedDebugView(TranslationIdMatchResult.FullyMatched obj)
                {
                    this._obj = obj;
                }

                [CompilationMapping(SourceConstructFlags.Field, 2, 0)]
                [global::System.Diagnostics.DebuggerNonUserCode]
                public NodePath Item
                {
                    [global::System.Diagnostics.DebuggerNonUserCode]
                    get
                    {
                        return this._obj.item;
                    }
                }
            }

            /// <summary>
            /// The shared Unmatched value, created once when the type is initialised.
            /// </summary>
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            internal static readonly TranslationIdMatchResult _unique_Unmatched = new TranslationIdMatchResult._Unmatched();

            /// <summary>
            /// The constructor is internal, so code outside this assembly cannot add cases of its
            /// own.
            /// </summary>
            [global::System.Diagnostics.CodeAnalysis.DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicNestedTypes | DynamicallyAccessedMemberTypes.NonPublicNestedTypes | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(TranslationIdMatchResult))]
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal TranslationIdMatchResult() { }

            /// <summary>
            /// Returns the same shared instance on every call, so no allocation happens for this
            /// case.
            /// </summary>
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            [global::System.Diagnostics.DebuggerNonUserCode]
            public static TranslationIdMatchResult Unmatched
            {
                [global::System.Diagnostics.DebuggerNonUserCode]
                [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
                get
                {
                    return XliffId.TranslationIdMatchResult._unique_Unmatched;
                }
            }

            /// <summary>
            /// A type test rather than a reference comparison, so any _Unmatched instance counts,
            /// not only the shared one.
            /// </summary>
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            [global::System.Diagnostics.DebuggerNonUserCode]
            public bool IsUnmatched
            {
                [global::System.Diagnostics.DebuggerNonUserCode]
                get
                {
                    return this is XliffId.TranslationIdMatchResult._Unmatched;
                }
            }

            /// <summary>
            /// Factory for MatchedUntilProperty; each call allocates a new case object.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCode]
            [CompilationMapping(SourceConstructFlags.UnionCase, 1)]
            public static TranslationIdMatchResult NewMatchedUntilProperty(NodePath item1, TranslationNodeId _unmatched)
            {
                return new XliffId.TranslationIdMatchResult.MatchedUntilProperty(item1, _unmatched);
            }

            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            [global::System.Diagnostics.DebuggerNonUserCode]
            public bool IsMatchedUntilProperty
            {
                [global::System.Diagnostics.DebuggerNonUserCode]
                get
                {
                    return this is XliffId.TranslationIdMatchResult.MatchedUntilProperty;
                }
            }

            /// <summary>
            /// Factory for FullyMatched; each call allocates a new case object.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCode]
            [CompilationMapping(SourceConstructFlags.UnionCase, 2)]
            public static TranslationIdMatchResult NewFullyMatched(NodePath item)
            {
                return new XliffId.TranslationIdMatchResult.FullyMatched(item);
            }

            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            [global::System.Diagnostics.DebuggerNonUserCode]
            public bool IsFullyMatched
            {
                [global::System.Diagnostics.DebuggerNonUserCode]
                get
                {
                    return this is XliffId.TranslationIdMatchResult.FullyMatched;
                }
            }

            /// <summary>
            /// Numbers the cases 0, 1 and 2 in declaration order: Unmatched, MatchedUntilProperty,
            /// FullyMatched.
            /// </summary>
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            [global::System.Diagnostics.DebuggerNonUserCode]
            public int Tag
            {
                [global::System.Diagnostics.DebuggerNonUserCode]
                get
                {
                    // FullyMatched and MatchedUntilProperty are tested explicitly; anything else
                    // falls through to 0, which covers Unmatched.
                    if (this is FullyMatched)
                    {
                        return 2;
                    }
                    else if (this is MatchedUntilProperty)
                    {
                        return 1;
                    }
                    else
                    {
                        return 0;
                    }
                }
            }

            /// <summary>
            /// Text shown in the debugger's display column; it uses the F# %A structural formatter
            /// with a different format string than ToString.
            /// </summary>
            [global::System.Runtime.CompilerServices.SpecialName]
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal object __DebugDisplay() { return Microsoft.FSharp.Core.ExtraTopLevelOperators.PrintFormatToString(new global::Microsoft.FSharp.Core.PrintfFormat<global::Microsoft.FSharp.Core.FSharpFunc<global::Vallavan.Semantics.Xliff.XliffId.TranslationIdMatchResult, string>, global::Microsoft.FSharp.Core.Unit, string, string>("%+0.8A")).Invoke(this); }

            /// <summary>
            /// Formats the value with the F# %+A structural printer, so the text shows the case
            /// name and its fields.
            /// </summary>
            public override string ToString() { return Microsoft.FSharp.Core.ExtraTopLevelOperators.PrintFormatToString(new global::Microsoft.FSharp.Core.PrintfFormat<global::Microsoft.FSharp.Core.FSharpFunc<global::Vallavan.Semantics.Xliff.XliffId.TranslationIdMatchResult, string>, global::Microsoft.FSharp.Core.Unit, string, string>("%+A")).Invoke(this); }
        }
    }
}
