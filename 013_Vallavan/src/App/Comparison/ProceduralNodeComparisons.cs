/*
 * Gives ProceduralNode and ProceduralNodeProperty values an ordering, an equality and a hash built
 * from their fields, plus accessors that pull out one property case's payload. Nodes are ordered
 * lexicographically: label first, then the properties array, parent id, inbound flow ids and
 * outbound flow ids, and the first field that differs decides. Property methods switch on the
 * union tag. Tags 0 to 4 map to Id, Name, No, LocalKey and ProcedureKind, and every other tag is
 * handled as CommitBehavior. Each comparison and equality comes in a default form and a form that
 * passes a caller-supplied comparer down into the field comparisons, and hashing treats each case
 * the same way equality does.
 */
using System;
using System.Collections.Immutable;
using Microsoft.FSharp.Core;
using Vallavan.Graph;
using Vallavan.Graph.Procedural;

namespace App.Comparison {

    static class ProceduralNodeComparisons {

        /// <summary>
        /// Returns a negative, zero or positive value ordering two nodes with the F# generic
        /// comparer. A later field is consulted only when every earlier field ties, so two nodes
        /// with equal labels and properties are ordered by parentId, then by inbound and then
        /// outbound flow ids. The unit argument carries no data.
        /// </summary>
        internal static int CompareNodes(ProceduralNode @this, ProceduralNode obj, Unit unitVar) {
            int num = 0;
            var comparer = LanguagePrimitives.GenericComparer;
            ProceduralNodeLabel left = @this.nodeLabel;
            ProceduralNodeLabel right = obj.nodeLabel;
            // Labels are ordered by their underlying integer value. This form yields exactly -1, 0
            // or 1 and, unlike subtracting one value from the other, cannot overflow. For left 3
            // and right 1 it gives 1 - 0 = 1.
            num = ((int) left > (int) right ? 1 : 0) - ((int) left < (int) right ? 1 : 0);
            // Any nonzero result ends the comparison here; the remaining fields only break ties.
            if (num < 0)
                return num;
            else if (num > 0)
                return num;
            else {
                // Reached only when the labels are equal; the whole properties array is handed to
                // the generic comparer and its result decides the order.
                num = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<ImmutableArray<ProceduralNodeProperty>>(LanguagePrimitives.GenericComparer, @this.nodeProperties, obj.nodeProperties);
                if (num < 0)
                    return num;
                else if (num > 0)
                    return num;
                else {
                    // Reached only when label and properties both tie; the optional parent ids are
                    // compared next.
                    num = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<int>>(LanguagePrimitives.GenericComparer, @this.parentId, obj.parentId);
                    if (num < 0)
                        return num;
                    else if (num > 0)
                        return num;
                    else {
                        // Inbound flow ids break the tie next, and the outbound flow ids in the
                        // final branch are the last field, so a zero from that step means all five
                        // fields compared equal.
                        num = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<ImmutableArray<int>>(LanguagePrimitives.GenericComparer, @this.inboundFlowIds, obj.inboundFlowIds);
                        if (num < 0)
                            return num;
                        else if (num > 0)
                            return num;
                        else
                            return LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<ImmutableArray<int>>(LanguagePrimitives.GenericComparer, @this.outboundFlowIds, obj.outboundFlowIds);
                    }
                }
            }
        }


