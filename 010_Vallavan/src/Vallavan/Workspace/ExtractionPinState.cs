/*
 * Models a closed three-case state for one disposable resource: nothing held, one IDisposable
 * held, or released. The two data-less cases are shared instances returned by static properties.
 * The held case is built through NewHeld, and its resource is read back through Held.Item. Callers
 * tell the cases apart with the IsNotHeld, IsHeld and IsReleased type tests or with the integer
 * Tag. Equality and hashing look at the case first and at the held item second, so two Held values
 * match only when their items compare equal. None of the shown code disposes the item; it only
 * records it.
 */
#nullable disable
using System;

namespace Vallavan.Workspace
{
    /// <summary>
    /// Abstract base of the three nested case classes; every case is a subclass, and the case is
    /// found by type tests rather than by a stored field.
    /// </summary>
    [global::System.Serializable]
    [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
    [Microsoft.FSharp.Core.RequireQualifiedAccess]
    [global::System.Diagnostics.DebuggerDisplay("{__DebugDisplay(),nq}")]
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.SumType | global::Microsoft.FSharp.Core.SourceConstructFlags.NonPublicRepresentation)]
    internal abstract class ExtractionPinState : IEquatable<ExtractionPinState>, global::System.Collections.IStructuralEquatable
    {
        /// <summary>
        /// Shared NotHeld instance, created once when the type initializes and handed out by the
        /// NotHeld property, so asking for that state never allocates.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static readonly ExtractionPinState _unique_NotHeld = new ExtractionPinState._NotHeld();

        /// <summary>
        /// Shared Released instance, handed out by the Released property in the same way as the
        /// NotHeld one.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static readonly ExtractionPinState _unique_Released = new ExtractionPinState._Released();

        /// <summary>
        /// The constructor is internal, so only this assembly can derive; the shown code has three
        /// case classes deriving from it.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.DynamicDependency(global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicNestedTypes | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicNestedTypes | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(ExtractionPinState))]
        [global::System.Diagnostics.DebuggerNonUserCode]
        internal ExtractionPinState()
        {
        }

        /// <summary>
        /// Returns the shared instance, so repeated reads return the same reference; equality still
        /// compares by case, not by reference.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        [global::System.Diagnostics.DebuggerNonUserCode]
        internal static ExtractionPinState NotHeld
        {
            [global::System.Diagnostics.DebuggerNonUserCode]
            [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 0)]
            get
            {
                return _unique_NotHeld;
            }
        }

        /// <summary>
        /// Uses a type test, so a _NotHeld made through its own constructor counts as NotHeld just
        /// like the shared instance.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        [global::System.Diagnostics.DebuggerNonUserCode]
        internal bool IsNotHeld
        {
            [global::System.Diagnostics.DebuggerNonUserCode]
            get
            {
                return this is ExtractionPinState._NotHeld;
            }
        }

        /// <summary>
        /// Wraps the given disposable in a new Held value each call; there is no null check, so a
        /// null item is stored as given.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCode]
        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 1)]
        internal static ExtractionPinState NewHeld(IDisposable item)
        {
            return new ExtractionPinState.Held(item);
        }

        /// <summary>
        /// True for any Held instance, whatever item it wraps.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        [global::System.Diagnostics.DebuggerNonUserCode]
        internal bool IsHeld
        {
            [global::System.Diagnostics.DebuggerNonUserCode]
            get
            {
                return this is ExtractionPinState.Held;
            }
        }

        /// <summary>
        /// Returns the shared instance, so callers that move to this state all get the same object.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        [global::System.Diagnostics.DebuggerNonUserCode]
        internal static ExtractionPinState Released
        {
            [global::System.Diagnostics.DebuggerNonUserCode]
            [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 2)]
            get
            {
                return _unique_Released;
            }
        }

        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        [global::System.Diagnostics.DebuggerNonUserCode]
        internal bool IsReleased
        {
            [global::System.Diagnostics.DebuggerNonUserCode]
            get
            {
                return this is ExtractionPinState._Released;
            }
        }

        /// <summary>
        /// Maps the case to 0 for NotHeld, 1 for Held and 2 for Released, the same indices given in
        /// the case attributes on NotHeld, NewHeld and Released.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        [global::System.Diagnostics.DebuggerNonUserCode]
        internal int Tag
        {
            [global::System.Diagnostics.DebuggerNonUserCode]
            get
            {
                int result;
                // Released is tested first and Held second; anything that matches neither falls
                // through to 0.
                if (this is ExtractionPinState._Released)
                {
                    result = 2;
                }
                else if (this is ExtractionPinState.Held)
                {
                    result = 1;
                }
                else
                {
                    result = 0;
                }
                return result;
            }
        }

        /// <summary>
        /// Called by the DebuggerDisplay attributes on the base and case classes; the ",nq" there
        /// shows the returned text without quotes.
        /// </summary>
        [global::System.Runtime.CompilerServices.SpecialName]
        [global::System.Diagnostics.DebuggerNonUserCode]
        internal object __DebugDisplay()
        {
            // Formats this value with F# structured "%A" printing, with extra format flags in the
            // debugger variant, so the debugger shows the case name and any held item.
            return global::Microsoft.FSharp.Core.ExtraTopLevelOperators.PrintFormatToString<global::Microsoft.FSharp.Core.FSharpFunc<ExtractionPinState, string>>(new global::Microsoft.FSharp.Core.PrintfFormat<global::Microsoft.FSharp.Core.FSharpFunc<ExtractionPinState, string>, global::Microsoft.FSharp.Core.Unit, string, string, string>("%+0.8A")).Invoke(this);
        }

        /// <summary>
        /// Uses the same F# structured "%A" printing as the debugger display, so log text names the
        /// case and, for Held, the item.
        /// </summary>
        public override string ToString()
        {
            return global::Microsoft.FSharp.Core.ExtraTopLevelOperators.PrintFormatToString<global::Microsoft.FSharp.Core.FSharpFunc<ExtractionPinState, string>>(new global::Microsoft.FSharp.Core.PrintfFormat<global::Microsoft.FSharp.Core.FSharpFunc<ExtractionPinState, string>, global::Microsoft.FSharp.Core.Unit, string, string, ExtractionPinState>("%+A")).Invoke(this);
        }

        /// <summary>
        /// Hashes with a caller-supplied comparer, so the result agrees with Equals when both get
        /// the same comparer.
        /// </summary>
        public int GetHashCode(global::System.Collections.IEqualityComparer comp)
        {
            if (this != null)
            {
                int num = 0;
                ExtractionPinState extractionPinState = this;
                ExtractionPinState.Held held;
                // Only the Held case has data, so only it mixes in a hash of its item.
                if ((held = (extractionPinState as ExtractionPinState.Held)) != null)
                {
                    ExtractionPinState.Held held2 = held;
                    num = 1;
                    // With num = 1, the shift term is (1 << 6) + (1 >> 2) = 64; an item hash of 10
                    // gives -1640531527 + 10 + 64 = -1640531453. Large item hashes wrap around in
                    // C#'s default unchecked arithmetic instead of throwing.
                    return -1640531527 + (global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<IDisposable>(comp, held2.item) + ((num << 6) + (num >> 2)));
                }
                // Data-less cases hash to their tag: NotHeld gives 0 and Released gives 2.
                ExtractionPinState extractionPinState2 = this;
                int result;
                if (extractionPinState2 is ExtractionPinState._Released)
                {
                    result = 2;
                }
                else if (extractionPinState2 is ExtractionPinState.Held)
                {
                    result = 1;
                }
                else
                {
                    result = 0;
                }
                return result;
            }
            return 0;
        }

        /// <summary>
        /// Passes the F# generic equality comparer, so a plain hash agrees with the plain Equals
        /// overloads below.
        /// </summary>
        public sealed override int GetHashCode()
        {
            return GetHashCode(global::Microsoft.FSharp.Core.LanguagePrimitives.GenericEqualityComparer);
        }

        /// <summary>
        /// Compares in two stages. First the tags of both values are worked out. Then, only when
        /// they match, the Held payloads are compared with the given comparer.
        /// </summary>
        internal bool Equals(ExtractionPinState obj, global::System.Collections.IEqualityComparer comp)
        {
            if (this == null)
            {
                return obj == null;
            }
            // A null obj never equals a real instance.
            if (obj != null)
            {
                ExtractionPinState extractionPinState = this;
                int num;
                if (extractionPinState is ExtractionPinState._Released)
                {
                    num = 2;
                }
                else if (extractionPinState is ExtractionPinState.Held)
                {
                    num = 1;
                }
                else
                {
                    num = 0;
                }
                int num2 = num;
                ExtractionPinState extractionPinState2 = obj;
                int num3;
                if (extractionPinState2 is ExtractionPinState._Released)
                {
                    num3 = 2;
                }
                else if (extractionPinState2 is ExtractionPinState.Held)
                {
                    num3 = 1;
                }
                else
                {
                    num3 = 0;
                }
                // Different tags mean different cases, for example Held against Released, so the
                // result is false without looking at any item.
                if (num2 == num3)
                {
                    ExtractionPinState extractionPinState3 = this;
                    ExtractionPinState.Held held;
                    // Only Held carries data; two NotHeld values, or two Released values, are
                    // equal as soon as their tags match.
                    if ((held = (extractionPinState3 as ExtractionPinState.Held)) != null)
                    {
                        ExtractionPinState.Held held2 = held;
                        // The cast cannot fail here, because matching tags mean obj is also a
                        // Held.
                        ExtractionPinState.Held held3 = (ExtractionPinState.Held)obj;
                        // Item equality is delegated to the comparer, so how two IDisposable items
                        // are judged equal depends on what the caller passes in.
                        return global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<IDisposable>(comp, held2.item, held3.item);
                    }
                    // Reached for two NotHeld or two Released values, which have nothing more to
                    // compare.
                    return true;
                }
                return false;
            }
            return false;
        }

        /// <summary>
        /// Entry point for structural equality. Any obj that is not an ExtractionPinState, null
        /// included, gives false rather than an exception.
        /// </summary>
        public bool Equals(object obj, global::System.Collections.IEqualityComparer comp)
        {
            ExtractionPinState other = obj as ExtractionPinState;
            if (other != null)
            {
                return this.Equals(other, comp);
            }
            return false;
        }

        /// <summary>
        /// Same tag-then-item logic as the comparer overload. Here the Held items are compared with
        /// F# generic equality rather than a caller-supplied comparer, and this overload serves
        /// IEquatable and object.Equals.
        /// </summary>
        public bool Equals(ExtractionPinState obj)
        {
            if (this == null)
            {
                return obj == null;
            }
            // A null argument is unequal to any instance.
            if (obj != null)
            {
                ExtractionPinState extractionPinState = this;
                int num;
                if (extractionPinState is ExtractionPinState._Released)
                {
                    num = 2;
                }
                else if (extractionPinState is ExtractionPinState.Held)
                {
                    num = 1;
                }
                else
                {
                    num = 0;
                }
                int num2 = num;
                ExtractionPinState extractionPinState2 = obj;
                int num3;
                if (extractionPinState2 is ExtractionPinState._Released)
                {
                    num3 = 2;
                }
                else if (extractionPinState2 is ExtractionPinState.Held)
                {
                    num3 = 1;
                }
                else
                {
                    num3 = 0;
                }
                // Matching tags are required before any item is examined.
                if (num2 == num3)
                {
                    ExtractionPinState extractionPinState3 = this;
                    ExtractionPinState.Held held;
                    if ((held = (extractionPinState3 as ExtractionPinState.Held)) != null)
                    {
                        ExtractionPinState.Held held2 = held;
                        ExtractionPinState.Held held3 = (ExtractionPinState.Held)obj;
                        // Both sides are Held here, so their items are compared directly with no
                        // outside comparer.
                        return global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<IDisposable>(held2.item, held3.item);
                    }
                    // Two NotHeld or two Released values are equal by case alone.
                    return true;
                }
                return false;
            }
            return false;
        }

        /// <summary>
        /// A non-ExtractionPinState obj becomes null through the "as" cast, and the typed Equals
        /// then returns false for it.
        /// </summary>
        public sealed override bool Equals(object obj)
        {
            return this.Equals(obj as ExtractionPinState);
        }

        /// <summary>
        /// Case class for the state with nothing held; it carries no data, and its debugger proxy
        /// shows no members.
        /// </summary>
        [global::System.Serializable]
        [global::System.Runtime.CompilerServices.SpecialName]
        [global::System.Diagnostics.DebuggerTypeProxy(typeof(ExtractionPinState.NotHeldDebugView))]
        [global::System.Diagnostics.DebuggerDisplay("{__DebugDisplay(),nq}")]
        internal class _NotHeld : ExtractionPinState
        {
            [global::System.Diagnostics.CodeAnalysis.DynamicDependency(global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(ExtractionPinState))]
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal _NotHeld()
            {
            }
        }

        /// <summary>
        /// Case class for the held state; it stores the one disposable given to NewHeld and never
        /// replaces it.
        /// </summary>
        [global::System.Serializable]
        [global::System.Runtime.CompilerServices.SpecialName]
        [global::System.Diagnostics.DebuggerTypeProxy(typeof(ExtractionPinState.HeldDebugView))]
        [global::System.Diagnostics.DebuggerDisplay("{__DebugDisplay(),nq}")]
        internal class Held : ExtractionPinState
        {
            /// <summary>
            /// Readonly, so a Held value keeps the same item for its whole life; moving to another
            /// item means building a new Held through NewHeld.
            /// </summary>
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            internal readonly IDisposable item;

            [global::System.Diagnostics.CodeAnalysis.DynamicDependency(global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(ExtractionPinState))]
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal Held(IDisposable item)
            {
                this.item = item;
            }

            /// <summary>
            /// Read-only access to the held item; the case attribute marks it as field 0 of case 1,
            /// which matches the Tag value for Held.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCode]
            [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 1, 0)]
            internal IDisposable Item
            {
                [global::System.Diagnostics.DebuggerNonUserCode]
                get
                {
                    return this.item;
                }
            }
        }

        /// <summary>
        /// Case class for the released state; like _NotHeld it carries no data and is normally
        /// reached through the shared instance.
        /// </summary>
        [global::System.Serializable]
        [global::System.Runtime.CompilerServices.SpecialName]
        [global::System.Diagnostics.DebuggerTypeProxy(typeof(ExtractionPinState.ReleasedDebugView))]
        [global::System.Diagnostics.DebuggerDisplay("{__DebugDisplay(),nq}")]
        internal class _Released : ExtractionPinState
        {
            [global::System.Diagnostics.CodeAnalysis.DynamicDependency(global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(ExtractionPinState))]
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal _Released()
            {
            }
        }

        /// <summary>
        /// Debugger proxy for _NotHeld; its only field is hidden from the debugger, so the case
        /// shows with no child members.
        /// </summary>
        [global::System.Runtime.CompilerServices.SpecialName]
        internal class NotHeldDebugView
        {
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            internal ExtractionPinState._NotHeld _obj;

            [global::System.Diagnostics.CodeAnalysis.DynamicDependency(global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(ExtractionPinState))]
            [global::System.Diagnostics.DebuggerNonUserCode]
            public NotHeldDebugView(ExtractionPinState._NotHeld obj)
            {
                this._obj = obj;
            }
        }

        /// <summary>
        /// Debugger proxy for Held that shows the wrapped item as its single member.
        /// </summary>
        [global::System.Runtime.CompilerServices.SpecialName]
        internal class HeldDebugView
        {
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            internal ExtractionPinState.Held _obj;

            [global::System.Diagnostics.CodeAnalysis.DynamicDependency(global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(ExtractionPinState))]
            [global::System.Diagnostics.DebuggerNonUserCode]
            public HeldDebugView(ExtractionPinState.Held obj)
            {
                this._obj = obj;
            }

            /// <summary>
            /// Reads the item field of the Held value being inspected, so the debugger shows the
            /// same object that equality and hashing use.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCode]
            [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 1, 0)]
            public IDisposable Item
            {
                [global::System.Diagnostics.DebuggerNonUserCode]
                get
                {
                    return this._obj.item;
                }
            }
        }

        /// <summary>
        /// Debugger proxy for _Released; like the NotHeld proxy, it shows no members because its
        /// stored value is hidden.
        /// </summary>
        [global::System.Runtime.CompilerServices.SpecialName]
        internal class ReleasedDebugView
        {
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            internal ExtractionPinState._Released _obj;

            [global::System.Diagnostics.CodeAnalysis.DynamicDependency(global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(ExtractionPinState))]
            [global::System.Diagnostics.DebuggerNonUserCode]
            public ReleasedDebugView(ExtractionPinState._Released obj)
            {
                this._obj = obj;
            }
        }
    }
}
