/*
 * Holds a snapshot of five workspace counts (modules, namespaces, objects, compilation errors,
 * compilation files) and a per-ObjectType count map, and gives it structural equality, hashing,
 * ordering and %+A printing. Each property only reads its backing field, and nothing in the type
 * writes a field after the constructor. Equality checks the five integers in declaration order
 * before the map. Hashing folds the same fields in reverse order. Ordering compares module count,
 * then namespace count, and hands the rest of the decision to WorkspaceMetricsComparer.
 */
#nullable disable
using System;
using System.Collections;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using Analysis;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Vallavan.Syntax;

namespace Vallavan.Services.ModelContextProtocol.Tools;

[Serializable]
[CompilationMapping(SourceConstructFlags.RecordType)]
public sealed class WorkspaceMetrics : IEquatable<WorkspaceMetrics>, IStructuralEquatable, IComparable<WorkspaceMetrics>, IComparable, IStructuralComparable
{
    /// <summary>
    /// Backing stores for the six values, read through the properties below. They are internal, so
    /// code in the same assembly can reach them without going through the properties.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal int moduleCount;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal int namespaceCount;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal int objectCount;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal int compilationErrorCount;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal int compilationFileCount;
    /// <summary>
    /// Count per ObjectType. Equality and hashing treat it as a whole value through the library's
    /// structural map comparison, so two maps with the same entries compare equal.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal FSharpMap<ObjectType, int> objectsByKindMap;

    /// Int32
    [CompilationMapping(SourceConstructFlags.Field, 0)]
    public int Modules
    {
        [DebuggerNonUserCode]
        get
        {
            return moduleCount;
        }
    }

    /// Int32
    [CompilationMapping(SourceConstructFlags.Field, 1)]
    public int Namespaces
    {
        [DebuggerNonUserCode]
        get
        {
            return namespaceCount;
        }
    }

    /// Int32
    [CompilationMapping(SourceConstructFlags.Field, 2)]
    public int Objects
    {
        [DebuggerNonUserCode]
        get
        {
            return objectCount;
        }
    }

    /// Int32
    [CompilationMapping(SourceConstructFlags.Field, 3)]
    public int CompilationErrors
    {
        [DebuggerNonUserCode]
        get
        {
            return compilationErrorCount;
        }
    }

    /// Int32
    [CompilationMapping(SourceConstructFlags.Field, 4)]
    public int CompilationFiles
    {
        [DebuggerNonUserCode]
        get
        {
            return compilationFileCount;
        }
    }

    /// FSharpMap`2
    [CompilationMapping(SourceConstructFlags.Field, 5)]
    public FSharpMap<ObjectType, int> ObjectsByKind
    {
        [DebuggerNonUserCode]
        get
        {
            return objectsByKindMap;
        }
    }