        /// <summary>
        /// Same five-step lexicographic order as CompareNodes, but every field comparison after the
        /// label uses the caller's comparer comp instead of the generic one. A structural
        /// comparison started elsewhere therefore keeps its comparer all the way down into the
        /// properties, parent id and flow id arrays.
        /// </summary>
        internal static int CompareNodesWithComparer(System.Collections.IComparer comp, ProceduralNode @this, ProceduralNode objTemp, Unit unitVar) {
            int num = 0;
            ProceduralNodeLabel left = @this.nodeLabel;
            ProceduralNodeLabel right = objTemp.nodeLabel;
            // The label step ignores comp: labels are always ordered by integer value with the
            // overflow-free sign form.
            num = ((int) left > (int) right ? 1 : 0) - ((int) left < (int) right ? 1 : 0);
            if (num < 0)
                return num;
            else if (num > 0)
                return num;
            else {
                // From here on each field goes through comp, and a nonzero result returns at once.
                num = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<ImmutableArray<ProceduralNodeProperty>>(comp, @this.nodeProperties, objTemp.nodeProperties);
                if (num < 0)
                    return num;
                else if (num > 0)
                    return num;
                else {
                    num = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<int>>(comp, @this.parentId, objTemp.parentId);
                    if (num < 0)
                        return num;
                    else if (num > 0)
                        return num;
                    else {
                        // Inbound, then outbound flow ids are compared through comp. The outbound
                        // result is returned as it stands.
                        num = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<ImmutableArray<int>>(comp, @this.inboundFlowIds, objTemp.inboundFlowIds);
                        if (num < 0)
                            return num;
                        else if (num > 0)
                            return num;
                        else
                            return LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<ImmutableArray<int>>(comp, @this.outboundFlowIds, objTemp.outboundFlowIds);
                    }
                }
            }
        }


        internal static int CompareProperties(ProceduralNodeProperty @this, ProceduralNodeProperty obj, Unit unitVar) {
            switch (@this.Tag) {
                case 0: {
                    var id = (ProceduralNodeProperty.Id) @this;
                    ProceduralNodeProperty.Id id2 = (ProceduralNodeProperty.Id) obj;
                    var id1 = id.item;
                    Guid id2_1 = id2.item;
                    // Guid payloads are ordered by the F# generic comparer.
                    return LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<Guid>(LanguagePrimitives.GenericComparer, id1, id2_1);
                }

                case 1: {
                    var name = (ProceduralNodeProperty.Name) @this;
                    ProceduralNodeProperty.Name name2 = (ProceduralNodeProperty.Name) obj;
                    System.Collections.IComparer genericComparer = LanguagePrimitives.GenericComparer;
                    var name1 = name.item;
                    string text = name2.item;
                    // Names compare by UTF-16 code unit values with no culture rules, so "B" (66)
                    // sorts before "a" (97). The result is only a sign and is not limited to -1 or
                    // 1.
                    return string.CompareOrdinal(name1, text);
                }

                case 2: {
                    var no = (ProceduralNodeProperty.No) @this;
                    ProceduralNodeProperty.No no2 = (ProceduralNodeProperty.No) obj;
                    System.Collections.IComparer genericComparer2 = LanguagePrimitives.GenericComparer;
                    int num = no.item;
                    int num1 = no2.item;
                    // No payloads use the same overflow-free sign form as the node label. 7
                    // against 2 gives 1 - 0 = 1, and equal values give 0.
                    int num2 = ((num > num1) ? 1 : 0) - ((num < num1) ? 1 : 0);
                    return num2;
                }


                case 3: {
                    var localKey = (ProceduralNodeProperty.LocalKey) @this;
                    ProceduralNodeProperty.LocalKey localKey2 = (ProceduralNodeProperty.LocalKey) obj;
                    System.Collections.IComparer genericComparer3 = LanguagePrimitives.GenericComparer;
                    int num3 = localKey.item;
                    int num4 = localKey2.item;
                    // LocalKey payloads are ordered exactly like No payloads, by plain integer
                    // value.
                    int num5 = ((num3 > num4) ? 1 : 0) - ((num3 < num4) ? 1 : 0);
                    return num5;
                }

                case 4: {
                    var procedureKind = (ProceduralNodeProperty.ProcedureKind) @this;
                    ProceduralNodeProperty.ProcedureKind procedureKind2 = (ProceduralNodeProperty.ProcedureKind) obj;
                    System.Collections.IComparer genericComparer4 = LanguagePrimitives.GenericComparer;
                    ProcedureKind procedureKind1 = procedureKind.item;
                    ProcedureKind procedureKind2_1 = procedureKind2.item;
                    // ProcedureKind payloads defer to their own structural CompareTo, given the
                    // generic comparer.
                    return procedureKind1.CompareTo(procedureKind2_1, genericComparer4);
                }

                // Tag 5, and any tag that is not 0 to 4, lands here and is treated as
                // CommitBehavior.
                default: {
                    var commitBehavior = (ProceduralNodeProperty.CommitBehavior) @this;
                    ProceduralNodeProperty.CommitBehavior commitBehavior2 = (ProceduralNodeProperty.CommitBehavior) obj;
                    System.Collections.IComparer genericComparer5 = LanguagePrimitives.GenericComparer;
                    CommitBehavior commitBehavior1 = commitBehavior.item;
                    CommitBehavior commitBehavior2_1 = commitBehavior2.item;
                    return commitBehavior1.CompareTo(commitBehavior2_1, genericComparer5);
                }
            }
        }


