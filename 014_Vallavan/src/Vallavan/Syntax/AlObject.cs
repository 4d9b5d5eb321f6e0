/*
 * Models one parsed AL object declaration as a union with twenty cases, from Codeunit to
 * Interface, each a sealed nested class holding readonly items. Most cases carry an integer id and
 * a name, and the extension kinds also hold one ObjectReference. Each case ends with a bundle of
 * properties and sections and an array of source positions. Values are created only through the
 * static New… factories. Readers switch on Tag or the Is… flags and cast to the case class. Equals
 * and GetHashCode walk every item, positions included. ObjectType, Name, Id and the reference
 * properties map each case to the same details.
 */
using System;
using System.Collections;
using System.Collections.Immutable;
using System.Diagnostics;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;

namespace Vallavan.Syntax;

/// <summary>
/// An AL object declaration: id (where the kind has one), name, extended object, body and
/// positions.
/// </summary>
[Serializable]
[CompilationMapping(SourceConstructFlags.SumType)]
[DebuggerDisplay("{__DebugDisplay(),nq}")]
public abstract class AlObject : IEquatable<AlObject>, IStructuralEquatable
{
    /// <summary>
    /// The numbers run from 0 to 19 in declaration order. They are the tags the case constructors
    /// pass to the base class and the labels the Equals and GetHashCode switches use. Changing one
    /// means changing all of these places together.
    /// </summary>
    public static class Tags
    {
        public const int Codeunit = 0;
        public const int Table = 1;
        public const int TableExtension = 2;
        public const int Page = 3;
        public const int PageExtension = 4;
        public const int PageCustomization = 5;
        public const int Report = 6;
        public const int ReportExtension = 7;
        public const int Query = 8;
        public const int XmlPort = 9;
        public const int Enum = 10;
        public const int EnumExtension = 11;
        public const int Profile = 12;
        public const int ProfileExtension = 13;
        public const int PermissionSet = 14;
        public const int PermissionSetExtension = 15;
        public const int DotNet = 16;
        public const int ControlAddIn = 17;
        public const int Entitlement = 18;
        public const int Interface = 19;
    }

    /// <summary>
    /// Fixed for the life of the object. Equals compares it first so that the casts in each switch
    /// branch can rely on both sides being the same case class.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal readonly int _tag;


    /// <summary>
    /// Internal, so only the nested case classes below can derive from this type and supply a tag.
    /// </summary>
    internal AlObject(int _tag)
    {
        this._tag = _tag;
    }

    /// <summary>
    /// Public view of the case number, to be compared against the Tags constants.
    /// </summary>
    public int Tag => _tag;

    /// <summary>
    /// Builds a codeunit. item1 is the id and item2 the name. item3 is the list the interfaces
    /// property returns. item4 pairs the object's Property with a body tuple of variable
    /// declarations, procedure declaration, event declaration and positions. item5 is the object's
    /// own positions. Nothing is checked or copied here.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
    public static AlObject NewCodeunit(int item1, string item2, FSharpList<ObjectReference> item3, Tuple<Property, Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>> item4, ImmutableArray<Position> item5) => new Codeunit(item1, item2, item3, item4, item5);

    /// <summary>
    /// Each Is… flag is a plain tag check, so it costs nothing and never needs a cast.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsCodeunit => _tag == 0;

    /// <summary>
    /// Like a codeunit, but with no reference list. item3 adds Fields, Keys and an optional
    /// FieldGroups before the same body tuple. An absent FieldGroups is F# None, that is null.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.UnionCase, 1)]
    public static AlObject NewTable(int item1, string item2, Tuple<Property, Fields, Keys, FSharpOption<FieldGroups>, Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>> item3, ImmutableArray<Position> item4) => new Table(item1, item2, item3, item4);

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsTable => _tag == 1;

    /// <summary>
    /// Same layout as Table, with one ObjectReference added as item3. That shifts the section tuple
    /// to item4 and the positions to item5.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.UnionCase, 2)]
    public static AlObject NewTableExtension(int item1, string item2, ObjectReference item3, Tuple<Property, Fields, Keys, FSharpOption<FieldGroups>, Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>> item4, ImmutableArray<Position> item5) => new TableExtension(item1, item2, item3, item4, item5);

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsTableExtension => _tag == 2;

    /// <summary>
    /// Every section after the Property (layout, actions, views, analysis views) is optional and is
    /// None when absent. The body tuple of variables, procedures and events always comes last.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.UnionCase, 3)]
    public static AlObject NewPage(int item1, string item2, Tuple<Property, FSharpOption<PageLayout>, FSharpOption<PageActions>, FSharpOption<PageViews>, FSharpOption<AnalysisViews>, Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>> item3, ImmutableArray<Position> item4) => new Page(item1, item2, item3, item4);

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsPage => _tag == 3;

    /// <summary>
    /// Mirrors Page, but holds an ObjectReference and uses the extension forms of the four
    /// sections. Fields move up one place, so the positions are item5.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.UnionCase, 4)]
    public static AlObject NewPageExtension(int item1, string item2, ObjectReference item3, Tuple<Property, FSharpOption<PageExtensionLayout>, FSharpOption<PageExtensionActions>, FSharpOption<PageExtensionViews>, FSharpOption<PageExtensionAnalysisViews>, Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>> item4, ImmutableArray<Position> item5) => new PageExtension(item1, item2, item3, item4, item5);

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsPageExtension => _tag == 4;

    /// <summary>
    /// The only page-like case with no id. Its name comes first, so Name reads item1 and Id gives
    /// ValueNone. Its section tuple has five items and no body tuple, so it carries no variable,
    /// procedure or event declarations.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.UnionCase, 5)]
    public static AlObject NewPageCustomization(string item1, ObjectReference item2, Tuple<Property, FSharpOption<PageExtensionLayout>, FSharpOption<PageExtensionActions>, FSharpOption<PageExtensionViews>, FSharpOption<PageExtensionAnalysisViews>> item3, ImmutableArray<Position> item4) => new PageCustomization(item1, item2, item3, item4);

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsPageCustomization => _tag == 5;

    /// <summary>
    /// item3 has six parts: Property, an optional DataSet, an optional nested tuple, optional
    /// Rendering and Labels, and the report's own body tuple. The nested tuple holds its own
    /// Property, optional layout and actions, a body tuple, an Identifier and positions. Both the
    /// nested tuple and the outer one carry their own declarations.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.UnionCase, 6)]
    public static AlObject NewReport(int item1, string item2, Tuple<Property, FSharpOption<DataSet>, FSharpOption<Tuple<Property, FSharpOption<PageLayout>, FSharpOption<PageActions>, Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>, Identifier, ImmutableArray<Position>>>, FSharpOption<Rendering>, FSharpOption<Labels>, Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>> item3, ImmutableArray<Position> item4) => new Report(item1, item2, item3, item4);

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsReport => _tag == 6;

    /// <summary>
    /// Mirrors Report, with an ObjectReference added and DataSetChanges and the page extension
    /// forms in place of DataSet and page sections. The body tuples keep the same shape.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.UnionCase, 7)]
    public static AlObject NewReportExtension(int item1, string item2, ObjectReference item3, Tuple<Property, FSharpOption<DataSetChanges>, FSharpOption<Tuple<Property, FSharpOption<PageExtensionLayout>, FSharpOption<PageExtensionActions>, Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>, Identifier, ImmutableArray<Position>>>, FSharpOption<Rendering>, FSharpOption<Labels>, Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>> item4, ImmutableArray<Position> item5) => new ReportExtension(item1, item2, item3, item4, item5);

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsReportExtension => _tag == 7;

    /// <summary>
    /// Only Property, the query elements and the body tuple; none of these parts is optional.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.UnionCase, 8)]
    public static AlObject NewQuery(int item1, string item2, Tuple<Property, QueryElements, Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>> item3, ImmutableArray<Position> item4) => new Query(item1, item2, item3, item4);

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsQuery => _tag == 8;

    /// <summary>
    /// Uses the same optional nested tuple shape as Report, with an optional schema in place of the
    /// data set and no Rendering or Labels.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.UnionCase, 9)]
    public static AlObject NewXmlPort(int item1, string item2, Tuple<Property, FSharpOption<XmlPortSchema>, FSharpOption<Tuple<Property, FSharpOption<PageLayout>, FSharpOption<PageActions>, Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>, Identifier, ImmutableArray<Position>>>, Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>> item3, ImmutableArray<Position> item4) => new XmlPort(item1, item2, item3, item4);

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsXmlPort => _tag == 9;

