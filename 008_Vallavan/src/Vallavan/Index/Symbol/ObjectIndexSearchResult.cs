/*
 * Represents what indexing an object finds as a closed set of fifty cases. Each case is a sealed
 * nested class that stores an integer tag and one symbol node, and the ranged cases also store a
 * (start, stop) pair. Outside this assembly, values come only from the static New* methods, which
 * return the base type. Callers tell cases apart by Tag, by the Is* properties or by type
 * patterns. The Property, Trigger, Procedure, Event, Parameter, TypeDefinition, ReturnType and
 * ModifyControl accessors project a value onto one kind of node. Equality checks tags first and
 * then calls ObjectIndexSearchComparers, so the tag numbers, the case classes and those helpers
 * must change together.
 */
using System;
using System.Collections;
using Microsoft.FSharp.Core;
using App.Comparison;

namespace Vallavan.Index.Symbol;

/// <summary>
/// One declaration found while indexing an object: the symbol node, and for the cases that are
/// placed in the source the (start, stop) range of the declaration. The "Concrete" cases are the
/// nodes of controls, actions and changes before their range is known; they are turned into the
/// ranged cases once it is.
/// </summary>
[Serializable]
[CompilationMapping(SourceConstructFlags.SumType)]
public abstract partial class ObjectIndexSearchResult<c> : IEquatable<ObjectIndexSearchResult<c>>, IStructuralEquatable
{
    /// <summary>
    /// Integer codes for the fifty cases, numbered 0 to 49 in declaration order. Each case class
    /// passes the matching number as a literal to the base constructor, and each Is* property
    /// compares against the same literal rather than these constants. Renumbering a constant here
    /// therefore also means editing its case class and its Is* property by hand.
    /// </summary>
    public static class Tags
    {
        /// <summary>
        /// Object-level procedures (0) and events (1) carry a range. Annotations (2) carry only
        /// their node.
        /// </summary>
        public const int ProcedureIndex = 0;
        public const int EventIndex = 1;
        public const int AnnotationIndex = 2;
        /// <summary>
        /// Cases 3, 4 and 6 hold a node with no range, while the variable case 5 carries one. The
        /// TypeDefinition, ReturnType and Parameter accessors read exactly these three unranged
        /// cases.
        /// </summary>
        public const int TypeDefinitionIndex = 3;
        public const int ReturnTypeIndex = 4;
        public const int VariableIndex = 5;
        public const int ParameterIndex = 6;
        public const int PropertyIndex = 7;
        public const int TriggerIndex = 8;
        /// <summary>
        /// Cases 9 to 11 use the same node types as 8, 0 and 1. Only the tag tells a nested
        /// trigger, procedure or event from the object's own, and the Trigger, Procedure and Event
        /// accessors merge each pair.
        /// </summary>
        public const int NestedTriggerIndex = 9;
        public const int NestedProcedureIndex = 10;
        public const int NestedEventIndex = 11;
        /// <summary>
        /// Among the field cases, 12, 13, 15 and 16 carry a range, and the system field case 14
        /// does not.
        /// </summary>
        public const int FieldIndex = 12;
        public const int ModifyFieldIndex = 13;
        public const int SystemFieldIndex = 14;
        public const int FieldGroupIndex = 15;
        public const int KeyIndex = 16;
        public const int EnumValueIndex = 17;
        /// <summary>
        /// Case 18 holds an assembly node without a range, and case 19 holds a type node with one.
        /// </summary>
        public const int DotNetAssemblyIndex = 18;
        public const int DotNetTypeIndex = 19;
        /// <summary>
        /// From 20 to 27 the cases come in pairs: an even Concrete tag without a range, then an odd
        /// tag with the same node type and a range. For example, ConcreteModifyControlIndex is 22
        /// and ModifyControlIndex is 23, and both wrap ModifyControlSymbolNode&lt;c&gt;.
        /// </summary>
        public const int ConcretePageControlIndex = 20;
        public const int PageControlIndex = 21;
        public const int ConcreteModifyControlIndex = 22;
        public const int ModifyControlIndex = 23;
        public const int ConcretePageActionIndex = 24;
        public const int PageActionIndex = 25;
        public const int ConcreteModifyActionIndex = 26;
        public const int ModifyActionIndex = 27;
        /// <summary>
        /// Cases 29 and 30 both wrap a ModifyPageViewSymbolNode&lt;c&gt;, 29 without a range and 30
        /// with one. Cases 28, 31 and 32 are ranged.
        /// </summary>
        public const int PageViewIndex = 28;
        public const int ModifyPageViewIndex = 29;
        public const int PageViewChangeIndex = 30;
        public const int AnalysisViewIndex = 31;
        public const int ModifyAnalysisViewIndex = 32;
        /// <summary>
        /// Case 34 carries no range, unlike the request page case 33. Cases 36 and 37 pair an
        /// unranged and a ranged ModifyReportDataItemSymbolNode&lt;c&gt;, in the same way as the
        /// Concrete pairs above.
        /// </summary>
        public const int RequestPageIndex = 33;
        public const int ReportExtensionRequestPageIndex = 34;
        public const int ReportDataItemIndex = 35;
        public const int ConcreteModifyReportDataItemIndex = 36;
        public const int ModifyReportDataItemIndex = 37;
        /// <summary>
        /// Layouts (38) and labels (39) carry no range and columns (40) do. The query cases 41 to
        /// 43 carry none.
        /// </summary>
        public const int ReportLayoutIndex = 38;
        public const int ReportLabelIndex = 39;
        public const int ReportColumnIndex = 40;
        public const int QueryDataItemIndex = 41;
        public const int QueryColumnIndex = 42;
        public const int QueryFilterIndex = 43;
        /// <summary>
        /// Case 44 holds any node typed as IAbstractXmlPortSymbolNode&lt;c&gt;, without a range.
        /// Cases 45 to 49 hold specific XmlPort element and attribute node types, each with a
        /// range.
        /// </summary>
        public const int AbstractXmlPortNodeIndex = 44;
        public const int XmlPortTableElementIndex = 45;
        public const int XmlPortTextElementIndex = 46;
        public const int XmlPortFieldElementIndex = 47;
        public const int XmlPortTextAttributeIndex = 48;
        public const int XmlPortFieldAttributeIndex = 49;
    }

    /// <summary>
    /// Set once by the base constructor and never changed afterwards, so it always matches the
    /// literal that the case class passed. Equals reads it directly on both sides to reject unlike
    /// cases before any deeper comparison.
    /// </summary>
    internal readonly int _tag;

    /// <summary>
    /// Internal, so code outside this assembly cannot add a case by deriving from the base. The tag
    /// argument is stored as given and is not range-checked.
    /// </summary>
    internal ObjectIndexSearchResult(int tag) => _tag = tag;