        internal static int ComparePropertiesWithComparer(System.Collections.IComparer comp, ProceduralNodeProperty @this, ProceduralNodeProperty objTemp, Unit unitVar) {
            switch (@this.Tag) {
                case 0: {
                    var id = (ProceduralNodeProperty.Id) @this;
                    ProceduralNodeProperty.Id id2 = (ProceduralNodeProperty.Id) objTemp;
                    var id1 = id.item;
                    Guid id2_1 = id2.item;
                    return LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<Guid>(comp, id1, id2_1);
                }

                case 1: {
                    var name = (ProceduralNodeProperty.Name) @this;
                    ProceduralNodeProperty.Name name2 = (ProceduralNodeProperty.Name) objTemp;
                    var name1 = name.item;
                    string text = name2.item;
                    return string.CompareOrdinal(name1, text);
                }

                case 2: {
                    var no = (ProceduralNodeProperty.No) @this;
                    ProceduralNodeProperty.No no2 = (ProceduralNodeProperty.No) objTemp;
                    int num = no.item;
                    int num1 = no2.item;
                    int num2 = ((num > num1) ? 1 : 0) - ((num < num1) ? 1 : 0);
                    return num2;
                }


                case 3: {
                    var localKey = (ProceduralNodeProperty.LocalKey) @this;
                    ProceduralNodeProperty.LocalKey localKey2 = (ProceduralNodeProperty.LocalKey) objTemp;
                    int num3 = localKey.item;
                    int num4 = localKey2.item;
                    int num5 = ((num3 > num4) ? 1 : 0) - ((num3 < num4) ? 1 : 0);
                    return num5;
                }

                case 4: {
                    var procedureKind = (ProceduralNodeProperty.ProcedureKind) @this;
                    ProceduralNodeProperty.ProcedureKind procedureKind2 = (ProceduralNodeProperty.ProcedureKind) objTemp;
                    ProcedureKind procedureKind1 = procedureKind.item;
                    ProcedureKind procedureKind2_1 = procedureKind2.item;
                    // ProcedureKind and, in the default branch, CommitBehavior receive comp so
                    // their nested fields use it too.
                    return procedureKind1.CompareTo(procedureKind2_1, comp);
                }

                default: {
                    var commitBehavior = (ProceduralNodeProperty.CommitBehavior) @this;
                    ProceduralNodeProperty.CommitBehavior commitBehavior2 = (ProceduralNodeProperty.CommitBehavior) objTemp;
                    CommitBehavior commitBehavior1 = commitBehavior.item;
                    CommitBehavior commitBehavior2_1 = commitBehavior2.item;
                    return commitBehavior1.CompareTo(commitBehavior2_1, comp);
                }
            }
        }