    /// <summary>
    /// item3 is a list of references, the one the interfaces property returns. item4 pairs the
    /// Property with an EnumValue, and there is no body tuple.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.UnionCase, 10)]
    public static AlObject NewEnum(int item1, string item2, FSharpList<ObjectReference> item3, Tuple<Property, EnumValue> item4, ImmutableArray<Position> item5) => new Enum(item1, item2, item3, item4, item5);

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsEnum => _tag == 10;

    /// <summary>
    /// Swaps the enum's reference list for a single ObjectReference and keeps the Property and
    /// EnumValue pair.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.UnionCase, 11)]
    public static AlObject NewEnumExtension(int item1, string item2, ObjectReference item3, Tuple<Property, EnumValue> item4, ImmutableArray<Position> item5) => new EnumExtension(item1, item2, item3, item4, item5);

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsEnumExtension => _tag == 11;

    /// <summary>
    /// A name, one Property and positions, with no id, so Id gives ValueNone and IdReference gives
    /// None.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.UnionCase, 12)]
    public static AlObject NewProfile(string item1, Property item2, ImmutableArray<Position> item3) => new Profile(item1, item2, item3);

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsProfile => _tag == 12;

    /// <summary>
    /// Adds an ObjectReference after the name. There is still no id.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.UnionCase, 13)]
    public static AlObject NewProfileExtension(string item1, ObjectReference item2, Property item3, ImmutableArray<Position> item4) => new ProfileExtension(item1, item2, item3, item4);

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsProfileExtension => _tag == 13;

    /// <summary>
    /// Has an id, unlike profiles, but its content is just a Property; there are no sections and no
    /// body.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.UnionCase, 14)]
    public static AlObject NewPermissionSet(int item1, string item2, Property item3, ImmutableArray<Position> item4) => new PermissionSet(item1, item2, item3, item4);

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsPermissionSet => _tag == 14;

    /// <summary>
    /// The permission set layout with an ObjectReference placed between the name and the Property.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.UnionCase, 15)]
    public static AlObject NewPermissionSetExtension(int item1, string item2, ObjectReference item3, Property item4, ImmutableArray<Position> item5) => new PermissionSetExtension(item1, item2, item3, item4, item5);

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsPermissionSetExtension => _tag == 15;

    /// <summary>
    /// The name is item1 and there is no id. item2 pairs a Property with a DotNetAssembly value.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.UnionCase, 16)]
    public static AlObject NewDotNet(string item1, Tuple<Property, DotNetAssembly> item2, ImmutableArray<Position> item3) => new DotNet(item1, item2, item3);

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsDotNet => _tag == 16;

    /// <summary>
    /// No id. item2 holds Property, ProcedureDeclaration and EventDeclaration directly, with no
    /// variable list and no positions inside the tuple.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.UnionCase, 17)]
    public static AlObject NewControlAddIn(string item1, Tuple<Property, ProcedureDeclaration, EventDeclaration> item2, ImmutableArray<Position> item3) => new ControlAddIn(item1, item2, item3);

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsControlAddIn => _tag == 17;

    /// <summary>
    /// Same shape as Profile: a name, a Property and positions.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.UnionCase, 18)]
    public static AlObject NewEntitlement(string item1, Property item2, ImmutableArray<Position> item3) => new Entitlement(item1, item2, item3);

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsEntitlement => _tag == 18;

    /// <summary>
    /// No id. item2 is the list the extends property returns, and item3 pairs a Property with a
    /// ProcedureDeclaration.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.UnionCase, 19)]
    public static AlObject NewInterface(string item1, FSharpList<ObjectReference> item2, Tuple<Property, ProcedureDeclaration> item3, ImmutableArray<Position> item4) => new Interface(item1, item2, item3, item4);

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsInterface => _tag == 19;

    /// <summary>
    /// Each case class fixes its tag in the constructor and exposes its items through ItemN
    /// properties. A few cases add an alias property for one of them.
    /// </summary>
    [Serializable]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public sealed class Codeunit : AlObject
    {
        /// <summary>
        /// The readonly fields are what Equals and GetHashCode read directly; the public ItemN
        /// properties simply return them.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly int item1;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly string item2;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly FSharpList<ObjectReference> item3;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly Tuple<Property, Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>> item4;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly ImmutableArray<Position> item5;

        /// <summary>
        /// Stores the items as given, with no null or range checks, and passes tag 0 to the base
        /// class.
        /// </summary>
        internal Codeunit(int item1, string item2, FSharpList<ObjectReference> item3, Tuple<Property, Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>> item4, ImmutableArray<Position> item5) : base(0)
        {
            this.item1 = item1;
            this.item2 = item2;
            this.item3 = item3;
            this.item4 = item4;
            this.item5 = item5;
        }

        /// <summary>
        /// The attribute arguments are the case index followed by the item index, 0 and 0 here.
        /// They must stay in step with Tags and the field order for F# reflection and printing.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.Field, 0, 0)]
        public int Item1 => item1;

        [CompilationMapping(SourceConstructFlags.Field, 0, 1)]
        public string Item2 => item2;

        [CompilationMapping(SourceConstructFlags.Field, 0, 2)]
        public FSharpList<ObjectReference> Item3 => item3;

        [CompilationMapping(SourceConstructFlags.Field, 0, 3)]
        public Tuple<Property, Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>> Item4 => item4;

        [CompilationMapping(SourceConstructFlags.Field, 0, 4)]
        public ImmutableArray<Position> Item5 => item5;

        /// <summary>The interfaces the codeunit implements.</summary>
        public FSharpList<ObjectReference> interfaces => item3;
    }

    /// <summary>
    /// Tag 1. It holds no reference list, which is why Name and Id read item2 and item1 and nothing
    /// else is shifted.
    /// </summary>
    [Serializable]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public sealed class Table : AlObject
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly int item1;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly string item2;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly Tuple<Property, Fields, Keys, FSharpOption<FieldGroups>, Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>> item3;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly ImmutableArray<Position> item4;

        internal Table(int item1, string item2, Tuple<Property, Fields, Keys, FSharpOption<FieldGroups>, Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>> item3, ImmutableArray<Position> item4) : base(1)
        {
            this.item1 = item1;
            this.item2 = item2;
            this.item3 = item3;
            this.item4 = item4;
        }

        [CompilationMapping(SourceConstructFlags.Field, 1, 0)]
        public int Item1 => item1;

        [CompilationMapping(SourceConstructFlags.Field, 1, 1)]
        public string Item2 => item2;

        [CompilationMapping(SourceConstructFlags.Field, 1, 2)]
        public Tuple<Property, Fields, Keys, FSharpOption<FieldGroups>, Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>> Item3 => item3;

