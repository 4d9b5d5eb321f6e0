/*
 * Defines two immutable-looking value types: a two-case union that tags a trigger as either
 * database-level or page-level, each case wrapping one enum-like event value, and a record that
 * pairs such a kind with an optional field name and an optional source index. The union is built
 * through its static New factories and the record through its public constructor; both expose
 * their data only through getters. Equality, hashing and ordering are structural: the union
 * compares its case first and then its wrapped value, and the record compares Kind, then
 * FieldName, then Source, handing the Kind step to the union's own methods. ToString and the
 * debugger text come from F#'s structured %A formatting.
 */
namespace Vallavan.Services.WorkspaceQuery {
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using System.Text.Json.Nodes;
using System.Text.Json.Serialization;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Reflection;

/// <summary>Broad category of a trigger: database-level or per-page.</summary>
[Serializable]
[StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
[RequireQualifiedAccess]
[DebuggerDisplay("{__DebugDisplay(),nq}")]
[Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.SumType)]
public abstract class OutlineTriggerEventKind : IEquatable<OutlineTriggerEventKind>, IStructuralEquatable, IComparable<OutlineTriggerEventKind>, IComparable, IStructuralComparable {
    /// <summary>
    /// The internal constructor means only types in this assembly can derive; the two nested case
    /// classes are the derived types here. DynamicDependency tells the trimmer to keep this type's
    /// fields, properties and nested types, which members reached only through reflection need.
    /// </summary>
    [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicNestedTypes | DynamicallyAccessedMemberTypes.NonPublicNestedTypes | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(OutlineTriggerEventKind))]
    [DebuggerNonUserCode]
    internal OutlineTriggerEventKind() { }
    /// <summary>
    /// Outside this assembly, this factory is the way to create the database case, because the case
    /// class constructor is internal.
    /// </summary>
    [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 0)]
    [DebuggerNonUserCode]
    public static OutlineTriggerEventKind NewDatabaseTrigger(Vallavan.Index.DatabaseTriggerEvent item) { return new OutlineTriggerEventKind.DatabaseTrigger(item); }
    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsDatabaseTrigger {
        [DebuggerNonUserCode]
        get{ return (object)this is DatabaseTrigger; }
    }
    /// <summary>
    /// Counterpart factory for the per-page case; the wrapped value is stored as is and can be read
    /// back through PageTrigger.Item.
    /// </summary>
    [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 1)]
    [DebuggerNonUserCode]
    public static OutlineTriggerEventKind NewPageTrigger(Vallavan.Index.PageTriggerEvent item) { return new OutlineTriggerEventKind.PageTrigger(item); }
    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsPageTrigger {
        [DebuggerNonUserCode]
        get{ return (object)this is PageTrigger; }
    }
    /// <summary>
    /// Tag is 0 for DatabaseTrigger and 1 for PageTrigger. Any instance that is not a PageTrigger
    /// reports 0, and this number decides the cross-case order in CompareTo, so database triggers
    /// sort before page triggers.
    /// </summary>
    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public int Tag {
        [DebuggerNonUserCode]
        get { if ((object)this is PageTrigger) { return 1; } else { return 0; }
}
}
    /// <summary>
    /// Debugger text: formats this value with the %+0.8A structured format, which DebuggerDisplay
    /// on the type and both cases calls.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    [DebuggerNonUserCode]
    internal object __DebugDisplay() { return ExtraTopLevelOperators.PrintFormatToString(new PrintfFormat<FSharpFunc<OutlineTriggerEventKind, string>, Unit, string, string>("%+0.8A")).Invoke(this); }
    /// <summary>
    /// Formats the case name and wrapped value with F#'s %+A structured printer, so the text
    /// changes if the case or its value changes.
    /// </summary>
    public override string ToString() { return ExtraTopLevelOperators.PrintFormatToString(new PrintfFormat<FSharpFunc<OutlineTriggerEventKind, string>, Unit, string, string, OutlineTriggerEventKind>("%+A")).Invoke(this); }
    /// <summary>
    /// Orders first by Tag, then by the wrapped value. A null argument sorts before any instance,
    /// and two nulls are equal.
    /// </summary>
    public int CompareTo(OutlineTriggerEventKind obj) {
        if (this != null) {
            if (obj != null) {
                int num1 = this.Tag;
                int num2 = obj.Tag;
                if (num1 == num2) {
                    if (this is DatabaseTrigger) {
                        var thisCase = (DatabaseTrigger)this;
                        var otherCase = (DatabaseTrigger)obj;
                        Vallavan.Index.DatabaseTriggerEvent item1 = thisCase.item;
                        Vallavan.Index.DatabaseTriggerEvent item2 = otherCase.item;
                        // Both values are converted to uint before comparing, so the order follows
                        // their numeric values read as unsigned 32-bit integers, not declaration
                        // order or names.
                        return ((uint)item1).CompareTo((uint)item2);
                    } else {
                        var thisCase = (PageTrigger)this;
                        var otherCase = (PageTrigger)obj;
                        Vallavan.Index.PageTriggerEvent item3 = thisCase.item;
                        Vallavan.Index.PageTriggerEvent item4 = otherCase.item;
                        return ((uint)item3).CompareTo((uint)item4);
                    }
                } else {
                    // Tags are only 0 or 1, so this is -1 or 1. Example: DatabaseTrigger (0)
                    // against PageTrigger (1) gives 0 - 1 = -1.
                    return num1 - num2;
                }
            } else {
                return 1;
            }
        } else {
            // Reached only when the receiver is null: a non-null argument is greater and two nulls
            // compare equal.
            if (!(obj is null)) {
                return -1;
            } else {
                return 0;
            }
        }
    }
    /// <summary>
    /// The cast throws InvalidCastException for an object of another type; a null argument casts to
    /// null and compares as described in the typed overload.
    /// </summary>
    public int CompareTo(object obj) { return CompareTo((OutlineTriggerEventKind)obj); }
    /// <summary>
    /// Follows the same steps as the typed CompareTo and gives the same result, because both cases
    /// compare their wrapped values directly as unsigned integers.
    /// </summary>
    public int CompareTo(object obj, IComparer comp) {
        OutlineTriggerEventKind other = (OutlineTriggerEventKind)obj;
        if (this != null) {
            if ((OutlineTriggerEventKind)obj != null) {
                int num1 = this.Tag;
                int num2 = other.Tag;
                if (num1 == num2) {
                    if (this is DatabaseTrigger) {
                        var thisCase = (DatabaseTrigger)this;
                        var otherCase = (DatabaseTrigger)other;
                        Vallavan.Index.DatabaseTriggerEvent item1 = thisCase.item;
                        Vallavan.Index.DatabaseTriggerEvent item2 = otherCase.item;
                        return ((uint)item1).CompareTo((uint)item2);
                    } else {
                        var thisCase = (PageTrigger)this;
                        var otherCase = (PageTrigger)other;
                        Vallavan.Index.PageTriggerEvent item3 = thisCase.item;
                        Vallavan.Index.PageTriggerEvent item4 = otherCase.item;
                        return ((uint)item3).CompareTo((uint)item4);
                    }
                } else {
                    return num1 - num2;
                }
            } else {
                return 1;
            }
        } else {
            if (!((OutlineTriggerEventKind)obj is null)) {
                return -1;
            } else {
                return 0;
            }
        }
    }
    /// <summary>
    /// Mixes the case number into the wrapped value: num is set to the tag and then replaced by
    /// -1640531527 + value + (num &lt;&lt; 6) + (num &gt;&gt; 2). Example with wrapped value 3:
    /// DatabaseTrigger gives -1640531527 + 3 + 0 + 0 = -1640531524, while PageTrigger gives
    /// -1640531527 + 3 + 64 + 0 = -1640531460, so the same value in different cases hashes
    /// differently.
    /// </summary>
    public int GetHashCode(IEqualityComparer comp) {
        if (this != null) {
            int num = 0;
            if (this is DatabaseTrigger) {
                var databaseCase = (DatabaseTrigger)this;
                num = 0;
                num = ((((((-1640531527 + (int)databaseCase.item) + ((num << 6))) + ((num >> 2))))));
                return num;
            } else {
                var pageCase = (PageTrigger)this;
                num = 1;
                num = ((((((-1640531527 + (int)pageCase.item) + ((num << 6))) + ((num >> 2))))));
                return num;
            }
        } else {
            return 0;
        }
    }
    /// <summary>
    /// Uses F#'s generic equality comparer so this hash matches the structural Equals below.
    /// </summary>
    public sealed override int GetHashCode() { return GetHashCode(LanguagePrimitives.GenericEqualityComparer); }
    /// <summary>
    /// Equal only when both tags match and the wrapped values are equal; a case mismatch is false
    /// without looking at the values.
    /// </summary>
    public bool Equals(OutlineTriggerEventKind obj, IEqualityComparer comp) {
        if (this != null) {
            if (obj != null) {
                int num1 = this.Tag;
                int num2 = obj.Tag;
                if (num1 == num2) {
                    if (this is DatabaseTrigger) {
                        var thisCase = (DatabaseTrigger)this;
                        var otherCase = (DatabaseTrigger)obj;
                        // The cast of obj is safe here because the tags matched, so obj is the
                        // same case class as this.
                        return thisCase.item == otherCase.item;
                    } else {
                        var thisCase = (PageTrigger)this;
                        var otherCase = (PageTrigger)obj;
                        return thisCase.item == otherCase.item;
                    }
                } else {
                    return false;
                }
            } else {
                return false;
            }
        } else {
            if (!(obj is null)) {
                return false;
            } else {
                return true;
            }
        }
    }
    /// <summary>
    /// Returns false for null and for objects of other types, before the typed comparison runs.
    /// </summary>
    public bool Equals(object obj, IEqualityComparer comp) { var other = obj as OutlineTriggerEventKind; return other != null && Equals(other, comp); }
    /// <summary>
    /// Same rule as the comparer overload: same case and equal wrapped value, with null equal only
    /// to null.
    /// </summary>
    public bool Equals(OutlineTriggerEventKind obj) {
        if (this != null) {
            if (obj != null) {
                int num1 = this.Tag;
                int num2 = obj.Tag;
                if (num1 == num2) {
                    if (this is DatabaseTrigger) {
                        var thisCase = (DatabaseTrigger)this;
                        var otherCase = (DatabaseTrigger)obj;
                        return thisCase.item == otherCase.item;
                    } else {
                        var thisCase = (PageTrigger)this;
                        var otherCase = (PageTrigger)obj;
                        return thisCase.item == otherCase.item;
                    }
                } else {
                    return false;
                }
            } else {
                return false;
            }
        } else {
            if (!(obj is null)) {
                return false;
            } else {
                return true;
            }
        }
    }
    /// <summary>
    /// Like the comparer overload, a null or wrongly typed argument yields false.
    /// </summary>
    public sealed override bool Equals(object obj) { var other = obj as OutlineTriggerEventKind; return other != null && Equals(other); }
    /// <summary>
    /// Case 0 of the union; it holds one database event value fixed at construction.
    /// </summary>
    [Serializable]
    [System.Runtime.CompilerServices.SpecialName]
    [DebuggerTypeProxy(typeof(OutlineTriggerEventKind.DatabaseTriggerDebugProxy))]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public class DatabaseTrigger : OutlineTriggerEventKind {
        /// <summary>
        /// Hidden from the debugger's member view; the debug proxy shows the same value as Item
        /// instead.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly Vallavan.Index.DatabaseTriggerEvent item;
        [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(OutlineTriggerEventKind))]
        [DebuggerNonUserCode]
        internal DatabaseTrigger(Vallavan.Index.DatabaseTriggerEvent item) {
            this.item = item;
        }
        /// <summary>
        /// Public read-only access to the wrapped event; CompilationMapping marks it as field 0 of
        /// case 0 for F# reflection.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.Field, 0, 0)]
        [DebuggerNonUserCode]
        public Vallavan.Index.DatabaseTriggerEvent Item {
            [DebuggerNonUserCode]
            get { return this.item; }
        }
    }
    /// <summary>
    /// Case 1 of the union; its Tag is 1, so it orders after every DatabaseTrigger.
    /// </summary>
    [Serializable]
    [System.Runtime.CompilerServices.SpecialName]
    [DebuggerTypeProxy(typeof(OutlineTriggerEventKind.PageTriggerDebugProxy))]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public class PageTrigger : OutlineTriggerEventKind {
        /// <summary>
        /// The readonly field is assigned once in the constructor; comparison, hashing and equality
        /// read it directly.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly Vallavan.Index.PageTriggerEvent item;
        [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(OutlineTriggerEventKind))]
        [DebuggerNonUserCode]
        internal PageTrigger(Vallavan.Index.PageTriggerEvent item) {
            this.item = item;
        }
        [CompilationMapping(SourceConstructFlags.Field, 1, 0)]
        [DebuggerNonUserCode]
        public Vallavan.Index.PageTriggerEvent Item {
            [DebuggerNonUserCode]
            get { return this.item; }
        }
    }
    /// <summary>
    /// The debugger uses this proxy for DatabaseTrigger, so an inspected value shows a single Item
    /// member instead of the raw internal field.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    internal class DatabaseTriggerDebugProxy {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal OutlineTriggerEventKind.DatabaseTrigger _obj;
        [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(OutlineTriggerEventKind))]
        [DebuggerNonUserCode]
        public DatabaseTriggerDebugProxy(OutlineTriggerEventKind.DatabaseTrigger obj) {
            _obj=obj;
        }
        [CompilationMapping(SourceConstructFlags.Field, 0, 0)]
        [DebuggerNonUserCode]
        public Vallavan.Index.DatabaseTriggerEvent Item {
            [DebuggerNonUserCode]
            get { return _obj.item; }
        }
    }
    /// <summary>
    /// Same role for PageTrigger: the debugger shows the wrapped page event as Item.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    internal class PageTriggerDebugProxy {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal OutlineTriggerEventKind.PageTrigger _obj;
        [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(OutlineTriggerEventKind))]
        [DebuggerNonUserCode]
        public PageTriggerDebugProxy(OutlineTriggerEventKind.PageTrigger obj) {
            _obj=obj;
        }
        [CompilationMapping(SourceConstructFlags.Field, 1, 0)]
        [DebuggerNonUserCode]
        public Vallavan.Index.PageTriggerEvent Item {
            [DebuggerNonUserCode]
            get { return _obj.item; }
        }
    }
}

