/*
 * Models one item of a fast tab layout as a tagged value with four cases: a single LayoutField, an
 * optionally captioned subgroup of fields, a named part with an optional related page, and a grid
 * of cells. Each case is a nested subclass that passes a fixed integer tag to the shared base
 * constructor. Callers create items through the static NewX factories, test the case with the IsX
 * properties or Tag, and then cast to the nested class to read its data. Equality, ordering and
 * hashing all switch on the case first and then compare the payload in a fixed order, handing
 * lists, options and LayoutField values to FSharp.Core's generic comparers. Text output, for both
 * ToString and the debugger display, goes through the FSharp.Core "%A" printf formatter.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core.CompilerServices;
namespace Vallavan.Services
{
    namespace WorkspaceQuery
    {
        /// <summary>
        /// Abstract base for the four cases. Its constructor is internal, so code outside this
        /// assembly cannot add new cases, and each nested subclass passes its own tag.
        /// RequireQualifiedAccess makes F# callers write FastTabItem.Field rather than a bare
        /// Field. Because the IComparable and IStructural interfaces are implemented, instances can
        /// be sorted and used as keys by value rather than by reference.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.SumType)]
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [DebuggerDisplay("{__DebugDisplay(),nq}")]
        [RequireQualifiedAccess]
        public abstract class FastTabItem : 
            IEquatable<FastTabItem>, 
            IStructuralEquatable, 
            IComparable<FastTabItem>, 
            IComparable, 
            IStructuralComparable
        {
            /// <summary>
            /// Case discriminator that the constructor sets once and never changes: 0 is Field, 1
            /// SubGroup, 2 Part, 3 Grid. Every IsX test reads it, and the ordering between cases in
            /// CompareTo follows these values.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly int _tag;
            /// <summary>
            /// DynamicDependency tells the trimmer to keep the fields, nested types and properties
            /// of FastTabItem, which reflection-based code such as the "%A" printer reads at run
            /// time. The nested classes supply the tag, and it decides which branch every equality,
            /// hash and comparison method takes.
            /// </summary>
            [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicNestedTypes | DynamicallyAccessedMemberTypes.NonPublicNestedTypes | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(FastTabItem))]
            [DebuggerNonUserCode]
            internal FastTabItem(int _tag)
            {
                this._tag = _tag;
            }
        
            /// <summary>
            /// Factory for tag 0. It wraps the given LayoutField as-is in a Field instance and does
            /// not copy or check it.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
            [DebuggerNonUserCode]
            public static FastTabItem NewField(LayoutField item)
            {return new FastTabItem.Field(item);}
            /// <summary>
            /// True only for instances built by NewField or the Field constructor. Cast to
            /// FastTabItem.Field after this test to read Item.
            /// </summary>
            [DebuggerNonUserCode]
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public bool IsField
            {
                [DebuggerNonUserCode]
                get
                {
                    return _tag == 0;
                }
            }
            /// <summary>
            /// Factory for tag 1. FSharp.Core represents a None caption as a null FSharpOption
            /// reference, so a null caption here means "no caption" rather than an error. The field
            /// list is stored as given.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.UnionCase, 1)]
            [DebuggerNonUserCode]
            public static FastTabItem NewSubGroup(FSharpOption<string> _caption, FSharpList<LayoutField> _fields)
            {return new FastTabItem.SubGroup(_caption, _fields);}
            /// <summary>
            /// True only for SubGroup instances. Cast to FastTabItem.SubGroup to read caption and
            /// fields.
            /// </summary>
            [DebuggerNonUserCode]
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public bool IsSubGroup
            {
                [DebuggerNonUserCode]
                get
                {
                    return _tag == 1;
                }
            }
            /// <summary>
            /// Factory for tag 2. The name is a plain string rather than an option, and no check is
            /// made. The equality and hash methods below tolerate a null name: string.Equals treats
            /// two nulls as equal, and the hash uses 0 for null.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.UnionCase, 2)]
            [DebuggerNonUserCode]
            public static FastTabItem NewPart(string _name, FSharpOption<string> _relatedPage)
            {return new FastTabItem.Part(_name, _relatedPage);}
            /// <summary>
            /// True only for Part instances. Cast to FastTabItem.Part to read name and relatedPage.
            /// </summary>
            [DebuggerNonUserCode]
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public bool IsPart
            {
                [DebuggerNonUserCode]
                get
                {
                    return _tag == 2;
                }
            }
            /// <summary>
            /// Factory for tag 3. It stores the cell list without copying it. FSharpList is
            /// immutable, so the grid cannot be changed afterwards through the list.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.UnionCase, 3)]
            [DebuggerNonUserCode]
            public static FastTabItem NewGrid(FSharpList<LayoutField> _cells)
            {return new FastTabItem.Grid(_cells);}
            /// <summary>
            /// True only for Grid instances. Cast to FastTabItem.Grid to read cells.
            /// </summary>
            [DebuggerNonUserCode]
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public bool IsGrid
            {
                [DebuggerNonUserCode]
                get
                {
                    return _tag == 3;
                }
            }
            /// <summary>
            /// Exposes the raw discriminator so callers can switch on an integer. The values match
            /// the case indexes in the CompilationMapping attributes on the factories, from 0 for
            /// Field to 3 for Grid.
            /// </summary>
            [DebuggerNonUserCode]
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public int Tag
            {
                [DebuggerNonUserCode]
                get
                {
                    return _tag;
                }
            }
            /// <summary>
            /// Backs the DebuggerDisplay attribute on the base class and every case class. It
            /// formats with a different "%A" format string from ToString, so the debugger text can
            /// differ from ToString output.
            /// </summary>
            [SpecialName]
            [DebuggerNonUserCode]
            internal object __DebugDisplay()
            {
                return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<FastTabItem, string>>(new PrintfFormat<FSharpFunc<FastTabItem, string>, Unit, string, string, string>("%+0.8A")).Invoke(this);
            }
            /// <summary>
            /// Builds the string with FSharp.Core's structured "%+A" formatting. This shows the
            /// case name followed by its payload, for example a Part with its name and relatedPage,
            /// and it recurses into LayoutField and list contents.
            /// </summary>
            public override string ToString()
            {
                return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<FastTabItem, string>>(new PrintfFormat<FSharpFunc<FastTabItem, string>, Unit, string, string, FastTabItem>("%+A")).Invoke(this);
            }
            /// <summary>
            /// Orders items first by case, Field &lt; SubGroup &lt; Part &lt; Grid, and only for
            /// two items of the same case by their payload. Any item sorts after null, so this
            /// method returns 1 for a null argument. Payloads are compared with FSharp.Core's
            /// GenericComparer, so nested lists and options use structural ordering. Example: a
            /// Part compared with a Grid passes the Field, SubGroup and Part tests on obj, none of
            /// which match, and returns -1.
            /// </summary>
            public int CompareTo(FastTabItem obj)
            {
                if (obj == null)
                {
                    return 1;
                }
                // Field is the lowest case, so a Field placed against any other case is always
                // smaller.
                if (IsField)
                {
                    if (obj.IsField)
                    {
                        // The casts cannot fail here: the tag checks above guarantee both sides
                        // are Field instances.
                        FastTabItem.Field other = (Field)(object)this;
                        FastTabItem.Field other_1 = (Field)(object)obj;
                        // Passing the generic comparer lets LayoutField's own structural
                        // comparison order its contents.
                        IComparer comparer = LanguagePrimitives.GenericComparer;
                        LayoutField item = other.item;
                        LayoutField item_1 = other_1.item;
                        return item.CompareTo(item_1, comparer);
                    }
                    else
                    {
                        return - 1;
                    }
                }
                else
                {
                    // SubGroup sorts above Field and below Part and Grid. Only another SubGroup
                    // reaches the payload comparison.
                    if (IsSubGroup)
                    {
                        if (obj.IsField)
                        {
                            return 1;
                        }
                        else
                        {
                            if (obj.IsSubGroup)
                            {
                                FastTabItem.SubGroup other_2 = (SubGroup)(object)this;
                                FastTabItem.SubGroup other_3 = (SubGroup)(object)obj;
                                {
                                    // Captions are compared first. Under FSharp.Core ordering None
                                    // sorts before any Some, so an uncaptioned subgroup comes
                                    // before a captioned one whatever their fields are.
                                    int num = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<string>>(LanguagePrimitives.GenericComparer, other_2._caption, other_3._caption);
                                    // A nonzero caption result decides the order, and the field
                                    // lists are never walked. Only equal captions fall through to
                                    // the list comparison.
                                    if (num != 0)
                                    {
                                        return num;
                                    }
                                    else
                                    {
                                        {
                                            IComparer comparer_1 = LanguagePrimitives.GenericComparer;
                                            // FSharpList compares element by element using
                                            // LayoutField ordering. If one list is a prefix of the
                                            // other, the shorter one sorts first, so [a] < [a; b].
                                            FSharpList<LayoutField> _fields = other_2._fields;
                                            FSharpList<LayoutField> _fields_1 = other_3._fields;
                                            return _fields.CompareTo(_fields_1, comparer_1);
                                        }
                                    }
                                }
                            }
                            else
                            {
                                return - 1;
                            }
                        }
                    }
                    else
                    {
                        // Part sorts above Field and SubGroup, so those two cases return 1, and
                        // below Grid, which returns -1.
                        if (IsPart)
                        {
                            if (obj.IsField)
                            {
                                return 1;
                            }
                            else
                            {
                                if (obj.IsSubGroup)
                                {
                                    return 1;
                                }
                                else
                                {
                                    if (obj.IsPart)
                                    {
                                        FastTabItem.Part other_4 = (Part)(object)this;
                                        FastTabItem.Part other_5 = (Part)(object)obj;
                                        {
                                            IComparer comparer_2 = LanguagePrimitives.GenericComparer;
                                            // Names are compared with string.CompareOrdinal, which
                                            // orders by character code and is case-sensitive and
                                            // culture-independent. For example, "Zeta" sorts
                                            // before "alpha" because 'Z' is 90 and 'a' is 97. The
                                            // result can be any signed value rather than just -1
                                            // or 1, so callers should test only its sign.
                                            int num_1 = string.CompareOrdinal(other_4._name, other_5._name);
                                            // The name is the primary key. relatedPage only breaks
                                            // ties between Parts with identical names.
                                            if (num_1 != 0)
                                            {
                                                return num_1;
                                            }
                                            else
                                            {
                                                // Tie-break on the optional related page. None sorts
                                                // before any Some, and two Some values compare their
                                                // strings through the generic comparer.
                                                return LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<string>>(LanguagePrimitives.GenericComparer, other_4._relatedPage, other_5._relatedPage);
                                            }
                                        }
                                    }
                                    else
                                    {
                                        return - 1;
                                    }
                                }
                            }
                        }
                        else
                        {
                            // By elimination this branch handles Grid, the last case. Every other
                            // case on the right-hand side is smaller, so those tests return 1.
                            if (obj.IsField)
                            {
                                return 1;
                            }
                            else
                            {
                                if (obj.IsSubGroup)
                                {
                                    return 1;
                                }
                                else
                                {
                                    if (obj.IsPart)
                                    {
                                        return 1;
                                    }
                                    else
                                    {
                                        if (obj.IsGrid)
                                        {
                                            // Both sides are Grids here, so the casts hold and the
                                            // cell lists are compared lexicographically, as in the
                                            // SubGroup fields comparison.
                                            FastTabItem.Grid other_6 = (Grid)(object)this;
                                            FastTabItem.Grid other_7 = (Grid)(object)obj;
                                            IComparer comparer_3 = LanguagePrimitives.GenericComparer;
                                            FSharpList<LayoutField> _cells = other_6._cells;
                                            FSharpList<LayoutField> _cells_1 = other_7._cells;
                                            return _cells.CompareTo(_cells_1, comparer_3);
                                        }
                                        else
                                        {
                                            // Reached only when obj carries none of the four tags.
                                            // No constructor in this type produces such a tag.
                                            return 0;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            /// <summary>
            /// Non-generic IComparable entry point. It casts directly, so an argument that is not a
            /// FastTabItem throws InvalidCastException, while null passes the cast and yields 1
            /// through the typed overload.
            /// </summary>
            public int CompareTo(object obj)
            {
                return CompareTo((FastTabItem)obj);
            }
            /// <summary>
            /// IStructuralComparable entry point. It uses the same case ordering as the typed
            /// CompareTo, but passes the caller's comparer into every payload comparison instead of
            /// GenericComparer. A custom comparer can therefore change how LayoutField values,
            /// lists and options order, although case order and Part names are fixed.
            /// </summary>
            public int CompareTo(object obj, IComparer comp)
            {
                // A direct cast, as in the non-generic overload, so a foreign type throws instead
                // of returning a result.
                FastTabItem other = (FastTabItem)obj;
                if (other == null)
                {
                    return 1;
                }
                // The Field case is still lowest. Only the payload comparer differs from the typed
                // overload.
                if (IsField)
                {
                    if (other.IsField)
                    {
                        FastTabItem.Field other_1 = (Field)(object)this;
                        FastTabItem.Field other_2 = (Field)(object)other;
                        LayoutField item = other_1.item;
                        LayoutField item_1 = other_2.item;
                        return item.CompareTo(item_1, comp);
                    }
                    else
                    {
                        return - 1;
                    }
                }
                else
                {
                    if (IsSubGroup)
                    {
                        if (other.IsField)
                        {
                            return 1;
                        }
                        else
                        {
                            if (other.IsSubGroup)
                            {
                                FastTabItem.SubGroup other_3 = (SubGroup)(object)this;
                                FastTabItem.SubGroup other_4 = (SubGroup)(object)other;
                                {
                                    // The caption comparison uses comp, so a structural comparer
                                    // supplied by the caller decides how Some values order.
                                    int num = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<string>>(comp, other_3._caption, other_4._caption);
                                    if (num != 0)
                                    {
                                        return num;
                                    }
                                    else
                                    {
                                        {
                                            FSharpList<LayoutField> _fields = other_3._fields;
                                            FSharpList<LayoutField> _fields_1 = other_4._fields;
                                            // The list comparison also receives comp, so each
                                            // LayoutField in the two lists is compared with the
                                            // caller's comparer.
                                            return _fields.CompareTo(_fields_1, comp);
                                        }
                                    }
                                }
                            }
                            else
                            {
                                return - 1;
                            }
                        }
                    }
                    else
                    {
                        if (IsPart)
                        {
                            if (other.IsField)
                            {
                                return 1;
                            }
                            else
                            {
                                if (other.IsSubGroup)
                                {
                                    return 1;
                                }
                                else
                                {
                                    if (other.IsPart)
                                    {
                                        FastTabItem.Part other_5 = (Part)(object)this;
                                        FastTabItem.Part other_6 = (Part)(object)other;
                                        {
                                            // Part names always use ordinal comparison, whatever
                                            // comp is. Only relatedPage goes through the supplied
                                            // comparer.
                                            int num_1 = string.CompareOrdinal(other_5._name, other_6._name);
                                            if (num_1 != 0)
                                            {
                                                return num_1;
                                            }
                                            else
                                            {
                                                return LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<string>>(comp, other_5._relatedPage, other_6._relatedPage);
                                            }
                                        }
                                    }
                                    else
                                    {
                                        return - 1;
                                    }
                                }
                            }
                        }
                        else
                        {
                            // Grid branch: every other case ranks lower and returns 1. Two Grids
                            // compare their cells with comp.
                            if (other.IsField)
                            {
                                return 1;
                            }
                            else
                            {
                                if (other.IsSubGroup)
                                {
                                    return 1;
                                }
                                else
                                {
                                    if (other.IsPart)
                                    {
                                        return 1;
                                    }
                                    else
                                    {
                                        if (other.IsGrid)
                                        {
                                            FastTabItem.Grid other_7 = (Grid)(object)this;
                                            FastTabItem.Grid other_8 = (Grid)(object)other;
                                            FSharpList<LayoutField> _cells = other_7._cells;
                                            FSharpList<LayoutField> _cells_1 = other_8._cells;
                                            return _cells.CompareTo(_cells_1, comp);
                                        }
                                        else
                                        {
                                            // As in the typed overload, only an item with an
                                            // unexpected tag reaches this.
                                            return 0;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            /// <summary>
            /// Starts from the case tag as a seed and folds each payload hash into it with h =
            /// -1640531527 + (x + (h &lt;&lt; 6) + (h &gt;&gt; 2)). Equal payloads in different
            /// cases therefore still get different seeds. Field example: with seed 0 and an item
            /// hash of 10, h = -1640531527 + (10 + 0 + 0) = -1640531517.
            /// </summary>
            public int GetHashCode(IEqualityComparer comp)
            {
                if (IsField)
                {
                    FastTabItem.Field other = (Field)(object)this;
                    // Seed 0 is the Field tag. Both shifts of 0 are 0, so the result is the
                    // constant plus the item's hash.
                    int _tag = 0;
                    _tag = -1640531527 + (other.item.GetHashCode(comp) + ((_tag << 6) + (_tag >> 2)));
                    return _tag;
                }
                else
                {
                    if (IsSubGroup)
                    {
                        FastTabItem.SubGroup other_1 = (SubGroup)(object)this;
                        // Seed 1: (1 << 6) + (1 >> 2) = 64 + 0 = 64, so the first step gives
                        // -1640531527 + fieldsHash + 64.
                        int _tag_1 = 1;
                        // The fields are mixed in before the caption, which is the reverse of the
                        // comparison order. Changing either order changes every SubGroup hash
                        // value.
                        _tag_1 = -1640531527 + (other_1._fields.GetHashCode(comp) + ((_tag_1 << 6) + (_tag_1 >> 2)));
                        _tag_1 = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<FSharpOption<string>>(comp, other_1._caption) + ((_tag_1 << 6) + (_tag_1 >> 2)));
                        return _tag_1;
                    }
                    else
                    {
                        if (IsPart)
                        {
                            FastTabItem.Part other_2 = (Part)(object)this;
                            // Seed 2 contributes (2 << 6) + (2 >> 2) = 128. relatedPage is mixed
                            // first, and then the name.
                            int _tag_2 = 2;
                            _tag_2 = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<FSharpOption<string>>(comp, other_2._relatedPage) + ((_tag_2 << 6) + (_tag_2 >> 2)));
                            // The name is hashed with string.GetHashCode rather than comp, and
                            // null contributes 0. String hash codes can differ between process
                            // runs on modern .NET, so these values should not be persisted.
                            _tag_2 = -1640531527 + (((other_2._name == null) ? 0 : other_2._name.GetHashCode()) + ((_tag_2 << 6) + (_tag_2 >> 2)));
                            return _tag_2;
                        }
                        else
                        {
                            if (IsGrid)
                            {
                                FastTabItem.Grid other_3 = (Grid)(object)this;
                                // Seed 3 contributes (3 << 6) + (3 >> 2) = 192 + 0 = 192 before
                                // the cells hash is added.
                                int _tag_3 = 3;
                                _tag_3 = -1640531527 + (other_3._cells.GetHashCode(comp) + ((_tag_3 << 6) + (_tag_3 >> 2)));
                                return _tag_3;
                            }
                            else
                            {
                                // An item with an unknown tag hashes to 0.
                                return 0;
                            }
                        }
                    }
                }
            }
            /// <summary>
            /// Sealed, so every case hashes through the single case switch above, using
            /// FSharp.Core's generic equality comparer for LayoutField values, lists and options.
            /// </summary>
            public sealed override int GetHashCode()
            {
                return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
            }
            /// <summary>
            /// IStructuralEquatable equality: false for null or a different case, otherwise a
            /// field-by-field comparison using the caller's comparer. Part names always compare
            /// ordinally and case-sensitively, whatever comp is.
            /// </summary>
            public bool Equals(FastTabItem obj, IEqualityComparer comp)
            {
                if (obj == null)
                {
                    return false;
                }
                if (IsField)
                {
                    if (obj.IsField)
                    {
                        FastTabItem.Field other = (Field)(object)this;
                        FastTabItem.Field other_1 = (Field)(object)obj;
                        LayoutField item = other.item;
                        LayoutField item_1 = other_1.item;
                        // Delegates to LayoutField's own comparer-aware Equals.
                        return item.Equals(item_1, comp);
                    }
                    else
                    {
                        return false;
                    }
                }
                else
                {
                    if (IsSubGroup)
                    {
                        if (obj.IsField)
                        {
                            return false;
                        }
                        else
                        {
                            if (obj.IsSubGroup)
                            {
                                FastTabItem.SubGroup other_2 = (SubGroup)(object)this;
                                FastTabItem.SubGroup other_3 = (SubGroup)(object)obj;
                                // Captions are tested first, and a mismatch returns false without
                                // walking the field lists.
                                if (LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FSharpOption<string>>(comp, other_2._caption, other_3._caption))
                                {
                                    FSharpList<LayoutField> _fields = other_2._fields;
                                    FSharpList<LayoutField> _fields_1 = other_3._fields;
                                    // List equality needs the same length and pairwise equal
                                    // fields under comp.
                                    return _fields.Equals(_fields_1, comp);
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
                    }
                    else
                    {
                        if (IsPart)
                        {
                            if (obj.IsField)
                            {
                                return false;
                            }
                            else
                            {
                                if (obj.IsSubGroup)
                                {
                                    return false;
                                }
                                else
                                {
                                    if (obj.IsPart)
                                    {
                                        FastTabItem.Part other_4 = (Part)(object)this;
                                        FastTabItem.Part other_5 = (Part)(object)obj;
                                        // Static string.Equals is ordinal and case-sensitive and
                                        // treats two null names as equal, so null names cannot
                                        // throw here.
                                        if (string.Equals(other_4._name, other_5._name))
                                        {
                                            // With equal names, the result rests on relatedPage:
                                            // None equals only None, and two Somes compare their
                                            // strings.
                                            return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FSharpOption<string>>(comp, other_4._relatedPage, other_5._relatedPage);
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
                            }
                        }
                        else
                        {
                            if (obj.IsField)
                            {
                                return false;
                            }
                            else
                            {
                                if (obj.IsSubGroup)
                                {
                                    return false;
                                }
                                else
                                {
                                    if (obj.IsPart)
                                    {
                                        return false;
                                    }
                                    else
                                    {
                                        if (obj.IsGrid)
                                        {
                                            // Both are Grids here, so equality means equal-length
                                            // cell lists with pairwise equal cells.
                                            FastTabItem.Grid other_6 = (Grid)(object)this;
                                            FastTabItem.Grid other_7 = (Grid)(object)obj;
                                            FSharpList<LayoutField> _cells = other_6._cells;
                                            FSharpList<LayoutField> _cells_1 = other_7._cells;
                                            return _cells.Equals(_cells_1, comp);
                                        }
                                        else
                                        {
                                            return false;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            /// <summary>
            /// Uses "as" rather than a cast, so a null or foreign argument returns false rather
            /// than throwing, which differs from CompareTo(object).
            /// </summary>
            public bool Equals(object obj, IEqualityComparer comp)
            {
                FastTabItem other = obj as FastTabItem;
                if (other != null)
                {
                    return Equals(other, comp);
                }
                return false;
            }
            /// <summary>
            /// Typed IEquatable equality with the same case and field order as the comparer-based
            /// overload, but payloads use FSharp.Core's ER equality helpers, the form FSharp.Core
            /// uses for Object.Equals, instead of a passed-in comparer.
            /// </summary>
            public bool Equals(FastTabItem obj)
            {
                if (obj == null)
                {
                    return false;
                }
                if (IsField)
                {
                    if (obj.IsField)
                    {
                        FastTabItem.Field other = (Field)(object)this;
                        FastTabItem.Field other_1 = (Field)(object)obj;
                        // The Field case calls LayoutField's typed Equals directly.
                        return other.item.Equals(other_1.item);
                    }
                    else
                    {
                        return false;
                    }
                }
                else
                {
                    if (IsSubGroup)
                    {
                        if (obj.IsField)
                        {
                            return false;
                        }
                        else
                        {
                            if (obj.IsSubGroup)
                            {
                                FastTabItem.SubGroup other_2 = (SubGroup)(object)this;
                                FastTabItem.SubGroup other_3 = (SubGroup)(object)obj;
                                // Caption equality is checked before the possibly long field list
                                // is compared.
                                if (LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpOption<string>>(other_2._caption, other_3._caption))
                                {
                                    return LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpList<LayoutField>>(other_2._fields, other_3._fields);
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
                    }
                    else
                    {
                        if (IsPart)
                        {
                            if (obj.IsField)
                            {
                                return false;
                            }
                            else
                            {
                                if (obj.IsSubGroup)
                                {
                                    return false;
                                }
                                else
                                {
                                    if (obj.IsPart)
                                    {
                                        FastTabItem.Part other_4 = (Part)(object)this;
                                        FastTabItem.Part other_5 = (Part)(object)obj;
                                        // The name check is ordinal and null-tolerant, as in the
                                        // comparer overload.
                                        if (string.Equals(other_4._name, other_5._name))
                                        {
                                            return LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpOption<string>>(other_4._relatedPage, other_5._relatedPage);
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
                            }
                        }
                        else
                        {
                            if (obj.IsField)
                            {
                                return false;
                            }
                            else
                            {
                                if (obj.IsSubGroup)
                                {
                                    return false;
                                }
                                else
                                {
                                    if (obj.IsPart)
                                    {
                                        return false;
                                    }
                                    else
                                    {
                                        if (obj.IsGrid)
                                        {
                                            FastTabItem.Grid other_6 = (Grid)(object)this;
                                            FastTabItem.Grid other_7 = (Grid)(object)obj;
                                            // Grid equality compares the two cell lists
                                            // structurally.
                                            return LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpList<LayoutField>>(other_6._cells, other_7._cells);
                                        }
                                        else
                                        {
                                            return false;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            /// <summary>
            /// Sealed object override. Null or a non-FastTabItem gives false, and anything else
            /// goes to the typed Equals, so collections see the same structural equality.
            /// </summary>
            public sealed override bool Equals(object obj)
            {
                FastTabItem other = obj as FastTabItem;
                if (other != null)
                {
                    return Equals(other);
                }
                return false;
            }
            /// <summary>
            /// Case with tag 0 holding a single LayoutField. Its constructor is internal, so code
            /// outside this assembly builds it through FastTabItem.NewField.
            /// </summary>
            [Serializable]
            [SpecialName]
            [DebuggerTypeProxy(typeof(FastTabItem.FieldDebugView))]
            [DebuggerDisplay("{__DebugDisplay(),nq}")]
            public class Field : FastTabItem
            {
                /// <summary>
                /// The payload, set once in the constructor. The base class's equality, ordering
                /// and hashing read it directly.
                /// </summary>
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal readonly LayoutField item;
                [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(FastTabItem))]
                [DebuggerNonUserCode]
                internal Field(LayoutField item) : base(0)
                {
                    this.item = item;
                }
                [CompilationMapping(SourceConstructFlags.Field, 0, 0)]
                [DebuggerNonUserCode]
                public LayoutField Item
                {
                    [DebuggerNonUserCode]
                    get
                    {
                        return item;
                    }
                }
            }
            /// <summary>
            /// Case with tag 1: an optional caption plus an immutable list of LayoutField values.
            /// Comparison looks at the caption before the fields, and hashing mixes the fields
            /// first.
            /// </summary>
            [Serializable]
            [SpecialName]
            [DebuggerTypeProxy(typeof(FastTabItem.SubGroupDebugView))]
            [DebuggerDisplay("{__DebugDisplay(),nq}")]
            public class SubGroup : FastTabItem
            {
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal readonly FSharpOption<string> _caption;
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal readonly FSharpList<LayoutField> _fields;
                [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(FastTabItem))]
                [DebuggerNonUserCode]
                internal SubGroup(FSharpOption<string> _caption, FSharpList<LayoutField> _fields) : base(1)
                {
                    this._caption = _caption;
                    this._fields = _fields;
                }
                [CompilationMapping(SourceConstructFlags.Field, 1, 0)]
                [DebuggerNonUserCode]
                public FSharpOption<string> caption
                {
                    [DebuggerNonUserCode]
                    get
                    {
                        return _caption;
                    }
                }
                [CompilationMapping(SourceConstructFlags.Field, 1, 1)]
                [DebuggerNonUserCode]
                public FSharpList<LayoutField> fields
                {
                    [DebuggerNonUserCode]
                    get
                    {
                        return _fields;
                    }
                }
            }
            /// <summary>
            /// Case with tag 2: a required name string and an optional related page. The name is
            /// the primary sort and equality key.
            /// </summary>
            [Serializable]
            [SpecialName]
            [DebuggerTypeProxy(typeof(FastTabItem.PartDebugView))]
            [DebuggerDisplay("{__DebugDisplay(),nq}")]
            public class Part : FastTabItem
            {
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal readonly string _name;
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal readonly FSharpOption<string> _relatedPage;
                [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(FastTabItem))]
                [DebuggerNonUserCode]
                internal Part(string _name, FSharpOption<string> _relatedPage) : base(2)
                {
                    this._name = _name;
                    this._relatedPage = _relatedPage;
                }
                [CompilationMapping(SourceConstructFlags.Field, 2, 0)]
                [DebuggerNonUserCode]
                public string name
                {
                    [DebuggerNonUserCode]
                    get
                    {
                        return _name;
                    }
                }
                [CompilationMapping(SourceConstructFlags.Field, 2, 1)]
                [DebuggerNonUserCode]
                public FSharpOption<string> relatedPage
                {
                    [DebuggerNonUserCode]
                    get
                    {
                        return _relatedPage;
                    }
                }
            }
            /// <summary>
            /// Case with tag 3 holding an immutable list of cells, which is compared, equated and
            /// hashed as a whole list.
            /// </summary>
            [Serializable]
            [SpecialName]
            [DebuggerTypeProxy(typeof(FastTabItem.GridDebugView))]
            [DebuggerDisplay("{__DebugDisplay(),nq}")]
            public class Grid : FastTabItem
            {
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal readonly Microsoft.FSharp.Collections.FSharpList<LayoutField> _cells;
                [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(FastTabItem))]
                [DebuggerNonUserCode]
                internal Grid(FSharpList<LayoutField> _cells) : base(3)
                {
                    this._cells = _cells;
                }
                [CompilationMapping(SourceConstructFlags.Field, 3, 0)]
                [DebuggerNonUserCode]
                public FSharpList<LayoutField> cells
                {
                    [DebuggerNonUserCode]
                    get
                    {
                        return _cells;
                    }
                }
            }
            /// <summary>
            /// Debugger proxy for Field. The debugger shows its Item property in place of the raw
            /// object, which hides the inherited tag and other internal members.
            /// </summary>
            [SpecialName]
            internal class FieldDebugView
            {
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal FastTabItem.Field _obj;
                [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(FastTabItem))]
                [DebuggerNonUserCode]
                public FieldDebugView(FastTabItem.Field obj)
                {
                    _obj = obj;
                }
                [CompilationMapping(SourceConstructFlags.Field, 0, 0)]
                [DebuggerNonUserCode]
                public LayoutField Item
                {
                    [DebuggerNonUserCode]
                    get
                    {
                        return _obj.item;
                    }
                }
            }
            /// <summary>
            /// Debugger proxy for SubGroup, showing only caption and fields.
            /// </summary>
            [SpecialName]
            internal class SubGroupDebugView
            {
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal FastTabItem.SubGroup _obj;
                [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(FastTabItem))]
                [DebuggerNonUserCode]
                public SubGroupDebugView(FastTabItem.SubGroup obj)
                {
                    _obj = obj;
                }
                [CompilationMapping(SourceConstructFlags.Field, 1, 0)]
                [DebuggerNonUserCode]
                public FSharpOption<string> caption
                {
                    [DebuggerNonUserCode]
                    get
                    {
                        return _obj._caption;
                    }
                }
                [CompilationMapping(SourceConstructFlags.Field, 1, 1)]
                [DebuggerNonUserCode]
                public FSharpList<LayoutField> fields
                {
                    [DebuggerNonUserCode]
                    get
                    {
                        return _obj._fields;
                    }
                }
            }
            /// <summary>
            /// Debugger proxy for Part, showing only name and relatedPage.
            /// </summary>
            [SpecialName]
            internal class PartDebugView
            {
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal FastTabItem.Part _obj;
                [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(FastTabItem))]
                [DebuggerNonUserCode]
                public PartDebugView(FastTabItem.Part obj)
                {
                    _obj = obj;
                }
                [CompilationMapping(SourceConstructFlags.Field, 2, 0)]
                [DebuggerNonUserCode]
                public string name
                {
                    [DebuggerNonUserCode]
                    get
                    {
                        return _obj._name;
                    }
                }
                [CompilationMapping(SourceConstructFlags.Field, 2, 1)]
                [DebuggerNonUserCode]
                public FSharpOption<string> relatedPage
                {
                    [DebuggerNonUserCode]
                    get
                    {
                        return _obj._relatedPage;
                    }
                }
            }
            /// <summary>
            /// Debugger proxy for Grid, showing only the cell list.
            /// </summary>
            [SpecialName]
            internal class GridDebugView
            {
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal FastTabItem.Grid _obj;
                [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(FastTabItem))]
                [DebuggerNonUserCode]
                public GridDebugView(FastTabItem.Grid obj)
                {
                    _obj = obj;
                }
                [CompilationMapping(SourceConstructFlags.Field, 3, 0)]
                [DebuggerNonUserCode]
                public FSharpList<LayoutField> cells
                {
                    [DebuggerNonUserCode]
                    get
                    {
                        return _obj._cells;
                    }
                }
            }
        }
    }
}