    /// <summary>
    /// Returns one of the Tags numbers. Switching on it avoids a chain of type tests, but it relies
    /// on every case class passing the right literal.
    /// </summary>
    public int Tag => _tag;

    /// <summary>
    /// Each New* method builds one case and returns it typed as the base class, so the caller sees
    /// the union rather than the case class. The range tuple and the node are stored as given:
    /// nothing checks that start is at most stop or that the node is non-null.
    /// </summary>
    public static ObjectIndexSearchResult<c> NewProcedureIndex(ProcedureSymbolNode<c> item1, (int, int) item2) => new ProcedureIndex(item1, item2);
    /// <summary>
    /// Each Is* property compares the stored tag with a literal. IsProcedureIndex is true only for
    /// tag 0, so a NestedProcedureIndex (tag 10) answers false here even though the Procedure
    /// accessor accepts it.
    /// </summary>
    public bool IsProcedureIndex => _tag == 0;

    public static ObjectIndexSearchResult<c> NewEventIndex(EventSymbolNode<c> item1, (int, int) item2) => new EventIndex(item1, item2);
    public bool IsEventIndex => _tag == 1;

    /// <summary>
    /// The annotation, type-definition and return-type builders take the node alone, with no range
    /// parameter to supply.
    /// </summary>
    public static ObjectIndexSearchResult<c> NewAnnotationIndex(AnnotationSymbolNode<c> item) => new AnnotationIndex(item);
    public bool IsAnnotationIndex => _tag == 2;

    public static ObjectIndexSearchResult<c> NewTypeDefinitionIndex(TypeDefinitionSymbolNode<c> item) => new TypeDefinitionIndex(item);
    public bool IsTypeDefinitionIndex => _tag == 3;

    public static ObjectIndexSearchResult<c> NewReturnTypeIndex(ReturnTypeSymbolNode<c> item) => new ReturnTypeIndex(item);
    public bool IsReturnTypeIndex => _tag == 4;

    public static ObjectIndexSearchResult<c> NewVariableIndex(VariableSymbolNode<c> item1, (int, int) item2) => new VariableIndex(item1, item2);
    public bool IsVariableIndex => _tag == 5;

    public static ObjectIndexSearchResult<c> NewParameterIndex(ParameterSymbolNode<c> item) => new ParameterIndex(item);
    public bool IsParameterIndex => _tag == 6;

    public static ObjectIndexSearchResult<c> NewPropertyIndex(PropertySymbolNode<c> item1, (int, int) item2) => new PropertyIndex(item1, item2);
    public bool IsPropertyIndex => _tag == 7;

    public static ObjectIndexSearchResult<c> NewTriggerIndex(TriggerSymbolNode<c> item1, (int, int) item2) => new TriggerIndex(item1, item2);
    public bool IsTriggerIndex => _tag == 8;

    /// <summary>
    /// Takes the same arguments as NewTriggerIndex. Choosing this method instead is the only thing
    /// that marks the trigger as nested, through tag 9.
    /// </summary>
    public static ObjectIndexSearchResult<c> NewNestedTriggerIndex(TriggerSymbolNode<c> item1, (int, int) item2) => new NestedTriggerIndex(item1, item2);
    public bool IsNestedTriggerIndex => _tag == 9;

    public static ObjectIndexSearchResult<c> NewNestedProcedureIndex(ProcedureSymbolNode<c> item1, (int, int) item2) => new NestedProcedureIndex(item1, item2);
    public bool IsNestedProcedureIndex => _tag == 10;

    public static ObjectIndexSearchResult<c> NewNestedEventIndex(EventSymbolNode<c> item1, (int, int) item2) => new NestedEventIndex(item1, item2);
    public bool IsNestedEventIndex => _tag == 11;

    public static ObjectIndexSearchResult<c> NewFieldIndex(FieldSymbolNode<c> item1, (int, int) item2) => new FieldIndex(item1, item2);
    public bool IsFieldIndex => _tag == 12;

    public static ObjectIndexSearchResult<c> NewModifyFieldIndex(ModifyFieldSymbolNode<c> item1, (int, int) item2) => new ModifyFieldIndex(item1, item2);
    public bool IsModifyFieldIndex => _tag == 13;

    public static ObjectIndexSearchResult<c> NewSystemFieldIndex(SystemFieldSymbolNode<c> item) => new SystemFieldIndex(item);
    public bool IsSystemFieldIndex => _tag == 14;

    public static ObjectIndexSearchResult<c> NewFieldGroupIndex(FieldGroupSymbolNode<c> item1, (int, int) item2) => new FieldGroupIndex(item1, item2);
    public bool IsFieldGroupIndex => _tag == 15;

    public static ObjectIndexSearchResult<c> NewKeyIndex(KeySymbolNode<c> item1, (int, int) item2) => new KeyIndex(item1, item2);
    public bool IsKeyIndex => _tag == 16;

    public static ObjectIndexSearchResult<c> NewEnumValueIndex(EnumValueSymbolNode<c> item1, (int, int) item2) => new EnumValueIndex(item1, item2);
    public bool IsEnumValueIndex => _tag == 17;

    public static ObjectIndexSearchResult<c> NewDotNetAssemblyIndex(DotNetAssemblySymbolNode<c> item) => new DotNetAssemblyIndex(item);
    public bool IsDotNetAssemblyIndex => _tag == 18;

    public static ObjectIndexSearchResult<c> NewDotNetTypeIndex(DotNetTypeSymbolNode<c> item1, (int, int) item2) => new DotNetTypeIndex(item1, item2);
    public bool IsDotNetTypeIndex => _tag == 19;

    /// <summary>
    /// Takes no range. Case fields are read-only, so once the range is known, a new value has to be
    /// built with NewPageControlIndex from the same node.
    /// </summary>
    public static ObjectIndexSearchResult<c> NewConcretePageControlIndex(IPageControlSymbolNode<c> item) => new ConcretePageControlIndex(item);
    public bool IsConcretePageControlIndex => _tag == 20;

    public static ObjectIndexSearchResult<c> NewPageControlIndex(IPageControlSymbolNode<c> item1, (int, int) item2) => new PageControlIndex(item1, item2);
    public bool IsPageControlIndex => _tag == 21;

    public static ObjectIndexSearchResult<c> NewConcreteModifyControlIndex(ModifyControlSymbolNode<c> item) => new ConcreteModifyControlIndex(item);
    public bool IsConcreteModifyControlIndex => _tag == 22;

    public static ObjectIndexSearchResult<c> NewModifyControlIndex(ModifyControlSymbolNode<c> item1, (int, int) item2) => new ModifyControlIndex(item1, item2);
    public bool IsModifyControlIndex => _tag == 23;