        /// <summary>
        /// Hashes a property by seeding with its case index and mixing in the payload hash, as a
        /// fixed constant + (payloadHash + (tag &lt;&lt; 6) + (tag &gt;&gt; 2)). Seeding by case
        /// keeps equal payloads of different cases apart, so No 5 and LocalKey 5 mix to different
        /// sums.
        /// </summary>
        internal static int GetPropertyHash(System.Collections.IEqualityComparer comp, ProceduralNodeProperty @this, Unit unitVar) {
            int hash = 0;
            switch (@this.Tag) {
                case 0: {
                    var id = (ProceduralNodeProperty.Id) @this;
                    hash = 0;
                    int num = hash;
                    Guid id1 = id.item;
                    // Guid hashes go through comp, matching the comp-based Guid equality in
                    // PropertiesEqualWithComparer.
                    int genericHashWithComparerIntrinsic = LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<Guid>(comp, id1);
                    int num1 = -1640531527 + (genericHashWithComparerIntrinsic + ((num << 6) + (num >> 2)));
                    return num1;
                }

                case 1: {
                    var name = (ProceduralNodeProperty.Name) @this;
                    hash = 1;
                    int num2 = hash;
                    var str = name.item;
                    string num3 = str;
                    // A null name hashes as 0 rather than throwing. comp is not used for strings,
                    // in line with the ordinal equality used for names.
                    int rawHash = ((num3 == null) ? 0 :
                        ((object) num3).GetHashCode());
                    int num4 = -1640531527 + (rawHash + ((num2 << 6) + (num2 >> 2)));
                    return num4;
                }

                case 2: {
                    var no = (ProceduralNodeProperty.No) @this;
                    hash = 2;
                    int num5 = hash;
                    int num6 = no.item;
                    // The integer itself serves as the payload hash. For No 5 with tag 2, (2 << 6)
                    // + (2 >> 2) = 128 + 0, so the inner sum is 5 + 128 = 133 before the constant
                    // is added.
                    int num7 = -1640531527 + (num6 + ((num5 << 6) + (num5 >> 2)));
                    return num7;
                }

                case 3: {
                    var localKey = (ProceduralNodeProperty.LocalKey) @this;
                    hash = 3;
                    int num8 = hash;
                    int num9 = localKey.item;
                    // For LocalKey 5 with tag 3, (3 << 6) + (3 >> 2) = 192 + 0 gives an inner sum
                    // of 197, which differs from No 5's 133.
                    int num10 = -1640531527 + (num9 + ((num8 << 6) + (num8 >> 2)));
                    return num10;
                }

                case 4: {
                    var procedureKind = (ProceduralNodeProperty.ProcedureKind) @this;
                    hash = 4;
                    int num11 = hash;
                    var procedureKind1 = procedureKind.item;
                    // ProcedureKind hashes through its own comparer-aware GetHashCode, so comp
                    // reaches its nested fields.
                    int hashWithComparer = procedureKind1.GetHashCode(comp);
                    int num12 = -1640531527 + (hashWithComparer + ((num11 << 6) + (num11 >> 2)));
                    return num12;
                }

                default: {
                    var commitBehavior = (ProceduralNodeProperty.CommitBehavior) @this;
                    // Every tag that is not 0 to 4 is hashed as CommitBehavior with seed 5.
                    hash = 5;
                    int num13 = hash;
                    var commitBehavior1 = commitBehavior.item;
                    int num14 = commitBehavior1.GetHashCode(comp);
                    int num15 = -1640531527 + (num14 + ((num13 << 6) + (num13 >> 2)));
                    return num15;
                }
            }
        }