/// <summary>
/// Record of one trigger occurrence. Equality and hashing cover all three fields, and ordering is
/// lexicographic over Kind, FieldName and Source in that order.
/// </summary>
[CompilationMapping(SourceConstructFlags.RecordType)]
[Serializable]
public sealed class OutlineTriggerEventInfo : IEquatable<OutlineTriggerEventInfo>, IStructuralEquatable, IComparable<OutlineTriggerEventInfo>, IComparable, IStructuralComparable {
    /// <summary>
    /// Backing field for Kind. Comparison, hashing and equality call instance methods on it, so a
    /// null kind makes those methods throw NullReferenceException.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal OutlineTriggerEventKind eventKind;
    /// <summary>
    /// Backing field for FieldName; None is held as a null FSharpOption, which the generic F#
    /// comparison and equality helpers accept.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal FSharpOption<string> fieldNameOption;
    /// <summary>
    /// Backing field for Source; compared last, so it only breaks ties between equal kinds and
    /// field names.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal FSharpOption<int> sourceIndex;
    /// <summary>
    /// Stores the three arguments without validation; a null kind is accepted here but fails later
    /// in comparison, hashing or equality.
    /// </summary>
    [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(OutlineTriggerEventInfo))]
    public OutlineTriggerEventInfo(OutlineTriggerEventKind kind,FSharpOption<string> fieldName,FSharpOption<int> source) {
        this.eventKind = kind;
        this.fieldNameOption = fieldName;
        this.sourceIndex = source;
    }
    /// <summary>Broad category of the trigger(per-page or database-level).</summary>
    /// Broad category of the trigger(per-page or database-level).
    [CompilationMapping(SourceConstructFlags.Field, 0)]
    public OutlineTriggerEventKind Kind {
        [DebuggerNonUserCode]
        get { return this.eventKind; }
    }
    /// <summary>
    /// For per-page triggers, the name of the field inside <c>Page</c>
    /// that the trigger declaration appears in; <c>None</c> for
    /// database-level triggers.
    /// </summary>
    /// For per-page triggers, the name of the field inside <c>Page</c> that the trigger declaration appears in; <c>None</c> for database-level triggers.
    [CompilationMapping(SourceConstructFlags.Field, 1)]
    public FSharpOption<string> FieldName {
        [DebuggerNonUserCode]
        get { return this.fieldNameOption; }
    }
    /// <summary>Source file ID in the workspace index, or <c>None</c>.</summary>
    /// Source file ID in the workspace index, or <c>None</c>.
    [CompilationMapping(SourceConstructFlags.Field, 2)]
    public FSharpOption<int> Source {
        [DebuggerNonUserCode]
        get { return this.sourceIndex; }
    }
    /// <summary>
    /// Produces F# %+A record text listing each field by name, including Some or None for the
    /// optional fields.
    /// </summary>
    public override string ToString() { return ExtraTopLevelOperators.PrintFormatToString(new PrintfFormat<FSharpFunc<OutlineTriggerEventInfo, string>, Unit, string, string, OutlineTriggerEventInfo>("%+A")).Invoke(this); }
    /// <summary>
    /// Lexicographic: the first nonzero step decides. Example: two page triggers with equal events
    /// and field names Some "a" and Some "b" return the string comparison result before Source is
    /// read.
    /// </summary>
    public int CompareTo(OutlineTriggerEventInfo obj) {
        if (this != null) {
            if (obj != null) {
                IComparer gcomp = LanguagePrimitives.GenericComparer;
                OutlineTriggerEventKind thisKind = this.eventKind;
                OutlineTriggerEventKind otherKind = obj.eventKind;
                // This overload always uses F#'s GenericComparer, both for Kind and for the
                // optional fields, whatever comparer the caller might prefer.
                int partialResult = thisKind.CompareTo(otherKind,gcomp);
                if (partialResult < 0) {
                    return partialResult;
                } else {
                    if (partialResult > 0) {
                        return partialResult;
                    } else {
                        // Generic option comparison sorts None before any Some, then compares the
                        // contained strings.
                        partialResult = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<string>>(
                            LanguagePrimitives.GenericComparer, this.fieldNameOption, obj.fieldNameOption);
                        if (partialResult < 0) {
                            return partialResult;
                        } else {
                            if (partialResult > 0) {
                                return partialResult;
                            } else {
                                // Reached only when Kind and FieldName tie; Source decides, again
                                // with None before Some.
                                return LanguagePrimitives
                                    .HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<int>>(
                                        LanguagePrimitives.GenericComparer, this.sourceIndex, obj.sourceIndex);
                            }
                        }
                    }
                }
            } else {
                // A null argument sorts before any instance.
                return 1;
            }
        } else {
            if (!(obj is null)) {
                return -1;
            } else {
                return 0;
            }
        }
    }
    /// <summary>
    /// Throws InvalidCastException if obj is not an OutlineTriggerEventInfo; null is allowed and
    /// sorts first.
    /// </summary>
    public int CompareTo(object obj) { return CompareTo((OutlineTriggerEventInfo)obj); }
    /// <summary>
    /// Same steps as the typed CompareTo, but passes the caller's comparer to Kind and to both
    /// option comparisons.
    /// </summary>
    public int CompareTo(object obj, IComparer comp) {
        OutlineTriggerEventInfo other = (OutlineTriggerEventInfo)obj;
        if (this != null) {
            if ((OutlineTriggerEventInfo)obj != null) {
                OutlineTriggerEventKind thisKind = this.eventKind;
                OutlineTriggerEventKind otherKind = other.eventKind;
                int partialResult = thisKind.CompareTo(otherKind, comp);
                if (partialResult < 0) {
                    return partialResult;
                } else {
                    if (partialResult > 0) {
                        return partialResult;
                    } else {
                        partialResult = LanguagePrimitives
                            .HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<string>>(
                                comp, this.fieldNameOption, other.fieldNameOption);
                        if (partialResult < 0) {
                            return partialResult;
                        } else {
                            if (partialResult > 0) {
                                return partialResult;
                            } else {
                                return LanguagePrimitives
                                    .HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<int>>(
                                        comp, this.sourceIndex, other.sourceIndex);
                            }
                        }
                    }
                }
            } else {
                return 1;
            }
        } else {
            if (!((OutlineTriggerEventInfo)obj is null)) {
                return -1;
            } else {
                return 0;
            }
        }
    }
    /// <summary>
    /// Combines the field hashes in reverse order (Source, FieldName, then Kind). Each step sets
    /// num to -1640531527 + fieldHash + (num &lt;&lt; 6) + (num &gt;&gt; 2), so every earlier
    /// result feeds the next and swapping two field values usually changes the hash.
    /// </summary>
    public int GetHashCode(IEqualityComparer comp) {
        if (this != null) {
            int num = 0;
            // num is still 0 here, so the first step reduces to -1640531527 + the hash of Source.
            num = ((((((-1640531527 + LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<FSharpOption<int>>(comp, this.sourceIndex)) +
                ((num << 6))) + ((num >> 2))))));
            num = ((((((-1640531527 + LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<FSharpOption<string>>(comp, this.fieldNameOption)) +
                ((num << 6))) + ((num >> 2))))));
            // Hashes Kind through its own comparer-aware method, so the case tag and wrapped value
            // both take part.
            num = ((((((-1640531527 + this.eventKind.GetHashCode(comp)) + ((num << 6))) + ((num >> 2))))));
            return num;
        } else {
            return 0;
        }
    }
    /// <summary>
    /// Uses F#'s generic equality comparer so equal records by Equals also share a hash.
    /// </summary>
    public sealed override int GetHashCode() { return GetHashCode(LanguagePrimitives.GenericEqualityComparer); }
    /// <summary>
    /// Checks fields in order and stops at the first mismatch: Kind, then FieldName, then Source.
    /// The caller's comparer is passed to every step.
    /// </summary>
    public bool Equals(OutlineTriggerEventInfo obj, IEqualityComparer comp) {
        if (this != null) {
            if (obj != null) {
                if (this.eventKind.Equals(obj.eventKind, comp)) {
                    if (LanguagePrimitives.HashCompare
                            .GenericEqualityWithComparerIntrinsic<FSharpOption<string>>(comp, this.fieldNameOption, obj.fieldNameOption)) {
                        return LanguagePrimitives
                            .HashCompare.GenericEqualityWithComparerIntrinsic<FSharpOption<int>>(
                                comp, this.sourceIndex, obj.sourceIndex);
                    } else {
                        return false;
                    }
                } else {
                    return false;
                }
            } else {
                return false;
            }
        } else {
            if (!(obj is null)) {
                return false;
            } else {
                return true;
            }
        }
    }
    /// <summary>
    /// Returns false for null or a non-record argument before the typed overload runs.
    /// </summary>
    public bool Equals(object obj, IEqualityComparer comp) { var other = obj as OutlineTriggerEventInfo; return other != null && Equals(other, comp); }
    /// <summary>
    /// Structural equality over all three fields; a null receiver equals only a null argument.
    /// </summary>
    public bool Equals(OutlineTriggerEventInfo obj) {
        if (this != null) {
            if (obj != null) {
                // Delegates to the union's typed Equals, which needs the same case and equal
                // wrapped values.
                if (this.eventKind.Equals(obj.eventKind)) {
                    // Uses F#'s equivalence-relation equality for the options: None equals only
                    // None, and two Some values are equal when their contents are.
                    if (LanguagePrimitives
                            .HashCompare.GenericEqualityERIntrinsic<FSharpOption<string>>(this.fieldNameOption, obj.fieldNameOption)) {
                        return LanguagePrimitives
                            .HashCompare.GenericEqualityERIntrinsic<FSharpOption<int>>(
                                this.sourceIndex, obj.sourceIndex);
                    } else {
                        return false;
                    }
                } else {
                    return false;
                }
            } else {
                return false;
            }
        } else {
            if (!(obj is null)) {
                return false;
            } else {
                return true;
            }
        }
    }
    /// <summary>
    /// Object overload used by collections; it yields false for null or another type and otherwise
    /// matches the typed Equals.
    /// </summary>
    public sealed override bool Equals(object obj) { var other = obj as OutlineTriggerEventInfo; return other != null && Equals(other); }
}
}