    public static ObjectIndexSearchResult<c> NewConcretePageActionIndex(IPageActionSymbolNode<c> item) => new ConcretePageActionIndex(item);
    public bool IsConcretePageActionIndex => _tag == 24;

    public static ObjectIndexSearchResult<c> NewPageActionIndex(IPageActionSymbolNode<c> item1, (int, int) item2) => new PageActionIndex(item1, item2);
    public bool IsPageActionIndex => _tag == 25;

    public static ObjectIndexSearchResult<c> NewConcreteModifyActionIndex(ModifyActionSymbolNode<c> item) => new ConcreteModifyActionIndex(item);
    public bool IsConcreteModifyActionIndex => _tag == 26;

    public static ObjectIndexSearchResult<c> NewModifyActionIndex(ModifyActionSymbolNode<c> item1, (int, int) item2) => new ModifyActionIndex(item1, item2);
    public bool IsModifyActionIndex => _tag == 27;

    public static ObjectIndexSearchResult<c> NewPageViewIndex(PageViewSymbolNode<c> item1, (int, int) item2) => new PageViewIndex(item1, item2);
    public bool IsPageViewIndex => _tag == 28;

    /// <summary>
    /// Takes no range, while NewPageViewChangeIndex below takes the same node type together with a
    /// range.
    /// </summary>
    public static ObjectIndexSearchResult<c> NewModifyPageViewIndex(ModifyPageViewSymbolNode<c> item) => new ModifyPageViewIndex(item);
    public bool IsModifyPageViewIndex => _tag == 29;

    public static ObjectIndexSearchResult<c> NewPageViewChangeIndex(ModifyPageViewSymbolNode<c> item1, (int, int) item2) => new PageViewChangeIndex(item1, item2);
    public bool IsPageViewChangeIndex => _tag == 30;

    public static ObjectIndexSearchResult<c> NewAnalysisViewIndex(AnalysisViewSymbolNode<c> item1, (int, int) item2) => new AnalysisViewIndex(item1, item2);
    public bool IsAnalysisViewIndex => _tag == 31;

    public static ObjectIndexSearchResult<c> NewModifyAnalysisViewIndex(ModifyAnalysisViewSymbolNode<c> item1, (int, int) item2) => new ModifyAnalysisViewIndex(item1, item2);
    public bool IsModifyAnalysisViewIndex => _tag == 32;

    public static ObjectIndexSearchResult<c> NewRequestPageIndex(RequestPageSymbolNode<c> item1, (int, int) item2) => new RequestPageIndex(item1, item2);
    public bool IsRequestPageIndex => _tag == 33;

    /// <summary>
    /// Takes only the node, unlike NewRequestPageIndex above, which also needs a range.
    /// </summary>
    public static ObjectIndexSearchResult<c> NewReportExtensionRequestPageIndex(ReportExtensionRequestPageSymbolNode<c> item) => new ReportExtensionRequestPageIndex(item);
    public bool IsReportExtensionRequestPageIndex => _tag == 34;

    public static ObjectIndexSearchResult<c> NewReportDataItemIndex(ReportDataItemSymbolNode<c> item1, (int, int) item2) => new ReportDataItemIndex(item1, item2);
    public bool IsReportDataItemIndex => _tag == 35;

    public static ObjectIndexSearchResult<c> NewConcreteModifyReportDataItemIndex(ModifyReportDataItemSymbolNode<c> item) => new ConcreteModifyReportDataItemIndex(item);
    public bool IsConcreteModifyReportDataItemIndex => _tag == 36;

    public static ObjectIndexSearchResult<c> NewModifyReportDataItemIndex(ModifyReportDataItemSymbolNode<c> item1, (int, int) item2) => new ModifyReportDataItemIndex(item1, item2);
    public bool IsModifyReportDataItemIndex => _tag == 37;

    public static ObjectIndexSearchResult<c> NewReportLayoutIndex(ReportLayoutSymbolNode<c> item) => new ReportLayoutIndex(item);
    public bool IsReportLayoutIndex => _tag == 38;

    public static ObjectIndexSearchResult<c> NewReportLabelIndex(ReportLabelSymbolNode<c> item) => new ReportLabelIndex(item);
    public bool IsReportLabelIndex => _tag == 39;

    public static ObjectIndexSearchResult<c> NewReportColumnIndex(ReportColumnSymbolNode<c> item1, (int, int) item2) => new ReportColumnIndex(item1, item2);
    public bool IsReportColumnIndex => _tag == 40;

    public static ObjectIndexSearchResult<c> NewQueryDataItemIndex(QueryDataItemSymbolNode<c> item) => new QueryDataItemIndex(item);
    public bool IsQueryDataItemIndex => _tag == 41;

    public static ObjectIndexSearchResult<c> NewQueryColumnIndex(QueryColumnSymbolNode<c> item) => new QueryColumnIndex(item);
    public bool IsQueryColumnIndex => _tag == 42;

    public static ObjectIndexSearchResult<c> NewQueryFilterIndex(QueryFilterSymbolNode<c> item) => new QueryFilterIndex(item);
    public bool IsQueryFilterIndex => _tag == 43;

    /// <summary>
    /// The result is tagged 44 whatever the runtime type of the node. It therefore never answers
    /// true to IsXmlPortTableElementIndex or the other specific XmlPort Is* properties.
    /// </summary>
    public static ObjectIndexSearchResult<c> NewAbstractXmlPortNodeIndex(IAbstractXmlPortSymbolNode<c> item) => new AbstractXmlPortNodeIndex(item);
    public bool IsAbstractXmlPortNodeIndex => _tag == 44;

    public static ObjectIndexSearchResult<c> NewXmlPortTableElementIndex(XmlPortTableElementSymbolNode<c> item1, (int, int) item2) => new XmlPortTableElementIndex(item1, item2);
    public bool IsXmlPortTableElementIndex => _tag == 45;

    public static ObjectIndexSearchResult<c> NewXmlPortTextElementIndex(XmlPortTextElementSymbolNode<c> item1, (int, int) item2) => new XmlPortTextElementIndex(item1, item2);
    public bool IsXmlPortTextElementIndex => _tag == 46;

    public static ObjectIndexSearchResult<c> NewXmlPortFieldElementIndex(XmlPortFieldElementSymbolNode<c> item1, (int, int) item2) => new XmlPortFieldElementIndex(item1, item2);
    public bool IsXmlPortFieldElementIndex => _tag == 47;

    public static ObjectIndexSearchResult<c> NewXmlPortTextAttributeIndex(XmlPortTextAttributeSymbolNode<c> item1, (int, int) item2) => new XmlPortTextAttributeIndex(item1, item2);
    public bool IsXmlPortTextAttributeIndex => _tag == 48;