        /// <summary>
        /// Returns false when the tags differ, and otherwise compares the payloads of the shared
        /// case. Guid, ProcedureKind and CommitBehavior are compared through comp. Name uses
        /// ordinal string equality, and No and LocalKey use plain integer equality, the same
        /// choices GetPropertyHash makes for each case.
        /// </summary>
        internal static bool PropertiesEqualWithComparer(ProceduralNodeProperty @this, ProceduralNodeProperty obj, System.Collections.IEqualityComparer comp, Unit unitVar) {
            // The raw tag fields are compared first, so the casts below only ever run on two
            // properties of the same case.
            int num = @this._tag;
            int num1 = obj._tag;
            if (num == num1) {
                switch (@this.Tag) {
                    case 0: {
                        var id = (ProceduralNodeProperty.Id) @this;
                        ProceduralNodeProperty.Id id2 = (ProceduralNodeProperty.Id) obj;
                        var id1 = id.item;
                        Guid id2_1 = id2.item;
                        return
                            LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<Guid>(comp, id1, id2_1);
                    }

                    case 1: {
                        var name = (ProceduralNodeProperty.Name) @this;
                        ProceduralNodeProperty.Name name2 = (ProceduralNodeProperty.Name) obj;
                        bool cond;
                        var name1 = name.item;
                        string text = name2.item;
                        // string.Equals is ordinal and accepts nulls: two null names are equal,
                        // and a null against a non-null is not.
                        cond = string.Equals(name1, text);
                        return cond;
                    }

                    case 2: {
                        var no = (ProceduralNodeProperty.No) @this;
                        ProceduralNodeProperty.No no2 = (ProceduralNodeProperty.No) obj;
                        int num2 = no.item;
                        int num3 = no2.item;
                        bool flag = (num2 == num3 ? true : false);
                        return flag;
                    }

                    case 3: {
                        var localKey = (ProceduralNodeProperty.LocalKey) @this;
                        ProceduralNodeProperty.LocalKey localKey2 = (ProceduralNodeProperty.LocalKey) obj;
                        int num4 = localKey.item;
                        int num5 = localKey2.item;
                        bool flag1 = (num4 == num5 ? true : false);
                        return flag1;
                    }

                    case 4: {
                        var procedureKind = (ProceduralNodeProperty.ProcedureKind) @this;
                        ProceduralNodeProperty.ProcedureKind procedureKind2 =
                            (ProceduralNodeProperty.ProcedureKind) obj;
                        var procedureKind1 = procedureKind.item;
                        ProcedureKind procedureKind2_1 = procedureKind2.item;
                        return procedureKind1.Equals(procedureKind2_1, comp);
                    }

                    default: {
                        var commitBehavior = (ProceduralNodeProperty.CommitBehavior) @this;
                        ProceduralNodeProperty.CommitBehavior commitBehavior2 =
                            (ProceduralNodeProperty.CommitBehavior) obj;
                        var commitBehavior1 = commitBehavior.item;
                        CommitBehavior commitBehavior2_1 = commitBehavior2.item;
                        return commitBehavior1.Equals(commitBehavior2_1, comp);
                    }
                }
            }
            // Reached only when the two tags differ.
            return false;
        }


        /// <summary>
        /// Yields the Guid as ValueSome when the property is the Id case (tag 0) and ValueNone for
        /// any other case. FSharpValueOption is a struct, so the call allocates nothing.
        /// </summary>
        internal static FSharpValueOption<Guid> TryGetId(ProceduralNodeProperty x) {
            FSharpValueOption<Guid> item;
            if (x.Tag == 0) {
                var id = (ProceduralNodeProperty.Id) x;
                var id1 = id.item;
                item = FSharpValueOption<Guid>.NewValueSome(id1);
            } else
                item = FSharpValueOption<Guid>.ValueNone;
            return item;
        }

        /// <summary>
        /// Yields the name for the Name case (tag 1) only. A Name whose payload is null still
        /// yields ValueSome holding null.
        /// </summary>
        internal static FSharpValueOption<string> TryGetName(ProceduralNodeProperty x) {
            FSharpValueOption<string> item;
            if (x.Tag == 1) {
                var name = (ProceduralNodeProperty.Name) x;
                var name1 = name.item;
                item = FSharpValueOption<string>.NewValueSome(name1);
            } else
                item = FSharpValueOption<string>.ValueNone;
            return item;
        }

