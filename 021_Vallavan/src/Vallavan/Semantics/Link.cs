/*
 * Models every kind of usage the semantic layer records as one closed union of nested sealed
 * subclasses. Each subclass holds its payload, usually an Identifier whose position anchors the
 * usage, and passes a fixed tag to the shared base constructor. Callers build cases through the
 * static New* factories and test them with the Is* properties or by matching on the subclass.
 * Globalize turns a local link into a cross-object one by wrapping it with its object reference in
 * an ExternalReferenceLink, and Localize, ReplaceLocal and WithObject unwrap, swap or re-anchor
 * that wrapper. Equals and GetHashCode compare the tag first and then each payload field in
 * declaration order through F# generic comparers.
 */
using System;
using System.Collections;
using System.Collections.Immutable;
using Microsoft.FSharp.Core;
using Vallavan.Index;
using Vallavan.Index.Symbol;
using Vallavan.Syntax;
using Vallavan.Workspace;

namespace Vallavan.Semantics;

/// <summary>
/// A usage found in an object: what kind of declaration is used and the identifier it is used at. Usages found from another object are anchored in it with <see cref="ExternalReferenceLink"/>.
/// </summary>
[Serializable]
[CompilationMapping(SourceConstructFlags.SumType)]
public abstract partial class Link : IEquatable<Link>, IStructuralEquatable
{
    /// <summary>
    /// Mirrors the tag each case passes to the base constructor. The values run from 0 to 53
    /// without gaps, and each Is* property compares _tag against the same literal. Renumbering a
    /// case therefore means changing this constant, the base(n) call in its constructor and its Is*
    /// property together.
    /// </summary>
    public static class Tags
    {
        /// <summary>
        /// Tag 0 is also the starting hash value for a FieldLink, because GetHashCode seeds its
        /// running value with the tag.
        /// </summary>
        public const int FieldLink = 0;
        public const int FieldModificationLink = 1;
        public const int FieldGroupLink = 2;
        public const int FieldGroupModificationLink = 3;
        public const int VariableLink = 4;
        public const int ReturnLink = 5;
        public const int AnnotationLink = 6;
        public const int EventLink = 7;
        public const int KeyLink = 8;
        public const int ParameterLink = 9;
        public const int PageControlAreaLink = 10;
        public const int PageControlChangeLink = 11;
        public const int PageActionLink = 12;
        public const int PageActionAreaLink = 13;
        public const int PageActionChangeLink = 14;
        public const int PageViewLink = 15;
        public const int PageViewChangeLink = 16;
        public const int AnalysisViewLink = 17;
        public const int AnalysisViewChangeLink = 18;
        public const int RequestPageLink = 19;
        public const int ReportDataItemLink = 20;
        public const int ReportLayoutLink = 21;
        public const int ReportLabelLink = 22;
        public const int ReportAddColumnsLink = 23;
        public const int ReportAddDataItemsLink = 24;
        public const int ReportModifyDataSetLink = 25;
        public const int QueryDataItemLink = 26;
        public const int QueryColumnLink = 27;
        public const int QueryFilterLink = 28;
        /// <summary>
        /// CodeLineLink is the only case whose payload is a plain int rather than an identifier or
        /// other structured value.
        /// </summary>
        public const int XmlPortTableElementLink = 29;
        public const int XmlPortFieldAttributeLink = 30;
        /// <summary>
        /// This is the highest tag. An ExternalReferenceLink wraps another link, so its tag says
        /// nothing about the kind of usage inside. Group, Localize and LocalKey look through the
        /// wrapper instead.
        /// </summary>
        public const int XmlPortFieldElementLink = 31;
        public const int XmlPortTextAttributeLink = 32;
        public const int XmlPortTextElementLink = 33;
        public const int EnumValueLink = 34;
        public const int OptionValueLink = 35;
        public const int DotNetTypeLink = 36;
        public const int DotNetAssemblyLink = 37;
        public const int DatabaseTriggerEventLink = 38;
        public const int PageTriggerEventLink = 39;
        public const int SystemFieldLink = 40;
        public const int TriggerLink = 41;
        public const int ProcedureLink = 42;
        public const int TableRelationLink = 43;
        public const int ConditionLink = 44;
        public const int PageControlLink = 45;
        public const int ReportColumnLink = 46;
        public const int PropertyLink = 47;
        public const int SystemDefinedVariableLink = 48;
        public const int BuiltInFunctionLink = 49;
        public const int DataTypeLink = 50;
        public const int CodeLineLink = 51;
        public const int ExternalObjectLink = 52;
        public const int ExternalReferenceLink = 53;
    }

    /// <summary>
    /// Set once by the base constructor and never changed. Equals rejects links whose tags differ
    /// before it casts, so the tag must match the runtime subclass one-to-one for those casts to
    /// succeed.
    /// </summary>
    internal readonly int _tag;

    /// <summary>
    /// Internal, so cases can only be added inside this assembly. Every subclass constructor passes
    /// its own fixed tag here.
    /// </summary>
    internal Link(int tag) => _tag = tag;

    /// <summary>
    /// Lets callers switch on the integer values in Tags instead of type-testing against each
    /// nested subclass.
    /// </summary>
    public int Tag => _tag;

    /// <summary>
    /// Each New* factory returns the case typed as Link, so callers never need to name the nested
    /// subclass. The case constructors are internal, so outside this assembly these factories are
    /// the only way to create a link.
    /// </summary>
    public static Link NewFieldLink(Identifier item) => new FieldLink(item);
    /// <summary>
    /// Tests the stored tag rather than the runtime type, so each Is* check is a single integer
    /// comparison.
    /// </summary>
    public bool IsFieldLink => _tag == 0;

    public static Link NewFieldModificationLink(Identifier item) => new FieldModificationLink(item);
    public bool IsFieldModificationLink => _tag == 1;

    public static Link NewFieldGroupLink(Identifier item) => new FieldGroupLink(item);
    public bool IsFieldGroupLink => _tag == 2;

    public static Link NewFieldGroupModificationLink(Identifier item) => new FieldGroupModificationLink(item);
    public bool IsFieldGroupModificationLink => _tag == 3;

    public static Link NewVariableLink(Identifier item) => new VariableLink(item);
    public bool IsVariableLink => _tag == 4;

    /// <summary>
    /// The return case pairs the identifier with a ReturnKind. Both take part in equality and
    /// hashing, but only the identifier gives LocalKey its position.
    /// </summary>
    public static Link NewReturnLink(Identifier item1, ReturnKind item2) => new ReturnLink(item1, item2);
    public bool IsReturnLink => _tag == 5;

    public static Link NewAnnotationLink(Identifier item) => new AnnotationLink(item);
    public bool IsAnnotationLink => _tag == 6;

    public static Link NewEventLink(Identifier item) => new EventLink(item);
    public bool IsEventLink => _tag == 7;

    public static Link NewKeyLink(Identifier item) => new KeyLink(item);
    public bool IsKeyLink => _tag == 8;

    public static Link NewParameterLink(Identifier item) => new ParameterLink(item);
    public bool IsParameterLink => _tag == 9;

    public static Link NewPageControlAreaLink(Identifier item) => new PageControlAreaLink(item);
    public bool IsPageControlAreaLink => _tag == 10;

    public static Link NewPageControlChangeLink(Identifier item) => new PageControlChangeLink(item);
    public bool IsPageControlChangeLink => _tag == 11;

    /// <summary>
    /// Unlike most single-identifier cases, the page action case exposes no Item property. Its
    /// declarationIdentifier is read within this assembly by Equals, GetHashCode and LocalKey.
    /// </summary>
    public static Link NewPageActionLink(Identifier declarationIdentifier) => new PageActionLink(declarationIdentifier);
    public bool IsPageActionLink => _tag == 12;

    public static Link NewPageActionAreaLink(Identifier item) => new PageActionAreaLink(item);
    public bool IsPageActionAreaLink => _tag == 13;

    public static Link NewPageActionChangeLink(Identifier item) => new PageActionChangeLink(item);
    public bool IsPageActionChangeLink => _tag == 14;