    public static ObjectIndexSearchResult<c> NewXmlPortFieldAttributeIndex(XmlPortFieldAttributeSymbolNode<c> item1, (int, int) item2) => new XmlPortFieldAttributeIndex(item1, item2);
    public bool IsXmlPortFieldAttributeIndex => _tag == 49;

    /// <summary>
    /// Each case class below is sealed and keeps its payload in read-only fields, so a value never
    /// changes case or payload after construction. [Serializable] is repeated on every case because
    /// the attribute is not inherited, and runtime formatters require it on the concrete type they
    /// serialize.
    /// </summary>
    [Serializable]
    public sealed class ProcedureIndex : ObjectIndexSearchResult<c>
    {
        /// <summary>
        /// Ranged cases keep the node in item1 and expose it as Item1.
        /// </summary>
        internal readonly ProcedureSymbolNode<c> item1;
        /// <summary>
        /// The (start, stop) pair is a value tuple, copied into the field and again on every read
        /// through Item2.
        /// </summary>
        internal readonly (int, int) item2;
        /// <summary>
        /// Passes tag 0, matching Tags.ProcedureIndex. ToString special-cases this class alone and
        /// prints its node.
        /// </summary>
        internal ProcedureIndex(ProcedureSymbolNode<c> item1, (int, int) item2) : base(0) { this.item1 = item1; this.item2 = item2; }
        public ProcedureSymbolNode<c> Item1 => item1;
        public (int, int) Item2 => item2;
    }

    /// <summary>
    /// Tag 1. The Event accessor returns this case and NestedEventIndex (tag 11) alike, as a
    /// node-and-range tuple.
    /// </summary>
    [Serializable]
    public sealed class EventIndex : ObjectIndexSearchResult<c>
    {
        internal readonly EventSymbolNode<c> item1;
        internal readonly (int, int) item2;
        internal EventIndex(EventSymbolNode<c> item1, (int, int) item2) : base(1) { this.item1 = item1; this.item2 = item2; }
        public EventSymbolNode<c> Item1 => item1;
        public (int, int) Item2 => item2;
    }

    /// <summary>
    /// Tag 2, no range. None of the accessors at the end of the type extract an annotation, so
    /// callers reach it through Item after a type test or a Tag check.
    /// </summary>
    [Serializable]
    public sealed class AnnotationIndex : ObjectIndexSearchResult<c>
    {
        /// <summary>
        /// Unranged cases keep their single payload in a field named item and expose it as Item,
        /// not Item1. Code that handles several cases must allow for both names.
        /// </summary>
        internal readonly AnnotationSymbolNode<c> item;
        internal AnnotationIndex(AnnotationSymbolNode<c> item) : base(2) { this.item = item; }
        public AnnotationSymbolNode<c> Item => item;
    }

    /// <summary>
    /// Tag 3. The TypeDefinition accessor returns its node as a value option.
    /// </summary>
    [Serializable]
    public sealed class TypeDefinitionIndex : ObjectIndexSearchResult<c>
    {
        internal readonly TypeDefinitionSymbolNode<c> item;
        internal TypeDefinitionIndex(TypeDefinitionSymbolNode<c> item) : base(3) { this.item = item; }
        public TypeDefinitionSymbolNode<c> Item => item;
    }

    /// <summary>
    /// Tag 4. The ReturnType accessor returns its node as a reference option whose none is null.
    /// </summary>
    [Serializable]
    public sealed class ReturnTypeIndex : ObjectIndexSearchResult<c>
    {
        internal readonly ReturnTypeSymbolNode<c> item;
        internal ReturnTypeIndex(ReturnTypeSymbolNode<c> item) : base(4) { this.item = item; }
        public ReturnTypeSymbolNode<c> Item => item;
    }

    /// <summary>
    /// Tag 5, ranged. No accessor projects variables, so callers match this class or its tag
    /// directly.
    /// </summary>
    [Serializable]
    public sealed class VariableIndex : ObjectIndexSearchResult<c>
    {
        internal readonly VariableSymbolNode<c> item1;
        internal readonly (int, int) item2;
        internal VariableIndex(VariableSymbolNode<c> item1, (int, int) item2) : base(5) { this.item1 = item1; this.item2 = item2; }
        public VariableSymbolNode<c> Item1 => item1;
        public (int, int) Item2 => item2;
    }

    /// <summary>
    /// Tag 6, unranged. This is the only case the Parameter accessor accepts.
    /// </summary>
    [Serializable]
    public sealed class ParameterIndex : ObjectIndexSearchResult<c>
    {
        internal readonly ParameterSymbolNode<c> item;
        internal ParameterIndex(ParameterSymbolNode<c> item) : base(6) { this.item = item; }
        public ParameterSymbolNode<c> Item => item;
    }

    /// <summary>
    /// Tag 7. It is the only case the Property accessor accepts, and that accessor drops item2, so
    /// a caller that needs the range must match this class.
    /// </summary>
    [Serializable]
    public sealed class PropertyIndex : ObjectIndexSearchResult<c>
    {
        internal readonly PropertySymbolNode<c> item1;
        internal readonly (int, int) item2;
        internal PropertyIndex(PropertySymbolNode<c> item1, (int, int) item2) : base(7) { this.item1 = item1; this.item2 = item2; }
        public PropertySymbolNode<c> Item1 => item1;
        public (int, int) Item2 => item2;
    }

    /// <summary>
    /// Tag 8. It shares TriggerSymbolNode&lt;c&gt; with NestedTriggerIndex, and the Trigger
    /// accessor returns either one with no sign of which it was. Test IsNestedTriggerIndex when the
    /// difference matters.
    /// </summary>
    [Serializable]
    public sealed class TriggerIndex : ObjectIndexSearchResult<c>
    {
        internal readonly TriggerSymbolNode<c> item1;
        internal readonly (int, int) item2;
        internal TriggerIndex(TriggerSymbolNode<c> item1, (int, int) item2) : base(8) { this.item1 = item1; this.item2 = item2; }
        public TriggerSymbolNode<c> Item1 => item1;
        public (int, int) Item2 => item2;
    }

    [Serializable]
    public sealed class NestedTriggerIndex : ObjectIndexSearchResult<c>
    {
        internal readonly TriggerSymbolNode<c> item1;
        internal readonly (int, int) item2;
        internal NestedTriggerIndex(TriggerSymbolNode<c> item1, (int, int) item2) : base(9) { this.item1 = item1; this.item2 = item2; }
        public TriggerSymbolNode<c> Item1 => item1;
        public (int, int) Item2 => item2;
    }

