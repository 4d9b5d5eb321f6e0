/*
 * Holds six read-only values set once by the constructor (two match counts, a context-line count,
 * a line displacement, a line-basis string and a skipped-line count) and gives them value
 * semantics. Equality and hashing cover all six fields, so two reports built from the same
 * arguments are equal and hash alike. Ordering compares matchesKept, then matchesTotal, and hands
 * any remaining decision to Analysis.OutlineComparers. Both CompareTo overloads that take a report
 * follow that same order, and the object overloads cast and forward.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using Microsoft.FSharp.Core;


namespace Vallavan.Services.WorkspaceQuery
{
    /// <summary>
    /// No member writes a field after construction, so an instance's hash code stays fixed while it
    /// sits in a hashed collection, as long as no code in the same assembly assigns the internal
    /// fields directly.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.RecordType)]
    public sealed class BodyFilterReport : IEquatable<BodyFilterReport>, IStructuralEquatable, IComparable<BodyFilterReport>, IComparable, IStructuralComparable
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal int matchesKept;

        /// <summary>
        /// The index gives this field's position in the record's declared order, which matches the
        /// constructor's parameter order (0 through 5).
        /// </summary>
        [CompilationMapping(SourceConstructFlags.Field, 0)]
        public int MatchesKept
        {
            [DebuggerNonUserCode]
            get { return matchesKept; }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal int matchesTotal;

        [CompilationMapping(SourceConstructFlags.Field, 1)]
        public int MatchesTotal
        {
            [DebuggerNonUserCode]
            get { return matchesTotal; }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal int contextLines;

        [CompilationMapping(SourceConstructFlags.Field, 2)]
        public int ContextLines
        {
            [DebuggerNonUserCode]
            get { return contextLines; }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal int lineDisplacement;

        [CompilationMapping(SourceConstructFlags.Field, 3)]
        public int LineDisplacement
        {
            [DebuggerNonUserCode]
            get { return lineDisplacement; }
        }

        /// <summary>
        /// This is the only reference-typed field and may be null: hashing then counts it as 0, and
        /// equality treats two null values as equal.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal string lineBasis;

        [CompilationMapping(SourceConstructFlags.Field, 4)]
        public string LineBasis
        {
            [DebuggerNonUserCode]
            get { return lineBasis; }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal int skippedLineCount;

        [CompilationMapping(SourceConstructFlags.Field, 5)]
        public int SkippedLineCount
        {
            [DebuggerNonUserCode]
            get { return skippedLineCount; }
        }

        [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(global::Vallavan.Services.WorkspaceQuery.BodyFilterReport))]
        public BodyFilterReport(int matchesKept, int matchesTotal, int contextLines, int lineDisplacement, string lineBasis, int skippedLineCount)
        {
            // Arguments are stored unchecked, so negative counts, matchesKept above matchesTotal,
            // or a null lineBasis are all accepted as given.
            this.matchesKept = matchesKept;
            this.matchesTotal = matchesTotal;
            this.contextLines = contextLines;
            this.lineDisplacement = lineDisplacement;
            this.lineBasis = lineBasis;
            this.skippedLineCount = skippedLineCount;
        }

        public override string ToString()
        {
            // The "%+A" format prints the record with FSharp.Core's structured layout, showing
            // each field by name with its value.
            PrintfFormat<FSharpFunc<BodyFilterReport, string>, Unit, string, string> fmt = new PrintfFormat<FSharpFunc<BodyFilterReport, string>, Unit, string, string, BodyFilterReport>("%+A");
            return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<BodyFilterReport, string>>(fmt).Invoke(this);
        }

        public int CompareTo(BodyFilterReport obj)
        {
            int result;
            if (this != null) {
                // A null argument sorts before any report, so a non-null receiver returns 1.
                if (obj != null) {
                    int n = this.matchesKept, n2 = obj.matchesKept;
                    // The two flags give -1, 0 or 1 without subtracting the values, so extreme
                    // ints cannot overflow; for example, n = 5 and n2 = 7 gives 0 - 1 = -1.
                    result = ((n > n2) ? 1 : 0) - ((n < n2) ? 1 : 0);
                    if (result < 0) {
                        return result;
                    }
                    if (result > 0) {
                        return result;
                    }
                    n2 = this.matchesTotal;
                    int n3 = obj.matchesTotal;
                    result = ((n2 > n3) ? 1 : 0) - ((n2 < n3) ? 1 : 0);
                    if (result < 0) {
                        return result;
                    }
                    // At this point matchesKept is equal and result is 0 (equal totals) or 1 (this
                    // total larger). Both cases go to the helper with that result and a null
                    // comparer, and its return value becomes the answer.
                    return global::Analysis.OutlineComparers.CompareBodyFilterReports(this, obj, result, null);
                } else return 1;
            } else {
                return (obj != null) ? (-1) : 0;
            }
        }

        public int CompareTo(object obj)
        {
            // A null argument casts to null and yields 1, but a non-null object of another type
            // throws InvalidCastException.
            return CompareTo((BodyFilterReport)obj);
        }

        public int CompareTo(object obj, IComparer comp)
        {
            BodyFilterReport y = (BodyFilterReport)obj;
            if (this != null) {
                if ((BodyFilterReport)obj != null) {
                    int result;
                    int n = this.matchesKept, n2 = y.matchesKept;
                    result = ((n > n2) ? 1 : 0) - ((n < n2) ? 1 : 0);
                    if (result < 0) {
                        return result;
                    }
                    if (result > 0) {
                        return result;
                    }
                    n2 = this.matchesTotal;
                    int n3 = y.matchesTotal;
                    result = ((n2 > n3) ? 1 : 0) - ((n2 < n3) ? 1 : 0);
                    if (result < 0) {
                        return result;
                    }
                    // This is the same field order as the typed CompareTo, but the comp argument
                    // is never consulted; the helper receives null in its place.
                    return global::Analysis.OutlineComparers.CompareBodyFilterReportsWithComparer(this, y, result, null);
                } else return 1;
            } else {
                return (obj != null) ? (-1) : 0;
            }
        }

        public int GetHashCode(IEqualityComparer comp)
        {
            if (this != null) {
                int num = 0;
                // Fields are folded in reverse declared order, each step adding the field to the
                // running value shifted left 6 and right 2 plus a fixed constant. Starting from 0
                // with skippedLineCount = 3, the first step gives -1640531527 + 3 = -1640531524.
                num = -1640531527 + (this.skippedLineCount + ((num << 6) + (num >> 2)));
                int num2 = -1640531527;
                string text = this.lineBasis;
                int textHash;
                if (text == null) {
                    textHash = 0;
                } else {
                    // The string's own GetHashCode is used, so the result for a given lineBasis
                    // can differ between process runs, and the record hash should not be stored.
                    textHash = ((object)text).GetHashCode();
                }
                num = num2 + (textHash + ((num << 6) + (num >> 2)));
                num = -1640531527 + (this.lineDisplacement + ((num << 6) + (num >> 2)));
                num = -1640531527 + (this.contextLines + ((num << 6) + (num >> 2)));
                num = -1640531527 + (this.matchesTotal + ((num << 6) + (num >> 2)));
                num = -1640531527 + (this.matchesKept + ((num << 6) + (num >> 2)));
                return num;
            } else {
                return 0;
            }
        }

        public override int GetHashCode()
        {
            // Because the comparer parameter is unused, this returns the same value as the
            // overload it calls for any comparer.
            return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
        }

        public bool Equals(BodyFilterReport obj, IEqualityComparer comp)
        {
            if (this != null) {
                if (obj != null) {
                    // Fields are checked in declared order, and the first mismatch returns false
                    // without reading the rest.
                    if (this.matchesKept == obj.matchesKept) {
                        if (this.matchesTotal == obj.matchesTotal) {
                            if (this.contextLines == obj.contextLines) {
                                if (this.lineDisplacement == obj.lineDisplacement) {
                                    // Static string.Equals compares ordinally and accepts nulls:
                                    // two nulls are equal and a single null is unequal.
                                    if (string.Equals(this.lineBasis, obj.lineBasis)) {
                                        return this.skippedLineCount == obj.skippedLineCount;
                                    } else return false;
                                } else return false;
                            } else return false;
                        } else return false;
                    } else return false;
                } else return false;
            } else {
                return (obj != null) ? false : true;
            }
        }

        public bool Equals(object obj, IEqualityComparer comp)
        {
            BodyFilterReport bodyFilterReport;
            // The 'as' cast makes null or an object of another type return false instead of
            // throwing.
            BodyFilterReport other = bodyFilterReport = (obj as BodyFilterReport);
            if (bodyFilterReport != null) {
                return Equals(other, comp);
            }
            return false;
        }

        /// <summary>
        /// This checks the same six fields as GetHashCode, so equal reports always produce equal
        /// hash codes.
        /// </summary>
        public bool Equals(BodyFilterReport obj)
        {
            if (this != null) {
                if (obj != null) {
                    if (this.matchesKept == obj.matchesKept) {
                        if (this.matchesTotal == obj.matchesTotal) {
                            if (this.contextLines == obj.contextLines) {
                                if (this.lineDisplacement == obj.lineDisplacement) {
                                    if (string.Equals(this.lineBasis, obj.lineBasis)) {
                                        return this.skippedLineCount == obj.skippedLineCount;
                                    } else return false;
                                } else return false;
                            } else return false;
                        } else return false;
                    } else return false;
                } else return false;
            } else {
                return (obj != null) ? false : true;
            }
        }

        public override bool Equals(object obj)
        {
            BodyFilterReport bodyFilterReport;
            BodyFilterReport other = bodyFilterReport = (obj as BodyFilterReport);
            if (bodyFilterReport != null) {
                return Equals(other);
            }
            return false;
        }
    }
}
