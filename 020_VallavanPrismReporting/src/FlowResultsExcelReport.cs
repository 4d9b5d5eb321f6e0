/*
 * Defines the records and case types that feed a flow report workbook, along with the routines
 * that write its Generator sheet and turn graph nodes into text. Callers build FlowRow values.
 * Each row pairs a FlowContext (an AlObject, a DataType or the Unresolved marker) with node-path
 * and notes text. The rows are bundled with a FlowScenario, a file name and a workspace symbol
 * index into Options. writeToSpreadsheet calls the flows writer first and the Generator writer
 * second, then selects the sheet named "Flows" if it exists. DescribeGraphNode labels a single
 * graph node. AppendGraphPath climbs through Forest.tryFindParent and prints the chain of labels
 * root first.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Text;
using ClosedXML.Excel;
using Microsoft.FSharp.Core;
using Vallavan.Basis;
using Vallavan.Graph;

namespace Vallavan.Prism.Reporting
{
    /// <summary>
    /// Writes flow results to an Excel Open XML document; a spreadsheet.<br />
    /// The spreadsheet gets a 'Generator' sheet describing the <see cref="FlowScenario"/> given in the
    /// <see cref="Options"/> object of the current report.
    /// </summary>
    [RequireQualifiedAccess]
    [CompilationMapping(SourceConstructFlags.Module)]
    public static partial class FlowResultsExcelReport
    {
        /// <summary>
        /// Closed set of two sheet identities: Flows with tag 0 and Generator with tag 1. Each is
        /// held as one shared instance, so reference equality and tag equality agree. Ordering,
        /// equality and hashing all reduce to the integer tag, which means Flows always sorts
        /// before Generator.
        /// </summary>
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [RequireQualifiedAccess]
        [DebuggerDisplay("{__DebugDisplay(),nq}")]
        [CompilationMapping(SourceConstructFlags.SumType)]
        public sealed class Worksheet : IEquatable<FlowResultsExcelReport.Worksheet>, IStructuralEquatable, IComparable<FlowResultsExcelReport.Worksheet>, IComparable, IStructuralComparable
        {
            /// <summary>
            /// Case number fixed at construction. Every Is* property, comparison and hash reads
            /// only this value.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly int _tag;
            /// <summary>
            /// Shared instances returned by the Flows and Generator properties. The constructor is
            /// internal, so code outside this assembly cannot create a third value.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal static readonly FlowResultsExcelReport.Worksheet _unique_Flows = new FlowResultsExcelReport.Worksheet(0);
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal static readonly FlowResultsExcelReport.Worksheet _unique_Generator = new FlowResultsExcelReport.Worksheet(1);

            /// <summary>
            /// Takes the raw case number. A number other than 0 or 1 would produce a value that
            /// matches neither IsFlows nor IsGenerator, which is why callers go through the static
            /// properties instead.
            /// </summary>
            [DebuggerNonUserCode]
            internal Worksheet(int _tag)
            {
                this._tag = _tag;
            }

            /// <summary>
            /// Hands out the shared instance, so Worksheet.Flows == Worksheet.Flows holds by
            /// reference as well as through Equals.
            /// </summary>
            [DebuggerNonUserCode]
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public static FlowResultsExcelReport.Worksheet Flows
            {
                [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
                [DebuggerNonUserCode]
                get { return _unique_Flows; }
            }

            /// <summary>
            /// True only for tag 0. The test reads Tag rather than comparing references, so it also
            /// holds for any other instance built with tag 0.
            /// </summary>
            [DebuggerNonUserCode]
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public bool IsFlows
            {
                [DebuggerNonUserCode]
                get { return Tag == 0; }
            }

            [DebuggerNonUserCode]
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public static FlowResultsExcelReport.Worksheet Generator
            {
                [CompilationMapping(SourceConstructFlags.UnionCase, 1)]
                [DebuggerNonUserCode]
                get { return _unique_Generator; }
            }

            [DebuggerNonUserCode]
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public bool IsGenerator
            {
                [DebuggerNonUserCode]
                get { return Tag == 1; }
            }

            [DebuggerNonUserCode]
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public int Tag
            {
                [DebuggerNonUserCode]
                get { return _tag; }
            }

            /// <summary>
            /// Backs the DebuggerDisplay attribute on the class by formatting the value through
            /// FSharp.Core's structured %A printer.
            /// </summary>
            [SpecialName]
            [DebuggerNonUserCode]
            internal object __DebugDisplay()
            {
                return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<FlowResultsExcelReport.Worksheet, string>>(new PrintfFormat<FSharpFunc<FlowResultsExcelReport.Worksheet, string>, Unit, string, string, string>("%+0.8A")).Invoke(this);
            }

            /// <summary>
            /// Uses the same structured printer with the %+A format, so the text is the case name
            /// rather than the type name.
            /// </summary>
            public override string ToString()
            {
                return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<FlowResultsExcelReport.Worksheet, string>>(new PrintfFormat<FSharpFunc<FlowResultsExcelReport.Worksheet, string>, Unit, string, string, FlowResultsExcelReport.Worksheet>("%+A")).Invoke(this);
            }

            /// <summary>
            /// A null this or a null argument sorts before any instance. Two instances compare by
            /// tag difference. For example, Flows (0) against Generator (1) gives 0 - 1 = -1, and
            /// the reverse gives 1.
            /// </summary>
            public int CompareTo(FlowResultsExcelReport.Worksheet obj)
            {
                if (this != null)
                {
                    if (obj != null)
                    {
                        return _tag == obj._tag ? 0 : _tag - obj._tag;
                    }
                    return 1;
                }
                return obj != null ? -1 : 0;
            }

            /// <summary>
            /// The cast throws InvalidCastException for a non-null argument of another type. A null
            /// argument casts to null and the typed overload returns 1.
            /// </summary>
            public int CompareTo(object obj)
            {
                return CompareTo((FlowResultsExcelReport.Worksheet)obj);
            }

            /// <summary>
            /// The supplied comparer is not consulted, because the tag alone decides the order. The
            /// result matches the typed overload.
            /// </summary>
            public int CompareTo(object obj, IComparer comp)
            {
                FlowResultsExcelReport.Worksheet other = (FlowResultsExcelReport.Worksheet)obj;
                if (this != null)
                {
                    if (other != null)
                    {
                        return _tag == other._tag ? 0 : _tag - other._tag;
                    }
                    return 1;
                }
                return other != null ? -1 : 0;
            }

            /// <summary>
            /// The hash is the tag itself, 0 or 1, without using the comparer. Equal values share a
            /// tag, so the hash stays consistent with Equals.
            /// </summary>
            public int GetHashCode(IEqualityComparer comp)
            {
                if (this != null)
                {
                    return _tag;
                }
                return 0;
            }

            /// <summary>
            /// Routes through the comparer overload so that both hashing entry points return the
            /// same number.
            /// </summary>
            public sealed override int GetHashCode()
            {
                return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
            }

            /// <summary>
            /// Equal exactly when both sides are instances with the same tag. A null argument is
            /// never equal to a live instance.
            /// </summary>
            public bool Equals(FlowResultsExcelReport.Worksheet obj, IEqualityComparer comp)
            {
                if (this != null)
                {
                    return obj != null && _tag == obj._tag;
                }
                return obj is null;
            }

            /// <summary>
            /// The as-cast turns null or a value of another type into false instead of throwing,
            /// unlike CompareTo(object).
            /// </summary>
            public bool Equals(object obj, IEqualityComparer comp)
            {
                FlowResultsExcelReport.Worksheet other = obj as FlowResultsExcelReport.Worksheet;
                if (other != null)
                {
                    return Equals(other, comp);
                }
                return false;
            }

            public bool Equals(FlowResultsExcelReport.Worksheet obj)
            {
                if (this != null)
                {
                    return obj != null && _tag == obj._tag;
                }
                return obj is null;
            }

            /// <summary>
            /// Same rule as the typed Equals. Anything that is not a Worksheet, including null,
            /// yields false.
            /// </summary>
            public sealed override bool Equals(object obj)
            {
                FlowResultsExcelReport.Worksheet other = obj as FlowResultsExcelReport.Worksheet;
                if (other != null)
                {
                    return Equals(other);
                }
                return false;
            }
        }

        /// <summary>
        /// Seven-case set naming the columns of the flow table. Tags 0 to 6 run in the order
        /// ModulePublisher, ModuleName, ObjectType, ObjectName, DataType, NodePath, Notes. Header
        /// supplies each column's title and Index its one-based column number, which works out to
        /// tag + 1 for every case.
        /// </summary>
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [RequireQualifiedAccess]
        [DebuggerDisplay("{__DebugDisplay(),nq}")]
        [CompilationMapping(SourceConstructFlags.SumType)]
        public sealed class FlowColumn : IEquatable<FlowResultsExcelReport.FlowColumn>, IStructuralEquatable, IComparable<FlowResultsExcelReport.FlowColumn>, IComparable, IStructuralComparable
        {
            /// <summary>
            /// Case number 0 to 6. Header and Index switch on it, and comparison sorts columns by
            /// it.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly int _tag;
            /// <summary>
            /// One shared instance per column, handed out by the static properties. At most seven
            /// distinct values therefore exist.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal static readonly FlowResultsExcelReport.FlowColumn _unique_ModulePublisher = new FlowResultsExcelReport.FlowColumn(0);
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal static readonly FlowResultsExcelReport.FlowColumn _unique_ModuleName = new FlowResultsExcelReport.FlowColumn(1);
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal static readonly FlowResultsExcelReport.FlowColumn _unique_ObjectType = new FlowResultsExcelReport.FlowColumn(2);
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal static readonly FlowResultsExcelReport.FlowColumn _unique_ObjectName = new FlowResultsExcelReport.FlowColumn(3);
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal static readonly FlowResultsExcelReport.FlowColumn _unique_DataType = new FlowResultsExcelReport.FlowColumn(4);
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal static readonly FlowResultsExcelReport.FlowColumn _unique_NodePath = new FlowResultsExcelReport.FlowColumn(5);
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal static readonly FlowResultsExcelReport.FlowColumn _unique_Notes = new FlowResultsExcelReport.FlowColumn(6);

            /// <summary>
            /// Stores the raw tag. A tag outside 0 to 6 would match no Is* property but would still
            /// fall to the default branches of Header and Index.
            /// </summary>
            [DebuggerNonUserCode]
            internal FlowColumn(int _tag)
            {
                this._tag = _tag;
            }

            /// <summary>
            /// Always returns the same shared instance, so reference comparison and Equals agree
            /// for this column.
            /// </summary>
            [DebuggerNonUserCode]
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public static FlowResultsExcelReport.FlowColumn ModulePublisher
            {
                [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
                [DebuggerNonUserCode]
                get { return _unique_ModulePublisher; }
            }

            [DebuggerNonUserCode]
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public bool IsModulePublisher
            {
                [DebuggerNonUserCode]
                get { return Tag == 0; }
            }

            [DebuggerNonUserCode]
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public static FlowResultsExcelReport.FlowColumn ModuleName
            {
                [CompilationMapping(SourceConstructFlags.UnionCase, 1)]
                [DebuggerNonUserCode]
                get { return _unique_ModuleName; }
            }

            [DebuggerNonUserCode]
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public bool IsModuleName
            {
                [DebuggerNonUserCode]
                get { return Tag == 1; }
            }

            [DebuggerNonUserCode]
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public static FlowResultsExcelReport.FlowColumn ObjectType
            {
                [CompilationMapping(SourceConstructFlags.UnionCase, 2)]
                [DebuggerNonUserCode]
                get { return _unique_ObjectType; }
            }

            [DebuggerNonUserCode]
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public bool IsObjectType
            {
                [DebuggerNonUserCode]
                get { return Tag == 2; }
            }

            [DebuggerNonUserCode]
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public static FlowResultsExcelReport.FlowColumn ObjectName
            {
                [CompilationMapping(SourceConstructFlags.UnionCase, 3)]
                [DebuggerNonUserCode]
                get { return _unique_ObjectName; }
            }

            [DebuggerNonUserCode]
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public bool IsObjectName
            {
                [DebuggerNonUserCode]
                get { return Tag == 3; }
            }

            [DebuggerNonUserCode]
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public static FlowResultsExcelReport.FlowColumn DataType
            {
                [CompilationMapping(SourceConstructFlags.UnionCase, 4)]
                [DebuggerNonUserCode]
                get { return _unique_DataType; }
            }

            [DebuggerNonUserCode]
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public bool IsDataType
            {
                [DebuggerNonUserCode]
                get { return Tag == 4; }
            }

            [DebuggerNonUserCode]
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public static FlowResultsExcelReport.FlowColumn NodePath
            {
                [CompilationMapping(SourceConstructFlags.UnionCase, 5)]
                [DebuggerNonUserCode]
                get { return _unique_NodePath; }
            }

            [DebuggerNonUserCode]
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public bool IsNodePath
            {
                [DebuggerNonUserCode]
                get { return Tag == 5; }
            }

            [DebuggerNonUserCode]
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public static FlowResultsExcelReport.FlowColumn Notes
            {
                [CompilationMapping(SourceConstructFlags.UnionCase, 6)]
                [DebuggerNonUserCode]
                get { return _unique_Notes; }
            }

            [DebuggerNonUserCode]
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public bool IsNotes
            {
                [DebuggerNonUserCode]
                get { return Tag == 6; }
            }

            /// <summary>
            /// Exposes the stored case number that the Header and Index switches read.
            /// </summary>
            [DebuggerNonUserCode]
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public int Tag
            {
                [DebuggerNonUserCode]
                get { return _tag; }
            }

            [SpecialName]
            [DebuggerNonUserCode]
            internal object __DebugDisplay()
            {
                return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<FlowResultsExcelReport.FlowColumn, string>>(new PrintfFormat<FSharpFunc<FlowResultsExcelReport.FlowColumn, string>, Unit, string, string, string>("%+0.8A")).Invoke(this);
            }

            public override string ToString()
            {
                return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<FlowResultsExcelReport.FlowColumn, string>>(new PrintfFormat<FSharpFunc<FlowResultsExcelReport.FlowColumn, string>, Unit, string, string, FlowResultsExcelReport.FlowColumn>("%+A")).Invoke(this);
            }

            /// <summary>
            /// Sorts columns in display order, because tag order matches Index order. For example,
            /// NodePath (5) against Notes (6) gives 5 - 6 = -1. Null sorts before any instance.
            /// </summary>
            public int CompareTo(FlowResultsExcelReport.FlowColumn obj)
            {
                if (this != null)
                {
                    if (obj != null)
                    {
                        return _tag == obj._tag ? 0 : _tag - obj._tag;
                    }
                    return 1;
                }
                return obj != null ? -1 : 0;
            }

            /// <summary>
            /// A non-null argument of another type makes the cast throw InvalidCastException. A
            /// null argument is ranked below this instance.
            /// </summary>
            public int CompareTo(object obj)
            {
                return CompareTo((FlowResultsExcelReport.FlowColumn)obj);
            }

            /// <summary>
            /// Ignores the comparer and compares tags exactly as the typed overload does.
            /// </summary>
            public int CompareTo(object obj, IComparer comp)
            {
                FlowResultsExcelReport.FlowColumn other = (FlowResultsExcelReport.FlowColumn)obj;
                if (this != null)
                {
                    if (other != null)
                    {
                        return _tag == other._tag ? 0 : _tag - other._tag;
                    }
                    return 1;
                }
                return other != null ? -1 : 0;
            }

            /// <summary>
            /// Returns the tag, 0 to 6, as the hash. Distinct columns therefore never collide.
            /// </summary>
            public int GetHashCode(IEqualityComparer comp)
            {
                if (this != null)
                {
                    return _tag;
                }
                return 0;
            }

            public sealed override int GetHashCode()
            {
                return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
            }

            public bool Equals(FlowResultsExcelReport.FlowColumn obj, IEqualityComparer comp)
            {
                if (this != null)
                {
                    return obj != null && _tag == obj._tag;
                }
                return obj is null;
            }

            public bool Equals(object obj, IEqualityComparer comp)
            {
                FlowResultsExcelReport.FlowColumn other = obj as FlowResultsExcelReport.FlowColumn;
                if (other != null)
                {
                    return Equals(other, comp);
                }
                return false;
            }

            /// <summary>
            /// Maps the tag to the column's heading text. Tag 0, and any value outside 1 to 6,
            /// falls to the default branch and reads "Module Publisher".
            /// </summary>
            public string Header
            {
                get
                {
                    switch (Tag)
                    {
                        case 1: return "Module Name";
                        case 2: return "Object Type";
                        case 3: return "Object Name";
                        case 4: return "Data Type";
                        case 5: return "Node Path";
                        case 6: return "Notes";
                        default: return "Module Publisher";
                    }
                }
            }

            /// <summary>
            /// One-based column position, matching the one-based addressing of ClosedXML cells seen
            /// in worksheet.Cell(1, 1). For example, DataType has tag 4 and so sits in column 5.
            /// Tag 0, and any out-of-range tag, maps to column 1.
            /// </summary>
            public int Index
            {
                get
                {
                    switch (Tag)
                    {
                        case 1: return 2;
                        case 2: return 3;
                        case 3: return 4;
                        case 4: return 5;
                        case 5: return 6;
                        case 6: return 7;
                        default: return 1;
                    }
                }
            }

            /// <summary>
            /// Equal only when both sides are instances with the same tag. A null argument against
            /// a live instance gives false.
            /// </summary>
            public bool Equals(FlowResultsExcelReport.FlowColumn obj)
            {
                if (this != null)
                {
                    return obj != null && _tag == obj._tag;
                }
                return obj is null;
            }

            /// <summary>
            /// Returns false for null or any non-FlowColumn argument instead of throwing.
            /// </summary>
            public sealed override bool Equals(object obj)
            {
                FlowResultsExcelReport.FlowColumn other = obj as FlowResultsExcelReport.FlowColumn;
                if (other != null)
                {
                    return Equals(other);
                }
                return false;
            }
        }

        /// <summary>
        /// Identifies what a flow row belongs to. It is one of three cases: AlObject, carrying
        /// publisher, module name, object type and object name; DataType, carrying a name; or
        /// Unresolved, carrying nothing. Tag is derived from the runtime subclass (AlObject 0,
        /// DataType 1, Unresolved 2). Sorting therefore places every AlObject before every DataType
        /// and every DataType before Unresolved. Within a case, fields are compared by
        /// CompareFlowContexts.
        /// </summary>
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [RequireQualifiedAccess]
        [DebuggerDisplay("{__DebugDisplay(),nq}")]
        [CompilationMapping(SourceConstructFlags.SumType)]
        public abstract class FlowContext : IEquatable<FlowResultsExcelReport.FlowContext>, IStructuralEquatable, IComparable<FlowResultsExcelReport.FlowContext>, IComparable, IStructuralComparable
        {
            /// <summary>
            /// Unresolved has no fields, so this single instance stands for every occurrence
            /// returned by the Unresolved property.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly static FlowResultsExcelReport.FlowContext _unique_Unresolved = new FlowResultsExcelReport.FlowContext._Unresolved();

            /// <summary>
            /// Internal constructor: only classes inside this assembly can derive from it. That
            /// keeps the three nested cases as the full set seen by outside code.
            /// </summary>
            [DebuggerNonUserCode]
            internal FlowContext()
            {
            }
            /// <summary>
            /// Stores the four arguments as given, with no null or empty checks. Null strings still
            /// compare, hash and test equal without throwing, because CompareOrdinal, static
            /// string.Equals and the hash helper all accept null.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
            [DebuggerNonUserCode]
            public static FlowContext NewAlObject(string _publisher, string _moduleName, Vallavan.Syntax.ObjectType _objectType, string _objectName)
            {
                return new FlowContext.AlObject(_publisher, _moduleName, _objectType, _objectName);
            }
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            [DebuggerNonUserCode]
            public bool IsAlObject
            {
                [DebuggerNonUserCode]
                get { return this is FlowContext.AlObject; }
            }
            /// <summary>
            /// Builds a new instance on every call. Two DataType values with the same name are
            /// equal through Equals even though they are different objects.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.UnionCase, 1)]
            [DebuggerNonUserCode]
            public static FlowContext NewDataType(string _name)
            {
                return new FlowContext.DataType(_name);
            }
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            [DebuggerNonUserCode]
            public bool IsDataType
            {
                [DebuggerNonUserCode]
                get { return this is FlowContext.DataType; }
            }
            /// <summary>
            /// Always returns the one shared Unresolved instance.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            [DebuggerNonUserCode]
            public static FlowContext Unresolved
            {
                [CompilationMapping(SourceConstructFlags.UnionCase, 2)]
                [DebuggerNonUserCode]
                get { return FlowContext._unique_Unresolved; }
            }
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            [DebuggerNonUserCode]
            public bool IsUnresolved
            {
                [DebuggerNonUserCode]
                get { return this is FlowContext._Unresolved; }
            }
            /// <summary>
            /// Computed by type tests rather than stored. Any FlowContext that is neither AlObject
            /// nor DataType reports 2, the Unresolved tag.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            [DebuggerNonUserCode]
            public int Tag
            {
                [DebuggerNonUserCode]
                get { return this is FlowContext.AlObject ? 0 : (this is FlowContext.DataType ? 1 : 2); }
            }

            [SpecialName]
            [DebuggerNonUserCode]
            internal object __DebugDisplay()
            {
                return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<FlowResultsExcelReport.FlowContext, string>>(new PrintfFormat<FSharpFunc<FlowResultsExcelReport.FlowContext, string>, Unit, string, string, string>("%+0.8A")).Invoke(this);
            }

            public override string ToString()
            {
                return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<FlowResultsExcelReport.FlowContext, string>>(new PrintfFormat<FSharpFunc<FlowResultsExcelReport.FlowContext, string>, Unit, string, string, FlowResultsExcelReport.FlowContext>("%+A")).Invoke(this);
            }

            /// <summary>
            /// Orders first by tag difference. For example, an AlObject (0) against a DataType (1)
            /// yields -1 without looking at any field. Only same-tag pairs reach
            /// CompareFlowContexts, which relies on both sides being the same subclass.
            /// </summary>
            public int CompareTo(FlowResultsExcelReport.FlowContext obj)
            {
                if (this != null)
                {
                    if (obj != null)
                    {
                        int thisTag = Tag;
                        int objTag = obj.Tag;
                        if (thisTag == objTag)
                        {
                            return FlowResultsExcelReport.CompareFlowContexts(this, obj, null);
                        }
                        return thisTag - objTag;
                    }
                    return 1;
                }
                return obj != null ? -1 : 0;
            }

            /// <summary>
            /// The cast throws InvalidCastException for a non-null argument of another type. A null
            /// argument ranks below this instance.
            /// </summary>
            public int CompareTo(object obj)
            {
                return CompareTo((FlowResultsExcelReport.FlowContext)obj);
            }

            /// <summary>
            /// Passes null for the unit argument and does not pass comp on, so the supplied
            /// comparer has no effect. The result matches the typed CompareTo.
            /// </summary>
            public int CompareTo(object obj, IComparer comp)
            {
                FlowResultsExcelReport.FlowContext other = (FlowResultsExcelReport.FlowContext)obj;
                if (this != null)
                {
                    if (other != null)
                    {
                        int thisTag = Tag;
                        int otherTag = other.Tag;
                        if (thisTag == otherTag)
                        {
                            return FlowResultsExcelReport.CompareFlowContextsOrdinal(this, other, null);
                        }
                        return thisTag - otherTag;
                    }
                    return 1;
                }
                return other != null ? -1 : 0;
            }

            /// <summary>
            /// Delegates to HashFlowContext, which folds the case's fields into one int. Unresolved
            /// hashes to the constant 2.
            /// </summary>
            public int GetHashCode(IEqualityComparer comp)
            {
                if (this != null)
                {
                    return FlowResultsExcelReport.HashFlowContext(this, null);
                }
                return 0;
            }

            public sealed override int GetHashCode()
            {
                return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
            }

            /// <summary>
            /// Different tags are unequal immediately. Same-tag pairs compare field by field using
            /// ordinal string equality and enum equality, and two Unresolved values are always
            /// equal. The comparer argument is not consulted.
            /// </summary>
            public bool Equals(FlowResultsExcelReport.FlowContext obj, IEqualityComparer comp)
            {
                if (this != null)
                {
                    if (obj != null)
                    {
                        if (Tag != obj.Tag)
                        {
                            return false;
                        }
                        // The tags already match, so obj is also an AlObject and the cast below
                        // cannot fail.
                        if (this is FlowContext.AlObject)
                        {
                            FlowContext.AlObject left = (FlowContext.AlObject)this;
                            FlowContext.AlObject right = (FlowContext.AlObject)obj;
                            return string.Equals(left._publisher, right._publisher)
                                && string.Equals(left._moduleName, right._moduleName)
                                && left._objectType == right._objectType
                                && string.Equals(left._objectName, right._objectName);
                        }
                        if (this is FlowContext.DataType)
                        {
                            FlowContext.DataType left = (FlowContext.DataType)this;
                            FlowContext.DataType right = (FlowContext.DataType)obj;
                            return string.Equals(left._name, right._name);
                        }
                        // Only Unresolved reaches this point, and it has no fields to compare.
                        return true;
                    }
                    return false;
                }
                return obj is null;
            }

            /// <summary>
            /// Returns false for null or any non-FlowContext argument instead of throwing.
            /// </summary>
            public bool Equals(object obj, IEqualityComparer comp)
            {
                FlowResultsExcelReport.FlowContext other = obj as FlowResultsExcelReport.FlowContext;
                if (other != null)
                {
                    return Equals(other, comp);
                }
                return false;
            }

            /// <summary>
            /// Forwards with the generic equality comparer, so the typed and comparer-taking
            /// overloads give the same answer.
            /// </summary>
            public bool Equals(FlowResultsExcelReport.FlowContext obj)
            {
                return Equals(obj, LanguagePrimitives.GenericEqualityComparer);
            }

            public sealed override bool Equals(object obj)
            {
                FlowResultsExcelReport.FlowContext other = obj as FlowResultsExcelReport.FlowContext;
                if (other != null)
                {
                    return Equals(other);
                }
                return false;
            }

            /// <summary>
            /// Case 1. Holds only the name, which is compared ordinally in both equality and
            /// ordering.
            /// </summary>
            [DebuggerDisplay("{__DebugDisplay(),nq}")]
            [DebuggerTypeProxy(typeof(FlowContext.DataTypeDebugView))]
            [SpecialName]
            [Serializable]
            public class DataType : FlowContext
            {
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal readonly string _name;

                [DebuggerNonUserCode]
                internal DataType(string _name)
                {
                    this._name = _name;
                }
                [CompilationMapping(SourceConstructFlags.Field, 1, 0)]
                [DebuggerNonUserCode]
                public string name
                {
                    [DebuggerNonUserCode]
                    get { return _name; }
                }
            }

            /// <summary>
            /// Case 2. It is internal, so outside code reaches it only through the Unresolved
            /// property and IsUnresolved.
            /// </summary>
            [DebuggerDisplay("{__DebugDisplay(),nq}")]
            [DebuggerTypeProxy(typeof(FlowContext.UnresolvedDebugView))]
            [SpecialName]
            [Serializable]
            internal class _Unresolved : FlowContext
            {
                [DebuggerNonUserCode]
                internal _Unresolved()
                {
                }
            }

            /// <summary>
            /// Case 0. The four fields are the sort keys in their declared order: publisher, module
            /// name, object type, then object name.
            /// </summary>
            [DebuggerDisplay("{__DebugDisplay(),nq}")]
            [DebuggerTypeProxy(typeof(FlowContext.AlObjectDebugView))]
            [SpecialName]
            [Serializable]
            public class AlObject : FlowContext
            {
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal readonly string _publisher;
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal readonly string _moduleName;
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal readonly Vallavan.Syntax.ObjectType _objectType;
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal readonly string _objectName;

                [DebuggerNonUserCode]
                internal AlObject(string _publisher, string _moduleName, Vallavan.Syntax.ObjectType _objectType, string _objectName)
                {
                    this._publisher = _publisher;
                    this._moduleName = _moduleName;
                    this._objectType = _objectType;
                    this._objectName = _objectName;
                }
                [CompilationMapping(SourceConstructFlags.Field, 0, 0)]
                [DebuggerNonUserCode]
                public string publisher
                {
                    [DebuggerNonUserCode]
                    get { return _publisher; }
                }
                [CompilationMapping(SourceConstructFlags.Field, 0, 1)]
                [DebuggerNonUserCode]
                public string moduleName
                {
                    [DebuggerNonUserCode]
                    get { return _moduleName; }
                }
                [CompilationMapping(SourceConstructFlags.Field, 0, 2)]
                [DebuggerNonUserCode]
                public Vallavan.Syntax.ObjectType objectType
                {
                    [DebuggerNonUserCode]
                    get { return _objectType; }
                }
                [CompilationMapping(SourceConstructFlags.Field, 0, 3)]
                [DebuggerNonUserCode]
                public string objectName
                {
                    [DebuggerNonUserCode]
                    get { return _objectName; }
                }
            }

            /// <summary>
            /// Debugger proxy registered by DebuggerTypeProxy on AlObject. It presents the four
            /// private fields as plain properties in the debugger's variable view.
            /// </summary>
            [SpecialName]
            internal class AlObjectDebugView
            {
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal FlowContext.AlObject _obj;

                [DebuggerNonUserCode]
                public AlObjectDebugView(FlowContext.AlObject obj)
                {
                    _obj = obj;
                }
                [CompilationMapping(SourceConstructFlags.Field, 0, 0)]
                [DebuggerNonUserCode]
                public string publisher
                {
                    [DebuggerNonUserCode]
                    get { return _obj._publisher; }
                }
                [CompilationMapping(SourceConstructFlags.Field, 0, 1)]
                [DebuggerNonUserCode]
                public string moduleName
                {
                    [DebuggerNonUserCode]
                    get { return _obj._moduleName; }
                }
                [CompilationMapping(SourceConstructFlags.Field, 0, 2)]
                [DebuggerNonUserCode]
                public Vallavan.Syntax.ObjectType objectType
                {
                    [DebuggerNonUserCode]
                    get { return _obj._objectType; }
                }
                [CompilationMapping(SourceConstructFlags.Field, 0, 3)]
                [DebuggerNonUserCode]
                public string objectName
                {
                    [DebuggerNonUserCode]
                    get { return _obj._objectName; }
                }
            }

            /// <summary>
            /// Debugger proxy for DataType, exposing its single name field.
            /// </summary>
            [SpecialName]
            internal class DataTypeDebugView
            {
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal FlowContext.DataType _obj;

                [DebuggerNonUserCode]
                public DataTypeDebugView(FlowContext.DataType obj)
                {
                    _obj = obj;
                }
                [CompilationMapping(SourceConstructFlags.Field, 1, 0)]
                [DebuggerNonUserCode]
                public string name
                {
                    [DebuggerNonUserCode]
                    get { return _obj._name; }
                }
            }

            /// <summary>
            /// Debugger proxy for the Unresolved case. It has no fields to show.
            /// </summary>
            [SpecialName]
            internal class UnresolvedDebugView
            {
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal FlowContext._Unresolved _obj;

                [DebuggerNonUserCode]
                public UnresolvedDebugView(FlowContext._Unresolved obj)
                {
                    _obj = obj;
                }
            }
        }

        /// <summary>
        /// One row of flow output: its context plus node-path and notes text. Rows sort by context
        /// (case first, then fields), then node path, then notes, all ordinally. Sorting a
        /// collection of rows therefore keeps rows of the same object together.
        /// </summary>
        [Serializable]
        [CompilationMapping(SourceConstructFlags.RecordType)]
        public sealed class FlowRow : IEquatable<FlowResultsExcelReport.FlowRow>, IComparable<FlowResultsExcelReport.FlowRow>, IComparable, IStructuralEquatable, IStructuralComparable
        {
            /// <summary>
            /// Must not be null: CompareTo, Equals and GetHashCode call members on it directly.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal FlowResultsExcelReport.FlowContext context;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal string nodePath;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal string notes;
            [CompilationMapping(SourceConstructFlags.Field, 0)]
            public FlowResultsExcelReport.FlowContext Context
            {
                [DebuggerNonUserCode]
                get { return context; }
            }
            [CompilationMapping(SourceConstructFlags.Field, 1)]
            public string NodePath
            {
                [DebuggerNonUserCode]
                get { return nodePath; }
            }
            [CompilationMapping(SourceConstructFlags.Field, 2)]
            public string Notes
            {
                [DebuggerNonUserCode]
                get { return notes; }
            }
            /// <summary>
            /// Stores the arguments without validation. nodePath and notes may be null, because
            /// ordinal comparison, static string.Equals and the null-aware hash accept it.
            /// </summary>
            public FlowRow(FlowResultsExcelReport.FlowContext context, string nodePath, string notes)
            {
                this.context = context;
                this.nodePath = nodePath;
                this.notes = notes;
            }

            public override string ToString()
            {
                return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<FlowResultsExcelReport.FlowRow, string>>(new PrintfFormat<FSharpFunc<FlowResultsExcelReport.FlowRow, string>, Unit, string, string, FlowResultsExcelReport.FlowRow>("%+A")).Invoke(this);
            }

            /// <summary>
            /// Compares the context through its comparer-taking overload first. Ties fall through
            /// to ordinal node path, then ordinal notes. CompareOrdinal ranks null below any
            /// string, so a row with null notes sorts before one with empty notes.
            /// </summary>
            public int CompareTo(FlowResultsExcelReport.FlowRow obj)
            {
                if (this != null)
                {
                    if (obj != null)
                    {
                        int diff = context.CompareTo(obj.context, LanguagePrimitives.GenericComparer);
                        if (diff != 0) return diff;
                        diff = string.CompareOrdinal(nodePath, obj.nodePath);
                        if (diff != 0) return diff;
                        return string.CompareOrdinal(notes, obj.notes);
                    }
                    else
                    {
                        return 1;
                    }
                }
                else
                {
                    if (obj != null)
                    {
                        return -1;
                    }
                    else
                    {
                        return 0;
                    }
                }
            }
            /// <summary>
            /// A non-FlowRow argument makes the cast throw. A null argument ranks below this row.
            /// </summary>
            public int CompareTo(object obj)
            {
                return CompareTo((FlowResultsExcelReport.FlowRow)obj);
            }

            /// <summary>
            /// Same key order as the typed overload. Here comp is forwarded to the context
            /// comparison, although FlowContext's comparer overload does not use it.
            /// </summary>
            public int CompareTo(object obj, IComparer comp)
            {
                FlowResultsExcelReport.FlowRow objTemp = (FlowResultsExcelReport.FlowRow)obj;
                if (this != null)
                {
                    if (objTemp != null)
                    {
                        int diff = context.CompareTo(objTemp.context, comp);
                        if (diff != 0) return diff;
                        diff = string.CompareOrdinal(nodePath, objTemp.nodePath);
                        if (diff != 0) return diff;
                        return string.CompareOrdinal(notes, objTemp.notes);
                    }
                    else
                    {
                        return 1;
                    }
                }
                else
                {
                    if (objTemp != null)
                    {
                        return -1;
                    }
                    else
                    {
                        return 0;
                    }
                }
            }

            /// <summary>
            /// Folds notes, then nodePath, then context into one int. Each step adds the field
            /// hash, the running hash shifted left by 6 and right by 2, and a fixed constant.
            /// Because hash starts at 0, both shifts contribute nothing on the first step, so that
            /// step is just the constant plus the notes hash. String hashes come from
            /// string.GetHashCode, which on .NET Core differs from process to process, so these
            /// numbers are not stable across runs.
            /// </summary>
            public int GetHashCode(IEqualityComparer comp)
            {
                if (this != null)
                {
                    int hash = 0;
                    hash = -1640531527 + ((!(notes is null) ? notes.GetHashCode() : 0) + ((hash << 6) + (hash >> 2)));
                    hash = -1640531527 + ((!(nodePath is null) ? nodePath.GetHashCode() : 0) + ((hash << 6) + (hash >> 2)));
                    hash = -1640531527 + (context.GetHashCode(comp) + ((hash << 6) + (hash >> 2)));
                    return hash;
                }
                else
                {
                    return 0;
                }
            }

            /// <summary>
            /// Uses the generic equality comparer, which the context's hash ignores anyway.
            /// </summary>
            public sealed override int GetHashCode()
            {
                return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
            }

            /// <summary>
            /// Checks context equality first, then ordinal nodePath and notes. The first mismatch
            /// returns false, and a null argument is never equal to a live row.
            /// </summary>
            public bool Equals(FlowResultsExcelReport.FlowRow obj, IEqualityComparer comp)
            {
                if (this != null)
                {
                    if (obj != null)
                    {
                        if (context.Equals(obj.context, comp))
                        {
                            if (string.Equals(nodePath, obj.nodePath))
                            {
                                return string.Equals(notes, obj.notes);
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
                    return obj is null;
                }
            }

            /// <summary>
            /// Returns false for null or a non-FlowRow argument without throwing.
            /// </summary>
            public bool Equals(object obj, IEqualityComparer comp)
            {
                FlowResultsExcelReport.FlowRow bobj = this;
                FlowResultsExcelReport.FlowRow aobj = obj as FlowResultsExcelReport.FlowRow;
                if (aobj != null)
                {
                  return bobj.Equals(aobj, comp);
                }
                else
                {
                  return false;
                }
            }

            /// <summary>
            /// Calls the context's typed Equals, which uses the generic comparer, so this overload
            /// agrees with the comparer-taking one.
            /// </summary>
            public bool Equals(FlowResultsExcelReport.FlowRow obj)
            {
                if (this != null)
                {
                  if (obj != null)
                  {
                      if (context.Equals(obj.context))
                      {
                          if (string.Equals(nodePath, obj.nodePath))
                          {
                              return string.Equals(notes, obj.notes);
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
                  return obj is null;
                }
            }

            /// <summary>
            /// Non-FlowRow arguments, including null, give false.
            /// </summary>
            public sealed override bool Equals(object obj)
            {
                FlowResultsExcelReport.FlowRow aobj = obj as FlowResultsExcelReport.FlowRow;
                if (aobj != null)
                {
                  return Equals(aobj);
                }
                else
                {
                  return false;
                }
            }
        }

        /// <summary>
        /// Records when and where the workbook was produced. WriteGeneratorSheet writes When in the
        /// round-trip "o" format and Where verbatim. Ordering is by time first, then by ordinal
        /// location.
        /// </summary>
        [Serializable]
        [CompilationMapping(SourceConstructFlags.RecordType)]
        public sealed class Generator : IEquatable<FlowResultsExcelReport.Generator>, IComparable<FlowResultsExcelReport.Generator>, IComparable, IStructuralEquatable, IStructuralComparable
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)] internal DateTimeOffset createdAt;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)] internal string location;
            [CompilationMapping(SourceConstructFlags.Field, 0)] public DateTimeOffset When { [DebuggerNonUserCode]
                get { return createdAt; } }
            [CompilationMapping(SourceConstructFlags.Field, 1)] public string Where { [DebuggerNonUserCode]
                get { return location; } }
            /// <summary>
            /// Stores both values unchanged. The @ prefixes only let the parameters use the
            /// contextual keywords when and where as names.
            /// </summary>
            public Generator(DateTimeOffset @when, string @where)
            {
                createdAt = @when;
                location = @where;
            }

            public override string ToString()
            {
                return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<Generator, string>>(new PrintfFormat<FSharpFunc<Generator, string>, Unit, string, string, Generator>("%+A")).Invoke(this);
            }

            /// <summary>
            /// DateTimeOffset ordering goes by the UTC instant. So 10:00 at +02:00 and 08:00 at
            /// +00:00 tie, and the ordinal location comparison decides. Null sorts before any
            /// instance.
            /// </summary>
            public int CompareTo(Generator obj)
            {
                if (this != null)
                {
                    if (obj != null)
                    {
                        int diff = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<DateTimeOffset>(LanguagePrimitives.GenericComparer, createdAt, obj.createdAt);
                        if (diff != 0) return diff;
                        return string.CompareOrdinal(location, obj.location);
                    }
                    else
                    {
                        return 1;
                    }
                }
                else
                {
                    if (obj != null)
                    {
                        return -1;
                    }
                    else
                    {
                        return 0;
                    }
                }
            }
            public int CompareTo(object obj)
            {
                return CompareTo((Generator)obj);
            }

            /// <summary>
            /// Same order as the typed overload, but the time comparison goes through the supplied
            /// comparer.
            /// </summary>
            public int CompareTo(object obj, IComparer comp)
            {
                FlowResultsExcelReport.Generator objTemp = (FlowResultsExcelReport.Generator)obj;
                if (this != null)
                {
                  if (objTemp != null)
                  {
                      int diff = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<DateTimeOffset>(comp, createdAt, objTemp.createdAt);
                      if (diff != 0) return diff;
                      return string.CompareOrdinal(location, objTemp.location);
                  }
                  else
                  {
                      return 1;
                  }
                }
                else
                {
                  if (objTemp != null)
                  {
                      return -1;
                  }
                  else
                  {
                      return 0;
                  }
                }
            }

            /// <summary>
            /// Folds location first, then the time. DateTimeOffset hashes by UTC instant, so two
            /// equal instants with different offsets produce the same hash, which is consistent
            /// with Equals.
            /// </summary>
            public int GetHashCode(IEqualityComparer comp)
            {
                if (this != null)
                {
                    int hash = 0;
                    hash = -1640531527 + ((!(location is null) ? location.GetHashCode() : 0) + ((hash << 6) + (hash >> 2)));
                    hash = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<DateTimeOffset>(comp, createdAt) + ((hash << 6) + (hash >> 2)));
                    return hash;
                }
                else
                {
                    return 0;
                }
            }

            public sealed override int GetHashCode()
            {
                return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
            }

            /// <summary>
            /// Times are compared through the supplied comparer. Equal instants count as equal even
            /// when their offsets differ, and then the location must match ordinally.
            /// </summary>
            public bool Equals(FlowResultsExcelReport.Generator obj, IEqualityComparer comp)
            {
                if (this != null)
                {
                    if (obj != null)
                    {
                        if (LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<DateTimeOffset>(comp, createdAt, obj.createdAt))
                        {
                            return string.Equals(location, obj.location);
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
                  return obj is null;
                }
            }

            /// <summary>
            /// Returns false for null or a non-Generator argument without throwing.
            /// </summary>
            public bool Equals(object obj, IEqualityComparer comp)
            {
                FlowResultsExcelReport.Generator bobj = this;
                FlowResultsExcelReport.Generator aobj = obj as FlowResultsExcelReport.Generator;
                if (aobj != null)
                {
                  return bobj.Equals(aobj, comp);
                }
                else
                {
                  return false;
                }
            }

            /// <summary>
            /// Same rule as the comparer overload, using FSharp.Core's generic equality for the
            /// time.
            /// </summary>
            public bool Equals(FlowResultsExcelReport.Generator obj)
            {
                if (this != null)
                {
                  if (obj != null)
                  {
                      if (LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<DateTimeOffset>(createdAt, obj.createdAt))
                      {
                          return string.Equals(location, obj.location);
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
                  return obj is null;
                }
            }

            public sealed override bool Equals(object obj)
            {
                FlowResultsExcelReport.Generator aobj = obj as FlowResultsExcelReport.Generator;
                if (aobj != null)
                {
                  return Equals(aobj);
                }
                else
                {
                  return false;
                }
            }
        }

        /// <summary>
        /// Records which graph query produced the flows, as one of five cases tagged 0 to 4:
        /// OutboundFlows, InboundFlows, ShortestPath, ReachableCommitting and ReachableRimding.
        /// NoEquality and NoComparison leave it without equality or ordering members, so two
        /// scenarios compare only by reference through object.Equals.
        /// </summary>
        [DebuggerDisplay("{__DebugDisplay(),nq}")]
        [RequireQualifiedAccess]
        [Serializable]
        [NoEquality]
        [NoComparison]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [CompilationMapping(SourceConstructFlags.SumType)]
        public abstract class FlowScenario
        {
            /// <summary>
            /// Set by each case's constructor through base(n). The Is* properties test this value,
            /// while WriteGeneratorSheet dispatches on the runtime type instead.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly int _tag;

            /// <summary>
            /// Internal, so only nested cases in this assembly derive from it. The tag they pass is
            /// what Tag and the Is* properties report.
            /// </summary>
            [DebuggerNonUserCode]
            internal FlowScenario(int _tag)
            {
                this._tag = _tag;
            }
            [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
            [DebuggerNonUserCode]
            public static FlowScenario NewOutboundFlows(Vallavan.Syntax.PrismPath.PrismPath _source)
            {
                return new FlowScenario.OutboundFlows(_source);
            }
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            [DebuggerNonUserCode]
            public bool IsOutboundFlows
            {
                [DebuggerNonUserCode]
                get { return _tag == 0; }
            }
            [CompilationMapping(SourceConstructFlags.UnionCase, 1)]
            [DebuggerNonUserCode]
            public static FlowScenario NewInboundFlows(Vallavan.Syntax.PrismPath.PrismPath _target)
            {
                return new FlowScenario.InboundFlows(_target);
            }
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            [DebuggerNonUserCode]
            public bool IsInboundFlows
            {
                [DebuggerNonUserCode]
                get { return _tag == 1; }
            }
            [CompilationMapping(SourceConstructFlags.UnionCase, 2)]
            [DebuggerNonUserCode]
            public static FlowScenario NewShortestPath(FlowResultsExcelReport.NodeDescriptor _source, FlowResultsExcelReport.NodeDescriptor _target)
            {
                return new FlowScenario.ShortestPath(_source, _target);
            }
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            [DebuggerNonUserCode]
            public bool IsShortestPath
            {
                [DebuggerNonUserCode]
                get { return _tag == 2; }
            }
            [CompilationMapping(SourceConstructFlags.UnionCase, 3)]
            [DebuggerNonUserCode]
            public static FlowScenario NewReachableCommitting(Vallavan.Syntax.PrismPath.PrismPath _source)
            {
                return new FlowScenario.ReachableCommitting(_source);
            }
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            [DebuggerNonUserCode]
            public bool IsReachableCommitting
            {
                [DebuggerNonUserCode]
                get { return _tag == 3; }
            }
            /// <summary>
            /// Carries a source path, an int table value and a read-only dictionary from int to
            /// object. All three are stored as passed, without validation.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.UnionCase, 4)]
            [DebuggerNonUserCode]
            public static FlowScenario NewReachableRimding(Vallavan.Syntax.PrismPath.PrismPath _source, int _table, IReadOnlyDictionary<int, object> _descriptors)
            {
                return new FlowScenario.ReachableRimding(_source, _table, _descriptors);
            }
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            [DebuggerNonUserCode]
            public bool IsReachableRimding
            {
                [DebuggerNonUserCode]
                get { return _tag == 4; }
            }
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            [DebuggerNonUserCode]
            public int Tag
            {
                [DebuggerNonUserCode]
                get { return _tag; }
            }

            [SpecialName]
            [DebuggerNonUserCode]
            internal object __DebugDisplay()
            {
                return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<FlowResultsExcelReport.FlowScenario, string>>(new PrintfFormat<FSharpFunc<FlowResultsExcelReport.FlowScenario, string>, Unit, string, string, string>("%+0.8A")).Invoke(this);
            }

            public override string ToString()
            {
                return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<FlowResultsExcelReport.FlowScenario, string>>(new PrintfFormat<FSharpFunc<FlowResultsExcelReport.FlowScenario, string>, Unit, string, string, FlowResultsExcelReport.FlowScenario>("%+A")).Invoke(this);
            }

            /// <summary>
            /// Case 0. A single source path, which the Generator sheet shows both as UriString and
            /// as PrettyPrint text.
            /// </summary>
            [DebuggerDisplay("{__DebugDisplay(),nq}")]
            [DebuggerTypeProxy(typeof(FlowScenario.OutboundFlowsDebugView))]
            [SpecialName]
            [Serializable]
            public class OutboundFlows : FlowScenario
            {
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal readonly Vallavan.Syntax.PrismPath.PrismPath _source;

                [DebuggerNonUserCode]
                internal OutboundFlows(Vallavan.Syntax.PrismPath.PrismPath _source)
                    : base(0)
                {
                    this._source = _source;
                }
                [CompilationMapping(SourceConstructFlags.Field, 0, 0)]
                [DebuggerNonUserCode]
                public Vallavan.Syntax.PrismPath.PrismPath source
                {
                    [DebuggerNonUserCode]
                    get { return _source; }
                }
            }

            /// <summary>
            /// Case 1. A single target path, which WriteGeneratorSheet reaches through its default
            /// branch.
            /// </summary>
            [DebuggerDisplay("{__DebugDisplay(),nq}")]
            [DebuggerTypeProxy(typeof(FlowScenario.InboundFlowsDebugView))]
            [SpecialName]
            [Serializable]
            public class InboundFlows : FlowScenario
            {
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal readonly Vallavan.Syntax.PrismPath.PrismPath _target;

                [DebuggerNonUserCode]
                internal InboundFlows(Vallavan.Syntax.PrismPath.PrismPath _target)
                    : base(1)
                {
                    this._target = _target;
                }
                [CompilationMapping(SourceConstructFlags.Field, 1, 0)]
                [DebuggerNonUserCode]
                public Vallavan.Syntax.PrismPath.PrismPath target
                {
                    [DebuggerNonUserCode]
                    get { return _target; }
                }
            }

            /// <summary>
            /// Case 2. Both ends are NodeDescriptor values rather than paths, and
            /// WriteShortestPathScenario writes the sheet rows for it.
            /// </summary>
            [DebuggerDisplay("{__DebugDisplay(),nq}")]
            [DebuggerTypeProxy(typeof(FlowScenario.ShortestPathDebugView))]
            [SpecialName]
            [Serializable]
            public class ShortestPath : FlowScenario
            {
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal readonly FlowResultsExcelReport.NodeDescriptor _source;
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal readonly FlowResultsExcelReport.NodeDescriptor _target;

                [DebuggerNonUserCode]
                internal ShortestPath(FlowResultsExcelReport.NodeDescriptor _source, FlowResultsExcelReport.NodeDescriptor _target)
                    : base(2)
                {
                    this._source = _source;
                    this._target = _target;
                }
                [CompilationMapping(SourceConstructFlags.Field, 2, 0)]
                [DebuggerNonUserCode]
                public FlowResultsExcelReport.NodeDescriptor source
                {
                    [DebuggerNonUserCode]
                    get { return _source; }
                }
                [CompilationMapping(SourceConstructFlags.Field, 2, 1)]
                [DebuggerNonUserCode]
                public FlowResultsExcelReport.NodeDescriptor target
                {
                    [DebuggerNonUserCode]
                    get { return _target; }
                }
            }

            /// <summary>
            /// Case 3. A single source path, laid out on the Generator sheet in the same rows as
            /// OutboundFlows.
            /// </summary>
            [DebuggerDisplay("{__DebugDisplay(),nq}")]
            [DebuggerTypeProxy(typeof(FlowScenario.ReachableCommittingDebugView))]
            [SpecialName]
            [Serializable]
            public class ReachableCommitting : FlowScenario
            {
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal readonly Vallavan.Syntax.PrismPath.PrismPath _source;

                [DebuggerNonUserCode]
                internal ReachableCommitting(Vallavan.Syntax.PrismPath.PrismPath _source)
                    : base(3)
                {
                    this._source = _source;
                }
                [CompilationMapping(SourceConstructFlags.Field, 3, 0)]
                [DebuggerNonUserCode]
                public Vallavan.Syntax.PrismPath.PrismPath source
                {
                    [DebuggerNonUserCode]
                    get { return _source; }
                }
            }

            /// <summary>
            /// Case 4. Its rows on the Generator sheet are written by
            /// WriteReachableRimdingScenario.
            /// </summary>
            [DebuggerDisplay("{__DebugDisplay(),nq}")]
            [DebuggerTypeProxy(typeof(FlowScenario.ReachableRimdingDebugView))]
            [SpecialName]
            [Serializable]
            public class ReachableRimding : FlowScenario
            {
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal readonly Vallavan.Syntax.PrismPath.PrismPath _source;
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal readonly int _table;
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal readonly IReadOnlyDictionary<int, object> _descriptors;

                [DebuggerNonUserCode]
                internal ReachableRimding(Vallavan.Syntax.PrismPath.PrismPath _source, int _table, IReadOnlyDictionary<int, object> _descriptors)
                    : base(4)
                {
                    this._source = _source;
                    this._table = _table;
                    this._descriptors = _descriptors;
                }
                [CompilationMapping(SourceConstructFlags.Field, 4, 0)]
                [DebuggerNonUserCode]
                public Vallavan.Syntax.PrismPath.PrismPath source
                {
                    [DebuggerNonUserCode]
                    get { return _source; }
                }
                [CompilationMapping(SourceConstructFlags.Field, 4, 1)]
                [DebuggerNonUserCode]
                public int table
                {
                    [DebuggerNonUserCode]
                    get { return _table; }
                }
                [CompilationMapping(SourceConstructFlags.Field, 4, 2)]
                [DebuggerNonUserCode]
                public IReadOnlyDictionary<int, object> descriptors
                {
                    [DebuggerNonUserCode]
                    get { return _descriptors; }
                }
            }

            /// <summary>
            /// Debugger proxies for the scenario cases. Each wraps one instance and exposes its
            /// private fields as properties in the debugger's variable view.
            /// </summary>
            [SpecialName]
            internal class OutboundFlowsDebugView
            {
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal FlowScenario.OutboundFlows _obj;

                [DebuggerNonUserCode]
                public OutboundFlowsDebugView(FlowScenario.OutboundFlows obj)
                {
                    _obj = obj;
                }
                [CompilationMapping(SourceConstructFlags.Field, 0, 0)]
                [DebuggerNonUserCode]
                public Vallavan.Syntax.PrismPath.PrismPath source
                {
                    [DebuggerNonUserCode]
                    get { return _obj._source; }
                }
            }

            [SpecialName]
            internal class InboundFlowsDebugView
            {
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal FlowScenario.InboundFlows _obj;

                [DebuggerNonUserCode]
                public InboundFlowsDebugView(FlowScenario.InboundFlows obj)
                {
                    _obj = obj;
                }
                [CompilationMapping(SourceConstructFlags.Field, 1, 0)]
                [DebuggerNonUserCode]
                public Vallavan.Syntax.PrismPath.PrismPath target
                {
                    [DebuggerNonUserCode]
                    get { return _obj._target; }
                }
            }

            [SpecialName]
            internal class ShortestPathDebugView
            {
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal FlowScenario.ShortestPath _obj;

                [DebuggerNonUserCode]
                public ShortestPathDebugView(FlowScenario.ShortestPath obj)
                {
                    _obj = obj;
                }
                [CompilationMapping(SourceConstructFlags.Field, 2, 0)]
                [DebuggerNonUserCode]
                public FlowResultsExcelReport.NodeDescriptor source
                {
                    [DebuggerNonUserCode]
                    get { return _obj._source; }
                }
                [CompilationMapping(SourceConstructFlags.Field, 2, 1)]
                [DebuggerNonUserCode]
                public FlowResultsExcelReport.NodeDescriptor target
                {
                    [DebuggerNonUserCode]
                    get { return _obj._target; }
                }
            }

            [SpecialName]
            internal class ReachableCommittingDebugView
            {
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal FlowScenario.ReachableCommitting _obj;

                [DebuggerNonUserCode]
                public ReachableCommittingDebugView(FlowScenario.ReachableCommitting obj)
                {
                    _obj = obj;
                }
                [CompilationMapping(SourceConstructFlags.Field, 3, 0)]
                [DebuggerNonUserCode]
                public Vallavan.Syntax.PrismPath.PrismPath source
                {
                    [DebuggerNonUserCode]
                    get { return _obj._source; }
                }
            }

            [SpecialName]
            internal class ReachableRimdingDebugView
            {
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal FlowScenario.ReachableRimding _obj;

                [DebuggerNonUserCode]
                public ReachableRimdingDebugView(FlowScenario.ReachableRimding obj)
                {
                    _obj = obj;
                }
                [CompilationMapping(SourceConstructFlags.Field, 4, 0)]
                [DebuggerNonUserCode]
                public Vallavan.Syntax.PrismPath.PrismPath source
                {
                    [DebuggerNonUserCode]
                    get { return _obj._source; }
                }
                [CompilationMapping(SourceConstructFlags.Field, 4, 1)]
                [DebuggerNonUserCode]
                public int table
                {
                    [DebuggerNonUserCode]
                    get { return _obj._table; }
                }
                [CompilationMapping(SourceConstructFlags.Field, 4, 2)]
                [DebuggerNonUserCode]
                public IReadOnlyDictionary<int, object> descriptors
                {
                    [DebuggerNonUserCode]
                    get { return _obj._descriptors; }
                }
            }
        }

        /// <summary>
        /// Identifies a graph node by integer id, with an optional forest as its context and an
        /// optional prism path. FSharpOption represents None as null, so readers must test for null
        /// before using Value. No equality or comparison is defined, so instances compare by
        /// reference.
        /// </summary>
        [Serializable]
        [NoEquality]
        [NoComparison]
        [CompilationMapping(SourceConstructFlags.RecordType)]
        public sealed class NodeDescriptor
        {
            /// <summary>
            /// Integer id of the node, exposed as Id.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)] internal readonly int nodeId;
            /// <summary>
            /// Optional forest the node lives in, exposed as Context; null stands for None.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)] internal readonly FSharpOption<Vallavan.Basis.Forest<int, Vallavan.Graph.GraphNode>> forest;
            /// <summary>
            /// Optional prism path of the node, exposed as Path; null stands for None.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)] internal readonly FSharpOption<Vallavan.Syntax.PrismPath.PrismPath> pathOption;
            [CompilationMapping(SourceConstructFlags.Field, 0)] public int Id { [DebuggerNonUserCode]
                get { return nodeId; } }
            [CompilationMapping(SourceConstructFlags.Field, 1)] public FSharpOption<Vallavan.Basis.Forest<int, Vallavan.Graph.GraphNode>> Context { [DebuggerNonUserCode]
                get { return forest; } }
            [CompilationMapping(SourceConstructFlags.Field, 2)] public FSharpOption<Vallavan.Syntax.PrismPath.PrismPath> Path { [DebuggerNonUserCode]
                get { return pathOption; } }
            public NodeDescriptor(int id, FSharpOption<Vallavan.Basis.Forest<int, Vallavan.Graph.GraphNode>> context, FSharpOption<Vallavan.Syntax.PrismPath.PrismPath> path)
            {
                nodeId = id;
                forest = context;
                pathOption = path;
            }
            public override string ToString()
            {
                return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<NodeDescriptor, string>>(new PrintfFormat<FSharpFunc<NodeDescriptor, string>, Unit, string, string, NodeDescriptor>("%+A")).Invoke(this);
            }
        }

        /// <summary>
        /// Describes the artifact file name, flow scenario, flows and symbol index of a report.
        /// </summary>
        [Serializable]
        [CompilationMapping(SourceConstructFlags.RecordType)]
        public sealed class Options
        {
            /// <summary>
            /// Artifact file name, exposed as FileName. It is only stored here.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly string fileName;
            /// <summary>
            /// Scenario that WriteGeneratorSheet switches on. It must be one of the five cases,
            /// because a null scenario makes that method throw.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly FlowResultsExcelReport.FlowScenario scenario;
            /// <summary>
            /// Stored as given and not enumerated here. A lazily produced sequence is evaluated
            /// again by each reader that walks it.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly IEnumerable<FlowResultsExcelReport.FlowRow> flows;
            /// <summary>
            /// Index that DescribeGraphNode queries to turn a module GUID into publisher and name.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly Vallavan.Index.Symbol.WorkspaceSymbolIndex symbolIndex;
            [CompilationMapping(SourceConstructFlags.Field, 0)]
            public string FileName
            {
                [DebuggerNonUserCode]
                get { return fileName; }
            }
            [CompilationMapping(SourceConstructFlags.Field, 1)]
            public FlowResultsExcelReport.FlowScenario FlowScenario
            {
                [DebuggerNonUserCode]
                get { return scenario; }
            }
            [CompilationMapping(SourceConstructFlags.Field, 2)]
            public IEnumerable<FlowResultsExcelReport.FlowRow> Flows
            {
                [DebuggerNonUserCode]
                get { return flows; }
            }
            [CompilationMapping(SourceConstructFlags.Field, 3)]
            public Vallavan.Index.Symbol.WorkspaceSymbolIndex Symbols
            {
                [DebuggerNonUserCode]
                get { return symbolIndex; }
            }
            /// <summary>
            /// The flowScenario parameter is stored in scenario and exposed as FlowScenario. No
            /// argument is validated.
            /// </summary>
            public Options(string fileName, FlowResultsExcelReport.FlowScenario flowScenario, IEnumerable<FlowResultsExcelReport.FlowRow> flows, Vallavan.Index.Symbol.WorkspaceSymbolIndex symbols)
            {
                this.fileName = fileName;
                scenario = flowScenario;
                this.flows = flows;
                symbolIndex = symbols;
            }
            public override string ToString()
            {
                return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<Options, string>>(new PrintfFormat<FSharpFunc<Options, string>, Unit, string, string, Options>("%+A")).Invoke(this);
            }
        }

        /// <summary>
        /// Writes the report sheets into the given workbook and selects the 'Flows' sheet when present.
        /// </summary>
        /// <param name="options">The options to evaluate.</param>
        internal static void writeToSpreadsheet(XLWorkbook workbook, FlowResultsExcelReport.Options options, FlowResultsExcelReport.Generator generator)
        {
            // The flows writer runs before the Generator sheet is added, so any sheet it adds
            // comes earlier in the tab order than Generator.
            FlowResultsExcelReport.WriteFlowsSheet(workbook, options, null);
            FlowResultsExcelReport.WriteGeneratorSheet(workbook, options, generator, null);
            // TryGetWorksheet looks the sheet up by name without throwing. A workbook with no
            // sheet named "Flows" keeps whatever selection it already had.
            if (workbook.TryGetWorksheet("Flows", out IXLWorksheet worksheet))
            {
                worksheet.Select();
            }
        }

        /// <summary>
        /// Precondition: both arguments are the same case, which the callers ensure by comparing
        /// Tag first. A mismatched pair starting with AlObject or DataType would make a cast throw
        /// InvalidCastException. Unresolved pairs, and anything that is neither AlObject nor
        /// DataType, compare as 0.
        /// </summary>
        internal static int CompareFlowContexts(FlowResultsExcelReport.FlowContext @this, FlowResultsExcelReport.FlowContext obj, Unit unitVar)
        {
            if (@this is FlowResultsExcelReport.FlowContext.AlObject)
            {
                FlowResultsExcelReport.FlowContext.AlObject obj1 = (FlowResultsExcelReport.FlowContext.AlObject)@this;
                FlowResultsExcelReport.FlowContext.AlObject obj2 = (FlowResultsExcelReport.FlowContext.AlObject)obj;
                // Publisher is the first key and module name the second, both ordinal. So
                // different modules of one publisher group together.
                int diff = string.CompareOrdinal(obj1.publisher, obj2.publisher);
                if (diff != 0) return diff;
                diff = string.CompareOrdinal(obj1.moduleName, obj2.moduleName);
                if (diff != 0) return diff;
                // Object types are compared as unsigned ints, giving -1, 0 or 1 without the
                // overflow that subtraction could cause. For example, 3 against 5 gives 0 - 1 =
                // -1. A negative enum value would become a large unsigned one (-1 becomes
                // 4294967295) and sort after every non-negative value.
                uint leftType = (uint)(int)obj1.objectType;
                uint rightType = (uint)(int)obj2.objectType;
                diff = (leftType > rightType ? 1 : 0) - (leftType < rightType ? 1 : 0);
                if (diff != 0) return diff;
                // Object name breaks the last tie. Two AlObjects equal on all four fields compare
                // as 0.
                return string.CompareOrdinal(obj1.objectName, obj2.objectName);
            }
            else if (@this is FlowResultsExcelReport.FlowContext.DataType)
            {
                FlowResultsExcelReport.FlowContext.DataType obj1 = (FlowResultsExcelReport.FlowContext.DataType)@this;
                FlowResultsExcelReport.FlowContext.DataType obj2 = (FlowResultsExcelReport.FlowContext.DataType)obj;
                // A DataType pair orders by name alone, ordinally, with null names sorting first.
                return string.CompareOrdinal(obj1.name, obj2.name);
            }
            else
            {
                return 0;
            }
        }

        /// <summary>
        /// Gives exactly the ordering of CompareFlowContexts, handing the unit argument through
        /// unchanged. FlowContext's comparer overload calls it.
        /// </summary>
        internal static int CompareFlowContextsOrdinal(FlowResultsExcelReport.FlowContext @this, FlowResultsExcelReport.FlowContext objTemp, Unit unitVar)
        {
            return FlowResultsExcelReport.CompareFlowContexts(@this, objTemp, unitVar);
        }

        /// <summary>
        /// Hashes a FlowContext by case. AlObject folds objectName, objectType, moduleName and
        /// publisher, in that order, starting from 0. DataType starts from 1 before folding its
        /// name, so the seed differs by case. Unresolved returns the constant 2.
        /// </summary>
        internal static int HashFlowContext(FlowResultsExcelReport.FlowContext @this, Unit unitVar)
        {
            int hash = 0;
            if (@this is FlowResultsExcelReport.FlowContext.AlObject)
            {
                FlowResultsExcelReport.FlowContext.AlObject obj1 = (FlowResultsExcelReport.FlowContext.AlObject)@this;
                hash = 0;
                hash = -1640531527 + ((!(obj1.objectName is null) ? obj1.objectName.GetHashCode() : 0) + ((hash << 6) + (hash >> 2)));
                // The object type contributes its integer value directly, with no string hashing.
                hash = -1640531527 + ((int)obj1.objectType + ((hash << 6) + (hash >> 2)));
                hash = -1640531527 + ((!(obj1.moduleName is null) ? obj1.moduleName.GetHashCode() : 0) + ((hash << 6) + (hash >> 2)));
                hash = -1640531527 + ((!(obj1.publisher is null) ? obj1.publisher.GetHashCode() : 0) + ((hash << 6) + (hash >> 2)));
                return hash;
            }
            else if (@this is FlowResultsExcelReport.FlowContext.DataType)
            {
                FlowResultsExcelReport.FlowContext.DataType obj1 = (FlowResultsExcelReport.FlowContext.DataType)@this;
                // Seeding with 1 means the first mix step is the constant plus the name hash plus
                // (1 << 6) + (1 >> 2) = 64, rather than the bare sum an AlObject's first step
                // gets.
                hash = 1;
                hash = -1640531527 + ((!(obj1.name is null) ? obj1.name.GetHashCode() : 0) + ((hash << 6) + (hash >> 2)));
                return hash;
            }
            else
            {
                // Only values that are neither AlObject nor DataType reach here, so Unresolved
                // yields 2.
                return @this.IsUnresolved ? 2 : (@this.IsDataType ? 1 : 0);
            }
        }

        /// <summary>
        /// Turns one graph node into display text according to its tag. Object gives its type and
        /// name separated by a space. Generic gives its label, with the name appended when present.
        /// Runtime gives just the label. Every other tag is treated as a Module. Only the module
        /// branch reads options, through its symbol index.
        /// </summary>
        internal static string DescribeGraphNode(FlowResultsExcelReport.Options options, GraphNode step)
        {
            switch (step.Tag)
            {
                case GraphNode.Tags.Object:
                    {
                        var objectStep = (GraphNode.Object)step;
                        Vallavan.Syntax.ObjectType objectType = objectStep.objectType;
                        string objectName = objectStep.name;
                        // The object type text comes from the enum's ToString, so it is the member
                        // name rather than its number.
                        return string.Concat(objectType.ToString(), " ", objectName);
                    }
                case GraphNode.Tags.Generic:
                    {
                        var genericStep = (GraphNode.Generic)step;
                        FSharpValueOption<string> mayBeName = genericStep.name;
                        NodeLabel label = genericStep.label;
                        // FSharpValueOption is a struct, so absence is detected by its tag rather
                        // than by null. With no name, the label alone is returned.
                        if (mayBeName.Tag != FSharpValueOption<string>.Tags.ValueSome)
                        {
                            return label.ToString();
                        }
                        return string.Concat(label.ToString(), " ", mayBeName.Item);
                    }
                case GraphNode.Tags.Runtime:
                    {
                        var runtimeStep = (GraphNode.Runtime)step;
                        NodeLabel label = runtimeStep.label;
                        return label.ToString();
                    }
                // Every tag not matched above lands here and is cast to GraphNode.Module. A node
                // of any other case would make the cast throw InvalidCastException.
                default:
                    {
                        var moduleStep = (GraphNode.Module)step;
                        Guid moduleId = moduleStep.moduleId;
                        FSharpOption<Vallavan.Workspace.Module> mayBeSymbol = options.Symbols.TryGetModule(moduleId);
                        // A null option means the symbol index has no entry for this module. The
                        // bare GUID is returned in the default "D" format: 32 hex digits in
                        // hyphen-separated groups.
                        if (mayBeSymbol is null) return moduleId.ToString(null, CultureInfo.InvariantCulture);
                        Vallavan.Workspace.Module module0 = mayBeSymbol.Value;
                        // Assembles "Publisher › Name (guid)" from eight pieces in one Concat. For
                        // example, publisher P and name N give "P › N (" followed by the GUID in
                        // "D" form and ")".
                        string[] parts = new string[8];
                        parts[0] = module0.Publisher;
                        parts[1] = " ";
                        parts[2] = '›'.ToString();
                        parts[3] = " ";
                        parts[4] = module0.Name;
                        parts[5] = " (";
                        parts[6] = moduleId.ToString(null, CultureInfo.InvariantCulture);
                        parts[7] = ")";
                        return string.Concat(parts);
                    }
            }
        }

        /// <summary>
        /// Writes the chain from the topmost ancestor down to step into sb, joined by " ▸ ". It
        /// recurses on whatever Forest.tryFindParent returns before appending its own label, so
        /// ancestors land first. For a chain A, B, C called on C, the text becomes "A ▸ B ▸ C".
        /// Recursion depth equals the number of ancestors.
        /// </summary>
        internal static void AppendGraphPath(FlowResultsExcelReport.Options options, StringBuilder sb, Forest<int, GraphNode> source, GraphNode step)
        {
            FSharpValueOption<GraphNode> mayBeStep = Forest.tryFindParent(step, source);
            // ValueNone ends the climb. This node is then the first one written.
            if (mayBeStep.Tag != FSharpValueOption<GraphNode>.Tags.ValueNone)
            {
                GraphNode step1 = mayBeStep.Item;
                FlowResultsExcelReport.AppendGraphPath(options, sb, source, step1);
            }
            string stepLabel = FlowResultsExcelReport.DescribeGraphNode(options, step);
            // The separator depends on sb being non-empty, not on the node having a parent. In an
            // empty builder the root gets no leading separator. If the caller passes a builder
            // that already holds text, a separator is placed before the root as well.
            if (sb.Length > 0)
            {
                StringBuilderOperators.op_AdditionAssignment(sb, " ▸ ");
            }
            StringBuilderOperators.op_AdditionAssignment(sb, stepLabel);
        }

        /// <summary>
        /// Adds a sheet named "Generator". Rows 1 and 2 hold banner text, row 3 stays empty, rows 4
        /// and 5 hold the When and Where pairs, and row 6 stays empty. From row 7, column A carries
        /// labels and column B values describing the scenario. The Generator record supplies only
        /// rows 4 and 5; everything from row 7 on comes from options.FlowScenario.
        /// </summary>
        internal static void WriteGeneratorSheet(XLWorkbook workbook, FlowResultsExcelReport.Options options, FlowResultsExcelReport.Generator generator, Unit unitVar0)
        {
            IXLWorksheet worksheet = workbook.AddWorksheet("Generator");
            IXLCell cell = worksheet.Cell(1, 1).SetValue("Excel document was generated by Vallavan Prism® for AL.");
            cell = worksheet.Cell(2, 1).SetValue("Visit https://www.prism-vendor.example/ for more information.");
            cell = worksheet.Cell(4, 1).SetValue("When");
            // The "o" format is the round-trip form, which keeps the offset. The invariant culture
            // keeps the text the same on every machine locale.
            cell = worksheet.Cell(4, 2).SetValue(generator.When.ToString("o", CultureInfo.InvariantCulture));
            cell = worksheet.Cell(5, 1).SetValue("Where");
            cell = worksheet.Cell(5, 2).SetValue(generator.Where);
            FlowResultsExcelReport.FlowScenario scenario = options.FlowScenario;
            // Dispatch is by runtime type. ShortestPath and ReachableRimding carry data that does
            // not fit the three-row layout, so they are handed to helpers along with the same
            // worksheet and options.
            switch (scenario)
            {
                case FlowResultsExcelReport.FlowScenario.OutboundFlows outbound:
                    {
                        Vallavan.Syntax.PrismPath.PrismPath source = outbound.source;
                        cell = worksheet.Cell(7, 1).SetValue("Scenario");
                        cell = worksheet.Cell(7, 2).SetValue("Outbound procedural flow");
                        cell = worksheet.Cell(8, 1).SetValue("Source Prism Path");
                        // Row 8 holds the path's UriString and row 9 its PrettyPrint text.
                        cell = worksheet.Cell(8, 2).SetValue(source.UriString);
                        cell = worksheet.Cell(9, 1).SetValue("Source Descriptor");
                        cell = worksheet.Cell(9, 2).SetValue(source.PrettyPrint());
                    }
                    break;
                // The helper receives the whole scenario rather than the cast case and writes the
                // rows for this case itself.
                case FlowResultsExcelReport.FlowScenario.ShortestPath _:
                    FlowResultsExcelReport.WriteShortestPathScenario(options, worksheet, scenario, null);
                    break;
                case FlowResultsExcelReport.FlowScenario.ReachableCommitting committing:
                    {
                        Vallavan.Syntax.PrismPath.PrismPath source = committing.source;
                        cell = worksheet.Cell(7, 1).SetValue("Scenario");
                        cell = worksheet.Cell(7, 2).SetValue("Reacable committing");
                        cell = worksheet.Cell(8, 1).SetValue("Source Prism Path");
                        cell = worksheet.Cell(8, 2).SetValue(source.UriString);
                        cell = worksheet.Cell(9, 1).SetValue("Source Descriptor");
                        cell = worksheet.Cell(9, 2).SetValue(source.PrettyPrint());
                    }
                    break;
                // As with ShortestPath, the helper is given the scenario and the worksheet and
                // lays out its own rows.
                case FlowResultsExcelReport.FlowScenario.ReachableRimding _:
                    FlowResultsExcelReport.WriteReachableRimdingScenario(options, worksheet, scenario, null);
                    break;
                // InboundFlows is the only case left, so the default branch casts to it. A null
                // scenario also falls here: the cast yields null and reading target throws
                // NullReferenceException.
                default:
                    {
                        var inbound = (FlowResultsExcelReport.FlowScenario.InboundFlows)scenario;
                        Vallavan.Syntax.PrismPath.PrismPath target = inbound.target;
                        cell = worksheet.Cell(7, 1).SetValue("Scenario");
                        cell = worksheet.Cell(7, 2).SetValue("Inbound procedural flow");
                        cell = worksheet.Cell(8, 1).SetValue("Target Prism Path");
                        cell = worksheet.Cell(8, 2).SetValue(target.UriString);
                        cell = worksheet.Cell(9, 1).SetValue("Target Descriptor");
                        cell = worksheet.Cell(9, 2).SetValue(target.PrettyPrint());
                    }
                    break;
            }
            // Sizes columns A and B to fit the text already written. It runs last, so rows the
            // scenario helpers wrote in these columns are measured too.
            IXLColumns columns = worksheet.Columns(1, 2).AdjustToContents();
        }
    }
}