    /// <summary>
    /// Tag 10. Same shape as ProcedureIndex, but its ToString takes the default arm and prints no
    /// node.
    /// </summary>
    [Serializable]
    public sealed class NestedProcedureIndex : ObjectIndexSearchResult<c>
    {
        internal readonly ProcedureSymbolNode<c> item1;
        internal readonly (int, int) item2;
        internal NestedProcedureIndex(ProcedureSymbolNode<c> item1, (int, int) item2) : base(10) { this.item1 = item1; this.item2 = item2; }
        public ProcedureSymbolNode<c> Item1 => item1;
        public (int, int) Item2 => item2;
    }

    [Serializable]
    public sealed class NestedEventIndex : ObjectIndexSearchResult<c>
    {
        internal readonly EventSymbolNode<c> item1;
        internal readonly (int, int) item2;
        internal NestedEventIndex(EventSymbolNode<c> item1, (int, int) item2) : base(11) { this.item1 = item1; this.item2 = item2; }
        public EventSymbolNode<c> Item1 => item1;
        public (int, int) Item2 => item2;
    }

    /// <summary>
    /// Tag 12, ranged. ModifyFieldIndex (13) has the same shape, with a
    /// ModifyFieldSymbolNode&lt;c&gt; in place of the field node.
    /// </summary>
    [Serializable]
    public sealed class FieldIndex : ObjectIndexSearchResult<c>
    {
        internal readonly FieldSymbolNode<c> item1;
        internal readonly (int, int) item2;
        internal FieldIndex(FieldSymbolNode<c> item1, (int, int) item2) : base(12) { this.item1 = item1; this.item2 = item2; }
        public FieldSymbolNode<c> Item1 => item1;
        public (int, int) Item2 => item2;
    }

    [Serializable]
    public sealed class ModifyFieldIndex : ObjectIndexSearchResult<c>
    {
        internal readonly ModifyFieldSymbolNode<c> item1;
        internal readonly (int, int) item2;
        internal ModifyFieldIndex(ModifyFieldSymbolNode<c> item1, (int, int) item2) : base(13) { this.item1 = item1; this.item2 = item2; }
        public ModifyFieldSymbolNode<c> Item1 => item1;
        public (int, int) Item2 => item2;
    }

    /// <summary>
    /// Tag 14. Unlike the other field cases, it keeps no range.
    /// </summary>
    [Serializable]
    public sealed class SystemFieldIndex : ObjectIndexSearchResult<c>
    {
        internal readonly SystemFieldSymbolNode<c> item;
        internal SystemFieldIndex(SystemFieldSymbolNode<c> item) : base(14) { this.item = item; }
        public SystemFieldSymbolNode<c> Item => item;
    }

    [Serializable]
    public sealed class FieldGroupIndex : ObjectIndexSearchResult<c>
    {
        internal readonly FieldGroupSymbolNode<c> item1;
        internal readonly (int, int) item2;
        internal FieldGroupIndex(FieldGroupSymbolNode<c> item1, (int, int) item2) : base(15) { this.item1 = item1; this.item2 = item2; }
        public FieldGroupSymbolNode<c> Item1 => item1;
        public (int, int) Item2 => item2;
    }

    [Serializable]
    public sealed class KeyIndex : ObjectIndexSearchResult<c>
    {
        internal readonly KeySymbolNode<c> item1;
        internal readonly (int, int) item2;
        internal KeyIndex(KeySymbolNode<c> item1, (int, int) item2) : base(16) { this.item1 = item1; this.item2 = item2; }
        public KeySymbolNode<c> Item1 => item1;
        public (int, int) Item2 => item2;
    }

    [Serializable]
    public sealed class EnumValueIndex : ObjectIndexSearchResult<c>
    {
        internal readonly EnumValueSymbolNode<c> item1;
        internal readonly (int, int) item2;
        internal EnumValueIndex(EnumValueSymbolNode<c> item1, (int, int) item2) : base(17) { this.item1 = item1; this.item2 = item2; }
        public EnumValueSymbolNode<c> Item1 => item1;
        public (int, int) Item2 => item2;
    }

    /// <summary>
    /// Tag 18, unranged, while DotNetTypeIndex (19) keeps a range for each type node.
    /// </summary>
    [Serializable]
    public sealed class DotNetAssemblyIndex : ObjectIndexSearchResult<c>
    {
        internal readonly DotNetAssemblySymbolNode<c> item;
        internal DotNetAssemblyIndex(DotNetAssemblySymbolNode<c> item) : base(18) { this.item = item; }
        public DotNetAssemblySymbolNode<c> Item => item;
    }

    [Serializable]
    public sealed class DotNetTypeIndex : ObjectIndexSearchResult<c>
    {
        internal readonly DotNetTypeSymbolNode<c> item1;
        internal readonly (int, int) item2;
        internal DotNetTypeIndex(DotNetTypeSymbolNode<c> item1, (int, int) item2) : base(19) { this.item1 = item1; this.item2 = item2; }
        public DotNetTypeSymbolNode<c> Item1 => item1;
        public (int, int) Item2 => item2;
    }

    /// <summary>
    /// Tag 20. It holds the control through IPageControlSymbolNode&lt;c&gt;, the same type that
    /// PageControlIndex (21) holds with a range, so moving a control to the ranged case reuses Item
    /// as Item1.
    /// </summary>
    [Serializable]
    public sealed class ConcretePageControlIndex : ObjectIndexSearchResult<c>
    {
        internal readonly IPageControlSymbolNode<c> item;
        internal ConcretePageControlIndex(IPageControlSymbolNode<c> item) : base(20) { this.item = item; }
        public IPageControlSymbolNode<c> Item => item;
    }

    [Serializable]
    public sealed class PageControlIndex : ObjectIndexSearchResult<c>
    {
        internal readonly IPageControlSymbolNode<c> item1;
        internal readonly (int, int) item2;
        internal PageControlIndex(IPageControlSymbolNode<c> item1, (int, int) item2) : base(21) { this.item1 = item1; this.item2 = item2; }
        public IPageControlSymbolNode<c> Item1 => item1;
        public (int, int) Item2 => item2;
    }

    /// <summary>
    /// Tag 22. Its Item and the Item1 of ModifyControlIndex (23) are both returned by the
    /// ModifyControl accessor, which discards the range of the latter.
    /// </summary>
    [Serializable]
    public sealed class ConcreteModifyControlIndex : ObjectIndexSearchResult<c>
    {
        internal readonly ModifyControlSymbolNode<c> item;
        internal ConcreteModifyControlIndex(ModifyControlSymbolNode<c> item) : base(22) { this.item = item; }
        public ModifyControlSymbolNode<c> Item => item;
    }

    [Serializable]
    public sealed class ModifyControlIndex : ObjectIndexSearchResult<c>
    {
        internal readonly ModifyControlSymbolNode<c> item1;
        internal readonly (int, int) item2;
        internal ModifyControlIndex(ModifyControlSymbolNode<c> item1, (int, int) item2) : base(23) { this.item1 = item1; this.item2 = item2; }
        public ModifyControlSymbolNode<c> Item1 => item1;
        public (int, int) Item2 => item2;
    }