    public static Link NewPageViewLink(Identifier item) => new PageViewLink(item);
    public bool IsPageViewLink => _tag == 15;

    public static Link NewPageViewChangeLink(Identifier item) => new PageViewChangeLink(item);
    public bool IsPageViewChangeLink => _tag == 16;

    public static Link NewAnalysisViewLink(Identifier item) => new AnalysisViewLink(item);
    public bool IsAnalysisViewLink => _tag == 17;

    public static Link NewAnalysisViewChangeLink(Identifier item) => new AnalysisViewChangeLink(item);
    public bool IsAnalysisViewChangeLink => _tag == 18;

    public static Link NewRequestPageLink(Identifier item) => new RequestPageLink(item);
    public bool IsRequestPageLink => _tag == 19;

    public static Link NewReportDataItemLink(Identifier item) => new ReportDataItemLink(item);
    public bool IsReportDataItemLink => _tag == 20;

    public static Link NewReportLayoutLink(Identifier item) => new ReportLayoutLink(item);
    public bool IsReportLayoutLink => _tag == 21;

    public static Link NewReportLabelLink(Identifier item) => new ReportLabelLink(item);
    public bool IsReportLabelLink => _tag == 22;

    public static Link NewReportAddColumnsLink(Identifier item) => new ReportAddColumnsLink(item);
    public bool IsReportAddColumnsLink => _tag == 23;

    public static Link NewReportAddDataItemsLink(Identifier item) => new ReportAddDataItemsLink(item);
    public bool IsReportAddDataItemsLink => _tag == 24;

    public static Link NewReportModifyDataSetLink(Identifier item) => new ReportModifyDataSetLink(item);
    public bool IsReportModifyDataSetLink => _tag == 25;

    public static Link NewQueryDataItemLink(Identifier item) => new QueryDataItemLink(item);
    public bool IsQueryDataItemLink => _tag == 26;

    public static Link NewQueryColumnLink(Identifier item) => new QueryColumnLink(item);
    public bool IsQueryColumnLink => _tag == 27;

    public static Link NewQueryFilterLink(Identifier item) => new QueryFilterLink(item);
    public bool IsQueryFilterLink => _tag == 28;

    public static Link NewXmlPortTableElementLink(Identifier item) => new XmlPortTableElementLink(item);
    public bool IsXmlPortTableElementLink => _tag == 29;

    public static Link NewXmlPortFieldAttributeLink(Identifier item) => new XmlPortFieldAttributeLink(item);
    public bool IsXmlPortFieldAttributeLink => _tag == 30;

    public static Link NewXmlPortFieldElementLink(Identifier item) => new XmlPortFieldElementLink(item);
    public bool IsXmlPortFieldElementLink => _tag == 31;

    public static Link NewXmlPortTextAttributeLink(Identifier item) => new XmlPortTextAttributeLink(item);
    public bool IsXmlPortTextAttributeLink => _tag == 32;

    public static Link NewXmlPortTextElementLink(Identifier item) => new XmlPortTextElementLink(item);
    public bool IsXmlPortTextElementLink => _tag == 33;

    public static Link NewEnumValueLink(Identifier item) => new EnumValueLink(item);
    public bool IsEnumValueLink => _tag == 34;

    public static Link NewOptionValueLink(Identifier item) => new OptionValueLink(item);
    public bool IsOptionValueLink => _tag == 35;

    /// <summary>
    /// typeId anchors the usage. alias is an optional second identifier held as a value option, so
    /// its absence is ValueNone rather than null.
    /// </summary>
    public static Link NewDotNetTypeLink(Identifier typeId, FSharpValueOption<Identifier> alias) => new DotNetTypeLink(typeId, alias);
    public bool IsDotNetTypeLink => _tag == 36;

    public static Link NewDotNetAssemblyLink(Identifier item) => new DotNetAssemblyLink(item);
    public bool IsDotNetAssemblyLink => _tag == 37;

    /// <summary>
    /// fieldOpt is a reference FSharpOption, whose None is represented as null. The trigger-event
    /// cases carry no positioned identifier of their own, so LocalKey gives ValueNone for them.
    /// </summary>
    public static Link NewDatabaseTriggerEventLink(DatabaseTriggerEvent item1, FSharpOption<Identifier> fieldOpt) => new DatabaseTriggerEventLink(item1, fieldOpt);
    public bool IsDatabaseTriggerEventLink => _tag == 38;

    public static Link NewPageTriggerEventLink(PageTriggerEvent item1, FSharpOption<Identifier> fieldOpt) => new PageTriggerEventLink(item1, fieldOpt);
    public bool IsPageTriggerEventLink => _tag == 39;

    /// <summary>
    /// A SystemField is not an Identifier, so this case has no source position and LocalKey returns
    /// ValueNone for it.
    /// </summary>
    public static Link NewSystemFieldLink(SystemField item) => new SystemFieldLink(item);
    public bool IsSystemFieldLink => _tag == 40;

    /// <summary>
    /// Triggers and procedures share one shape: the identifier at the usage, an optional second
    /// identifier and CodeUsageFlags. Equality compares all three in that order, and LocalKey uses
    /// only the first.
    /// </summary>
    public static Link NewTriggerLink(Identifier item1, FSharpValueOption<Identifier> item2, CodeUsageFlags item3) => new TriggerLink(item1, item2, item3);
    public bool IsTriggerLink => _tag == 41;

    public static Link NewProcedureLink(Identifier item1, FSharpValueOption<Identifier> item2, CodeUsageFlags item3) => new ProcedureLink(item1, item2, item3);
    public bool IsProcedureLink => _tag == 42;

    /// <summary>
    /// The five two-part cases from here on (table relation, condition, page control, report column
    /// and property) pair an outer identifier with an optional inner one. Only the outer identifier
    /// gives LocalKey its position.
    /// </summary>
    public static Link NewTableRelationLink(Identifier table, FSharpValueOption<Identifier> innerIdentifier) => new TableRelationLink(table, innerIdentifier);
    public bool IsTableRelationLink => _tag == 43;

    public static Link NewConditionLink(Identifier field, FSharpValueOption<Identifier> innerIdentifier) => new ConditionLink(field, innerIdentifier);
    public bool IsConditionLink => _tag == 44;

    public static Link NewPageControlLink(Identifier declarationIdentifier, FSharpValueOption<Identifier> innerIdentifier) => new PageControlLink(declarationIdentifier, innerIdentifier);
    public bool IsPageControlLink => _tag == 45;

    public static Link NewReportColumnLink(Identifier declarationIdentifier, FSharpValueOption<Identifier> innerIdentifier) => new ReportColumnLink(declarationIdentifier, innerIdentifier);
    public bool IsReportColumnLink => _tag == 46;

    public static Link NewPropertyLink(Identifier declarationIdentifier, FSharpValueOption<Identifier> innerIdentifier) => new PropertyLink(declarationIdentifier, innerIdentifier);
    public bool IsPropertyLink => _tag == 47;

    public static Link NewSystemDefinedVariableLink(Identifier item) => new SystemDefinedVariableLink(item);
    public bool IsSystemDefinedVariableLink => _tag == 48;

    /// <summary>
    /// The built-in function and data type cases carry a string ahead of the identifier. Equality
    /// compares the string first, through the same F# comparer as the other fields, and LocalKey
    /// reads the position from the second item.
    /// </summary>
    public static Link NewBuiltInFunctionLink(string item1, Identifier item2) => new BuiltInFunctionLink(item1, item2);
    public bool IsBuiltInFunctionLink => _tag == 49;

    public static Link NewDataTypeLink(string item1, Identifier item2) => new DataTypeLink(item1, item2);
    public bool IsDataTypeLink => _tag == 50;

    /// <summary>
    /// LocalKey returns this int unchanged instead of reading a Position from an identifier, so a
    /// code-line link's key is exactly the number passed here.
    /// </summary>
    public static Link NewCodeLineLink(int item) => new CodeLineLink(item);
    public bool IsCodeLineLink => _tag == 51;

