/*
 * Represents a closed set of section kinds as an F# union (marked SumType) with eighteen cases.
 * Seventeen of them carry no data: each is one shared instance told apart by an integer tag from 0
 * to 16. The Area case has tag 17 and carries a string. Callers get values from the static case
 * properties or NewArea, and test them with the IsX properties or Tag. Equality, hashing and
 * ordering all look at the tag first, and read the carried string only when both sides are Area.
 * So two separately built Area values with the same text are equal, and every Area sorts after all
 * the data-less cases.
 */
using System;
using Microsoft.FSharp.Core;

namespace Vallavan.Services.WorkspaceQuery;

/// <summary>
/// RequireQualifiedAccess makes F# callers write SectionKind.Fields rather than a bare Fields. The
/// debugger text for instances comes from __DebugDisplay further down.
/// </summary>
[Serializable]
[global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
[global::Microsoft.FSharp.Core.RequireQualifiedAccess]
[global::System.Diagnostics.DebuggerDisplay("{__DebugDisplay(),nq}")]
[global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.SumType)]
public class SectionKind : global::System.IEquatable<SectionKind>, global::System.Collections.IStructuralEquatable, global::System.IComparable<SectionKind>, global::System.IComparable, global::System.Collections.IStructuralComparable
{
    /// <summary>
    /// Stores the case tag. The constructor is internal, so code outside the assembly can neither
    /// subclass nor build instances directly; it must go through the static case properties or
    /// NewArea. The DynamicDependency attribute keeps this type's fields, properties and nested
    /// types from being trimmed, since reflection-based %A printing reads them.
    /// </summary>
    [global::System.Diagnostics.CodeAnalysis.DynamicDependency(global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicNestedTypes | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicNestedTypes | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(global::Vallavan.Services.WorkspaceQuery.SectionKind))]
    [global::System.Diagnostics.DebuggerNonUserCode]
    internal SectionKind(int _tag)
    {
        this._tag = _tag;
    }

