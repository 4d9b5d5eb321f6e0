/*
 * Describes one line in a list of body-match results: its number, its text, and two flags that
 * mark it as a context line or a skipped line. All four values are fixed at construction. Equality
 * and hashing use all four fields. Ordering sorts by line number first, then by text, then by each
 * flag in turn, so lines with the same number group together and sort in a stable order.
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
    /// There are no setters, but the fields are internal, so assembly code that writes one after an
    /// instance is used as a key would break hashed lookups.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.RecordType)]
    public sealed class BodyMatchLine : IEquatable<BodyMatchLine>, IStructuralEquatable, IComparable<BodyMatchLine>, IComparable, IStructuralComparable
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal int lineNo;

        [CompilationMapping(SourceConstructFlags.Field, 0)]
        public int LineNo
        {
            [DebuggerNonUserCode]
            get { return lineNo; }
        }

        /// <summary>
        /// May be null, which hashes as 0 and sorts before any non-null text under ordinal
        /// comparison.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal string text;

        [CompilationMapping(SourceConstructFlags.Field, 1)]
        public string Text
        {
            [DebuggerNonUserCode]
            get { return text; }
        }

        /// <summary>
        /// The two flags are independent: nothing here stops a line from being marked both context
        /// and skipped.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal bool isContext;

        [CompilationMapping(SourceConstructFlags.Field, 2)]
        public bool IsContext
        {
            [DebuggerNonUserCode]
            get { return isContext; }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal bool isSkipped;

        [CompilationMapping(SourceConstructFlags.Field, 3)]
        public bool IsSkipped
        {
            [DebuggerNonUserCode]
            get { return isSkipped; }
        }

        [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(global::Vallavan.Services.WorkspaceQuery.BodyMatchLine))]
        public BodyMatchLine(int lineNo, string text, bool isContext, bool isSkipped)
        {
            // Values are stored as given, with no check on the line number's range or the flag
            // combination.
            this.lineNo = lineNo;
            this.text = text;
            this.isContext = isContext;
            this.isSkipped = isSkipped;
        }

        public override string ToString()
        {
            // Formats with FSharp.Core "%+A" structured printing, listing each field name and
            // value.
            PrintfFormat<FSharpFunc<BodyMatchLine, string>, Unit, string, string> fmt = new PrintfFormat<FSharpFunc<BodyMatchLine, string>, Unit, string, string, BodyMatchLine>("%+A");
            return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<BodyMatchLine, string>>(fmt).Invoke(this);
        }

        public int CompareTo(BodyMatchLine obj)
        {
            int result;
            if (this != null) {
                if (obj != null) {
                    int n = this.lineNo, n2 = obj.lineNo;
                    // Yields -1, 0 or 1 with no subtraction, so widely separated line numbers such
                    // as int.MinValue and int.MaxValue cannot overflow.
                    result = ((n > n2) ? 1 : 0) - ((n < n2) ? 1 : 0);
                    if (result < 0) {
                        return result;
                    }
                    if (result > 0) {
                        return result;
                    }
                    // The ordinal result is returned unchanged, so its magnitude can exceed 1 and
                    // callers should test only its sign.
                    result = string.CompareOrdinal(this.text, obj.text);
                    if (result < 0) {
                        return result;
                    }
                    if (result > 0) {
                        return result;
                    }
                    bool b = this.isContext, b2 = obj.isContext;
                    // false counts as 0 and true as 1, so a non-context line sorts before a
                    // context line with the same number and text.
                    n2 = (b ? 1 : 0) - (b2 ? 1 : 0);
                    if (n2 < 0) {
                        return n2;
                    }
                    if (n2 > 0) {
                        return n2;
                    }
                    b = this.isSkipped;
                    b2 = obj.isSkipped;
                    // This is the last tiebreak, so a result of 0 here means all four fields
                    // match, which agrees with Equals.
                    return (b ? 1 : 0) - (b2 ? 1 : 0);
                } else return 1;
            } else {
                // When both sides are null the result is 0, and a null receiver sorts before a
                // non-null argument.
                return (obj != null) ? (-1) : 0;
            }
        }

        public int CompareTo(object obj)
        {
            // A null object sorts this instance after it (result 1), and an object of another type
            // throws InvalidCastException.
            return CompareTo((BodyMatchLine)obj);
        }

        public int CompareTo(object obj, IComparer comp)
        {
            // The comp argument is ignored and the comparison matches the typed CompareTo field
            // for field.
            BodyMatchLine y = (BodyMatchLine)obj;
            if (this != null) {
                if ((BodyMatchLine)obj != null) {
                    int result;
                    int n = this.lineNo, n2 = y.lineNo;
                    result = ((n > n2) ? 1 : 0) - ((n < n2) ? 1 : 0);
                    if (result < 0) {
                        return result;
                    }
                    if (result > 0) {
                        return result;
                    }
                    result = string.CompareOrdinal(this.text, y.text);
                    if (result < 0) {
                        return result;
                    }
                    if (result > 0) {
                        return result;
                    }
                    bool b = this.isContext, b2 = y.isContext;
                    n2 = (b ? 1 : 0) - (b2 ? 1 : 0);
                    if (n2 < 0) {
                        return n2;
                    }
                    if (n2 > 0) {
                        return n2;
                    }
                    b = this.isSkipped;
                    b2 = y.isSkipped;
                    return (b ? 1 : 0) - (b2 ? 1 : 0);
                } else return 1;
            } else {
                return (obj != null) ? (-1) : 0;
            }
        }

        public int GetHashCode(IEqualityComparer comp)
        {
            if (this != null) {
                int num = 0;
                // Folded in reverse declared order, with booleans as 0 or 1. From 0 with isSkipped
                // true, the first step gives -1640531527 + 1 = -1640531526, and each later field
                // adds to that value shifted left 6 and right 2.
                num = -1640531527 + ((this.isSkipped ? 1 : 0) + ((num << 6) + (num >> 2)));
                num = -1640531527 + ((this.isContext ? 1 : 0) + ((num << 6) + (num >> 2)));
                int num2 = -1640531527;
                string text = this.text;
                int textHash;
                if (text == null) {
                    textHash = 0;
                } else {
                    // The string hash can vary between process runs, so this value is only good
                    // for in-memory lookups.
                    textHash = ((object)text).GetHashCode();
                }
                num = num2 + (textHash + ((num << 6) + (num >> 2)));
                num = -1640531527 + (this.lineNo + ((num << 6) + (num >> 2)));
                return num;
            } else {
                return 0;
            }
        }

        public override int GetHashCode()
        {
            // Gives the same result as the comparer overload for any comparer, since that overload
            // never reads its argument.
            return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
        }

        public bool Equals(BodyMatchLine obj, IEqualityComparer comp)
        {
            if (this != null) {
                if (obj != null) {
                    if (this.lineNo == obj.lineNo) {
                        // Compares ordinally, with two null texts counting as equal.
                        if (string.Equals(this.text, obj.text)) {
                            if (this.isContext == obj.isContext) {
                                return this.isSkipped == obj.isSkipped;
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
            BodyMatchLine bodyMatchLine;
            // A null or a different type returns false rather than throwing.
            BodyMatchLine other = bodyMatchLine = (obj as BodyMatchLine);
            if (bodyMatchLine != null) {
                return Equals(other, comp);
            }
            return false;
        }

        /// <summary>
        /// Checks the same four fields GetHashCode folds in, so equal lines always hash equally.
        /// </summary>
        public bool Equals(BodyMatchLine obj)
        {
            if (this != null) {
                if (obj != null) {
                    if (this.lineNo == obj.lineNo) {
                        if (string.Equals(this.text, obj.text)) {
                            if (this.isContext == obj.isContext) {
                                return this.isSkipped == obj.isSkipped;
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
            BodyMatchLine bodyMatchLine;
            BodyMatchLine other = bodyMatchLine = (obj as BodyMatchLine);
            if (bodyMatchLine != null) {
                return Equals(other);
            }
            return false;
        }
    }
}