    /// <summary>
    /// Tag 24, holding an IPageActionSymbolNode&lt;c&gt;. No accessor covers the action cases, so
    /// 24 to 27 must all be matched by type or by tag.
    /// </summary>
    [Serializable]
    public sealed class ConcretePageActionIndex : ObjectIndexSearchResult<c>
    {
        internal readonly IPageActionSymbolNode<c> item;
        internal ConcretePageActionIndex(IPageActionSymbolNode<c> item) : base(24) { this.item = item; }
        public IPageActionSymbolNode<c> Item => item;
    }

    [Serializable]
    public sealed class PageActionIndex : ObjectIndexSearchResult<c>
    {
        internal readonly IPageActionSymbolNode<c> item1;
        internal readonly (int, int) item2;
        internal PageActionIndex(IPageActionSymbolNode<c> item1, (int, int) item2) : base(25) { this.item1 = item1; this.item2 = item2; }
        public IPageActionSymbolNode<c> Item1 => item1;
        public (int, int) Item2 => item2;
    }

    /// <summary>
    /// Tag 26, the unranged partner of ModifyActionIndex (27), over the same
    /// ModifyActionSymbolNode&lt;c&gt; type.
    /// </summary>
    [Serializable]
    public sealed class ConcreteModifyActionIndex : ObjectIndexSearchResult<c>
    {
        internal readonly ModifyActionSymbolNode<c> item;
        internal ConcreteModifyActionIndex(ModifyActionSymbolNode<c> item) : base(26) { this.item = item; }
        public ModifyActionSymbolNode<c> Item => item;
    }

    [Serializable]
    public sealed class ModifyActionIndex : ObjectIndexSearchResult<c>
    {
        internal readonly ModifyActionSymbolNode<c> item1;
        internal readonly (int, int) item2;
        internal ModifyActionIndex(ModifyActionSymbolNode<c> item1, (int, int) item2) : base(27) { this.item1 = item1; this.item2 = item2; }
        public ModifyActionSymbolNode<c> Item1 => item1;
        public (int, int) Item2 => item2;
    }

    /// <summary>
    /// Tag 28, ranged. The page view itself has no unranged form.
    /// </summary>
    [Serializable]
    public sealed class PageViewIndex : ObjectIndexSearchResult<c>
    {
        internal readonly PageViewSymbolNode<c> item1;
        internal readonly (int, int) item2;
        internal PageViewIndex(PageViewSymbolNode<c> item1, (int, int) item2) : base(28) { this.item1 = item1; this.item2 = item2; }
        public PageViewSymbolNode<c> Item1 => item1;
        public (int, int) Item2 => item2;
    }

    /// <summary>
    /// Tag 29. It holds the same node type as PageViewChangeIndex (30) but no range, and no
    /// accessor merges the two.
    /// </summary>
    [Serializable]
    public sealed class ModifyPageViewIndex : ObjectIndexSearchResult<c>
    {
        internal readonly ModifyPageViewSymbolNode<c> item;
        internal ModifyPageViewIndex(ModifyPageViewSymbolNode<c> item) : base(29) { this.item = item; }
        public ModifyPageViewSymbolNode<c> Item => item;
    }

    [Serializable]
    public sealed class PageViewChangeIndex : ObjectIndexSearchResult<c>
    {
        internal readonly ModifyPageViewSymbolNode<c> item1;
        internal readonly (int, int) item2;
        internal PageViewChangeIndex(ModifyPageViewSymbolNode<c> item1, (int, int) item2) : base(30) { this.item1 = item1; this.item2 = item2; }
        public ModifyPageViewSymbolNode<c> Item1 => item1;
        public (int, int) Item2 => item2;
    }

    [Serializable]
    public sealed class AnalysisViewIndex : ObjectIndexSearchResult<c>
    {
        internal readonly AnalysisViewSymbolNode<c> item1;
        internal readonly (int, int) item2;
        internal AnalysisViewIndex(AnalysisViewSymbolNode<c> item1, (int, int) item2) : base(31) { this.item1 = item1; this.item2 = item2; }
        public AnalysisViewSymbolNode<c> Item1 => item1;
        public (int, int) Item2 => item2;
    }

    /// <summary>
    /// Tag 32. Both analysis view cases (31 and 32) are ranged, so unlike the page view cases there
    /// is no unranged form of the modified view.
    /// </summary>
    [Serializable]
    public sealed class ModifyAnalysisViewIndex : ObjectIndexSearchResult<c>
    {
        internal readonly ModifyAnalysisViewSymbolNode<c> item1;
        internal readonly (int, int) item2;
        internal ModifyAnalysisViewIndex(ModifyAnalysisViewSymbolNode<c> item1, (int, int) item2) : base(32) { this.item1 = item1; this.item2 = item2; }
        public ModifyAnalysisViewSymbolNode<c> Item1 => item1;
        public (int, int) Item2 => item2;
    }

    [Serializable]
    public sealed class RequestPageIndex : ObjectIndexSearchResult<c>
    {
        internal readonly RequestPageSymbolNode<c> item1;
        internal readonly (int, int) item2;
        internal RequestPageIndex(RequestPageSymbolNode<c> item1, (int, int) item2) : base(33) { this.item1 = item1; this.item2 = item2; }
        public RequestPageSymbolNode<c> Item1 => item1;
        public (int, int) Item2 => item2;
    }

    /// <summary>
    /// Tag 34, unranged. It holds a ReportExtensionRequestPageSymbolNode&lt;c&gt; rather than the
    /// RequestPageSymbolNode&lt;c&gt; of case 33.
    /// </summary>
    [Serializable]
    public sealed class ReportExtensionRequestPageIndex : ObjectIndexSearchResult<c>
    {
        internal readonly ReportExtensionRequestPageSymbolNode<c> item;
        internal ReportExtensionRequestPageIndex(ReportExtensionRequestPageSymbolNode<c> item) : base(34) { this.item = item; }
        public ReportExtensionRequestPageSymbolNode<c> Item => item;
    }

    /// <summary>
    /// Tag 35. It holds a ReportDataItemSymbolNode&lt;c&gt; with its range, and no accessor reads
    /// it.
    /// </summary>
    [Serializable]
    public sealed class ReportDataItemIndex : ObjectIndexSearchResult<c>
    {
        internal readonly ReportDataItemSymbolNode<c> item1;
        internal readonly (int, int) item2;
        internal ReportDataItemIndex(ReportDataItemSymbolNode<c> item1, (int, int) item2) : base(35) { this.item1 = item1; this.item2 = item2; }
        public ReportDataItemSymbolNode<c> Item1 => item1;
        public (int, int) Item2 => item2;
    }