    /// <summary>
    /// Refers to another object as a whole, through a qualified reference and optional usage
    /// metadata. ObjectReference and WithObject handle this case alongside ExternalReferenceLink,
    /// but LocalKey gives it ValueNone.
    /// </summary>
    public static Link NewExternalObjectLink(QualifiedObjectReference objectRef, FSharpValueOption<ObjectUsageMetadata> metadata) => new ExternalObjectLink(objectRef, metadata);
    public bool IsExternalObjectLink => _tag == 52;

    /// <summary>
    /// Wraps a LinkInfo that holds the object, the local link and its resolution. Globalize is the
    /// usual way to build one.
    /// </summary>
    public static Link NewExternalReferenceLink(LinkInfo item) => new ExternalReferenceLink(item);
    public bool IsExternalReferenceLink => _tag == 53;

    /// <summary>
    /// A single-identifier case: one readonly field, a constructor that fixes tag 0 and a read-only
    /// Item property. Most of the cases below follow this same shape with their own tag.
    /// </summary>
    [Serializable]
    public sealed class FieldLink : Link
    {
        internal readonly Identifier item;
        /// <summary>
        /// base(0) must equal Tags.FieldLink and the literal in IsFieldLink. Equals casts the other
        /// link to this subclass after comparing only tags, so a duplicated tag would make that
        /// cast throw.
        /// </summary>
        internal FieldLink(Identifier item) : base(0)
        {
            this.item = item;
        }
        public Identifier Item => item;
    }

    [Serializable]
    public sealed class FieldModificationLink : Link
    {
        internal readonly Identifier item;
        internal FieldModificationLink(Identifier item) : base(1)
        {
            this.item = item;
        }
        public Identifier Item => item;
    }

    [Serializable]
    public sealed class FieldGroupLink : Link
    {
        internal readonly Identifier item;
        internal FieldGroupLink(Identifier item) : base(2)
        {
            this.item = item;
        }
        public Identifier Item => item;
    }

    [Serializable]
    public sealed class FieldGroupModificationLink : Link
    {
        internal readonly Identifier item;
        internal FieldGroupModificationLink(Identifier item) : base(3)
        {
            this.item = item;
        }
        public Identifier Item => item;
    }

    [Serializable]
    public sealed class VariableLink : Link
    {
        internal readonly Identifier item;
        internal VariableLink(Identifier item) : base(4)
        {
            this.item = item;
        }
        public Identifier Item => item;
    }

    /// <summary>
    /// Two-field case; the identifier comes first in equality, hashing and LocalKey.
    /// </summary>
    [Serializable]
    public sealed class ReturnLink : Link
    {
        internal readonly Identifier item1;
        /// <summary>
        /// The ReturnKind is compared and hashed along with the identifier, so two returns at the
        /// same identifier with different kinds are distinct links.
        /// </summary>
        internal readonly ReturnKind item2;
        internal ReturnLink(Identifier item1, ReturnKind item2) : base(5)
        {
            this.item1 = item1;
            this.item2 = item2;
        }
        public Identifier Item1 => item1;
        public ReturnKind Item2 => item2;
    }

    [Serializable]
    public sealed class AnnotationLink : Link
    {
        internal readonly Identifier item;
        internal AnnotationLink(Identifier item) : base(6)
        {
            this.item = item;
        }
        public Identifier Item => item;
    }

    [Serializable]
    public sealed class EventLink : Link
    {
        internal readonly Identifier item;
        internal EventLink(Identifier item) : base(7)
        {
            this.item = item;
        }
        public Identifier Item => item;
    }

    [Serializable]
    public sealed class KeyLink : Link
    {
        internal readonly Identifier item;
        internal KeyLink(Identifier item) : base(8)
        {
            this.item = item;
        }
        public Identifier Item => item;
    }

    [Serializable]
    public sealed class ParameterLink : Link
    {
        internal readonly Identifier item;
        internal ParameterLink(Identifier item) : base(9)
        {
            this.item = item;
        }
        public Identifier Item => item;
    }

    [Serializable]
    public sealed class PageControlAreaLink : Link
    {
        internal readonly Identifier item;
        internal PageControlAreaLink(Identifier item) : base(10)
        {
            this.item = item;
        }
        public Identifier Item => item;
    }

    [Serializable]
    public sealed class PageControlChangeLink : Link
    {
        internal readonly Identifier item;
        internal PageControlChangeLink(Identifier item) : base(11)
        {
            this.item = item;
        }
        public Identifier Item => item;
    }

    [Serializable]
    public sealed class PageActionLink : Link
    {
        internal readonly Identifier declarationIdentifier;
        internal PageActionLink(Identifier declarationIdentifier) : base(12)
        {
            this.declarationIdentifier = declarationIdentifier;
        }
    }

    [Serializable]
    public sealed class PageActionAreaLink : Link
    {
        internal readonly Identifier item;
        internal PageActionAreaLink(Identifier item) : base(13)
        {
            this.item = item;
        }
        public Identifier Item => item;
    }

    [Serializable]
    public sealed class PageActionChangeLink : Link
    {
        internal readonly Identifier item;
        internal PageActionChangeLink(Identifier item) : base(14)
        {
            this.item = item;
        }
        public Identifier Item => item;
    }

    [Serializable]
    public sealed class PageViewLink : Link
    {
        internal readonly Identifier item;
        internal PageViewLink(Identifier item) : base(15)
        {
            this.item = item;
        }
        public Identifier Item => item;
    }

    [Serializable]
    public sealed class PageViewChangeLink : Link
    {
        internal readonly Identifier item;
        internal PageViewChangeLink(Identifier item) : base(16)
        {
            this.item = item;
        }
        public Identifier Item => item;
    }

    [Serializable]
    public sealed class AnalysisViewLink : Link
    {
        internal readonly Identifier item;
        internal AnalysisViewLink(Identifier item) : base(17)
        {
            this.item = item;
        }
        public Identifier Item => item;
    }

    [Serializable]
    public sealed class AnalysisViewChangeLink : Link
    {
        internal readonly Identifier item;
        internal AnalysisViewChangeLink(Identifier item) : base(18)
        {
            this.item = item;
        }
        public Identifier Item => item;
    }

    [Serializable]
    public sealed class RequestPageLink : Link
    {
        internal readonly Identifier item;
        internal RequestPageLink(Identifier item) : base(19)
        {
            this.item = item;
        }
        public Identifier Item => item;
    }

    [Serializable]
    public sealed class ReportDataItemLink : Link
    {
        internal readonly Identifier item;
        internal ReportDataItemLink(Identifier item) : base(20)
        {
            this.item = item;
        }
        public Identifier Item => item;
    }

    [Serializable]
    public sealed class ReportLayoutLink : Link
    {
        internal readonly Identifier item;
        internal ReportLayoutLink(Identifier item) : base(21)
        {
            this.item = item;
        }
        public Identifier Item => item;
    }

    [Serializable]
    public sealed class ReportLabelLink : Link
    {
        internal readonly Identifier item;
        internal ReportLabelLink(Identifier item) : base(22)
        {
            this.item = item;
        }
        public Identifier Item => item;
    }

    [Serializable]
    public sealed class ReportAddColumnsLink : Link
    {
        internal readonly Identifier item;
        internal ReportAddColumnsLink(Identifier item) : base(23)
        {
            this.item = item;
        }
        public Identifier Item => item;
    }

    [Serializable]
    public sealed class ReportAddDataItemsLink : Link
    {
        internal readonly Identifier item;
        internal ReportAddDataItemsLink(Identifier item) : base(24)
        {
            this.item = item;
        }
        public Identifier Item => item;
    }

    [Serializable]
    public sealed class ReportModifyDataSetLink : Link
    {
        internal readonly Identifier item;
        internal ReportModifyDataSetLink(Identifier item) : base(25)
        {
            this.item = item;
        }
        public Identifier Item => item;
    }

    [Serializable]
    public sealed class QueryDataItemLink : Link
    {
        internal readonly Identifier item;
        internal QueryDataItemLink(Identifier item) : base(26)
        {
            this.item = item;
        }
        public Identifier Item => item;
    }

