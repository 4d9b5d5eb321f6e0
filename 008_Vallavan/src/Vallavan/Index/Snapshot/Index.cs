/*
 * Defines two index node types. The first is a closed three-way union, Add, Modify and Move, that
 * wraps the matching change node and exposes it through the shared IIndexNode contract.
 * Identifier, Kind and Node all branch on the runtime case. Context goes through Node, so it
 * always returns the wrapped item's context. Equality and hashing compare the case first and then
 * the wrapped item using F# core generic comparison. The second type, TableRelationIndexNode, is a
 * declaration node that only exposes a related table field and two condition lists through
 * read-only properties.
 */
namespace Vallavan.Index.Snapshot
{
    using Microsoft.FSharp.Core;
    using Microsoft.FSharp.Collections;
    using Microsoft.FSharp.Control;

    using static Microsoft.FSharp.Core.ExtraTopLevelOperators;

    /// <summary>
    /// Union of the three change kinds: each instance is exactly one of the nested Add, Modify or
    /// Move classes and holds one wrapped item. The attributes mark it as a sum type that must be
    /// named with its type prefix, so case names are written in qualified form.
    /// </summary>
    [global::System.Serializable, global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto), global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.SumType), global::Microsoft.FSharp.Core.RequireQualifiedAccess]
    [global::System.Diagnostics.DebuggerDisplay("{__DebugDisplay(),nq}")]
    public abstract class AnalysisViewChangeIndexNode<c> : global::System.IEquatable<AnalysisViewChangeIndexNode<c>>, global::System.Collections.IStructuralEquatable, IIndexNode<c>
    {
        /// <summary>
        /// The constructor is internal, so code outside this assembly cannot add a fourth case.
        /// Tag, Kind, Identifier and the equality members all assume there are only these three.
        /// DynamicDependency keeps fields, nested case types and properties from being trimmed
        /// away.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCode, global::System.Diagnostics.CodeAnalysis.DynamicDependency(global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicNestedTypes | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicNestedTypes | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(global::Vallavan.Index.Snapshot.AnalysisViewChangeIndexNode<>))]
        internal AnalysisViewChangeIndexNode()
        {
        }

        /// <summary>
        /// Factory for case index 0; wraps the given Add node without checking it, so a null item
        /// is stored as is.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCode, global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 0)]
        public static global::Vallavan.Index.Snapshot.AnalysisViewChangeIndexNode<c> NewAdd(global::Vallavan.Index.Snapshot.AddAnalysisViewChangeIndexNode<c> item)
        {
            return new global::Vallavan.Index.Snapshot.AnalysisViewChangeIndexNode<c>.Add(item);
        }

        /// <summary>
        /// Type test on the runtime subclass; the same idea is used by IsModify and IsMove below.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        [global::System.Diagnostics.DebuggerNonUserCode]
        public bool IsAdd
        {
            [global::System.Diagnostics.DebuggerNonUserCode]
            get
            {
                return this is global::Vallavan.Index.Snapshot.AnalysisViewChangeIndexNode<c>.Add;
            }
        }

        /// <summary>
        /// Factory for case index 1; wraps the given Modify node unchanged.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCode, global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 1)]
        public static global::Vallavan.Index.Snapshot.AnalysisViewChangeIndexNode<c> NewModify(global::Vallavan.Index.Snapshot.ModifyAnalysisViewChangeIndexNode<c> item)
        {
            return new global::Vallavan.Index.Snapshot.AnalysisViewChangeIndexNode<c>.Modify(item);
        }

        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        [global::System.Diagnostics.DebuggerNonUserCode]
        public bool IsModify
        {
            [global::System.Diagnostics.DebuggerNonUserCode]
            get
            {
                return this is global::Vallavan.Index.Snapshot.AnalysisViewChangeIndexNode<c>.Modify;
            }
        }

        /// <summary>
        /// Factory for case index 2; wraps the given Move node unchanged.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCode, global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 2)]
        public static global::Vallavan.Index.Snapshot.AnalysisViewChangeIndexNode<c> NewMove(global::Vallavan.Index.Snapshot.MoveAnalysisViewChangeIndexNode<c> item)
        {
            return new global::Vallavan.Index.Snapshot.AnalysisViewChangeIndexNode<c>.Move(item);
        }

        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        [global::System.Diagnostics.DebuggerNonUserCode]
        public bool IsMove
        {
            [global::System.Diagnostics.DebuggerNonUserCode]
            get
            {
                return this is global::Vallavan.Index.Snapshot.AnalysisViewChangeIndexNode<c>.Move;
            }
        }

        /// <summary>
        /// Numeric case id matching the factory order: Add 0, Modify 1, Move 2. The hash and
        /// equality members use the same numbering.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        [global::System.Diagnostics.DebuggerNonUserCode]
        public int Tag
        {
            [global::System.Diagnostics.DebuggerNonUserCode]
            get
            {
                int result;
                // Move is tested first, then Modify; anything else is taken as Add, so this only
                // holds while those three are the only subclasses.
                if (this is global::Vallavan.Index.Snapshot.AnalysisViewChangeIndexNode<c>.Move)
                {
                    result = 2;
                }
                else
                {
                    if (this is global::Vallavan.Index.Snapshot.AnalysisViewChangeIndexNode<c>.Modify)
                    {
                        result = 1;
                    }
                    else
                    {
                        result = 0;
                    }
                }
                return result;
            }
        }

        /// <summary>
        /// Feeds the DebuggerDisplay attribute; the "%+0.8A" format prints the case and its item in
        /// structured form, with depth and length limited by the precision part.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCode, global::System.Runtime.CompilerServices.SpecialName]
        internal object __DebugDisplay()
        {
            return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<AnalysisViewChangeIndexNode<c>, string>>(new PrintfFormat<FSharpFunc<AnalysisViewChangeIndexNode<c>, string>, Unit, string, string, string>("%+0.8A")).Invoke(this);
        }

        /// <summary>
        /// Uses the "%+A" structured format, so the text shows the case name followed by the
        /// wrapped item's printed form.
        /// </summary>
        public override string ToString()
        {
            return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<AnalysisViewChangeIndexNode<c>, string>>(new PrintfFormat<FSharpFunc<AnalysisViewChangeIndexNode<c>, string>, Unit, string, string, AnalysisViewChangeIndexNode<c>>("%+A")).Invoke(this);
        }
        
        /// <summary>
        /// Hash takes the case tag and the item's hash under the given comparer. Two different
        /// cases with equal items therefore usually hash differently.
        /// </summary>
        public int GetHashCode(global::System.Collections.IEqualityComparer comp)
        {
            if (this != null)
            {
                int tag = 0;

                if (this is Modify modify)
                {
                    tag = 1;
                    // For Modify the tag is 1, so the mix term is (1<<6)+(1>>2) = 64+0 = 64, and
                    // the result is -1640531527 + itemHash + 64. Integer overflow simply wraps in
                    // unchecked arithmetic.
                    tag = -1640531527 + ((LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<ModifyAnalysisViewChangeIndexNode<c>>(comp, modify.item) + ((tag << 6) + (tag >> 2))));
                    return tag;
                }
                if (this is Move move)
                {
                    tag = 2;
                    // For Move the tag is 2, giving (2<<6)+(2>>2) = 128+0 = 128 added to the
                    // constant and the item's hash.
                    tag = -1640531527 + ((LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<MoveAnalysisViewChangeIndexNode<c>>(comp, move.item) + ((tag << 6) + (tag >> 2))));
                    return tag;
                }

                // Any instance that is neither Modify nor Move is cast to Add here; a different
                // subclass would make this cast throw.
                Add add = (Add)this;
                tag = 0;
                // With tag 0 both shifts are 0, so an Add hash is just the constant plus the
                // item's hash.
                tag = -1640531527 + ((LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<AddAnalysisViewChangeIndexNode<c>>(comp, add.item) + ((tag << 6) + (tag >> 2))));
                return tag;
            }
            // The value returned when the this != null check above does not pass.
            return 0;
        }

        /// <summary>
        /// Sealed, so the cases cannot change hashing. It defers to the comparer overload with F#
        /// generic equality, which keeps it in step with the sealed Equals(object) below.
        /// </summary>
        public sealed override int GetHashCode()
        {
            return this.GetHashCode(global::Microsoft.FSharp.Core.LanguagePrimitives.GenericEqualityComparer);
        }

        /// <summary>
        /// Structural equality under a caller-supplied comparer. It returns false for a null
        /// argument or a case mismatch. Otherwise it compares the two wrapped items with that
        /// comparer.
        /// </summary>
        public bool Equals(AnalysisViewChangeIndexNode<c> obj, global::System.Collections.IEqualityComparer comp)
        {
            if (this != null)
            {
                // A non-null instance never equals a null argument.
                if (!(object.ReferenceEquals(obj, null)))
                {
                    int thisTag;
                    if (this is global::Vallavan.Index.Snapshot.AnalysisViewChangeIndexNode<c>.Move)
                    {
                        thisTag = 2;
                    }
                    else
                    {
                        if (this is global::Vallavan.Index.Snapshot.AnalysisViewChangeIndexNode<c>.Modify)
                        {
                            thisTag = 1;
                        }
                        else
                        {
                            thisTag = 0;
                        }
                    }

                    // The argument's tag is worked out with the same Move, Modify, else Add order
                    // as the instance's tag.
                    int objTag;
                    if (obj is global::Vallavan.Index.Snapshot.AnalysisViewChangeIndexNode<c>.Move)
                    {
                        objTag = 2;
                    }
                    else
                    {
                        if (obj is global::Vallavan.Index.Snapshot.AnalysisViewChangeIndexNode<c>.Modify)
                        {
                            objTag = 1;
                        }
                        else
                        {
                            objTag = 0;
                        }
                    }

                    // Only equal tags go on to compare items, which is why the casts of obj below
                    // cannot fail.
                    if (thisTag == objTag)
                    {
                        if (this is Modify modify)
                        {
                            Modify otherModify = (Modify)obj;
                            // The items are compared through the comparer, so nested collections
                            // and records inside the item use the same equality rules.
                            return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<ModifyAnalysisViewChangeIndexNode<c>>(comp, modify.item, otherModify.item);
                        }
                        if (this is Move move)
                        {
                            Move otherMove = (Move)obj;
                            return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<MoveAnalysisViewChangeIndexNode<c>>(comp, move.item, otherMove.item);
                        }

                        // Here both sides share tag 0, so both are Add and both casts succeed.
                        Add add = (Add)this;
                        Add otherAdd = (Add)obj;
                        return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<AddAnalysisViewChangeIndexNode<c>>(comp, add.item, otherAdd.item);
                    }
                    // Different cases are never equal, even when their wrapped items would compare
                    // equal.
                    return false;
                }
                return false;
            }
            // The value returned when the this != null check above does not pass: true only if obj
            // is also a null reference.
            return object.ReferenceEquals(obj, null);
        }
        
        /// <summary>
        /// Untyped entry for IStructuralEquatable. A null or an object of another type fails the
        /// as-cast and yields false without calling the comparer.
        /// </summary>
        public bool Equals(object obj, global::System.Collections.IEqualityComparer comp)
        {
            AnalysisViewChangeIndexNode<c> other = obj as AnalysisViewChangeIndexNode<c>;
            if (other != null)
            {
                return this.Equals(other, comp);
            }
            return false;
        }

        /// <summary>
        /// Identifier of the wrapped node. Modify reads the item's identifier field and wraps it in
        /// Some, so a Modify case always reports an identifier. Move and Add pass on their item's
        /// own optional Identifier, which may be None.
        /// </summary>
        public FSharpOption<Vallavan.Syntax.Identifier> Identifier
        {
            get
            {
                if (this is Modify modify)
                {
                    ModifyAnalysisViewChangeIndexNode<c> modifyNode = modify.item;
                    return FSharpOption<Vallavan.Syntax.Identifier>.Some(modifyNode.identifier);
                }
                if (this is Move move)
                {
                    return move.item.Identifier;
                }

                Add add = (Add)this;
                return add.item.Identifier;
            }
        }

        /// <summary>
        /// Never reads a field of its own; goes through Node, so it is always the context of
        /// whichever item this case wraps.
        /// </summary>
        public FSharpOption<c> Context
        {
            get
            {
                return this.Node.Context;
            }
        }

        /// <summary>
        /// Fixed case name, handy for logging or grouping. The fallback returns "Add" for any
        /// instance that is neither Modify nor Move, the same rule Tag uses.
        /// </summary>
        public string Kind
        {
            get
            {
                if (this is global::Vallavan.Index.Snapshot.AnalysisViewChangeIndexNode<c>.Modify)
                {
                    return "Modify";
                }
                if (this is global::Vallavan.Index.Snapshot.AnalysisViewChangeIndexNode<c>.Move)
                {
                    return "Move";
                }
                return "Add";
            }
        }

        /// <summary>
        /// Returns the wrapped item seen through the IIndexNode interface. Callers can reach
        /// Context and other shared members without knowing the case.
        /// </summary>
        public IIndexNode<c> Node
        {
            get
            {
                if (this is Modify modify)
                {
                    return modify.item;
                }
                if (this is Move move)
                {
                    return move.item;
                }

                // Fallback cast again assumes the Add case; a different subclass would make it
                // throw.
                Add add = (Add)this;
                return add.item;
            }
        }

        /// <summary>
        /// Interface version of Context; it resolves exactly like the public property, through Node
        /// to the wrapped item.
        /// </summary>
        FSharpOption<c> IIndexNode<c>.Context
        {
            get
            {
                return this.Node.Context;
            }
        }


        /// <summary>
        /// IEquatable version. It runs the same null check, tag order and casts as the comparer
        /// overload, but compares items with F# generic equality instead of a supplied comparer.
        /// </summary>
        public bool Equals(AnalysisViewChangeIndexNode<c> obj)
        {
            if (this != null)
            {
                if (!(object.ReferenceEquals(obj, null)))
                {
                    int thisTag;
                    if (this is global::Vallavan.Index.Snapshot.AnalysisViewChangeIndexNode<c>.Move)
                    {
                        thisTag = 2;
                    }
                    else
                    {
                        if (this is global::Vallavan.Index.Snapshot.AnalysisViewChangeIndexNode<c>.Modify)
                        {
                            thisTag = 1;
                        }
                        else
                        {
                            thisTag = 0;
                        }
                    }

                    int objTag;
                    // Same tag rule as the instance side, so the two values are compared on one
                    // scale.
                    if (obj is global::Vallavan.Index.Snapshot.AnalysisViewChangeIndexNode<c>.Move)
                    {
                        objTag = 2;
                    }
                    else
                    {
                        if (obj is global::Vallavan.Index.Snapshot.AnalysisViewChangeIndexNode<c>.Modify)
                        {
                            objTag = 1;
                        }
                        else
                        {
                            objTag = 0;
                        }
                    }

                    if (thisTag == objTag)
                    {
                        if (this is Modify modify)
                        {
                            Modify otherModify = (Modify)obj;
                            // GenericEqualityERIntrinsic compares the two Modify items with F#
                            // structural equality.
                            return LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<ModifyAnalysisViewChangeIndexNode<c>>(modify.item, otherModify.item);
                        }
                        if (this is Move move)
                        {
                            Move otherMove = (Move)obj;
                            return LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<MoveAnalysisViewChangeIndexNode<c>>(move.item, otherMove.item);
                        }

                        Add add = (Add)this;
                        Add otherAdd = (Add)obj;
                        return LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<AddAnalysisViewChangeIndexNode<c>>(add.item, otherAdd.item);
                    }
                    // Case mismatch returns false before any item comparison.
                    return false;
                }
                return false;
            }
            // The value returned when the this != null check above does not pass: true only if obj
            // is also a null reference.
            return object.ReferenceEquals(obj, null);
        }

        /// <summary>
        /// Sealed override: objects of other types and null give false. Everything else goes to the
        /// typed Equals, so hashing and equality use the same generic rules.
        /// </summary>
        public sealed override bool Equals(object obj)
        {
            AnalysisViewChangeIndexNode<c> other = obj as AnalysisViewChangeIndexNode<c>;
            if (other != null)
            {
                return this.Equals(other);
            }
            return false;
        }

        /// <summary>
        /// Case 0. It holds one Add change node, and the debugger shows it through AddDebugProxy.
        /// </summary>
        [global::System.Serializable, global::System.Diagnostics.DebuggerTypeProxy(typeof(global::Vallavan.Index.Snapshot.AnalysisViewChangeIndexNode<>.AddDebugProxy)), global::System.Diagnostics.DebuggerDisplay("{__DebugDisplay(),nq}"), global::System.Runtime.CompilerServices.SpecialName]
        public class Add : AnalysisViewChangeIndexNode<c>
        {
            /// <summary>
            /// The wrapped node, set once in the constructor; the union's hash, equality, Node and
            /// Identifier members read it directly.
            /// </summary>
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            internal readonly AddAnalysisViewChangeIndexNode<c> item;
            
            [global::System.Diagnostics.DebuggerNonUserCode, global::System.Diagnostics.CodeAnalysis.DynamicDependency(global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(global::Vallavan.Index.Snapshot.AnalysisViewChangeIndexNode<>))]
            internal Add(AddAnalysisViewChangeIndexNode<c> item)
            {
                this.item = item;
            }

            /// <summary>
            /// Read-only access to the wrapped node. The mapping attribute marks it as field 0 of
            /// case 0.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCode, global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 0, 0)]
            public AddAnalysisViewChangeIndexNode<c> Item
            {
                [global::System.Diagnostics.DebuggerNonUserCode]
                get
                {
                    return this.item;
                }
            }
            
        }

        /// <summary>
        /// Case 1. It holds one Modify change node, which is the only case whose identifier is read
        /// from a field, not a property.
        /// </summary>
        [global::System.Serializable, global::System.Diagnostics.DebuggerTypeProxy(typeof(global::Vallavan.Index.Snapshot.AnalysisViewChangeIndexNode<>.ModifyDebugProxy)), global::System.Diagnostics.DebuggerDisplay("{__DebugDisplay(),nq}"), global::System.Runtime.CompilerServices.SpecialName]
        public class Modify : AnalysisViewChangeIndexNode<c>
        {
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            internal readonly ModifyAnalysisViewChangeIndexNode<c> item;
            
            [global::System.Diagnostics.DebuggerNonUserCode, global::System.Diagnostics.CodeAnalysis.DynamicDependency(global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(global::Vallavan.Index.Snapshot.AnalysisViewChangeIndexNode<>))]
            internal Modify(ModifyAnalysisViewChangeIndexNode<c> item)
            {
                this.item = item;
            }

            /// <summary>
            /// Field 0 of case 1 in the mapping attribute; returns the stored Modify node.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCode, global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 1, 0)]
            public ModifyAnalysisViewChangeIndexNode<c> Item
            {
                [global::System.Diagnostics.DebuggerNonUserCode]
                get
                {
                    return this.item;
                }
            }
            
        }

        /// <summary>
        /// Case 2. It holds one Move change node, whose Identifier property is passed on unchanged.
        /// </summary>
        [global::System.Serializable, global::System.Diagnostics.DebuggerTypeProxy(typeof(global::Vallavan.Index.Snapshot.AnalysisViewChangeIndexNode<>.MoveDebugProxy)), global::System.Diagnostics.DebuggerDisplay("{__DebugDisplay(),nq}"), global::System.Runtime.CompilerServices.SpecialName]
        public class Move : AnalysisViewChangeIndexNode<c>
        {
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            internal readonly MoveAnalysisViewChangeIndexNode<c> item;
            
            [global::System.Diagnostics.DebuggerNonUserCode, global::System.Diagnostics.CodeAnalysis.DynamicDependency(global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(global::Vallavan.Index.Snapshot.AnalysisViewChangeIndexNode<>))]
            internal Move(MoveAnalysisViewChangeIndexNode<c> item)
            {
                this.item = item;
            }

            /// <summary>
            /// Field 0 of case 2; returns the stored Move node.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCode, global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 2, 0)]
            public MoveAnalysisViewChangeIndexNode<c> Item
            {
                [global::System.Diagnostics.DebuggerNonUserCode]
                get
                {
                    return this.item;
                }
            }
            
        }

        /// <summary>
        /// Debugger view for the Add case: it shows only the wrapped item as Item, hiding the raw
        /// field, which is marked DebuggerBrowsable Never.
        /// </summary>
        [global::System.Runtime.CompilerServices.SpecialName]
        internal class AddDebugProxy
        {
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            internal AnalysisViewChangeIndexNode<c>.Add _obj;
            
            [global::System.Diagnostics.DebuggerNonUserCode, global::System.Diagnostics.CodeAnalysis.DynamicDependency(global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(global::Vallavan.Index.Snapshot.AnalysisViewChangeIndexNode<>))]
            public AddDebugProxy(AnalysisViewChangeIndexNode<c>.Add obj)
            {
                this._obj = obj;
            }

            [global::System.Diagnostics.DebuggerNonUserCode, global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 0, 0)]
            public AddAnalysisViewChangeIndexNode<c> Item
            {
                [global::System.Diagnostics.DebuggerNonUserCode]
                get
                {
                    // Reads the case's internal field directly, which works because the proxy is
                    // nested in the union type.
                    return this._obj.item;
                }
            }
        }

        /// <summary>
        /// Debugger view for Modify, built the same way as the Add proxy.
        /// </summary>
        [global::System.Runtime.CompilerServices.SpecialName]
        internal class ModifyDebugProxy
        {
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            internal AnalysisViewChangeIndexNode<c>.Modify _obj;
            
            [global::System.Diagnostics.DebuggerNonUserCode, global::System.Diagnostics.CodeAnalysis.DynamicDependency(global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(global::Vallavan.Index.Snapshot.AnalysisViewChangeIndexNode<>))]
            public ModifyDebugProxy(AnalysisViewChangeIndexNode<c>.Modify obj)
            {
                this._obj = obj;
            }

            [global::System.Diagnostics.DebuggerNonUserCode, global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 1, 0)]
            public ModifyAnalysisViewChangeIndexNode<c> Item
            {
                [global::System.Diagnostics.DebuggerNonUserCode]
                get
                {
                    // Returns the wrapped Modify node from the inspected instance.
                    return this._obj.item;
                }
            }
        }

        /// <summary>
        /// Debugger view for Move, built the same way as the other two proxies.
        /// </summary>
        [global::System.Runtime.CompilerServices.SpecialName]
        internal class MoveDebugProxy
        {
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            internal AnalysisViewChangeIndexNode<c>.Move _obj;
            
            [global::System.Diagnostics.DebuggerNonUserCode, global::System.Diagnostics.CodeAnalysis.DynamicDependency(global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(global::Vallavan.Index.Snapshot.AnalysisViewChangeIndexNode<>))]
            public MoveDebugProxy(AnalysisViewChangeIndexNode<c>.Move obj)
            {
                this._obj = obj;
            }

            [global::System.Diagnostics.DebuggerNonUserCode, global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 2, 0)]
            public MoveAnalysisViewChangeIndexNode<c> Item
            {
                [global::System.Diagnostics.DebuggerNonUserCode]
                get
                {
                    // Returns the wrapped Move node from the inspected instance.
                    return this._obj.item;
                }
            }
        }
    }

    [global::System.Serializable, global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.ObjectType), global::Microsoft.FSharp.Core.Sealed]
    public sealed partial class TableRelationIndexNode<c> : AbstractDeclarationIndexNode<c>
    {
        /// <summary>
        /// Internal fields with no setter here; they are only read through the properties below.
        /// Filters and conditions are held as two separate F# immutable lists of condition nodes.
        /// </summary>
        internal Vallavan.Syntax.QualifiedName relatedTableField;
        internal FSharpList<ConditionIndexNode<c>> filters;
        internal FSharpList<ConditionIndexNode<c>> conditions;

        /// <summary>
        /// Qualified name of the field on the related table that this relation points to, returned
        /// as stored.
        /// </summary>
        public Vallavan.Syntax.QualifiedName RelatedTableField
        {
            get
            {
                return this.relatedTableField;
            }
        }

        /// <summary>
        /// The relation's condition nodes, returned as the stored immutable list with no copy
        /// needed; an empty list means no conditions.
        /// </summary>
        public FSharpList<ConditionIndexNode<c>> Conditions
        {
            get
            {
                return this.conditions;
            }
        }

        /// <summary>
        /// The relation's filter nodes, kept apart from Conditions; returned as the stored
        /// immutable list, which may be empty.
        /// </summary>
        public FSharpList<ConditionIndexNode<c>> Filters
        {
            get
            {
                return this.filters;
            }
        }
    }
}