    /// <summary>
    /// Tag 36, the unranged partner of ModifyReportDataItemIndex (37).
    /// </summary>
    [Serializable]
    public sealed class ConcreteModifyReportDataItemIndex : ObjectIndexSearchResult<c>
    {
        internal readonly ModifyReportDataItemSymbolNode<c> item;
        internal ConcreteModifyReportDataItemIndex(ModifyReportDataItemSymbolNode<c> item) : base(36) { this.item = item; }
        public ModifyReportDataItemSymbolNode<c> Item => item;
    }

    [Serializable]
    public sealed class ModifyReportDataItemIndex : ObjectIndexSearchResult<c>
    {
        internal readonly ModifyReportDataItemSymbolNode<c> item1;
        internal readonly (int, int) item2;
        internal ModifyReportDataItemIndex(ModifyReportDataItemSymbolNode<c> item1, (int, int) item2) : base(37) { this.item1 = item1; this.item2 = item2; }
        public ModifyReportDataItemSymbolNode<c> Item1 => item1;
        public (int, int) Item2 => item2;
    }

    /// <summary>
    /// Tag 38. Layouts, like labels (39), keep only their node.
    /// </summary>
    [Serializable]
    public sealed class ReportLayoutIndex : ObjectIndexSearchResult<c>
    {
        internal readonly ReportLayoutSymbolNode<c> item;
        internal ReportLayoutIndex(ReportLayoutSymbolNode<c> item) : base(38) { this.item = item; }
        public ReportLayoutSymbolNode<c> Item => item;
    }

    [Serializable]
    public sealed class ReportLabelIndex : ObjectIndexSearchResult<c>
    {
        internal readonly ReportLabelSymbolNode<c> item;
        internal ReportLabelIndex(ReportLabelSymbolNode<c> item) : base(39) { this.item = item; }
        public ReportLabelSymbolNode<c> Item => item;
    }

    /// <summary>
    /// Tag 40, ranged. It is the only ranged case among the report layout, label and column cases.
    /// </summary>
    [Serializable]
    public sealed class ReportColumnIndex : ObjectIndexSearchResult<c>
    {
        internal readonly ReportColumnSymbolNode<c> item1;
        internal readonly (int, int) item2;
        internal ReportColumnIndex(ReportColumnSymbolNode<c> item1, (int, int) item2) : base(40) { this.item1 = item1; this.item2 = item2; }
        public ReportColumnSymbolNode<c> Item1 => item1;
        public (int, int) Item2 => item2;
    }

    /// <summary>
    /// Tag 41. Query data items, columns (42) and filters (43) all keep only their node.
    /// </summary>
    [Serializable]
    public sealed class QueryDataItemIndex : ObjectIndexSearchResult<c>
    {
        internal readonly QueryDataItemSymbolNode<c> item;
        internal QueryDataItemIndex(QueryDataItemSymbolNode<c> item) : base(41) { this.item = item; }
        public QueryDataItemSymbolNode<c> Item => item;
    }

    [Serializable]
    public sealed class QueryColumnIndex : ObjectIndexSearchResult<c>
    {
        internal readonly QueryColumnSymbolNode<c> item;
        internal QueryColumnIndex(QueryColumnSymbolNode<c> item) : base(42) { this.item = item; }
        public QueryColumnSymbolNode<c> Item => item;
    }

    [Serializable]
    public sealed class QueryFilterIndex : ObjectIndexSearchResult<c>
    {
        internal readonly QueryFilterSymbolNode<c> item;
        internal QueryFilterIndex(QueryFilterSymbolNode<c> item) : base(43) { this.item = item; }
        public QueryFilterSymbolNode<c> Item => item;
    }

    /// <summary>
    /// Tag 44. Because it accepts the interface type, the same node could also be wrapped by one of
    /// the ranged XmlPort cases, and the two values would differ in tag and so never be equal.
    /// </summary>
    [Serializable]
    public sealed class AbstractXmlPortNodeIndex : ObjectIndexSearchResult<c>
    {
        internal readonly IAbstractXmlPortSymbolNode<c> item;
        internal AbstractXmlPortNodeIndex(IAbstractXmlPortSymbolNode<c> item) : base(44) { this.item = item; }
        public IAbstractXmlPortSymbolNode<c> Item => item;
    }

    /// <summary>
    /// Tag 45. The XmlPort cases from here to 49 are all ranged.
    /// </summary>
    [Serializable]
    public sealed class XmlPortTableElementIndex : ObjectIndexSearchResult<c>
    {
        internal readonly XmlPortTableElementSymbolNode<c> item1;
        internal readonly (int, int) item2;
        internal XmlPortTableElementIndex(XmlPortTableElementSymbolNode<c> item1, (int, int) item2) : base(45) { this.item1 = item1; this.item2 = item2; }
        public XmlPortTableElementSymbolNode<c> Item1 => item1;
        public (int, int) Item2 => item2;
    }

    [Serializable]
    public sealed class XmlPortTextElementIndex : ObjectIndexSearchResult<c>
    {
        internal readonly XmlPortTextElementSymbolNode<c> item1;
        internal readonly (int, int) item2;
        internal XmlPortTextElementIndex(XmlPortTextElementSymbolNode<c> item1, (int, int) item2) : base(46) { this.item1 = item1; this.item2 = item2; }
        public XmlPortTextElementSymbolNode<c> Item1 => item1;
        public (int, int) Item2 => item2;
    }

    [Serializable]
    public sealed class XmlPortFieldElementIndex : ObjectIndexSearchResult<c>
    {
        internal readonly XmlPortFieldElementSymbolNode<c> item1;
        internal readonly (int, int) item2;
        internal XmlPortFieldElementIndex(XmlPortFieldElementSymbolNode<c> item1, (int, int) item2) : base(47) { this.item1 = item1; this.item2 = item2; }
        public XmlPortFieldElementSymbolNode<c> Item1 => item1;
        public (int, int) Item2 => item2;
    }

    [Serializable]
    public sealed class XmlPortTextAttributeIndex : ObjectIndexSearchResult<c>
    {
        internal readonly XmlPortTextAttributeSymbolNode<c> item1;
        internal readonly (int, int) item2;
        internal XmlPortTextAttributeIndex(XmlPortTextAttributeSymbolNode<c> item1, (int, int) item2) : base(48) { this.item1 = item1; this.item2 = item2; }
        public XmlPortTextAttributeSymbolNode<c> Item1 => item1;
        public (int, int) Item2 => item2;
    }