    /// <summary>
    /// Returns the shared instance held in _unique_Fields instead of allocating. Every data-less
    /// case down to Permissions follows this pattern. The CompilationMapping index on the getter (0
    /// here) matches the tag the instance was built with, and each later case takes the next
    /// number.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    public static SectionKind Fields {
        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 0)]
        [global::System.Diagnostics.DebuggerNonUserCode]
        get {
            return global::Vallavan.Services.WorkspaceQuery.SectionKind._unique_Fields;
        }
    }

    /// <summary>
    /// Tests the case by tag, not by reference, so it holds for any instance whose tag is 0. Each
    /// other IsX property does the same with its own tag.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    public bool IsFields => Tag == 0;

    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    public static SectionKind Keys
    {
        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 1)]
        [global::System.Diagnostics.DebuggerNonUserCode]
        get
        {
            return global::Vallavan.Services.WorkspaceQuery.SectionKind._unique_Keys;
        }
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    public bool IsKeys => Tag == 1;

    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    public static SectionKind FieldGroups
    {
        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 2)]
        [global::System.Diagnostics.DebuggerNonUserCode]
        get
        {
            return global::Vallavan.Services.WorkspaceQuery.SectionKind._unique_FieldGroups;
        }
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    public bool IsFieldGroups => Tag == 2;

    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    public static SectionKind Layout
    {
        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 3)]
        [global::System.Diagnostics.DebuggerNonUserCode]
        get
        {
            return global::Vallavan.Services.WorkspaceQuery.SectionKind._unique_Layout;
        }
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    public bool IsLayout => Tag == 3;

    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    public static SectionKind Actions
    {
        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 4)]
        [global::System.Diagnostics.DebuggerNonUserCode]
        get
        {
            return global::Vallavan.Services.WorkspaceQuery.SectionKind._unique_Actions;
        }
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    public bool IsActions => Tag == 4;

    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    public static SectionKind Views
    {
        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 5)]
        [global::System.Diagnostics.DebuggerNonUserCode]
        get
        {
            return global::Vallavan.Services.WorkspaceQuery.SectionKind._unique_Views;
        }
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    public bool IsViews => Tag == 5;

    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    public static SectionKind AnalysisViews
    {
        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 6)]
        [global::System.Diagnostics.DebuggerNonUserCode]
        get
        {
            return global::Vallavan.Services.WorkspaceQuery.SectionKind._unique_AnalysisViews;
        }
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    public bool IsAnalysisViews => Tag == 6;

    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    public static SectionKind DataSet
    {
        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 7)]
        [global::System.Diagnostics.DebuggerNonUserCode]
        get
        {
            return global::Vallavan.Services.WorkspaceQuery.SectionKind._unique_DataSet;
        }
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    public bool IsDataSet => Tag == 7;

    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    public static SectionKind Elements
    {
        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 8)]
        [global::System.Diagnostics.DebuggerNonUserCode]
        get
        {
            return global::Vallavan.Services.WorkspaceQuery.SectionKind._unique_Elements;
        }
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    public bool IsElements => Tag == 8;

    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    public static SectionKind Schema
    {
        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 9)]
        [global::System.Diagnostics.DebuggerNonUserCode]
        get
        {
            return global::Vallavan.Services.WorkspaceQuery.SectionKind._unique_Schema;
        }
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    public bool IsSchema => Tag == 9;

    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    public static SectionKind Requestpage
    {
        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 10)]
        [global::System.Diagnostics.DebuggerNonUserCode]
        get
        {
            return global::Vallavan.Services.WorkspaceQuery.SectionKind._unique_Requestpage;
        }
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    public bool IsRequestpage => Tag == 10;

    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    public static SectionKind Triggers
    {
        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 11)]
        [global::System.Diagnostics.DebuggerNonUserCode]
        get
        {
            return global::Vallavan.Services.WorkspaceQuery.SectionKind._unique_Triggers;
        }
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    public bool IsTriggers => Tag == 11;

    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    public static SectionKind Procedures
    {
        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 12)]
        [global::System.Diagnostics.DebuggerNonUserCode]
        get
        {
            return global::Vallavan.Services.WorkspaceQuery.SectionKind._unique_Procedures;
        }
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    public bool IsProcedures => Tag == 12;

    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    public static SectionKind Events
    {
        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 13)]
        [global::System.Diagnostics.DebuggerNonUserCode]
        get
        {
            return global::Vallavan.Services.WorkspaceQuery.SectionKind._unique_Events;
        }
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    public bool IsEvents => Tag == 13;

    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    public static SectionKind TriggerEvents
    {
        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 14)]
        [global::System.Diagnostics.DebuggerNonUserCode]
        get
        {
            return global::Vallavan.Services.WorkspaceQuery.SectionKind._unique_TriggerEvents;
        }
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    public bool IsTriggerEvents => Tag == 14;

    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    public static SectionKind EnumValues
    {
        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 15)]
        [global::System.Diagnostics.DebuggerNonUserCode]
        get
        {
            return global::Vallavan.Services.WorkspaceQuery.SectionKind._unique_EnumValues;
        }
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    public bool IsEnumValues => Tag == 15;

    /// <summary>
    /// Permissions, tag 16, is the last data-less case. Tags run contiguously from 0, which keeps
    /// the tag subtraction in CompareTo small and gives each case its own hash value.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    public static SectionKind Permissions
    {
        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 16)]
        [global::System.Diagnostics.DebuggerNonUserCode]
        get
        {
            return global::Vallavan.Services.WorkspaceQuery.SectionKind._unique_Permissions;
        }
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    public bool IsPermissions => Tag == 16;

    /// <summary>
    /// Builds a new Area on every call; nothing is cached, so equality between Area values rests on
    /// Equals comparing the item text, not on identity. The item is stored as given, null included.
    /// </summary>
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 17)]
    [global::System.Diagnostics.DebuggerNonUserCode]
    public static SectionKind NewArea(string item)
    {
        return new global::Vallavan.Services.WorkspaceQuery.SectionKind.Area(item);
    }

    /// <summary>
    /// Tag 17 belongs only to Area, whose constructor passes 17 to the base. The comparison,
    /// equality and hash code rely on that when they cast to Area after checking this tag.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    public bool IsArea => Tag == 17;

    /// <summary>
    /// Read by the IsX properties and by every equality, comparison and hash method. Values are 0
    /// to 16 for data-less cases and 17 for Area.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    public int Tag {
        [global::System.Diagnostics.DebuggerNonUserCode]
        get {
            return _tag;
        }
    }

    /// <summary>
    /// Set once in the constructor and readonly afterwards, so an instance's case cannot change
    /// after it has been used as a hash key or sorted.
    /// </summary>
    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    internal readonly int _tag;

    /// <summary>
    /// Built once during static initialisation. Each singleton's constructor argument must match
    /// the tag its IsX property and CompilationMapping index use, or case tests, ordering and
    /// hashing would disagree.
    /// </summary>
    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    internal static readonly SectionKind _unique_Fields = new SectionKind(0);

    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    internal static readonly SectionKind _unique_Keys = new SectionKind(1);

    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    internal static readonly SectionKind _unique_FieldGroups = new SectionKind(2);

    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    internal static readonly SectionKind _unique_Layout = new SectionKind(3);

    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    internal static readonly SectionKind _unique_Actions = new SectionKind(4);

    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    internal static readonly SectionKind _unique_Views = new SectionKind(5);

    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    internal static readonly SectionKind _unique_AnalysisViews = new SectionKind(6);

    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    internal static readonly SectionKind _unique_DataSet = new SectionKind(7);

    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    internal static readonly SectionKind _unique_Elements = new SectionKind(8);

    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    internal static readonly SectionKind _unique_Schema = new SectionKind(9);

    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    internal static readonly SectionKind _unique_Requestpage = new SectionKind(10);

    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    internal static readonly SectionKind _unique_Triggers = new SectionKind(11);

    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    internal static readonly SectionKind _unique_Procedures = new SectionKind(12);

    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    internal static readonly SectionKind _unique_Events = new SectionKind(13);

    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    internal static readonly SectionKind _unique_TriggerEvents = new SectionKind(14);

    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    internal static readonly SectionKind _unique_EnumValues = new SectionKind(15);

    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    internal static readonly SectionKind _unique_Permissions = new SectionKind(16);

    /// <summary>
    /// The only case that carries data. It calls base(17), so every Area has tag 17. The string is
    /// readonly and set only in the constructor, which makes an Area immutable once built.
    /// </summary>
    [Serializable]
    [global::System.Diagnostics.DebuggerTypeProxy(typeof(global::Vallavan.Services.WorkspaceQuery.SectionKind.AreaDebugView))]
    [global::System.Diagnostics.DebuggerDisplay("{__DebugDisplay(),nq}")]
    [global::System.Runtime.CompilerServices.SpecialName]
    public class Area : global::Vallavan.Services.WorkspaceQuery.SectionKind
    {
        [global::System.Diagnostics.CodeAnalysis.DynamicDependency(global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(global::Vallavan.Services.WorkspaceQuery.SectionKind))]
        [global::System.Diagnostics.DebuggerNonUserCode]
        internal Area(string item) : base(17)
        {
            this.item = item;
        }

        /// <summary>
        /// Exposes the carried string; CompilationMapping (17, 0) marks it as field 0 of case 17.
        /// </summary>
        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 17, 0)]
        [global::System.Diagnostics.DebuggerNonUserCode]
        public string Item {
            [global::System.Diagnostics.DebuggerNonUserCode]
            get {
                return item;
            }
        }

        /// <summary>
        /// Read directly by the equality, comparison, hash and debug-view code rather than through
        /// Item.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        internal readonly string item;
    }

    /// <summary>
    /// Debugger proxy named by the DebuggerTypeProxy on Area. When an Area is inspected, the
    /// debugger shows this object's Item in place of Area's own members.
    /// </summary>
    [global::System.Runtime.CompilerServices.SpecialName]
    internal class AreaDebugView
    {
        [global::System.Diagnostics.CodeAnalysis.DynamicDependency(global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(global::Vallavan.Services.WorkspaceQuery.SectionKind))]
        [global::System.Diagnostics.DebuggerNonUserCode]
        public AreaDebugView(global::Vallavan.Services.WorkspaceQuery.SectionKind.Area obj)
        {
            // Holds the Area being inspected; Item below reads its item field directly.
            _obj = obj;
        }

        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 17, 0)]
        [global::System.Diagnostics.DebuggerNonUserCode]
        public string Item => _obj.item;

        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        internal global::Vallavan.Services.WorkspaceQuery.SectionKind.Area _obj;
    }

    /// <summary>
    /// Supplies the text for both DebuggerDisplay attributes by running F# structured printing with
    /// the %+0.8A format on this value. As a result, the debugger shows the case rather than just
    /// the type name.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.Runtime.CompilerServices.SpecialName]
    internal object __DebugDisplay()
    {
        return global::Microsoft.FSharp.Core.ExtraTopLevelOperators.PrintFormatToString<global::Microsoft.FSharp.Core.FSharpFunc<global::Vallavan.Services.WorkspaceQuery.SectionKind, string>>(new global::Microsoft.FSharp.Core.PrintfFormat<global::Microsoft.FSharp.Core.FSharpFunc<global::Vallavan.Services.WorkspaceQuery.SectionKind, string>, global::Microsoft.FSharp.Core.Unit, string, string, string>("%+0.8A")).Invoke(this);
    }

    /// <summary>
    /// Uses the same %A structured printing as the debug display, without the width and precision
    /// settings. The text is the case name, followed for Area by its string.
    /// </summary>
    public override string ToString()
    {
        return global::Microsoft.FSharp.Core.ExtraTopLevelOperators.PrintFormatToString<global::Microsoft.FSharp.Core.FSharpFunc<global::Vallavan.Services.WorkspaceQuery.SectionKind, string>>(new global::Microsoft.FSharp.Core.PrintfFormat<global::Microsoft.FSharp.Core.FSharpFunc<global::Vallavan.Services.WorkspaceQuery.SectionKind, string>, global::Microsoft.FSharp.Core.Unit, string, string, global::Vallavan.Services.WorkspaceQuery.SectionKind>("%+A")).Invoke(this);
    }

    /// <summary>
    /// Orders first by tag, then, for two Area values, by ordinal string comparison. Two data-less
    /// values with the same tag compare as 0, and a null argument sorts before any instance.
    /// </summary>
    public int CompareTo(SectionKind obj)
    {
        if (this is not null)
        {
            if (obj is not null)
            {
                int x = _tag;
                int y = obj._tag;
                if (x == y)
                {
                    // Equal tags of 17 mean both sides are Area, so the casts below succeed.
                    if (Tag == 17)
                    {
                        var tupledArg = (
                            (global::Vallavan.Services.WorkspaceQuery.SectionKind.Area)(object)this, 
                            (global::Vallavan.Services.WorkspaceQuery.SectionKind.Area)(object)obj);
#pragma warning disable CS8602
                        // CompareOrdinal compares UTF-16 code units, so "Z" sorts before "a"
                        // whatever the culture. A null item sorts before any non-null item, and
                        // two null items compare as equal.
                        return global::System.String.CompareOrdinal(tupledArg.Item1.item, tupledArg.Item2.item);
#pragma warning restore CS8602
                    }
                    else
                    {
                        return 0;
                    }
                }
                else
                {
                    // Tags lie in 0 to 17, so this subtraction cannot overflow, and its sign
                    // follows case order. For example, Keys (1) against Layout (3) gives 1 - 3 =
                    // -2, and Area (17) against Fields (0) gives 17.
                    return x - y;
                }
            }
            else
            {
                // A null argument counts as smaller, so this instance is the greater one.
                return 1;
            }
        }
        else
        {
            if (obj is not null)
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
    /// Casts and defers to the typed overload. A null object therefore returns 1, while an object
    /// of another type throws InvalidCastException.
    /// </summary>
    public int CompareTo(object obj)
    {
        return CompareTo((SectionKind)obj);
    }

    /// <summary>
    /// Non-generic structural comparison. It applies the same tag-then-ordinal-text ordering as
    /// CompareTo(SectionKind), so both paths sort a collection the same way. The cast on the first
    /// line throws InvalidCastException for an argument that is not a SectionKind.
    /// </summary>
    public int CompareTo(object obj, global::System.Collections.IComparer comp)
    {
        SectionKind sectionKind = (SectionKind)obj;
        if (this is not null)
        {
            if ((SectionKind)obj is not null)
            {
                int x = _tag;
                int y = sectionKind._tag;
                if (x == y)
                {
                    if (Tag == 17)
                    {
                        var tupledArg = ((Vallavan.Services.WorkspaceQuery.SectionKind.Area)(object)this, (Vallavan.Services.WorkspaceQuery.SectionKind.Area)(object)sectionKind);
#pragma warning disable CS8602
                        return global::System.String.CompareOrdinal(tupledArg.Item1.item, tupledArg.Item2.item);
#pragma warning restore CS8602
                    }
                    else
                    {
                        return 0;
                    }
                }
                else
                {
                    // Same tag subtraction as the typed overload; for example, Views (5) against
                    // Elements (8) gives -3.
                    return x - y;
                }
            }
            else
            {
                return 1;
            }
        }
        else
        {
            if ((SectionKind)obj is not null)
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
    /// Data-less cases hash to their tag, while Area mixes its string's hash into a seed of 17.
    /// Values equal under Equals always get equal hashes: Area equality is ordinal text equality,
    /// and equal strings hash alike.
    /// </summary>
    public int GetHashCode(global::System.Collections.IEqualityComparer comp)
    {
        if (this is not null)
        {
            int num = 0;
            // The tag is checked before the cast, so only true Area instances are cast.
            if (Tag == 17)
            {
                global::Vallavan.Services.WorkspaceQuery.SectionKind.Area area = (global::Vallavan.Services.WorkspaceQuery.SectionKind.Area)(object)this;
                num = 17;
                // With num = 17, (17 << 6) + (17 >> 2) = 1088 + 4 = 1092, so the result is
                // -1640531527 + item hash + 1092. A null item contributes 0, giving -1640530435.
                // In C#'s default unchecked context, large string hashes wrap around instead of
                // throwing.
                num = -1640531527 + (((((((object)area.item != null) ? ((object)area.item).GetHashCode() : 0) + ((num << 6) + (num >> 2))))));
                return num;
            }
            else
            {
                // Each data-less case has its own tag, so the tag alone never collides among them;
                // Views, for example, hashes to 5.
                return _tag;
            }
        }
        return 0;
    }

    /// <summary>
    /// Being sealed, this cannot be overridden by Area or any other subclass, which keeps hashing
    /// in step with the sealed Equals(object). It routes through the F# generic equality comparer
    /// to the overload above.
    /// </summary>
    public sealed override int GetHashCode()
    {
        return GetHashCode(global::Microsoft.FSharp.Core.LanguagePrimitives.GenericEqualityComparer);
    }

    /// <summary>
    /// Structural equality reached through IStructuralEquatable. It gives the same answers as
    /// Equals(SectionKind): the tags must match and, for Area, the strings must be equal ordinally.
    /// </summary>
    public bool Equals(SectionKind obj, global::System.Collections.IEqualityComparer comp)
    {
        if (this is not null)
        {
            if (obj is not null)
            {
                int x = _tag;
                int y = obj._tag;
                if (x == y)
                {
                    if (Tag == 17)
                    {
                        var tupledArg = (
                            (global::Vallavan.Services.WorkspaceQuery.SectionKind.Area)(object)this, 
                            (global::Vallavan.Services.WorkspaceQuery.SectionKind.Area)(object)obj);
                        // String.Equals(string, string) is ordinal and case-sensitive, and treats
                        // two nulls as equal. So NewArea(null) equals NewArea(null), but "a" does
                        // not equal "A".
                        return global::System.String.Equals(tupledArg.Item1.item, tupledArg.Item2.item);
                    }
                    else
                    {
                        return true;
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
            return !(obj is not null);
        }
    }

    /// <summary>
    /// Any argument that is not a SectionKind, including null, yields false rather than throwing.
    /// </summary>
    public bool Equals(object obj, global::System.Collections.IEqualityComparer comp)
    {
        SectionKind sectionKind = obj as SectionKind;
        if (sectionKind is not null)
        {
            return Equals(sectionKind, comp);
        }
        else
        {
            return false;
        }
    }

    /// <summary>
    /// Typed equality behind IEquatable&lt;SectionKind&gt;, which generic collections such as
    /// Dictionary and HashSet pair with GetHashCode. A null argument gives false, and distinct Area
    /// objects with equal text give true.
    /// </summary>
    public bool Equals(SectionKind obj)
    {
        if (this is not null)
        {
            if (obj is not null)
            {
                int x = _tag;
                int y = obj._tag;
                // Different tags mean different cases, so Fields never equals Keys, and an Area
                // never equals a data-less case.
                if (x == y)
                {
                    if (Tag == 17)
                    {
                        var tupledArg = (
                            (Vallavan.Services.WorkspaceQuery.SectionKind.Area)(object)this, 
                            (Vallavan.Services.WorkspaceQuery.SectionKind.Area)(object)obj);
                        return global::System.String.Equals(tupledArg.Item1.item, tupledArg.Item2.item);
                    }
                    else
                    {
                        return true;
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
            return !(obj is not null);
        }
    }

    /// <summary>
    /// Defers to the typed Equals after an as-cast, so a null argument or one that is not a
    /// SectionKind gives false. Its results agree with GetHashCode, which lets SectionKind values
    /// serve as hash-table keys.
    /// </summary>
    public sealed override bool Equals(object obj)
    {
        SectionKind sectionKind = obj as SectionKind;
        if (sectionKind is not null)
        {
            return Equals(sectionKind);
        }
        else
        {
            return false;
        }
    }
}
