/*
 * Represents one change to apply, as a closed choice of three cases. Add carries a positioning, a
 * search identifier and a page action; Modify carries a name and new properties; Move carries a
 * positioning, a search identifier and a list of identifiers named directory. Values are built
 * through NewAdd, NewModify and NewMove. Callers branch on IsAdd, IsModify, IsMove or the numeric
 * Tag before reading that case's Item tuple. Each case also has a debugger proxy that shows only
 * its tuple.
 */
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using System;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Vallavan.Syntax
{
    /// <summary>
    /// Marked as an F# union with RequireQualifiedAccess, so F# code must write
    /// ConcreteActionChange.Add and so on. NoEquality and NoComparison rule out structural equality
    /// and ordering.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [CompilationMapping(SourceConstructFlags.SumType)]
    [RequireQualifiedAccess]
    [NoEquality, NoComparison]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public abstract class ConcreteActionChange
    {
        #region Methods

        /// <summary>
        /// Internal, so no type outside this assembly can add a case. DynamicDependency keeps
        /// fields, nested case types and properties through trimming, because the %A formatter
        /// reaches them by reflection.
        /// </summary>
        [DebuggerNonUserCode]
        [DynamicDependency(
            DynamicallyAccessedMemberTypes.PublicFields
                | DynamicallyAccessedMemberTypes.NonPublicFields
                | DynamicallyAccessedMemberTypes.PublicNestedTypes
                | DynamicallyAccessedMemberTypes.NonPublicNestedTypes
                | DynamicallyAccessedMemberTypes.PublicProperties
                | DynamicallyAccessedMemberTypes.NonPublicProperties,
            typeof(ConcreteActionChange))]
        internal ConcreteActionChange()
        {
        }

        #endregion

        #region Sub-types

        /// <summary>
        /// Case 0. The class is public, but its constructor is internal, so outside code gets
        /// instances from NewAdd.
        /// </summary>
        [Serializable]
        [SpecialName]
        [DebuggerTypeProxy(typeof(AddDebugView))]
        [DebuggerDisplay("{__DebugDisplay(),nq}")]
        public class Add : ConcreteActionChange
        {
            /// <summary>
            /// Holds the whole payload as one value tuple in a readonly field, so the field cannot
            /// be reassigned after construction.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly (Positioning position, Identifier search, PageAction action) item;

            [DebuggerNonUserCode]
            [DynamicDependency(
                DynamicallyAccessedMemberTypes.PublicFields
                    | DynamicallyAccessedMemberTypes.NonPublicFields
                    | DynamicallyAccessedMemberTypes.PublicProperties
                    | DynamicallyAccessedMemberTypes.NonPublicProperties,
                typeof(ConcreteActionChange))]
            internal Add((Positioning position, Identifier search, PageAction action) item)
            {
                this.item = item;
            }

            /// <summary>
            /// Field(0, 0) means case tag 0, item index 0. Modify and Move use tags 1 and 2 with
            /// the same index, which matches the Tag property.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.Field, 0, 0)]
            [DebuggerNonUserCode]
            public (Positioning position, Identifier search, PageAction action) Item
            {
                [DebuggerNonUserCode] get => this.item;
            }
        }

        [Serializable]
        [SpecialName]
        [DebuggerTypeProxy(typeof(ModifyDebugView))]
        [DebuggerDisplay("{__DebugDisplay(),nq}")]
        public class Modify : ConcreteActionChange
        {
            /// <summary>
            /// Unlike Add and Move, Modify takes a name directly instead of a positioning plus a
            /// search identifier.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly (Identifier name, Property properties) item;

            [DebuggerNonUserCode]
            [DynamicDependency(
                DynamicallyAccessedMemberTypes.PublicFields
                    | DynamicallyAccessedMemberTypes.NonPublicFields
                    | DynamicallyAccessedMemberTypes.PublicProperties
                    | DynamicallyAccessedMemberTypes.NonPublicProperties,
                typeof(ConcreteActionChange))]
            internal Modify((Identifier name, Property properties) item)
            {
                this.item = item;
            }

            [CompilationMapping(SourceConstructFlags.Field, 1, 0)]
            [DebuggerNonUserCode]
            public (Identifier name, Property properties) Item
            {
                [DebuggerNonUserCode] get => this.item;
            }
        }

        [Serializable]
        [SpecialName]
        [DebuggerTypeProxy(typeof(MoveDebugView))]
        [DebuggerDisplay("{__DebugDisplay(),nq}")]
        public class Move : ConcreteActionChange
        {
            /// <summary>
            /// Shares Add's positioning and search identifier but carries a list of identifiers
            /// instead of a page action.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly (Positioning position, Identifier search, FSharpList<Identifier> directory) item;

            [DebuggerNonUserCode]
            [DynamicDependency(
                DynamicallyAccessedMemberTypes.PublicFields
                    | DynamicallyAccessedMemberTypes.NonPublicFields
                    | DynamicallyAccessedMemberTypes.PublicProperties
                    | DynamicallyAccessedMemberTypes.NonPublicProperties,
                typeof(ConcreteActionChange))]
            internal Move((Positioning position, Identifier search, FSharpList<Identifier> directory) item)
            {
                this.item = item;
            }

            [CompilationMapping(SourceConstructFlags.Field, 2, 0)]
            [DebuggerNonUserCode]
            public (Positioning position, Identifier search, FSharpList<Identifier> directory) Item
            {
                [DebuggerNonUserCode] get => this.item;
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Factory for case 0. It wraps the tuple without checking any element, so null elements
        /// pass through into Item.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
        [DebuggerNonUserCode]
        public static ConcreteActionChange NewAdd(
            (Positioning position, Identifier search, PageAction action) item)
        {
            return new ConcreteActionChange.Add(item);
        }

        /// <summary>
        /// Each Is test is a runtime type check on the case and agrees with comparing Tag against
        /// that case's number.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [DebuggerNonUserCode]
        public bool IsAdd => this is ConcreteActionChange.Add;

        [CompilationMapping(SourceConstructFlags.UnionCase, 1)]
        [DebuggerNonUserCode]
        public static ConcreteActionChange NewModify(
            (Identifier name, Property properties) item)
        {
            return new ConcreteActionChange.Modify(item);
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [DebuggerNonUserCode]
        public bool IsModify => this is ConcreteActionChange.Modify;

        [CompilationMapping(SourceConstructFlags.UnionCase, 2)]
        [DebuggerNonUserCode]
        public static ConcreteActionChange NewMove(
            (Positioning position, Identifier search, FSharpList<Identifier> directory) item)
        {
            return new ConcreteActionChange.Move(item);
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [DebuggerNonUserCode]
        public bool IsMove => this is ConcreteActionChange.Move;

        /// <summary>
        /// Tag is derived from the runtime type, not stored: Move gives 2, Modify 1, and anything
        /// else 0. For example, NewModify((name, props)).Tag fails the Move test, matches Modify
        /// and returns 1.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [DebuggerNonUserCode]
        public int Tag
        {
            [DebuggerNonUserCode]
            get
            {
                if (this is ConcreteActionChange.Move)
                {
                    return 2;
                }
                else if (this is ConcreteActionChange.Modify)
                {
                    return 1;
                }
                else
                {
                    // Of the three cases, only Add reaches here, since the other two are tested
                    // above and the base constructor is internal.
                    return 0;
                }
            }
        }

        [SpecialName]
        [DebuggerNonUserCode]
        internal object __DebugDisplay()
        {
            // Gives a shorter debugger text than ToString by applying the 0 flag and .8 precision
            // to %A. The DebuggerDisplay attributes on the base and on each case call this with
            // nq, so the text shows without quotes.
            string format = "%+0.8A";
            return ExtraTopLevelOperators
                .PrintFormatToString<FSharpFunc<ConcreteActionChange, string>>
                (new PrintfFormat<FSharpFunc<ConcreteActionChange,
                 string>, Unit, string, string, string>(format))
                 .Invoke(this);
        }

        public override string ToString()
        {
            // %+A prints the case name followed by its tuple, for example Modify (name,
            // properties), with each element in its own %A form.
            string format = "%+A";
            return ExtraTopLevelOperators
                .PrintFormatToString<FSharpFunc<ConcreteActionChange, string>>
                (new PrintfFormat<FSharpFunc<ConcreteActionChange,
                 string>, Unit, string, string, ConcreteActionChange>(format))
                 .Invoke(this);
        }

        #endregion

        #region Nested Types

        /// <summary>
        /// Debugger proxy named in Add's DebuggerTypeProxy attribute. The debugger builds it from
        /// the Add instance and shows only Item instead of the raw field.
        /// </summary>
        [SpecialName]
        internal class AddDebugView
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal Add _obj;

            [DebuggerNonUserCode]
            [DynamicDependency(
                DynamicallyAccessedMemberTypes.PublicFields
                    | DynamicallyAccessedMemberTypes.NonPublicFields
                    | DynamicallyAccessedMemberTypes.PublicProperties
                    | DynamicallyAccessedMemberTypes.NonPublicProperties,
                typeof(ConcreteActionChange))]
            public AddDebugView(Add obj)
            {
                this._obj = obj;
            }

            [CompilationMapping(SourceConstructFlags.Field, 0, 0)]
            [DebuggerNonUserCode]
            public (Positioning position, Identifier search, PageAction action) Item
            {
                // Reads the internal field directly, which the proxy can do because it is in the
                // same assembly.
                [DebuggerNonUserCode]
                get { return _obj.item; }
            }
        }

        /// <summary>
        /// Same pattern as AddDebugView, for Modify; its Field(1, 0) mapping mirrors the case's own
        /// Item.
        /// </summary>
        [SpecialName]
        internal class ModifyDebugView
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal Modify _obj;

            [DebuggerNonUserCode]
            [DynamicDependency(
                DynamicallyAccessedMemberTypes.PublicFields
                    | DynamicallyAccessedMemberTypes.NonPublicFields
                    | DynamicallyAccessedMemberTypes.PublicProperties
                    | DynamicallyAccessedMemberTypes.NonPublicProperties,
                typeof(ConcreteActionChange))]
            public ModifyDebugView(Modify obj)
            {
                this._obj = obj;
            }

            [CompilationMapping(SourceConstructFlags.Field, 1, 0)]
            [DebuggerNonUserCode]
            public (Identifier name, Property properties) Item
            {
                [DebuggerNonUserCode]
                get { return _obj.item; }
            }
        }

        /// <summary>
        /// Same pattern for Move, mapped with tag 2.
        /// </summary>
        [SpecialName]
        internal class MoveDebugView
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal Move _obj;

            [DebuggerNonUserCode]
            [DynamicDependency(
                DynamicallyAccessedMemberTypes.PublicFields
                    | DynamicallyAccessedMemberTypes.NonPublicFields
                    | DynamicallyAccessedMemberTypes.PublicProperties
                    | DynamicallyAccessedMemberTypes.NonPublicProperties,
                typeof(ConcreteActionChange))]
            public MoveDebugView(Move obj)
            {
                this._obj = obj;
            }

            [CompilationMapping(SourceConstructFlags.Field, 2, 0)]
            [DebuggerNonUserCode]
            public (Positioning position, Identifier search, FSharpList<Identifier> directory) Item
            {
                [DebuggerNonUserCode]
                get { return _obj.item; }
            }
        }

        #endregion
    }
}