    /// <summary>
    /// Stores every argument unchanged with no range or null checks, so negative counts or a null
    /// map are accepted as given.
    /// </summary>
    [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(WorkspaceMetrics))]
    public WorkspaceMetrics(int modules, int namespaces, int objects, int compilationErrors, int compilationFiles, FSharpMap<ObjectType, int> objectsByKind)
    {
        this.moduleCount = modules;
        this.namespaceCount = namespaces;
        this.objectCount = objects;
        this.compilationErrorCount = compilationErrors;
        this.compilationFileCount = compilationFiles;
        this.objectsByKindMap = objectsByKind;
    }

    /// <summary>
    /// Renders through the F# format engine with the structured %+A pattern rather than building
    /// the text by hand.
    /// </summary>
    public override string ToString()
    {
        return ExtraTopLevelOperators.PrintFormatToString(new PrintfFormat<FSharpFunc<WorkspaceMetrics, string>, Unit, string, string, WorkspaceMetrics>("%+A")).Invoke(this);
    }

    /// <summary>
    /// A null argument sorts below this instance (result 1). Module counts decide first, and
    /// namespace counts are compared only on a tie. Example: modules 3 vs 5 returns a negative
    /// value at once, without looking further.
    /// </summary>
    public int CompareTo(WorkspaceMetrics obj)
    {
        if (obj == null)
        {
            return 1;
        }
        else
        {
            int num = Operators.Compare(this.moduleCount, obj.moduleCount);
            if (num < 0)
            {
                return num;
            }
            else if (num > 0)
            {
                return num;
            }
            else
            {
                num = Operators.Compare(this.namespaceCount, obj.namespaceCount);
                // A negative namespace result is returned directly. Zero or positive is passed,
                // with num, to CompareMetrics, so the final answer in those cases comes from that
                // helper.
                return num < 0 ? num : WorkspaceMetricsComparer.CompareMetrics(this, obj, num, null);
            }
        }
    }

    /// <summary>
    /// The cast throws InvalidCastException for any non-WorkspaceMetrics argument. A null argument
    /// casts to null and yields 1.
    /// </summary>
    public int CompareTo(object obj)
    {
        return this.CompareTo((WorkspaceMetrics)obj);
    }

    /// <summary>
    /// Same ordering as the typed overload, but comp is threaded through to
    /// CompareMetricsWithComparer. The cast runs before the null check, so a wrong type throws
    /// instead of returning 1.
    /// </summary>
    public int CompareTo(object obj, IComparer comp)
    {
        WorkspaceMetrics a = (WorkspaceMetrics)obj;
        if (a == null)
        {
            return 1;
        }
        else
        {
            int num = Operators.Compare(this.moduleCount, a.moduleCount);
            if (num < 0)
            {
                return num;
            }
            else if (num > 0)
            {
                return num;
            }
            else
            {
                num = Operators.Compare(this.namespaceCount, a.namespaceCount);
                return num < 0 ? num : WorkspaceMetricsComparer.CompareMetricsWithComparer(comp, this, a, num, null);
            }
        }
    }

    /// <summary>
    /// Starts from 0 and, for each field from the map back to moduleCount, adds the field's hash
    /// plus the running value shifted left 6 and right 2, then adds a fixed constant. Overflow
    /// wraps in the default unchecked context. Because each field's position shapes the result,
    /// swapping two counts usually changes the hash.
    /// </summary>
    public int GetHashCode(IEqualityComparer comp)
    {
        int num = 0;
        num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<FSharpMap<ObjectType, int>>(comp, this.objectsByKindMap) + (num << 6) + (num >> 2));
        num = -1640531527 + (this.compilationFileCount + (num << 6) + (num >> 2));
        num = -1640531527 + (this.compilationErrorCount + (num << 6) + (num >> 2));
        num = -1640531527 + (this.objectCount + (num << 6) + (num >> 2));
        num = -1640531527 + (this.namespaceCount + (num << 6) + (num >> 2));
        num = -1640531527 + (this.moduleCount + (num << 6) + (num >> 2));
        return num;
    }

    /// <summary>
    /// Delegates to the comparer overload with LanguagePrimitives.GenericEqualityComparer, so both
    /// hash paths share one algorithm.
    /// </summary>
    public sealed override int GetHashCode()
    {
        return this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);
    }

    /// <summary>
    /// Null gives false. Integer counts are checked in declaration order and the method stops at
    /// the first mismatch. The map, the only non-integer field, is compared last using comp, so no
    /// map traversal happens once a count differs.
    /// </summary>
    public bool Equals(WorkspaceMetrics obj, IEqualityComparer comp)
    {
        if (obj == null)
        {
            return false;
        }
        else
        {
            bool num = this.moduleCount == obj.moduleCount;
            if (num)
            {
                bool flag = this.namespaceCount == obj.namespaceCount;
                if (flag)
                {
                    bool flag2 = this.objectCount == obj.objectCount;
                    if (flag2)
                    {
                        bool flag3 = this.compilationErrorCount == obj.compilationErrorCount;
                        if (flag3)
                        {
                            bool flag4 = this.compilationFileCount == obj.compilationFileCount;
                            if (flag4)
                            {
                                return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FSharpMap<ObjectType, int>>(comp, this.objectsByKindMap, obj.objectsByKindMap);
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
            else
            {
                return false;
            }
        }
    }

    public bool Equals(object obj, IEqualityComparer comp)
    {
        // A null or differently typed obj gives false rather than throwing, unlike
        // CompareTo(object).
        return obj is WorkspaceMetrics a && this.Equals(a, comp);
    }

    /// <summary>
    /// Follows the same field order as the comparer overload. The map is compared with the
    /// library's equivalence-relation equality instead of a supplied comparer.
    /// </summary>
    public bool Equals(WorkspaceMetrics obj)
    {
        if (obj == null)
        {
            return false;
        }
        else
        {
            bool num = this.moduleCount == obj.moduleCount;
            if (num)
            {
                bool flag = this.namespaceCount == obj.namespaceCount;
                if (flag)
                {
                    bool flag2 = this.objectCount == obj.objectCount;
                    if (flag2)
                    {
                        bool flag3 = this.compilationErrorCount == obj.compilationErrorCount;
                        if (flag3)
                        {
                            bool flag4 = this.compilationFileCount == obj.compilationFileCount;
                            if (flag4)
                            {
                                return LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpMap<ObjectType, int>>(this.objectsByKindMap, obj.objectsByKindMap);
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
            else
            {
                return false;
            }
        }
    }

    public sealed override bool Equals(object obj)
    {
        return obj is WorkspaceMetrics a && this.Equals(a);
    }
}