        /// <summary>
        /// Yields the key for the LocalKey case, which is tag 3 here, as in the switches above.
        /// </summary>
        internal static FSharpValueOption<int> TryGetLocalKey(ProceduralNodeProperty x) {
            FSharpValueOption<int> item;
            if (x.Tag == 3) {
                var localKey = (ProceduralNodeProperty.LocalKey) x;
                var localKey1 = localKey.item;
                item = FSharpValueOption<int>.NewValueSome(localKey1);
            } else
                item = FSharpValueOption<int>.ValueNone;
            return item;
        }

        /// <summary>
        /// Yields the number for the No case, tag 2.
        /// </summary>
        internal static FSharpValueOption<int> TryGetNo(ProceduralNodeProperty x) {
            FSharpValueOption<int> item;
            if (x.Tag == 2) {
                var no = (ProceduralNodeProperty.No) x;
                var no1 = no.item;
                item = FSharpValueOption<int>.NewValueSome(no1);
            } else
                item = FSharpValueOption<int>.ValueNone;
            return item;
        }

        /// <summary>
        /// Equality without a caller comparer. A null obj gives false, differing tags give false,
        /// and otherwise the payloads are compared per case. The Guid check uses F#
        /// equivalence-relation equality, and ProcedureKind and CommitBehavior use their own
        /// parameterless Equals.
        /// </summary>
        internal static bool PropertiesEqual(ProceduralNodeProperty @this, ProceduralNodeProperty obj, Unit unitVar) {
            // A null obj has no tag to read, so it is answered with false before any field access.
            if (obj != null) {
                int num = @this._tag;
                int num1 = obj._tag;
                if (num == num1) {
                    switch (@this.Tag) {
                        case 0: {
                            var id = (ProceduralNodeProperty.Id) @this;
                            ProceduralNodeProperty.Id id2 = (ProceduralNodeProperty.Id) obj;
                            var id1 = id.item;
                            Guid id2_1 = id2.item;
                            return
                                LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<Guid>(id1, id2_1);
                        }

                        case 1: {
                            var name = (ProceduralNodeProperty.Name) @this;
                            ProceduralNodeProperty.Name name2 = (ProceduralNodeProperty.Name) obj;
                            bool cond;
                            var name1 = name.item;
                            string text = name2.item;
                            cond = string.Equals(name1, text);
                            return cond;
                        }

                        case 2: {
                            var no = (ProceduralNodeProperty.No) @this;
                            ProceduralNodeProperty.No no2 = (ProceduralNodeProperty.No) obj;
                            int num2 = no.item;
                            int num3 = no2.item;
                            bool flag = (num2 == num3 ? true : false);
                            return flag;
                        }

                        case 3: {
                            var localKey = (ProceduralNodeProperty.LocalKey) @this;
                            ProceduralNodeProperty.LocalKey localKey2 = (ProceduralNodeProperty.LocalKey) obj;
                            int num4 = localKey.item;
                            int num5 = localKey2.item;
                            bool flag1 = (num4 == num5 ? true : false);
                            return flag1;
                        }

                        case 4: {
                            var procedureKind = (ProceduralNodeProperty.ProcedureKind) @this;
                            ProceduralNodeProperty.ProcedureKind procedureKind2 =
                                (ProceduralNodeProperty.ProcedureKind) obj;
                            var procedureKind1 = procedureKind.item;
                            ProcedureKind procedureKind2_1 = procedureKind2.item;
                            return procedureKind1.Equals(procedureKind2_1);
                        }

                        default: {
                            var commitBehavior = (ProceduralNodeProperty.CommitBehavior) @this;
                            ProceduralNodeProperty.CommitBehavior commitBehavior2 =
                                (ProceduralNodeProperty.CommitBehavior) obj;
                            var commitBehavior1 = commitBehavior.item;
                            CommitBehavior commitBehavior2_1 = commitBehavior2.item;
                            return commitBehavior1.Equals(commitBehavior2_1);
                        }
                    }
                }
                // Tags differ, so the properties cannot be equal.
                return false;
            }
            return false;
        }
    }
}