        [CompilationMapping(SourceConstructFlags.Field, 1, 3)]
        public ImmutableArray<Position> Item4 => item4;
    }

    /// <summary>
    /// Tag 2. Its ObjectReference sits at item3, so all later items are one index higher than in
    /// Table.
    /// </summary>
    [Serializable]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public sealed class TableExtension : AlObject
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly int item1;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly string item2;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly ObjectReference item3;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly Tuple<Property, Fields, Keys, FSharpOption<FieldGroups>, Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>> item4;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly ImmutableArray<Position> item5;

        internal TableExtension(int item1, string item2, ObjectReference item3, Tuple<Property, Fields, Keys, FSharpOption<FieldGroups>, Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>> item4, ImmutableArray<Position> item5) : base(2)
        {
            this.item1 = item1;
            this.item2 = item2;
            this.item3 = item3;
            this.item4 = item4;
            this.item5 = item5;
        }

        [CompilationMapping(SourceConstructFlags.Field, 2, 0)]
        public int Item1 => item1;

        [CompilationMapping(SourceConstructFlags.Field, 2, 1)]
        public string Item2 => item2;

        [CompilationMapping(SourceConstructFlags.Field, 2, 2)]
        public ObjectReference Item3 => item3;

        [CompilationMapping(SourceConstructFlags.Field, 2, 3)]
        public Tuple<Property, Fields, Keys, FSharpOption<FieldGroups>, Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>> Item4 => item4;

        [CompilationMapping(SourceConstructFlags.Field, 2, 4)]
        public ImmutableArray<Position> Item5 => item5;
    }

    /// <summary>
    /// Tag 3. It has the same four-item shape as Table, with page sections in item3.
    /// </summary>
    [Serializable]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public sealed class Page : AlObject
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly int item1;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly string item2;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly Tuple<Property, FSharpOption<PageLayout>, FSharpOption<PageActions>, FSharpOption<PageViews>, FSharpOption<AnalysisViews>, Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>> item3;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly ImmutableArray<Position> item4;

        internal Page(int item1, string item2, Tuple<Property, FSharpOption<PageLayout>, FSharpOption<PageActions>, FSharpOption<PageViews>, FSharpOption<AnalysisViews>, Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>> item3, ImmutableArray<Position> item4) : base(3)
        {
            this.item1 = item1;
            this.item2 = item2;
            this.item3 = item3;
            this.item4 = item4;
        }

        [CompilationMapping(SourceConstructFlags.Field, 3, 0)]
        public int Item1 => item1;

        [CompilationMapping(SourceConstructFlags.Field, 3, 1)]
        public string Item2 => item2;

        [CompilationMapping(SourceConstructFlags.Field, 3, 2)]
        public Tuple<Property, FSharpOption<PageLayout>, FSharpOption<PageActions>, FSharpOption<PageViews>, FSharpOption<AnalysisViews>, Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>> Item3 => item3;

        [CompilationMapping(SourceConstructFlags.Field, 3, 3)]
        public ImmutableArray<Position> Item4 => item4;
    }

    /// <summary>
    /// Tag 4. It has five items, with the ObjectReference at item3 and the positions at item5.
    /// </summary>
    [Serializable]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public sealed class PageExtension : AlObject
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly int item1;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly string item2;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly ObjectReference item3;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly Tuple<Property, FSharpOption<PageExtensionLayout>, FSharpOption<PageExtensionActions>, FSharpOption<PageExtensionViews>, FSharpOption<PageExtensionAnalysisViews>, Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>> item4;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly ImmutableArray<Position> item5;

        internal PageExtension(int item1, string item2, ObjectReference item3, Tuple<Property, FSharpOption<PageExtensionLayout>, FSharpOption<PageExtensionActions>, FSharpOption<PageExtensionViews>, FSharpOption<PageExtensionAnalysisViews>, Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>> item4, ImmutableArray<Position> item5) : base(4)
        {
            this.item1 = item1;
            this.item2 = item2;
            this.item3 = item3;
            this.item4 = item4;
            this.item5 = item5;
        }

        [CompilationMapping(SourceConstructFlags.Field, 4, 0)]
        public int Item1 => item1;

        [CompilationMapping(SourceConstructFlags.Field, 4, 1)]
        public string Item2 => item2;

        [CompilationMapping(SourceConstructFlags.Field, 4, 2)]
        public ObjectReference Item3 => item3;

        [CompilationMapping(SourceConstructFlags.Field, 4, 3)]
        public Tuple<Property, FSharpOption<PageExtensionLayout>, FSharpOption<PageExtensionActions>, FSharpOption<PageExtensionViews>, FSharpOption<PageExtensionAnalysisViews>, Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>> Item4 => item4;

        [CompilationMapping(SourceConstructFlags.Field, 4, 4)]
        public ImmutableArray<Position> Item5 => item5;
    }

    /// <summary>
    /// Tag 5. The name is a string at item1 and there is no int field anywhere, so both Equals and
    /// GetHashCode start from the string.
    /// </summary>
    [Serializable]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public sealed class PageCustomization : AlObject
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly string item1;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly ObjectReference item2;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly Tuple<Property, FSharpOption<PageExtensionLayout>, FSharpOption<PageExtensionActions>, FSharpOption<PageExtensionViews>, FSharpOption<PageExtensionAnalysisViews>> item3;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly ImmutableArray<Position> item4;

        internal PageCustomization(string item1, ObjectReference item2, Tuple<Property, FSharpOption<PageExtensionLayout>, FSharpOption<PageExtensionActions>, FSharpOption<PageExtensionViews>, FSharpOption<PageExtensionAnalysisViews>> item3, ImmutableArray<Position> item4) : base(5)
        {
            this.item1 = item1;
            this.item2 = item2;
            this.item3 = item3;
            this.item4 = item4;
        }

        [CompilationMapping(SourceConstructFlags.Field, 5, 0)]
        public string Item1 => item1;

        [CompilationMapping(SourceConstructFlags.Field, 5, 1)]
        public ObjectReference Item2 => item2;

        [CompilationMapping(SourceConstructFlags.Field, 5, 2)]
        public Tuple<Property, FSharpOption<PageExtensionLayout>, FSharpOption<PageExtensionActions>, FSharpOption<PageExtensionViews>, FSharpOption<PageExtensionAnalysisViews>> Item3 => item3;

        [CompilationMapping(SourceConstructFlags.Field, 5, 3)]
        public ImmutableArray<Position> Item4 => item4;
    }

    /// <summary>
    /// Tag 6. It has four items, with all report sections packed into item3.
    /// </summary>
    [Serializable]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public sealed class Report : AlObject
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly int item1;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly string item2;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly Tuple<Property, FSharpOption<DataSet>, FSharpOption<Tuple<Property, FSharpOption<PageLayout>, FSharpOption<PageActions>, Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>, Identifier, ImmutableArray<Position>>>, FSharpOption<Rendering>, FSharpOption<Labels>, Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>> item3;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly ImmutableArray<Position> item4;

        internal Report(int item1, string item2, Tuple<Property, FSharpOption<DataSet>, FSharpOption<Tuple<Property, FSharpOption<PageLayout>, FSharpOption<PageActions>, Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>, Identifier, ImmutableArray<Position>>>, FSharpOption<Rendering>, FSharpOption<Labels>, Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>> item3, ImmutableArray<Position> item4) : base(6)
        {
            this.item1 = item1;
            this.item2 = item2;
            this.item3 = item3;
            this.item4 = item4;
        }

        [CompilationMapping(SourceConstructFlags.Field, 6, 0)]
        public int Item1 => item1;

        [CompilationMapping(SourceConstructFlags.Field, 6, 1)]
        public string Item2 => item2;

        [CompilationMapping(SourceConstructFlags.Field, 6, 2)]
        public Tuple<Property, FSharpOption<DataSet>, FSharpOption<Tuple<Property, FSharpOption<PageLayout>, FSharpOption<PageActions>, Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>, Identifier, ImmutableArray<Position>>>, FSharpOption<Rendering>, FSharpOption<Labels>, Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>> Item3 => item3;

        [CompilationMapping(SourceConstructFlags.Field, 6, 3)]
        public ImmutableArray<Position> Item4 => item4;
    }

    /// <summary>
    /// Tag 7. It has five items, with the ObjectReference at item3.
    /// </summary>
    [Serializable]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public sealed class ReportExtension : AlObject
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly int item1;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly string item2;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly ObjectReference item3;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly Tuple<Property, FSharpOption<DataSetChanges>, FSharpOption<Tuple<Property, FSharpOption<PageExtensionLayout>, FSharpOption<PageExtensionActions>, Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>, Identifier, ImmutableArray<Position>>>, FSharpOption<Rendering>, FSharpOption<Labels>, Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>> item4;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly ImmutableArray<Position> item5;

        internal ReportExtension(int item1, string item2, ObjectReference item3, Tuple<Property, FSharpOption<DataSetChanges>, FSharpOption<Tuple<Property, FSharpOption<PageExtensionLayout>, FSharpOption<PageExtensionActions>, Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>, Identifier, ImmutableArray<Position>>>, FSharpOption<Rendering>, FSharpOption<Labels>, Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>> item4, ImmutableArray<Position> item5) : base(7)
        {
            this.item1 = item1;
            this.item2 = item2;
            this.item3 = item3;
            this.item4 = item4;
            this.item5 = item5;
        }

        [CompilationMapping(SourceConstructFlags.Field, 7, 0)]
        public int Item1 => item1;

        [CompilationMapping(SourceConstructFlags.Field, 7, 1)]
        public string Item2 => item2;

        [CompilationMapping(SourceConstructFlags.Field, 7, 2)]
        public ObjectReference Item3 => item3;

        [CompilationMapping(SourceConstructFlags.Field, 7, 3)]
        public Tuple<Property, FSharpOption<DataSetChanges>, FSharpOption<Tuple<Property, FSharpOption<PageExtensionLayout>, FSharpOption<PageExtensionActions>, Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>, Identifier, ImmutableArray<Position>>>, FSharpOption<Rendering>, FSharpOption<Labels>, Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>> Item4 => item4;

        [CompilationMapping(SourceConstructFlags.Field, 7, 4)]
        public ImmutableArray<Position> Item5 => item5;
    }

    /// <summary>
    /// Tag 8. It has four items: id, name, the query tuple and positions.
    /// </summary>
    [Serializable]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public sealed class Query : AlObject
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly int item1;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly string item2;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly Tuple<Property, QueryElements, Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>> item3;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly ImmutableArray<Position> item4;

        internal Query(int item1, string item2, Tuple<Property, QueryElements, Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>> item3, ImmutableArray<Position> item4) : base(8)
        {
            this.item1 = item1;
            this.item2 = item2;
            this.item3 = item3;
            this.item4 = item4;
        }

        [CompilationMapping(SourceConstructFlags.Field, 8, 0)]
        public int Item1 => item1;

        [CompilationMapping(SourceConstructFlags.Field, 8, 1)]
        public string Item2 => item2;

        [CompilationMapping(SourceConstructFlags.Field, 8, 2)]
        public Tuple<Property, QueryElements, Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>> Item3 => item3;

        [CompilationMapping(SourceConstructFlags.Field, 8, 3)]
        public ImmutableArray<Position> Item4 => item4;
    }

    /// <summary>
    /// Tag 9. It has four items, with the schema and the nested tuple inside item3.
    /// </summary>
    [Serializable]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public sealed class XmlPort : AlObject
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly int item1;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly string item2;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly Tuple<Property, FSharpOption<XmlPortSchema>, FSharpOption<Tuple<Property, FSharpOption<PageLayout>, FSharpOption<PageActions>, Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>, Identifier, ImmutableArray<Position>>>, Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>> item3;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly ImmutableArray<Position> item4;

        internal XmlPort(int item1, string item2, Tuple<Property, FSharpOption<XmlPortSchema>, FSharpOption<Tuple<Property, FSharpOption<PageLayout>, FSharpOption<PageActions>, Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>, Identifier, ImmutableArray<Position>>>, Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>> item3, ImmutableArray<Position> item4) : base(9)
        {
            this.item1 = item1;
            this.item2 = item2;
            this.item3 = item3;
            this.item4 = item4;
        }

        [CompilationMapping(SourceConstructFlags.Field, 9, 0)]
        public int Item1 => item1;

        [CompilationMapping(SourceConstructFlags.Field, 9, 1)]
        public string Item2 => item2;

        [CompilationMapping(SourceConstructFlags.Field, 9, 2)]
        public Tuple<Property, FSharpOption<XmlPortSchema>, FSharpOption<Tuple<Property, FSharpOption<PageLayout>, FSharpOption<PageActions>, Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>, Identifier, ImmutableArray<Position>>>, Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>> Item3 => item3;

        [CompilationMapping(SourceConstructFlags.Field, 9, 3)]
        public ImmutableArray<Position> Item4 => item4;
    }

    /// <summary>
    /// Tag 10. It has five items, with the reference list at item3.
    /// </summary>
    [Serializable]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public sealed class Enum : AlObject
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly int item1;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly string item2;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly FSharpList<ObjectReference> item3;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly Tuple<Property, EnumValue> item4;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly ImmutableArray<Position> item5;

        internal Enum(int item1, string item2, FSharpList<ObjectReference> item3, Tuple<Property, EnumValue> item4, ImmutableArray<Position> item5) : base(10)
        {
            this.item1 = item1;
            this.item2 = item2;
            this.item3 = item3;
            this.item4 = item4;
            this.item5 = item5;
        }

        [CompilationMapping(SourceConstructFlags.Field, 10, 0)]
        public int Item1 => item1;

        [CompilationMapping(SourceConstructFlags.Field, 10, 1)]
        public string Item2 => item2;

        [CompilationMapping(SourceConstructFlags.Field, 10, 2)]
        public FSharpList<ObjectReference> Item3 => item3;

        [CompilationMapping(SourceConstructFlags.Field, 10, 3)]
        public Tuple<Property, EnumValue> Item4 => item4;

        [CompilationMapping(SourceConstructFlags.Field, 10, 4)]
        public ImmutableArray<Position> Item5 => item5;

        /// <summary>The interfaces the enum implements.</summary>
        public FSharpList<ObjectReference> interfaces => item3;
    }

    /// <summary>
    /// Tag 11. It has five items, with one ObjectReference at item3.
    /// </summary>
    [Serializable]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public sealed class EnumExtension : AlObject
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly int item1;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly string item2;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly ObjectReference item3;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly Tuple<Property, EnumValue> item4;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly ImmutableArray<Position> item5;

        internal EnumExtension(int item1, string item2, ObjectReference item3, Tuple<Property, EnumValue> item4, ImmutableArray<Position> item5) : base(11)
        {
            this.item1 = item1;
            this.item2 = item2;
            this.item3 = item3;
            this.item4 = item4;
            this.item5 = item5;
        }

        [CompilationMapping(SourceConstructFlags.Field, 11, 0)]
        public int Item1 => item1;

        [CompilationMapping(SourceConstructFlags.Field, 11, 1)]
        public string Item2 => item2;

        [CompilationMapping(SourceConstructFlags.Field, 11, 2)]
        public ObjectReference Item3 => item3;

        [CompilationMapping(SourceConstructFlags.Field, 11, 3)]
        public Tuple<Property, EnumValue> Item4 => item4;

        [CompilationMapping(SourceConstructFlags.Field, 11, 4)]
        public ImmutableArray<Position> Item5 => item5;
    }

    /// <summary>
    /// Tag 12. It has three items, with the name first.
    /// </summary>
    [Serializable]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public sealed class Profile : AlObject
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly string item1;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly Property item2;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly ImmutableArray<Position> item3;

        internal Profile(string item1, Property item2, ImmutableArray<Position> item3) : base(12)
        {
            this.item1 = item1;
            this.item2 = item2;
            this.item3 = item3;
        }

        [CompilationMapping(SourceConstructFlags.Field, 12, 0)]
        public string Item1 => item1;

        [CompilationMapping(SourceConstructFlags.Field, 12, 1)]
        public Property Item2 => item2;

        [CompilationMapping(SourceConstructFlags.Field, 12, 2)]
        public ImmutableArray<Position> Item3 => item3;
    }

    /// <summary>
    /// Tag 13. It has four items: name, ObjectReference, Property and positions.
    /// </summary>
    [Serializable]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public sealed class ProfileExtension : AlObject
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly string item1;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly ObjectReference item2;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly Property item3;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly ImmutableArray<Position> item4;

        internal ProfileExtension(string item1, ObjectReference item2, Property item3, ImmutableArray<Position> item4) : base(13)
        {
            this.item1 = item1;
            this.item2 = item2;
            this.item3 = item3;
            this.item4 = item4;
        }

        [CompilationMapping(SourceConstructFlags.Field, 13, 0)]
        public string Item1 => item1;

        [CompilationMapping(SourceConstructFlags.Field, 13, 1)]
        public ObjectReference Item2 => item2;

        [CompilationMapping(SourceConstructFlags.Field, 13, 2)]
        public Property Item3 => item3;

        [CompilationMapping(SourceConstructFlags.Field, 13, 3)]
        public ImmutableArray<Position> Item4 => item4;
    }

    /// <summary>
    /// Tag 14. It has four items, led by the id.
    /// </summary>
    [Serializable]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public sealed class PermissionSet : AlObject
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly int item1;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly string item2;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly Property item3;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly ImmutableArray<Position> item4;

        internal PermissionSet(int item1, string item2, Property item3, ImmutableArray<Position> item4) : base(14)
        {
            this.item1 = item1;
            this.item2 = item2;
            this.item3 = item3;
            this.item4 = item4;
        }

        [CompilationMapping(SourceConstructFlags.Field, 14, 0)]
        public int Item1 => item1;

        [CompilationMapping(SourceConstructFlags.Field, 14, 1)]
        public string Item2 => item2;

        [CompilationMapping(SourceConstructFlags.Field, 14, 2)]
        public Property Item3 => item3;

        [CompilationMapping(SourceConstructFlags.Field, 14, 3)]
        public ImmutableArray<Position> Item4 => item4;
    }

    /// <summary>
    /// Tag 15. It has five items, with the ObjectReference at item3.
    /// </summary>
    [Serializable]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public sealed class PermissionSetExtension : AlObject
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly int item1;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly string item2;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly ObjectReference item3;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly Property item4;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly ImmutableArray<Position> item5;

        internal PermissionSetExtension(int item1, string item2, ObjectReference item3, Property item4, ImmutableArray<Position> item5) : base(15)
        {
            this.item1 = item1;
            this.item2 = item2;
            this.item3 = item3;
            this.item4 = item4;
            this.item5 = item5;
        }

        [CompilationMapping(SourceConstructFlags.Field, 15, 0)]
        public int Item1 => item1;

        [CompilationMapping(SourceConstructFlags.Field, 15, 1)]
        public string Item2 => item2;

        [CompilationMapping(SourceConstructFlags.Field, 15, 2)]
        public ObjectReference Item3 => item3;

        [CompilationMapping(SourceConstructFlags.Field, 15, 3)]
        public Property Item4 => item4;

        [CompilationMapping(SourceConstructFlags.Field, 15, 4)]
        public ImmutableArray<Position> Item5 => item5;
    }

    /// <summary>
    /// Tag 16. It has three items, with the name first.
    /// </summary>
    [Serializable]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public sealed class DotNet : AlObject
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly string item1;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly Tuple<Property, DotNetAssembly> item2;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly ImmutableArray<Position> item3;

        internal DotNet(string item1, Tuple<Property, DotNetAssembly> item2, ImmutableArray<Position> item3) : base(16)
        {
            this.item1 = item1;
            this.item2 = item2;
            this.item3 = item3;
        }

        [CompilationMapping(SourceConstructFlags.Field, 16, 0)]
        public string Item1 => item1;

        [CompilationMapping(SourceConstructFlags.Field, 16, 1)]
        public Tuple<Property, DotNetAssembly> Item2 => item2;

        [CompilationMapping(SourceConstructFlags.Field, 16, 2)]
        public ImmutableArray<Position> Item3 => item3;
    }

    /// <summary>
    /// Tag 17. It has three items, with the name first.
    /// </summary>
    [Serializable]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public sealed class ControlAddIn : AlObject
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly string item1;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly Tuple<Property, ProcedureDeclaration, EventDeclaration> item2;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly ImmutableArray<Position> item3;

        internal ControlAddIn(string item1, Tuple<Property, ProcedureDeclaration, EventDeclaration> item2, ImmutableArray<Position> item3) : base(17)
        {
            this.item1 = item1;
            this.item2 = item2;
            this.item3 = item3;
        }

        [CompilationMapping(SourceConstructFlags.Field, 17, 0)]
        public string Item1 => item1;

        [CompilationMapping(SourceConstructFlags.Field, 17, 1)]
        public Tuple<Property, ProcedureDeclaration, EventDeclaration> Item2 => item2;

        [CompilationMapping(SourceConstructFlags.Field, 17, 2)]
        public ImmutableArray<Position> Item3 => item3;
    }

    /// <summary>
    /// Tag 18. It has three items, with the name first.
    /// </summary>
    [Serializable]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public sealed class Entitlement : AlObject
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly string item1;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly Property item2;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly ImmutableArray<Position> item3;

        internal Entitlement(string item1, Property item2, ImmutableArray<Position> item3) : base(18)
        {
            this.item1 = item1;
            this.item2 = item2;
            this.item3 = item3;
        }

        [CompilationMapping(SourceConstructFlags.Field, 18, 0)]
        public string Item1 => item1;

        [CompilationMapping(SourceConstructFlags.Field, 18, 1)]
        public Property Item2 => item2;

        [CompilationMapping(SourceConstructFlags.Field, 18, 2)]
        public ImmutableArray<Position> Item3 => item3;
    }

    /// <summary>
    /// Tag 19. It has four items: name, reference list, the Property and procedure pair, and
    /// positions.
    /// </summary>
    [Serializable]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public sealed class Interface : AlObject
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly string item1;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly FSharpList<ObjectReference> item2;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly Tuple<Property, ProcedureDeclaration> item3;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly ImmutableArray<Position> item4;

        internal Interface(string item1, FSharpList<ObjectReference> item2, Tuple<Property, ProcedureDeclaration> item3, ImmutableArray<Position> item4) : base(19)
        {
            this.item1 = item1;
            this.item2 = item2;
            this.item3 = item3;
            this.item4 = item4;
        }

        [CompilationMapping(SourceConstructFlags.Field, 19, 0)]
        public string Item1 => item1;

        [CompilationMapping(SourceConstructFlags.Field, 19, 1)]
        public FSharpList<ObjectReference> Item2 => item2;

        [CompilationMapping(SourceConstructFlags.Field, 19, 2)]
        public Tuple<Property, ProcedureDeclaration> Item3 => item3;

        [CompilationMapping(SourceConstructFlags.Field, 19, 3)]
        public ImmutableArray<Position> Item4 => item4;

        /// <summary>The interfaces this interface extends.</summary>
        public FSharpList<ObjectReference> extends => item2;
    }

    /// <summary>
    /// Rejects null and any other case first. It then compares the matching items one after
    /// another, and &amp;&amp; stops at the first mismatch. The comparer is passed into every
    /// nested comparison, so a custom comparer reaches the tuples and lists too. Positions are
    /// compared like any other item, so two declarations whose position arrays differ under the
    /// comparer are unequal even if everything else matches.
    /// </summary>
    public bool Equals(AlObject obj, IEqualityComparer comp)
    {
        if (obj is null) return false;
        // This check is what makes the unchecked casts below valid, since equal tags mean the same
        // case class.
        if (_tag != obj._tag) return false;
        switch (_tag)
        {
            case 0:
            {
                var a = (Codeunit)this;
                var b = (Codeunit)obj;
                // The id and name are compared before the large nested tuples, so most unequal
                // objects are rejected without walking their bodies.
                return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<int>(comp, a.item1, b.item1) && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<string>(comp, a.item2, b.item2) && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FSharpList<ObjectReference>>(comp, a.item3, b.item3) && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<Tuple<Property, Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>>>(comp, a.item4, b.item4) && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<ImmutableArray<Position>>(comp, a.item5, b.item5);
            }
            case 1:
            {
                var a = (Table)this;
                var b = (Table)obj;
                return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<int>(comp, a.item1, b.item1) && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<string>(comp, a.item2, b.item2) && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<Tuple<Property, Fields, Keys, FSharpOption<FieldGroups>, Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>>>(comp, a.item3, b.item3) && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<ImmutableArray<Position>>(comp, a.item4, b.item4);
            }
            case 2:
            {
                var a = (TableExtension)this;
                var b = (TableExtension)obj;
                return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<int>(comp, a.item1, b.item1) && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<string>(comp, a.item2, b.item2) && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<ObjectReference>(comp, a.item3, b.item3) && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<Tuple<Property, Fields, Keys, FSharpOption<FieldGroups>, Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>>>(comp, a.item4, b.item4) && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<ImmutableArray<Position>>(comp, a.item5, b.item5);
            }
            case 3:
            {
                var a = (Page)this;
                var b = (Page)obj;
                return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<int>(comp, a.item1, b.item1) && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<string>(comp, a.item2, b.item2) && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<Tuple<Property, FSharpOption<PageLayout>, FSharpOption<PageActions>, FSharpOption<PageViews>, FSharpOption<AnalysisViews>, Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>>>(comp, a.item3, b.item3) && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<ImmutableArray<Position>>(comp, a.item4, b.item4);
            }
            case 4:
            {
                var a = (PageExtension)this;
                var b = (PageExtension)obj;
                return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<int>(comp, a.item1, b.item1) && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<string>(comp, a.item2, b.item2) && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<ObjectReference>(comp, a.item3, b.item3) && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<Tuple<Property, FSharpOption<PageExtensionLayout>, FSharpOption<PageExtensionActions>, FSharpOption<PageExtensionViews>, FSharpOption<PageExtensionAnalysisViews>, Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>>>(comp, a.item4, b.item4) && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<ImmutableArray<Position>>(comp, a.item5, b.item5);
            }
            case 5:
            {
                var a = (PageCustomization)this;
                var b = (PageCustomization)obj;
                // This case has no id, so the name string is compared first, followed by the
                // ObjectReference.
                return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<string>(comp, a.item1, b.item1) && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<ObjectReference>(comp, a.item2, b.item2) && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<Tuple<Property, FSharpOption<PageExtensionLayout>, FSharpOption<PageExtensionActions>, FSharpOption<PageExtensionViews>, FSharpOption<PageExtensionAnalysisViews>>>(comp, a.item3, b.item3) && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<ImmutableArray<Position>>(comp, a.item4, b.item4);
            }
            case 6:
            {
                var a = (Report)this;
                var b = (Report)obj;
                return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<int>(comp, a.item1, b.item1) && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<string>(comp, a.item2, b.item2) && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<Tuple<Property, FSharpOption<DataSet>, FSharpOption<Tuple<Property, FSharpOption<PageLayout>, FSharpOption<PageActions>, Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>, Identifier, ImmutableArray<Position>>>, FSharpOption<Rendering>, FSharpOption<Labels>, Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>>>(comp, a.item3, b.item3) && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<ImmutableArray<Position>>(comp, a.item4, b.item4);
            }
            case 7:
            {
                var a = (ReportExtension)this;
                var b = (ReportExtension)obj;
                return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<int>(comp, a.item1, b.item1) && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<string>(comp, a.item2, b.item2) && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<ObjectReference>(comp, a.item3, b.item3) && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<Tuple<Property, FSharpOption<DataSetChanges>, FSharpOption<Tuple<Property, FSharpOption<PageExtensionLayout>, FSharpOption<PageExtensionActions>, Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>, Identifier, ImmutableArray<Position>>>, FSharpOption<Rendering>, FSharpOption<Labels>, Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>>>(comp, a.item4, b.item4) && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<ImmutableArray<Position>>(comp, a.item5, b.item5);
            }
            case 8:
            {
                var a = (Query)this;
                var b = (Query)obj;
                return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<int>(comp, a.item1, b.item1) && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<string>(comp, a.item2, b.item2) && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<Tuple<Property, QueryElements, Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>>>(comp, a.item3, b.item3) && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<ImmutableArray<Position>>(comp, a.item4, b.item4);
            }
            case 9:
            {
                var a = (XmlPort)this;
                var b = (XmlPort)obj;
                return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<int>(comp, a.item1, b.item1) && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<string>(comp, a.item2, b.item2) && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<Tuple<Property, FSharpOption<XmlPortSchema>, FSharpOption<Tuple<Property, FSharpOption<PageLayout>, FSharpOption<PageActions>, Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>, Identifier, ImmutableArray<Position>>>, Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>>>(comp, a.item3, b.item3) && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<ImmutableArray<Position>>(comp, a.item4, b.item4);
            }
            case 10:
            {
                var a = (Enum)this;
                var b = (Enum)obj;
                return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<int>(comp, a.item1, b.item1) && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<string>(comp, a.item2, b.item2) && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FSharpList<ObjectReference>>(comp, a.item3, b.item3) && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<Tuple<Property, EnumValue>>(comp, a.item4, b.item4) && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<ImmutableArray<Position>>(comp, a.item5, b.item5);
            }
            case 11:
            {
                var a = (EnumExtension)this;
                var b = (EnumExtension)obj;
                return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<int>(comp, a.item1, b.item1) && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<string>(comp, a.item2, b.item2) && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<ObjectReference>(comp, a.item3, b.item3) && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<Tuple<Property, EnumValue>>(comp, a.item4, b.item4) && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<ImmutableArray<Position>>(comp, a.item5, b.item5);
            }
            case 12:
            {
                var a = (Profile)this;
                var b = (Profile)obj;
                return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<string>(comp, a.item1, b.item1) && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<Property>(comp, a.item2, b.item2) && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<ImmutableArray<Position>>(comp, a.item3, b.item3);
            }
            case 13:
            {
                var a = (ProfileExtension)this;
                var b = (ProfileExtension)obj;
                return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<string>(comp, a.item1, b.item1) && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<ObjectReference>(comp, a.item2, b.item2) && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<Property>(comp, a.item3, b.item3) && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<ImmutableArray<Position>>(comp, a.item4, b.item4);
            }
            case 14:
            {
                var a = (PermissionSet)this;
                var b = (PermissionSet)obj;
                return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<int>(comp, a.item1, b.item1) && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<string>(comp, a.item2, b.item2) && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<Property>(comp, a.item3, b.item3) && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<ImmutableArray<Position>>(comp, a.item4, b.item4);
            }
            case 15:
            {
                var a = (PermissionSetExtension)this;
                var b = (PermissionSetExtension)obj;
                return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<int>(comp, a.item1, b.item1) && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<string>(comp, a.item2, b.item2) && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<ObjectReference>(comp, a.item3, b.item3) && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<Property>(comp, a.item4, b.item4) && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<ImmutableArray<Position>>(comp, a.item5, b.item5);
            }
            case 16:
            {
                var a = (DotNet)this;
                var b = (DotNet)obj;
                return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<string>(comp, a.item1, b.item1) && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<Tuple<Property, DotNetAssembly>>(comp, a.item2, b.item2) && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<ImmutableArray<Position>>(comp, a.item3, b.item3);
            }
            case 17:
            {
                var a = (ControlAddIn)this;
                var b = (ControlAddIn)obj;
                return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<string>(comp, a.item1, b.item1) && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<Tuple<Property, ProcedureDeclaration, EventDeclaration>>(comp, a.item2, b.item2) && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<ImmutableArray<Position>>(comp, a.item3, b.item3);
            }
            case 18:
            {
                var a = (Entitlement)this;
                var b = (Entitlement)obj;
                return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<string>(comp, a.item1, b.item1) && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<Property>(comp, a.item2, b.item2) && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<ImmutableArray<Position>>(comp, a.item3, b.item3);
            }
            case 19:
            {
                var a = (Interface)this;
                var b = (Interface)obj;
                return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<string>(comp, a.item1, b.item1) && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FSharpList<ObjectReference>>(comp, a.item2, b.item2) && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<Tuple<Property, ProcedureDeclaration>>(comp, a.item3, b.item3) && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<ImmutableArray<Position>>(comp, a.item4, b.item4);
            }
            default:
                return true;
        }
    }

    /// <summary>
    /// Uses the same comparer as Equals(object), so the IEquatable and object paths always agree.
    /// </summary>
    public bool Equals(AlObject obj) => Equals(obj, LanguagePrimitives.GenericEqualityComparer);

    /// <summary>
    /// Any argument that is not an AlObject, null included, fails the pattern and returns false.
    /// </summary>
    public bool Equals(object obj, IEqualityComparer comp) => obj is AlObject o && Equals(o, comp);

    /// <summary>
    /// Sealed so that no case class can override equality apart from GetHashCode.
    /// </summary>
    public sealed override bool Equals(object obj) => obj is AlObject o && Equals(o, LanguagePrimitives.GenericEqualityComparer);

    /// <summary>
    /// Seeds num with the tag, then folds in the items from last to first. Each step sets num to
    /// -1640531527 + itemHash + (num &lt;&lt; 6) + (num &gt;&gt; 2). The id or name is therefore
    /// mixed in last. The sums wrap in the default unchecked context.
    /// </summary>
    public int GetHashCode(IEqualityComparer comp)
    {
        var num = 0;
        switch (_tag)
        {
            case 0:
            {
                var a = (Codeunit)this;
                num = 0;
                // Because the seed is 0 here, the shift terms are 0 and the first step is just
                // -1640531527 + hash(item5).
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<ImmutableArray<Position>>(comp, a.item5) + ((num << 6) + (num >> 2)));
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<Tuple<Property, Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>>>(comp, a.item4) + ((num << 6) + (num >> 2)));
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<FSharpList<ObjectReference>>(comp, a.item3) + ((num << 6) + (num >> 2)));
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<string>(comp, a.item2) + ((num << 6) + (num >> 2)));
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<int>(comp, a.item1) + ((num << 6) + (num >> 2)));
                return num;
            }
            case 1:
            {
                var a = (Table)this;
                num = 1;
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<ImmutableArray<Position>>(comp, a.item4) + ((num << 6) + (num >> 2)));
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<Tuple<Property, Fields, Keys, FSharpOption<FieldGroups>, Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>>>(comp, a.item3) + ((num << 6) + (num >> 2)));
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<string>(comp, a.item2) + ((num << 6) + (num >> 2)));
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<int>(comp, a.item1) + ((num << 6) + (num >> 2)));
                return num;
            }
            case 2:
            {
                var a = (TableExtension)this;
                num = 2;
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<ImmutableArray<Position>>(comp, a.item5) + ((num << 6) + (num >> 2)));
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<Tuple<Property, Fields, Keys, FSharpOption<FieldGroups>, Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>>>(comp, a.item4) + ((num << 6) + (num >> 2)));
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<ObjectReference>(comp, a.item3) + ((num << 6) + (num >> 2)));
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<string>(comp, a.item2) + ((num << 6) + (num >> 2)));
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<int>(comp, a.item1) + ((num << 6) + (num >> 2)));
                return num;
            }
            case 3:
            {
                var a = (Page)this;
                num = 3;
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<ImmutableArray<Position>>(comp, a.item4) + ((num << 6) + (num >> 2)));
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<Tuple<Property, FSharpOption<PageLayout>, FSharpOption<PageActions>, FSharpOption<PageViews>, FSharpOption<AnalysisViews>, Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>>>(comp, a.item3) + ((num << 6) + (num >> 2)));
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<string>(comp, a.item2) + ((num << 6) + (num >> 2)));
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<int>(comp, a.item1) + ((num << 6) + (num >> 2)));
                return num;
            }
            case 4:
            {
                var a = (PageExtension)this;
                num = 4;
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<ImmutableArray<Position>>(comp, a.item5) + ((num << 6) + (num >> 2)));
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<Tuple<Property, FSharpOption<PageExtensionLayout>, FSharpOption<PageExtensionActions>, FSharpOption<PageExtensionViews>, FSharpOption<PageExtensionAnalysisViews>, Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>>>(comp, a.item4) + ((num << 6) + (num >> 2)));
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<ObjectReference>(comp, a.item3) + ((num << 6) + (num >> 2)));
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<string>(comp, a.item2) + ((num << 6) + (num >> 2)));
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<int>(comp, a.item1) + ((num << 6) + (num >> 2)));
                return num;
            }
            case 5:
            {
                var a = (PageCustomization)this;
                num = 5;
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<ImmutableArray<Position>>(comp, a.item4) + ((num << 6) + (num >> 2)));
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<Tuple<Property, FSharpOption<PageExtensionLayout>, FSharpOption<PageExtensionActions>, FSharpOption<PageExtensionViews>, FSharpOption<PageExtensionAnalysisViews>>>(comp, a.item3) + ((num << 6) + (num >> 2)));
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<ObjectReference>(comp, a.item2) + ((num << 6) + (num >> 2)));
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<string>(comp, a.item1) + ((num << 6) + (num >> 2)));
                return num;
            }
            case 6:
            {
                var a = (Report)this;
                num = 6;
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<ImmutableArray<Position>>(comp, a.item4) + ((num << 6) + (num >> 2)));
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<Tuple<Property, FSharpOption<DataSet>, FSharpOption<Tuple<Property, FSharpOption<PageLayout>, FSharpOption<PageActions>, Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>, Identifier, ImmutableArray<Position>>>, FSharpOption<Rendering>, FSharpOption<Labels>, Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>>>(comp, a.item3) + ((num << 6) + (num >> 2)));
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<string>(comp, a.item2) + ((num << 6) + (num >> 2)));
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<int>(comp, a.item1) + ((num << 6) + (num >> 2)));
                return num;
            }
            case 7:
            {
                var a = (ReportExtension)this;
                num = 7;
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<ImmutableArray<Position>>(comp, a.item5) + ((num << 6) + (num >> 2)));
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<Tuple<Property, FSharpOption<DataSetChanges>, FSharpOption<Tuple<Property, FSharpOption<PageExtensionLayout>, FSharpOption<PageExtensionActions>, Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>, Identifier, ImmutableArray<Position>>>, FSharpOption<Rendering>, FSharpOption<Labels>, Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>>>(comp, a.item4) + ((num << 6) + (num >> 2)));
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<ObjectReference>(comp, a.item3) + ((num << 6) + (num >> 2)));
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<string>(comp, a.item2) + ((num << 6) + (num >> 2)));
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<int>(comp, a.item1) + ((num << 6) + (num >> 2)));
                return num;
            }
            case 8:
            {
                var a = (Query)this;
                num = 8;
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<ImmutableArray<Position>>(comp, a.item4) + ((num << 6) + (num >> 2)));
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<Tuple<Property, QueryElements, Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>>>(comp, a.item3) + ((num << 6) + (num >> 2)));
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<string>(comp, a.item2) + ((num << 6) + (num >> 2)));
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<int>(comp, a.item1) + ((num << 6) + (num >> 2)));
                return num;
            }
            case 9:
            {
                var a = (XmlPort)this;
                num = 9;
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<ImmutableArray<Position>>(comp, a.item4) + ((num << 6) + (num >> 2)));
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<Tuple<Property, FSharpOption<XmlPortSchema>, FSharpOption<Tuple<Property, FSharpOption<PageLayout>, FSharpOption<PageActions>, Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>, Identifier, ImmutableArray<Position>>>, Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>>>(comp, a.item3) + ((num << 6) + (num >> 2)));
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<string>(comp, a.item2) + ((num << 6) + (num >> 2)));
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<int>(comp, a.item1) + ((num << 6) + (num >> 2)));
                return num;
            }
            case 10:
            {
                var a = (Enum)this;
                num = 10;
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<ImmutableArray<Position>>(comp, a.item5) + ((num << 6) + (num >> 2)));
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<Tuple<Property, EnumValue>>(comp, a.item4) + ((num << 6) + (num >> 2)));
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<FSharpList<ObjectReference>>(comp, a.item3) + ((num << 6) + (num >> 2)));
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<string>(comp, a.item2) + ((num << 6) + (num >> 2)));
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<int>(comp, a.item1) + ((num << 6) + (num >> 2)));
                return num;
            }
            case 11:
            {
                var a = (EnumExtension)this;
                num = 11;
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<ImmutableArray<Position>>(comp, a.item5) + ((num << 6) + (num >> 2)));
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<Tuple<Property, EnumValue>>(comp, a.item4) + ((num << 6) + (num >> 2)));
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<ObjectReference>(comp, a.item3) + ((num << 6) + (num >> 2)));
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<string>(comp, a.item2) + ((num << 6) + (num >> 2)));
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<int>(comp, a.item1) + ((num << 6) + (num >> 2)));
                return num;
            }
            case 12:
            {
                var a = (Profile)this;
                num = 12;
                // Worked seed: 12 << 6 is 768 and 12 >> 2 is 3, so this step gives -1640531527 +
                // hash(item3) + 771. The next step shifts that new value.
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<ImmutableArray<Position>>(comp, a.item3) + ((num << 6) + (num >> 2)));
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<Property>(comp, a.item2) + ((num << 6) + (num >> 2)));
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<string>(comp, a.item1) + ((num << 6) + (num >> 2)));
                return num;
            }
            case 13:
            {
                var a = (ProfileExtension)this;
                num = 13;
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<ImmutableArray<Position>>(comp, a.item4) + ((num << 6) + (num >> 2)));
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<Property>(comp, a.item3) + ((num << 6) + (num >> 2)));
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<ObjectReference>(comp, a.item2) + ((num << 6) + (num >> 2)));
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<string>(comp, a.item1) + ((num << 6) + (num >> 2)));
                return num;
            }
            case 14:
            {
                var a = (PermissionSet)this;
                num = 14;
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<ImmutableArray<Position>>(comp, a.item4) + ((num << 6) + (num >> 2)));
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<Property>(comp, a.item3) + ((num << 6) + (num >> 2)));
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<string>(comp, a.item2) + ((num << 6) + (num >> 2)));
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<int>(comp, a.item1) + ((num << 6) + (num >> 2)));
                return num;
            }
            case 15:
            {
                var a = (PermissionSetExtension)this;
                num = 15;
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<ImmutableArray<Position>>(comp, a.item5) + ((num << 6) + (num >> 2)));
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<Property>(comp, a.item4) + ((num << 6) + (num >> 2)));
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<ObjectReference>(comp, a.item3) + ((num << 6) + (num >> 2)));
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<string>(comp, a.item2) + ((num << 6) + (num >> 2)));
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<int>(comp, a.item1) + ((num << 6) + (num >> 2)));
                return num;
            }
            case 16:
            {
                var a = (DotNet)this;
                num = 16;
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<ImmutableArray<Position>>(comp, a.item3) + ((num << 6) + (num >> 2)));
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<Tuple<Property, DotNetAssembly>>(comp, a.item2) + ((num << 6) + (num >> 2)));
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<string>(comp, a.item1) + ((num << 6) + (num >> 2)));
                return num;
            }
            case 17:
            {
                var a = (ControlAddIn)this;
                num = 17;
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<ImmutableArray<Position>>(comp, a.item3) + ((num << 6) + (num >> 2)));
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<Tuple<Property, ProcedureDeclaration, EventDeclaration>>(comp, a.item2) + ((num << 6) + (num >> 2)));
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<string>(comp, a.item1) + ((num << 6) + (num >> 2)));
                return num;
            }
            case 18:
            {
                var a = (Entitlement)this;
                num = 18;
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<ImmutableArray<Position>>(comp, a.item3) + ((num << 6) + (num >> 2)));
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<Property>(comp, a.item2) + ((num << 6) + (num >> 2)));
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<string>(comp, a.item1) + ((num << 6) + (num >> 2)));
                return num;
            }
            case 19:
            {
                var a = (Interface)this;
                num = 19;
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<ImmutableArray<Position>>(comp, a.item4) + ((num << 6) + (num >> 2)));
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<Tuple<Property, ProcedureDeclaration>>(comp, a.item3) + ((num << 6) + (num >> 2)));
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<FSharpList<ObjectReference>>(comp, a.item2) + ((num << 6) + (num >> 2)));
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<string>(comp, a.item1) + ((num << 6) + (num >> 2)));
                return num;
            }
            default:
                // Tags 0 through 19 are all handled above, so this line only returns the raw tag.
                return _tag;
        }
    }

    /// <summary>
    /// Hashes with the same generic comparer that Equals(object) uses, so equal objects get equal
    /// hashes.
    /// </summary>
    public sealed override int GetHashCode() => GetHashCode(LanguagePrimitives.GenericEqualityComparer);

    /// <summary>
    /// Used by the DebuggerDisplay attributes to show the "%+0.8A" structured printout in the
    /// debugger.
    /// </summary>
    [DebuggerNonUserCode]
    internal object __DebugDisplay()
    {
        return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<AlObject, string>>(new PrintfFormat<FSharpFunc<AlObject, string>, Unit, string, string, string>("%+0.8A")).Invoke(this);
    }

    /// <summary>
    /// Prints the whole declaration tree with "%+A". For large objects this can be long, because
    /// every section and position is printed.
    /// </summary>
    public override string ToString()
    {
        return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<AlObject, string>>(new PrintfFormat<FSharpFunc<AlObject, string>, Unit, string, string, AlObject>("%+A")).Invoke(this);
    }

    /// <summary>The kind of object this declaration is.</summary>
    public ObjectType ObjectType => _tag switch
    {
        Tags.Codeunit => ObjectType.Codeunit,
        Tags.Table => ObjectType.Table,
        Tags.TableExtension => ObjectType.TableExtension,
        Tags.Page => ObjectType.Page,
        Tags.PageExtension => ObjectType.PageExtension,
        Tags.PageCustomization => ObjectType.PageCustomization,
        Tags.Report => ObjectType.Report,
        Tags.ReportExtension => ObjectType.ReportExtension,
        Tags.Query => ObjectType.Query,
        Tags.XmlPort => ObjectType.XmlPort,
        Tags.Enum => ObjectType.Enum,
        Tags.EnumExtension => ObjectType.EnumExtension,
        Tags.Profile => ObjectType.Profile,
        Tags.ProfileExtension => ObjectType.ProfileExtension,
        Tags.PermissionSet => ObjectType.PermissionSet,
        Tags.PermissionSetExtension => ObjectType.PermissionSetExtension,
        Tags.DotNet => ObjectType.DotNet,
        Tags.ControlAddIn => ObjectType.ControlAddIn,
        Tags.Entitlement => ObjectType.Entitlement,
        _ => ObjectType.Interface,
    };

    /// <summary>The object's name as declared.</summary>
    public string Name => this switch
    {
        Codeunit o => o.item2,
        Table o => o.item2,
        TableExtension o => o.item2,
        Page o => o.item2,
        PageExtension o => o.item2,
        PageCustomization o => o.item1,
        Report o => o.item2,
        ReportExtension o => o.item2,
        Query o => o.item2,
        XmlPort o => o.item2,
        Enum o => o.item2,
        EnumExtension o => o.item2,
        Profile o => o.item1,
        ProfileExtension o => o.item1,
        PermissionSet o => o.item2,
        PermissionSetExtension o => o.item2,
        DotNet o => o.item1,
        ControlAddIn o => o.item1,
        Entitlement o => o.item1,
        Interface o => o.item1,
        _ => throw new InvalidOperationException(),
    };

    /// <summary>The object's id, for the kinds that have one.</summary>
    public FSharpValueOption<int> Id => this switch
    {
        Codeunit o => FSharpValueOption<int>.NewValueSome(o.item1),
        Table o => FSharpValueOption<int>.NewValueSome(o.item1),
        TableExtension o => FSharpValueOption<int>.NewValueSome(o.item1),
        Page o => FSharpValueOption<int>.NewValueSome(o.item1),
        PageExtension o => FSharpValueOption<int>.NewValueSome(o.item1),
        Report o => FSharpValueOption<int>.NewValueSome(o.item1),
        ReportExtension o => FSharpValueOption<int>.NewValueSome(o.item1),
        Query o => FSharpValueOption<int>.NewValueSome(o.item1),
        XmlPort o => FSharpValueOption<int>.NewValueSome(o.item1),
        Enum o => FSharpValueOption<int>.NewValueSome(o.item1),
        EnumExtension o => FSharpValueOption<int>.NewValueSome(o.item1),
        PermissionSet o => FSharpValueOption<int>.NewValueSome(o.item1),
        PermissionSetExtension o => FSharpValueOption<int>.NewValueSome(o.item1),
        _ => FSharpValueOption<int>.ValueNone,
    };

    /// <summary>A reference to this object by its name.</summary>
    public global::Vallavan.Syntax.ObjectReference NameReference =>
        new global::Vallavan.Syntax.ObjectReference(ObjectType, Reference.NewNameReference(new QualifiedName(ImmutableArray.Create(new Identifier(Name, new Position(0, 0, 0, 0))))));

    /// <summary>A reference to this object by its id, for the kinds that have one.</summary>
    public FSharpOption<global::Vallavan.Syntax.ObjectReference> IdReference
    {
        // The result is built fresh on each read, from Id and ObjectType.
        get
        {
            // Id is ValueNone for profiles, page customizations, DotNet, control add-ins,
            // entitlements and interfaces.
            var id = Id;
            // Returns null, the F# None, when there is no id. Otherwise it gives an id-based
            // reference tagged with this object's ObjectType.
            return id.IsSome ? FSharpOption<global::Vallavan.Syntax.ObjectReference>.Some(new global::Vallavan.Syntax.ObjectReference(ObjectType, Reference.NewIdReference(id.Item))) : null;
        }
    }
}