    [Serializable]
    public sealed class QueryColumnLink : Link
    {
        internal readonly Identifier item;
        internal QueryColumnLink(Identifier item) : base(27)
        {
            this.item = item;
        }
        public Identifier Item => item;
    }

    [Serializable]
    public sealed class QueryFilterLink : Link
    {
        internal readonly Identifier item;
        internal QueryFilterLink(Identifier item) : base(28)
        {
            this.item = item;
        }
        public Identifier Item => item;
    }

    [Serializable]
    public sealed class XmlPortTableElementLink : Link
    {
        internal readonly Identifier item;
        internal XmlPortTableElementLink(Identifier item) : base(29)
        {
            this.item = item;
        }
        public Identifier Item => item;
    }

    [Serializable]
    public sealed class XmlPortFieldAttributeLink : Link
    {
        internal readonly Identifier item;
        internal XmlPortFieldAttributeLink(Identifier item) : base(30)
        {
            this.item = item;
        }
        public Identifier Item => item;
    }

    [Serializable]
    public sealed class XmlPortFieldElementLink : Link
    {
        internal readonly Identifier item;
        internal XmlPortFieldElementLink(Identifier item) : base(31)
        {
            this.item = item;
        }
        public Identifier Item => item;
    }

    [Serializable]
    public sealed class XmlPortTextAttributeLink : Link
    {
        internal readonly Identifier item;
        internal XmlPortTextAttributeLink(Identifier item) : base(32)
        {
            this.item = item;
        }
        public Identifier Item => item;
    }

    [Serializable]
    public sealed class XmlPortTextElementLink : Link
    {
        internal readonly Identifier item;
        internal XmlPortTextElementLink(Identifier item) : base(33)
        {
            this.item = item;
        }
        public Identifier Item => item;
    }

    [Serializable]
    public sealed class EnumValueLink : Link
    {
        internal readonly Identifier item;
        internal EnumValueLink(Identifier item) : base(34)
        {
            this.item = item;
        }
        public Identifier Item => item;
    }

    [Serializable]
    public sealed class OptionValueLink : Link
    {
        internal readonly Identifier item;
        internal OptionValueLink(Identifier item) : base(35)
        {
            this.item = item;
        }
        public Identifier Item => item;
    }

    /// <summary>
    /// Two-field case with no public accessors; its fields are read through Equals, GetHashCode and
    /// LocalKey.
    /// </summary>
    [Serializable]
    public sealed class DotNetTypeLink : Link
    {
        internal readonly Identifier typeId;
        /// <summary>
        /// Because this is a value option, a missing alias needs no allocation. It still takes part
        /// in equality and hashing, so the same type with and without an alias gives two distinct
        /// links.
        /// </summary>
        internal readonly FSharpValueOption<Identifier> alias;
        internal DotNetTypeLink(Identifier typeId, FSharpValueOption<Identifier> alias) : base(36)
        {
            this.typeId = typeId;
            this.alias = alias;
        }
    }

    [Serializable]
    public sealed class DotNetAssemblyLink : Link
    {
        internal readonly Identifier item;
        internal DotNetAssemblyLink(Identifier item) : base(37)
        {
            this.item = item;
        }
        public Identifier Item => item;
    }

    [Serializable]
    public sealed class DatabaseTriggerEventLink : Link
    {
        internal readonly DatabaseTriggerEvent item1;
        /// <summary>
        /// None here is null. Eq and H pass the value to F# generic comparers instead of calling
        /// members on it.
        /// </summary>
        internal readonly FSharpOption<Identifier> fieldOpt;
        internal DatabaseTriggerEventLink(DatabaseTriggerEvent item1, FSharpOption<Identifier> fieldOpt) : base(38)
        {
            this.item1 = item1;
            this.fieldOpt = fieldOpt;
        }
        public DatabaseTriggerEvent Item1 => item1;
    }

    /// <summary>
    /// Same shape as the database trigger event case, with a PageTriggerEvent in place of the
    /// DatabaseTriggerEvent.
    /// </summary>
    [Serializable]
    public sealed class PageTriggerEventLink : Link
    {
        internal readonly PageTriggerEvent item1;
        internal readonly FSharpOption<Identifier> fieldOpt;
        internal PageTriggerEventLink(PageTriggerEvent item1, FSharpOption<Identifier> fieldOpt) : base(39)
        {
            this.item1 = item1;
            this.fieldOpt = fieldOpt;
        }
        public PageTriggerEvent Item1 => item1;
    }

    /// <summary>
    /// Carries a SystemField value instead of an identifier, so this is one of the cases that has
    /// no LocalKey.
    /// </summary>
    [Serializable]
    public sealed class SystemFieldLink : Link
    {
        internal readonly SystemField item;
        internal SystemFieldLink(SystemField item) : base(40)
        {
            this.item = item;
        }
        public SystemField Item => item;
    }

    [Serializable]
    public sealed class TriggerLink : Link
    {
        internal readonly Identifier item1;
        internal readonly FSharpValueOption<Identifier> item2;
        /// <summary>
        /// The flags take part in equality, so the same call recorded with different flags yields
        /// two distinct links.
        /// </summary>
        internal readonly CodeUsageFlags item3;
        internal TriggerLink(Identifier item1, FSharpValueOption<Identifier> item2, CodeUsageFlags item3) : base(41)
        {
            this.item1 = item1;
            this.item2 = item2;
            this.item3 = item3;
        }
        public Identifier Item1 => item1;
        public FSharpValueOption<Identifier> Item2 => item2;
        public CodeUsageFlags Item3 => item3;
    }

    /// <summary>
    /// Same layout and comparison order as TriggerLink; only the tag tells the two apart.
    /// </summary>
    [Serializable]
    public sealed class ProcedureLink : Link
    {
        internal readonly Identifier item1;
        internal readonly FSharpValueOption<Identifier> item2;
        internal readonly CodeUsageFlags item3;
        internal ProcedureLink(Identifier item1, FSharpValueOption<Identifier> item2, CodeUsageFlags item3) : base(42)
        {
            this.item1 = item1;
            this.item2 = item2;
            this.item3 = item3;
        }
        public Identifier Item1 => item1;
        public FSharpValueOption<Identifier> Item2 => item2;
        public CodeUsageFlags Item3 => item3;
    }

    [Serializable]
    public sealed class TableRelationLink : Link
    {
        /// <summary>
        /// table is the outer identifier and gives LocalKey its position. innerIdentifier is
        /// optional and only affects equality and hashing.
        /// </summary>
        internal readonly Identifier table;
        internal readonly FSharpValueOption<Identifier> innerIdentifier;
        internal TableRelationLink(Identifier table, FSharpValueOption<Identifier> innerIdentifier) : base(43)
        {
            this.table = table;
            this.innerIdentifier = innerIdentifier;
        }
    }

    [Serializable]
    public sealed class ConditionLink : Link
    {
        internal readonly Identifier field;
        internal readonly FSharpValueOption<Identifier> innerIdentifier;
        internal ConditionLink(Identifier field, FSharpValueOption<Identifier> innerIdentifier) : base(44)
        {
            this.field = field;
            this.innerIdentifier = innerIdentifier;
        }
    }

    /// <summary>
    /// declarationIdentifier gives the position. The optional inner identifier distinguishes usages
    /// that share the same declaration identifier.
    /// </summary>
    [Serializable]
    public sealed class PageControlLink : Link
    {
        internal readonly Identifier declarationIdentifier;
        internal readonly FSharpValueOption<Identifier> innerIdentifier;
        internal PageControlLink(Identifier declarationIdentifier, FSharpValueOption<Identifier> innerIdentifier) : base(45)
        {
            this.declarationIdentifier = declarationIdentifier;
            this.innerIdentifier = innerIdentifier;
        }
    }

    [Serializable]
    public sealed class ReportColumnLink : Link
    {
        internal readonly Identifier declarationIdentifier;
        internal readonly FSharpValueOption<Identifier> innerIdentifier;
        internal ReportColumnLink(Identifier declarationIdentifier, FSharpValueOption<Identifier> innerIdentifier) : base(46)
        {
            this.declarationIdentifier = declarationIdentifier;
            this.innerIdentifier = innerIdentifier;
        }
    }

