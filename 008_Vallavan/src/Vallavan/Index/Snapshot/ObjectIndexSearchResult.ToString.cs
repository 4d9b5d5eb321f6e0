using System;
using System.Linq;
using System.Collections;
namespace Vallavan.Index.Snapshot;

public abstract partial class ObjectIndexSearchResult<c> : IEquatable<ObjectIndexSearchResult<c>>, IStructuralEquatable
{
	/// <summary>
	/// Builds a short display label of the form Kind(Name). For example, a field hit whose
	/// identifier name is Amount yields "FieldIndex(Amount)". Some arms read the name through
	/// IDeclarationIndexNode&lt;c&gt;.Identifier and others through the item's identifier member,
	/// depending on what each case's item exposes. The label is for display and debugging only, so
	/// nothing should parse it back into a result.
	/// </summary>
	public override string ToString()
	{
		// Any tag not listed below, including 0, falls to the default arm and is labelled as a
		// procedure. A new case therefore needs its own arm here, or the cast to
		// ProcedureIndex throws InvalidCastException. Arms are constant patterns, so their
		// order (34 before 33) has no effect. Page view and analysis view changes read the
		// identifier through ?., and string.Concat turns a null into an empty string, so a change
		// with no identifier prints as "PageViewChangeIndex()" instead of throwing. Tag 20 takes
		// its prefix from item.Kind, so the label names the control's kind and not a fixed
		// "PageControl". Tags 2, 3, 4, 28 and 29 never include a name. Names are inserted without
		// escaping, so a name that contains parentheses makes the label ambiguous to parse.
		return Tag switch
		{
			1 => string.Concat("EventIndex(", ((ObjectIndexSearchResult<c>.EventIndex)this).item.identifier.Name, ")"),
			4 => "ReturnTypeIndex",
			2 => "AnnotationIndex",
			3 => "TypeDefinitionIndex",
			5 => string.Concat("VariableIndex(", ((ObjectIndexSearchResult<c>.VariableIndex)this).item.identifier.Name, ")"),
			6 => string.Concat("ParameterIndex(", ((ObjectIndexSearchResult<c>.ParameterIndex)this).item.identifier.Name, ")"),
			7 => string.Concat("PropertyIndex(", ((ObjectIndexSearchResult<c>.PropertyIndex)this).item.identifier.Name, ")"),
			8 => string.Concat("ConditionIndex(", ((ObjectIndexSearchResult<c>.ConditionIndex)this).item.identifier.Name, ")"),
			9 => string.Concat("TableRelationIndex(", ((ObjectIndexSearchResult<c>.TableRelationIndex)this).item.identifier.Name, ")"),
			10 => string.Concat("TriggerIndex(", ((ObjectIndexSearchResult<c>.TriggerIndex)this).item.identifier.Name, ")"),
			11 => string.Concat("FieldIndex(", ((IDeclarationIndexNode<c>)((ObjectIndexSearchResult<c>.FieldIndex)this).item).Identifier.Name, ")"),
			12 => string.Concat("SystemFieldIndex(", ((IDeclarationIndexNode<c>)((ObjectIndexSearchResult<c>.SystemFieldIndex)this).item).Identifier.Name, ")"),
			13 => string.Concat("FieldModificationIndex(", ((IDeclarationIndexNode<c>)((ObjectIndexSearchResult<c>.FieldModificationIndex)this).item).Identifier.Name, ")"),
			14 => string.Concat("FieldGroup(", ((ObjectIndexSearchResult<c>.FieldGroupIndex)this).item.identifier.Name, ")"),
			15 => string.Concat("FieldGroupModification(", ((AbstractDeclarationIndexNode<c>)((ObjectIndexSearchResult<c>.FieldGroupModificationIndex)this).item).identifier.Name, ")"),
			16 => string.Concat("KeyIndex(", ((ObjectIndexSearchResult<c>.KeyIndex)this).item.identifier.Name, ")"),
			17 => string.Concat("EnumValueIndex(", ((ObjectIndexSearchResult<c>.EnumValueIndex)this).item.identifier.Name, ")"),
			18 => string.Concat("DotnetAssemblyIndex(", ((ObjectIndexSearchResult<c>.DotNetAssemblyIndex)this).item.identifier.Name, ")"),
			19 => string.Concat("DotnetTypeIndex(", ((ObjectIndexSearchResult<c>.DotNetTypeIndex)this).item.identifier.Name, ")"),
			20 => string.Concat(((ObjectIndexSearchResult<c>.PageControlIndex)this).item.Kind, "Index(", ((IDeclarationIndexNode<c>)((ObjectIndexSearchResult<c>.PageControlIndex)this).item).Identifier.Name, ")"),
			21 => string.Concat("PageControlChangeIndex(", ((IDeclarationIndexNode<c>)((ObjectIndexSearchResult<c>.PageControlChangeIndex)this).item).Identifier.Name, ")"),
			22 => string.Concat("PageActionIndex(", ((ObjectIndexSearchResult<c>.PageActionIndex)this).item.Identifier.Name, ")"),
			23 => string.Concat("PageActionChangeIndex(", ((IDeclarationIndexNode<c>)((ObjectIndexSearchResult<c>.PageActionChangeIndex)this).item).Identifier.Name, ")"),
			24 => string.Concat("PageViewIndex(", ((ObjectIndexSearchResult<c>.PageViewIndex)this).item.identifier.Name, ")"),
			25 => string.Concat("PageViewChangeIndex(", ((ObjectIndexSearchResult<c>.PageViewChangeIndex)this).item.Identifier?.Value.Name, ")"),
			26 => string.Concat("AnalysisViewIndex(", ((ObjectIndexSearchResult<c>.AnalysisViewIndex)this).item.identifier.Name, ")"),
			27 => string.Concat("AnalysisViewChangeIndex(", ((ObjectIndexSearchResult<c>.AnalysisViewChangeIndex)this).item.Identifier?.Value.Name, ")"),
			28 => "RequestPageIndex()",
			29 => "ReportExtensionRequestPageIndex()",
			30 => string.Concat("ReportDataItemIndex(", ((ObjectIndexSearchResult<c>.ReportDataItemIndex)this).item.identifier.Name, ")"),
			31 => string.Concat("ReportLayoutIndex(", ((ObjectIndexSearchResult<c>.ReportLayoutIndex)this).item.identifier.Name, ")"),
			32 => string.Concat("ReportLabelIndex(", ((ObjectIndexSearchResult<c>.ReportLabelIndex)this).item.identifier.Name, ")"),
			34 => string.Concat("ReportColumnIndex(", ((ObjectIndexSearchResult<c>.ReportColumnIndex)this).item.identifier.Name, ")"),
			33 => string.Concat("ReportChange(", ((ObjectIndexSearchResult<c>.ReportChangeIndex)this).item.Declaration.Identifier.Name, ")"),
			35 => string.Concat("QueryDataItemIndex(", ((ObjectIndexSearchResult<c>.QueryDataItemIndex)this).item.identifier.Name, ")"),
			36 => string.Concat("QueryColumnIndex(", ((ObjectIndexSearchResult<c>.QueryColumnIndex)this).item.identifier.Name, ")"),
			37 => string.Concat("QueryFilterIndex(", ((ObjectIndexSearchResult<c>.QueryFilterIndex)this).item.identifier.Name, ")"),
			38 => string.Concat("XmlPortTableElementIndex(", ((ObjectIndexSearchResult<c>.XmlPortTableElementIndex)this).item.identifier.Name, ")"),
			39 => string.Concat("XmlPortTextElementIndex(", ((ObjectIndexSearchResult<c>.XmlPortTextElementIndex)this).item.identifier.Name, ")"),
			40 => string.Concat("XmlPortFieldElementIndex(", ((ObjectIndexSearchResult<c>.XmlPortFieldElementIndex)this).item.identifier.Name, ")"),
			41 => string.Concat("XmlPortTextAttributeIndex(", ((ObjectIndexSearchResult<c>.XmlPortTextAttributeIndex)this).item.identifier.Name, ")"),
			42 => string.Concat("XmlPortFieldAttributeIndex(", ((ObjectIndexSearchResult<c>.XmlPortFieldAttributeIndex)this).item.identifier.Name, ")"),
			_ => string.Concat("ProcedureIndex(", ((ObjectIndexSearchResult<c>.ProcedureIndex)this).item.identifier.Name, ")"),
		};
	}
}