    /// <summary>
    /// Tag 49, the highest. A new case would take 50 in Tags, in its own base call and as the
    /// literal of a new Is* property.
    /// </summary>
    [Serializable]
    public sealed class XmlPortFieldAttributeIndex : ObjectIndexSearchResult<c>
    {
        internal readonly XmlPortFieldAttributeSymbolNode<c> item1;
        internal readonly (int, int) item2;
        internal XmlPortFieldAttributeIndex(XmlPortFieldAttributeSymbolNode<c> item1, (int, int) item2) : base(49) { this.item1 = item1; this.item2 = item2; }
        public XmlPortFieldAttributeSymbolNode<c> Item1 => item1;
        public (int, int) Item2 => item2;
    }

    /// <summary>A property, with or without its range.</summary>
    public FSharpValueOption<PropertySymbolNode<c>> Property =>
        this is PropertyIndex p ? FSharpValueOption<PropertySymbolNode<c>>.NewValueSome(p.item1) : FSharpValueOption<PropertySymbolNode<c>>.ValueNone;

    /// <summary>A trigger (of the object or nested) with its range.</summary>
    public FSharpOption<Tuple<TriggerSymbolNode<c>, (int, int)>> Trigger => this switch
    {
        TriggerIndex t => FSharpOption<Tuple<TriggerSymbolNode<c>, (int, int)>>.Some(Tuple.Create(t.item1, t.item2)),
        NestedTriggerIndex t => FSharpOption<Tuple<TriggerSymbolNode<c>, (int, int)>>.Some(Tuple.Create(t.item1, t.item2)),
        _ => null,
    };

    /// <summary>A procedure (of the object or nested) with its range.</summary>
    public FSharpOption<Tuple<ProcedureSymbolNode<c>, (int, int)>> Procedure => this switch
    {
        ProcedureIndex p => FSharpOption<Tuple<ProcedureSymbolNode<c>, (int, int)>>.Some(Tuple.Create(p.item1, p.item2)),
        NestedProcedureIndex p => FSharpOption<Tuple<ProcedureSymbolNode<c>, (int, int)>>.Some(Tuple.Create(p.item1, p.item2)),
        _ => null,
    };

    /// <summary>An event (of the object or nested) with its range.</summary>
    public FSharpOption<Tuple<EventSymbolNode<c>, (int, int)>> Event => this switch
    {
        EventIndex e => FSharpOption<Tuple<EventSymbolNode<c>, (int, int)>>.Some(Tuple.Create(e.item1, e.item2)),
        NestedEventIndex e => FSharpOption<Tuple<EventSymbolNode<c>, (int, int)>>.Some(Tuple.Create(e.item1, e.item2)),
        _ => null,
    };

    /// <summary>
    /// Returns ValueSome only for ParameterIndex and ValueNone for every other case. ValueNone is a
    /// struct value, so test it with IsNone rather than against null.
    /// </summary>
    public FSharpValueOption<ParameterSymbolNode<c>> Parameter =>
        this is ParameterIndex p ? FSharpValueOption<ParameterSymbolNode<c>>.NewValueSome(p.item) : FSharpValueOption<ParameterSymbolNode<c>>.ValueNone;

    /// <summary>
    /// Same pattern as Parameter, returning a value option that is ValueSome only for
    /// TypeDefinitionIndex.
    /// </summary>
    public FSharpValueOption<TypeDefinitionSymbolNode<c>> TypeDefinition =>
        this is TypeDefinitionIndex t ? FSharpValueOption<TypeDefinitionSymbolNode<c>>.NewValueSome(t.item) : FSharpValueOption<TypeDefinitionSymbolNode<c>>.ValueNone;

    /// <summary>
    /// Unlike Parameter and TypeDefinition, this uses the reference option type, whose none is
    /// null. A null check works here but not on those two.
    /// </summary>
    public FSharpOption<ReturnTypeSymbolNode<c>> ReturnType =>
        this is ReturnTypeIndex r ? FSharpOption<ReturnTypeSymbolNode<c>>.Some(r.item) : null;

    /// <summary>A control modification, with or without its range.</summary>
    public FSharpValueOption<ModifyControlSymbolNode<c>> ModifyControl => this switch
    {
        ConcreteModifyControlIndex m => FSharpValueOption<ModifyControlSymbolNode<c>>.NewValueSome(m.item),
        ModifyControlIndex m => FSharpValueOption<ModifyControlSymbolNode<c>>.NewValueSome(m.item1),
        _ => FSharpValueOption<ModifyControlSymbolNode<c>>.ValueNone,
    };

    /// <summary>
    /// Returns false for null and for a different tag before it calls
    /// ObjectIndexSearchComparers.StructurallyEquals, so that helper only sees two values of the
    /// same case. For example, a TriggerIndex and a NestedTriggerIndex over the same node and range
    /// compare unequal, because their tags are 8 and 9.
    /// </summary>
    public bool Equals(ObjectIndexSearchResult<c> obj) =>
        obj != null && _tag == obj._tag && ObjectIndexSearchComparers.StructurallyEquals(this, obj, null);

    /// <summary>
    /// IStructuralEquatable form. Anything that is not an ObjectIndexSearchResult&lt;c&gt;, null
    /// included, gives false. Otherwise the same tag guard applies before the supplied comparer is
    /// passed on to the helper.
    /// </summary>
    public bool Equals(object obj, IEqualityComparer comp) =>
        obj is ObjectIndexSearchResult<c> o && _tag == o._tag && ObjectIndexSearchComparers.EqualsWithComparer(this, o, comp, null);

    /// <summary>
    /// Routes through the typed Equals. The as cast yields null for an object of any other type,
    /// and that method rejects null.
    /// </summary>
    public override bool Equals(object obj) => Equals(obj as ObjectIndexSearchResult<c>);

    /// <summary>
    /// Hashes through ObjectIndexSearchComparers.HashWithComparer with the caller's comparer. The
    /// tag is not combined in at this level, so whether two cases with the same payload get
    /// different hashes rests with that helper.
    /// </summary>
    public int GetHashCode(IEqualityComparer comp) => ObjectIndexSearchComparers.HashWithComparer(comp, this, null);

    /// <summary>
    /// Supplies the F# generic equality comparer from LanguagePrimitives to the comparer-taking
    /// overload, so code that calls the plain GetHashCode, such as a Dictionary, reaches the same
    /// helper.
    /// </summary>
    public override int GetHashCode() => GetHashCode(LanguagePrimitives.GenericEqualityComparer);

    /// <summary>
    /// Prints the runtime case class name followed by a space. Only ProcedureIndex appends its
    /// node's ToString, so every other case, NestedProcedureIndex included, ends in a trailing
    /// space after its class name.
    /// </summary>
    public override string ToString() => GetType().Name + " " + (this switch { ProcedureIndex p => p.item1.ToString(), _ => "" });
}