    [Serializable]
    public sealed class PropertyLink : Link
    {
        internal readonly Identifier declarationIdentifier;
        internal readonly FSharpValueOption<Identifier> innerIdentifier;
        internal PropertyLink(Identifier declarationIdentifier, FSharpValueOption<Identifier> innerIdentifier) : base(47)
        {
            this.declarationIdentifier = declarationIdentifier;
            this.innerIdentifier = innerIdentifier;
        }
    }

    [Serializable]
    public sealed class SystemDefinedVariableLink : Link
    {
        internal readonly Identifier item;
        internal SystemDefinedVariableLink(Identifier item) : base(48)
        {
            this.item = item;
        }
        public Identifier Item => item;
    }

    [Serializable]
    public sealed class BuiltInFunctionLink : Link
    {
        /// <summary>
        /// The string comes first in equality and hashing. It plays no part in the position, which
        /// LocalKey reads from item2.
        /// </summary>
        internal readonly string item1;
        internal readonly Identifier item2;
        internal BuiltInFunctionLink(string item1, Identifier item2) : base(49)
        {
            this.item1 = item1;
            this.item2 = item2;
        }
        public string Item1 => item1;
        public Identifier Item2 => item2;
    }

    /// <summary>
    /// Same layout as BuiltInFunctionLink; the two are told apart only by their tags.
    /// </summary>
    [Serializable]
    public sealed class DataTypeLink : Link
    {
        internal readonly string item1;
        internal readonly Identifier item2;
        internal DataTypeLink(string item1, Identifier item2) : base(50)
        {
            this.item1 = item1;
            this.item2 = item2;
        }
        public string Item1 => item1;
        public Identifier Item2 => item2;
    }

    [Serializable]
    public sealed class CodeLineLink : Link
    {
        /// <summary>
        /// Not a source position read from an identifier. LocalKey returns this value unchanged.
        /// </summary>
        internal readonly int item;
        internal CodeLineLink(int item) : base(51)
        {
            this.item = item;
        }
        public int Item => item;
    }

    [Serializable]
    public sealed class ExternalObjectLink : Link
    {
        /// <summary>
        /// ObjectReference returns this reference for this case, and WithObject replaces it while
        /// keeping the metadata.
        /// </summary>
        internal readonly QualifiedObjectReference objectRef;
        internal readonly FSharpValueOption<ObjectUsageMetadata> metadata;
        internal ExternalObjectLink(QualifiedObjectReference objectRef, FSharpValueOption<ObjectUsageMetadata> metadata) : base(52)
        {
            this.objectRef = objectRef;
            this.metadata = metadata;
        }
    }

    [Serializable]
    public sealed class ExternalReferenceLink : Link
    {
        /// <summary>
        /// The object, local link, resolution, view and display flags all live in this LinkInfo.
        /// WithObject and ReplaceLocal build a new LinkInfo with one field swapped rather than
        /// altering this one. Called on any other case, ReplaceLocal simply returns the link it was
        /// given.
        /// </summary>
        internal readonly LinkInfo item;
        internal ExternalReferenceLink(LinkInfo item) : base(53)
        {
            this.item = item;
        }
        public LinkInfo Item => item;
    }

