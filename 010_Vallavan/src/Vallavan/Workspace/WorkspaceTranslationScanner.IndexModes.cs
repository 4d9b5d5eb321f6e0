/*
 * Defines three small closed choice types nested in WorkspaceTranslationScanner, each shaped as an
 * F# discriminated union so that F# code can pattern-match on them and C# code can compare them.
 * IndexFileMode and SaveKind each have two cases with no data. Every value of either type is one
 * of two static singletons, and the two differ only in an integer tag. For IndexFileMode,
 * equality, hashing and ordering all reduce to comparing that tag. LZ4StreamMode uses one subclass
 * per case instead: _Direct, _Buffer, and MemoryCopy, which carries a recycle flag. Its equality,
 * hash and ordering first rank a value by its runtime subclass and, only when both values are
 * MemoryCopy, go on to compare the flag; no member here changes a value after construction.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;

namespace Vallavan.Workspace
{
    public static partial class WorkspaceTranslationScanner
    {
        /// <summary>
        /// IndexFileMode has two cases, Use with tag 0 and DoNotUse with tag 1.
        /// RequireQualifiedAccess makes F# code write IndexFileMode.Use rather than a bare Use, and
        /// the SumType mapping lets F# reflection and printing treat the class as a union. Because
        /// the constructor is internal, code outside this assembly can only obtain the two
        /// singletons.
        /// </summary>
        [global::System.Serializable]
        [global::System.Diagnostics.DebuggerDisplayAttribute("{__DebugDisplay(),nq}")]
        [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
        [global::Microsoft.FSharp.Core.RequireQualifiedAccess]
        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.SumType)]
        public sealed class IndexFileMode : global::System.IEquatable<global::Vallavan.Workspace.WorkspaceTranslationScanner.IndexFileMode>, global::System.Collections.IStructuralEquatable, global::System.IComparable<global::Vallavan.Workspace.WorkspaceTranslationScanner.IndexFileMode>, global::System.IComparable, global::System.Collections.IStructuralComparable
        {
            /// <summary>
            /// Case discriminator, 0 for Use and 1 for DoNotUse. Every equality, hash and
            /// comparison member below reads only this field. It is hidden from the debugger so
            /// that the DebuggerDisplay text is shown instead.
            /// </summary>
            [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            internal readonly int _tag;
            /// <summary>
            /// DynamicDependency keeps this type's fields, properties and nested types when
            /// trimming, because the %A formatting used by ToString and __DebugDisplay inspects
            /// them by reflection. Callers must pass 0 or 1, since the Is properties and CompareTo
            /// assume exactly those two tags.
            /// </summary>
            [global::System.Diagnostics.CodeAnalysis.DynamicDependency(global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicNestedTypes | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicNestedTypes | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(global::Vallavan.Workspace.WorkspaceTranslationScanner.IndexFileMode))]
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal IndexFileMode(int _tag) { this._tag = _tag; }
            /// <summary>
            /// Returns the shared instance instead of allocating. Any two Use values obtained here
            /// are therefore the same reference, which lets the ReferenceEquals checks in Equals
            /// and CompareTo return early.
            /// </summary>
            [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            [global::System.Diagnostics.DebuggerNonUserCode]
            public static global::Vallavan.Workspace.WorkspaceTranslationScanner.IndexFileMode Use
            {
                // Marks this getter for F# reflection as union case 0, matching the tag stored in
                // _unique_Use.
                [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 0)]
                [global::System.Diagnostics.DebuggerNonUserCode]
                get
                {
                    return IndexFileMode._unique_Use;
                }
            }
            /// <summary>
            /// True exactly when the tag is 0. Reading it through a null reference throws
            /// NullReferenceException, as with any instance member.
            /// </summary>
            [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            [global::System.Diagnostics.DebuggerNonUserCode]
            public bool IsUse
            {
                [global::System.Diagnostics.DebuggerNonUserCode]
                get
                {
                    // Compares the tag alone, so it also holds for any IndexFileMode built with
                    // tag 0, not only for the singleton.
                    return this._tag == 0;
                }
            }
            /// <summary>
            /// Returns the one shared DoNotUse instance, built once with tag 1.
            /// </summary>
            [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            [global::System.Diagnostics.DebuggerNonUserCode]
            public static global::Vallavan.Workspace.WorkspaceTranslationScanner.IndexFileMode DoNotUse
            {
                // Union case index 1, which matches the tag of _unique_DoNotUse and makes it sort
                // after Use.
                [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 1)]
                [global::System.Diagnostics.DebuggerNonUserCode]
                get
                {
                    return IndexFileMode._unique_DoNotUse;
                }
            }
            /// <summary>
            /// True exactly when the tag is 1.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCode]
            [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public bool IsDoNotUse
            {
                [global::System.Diagnostics.DebuggerNonUserCode]
                get
                {
                    return this._tag == 1;
                }
            }
            /// <summary>
            /// Exposes the raw discriminator for switch statements. Use reads 0 and DoNotUse reads
            /// 1, the same order that CompareTo uses.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCode]
            [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public int Tag
            {
                [global::System.Diagnostics.DebuggerNonUserCode]
                get
                {
                    return this._tag;
                }
            }
            /// <summary>
            /// The class's DebuggerDisplay string calls this method, and SpecialName keeps it out
            /// of ordinary member lists. It formats the value with the FSharp.Core printf pattern
            /// "%+0.8A".
            /// </summary>
            [global::System.Runtime.CompilerServices.SpecialName]
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal object __DebugDisplay()
            {
                // Builds a formatting function from the pattern and applies it to this value with
                // Invoke. The resulting string is what the debugger shows for the value.
                return global::Microsoft.FSharp.Core.ExtraTopLevelOperators.PrintFormatToString<global::Microsoft.FSharp.Core.FSharpFunc<global::Vallavan.Workspace.WorkspaceTranslationScanner.IndexFileMode, string>>(new global::Microsoft.FSharp.Core.PrintfFormat<global::Microsoft.FSharp.Core.FSharpFunc<global::Vallavan.Workspace.WorkspaceTranslationScanner.IndexFileMode, string>, global::Microsoft.FSharp.Core.Unit, string, string, string>("%+0.8A")).Invoke(this);
            }
            /// <summary>
            /// Uses F# structured "%+A" formatting through FSharp.Core instead of a hand-written
            /// switch. For a case without fields this prints the case name, for example Use.
            /// </summary>
            public override string ToString()
            {
                // Invoke(this) applies the printf function, and the string it returns is the
                // ToString result.
                return global::Microsoft.FSharp.Core.ExtraTopLevelOperators.PrintFormatToString<global::Microsoft.FSharp.Core.FSharpFunc<global::Vallavan.Workspace.WorkspaceTranslationScanner.IndexFileMode, string>>(new global::Microsoft.FSharp.Core.PrintfFormat<global::Microsoft.FSharp.Core.FSharpFunc<global::Vallavan.Workspace.WorkspaceTranslationScanner.IndexFileMode, string>, global::Microsoft.FSharp.Core.Unit, string, string, global::Vallavan.Workspace.WorkspaceTranslationScanner.IndexFileMode>("%+A")).Invoke(this);
            }
#nullable enable
            /// <summary>
            /// Orders Use before DoNotUse by tag, with null sorting lowest. For example,
            /// Use.CompareTo(DoNotUse) fails the Equals check, finds obj not null, reads tags 0 and
            /// 1, and returns -1.
            /// </summary>
            public int CompareTo(global::Vallavan.Workspace.WorkspaceTranslationScanner.IndexFileMode? obj)
            {
                // Equals already covers both the same reference and an equal tag, so equal values
                // return 0 here before the null check is reached.
                if (this.Equals(obj))
                {
                    return 0;
                }
                else
                {
                    // A null argument counts as smaller than any value, so x.CompareTo(null)
                    // returns 1.
                    if (obj == null)
                    {
                        return 1;
                    }
                    else
                    {
                        global::Vallavan.Workspace.WorkspaceTranslationScanner.IndexFileMode indexFileMode = this;
                        global::Vallavan.Workspace.WorkspaceTranslationScanner.IndexFileMode indexFileMode2 = obj;
                        // Only the two tags decide the order; the locals above just give the two
                        // operands names.
                        int num = indexFileMode._tag;
                        int num2 = indexFileMode2._tag;
                        if (num == num2)
                        {
                            return 0;
                        }
                        else
                            if (num < num2)
                        {
                            // The lower tag sorts first. DoNotUse.CompareTo(Use) reads tags 1 and
                            // 0 and falls through to return 1.
                            return -1;
                        }
                        return 1;
                    }
                }
            }
            /// <summary>
            /// Casts and delegates to the typed overload. A null argument passes through and yields
            /// 1, while an argument of any other type makes the cast throw InvalidCastException.
            /// </summary>
            public int CompareTo(object? obj)
            {
                return this.CompareTo((global::Vallavan.Workspace.WorkspaceTranslationScanner.IndexFileMode?)obj);
            }
            /// <summary>
            /// Structural comparison for IStructuralComparable. The comparer comp is never
            /// consulted, since comparing integer tags needs none. This overload checks reference
            /// identity instead of calling Equals, but reaches the same result.
            /// </summary>
            public int CompareTo(object? obj, global::System.Collections.IComparer comp)
            {
                if (object.ReferenceEquals((global::Vallavan.Workspace.WorkspaceTranslationScanner.IndexFileMode?)this, (global::Vallavan.Workspace.WorkspaceTranslationScanner.IndexFileMode?)obj))
                {
                    return 0;
                }
                else
                {
                    // Null again sorts lowest, returning 1, which matches the typed CompareTo.
                    if (obj == null)
                    {
                        return 1;
                    }
                    else
                    {
                        global::Vallavan.Workspace.WorkspaceTranslationScanner.IndexFileMode indexFileMode = this;
                        // Explicit cast, so an obj of another type throws InvalidCastException
                        // rather than returning a rank.
                        global::Vallavan.Workspace.WorkspaceTranslationScanner.IndexFileMode indexFileMode2 = (global::Vallavan.Workspace.WorkspaceTranslationScanner.IndexFileMode)obj;
                        int num = indexFileMode._tag;
                        int num2 = indexFileMode2._tag;
                        // Equal tags return 0, and otherwise the smaller tag gives -1; the result
                        // is always -1, 0 or 1.
                        if (num == num2)
                        {
                            return 0;
                        }
                        else
                            if (num < num2)
                        {
                            return -1;
                        }
                        return 1;
                    }
                }
            }
            /// <summary>
            /// The hash is the tag itself, so Use hashes to 0 and DoNotUse to 1. The comparer is
            /// ignored. Values that Equals treats as equal share a tag and therefore a hash.
            /// </summary>
            public int GetHashCode(global::System.Collections.IEqualityComparer comp)
            {
                if (object.ReferenceEquals(this, null))
                {
                    return 0;
                }
                else
                {
                    global::Vallavan.Workspace.WorkspaceTranslationScanner.IndexFileMode _ = this;
                    return _._tag;
                }
            }
            /// <summary>
            /// Routes through the structural overload with FSharp.Core's GenericEqualityComparer,
            /// so both GetHashCode overloads return the same number.
            /// </summary>
            public sealed override int GetHashCode()
            {
#pragma warning disable CS8604 // Possible null reference argument.
                return this.GetHashCode(global::Microsoft.FSharp.Core.LanguagePrimitives.GenericEqualityComparer);
#pragma warning restore CS8604 // Possible null reference argument.
            }
            /// <summary>
            /// Gives the same result as Equals(IndexFileMode): same reference or same tag is true,
            /// and null is false. The comparer is unused.
            /// </summary>
            public bool Equals(global::Vallavan.Workspace.WorkspaceTranslationScanner.IndexFileMode? obj, global::System.Collections.IEqualityComparer comp)
            {
                if (object.ReferenceEquals((global::Vallavan.Workspace.WorkspaceTranslationScanner.IndexFileMode?)this, (global::Vallavan.Workspace.WorkspaceTranslationScanner.IndexFileMode?)obj))
                {
                    return true;
                }
                else
                {
                    if (obj == null)
                    {
                        return false;
                    }
                    else
                    {
                        global::Vallavan.Workspace.WorkspaceTranslationScanner.IndexFileMode indexFileMode = this;
                        global::Vallavan.Workspace.WorkspaceTranslationScanner.IndexFileMode indexFileMode2 = obj;
                        int num = indexFileMode._tag;
                        int num2 = indexFileMode2._tag;
                        // Two distinct objects with the same tag count as equal, so equality does
                        // not depend on singleton identity.
                        return num == num2;
                    }
                }
            }
            /// <summary>
            /// The as-cast turns an argument of any other type into null, which reaches the final
            /// false. Same-type arguments go on to the typed structural overload.
            /// </summary>
            public bool Equals(object? obj, global::System.Collections.IEqualityComparer comp)
            {
                if (object.ReferenceEquals(this, obj))
                {
                    return true;
                }
                else
                {
                    global::Vallavan.Workspace.WorkspaceTranslationScanner.IndexFileMode indexFileMode = this;
                    global::Vallavan.Workspace.WorkspaceTranslationScanner.IndexFileMode? indexFileMode2 = obj as global::Vallavan.Workspace.WorkspaceTranslationScanner.IndexFileMode;
                    if (indexFileMode2 != null)
                    {
                        return indexFileMode.Equals(indexFileMode2, comp);
                    }
                }
                return false;
            }
            /// <summary>
            /// The IEquatable implementation: reference check first, then null is false, then the
            /// tags are compared.
            /// </summary>
            public bool Equals(global::Vallavan.Workspace.WorkspaceTranslationScanner.IndexFileMode? obj)
            {
                if (object.ReferenceEquals((global::Vallavan.Workspace.WorkspaceTranslationScanner.IndexFileMode?)this, (global::Vallavan.Workspace.WorkspaceTranslationScanner.IndexFileMode?)obj))
                {
                    return true;
                }
                else
                {
                    if (obj == null)
                    {
                        return false;
                    }
                    else
                    {
                        global::Vallavan.Workspace.WorkspaceTranslationScanner.IndexFileMode indexFileMode = this;
                        global::Vallavan.Workspace.WorkspaceTranslationScanner.IndexFileMode indexFileMode2 = obj;
                        int num = indexFileMode._tag;
                        int num2 = indexFileMode2._tag;
                        return num == num2;
                    }
                }
            }
#nullable restore
            /// <summary>
            /// Both null and values of other types become null through as, so the typed Equals
            /// returns false. Together with GetHashCode this keeps IndexFileMode keys consistent in
            /// dictionaries and hash sets.
            /// </summary>
            public sealed override bool Equals(object obj)
            {
                return this.Equals(obj as global::Vallavan.Workspace.WorkspaceTranslationScanner.IndexFileMode);
            }
            /// <summary>
            /// Singleton for case 0. It is static readonly, so it is created once when the type
            /// initializes and is returned by every call to Use.
            /// </summary>
            [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            internal static readonly global::Vallavan.Workspace.WorkspaceTranslationScanner.IndexFileMode _unique_Use = new WorkspaceTranslationScanner.IndexFileMode(0);
            /// <summary>
            /// Singleton for case 1, which DoNotUse returns. Its tag of 1 places it after Use in
            /// CompareTo.
            /// </summary>
            [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            internal static readonly global::Vallavan.Workspace.WorkspaceTranslationScanner.IndexFileMode _unique_DoNotUse = new WorkspaceTranslationScanner.IndexFileMode(1);
        }
        [global::System.Serializable]
        [global::System.Diagnostics.DebuggerDisplayAttribute("{__DebugDisplay(),nq}")]
        [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
        [global::Microsoft.FSharp.Core.RequireQualifiedAccess]
        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.SumType)]
        public sealed partial class SaveKind : global::System.IEquatable<global::Vallavan.Workspace.WorkspaceTranslationScanner.SaveKind>, global::System.Collections.IStructuralEquatable, global::System.IComparable<global::Vallavan.Workspace.WorkspaceTranslationScanner.SaveKind>, global::System.IComparable, global::System.Collections.IStructuralComparable
        {
            /// <summary>
            /// Case discriminator for SaveKind, 0 for Unverified and 1 for Verified. IsUnverified,
            /// IsVerified and Tag read only this field, and each case is held as a single shared
            /// instance.
            /// </summary>
            [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            internal readonly int _tag;
            /// <summary>
            /// Internal constructor, so outside this assembly only the two singletons exist.
            /// DynamicDependency keeps members reachable for the reflection-based %A printing.
            /// </summary>
            [global::System.Diagnostics.CodeAnalysis.DynamicDependency(global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicNestedTypes | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicNestedTypes | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(global::Vallavan.Workspace.WorkspaceTranslationScanner.SaveKind))]
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal SaveKind(int _tag) { this._tag = _tag; }
            /// <summary>
            /// Returns the shared Unverified instance with tag 0, so repeated reads give the same
            /// reference.
            /// </summary>
            [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            [global::System.Diagnostics.DebuggerNonUserCode]
            public static global::Vallavan.Workspace.WorkspaceTranslationScanner.SaveKind Unverified
            {
                // Case 0 for F# reflection, matching _unique_Unverified.
                [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 0)]
                [global::System.Diagnostics.DebuggerNonUserCode]
                get
                {
                    return SaveKind._unique_Unverified;
                }
            }
            /// <summary>
            /// True exactly when the tag is 0.
            /// </summary>
            [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            [global::System.Diagnostics.DebuggerNonUserCode]
            public bool IsUnverified
            {
                [global::System.Diagnostics.DebuggerNonUserCode]
                get
                {
                    return this._tag == 0;
                }
            }
            /// <summary>
            /// Returns the shared Verified instance with tag 1.
            /// </summary>
            [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            [global::System.Diagnostics.DebuggerNonUserCode]
            public static global::Vallavan.Workspace.WorkspaceTranslationScanner.SaveKind Verified
            {
                // Case 1 for F# reflection, matching _unique_Verified.
                [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 1)]
                [global::System.Diagnostics.DebuggerNonUserCode]
                get
                {
                    return SaveKind._unique_Verified;
                }
            }
            /// <summary>
            /// True exactly when the tag is 1.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCode]
            [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public bool IsVerified
            {
                [global::System.Diagnostics.DebuggerNonUserCode]
                get
                {
                    return this._tag == 1;
                }
            }
            /// <summary>
            /// Raw discriminator for switching: 0 means Unverified and 1 means Verified.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCode]
            [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public int Tag
            {
                [global::System.Diagnostics.DebuggerNonUserCode]
                get
                {
                    return this._tag;
                }
            }
            /// <summary>
            /// The DebuggerDisplay attribute on SaveKind calls this method. It formats with the
            /// same "%+0.8A" pattern as IndexFileMode.
            /// </summary>
            [global::System.Runtime.CompilerServices.SpecialName]
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal object __DebugDisplay()
            {
                return global::Microsoft.FSharp.Core.ExtraTopLevelOperators.PrintFormatToString<global::Microsoft.FSharp.Core.FSharpFunc<global::Vallavan.Workspace.WorkspaceTranslationScanner.SaveKind, string>>(new global::Microsoft.FSharp.Core.PrintfFormat<global::Microsoft.FSharp.Core.FSharpFunc<global::Vallavan.Workspace.WorkspaceTranslationScanner.SaveKind, string>, global::Microsoft.FSharp.Core.Unit, string, string, string>("%+0.8A")).Invoke(this);
            }
            /// <summary>
            /// Prints the case through F# "%+A" formatting, which for these field-less cases gives
            /// the case name.
            /// </summary>
            public override string ToString()
            {
                return global::Microsoft.FSharp.Core.ExtraTopLevelOperators.PrintFormatToString<global::Microsoft.FSharp.Core.FSharpFunc<global::Vallavan.Workspace.WorkspaceTranslationScanner.SaveKind, string>>(new global::Microsoft.FSharp.Core.PrintfFormat<global::Microsoft.FSharp.Core.FSharpFunc<global::Vallavan.Workspace.WorkspaceTranslationScanner.SaveKind, string>, global::Microsoft.FSharp.Core.Unit, string, string, global::Vallavan.Workspace.WorkspaceTranslationScanner.SaveKind>("%+A")).Invoke(this);
            }
            /// <summary>
            /// Singleton for case 0, created once at type initialization.
            /// </summary>
            [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            internal static readonly global::Vallavan.Workspace.WorkspaceTranslationScanner.SaveKind _unique_Unverified = new WorkspaceTranslationScanner.SaveKind(0);
            /// <summary>
            /// Singleton for case 1, created once at type initialization.
            /// </summary>
            [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            internal static readonly global::Vallavan.Workspace.WorkspaceTranslationScanner.SaveKind _unique_Verified = new WorkspaceTranslationScanner.SaveKind(1);
        }
        public abstract partial class LZ4StreamMode : global::System.IEquatable<global::Vallavan.Workspace.WorkspaceTranslationScanner.LZ4StreamMode>, global::System.Collections.IStructuralEquatable, global::System.IComparable<global::Vallavan.Workspace.WorkspaceTranslationScanner.LZ4StreamMode>, global::System.IComparable, global::System.Collections.IStructuralComparable
        {
            /// <summary>
            /// LZ4StreamMode is an abstract base whose cases are subclasses instead of tags.
            /// _Direct is a data-less case that ranks 0, which is also the fallback rank for any
            /// value that is neither MemoryCopy nor _Buffer. It is internal and shown in the
            /// debugger through DirectDebugView.
            /// </summary>
            [global::System.Serializable]
            [global::System.Runtime.CompilerServices.SpecialName]
            [global::System.Diagnostics.DebuggerTypeProxyAttribute(typeof(global::Vallavan.Workspace.WorkspaceTranslationScanner.LZ4StreamMode.DirectDebugView))]
            [global::System.Diagnostics.DebuggerDisplayAttribute("{__DebugDisplay(),nq}")]
            internal class _Direct : global::Vallavan.Workspace.WorkspaceTranslationScanner.LZ4StreamMode
            {
                /// <summary>
                /// The constructor takes nothing, because the case carries no fields. Two _Direct
                /// instances always compare and hash as equal.
                /// </summary>
                [global::System.Diagnostics.CodeAnalysis.DynamicDependency(global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(global::Vallavan.Workspace.WorkspaceTranslationScanner.LZ4StreamMode))]
                [global::System.Diagnostics.DebuggerNonUserCode]
                internal _Direct() { }
            }
            /// <summary>
            /// Data-less case that ranks 1, placing it between _Direct and MemoryCopy in CompareTo.
            /// Its hash is 1.
            /// </summary>
            [global::System.Serializable]
            [global::System.Runtime.CompilerServices.SpecialName]
            [global::System.Diagnostics.DebuggerTypeProxyAttribute(typeof(global::Vallavan.Workspace.WorkspaceTranslationScanner.LZ4StreamMode.BufferDebugView))]
            [global::System.Diagnostics.DebuggerDisplayAttribute("{__DebugDisplay(),nq}")]
            internal class _Buffer : global::Vallavan.Workspace.WorkspaceTranslationScanner.LZ4StreamMode
            {
                /// <summary>
                /// The constructor is internal and has no payload. Any two _Buffer values are equal
                /// under Equals.
                /// </summary>
                [global::System.Diagnostics.CodeAnalysis.DynamicDependency(global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(global::Vallavan.Workspace.WorkspaceTranslationScanner.LZ4StreamMode))]
                [global::System.Diagnostics.DebuggerNonUserCode]
                internal _Buffer() { }
            }
            /// <summary>
            /// Public case that carries one bool, recycle. It ranks 2, the highest, and two
            /// MemoryCopy values are equal only when their recycle flags match.
            /// </summary>
            [global::System.Serializable]
            [global::System.Runtime.CompilerServices.SpecialName]
            [global::System.Diagnostics.DebuggerTypeProxyAttribute(typeof(global::Vallavan.Workspace.WorkspaceTranslationScanner.LZ4StreamMode.MemoryCopyDebugView))]
            [global::System.Diagnostics.DebuggerDisplayAttribute("{__DebugDisplay(),nq}")]
            public class MemoryCopy : global::Vallavan.Workspace.WorkspaceTranslationScanner.LZ4StreamMode
            {
                /// <summary>
                /// The union's only payload. The base class's Equals, CompareTo and GetHashCode
                /// read it directly, and so does MemoryCopyDebugView.
                /// </summary>
                [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
                internal readonly bool _recycle;
                /// <summary>
                /// Because the constructor is internal, other assemblies cannot build a MemoryCopy
                /// with either flag value.
                /// </summary>
                [global::System.Diagnostics.CodeAnalysis.DynamicDependency(global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(global::Vallavan.Workspace.WorkspaceTranslationScanner.LZ4StreamMode))]
                [global::System.Diagnostics.DebuggerNonUserCode]
                internal MemoryCopy(bool _recycle) : base()
                  => this._recycle = _recycle;
                /// <summary>
                /// CompilationMapping Field 2, 0 marks this as field 0 of case 2 for F# reflection,
                /// matching the rank 2 used in comparison and hashing.
                /// </summary>
                [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 2, 0)]
                [global::System.Diagnostics.DebuggerNonUserCode]
                public bool recycle
                {
                    [global::System.Diagnostics.DebuggerNonUserCode]
                    get
                    {
                        // Read-only view of the flag, which is set once in the constructor.
                        return this._recycle;
                    }
                }
            }
            /// <summary>
            /// Debugger proxy for _Direct. It exposes no members because the case has no data, so
            /// the debugger expands it to nothing.
            /// </summary>
            [global::System.Runtime.CompilerServices.SpecialName]
            internal class DirectDebugView
            {
                [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
                internal global::Vallavan.Workspace.WorkspaceTranslationScanner.LZ4StreamMode._Direct _obj;
                [global::System.Diagnostics.CodeAnalysis.DynamicDependency(global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(global::Vallavan.Workspace.WorkspaceTranslationScanner.LZ4StreamMode))]
                [global::System.Diagnostics.DebuggerNonUserCode]
                public DirectDebugView(global::Vallavan.Workspace.WorkspaceTranslationScanner.LZ4StreamMode._Direct obj)
                  => this._obj = obj;
            }
            /// <summary>
            /// Debugger proxy for _Buffer. Like DirectDebugView it only holds the instance and
            /// shows no members.
            /// </summary>
            [global::System.Runtime.CompilerServices.SpecialName]
            internal class BufferDebugView
            {
                [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
                internal global::Vallavan.Workspace.WorkspaceTranslationScanner.LZ4StreamMode._Buffer _obj;
                [global::System.Diagnostics.CodeAnalysis.DynamicDependency(global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(global::Vallavan.Workspace.WorkspaceTranslationScanner.LZ4StreamMode))]
                [global::System.Diagnostics.DebuggerNonUserCode]
                public BufferDebugView(global::Vallavan.Workspace.WorkspaceTranslationScanner.LZ4StreamMode._Buffer obj)
                  => this._obj = obj;
            }
            /// <summary>
            /// Debugger proxy for MemoryCopy. It shows the recycle field through a property in
            /// place of the raw object layout.
            /// </summary>
            [global::System.Runtime.CompilerServices.SpecialName]
            internal class MemoryCopyDebugView
            {
                [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
                internal global::Vallavan.Workspace.WorkspaceTranslationScanner.LZ4StreamMode.MemoryCopy _obj;
                [global::System.Diagnostics.CodeAnalysis.DynamicDependency(global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(global::Vallavan.Workspace.WorkspaceTranslationScanner.LZ4StreamMode))]
                [global::System.Diagnostics.DebuggerNonUserCode]
                public MemoryCopyDebugView(global::Vallavan.Workspace.WorkspaceTranslationScanner.LZ4StreamMode.MemoryCopy obj)
                  => this._obj = obj;
                /// <summary>
                /// Reads the wrapped instance's field on each access, so the debugger shows the
                /// current value. Field 2, 0 mirrors the mapping on MemoryCopy.recycle.
                /// </summary>
                [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 2, 0)]
                [global::System.Diagnostics.DebuggerNonUserCode]
                public bool recycle
                {
                    [global::System.Diagnostics.DebuggerNonUserCode]
                    get
                    {
                        return this._obj._recycle;
                    }
                }
            }
#nullable enable
            /// <summary>
            /// Orders _Direct before _Buffer before MemoryCopy, and among MemoryCopy values puts
            /// false before true. For different cases the result is the difference of ranks, not
            /// clamped to -1..1: MemoryCopy compared with _Direct gives 2 - 0 = 2, so callers
            /// should test only the sign.
            /// </summary>
            public int CompareTo(object? obj, global::System.Collections.IComparer comp)
            {
                // The same reference returns 0 before any type tests run.
                if (object.ReferenceEquals(this, obj))
                    return 0;
                else
                {
                    // Null sorts lowest, so the result is 1.
                    if (obj == null)
                        return 1;
                    else
                    {
                        // Explicit cast, so an argument that is not an LZ4StreamMode throws
                        // InvalidCastException.
                        global::Vallavan.Workspace.WorkspaceTranslationScanner.LZ4StreamMode other = (global::Vallavan.Workspace.WorkspaceTranslationScanner.LZ4StreamMode)obj;
                        int num;
                        // Ranks this value: MemoryCopy is 2, _Buffer is 1, and anything else is 0.
                        if (this is global::Vallavan.Workspace.WorkspaceTranslationScanner.LZ4StreamMode.MemoryCopy) num = 2;
                        else if (this is global::Vallavan.Workspace.WorkspaceTranslationScanner.LZ4StreamMode._Buffer) num = 1;
                        else num = 0;
                        int num2;
                        // Ranks the other value the same way, so the two ranks can be subtracted.
                        if (other is global::Vallavan.Workspace.WorkspaceTranslationScanner.LZ4StreamMode.MemoryCopy) num2 = 2;
                        else if (other is global::Vallavan.Workspace.WorkspaceTranslationScanner.LZ4StreamMode._Buffer) num2 = 1;
                        else num2 = 0;
                        if (num == num2)
                        {
                            // Only MemoryCopy carries data, so same-rank pairs of the other cases
                            // fall to return 0.
                            if (this is global::Vallavan.Workspace.WorkspaceTranslationScanner.LZ4StreamMode.MemoryCopy)
                            {
                                global::Vallavan.Workspace.WorkspaceTranslationScanner.LZ4StreamMode.MemoryCopy memoryCopy = (global::Vallavan.Workspace.WorkspaceTranslationScanner.LZ4StreamMode.MemoryCopy)(object)this;
                                global::Vallavan.Workspace.WorkspaceTranslationScanner.LZ4StreamMode.MemoryCopy memoryCopy2 = (global::Vallavan.Workspace.WorkspaceTranslationScanner.LZ4StreamMode.MemoryCopy)(object)other;
                                bool recycle = memoryCopy._recycle;
                                bool recycle2 = memoryCopy2._recycle;
                                // Maps each bool to 0 or 1 and subtracts. If this is false and
                                // other is true, 0 - 1 = -1; if both are true, the result is 0.
                                return (recycle ? 1 : 0) - (recycle2 ? 1 : 0);
                            }
                            return 0;
                        }
                        else
                            return num - num2;
                    }
                }
            }
            /// <summary>
            /// Hashes by case: _Direct gives 0, _Buffer gives 1, and MemoryCopy mixes its rank 2
            /// with the flag. The comparer is ignored.
            /// </summary>
            public int GetHashCode(global::System.Collections.IEqualityComparer comp)
            {
                if (object.ReferenceEquals(this, null))
                {
                    return 0;
                }
                else
                {
                    if (this is global::Vallavan.Workspace.WorkspaceTranslationScanner.LZ4StreamMode.MemoryCopy)
                    {
                        global::Vallavan.Workspace.WorkspaceTranslationScanner.LZ4StreamMode.MemoryCopy memoryCopy = (global::Vallavan.Workspace.WorkspaceTranslationScanner.LZ4StreamMode.MemoryCopy)(object)this;
                        int num = 2;
                        // (2 << 6) + (2 >> 2) = 128 + 0 = 128. Adding the flag and the constant
                        // -1640531527 gives -1640531399 when recycle is false and -1640531398 when
                        // it is true. Both differ from 0 and 1, so MemoryCopy hashes never equal
                        // the other cases' hashes.
                        int num2 = -1640531527 + ((memoryCopy._recycle ? 1 : 0) + ((num << 6) + (num >> 2)));
                        return num2;
                    }
                    // Values that are not MemoryCopy use their rank alone as the hash, so every
                    // _Direct hashes to 0 and every _Buffer to 1.
                    global::Vallavan.Workspace.WorkspaceTranslationScanner.LZ4StreamMode lz4StreamMode = this;
                    int num3;
                    if (lz4StreamMode is global::Vallavan.Workspace.WorkspaceTranslationScanner.LZ4StreamMode.MemoryCopy) num3 = 2;
                    else if (lz4StreamMode is global::Vallavan.Workspace.WorkspaceTranslationScanner.LZ4StreamMode._Buffer) num3 = 1;
                    else num3 = 0;
                    return num3;
                }
            }
            /// <summary>
            /// Goes through the structural overload with FSharp.Core's GenericEqualityComparer, so
            /// both hash overloads agree.
            /// </summary>
            public sealed override int GetHashCode()
            {
#pragma warning disable CS8604 // Possible null reference argument.
                return this.GetHashCode(global::Microsoft.FSharp.Core.LanguagePrimitives.GenericEqualityComparer);
#pragma warning restore CS8604 // Possible null reference argument.
            }
            /// <summary>
            /// True for the same case and, for MemoryCopy, the same recycle flag. The comparer is
            /// unused. The result agrees with CompareTo returning 0 and with GetHashCode.
            /// </summary>
            public bool Equals(global::Vallavan.Workspace.WorkspaceTranslationScanner.LZ4StreamMode? obj, global::System.Collections.IEqualityComparer comp)
            {
                if (object.ReferenceEquals((global::Vallavan.Workspace.WorkspaceTranslationScanner.LZ4StreamMode?)this, (global::Vallavan.Workspace.WorkspaceTranslationScanner.LZ4StreamMode?)obj))
                {
                    return true;
                }
                else
                {
                    if (obj == null)
                    {
                        return false;
                    }
                    else
                    {
                        // Ranks this value by runtime subclass, the same way CompareTo does.
                        int num;
                        if (this is global::Vallavan.Workspace.WorkspaceTranslationScanner.LZ4StreamMode.MemoryCopy) num = 2;
                        else if (this is global::Vallavan.Workspace.WorkspaceTranslationScanner.LZ4StreamMode._Buffer) num = 1;
                        else num = 0;
                        int num2;
                        // Here obj is known to be non-null, so its rank decides whether the cases
                        // match.
                        if (obj is global::Vallavan.Workspace.WorkspaceTranslationScanner.LZ4StreamMode.MemoryCopy) num2 = 2;
                        else if (obj is global::Vallavan.Workspace.WorkspaceTranslationScanner.LZ4StreamMode._Buffer) num2 = 1;
                        else num2 = 0;
                        if (num == num2)
                        {
                            if (this is global::Vallavan.Workspace.WorkspaceTranslationScanner.LZ4StreamMode.MemoryCopy)
                            {
                                global::Vallavan.Workspace.WorkspaceTranslationScanner.LZ4StreamMode.MemoryCopy memoryCopy = (global::Vallavan.Workspace.WorkspaceTranslationScanner.LZ4StreamMode.MemoryCopy)(object)this;
                                global::Vallavan.Workspace.WorkspaceTranslationScanner.LZ4StreamMode.MemoryCopy memoryCopy2 = (global::Vallavan.Workspace.WorkspaceTranslationScanner.LZ4StreamMode.MemoryCopy)(object)obj;
                                // Two separately built MemoryCopy values are equal when their
                                // flags match, regardless of reference identity.
                                return memoryCopy._recycle == memoryCopy2._recycle;
                            }
                            return true;
                        }
                        // Values of different cases are never equal.
                        return false;
                    }
                }
            }
            /// <summary>
            /// Null and arguments of other types become null through as and reach the final false.
            /// A matching type goes to the typed structural Equals.
            /// </summary>
            public bool Equals(object? obj, global::System.Collections.IEqualityComparer comp)
            {
                if (object.ReferenceEquals(this, obj))
                {
                    return true;
                }
                else
                {
                    global::Vallavan.Workspace.WorkspaceTranslationScanner.LZ4StreamMode lz4StreamMode = this;
                    global::Vallavan.Workspace.WorkspaceTranslationScanner.LZ4StreamMode? lz4StreamMode2 = obj as global::Vallavan.Workspace.WorkspaceTranslationScanner.LZ4StreamMode;
                    if (lz4StreamMode2 != null)
                    {
                        return lz4StreamMode.Equals(lz4StreamMode2, comp);
                    }
                }
                return false;
            }
            /// <summary>
            /// The IEquatable implementation, with the same logic as the comparer overload:
            /// reference check, null is false, rank match, then the flag for MemoryCopy.
            /// </summary>
            public bool Equals(global::Vallavan.Workspace.WorkspaceTranslationScanner.LZ4StreamMode? obj)
            {
                if (object.ReferenceEquals(this, obj))
                {
                    return true;
                }
                else
                {
                    if (obj == null)
                    {
                        return false;
                    }
                    else
                    {
                        int num;
                        if (this is global::Vallavan.Workspace.WorkspaceTranslationScanner.LZ4StreamMode.MemoryCopy) num = 2;
                        else if (this is global::Vallavan.Workspace.WorkspaceTranslationScanner.LZ4StreamMode._Buffer) num = 1;
                        else num = 0;
                        int num2;
                        if (obj is global::Vallavan.Workspace.WorkspaceTranslationScanner.LZ4StreamMode.MemoryCopy) num2 = 2;
                        else if (obj is global::Vallavan.Workspace.WorkspaceTranslationScanner.LZ4StreamMode._Buffer) num2 = 1;
                        else num2 = 0;
                        if (num == num2)
                        {
                            if (this is global::Vallavan.Workspace.WorkspaceTranslationScanner.LZ4StreamMode.MemoryCopy)
                            {
                                global::Vallavan.Workspace.WorkspaceTranslationScanner.LZ4StreamMode.MemoryCopy memoryCopy = (global::Vallavan.Workspace.WorkspaceTranslationScanner.LZ4StreamMode.MemoryCopy)(object)this;
                                global::Vallavan.Workspace.WorkspaceTranslationScanner.LZ4StreamMode.MemoryCopy memoryCopy2 = (global::Vallavan.Workspace.WorkspaceTranslationScanner.LZ4StreamMode.MemoryCopy)(object)obj;
                                return memoryCopy._recycle == memoryCopy2._recycle;
                            }
                            return true;
                        }
                        return false;
                    }
                }
            }
            /// <summary>
            /// Because of this override and GetHashCode, two MemoryCopy(true) instances are equal
            /// and share a hash, so they count as one key in a dictionary or hash set.
            /// </summary>
            public sealed override bool Equals(object? obj)
            {
                // The as-cast sends both null and values of other types to the typed Equals as
                // null, which returns false.
                if (this.Equals(obj as global::Vallavan.Workspace.WorkspaceTranslationScanner.LZ4StreamMode))
                {
                    return true;
                }
                else
                    return false;
            }
#nullable restore
        }
    }
}