    /// <summary>
    /// Delegates field equality to F# generic equality with the given comparer. F# options, unions
    /// and strings therefore compare structurally, and null values are handled by the comparer
    /// rather than through a member call.
    /// </summary>
    static bool Eq<T>(T a, T b, IEqualityComparer comp) => LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, a, b);
    /// <summary>
    /// Hash counterpart of Eq. GetHashCode folds the result for each field into its running value.
    /// </summary>
    static int H<T>(T a, IEqualityComparer comp) => LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, a);

    /// <summary>
    /// Two links are equal only when they share a tag and every payload field compares equal under
    /// comp. The fields are checked in declaration order, and the check stops at the first
    /// difference.
    /// </summary>
    public bool Equals(Link obj, IEqualityComparer comp)
    {
        // Checking the tag first is what makes each cast below succeed, because tag and subclass
        // match one-to-one. A null argument or a different case returns false without reading any
        // field.
        if (obj is null || obj._tag != _tag) return false;
        // Matches on this; obj is then cast to the same subclass, which the tag check has already
        // guaranteed.
        switch (this)
        {
            case FieldLink x: { var y = (FieldLink)obj; return Eq(x.item, y.item, comp); }
            case FieldModificationLink x: { var y = (FieldModificationLink)obj; return Eq(x.item, y.item, comp); }
            case FieldGroupLink x: { var y = (FieldGroupLink)obj; return Eq(x.item, y.item, comp); }
            case FieldGroupModificationLink x: { var y = (FieldGroupModificationLink)obj; return Eq(x.item, y.item, comp); }
            case VariableLink x: { var y = (VariableLink)obj; return Eq(x.item, y.item, comp); }
            // Example: ReturnLink(a, k1) and ReturnLink(a, k2) pass the identifier check and then
            // differ on the ReturnKind, so the result is false.
            case ReturnLink x: { var y = (ReturnLink)obj; return Eq(x.item1, y.item1, comp) && Eq(x.item2, y.item2, comp); }
            case AnnotationLink x: { var y = (AnnotationLink)obj; return Eq(x.item, y.item, comp); }
            case EventLink x: { var y = (EventLink)obj; return Eq(x.item, y.item, comp); }
            case KeyLink x: { var y = (KeyLink)obj; return Eq(x.item, y.item, comp); }
            case ParameterLink x: { var y = (ParameterLink)obj; return Eq(x.item, y.item, comp); }
            case PageControlAreaLink x: { var y = (PageControlAreaLink)obj; return Eq(x.item, y.item, comp); }
            case PageControlChangeLink x: { var y = (PageControlChangeLink)obj; return Eq(x.item, y.item, comp); }
            case PageActionLink x: { var y = (PageActionLink)obj; return Eq(x.declarationIdentifier, y.declarationIdentifier, comp); }
            case PageActionAreaLink x: { var y = (PageActionAreaLink)obj; return Eq(x.item, y.item, comp); }
            case PageActionChangeLink x: { var y = (PageActionChangeLink)obj; return Eq(x.item, y.item, comp); }
            case PageViewLink x: { var y = (PageViewLink)obj; return Eq(x.item, y.item, comp); }
            case PageViewChangeLink x: { var y = (PageViewChangeLink)obj; return Eq(x.item, y.item, comp); }
            case AnalysisViewLink x: { var y = (AnalysisViewLink)obj; return Eq(x.item, y.item, comp); }
            case AnalysisViewChangeLink x: { var y = (AnalysisViewChangeLink)obj; return Eq(x.item, y.item, comp); }
            case RequestPageLink x: { var y = (RequestPageLink)obj; return Eq(x.item, y.item, comp); }
            case ReportDataItemLink x: { var y = (ReportDataItemLink)obj; return Eq(x.item, y.item, comp); }
            case ReportLayoutLink x: { var y = (ReportLayoutLink)obj; return Eq(x.item, y.item, comp); }
            case ReportLabelLink x: { var y = (ReportLabelLink)obj; return Eq(x.item, y.item, comp); }
            case ReportAddColumnsLink x: { var y = (ReportAddColumnsLink)obj; return Eq(x.item, y.item, comp); }
            case ReportAddDataItemsLink x: { var y = (ReportAddDataItemsLink)obj; return Eq(x.item, y.item, comp); }
            case ReportModifyDataSetLink x: { var y = (ReportModifyDataSetLink)obj; return Eq(x.item, y.item, comp); }
            case QueryDataItemLink x: { var y = (QueryDataItemLink)obj; return Eq(x.item, y.item, comp); }
            case QueryColumnLink x: { var y = (QueryColumnLink)obj; return Eq(x.item, y.item, comp); }
            case QueryFilterLink x: { var y = (QueryFilterLink)obj; return Eq(x.item, y.item, comp); }
            case XmlPortTableElementLink x: { var y = (XmlPortTableElementLink)obj; return Eq(x.item, y.item, comp); }
            case XmlPortFieldAttributeLink x: { var y = (XmlPortFieldAttributeLink)obj; return Eq(x.item, y.item, comp); }
            case XmlPortFieldElementLink x: { var y = (XmlPortFieldElementLink)obj; return Eq(x.item, y.item, comp); }
            case XmlPortTextAttributeLink x: { var y = (XmlPortTextAttributeLink)obj; return Eq(x.item, y.item, comp); }
            case XmlPortTextElementLink x: { var y = (XmlPortTextElementLink)obj; return Eq(x.item, y.item, comp); }
            case EnumValueLink x: { var y = (EnumValueLink)obj; return Eq(x.item, y.item, comp); }
            case OptionValueLink x: { var y = (OptionValueLink)obj; return Eq(x.item, y.item, comp); }
            // The alias is compared even when both sides lack one. Two ValueNone values compare
            // equal, so links with the same typeId and no alias are equal.
            case DotNetTypeLink x: { var y = (DotNetTypeLink)obj; return Eq(x.typeId, y.typeId, comp) && Eq(x.alias, y.alias, comp); }
            case DotNetAssemblyLink x: { var y = (DotNetAssemblyLink)obj; return Eq(x.item, y.item, comp); }
            case DatabaseTriggerEventLink x: { var y = (DatabaseTriggerEventLink)obj; return Eq(x.item1, y.item1, comp) && Eq(x.fieldOpt, y.fieldOpt, comp); }
            case PageTriggerEventLink x: { var y = (PageTriggerEventLink)obj; return Eq(x.item1, y.item1, comp) && Eq(x.fieldOpt, y.fieldOpt, comp); }
            case SystemFieldLink x: { var y = (SystemFieldLink)obj; return Eq(x.item, y.item, comp); }
            case TriggerLink x: { var y = (TriggerLink)obj; return Eq(x.item1, y.item1, comp) && Eq(x.item2, y.item2, comp) && Eq(x.item3, y.item3, comp); }
            case ProcedureLink x: { var y = (ProcedureLink)obj; return Eq(x.item1, y.item1, comp) && Eq(x.item2, y.item2, comp) && Eq(x.item3, y.item3, comp); }
            case TableRelationLink x: { var y = (TableRelationLink)obj; return Eq(x.table, y.table, comp) && Eq(x.innerIdentifier, y.innerIdentifier, comp); }
            case ConditionLink x: { var y = (ConditionLink)obj; return Eq(x.field, y.field, comp) && Eq(x.innerIdentifier, y.innerIdentifier, comp); }
            case PageControlLink x: { var y = (PageControlLink)obj; return Eq(x.declarationIdentifier, y.declarationIdentifier, comp) && Eq(x.innerIdentifier, y.innerIdentifier, comp); }
            case ReportColumnLink x: { var y = (ReportColumnLink)obj; return Eq(x.declarationIdentifier, y.declarationIdentifier, comp) && Eq(x.innerIdentifier, y.innerIdentifier, comp); }
            case PropertyLink x: { var y = (PropertyLink)obj; return Eq(x.declarationIdentifier, y.declarationIdentifier, comp) && Eq(x.innerIdentifier, y.innerIdentifier, comp); }
            case SystemDefinedVariableLink x: { var y = (SystemDefinedVariableLink)obj; return Eq(x.item, y.item, comp); }
            case BuiltInFunctionLink x: { var y = (BuiltInFunctionLink)obj; return Eq(x.item1, y.item1, comp) && Eq(x.item2, y.item2, comp); }
            case DataTypeLink x: { var y = (DataTypeLink)obj; return Eq(x.item1, y.item1, comp) && Eq(x.item2, y.item2, comp); }
            case CodeLineLink x: { var y = (CodeLineLink)obj; return Eq(x.item, y.item, comp); }
            case ExternalObjectLink x: { var y = (ExternalObjectLink)obj; return Eq(x.objectRef, y.objectRef, comp) && Eq(x.metadata, y.metadata, comp); }
            case ExternalReferenceLink x: { var y = (ExternalReferenceLink)obj; return Eq(x.item, y.item, comp); }
            // Reached only by a Link subclass that is not listed above. Such a link is equal to
            // any other link with the same tag.
            default: return true;
        }
    }

    /// <summary>
    /// The IEquatable&lt;Link&gt; path, which compares fields with the F# equivalence-relation
    /// comparer.
    /// </summary>
    public bool Equals(Link obj) => Equals(obj, LanguagePrimitives.GenericEqualityERComparer);

    /// <summary>
    /// A non-Link argument becomes null through as, and so it compares unequal.
    /// </summary>
    public bool Equals(object obj, IEqualityComparer comp) => Equals(obj as Link, comp);

    /// <summary>
    /// Uses the same conversion as above, then the ER comparer through Equals(Link).
    /// </summary>
    public override bool Equals(object obj) => Equals(obj as Link);

    /// <summary>
    /// Starts from the tag and then folds each payload field's hash in declaration order with the
    /// same mixing step. The result therefore depends on the case and on field order as well as on
    /// the values.
    /// </summary>
    public int GetHashCode(IEqualityComparer comp)
    {
        // Seeding with the tag gives cases that carry the same identifier, such as FieldLink and
        // VariableLink, different starting values, so their hashes normally differ.
        int h = _tag;
        switch (this)
        {
            // Worked step for tag 0: h << 6 and h >> 2 are both 0, so h becomes the constant plus
            // H(item). Arithmetic runs unchecked by default, so the sum wraps around instead of
            // throwing.
            case FieldLink x: h = -1640531527 + (H(x.item, comp) + ((h << 6) + (h >> 2))); break;
            case FieldModificationLink x: h = -1640531527 + (H(x.item, comp) + ((h << 6) + (h >> 2))); break;
            case FieldGroupLink x: h = -1640531527 + (H(x.item, comp) + ((h << 6) + (h >> 2))); break;
            case FieldGroupModificationLink x: h = -1640531527 + (H(x.item, comp) + ((h << 6) + (h >> 2))); break;
            case VariableLink x: h = -1640531527 + (H(x.item, comp) + ((h << 6) + (h >> 2))); break;
            // Two fields take two steps. For ReturnLink the tag is 5, so 5 << 6 = 320 and 5 >> 2 =
            // 1, and the first step adds 321 to the constant plus H(item1). The second step
            // applies the same shift mix to that result before adding H(item2).
            case ReturnLink x: h = -1640531527 + (H(x.item1, comp) + ((h << 6) + (h >> 2))); h = -1640531527 + (H(x.item2, comp) + ((h << 6) + (h >> 2))); break;
            case AnnotationLink x: h = -1640531527 + (H(x.item, comp) + ((h << 6) + (h >> 2))); break;
            case EventLink x: h = -1640531527 + (H(x.item, comp) + ((h << 6) + (h >> 2))); break;
            case KeyLink x: h = -1640531527 + (H(x.item, comp) + ((h << 6) + (h >> 2))); break;
            case ParameterLink x: h = -1640531527 + (H(x.item, comp) + ((h << 6) + (h >> 2))); break;
            case PageControlAreaLink x: h = -1640531527 + (H(x.item, comp) + ((h << 6) + (h >> 2))); break;
            case PageControlChangeLink x: h = -1640531527 + (H(x.item, comp) + ((h << 6) + (h >> 2))); break;
            case PageActionLink x: h = -1640531527 + (H(x.declarationIdentifier, comp) + ((h << 6) + (h >> 2))); break;
            case PageActionAreaLink x: h = -1640531527 + (H(x.item, comp) + ((h << 6) + (h >> 2))); break;
            case PageActionChangeLink x: h = -1640531527 + (H(x.item, comp) + ((h << 6) + (h >> 2))); break;
            case PageViewLink x: h = -1640531527 + (H(x.item, comp) + ((h << 6) + (h >> 2))); break;
            case PageViewChangeLink x: h = -1640531527 + (H(x.item, comp) + ((h << 6) + (h >> 2))); break;
            case AnalysisViewLink x: h = -1640531527 + (H(x.item, comp) + ((h << 6) + (h >> 2))); break;
            case AnalysisViewChangeLink x: h = -1640531527 + (H(x.item, comp) + ((h << 6) + (h >> 2))); break;
            case RequestPageLink x: h = -1640531527 + (H(x.item, comp) + ((h << 6) + (h >> 2))); break;
            case ReportDataItemLink x: h = -1640531527 + (H(x.item, comp) + ((h << 6) + (h >> 2))); break;
            case ReportLayoutLink x: h = -1640531527 + (H(x.item, comp) + ((h << 6) + (h >> 2))); break;
            case ReportLabelLink x: h = -1640531527 + (H(x.item, comp) + ((h << 6) + (h >> 2))); break;
            case ReportAddColumnsLink x: h = -1640531527 + (H(x.item, comp) + ((h << 6) + (h >> 2))); break;
            case ReportAddDataItemsLink x: h = -1640531527 + (H(x.item, comp) + ((h << 6) + (h >> 2))); break;
            case ReportModifyDataSetLink x: h = -1640531527 + (H(x.item, comp) + ((h << 6) + (h >> 2))); break;
            case QueryDataItemLink x: h = -1640531527 + (H(x.item, comp) + ((h << 6) + (h >> 2))); break;
            case QueryColumnLink x: h = -1640531527 + (H(x.item, comp) + ((h << 6) + (h >> 2))); break;
            case QueryFilterLink x: h = -1640531527 + (H(x.item, comp) + ((h << 6) + (h >> 2))); break;
            case XmlPortTableElementLink x: h = -1640531527 + (H(x.item, comp) + ((h << 6) + (h >> 2))); break;
            case XmlPortFieldAttributeLink x: h = -1640531527 + (H(x.item, comp) + ((h << 6) + (h >> 2))); break;
            case XmlPortFieldElementLink x: h = -1640531527 + (H(x.item, comp) + ((h << 6) + (h >> 2))); break;
            case XmlPortTextAttributeLink x: h = -1640531527 + (H(x.item, comp) + ((h << 6) + (h >> 2))); break;
            case XmlPortTextElementLink x: h = -1640531527 + (H(x.item, comp) + ((h << 6) + (h >> 2))); break;
            case EnumValueLink x: h = -1640531527 + (H(x.item, comp) + ((h << 6) + (h >> 2))); break;
            case OptionValueLink x: h = -1640531527 + (H(x.item, comp) + ((h << 6) + (h >> 2))); break;
            // The alias is folded in even when it is ValueNone, which matches Equals, since that
            // also compares it.
            case DotNetTypeLink x: h = -1640531527 + (H(x.typeId, comp) + ((h << 6) + (h >> 2))); h = -1640531527 + (H(x.alias, comp) + ((h << 6) + (h >> 2))); break;
            case DotNetAssemblyLink x: h = -1640531527 + (H(x.item, comp) + ((h << 6) + (h >> 2))); break;
            case DatabaseTriggerEventLink x: h = -1640531527 + (H(x.item1, comp) + ((h << 6) + (h >> 2))); h = -1640531527 + (H(x.fieldOpt, comp) + ((h << 6) + (h >> 2))); break;
            case PageTriggerEventLink x: h = -1640531527 + (H(x.item1, comp) + ((h << 6) + (h >> 2))); h = -1640531527 + (H(x.fieldOpt, comp) + ((h << 6) + (h >> 2))); break;
            case SystemFieldLink x: h = -1640531527 + (H(x.item, comp) + ((h << 6) + (h >> 2))); break;
            // Three steps in the order item1, item2, item3, the same order in which Equals checks
            // them.
            case TriggerLink x: h = -1640531527 + (H(x.item1, comp) + ((h << 6) + (h >> 2))); h = -1640531527 + (H(x.item2, comp) + ((h << 6) + (h >> 2))); h = -1640531527 + (H(x.item3, comp) + ((h << 6) + (h >> 2))); break;
            case ProcedureLink x: h = -1640531527 + (H(x.item1, comp) + ((h << 6) + (h >> 2))); h = -1640531527 + (H(x.item2, comp) + ((h << 6) + (h >> 2))); h = -1640531527 + (H(x.item3, comp) + ((h << 6) + (h >> 2))); break;
            case TableRelationLink x: h = -1640531527 + (H(x.table, comp) + ((h << 6) + (h >> 2))); h = -1640531527 + (H(x.innerIdentifier, comp) + ((h << 6) + (h >> 2))); break;
            case ConditionLink x: h = -1640531527 + (H(x.field, comp) + ((h << 6) + (h >> 2))); h = -1640531527 + (H(x.innerIdentifier, comp) + ((h << 6) + (h >> 2))); break;
            case PageControlLink x: h = -1640531527 + (H(x.declarationIdentifier, comp) + ((h << 6) + (h >> 2))); h = -1640531527 + (H(x.innerIdentifier, comp) + ((h << 6) + (h >> 2))); break;
            case ReportColumnLink x: h = -1640531527 + (H(x.declarationIdentifier, comp) + ((h << 6) + (h >> 2))); h = -1640531527 + (H(x.innerIdentifier, comp) + ((h << 6) + (h >> 2))); break;
            case PropertyLink x: h = -1640531527 + (H(x.declarationIdentifier, comp) + ((h << 6) + (h >> 2))); h = -1640531527 + (H(x.innerIdentifier, comp) + ((h << 6) + (h >> 2))); break;
            case SystemDefinedVariableLink x: h = -1640531527 + (H(x.item, comp) + ((h << 6) + (h >> 2))); break;
            case BuiltInFunctionLink x: h = -1640531527 + (H(x.item1, comp) + ((h << 6) + (h >> 2))); h = -1640531527 + (H(x.item2, comp) + ((h << 6) + (h >> 2))); break;
            case DataTypeLink x: h = -1640531527 + (H(x.item1, comp) + ((h << 6) + (h >> 2))); h = -1640531527 + (H(x.item2, comp) + ((h << 6) + (h >> 2))); break;
            case CodeLineLink x: h = -1640531527 + (H(x.item, comp) + ((h << 6) + (h >> 2))); break;
            case ExternalObjectLink x: h = -1640531527 + (H(x.objectRef, comp) + ((h << 6) + (h >> 2))); h = -1640531527 + (H(x.metadata, comp) + ((h << 6) + (h >> 2))); break;
            case ExternalReferenceLink x: h = -1640531527 + (H(x.item, comp) + ((h << 6) + (h >> 2))); break;
        }
        // There is no default case, so a subclass not listed above keeps its tag as its hash.
        return h;
    }

    /// <summary>
    /// Hashes with F#'s GenericEqualityComparer, whereas the parameterless Equals(Link) compares
    /// with the ER comparer.
    /// </summary>
    public override int GetHashCode() => GetHashCode(LanguagePrimitives.GenericEqualityComparer);

    /// <summary>The kind of usage, named after the case (e.g. "Procedure" for a procedure call).</summary>
    public string Group => this is ExternalReferenceLink e ? e.item.Local.Group : GetType().Name.EndsWith("Link") ? GetType().Name.Substring(0, GetType().Name.Length - 4) : GetType().Name;

    /// <summary>The link within its object: an external reference link's local link.</summary>
    public Link Localize => this is ExternalReferenceLink e ? e.item.Local.Localize : this;

    /// <summary>Anchors a local link in the object it was found in, with the declarations it sits in.</summary>
    public Link Globalize(QualifiedObjectReference objectRef, FSharpOption<ImmutableArray<DeclarationReference>> resolution = null, FSharpOption<string> source = null, FSharpOption<bool> showInBaseObject = null)
    {
        // LinkInfo.Create receives this link as the local part, together with the object
        // reference, source and display flag. F# option parameters left at their null default mean
        // None.
        var info = LinkInfo.Create(objectRef, this, source, showInBaseObject);
        // A null resolution is F#'s None, so the result of Create is used as it is. Otherwise the
        // info is rebuilt field by field, with only Resolution replaced by the given declarations.
        // WithObject reaches this method for a local link with every option omitted, so that call
        // always takes the first branch.
        return resolution == null
            ? NewExternalReferenceLink(info)
            : NewExternalReferenceLink(new LinkInfo(info.Object, info.Local, resolution.Value, info.View, info.ShowInBaseObject, info.ShownIn, info.LineNo, info.IsSkipped, info.Source));
    }

    /// <summary>The object of an external link.</summary>
    public QualifiedObjectReference ObjectReference => this switch
    {
        ExternalReferenceLink e => e.item.Object,
        ExternalObjectLink o => o.objectRef,
        _ => throw new InvalidOperationException("Not an external link: " + this),
    };

    /// <summary>The same link anchored in another object.</summary>
    public Link WithObject(QualifiedObjectReference objectRef) => this switch
    {
        ExternalReferenceLink e => NewExternalReferenceLink(new LinkInfo(objectRef, e.item.Local, e.item.Resolution, e.item.View, e.item.ShowInBaseObject, e.item.ShownIn, e.item.LineNo, e.item.IsSkipped, e.item.Source)),
        ExternalObjectLink o => NewExternalObjectLink(objectRef, o.metadata),
        _ => Globalize(objectRef),
    };

    /// <summary>An external link with its local link replaced.</summary>
    public Link ReplaceLocal(Link local) => this is ExternalReferenceLink e
        ? NewExternalReferenceLink(new LinkInfo(e.item.Object, local, e.item.Resolution, e.item.View, e.item.ShowInBaseObject, e.item.ShownIn, e.item.LineNo, e.item.IsSkipped, e.item.Source))
        : local;

    /// <summary>
    /// ObjectReference throws InvalidOperationException for any link that is neither an
    /// ExternalReferenceLink nor an ExternalObjectLink, so this call only works on external links.
    /// For those it hands the object reference to the symbol index and returns that index's
    /// optional result.
    /// </summary>
    public FSharpValueOption<int> TryContextFreeObjectSymbol(WorkspaceSymbolIndex symbols) => symbols.TryContextFreeObjectSymbol(ObjectReference);

    /// <summary>The start of the identifier the link is placed at, within its object.</summary>
    public FSharpValueOption<int> LocalKey => this switch
    {
        ExternalReferenceLink e => e.item.Local.LocalKey,
        CodeLineLink x => FSharpValueOption<int>.NewValueSome(x.item),
        FieldLink x => FSharpValueOption<int>.NewValueSome(x.item.Position.StartIndex),
        FieldModificationLink x => FSharpValueOption<int>.NewValueSome(x.item.Position.StartIndex),
        FieldGroupLink x => FSharpValueOption<int>.NewValueSome(x.item.Position.StartIndex),
        FieldGroupModificationLink x => FSharpValueOption<int>.NewValueSome(x.item.Position.StartIndex),
        VariableLink x => FSharpValueOption<int>.NewValueSome(x.item.Position.StartIndex),
        ReturnLink x => FSharpValueOption<int>.NewValueSome(x.item1.Position.StartIndex),
        AnnotationLink x => FSharpValueOption<int>.NewValueSome(x.item.Position.StartIndex),
        EventLink x => FSharpValueOption<int>.NewValueSome(x.item.Position.StartIndex),
        KeyLink x => FSharpValueOption<int>.NewValueSome(x.item.Position.StartIndex),
        ParameterLink x => FSharpValueOption<int>.NewValueSome(x.item.Position.StartIndex),
        PageControlAreaLink x => FSharpValueOption<int>.NewValueSome(x.item.Position.StartIndex),
        PageControlChangeLink x => FSharpValueOption<int>.NewValueSome(x.item.Position.StartIndex),
        PageActionLink x => FSharpValueOption<int>.NewValueSome(x.declarationIdentifier.Position.StartIndex),
        PageActionAreaLink x => FSharpValueOption<int>.NewValueSome(x.item.Position.StartIndex),
        PageActionChangeLink x => FSharpValueOption<int>.NewValueSome(x.item.Position.StartIndex),
        PageViewLink x => FSharpValueOption<int>.NewValueSome(x.item.Position.StartIndex),
        PageViewChangeLink x => FSharpValueOption<int>.NewValueSome(x.item.Position.StartIndex),
        AnalysisViewLink x => FSharpValueOption<int>.NewValueSome(x.item.Position.StartIndex),
        AnalysisViewChangeLink x => FSharpValueOption<int>.NewValueSome(x.item.Position.StartIndex),
        RequestPageLink x => FSharpValueOption<int>.NewValueSome(x.item.Position.StartIndex),
        ReportDataItemLink x => FSharpValueOption<int>.NewValueSome(x.item.Position.StartIndex),
        ReportLayoutLink x => FSharpValueOption<int>.NewValueSome(x.item.Position.StartIndex),
        ReportLabelLink x => FSharpValueOption<int>.NewValueSome(x.item.Position.StartIndex),
        ReportAddColumnsLink x => FSharpValueOption<int>.NewValueSome(x.item.Position.StartIndex),
        ReportAddDataItemsLink x => FSharpValueOption<int>.NewValueSome(x.item.Position.StartIndex),
        ReportModifyDataSetLink x => FSharpValueOption<int>.NewValueSome(x.item.Position.StartIndex),
        QueryDataItemLink x => FSharpValueOption<int>.NewValueSome(x.item.Position.StartIndex),
        QueryColumnLink x => FSharpValueOption<int>.NewValueSome(x.item.Position.StartIndex),
        QueryFilterLink x => FSharpValueOption<int>.NewValueSome(x.item.Position.StartIndex),
        XmlPortTableElementLink x => FSharpValueOption<int>.NewValueSome(x.item.Position.StartIndex),
        XmlPortFieldAttributeLink x => FSharpValueOption<int>.NewValueSome(x.item.Position.StartIndex),
        XmlPortFieldElementLink x => FSharpValueOption<int>.NewValueSome(x.item.Position.StartIndex),
        XmlPortTextAttributeLink x => FSharpValueOption<int>.NewValueSome(x.item.Position.StartIndex),
        XmlPortTextElementLink x => FSharpValueOption<int>.NewValueSome(x.item.Position.StartIndex),
        EnumValueLink x => FSharpValueOption<int>.NewValueSome(x.item.Position.StartIndex),
        OptionValueLink x => FSharpValueOption<int>.NewValueSome(x.item.Position.StartIndex),
        DotNetTypeLink x => FSharpValueOption<int>.NewValueSome(x.typeId.Position.StartIndex),
        DotNetAssemblyLink x => FSharpValueOption<int>.NewValueSome(x.item.Position.StartIndex),
        TriggerLink x => FSharpValueOption<int>.NewValueSome(x.item1.Position.StartIndex),
        ProcedureLink x => FSharpValueOption<int>.NewValueSome(x.item1.Position.StartIndex),
        TableRelationLink x => FSharpValueOption<int>.NewValueSome(x.table.Position.StartIndex),
        ConditionLink x => FSharpValueOption<int>.NewValueSome(x.field.Position.StartIndex),
        PageControlLink x => FSharpValueOption<int>.NewValueSome(x.declarationIdentifier.Position.StartIndex),
        ReportColumnLink x => FSharpValueOption<int>.NewValueSome(x.declarationIdentifier.Position.StartIndex),
        PropertyLink x => FSharpValueOption<int>.NewValueSome(x.declarationIdentifier.Position.StartIndex),
        SystemDefinedVariableLink x => FSharpValueOption<int>.NewValueSome(x.item.Position.StartIndex),
        BuiltInFunctionLink x => FSharpValueOption<int>.NewValueSome(x.item2.Position.StartIndex),
        DataTypeLink x => FSharpValueOption<int>.NewValueSome(x.item2.Position.StartIndex),
        _ => FSharpValueOption<int>.ValueNone,
    };

    public override string ToString() => this is ExternalReferenceLink e ? $"{e.item.Object}: {e.item.Local}" : LocalKey.IsSome ? $"{Group} @{LocalKey.Value}" : Group;
}
