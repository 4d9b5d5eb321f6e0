/*
 * Represents one search hit from an object index as a tagged value that holds a single node from
 * one of 31 kinds of index, all sharing the generic payload type c. Callers build a result through
 * a static New* factory, which wraps the given node in a nested case object, and then ask which
 * kind it is through the matching Is* property. Each Is* property compares Tag with the case
 * number given in the CompilationMapping attribute on its factory. That number is what FSharp.Core
 * reflection reads to treat this class as a union. The integer tag is set once, in the internal
 * constructor, and is read-only afterwards, so a result never changes its kind. Case numbers run
 * from 0 to 30 in declaration order, and each factory's attribute number and its Is* constant must
 * stay equal.
 */
using System.Diagnostics;
using Microsoft.FSharp.Core;
namespace Vallavan.Index.Snapshot;

[System.Serializable]
[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto, CharSet = System.Runtime.InteropServices.CharSet.Auto)]
[DebuggerDisplay("{__DebugDisplay(),nq}")]
[CompilationMapping(SourceConstructFlags.SumType)]
public abstract partial class ObjectIndexSearchResult<c> : System.IEquatable<ObjectIndexSearchResult<c>>, System.Collections.IStructuralEquatable
{
    /// <summary>
    /// Case discriminator behind the Is* checks, which expect values from 0 to 30. It is readonly,
    /// so it is fixed at construction, and internal, so only this assembly can read it directly. It
    /// is hidden from debugger views.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal readonly   int _tag;

    /// <summary>
    /// DynamicDependency keeps the fields, nested types and properties of the open generic type
    /// from being removed by trimming. Reflection that walks this type as a union finds its cases
    /// through exactly those members, so dropping the attribute can break it in trimmed builds.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.DynamicDependency(System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicNestedTypes | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicNestedTypes | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(ObjectIndexSearchResult<>))]
    [DebuggerNonUserCode]
    internal ObjectIndexSearchResult(int _tag)
    {
        // The constructor is internal, so no type outside the assembly can derive a new case. The
        // class is abstract, so a value always comes from one of the nested case types that the
        // factories create.
        this._tag = _tag;
    }

    /// <summary>
    /// Case 0. The factory returns the base type rather than the nested case type, so callers hold
    /// the union and not a specific case. This method passes item on without checking it, so any
    /// null handling is left to the case constructor.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
    [DebuggerNonUserCode]
    public static ObjectIndexSearchResult<c> NewProcedureIndex(ProcedureIndexNode<c> item) { return new ObjectIndexSearchResult<c>.ProcedureIndex(item); }
    /// <summary>
    /// This is an integer comparison on Tag rather than a type test. A value whose Tag is 0 answers
    /// true here and false on every other Is* property, because each property compares against a
    /// different constant.
    /// </summary>
    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsProcedureIndex {[DebuggerNonUserCode] get { return this.Tag == 0; } }

    /// <summary>
    /// Case 1. Its number is 1 in both this attribute and the IsEventIndex check below; the two
    /// must change together or the check will report the wrong kind.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.UnionCase, 1)]
    [DebuggerNonUserCode]
    public static ObjectIndexSearchResult<c> NewEventIndex(EventIndexNode<c> item) { return new ObjectIndexSearchResult<c>.EventIndex(item); }
    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsEventIndex {[DebuggerNonUserCode] get { return this.Tag == 1; } }

    /// <summary>
    /// Case 2. Like every factory, this makes a new case object on each call, so two calls with the
    /// same node give two separate instances.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.UnionCase, 2)]
    [DebuggerNonUserCode]
    public static ObjectIndexSearchResult<c> NewAnnotationIndex(AnnotationIndexNode<c> item) { return new ObjectIndexSearchResult<c>.AnnotationIndex(item); }
    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsAnnotationIndex {[DebuggerNonUserCode] get { return this.Tag == 2; } }

    /// <summary>
    /// Case 3. Factories can be called in any order and share no state; the only per-value state is
    /// the tag fixed at construction.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.UnionCase, 3)]
    [DebuggerNonUserCode]
    public static ObjectIndexSearchResult<c> NewTypeDefinitionIndex(TypeDefinitionIndexNode<c> item) { return new ObjectIndexSearchResult<c>.TypeDefinitionIndex(item); }
    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsTypeDefinitionIndex {[DebuggerNonUserCode] get { return this.Tag == 3; } }

    [CompilationMapping(SourceConstructFlags.UnionCase, 4)]
    [DebuggerNonUserCode]
    public static ObjectIndexSearchResult<c> NewReturnTypeIndex(ReturnTypeIndexNode<c> item) { return new ObjectIndexSearchResult<c>.ReturnTypeIndex(item); }
    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsReturnTypeIndex {[DebuggerNonUserCode] get { return this.Tag == 4; } }

    /// <summary>
    /// Case 5, which sits between the return-type and parameter cases at 4 and 6. Reordering these
    /// declarations without renumbering would change the number that reflection reports for each
    /// case.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.UnionCase, 5)]
    [DebuggerNonUserCode]
    public static ObjectIndexSearchResult<c> NewVariableIndex(VariableIndexNode<c> item) { return new ObjectIndexSearchResult<c>.VariableIndex(item); }
    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsVariableIndex {[DebuggerNonUserCode] get { return this.Tag == 5; } }

    /// <summary>
    /// Case 6. The parameter payload is kept separate from the variable payload at 5, so a caller
    /// testing IsVariableIndex never matches a parameter hit.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.UnionCase, 6)]
    [DebuggerNonUserCode]
    public static ObjectIndexSearchResult<c> NewParameterIndex(ParameterIndexNode<c> item) { return new ObjectIndexSearchResult<c>.ParameterIndex(item); }
    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsParameterIndex {[DebuggerNonUserCode] get { return this.Tag == 6; } }

    [CompilationMapping(SourceConstructFlags.UnionCase, 7)]
    [DebuggerNonUserCode]
    public static ObjectIndexSearchResult<c> NewPropertyIndex(PropertyIndexNode<c> item) { return new ObjectIndexSearchResult<c>.PropertyIndex(item); }
    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsPropertyIndex {[DebuggerNonUserCode] get { return this.Tag == 7; } }

    /// <summary>
    /// Case 8. Numbering continues with no gaps; the next case, table relation, takes 9.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.UnionCase, 8)]
    [DebuggerNonUserCode]
    public static ObjectIndexSearchResult<c> NewConditionIndex(ConditionIndexNode<c> item) { return new ObjectIndexSearchResult<c>.ConditionIndex(item); }
    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsConditionIndex {[DebuggerNonUserCode] get { return this.Tag == 8; } }

    /// <summary>
    /// Case 9. As with the other factories, the generic argument c flows through unchanged from the
    /// node type into the result type.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.UnionCase, 9)]
    [DebuggerNonUserCode]
    public static ObjectIndexSearchResult<c> NewTableRelationIndex(TableRelationIndexNode<c> item) { return new ObjectIndexSearchResult<c>.TableRelationIndex(item); }
    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsTableRelationIndex {[DebuggerNonUserCode] get { return this.Tag == 9; } }

    [CompilationMapping(SourceConstructFlags.UnionCase, 10)]
    [DebuggerNonUserCode]
    public static ObjectIndexSearchResult<c> NewTriggerIndex(TriggerIndexNode<c> item) { return new ObjectIndexSearchResult<c>.TriggerIndex(item); }
    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsTriggerIndex {[DebuggerNonUserCode] get { return this.Tag == 10; } }

    /// <summary>
    /// Case 11. The field, system field, field modification, field group and field group
    /// modification cases take numbers 11 to 15. Each has its own tag, so a field hit and a field
    /// modification hit are never confused by the Is* checks.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.UnionCase, 11)]
    [DebuggerNonUserCode]
    public static ObjectIndexSearchResult<c> NewFieldIndex(FieldIndexNode<c> item) { return new ObjectIndexSearchResult<c>.FieldIndex(item); }
    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsFieldIndex {[DebuggerNonUserCode] get { return this.Tag == 11; } }

    /// <summary>
    /// Case 12. It is kept apart from the ordinary field case at 11, so a caller that wants every
    /// field-like hit has to test both IsFieldIndex and IsSystemFieldIndex.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.UnionCase, 12)]
    [DebuggerNonUserCode]
    public static ObjectIndexSearchResult<c> NewSystemFieldIndex(SystemFieldIndexNode<c> item) { return new ObjectIndexSearchResult<c>.SystemFieldIndex(item); }
    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsSystemFieldIndex {[DebuggerNonUserCode] get { return this.Tag == 12; } }

    /// <summary>
    /// Case 13. It wraps a FieldModificationIndexNode, and only IsFieldModificationIndex is true
    /// for the result.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.UnionCase, 13)]
    [DebuggerNonUserCode]
    public static ObjectIndexSearchResult<c> NewFieldModificationIndex(FieldModificationIndexNode<c> item) { return new ObjectIndexSearchResult<c>.FieldModificationIndex(item); }
    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsFieldModificationIndex {[DebuggerNonUserCode] get { return this.Tag == 13; } }

    /// <summary>
    /// Case 14. The group case at 14 and its modification case at 15 follow the same pairing as
    /// fields at 11 and 13.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.UnionCase, 14)]
    [DebuggerNonUserCode]
    public static ObjectIndexSearchResult<c> NewFieldGroupIndex(FieldGroupIndexNode<c> item) { return new ObjectIndexSearchResult<c>.FieldGroupIndex(item); }
    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsFieldGroupIndex {[DebuggerNonUserCode] get { return this.Tag == 14; } }

    [CompilationMapping(SourceConstructFlags.UnionCase, 15)]
    [DebuggerNonUserCode]
    public static ObjectIndexSearchResult<c> NewFieldGroupModificationIndex(FieldGroupModificationIndexNode<c> item) { return new ObjectIndexSearchResult<c>.FieldGroupModificationIndex(item); }
    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsFieldGroupModificationIndex {[DebuggerNonUserCode] get { return this.Tag == 15; } }

    /// <summary>
    /// Case 16. Key nodes have their own tag instead of sharing one with fields.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.UnionCase, 16)]
    [DebuggerNonUserCode]
    public static ObjectIndexSearchResult<c> NewKeyIndex(KeyIndexNode<c> item) { return new ObjectIndexSearchResult<c>.KeyIndex(item); }
    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsKeyIndex {[DebuggerNonUserCode] get { return this.Tag == 16; } }

    [CompilationMapping(SourceConstructFlags.UnionCase, 17)]
    [DebuggerNonUserCode]
    public static ObjectIndexSearchResult<c> NewEnumValueIndex(EnumValueIndexNode<c> item) { return new ObjectIndexSearchResult<c>.EnumValueIndex(item); }
    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsEnumValueIndex {[DebuggerNonUserCode] get { return this.Tag == 17; } }

    /// <summary>
    /// Case 18. The assembly case at 18 and the type case at 19 are separate, so a type hit never
    /// answers true to IsDotNetAssemblyIndex.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.UnionCase, 18)]
    [DebuggerNonUserCode]
    public static ObjectIndexSearchResult<c> NewDotNetAssemblyIndex(DotNetAssemblyIndexNode<c> item) { return new ObjectIndexSearchResult<c>.DotNetAssemblyIndex(item); }
    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsDotNetAssemblyIndex {[DebuggerNonUserCode] get { return this.Tag == 18; } }

    [CompilationMapping(SourceConstructFlags.UnionCase, 19)]
    [DebuggerNonUserCode]
    public static ObjectIndexSearchResult<c> NewDotNetTypeIndex(DotNetTypeIndexNode<c> item) { return new ObjectIndexSearchResult<c>.DotNetTypeIndex(item); }
    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsDotNetTypeIndex {[DebuggerNonUserCode] get { return this.Tag == 19; } }

    /// <summary>
    /// Case 20. From 20 to 27 the cases come in pairs: a base node and its change node, for page
    /// controls, page actions, page views and analysis views. The base node takes the even number
    /// and the change node the odd one.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.UnionCase, 20)]
    [DebuggerNonUserCode]
    public static ObjectIndexSearchResult<c> NewPageControlIndex(PageControlIndexNode<c> item) { return new ObjectIndexSearchResult<c>.PageControlIndex(item); }
    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsPageControlIndex {[DebuggerNonUserCode] get { return this.Tag == 20; } }

    [CompilationMapping(SourceConstructFlags.UnionCase, 21)]
    [DebuggerNonUserCode]
    public static ObjectIndexSearchResult<c> NewPageControlChangeIndex(PageControlChangeIndexNode<c> item) { return new ObjectIndexSearchResult<c>.PageControlChangeIndex(item); }
    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsPageControlChangeIndex {[DebuggerNonUserCode] get { return this.Tag == 21; } }

    /// <summary>
    /// Case 22. It pairs with the change case at 23; the two are created by separate factories and
    /// tested by separate properties.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.UnionCase, 22)]
    [DebuggerNonUserCode]
    public static ObjectIndexSearchResult<c> NewPageActionIndex(PageActionIndexNode<c> item) { return new ObjectIndexSearchResult<c>.PageActionIndex(item); }
    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsPageActionIndex {[DebuggerNonUserCode] get { return this.Tag == 22; } }

    [CompilationMapping(SourceConstructFlags.UnionCase, 23)]
    [DebuggerNonUserCode]
    public static ObjectIndexSearchResult<c> NewPageActionChangeIndex(PageActionChangeIndexNode<c> item) { return new ObjectIndexSearchResult<c>.PageActionChangeIndex(item); }
    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsPageActionChangeIndex {[DebuggerNonUserCode] get { return this.Tag == 23; } }

    /// <summary>
    /// Case 24. Its change case follows at 25, keeping the even-base, odd-change pattern that
    /// starts at 20.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.UnionCase, 24)]
    [DebuggerNonUserCode]
    public static ObjectIndexSearchResult<c> NewPageViewIndex(PageViewIndexNode<c> item) { return new ObjectIndexSearchResult<c>.PageViewIndex(item); }
    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsPageViewIndex {[DebuggerNonUserCode] get { return this.Tag == 24; } }

    [CompilationMapping(SourceConstructFlags.UnionCase, 25)]
    [DebuggerNonUserCode]
    public static ObjectIndexSearchResult<c> NewPageViewChangeIndex(PageViewChangeIndexNode<c> item) { return new ObjectIndexSearchResult<c>.PageViewChangeIndex(item); }
    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsPageViewChangeIndex {[DebuggerNonUserCode] get { return this.Tag == 25; } }

    /// <summary>
    /// Case 26, the last base-and-change pair with 27. Code that branches on these numbers has to
    /// treat each member of a pair as its own kind.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.UnionCase, 26)]
    [DebuggerNonUserCode]
    public static ObjectIndexSearchResult<c> NewAnalysisViewIndex(AnalysisViewIndexNode<c> item) { return new ObjectIndexSearchResult<c>.AnalysisViewIndex(item); }
    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsAnalysisViewIndex {[DebuggerNonUserCode] get { return this.Tag == 26; } }

    [CompilationMapping(SourceConstructFlags.UnionCase, 27)]
    [DebuggerNonUserCode]
    public static ObjectIndexSearchResult<c> NewAnalysisViewChangeIndex(AnalysisViewChangeIndexNode<c> item) { return new ObjectIndexSearchResult<c>.AnalysisViewChangeIndex(item); }
    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsAnalysisViewChangeIndex {[DebuggerNonUserCode] get { return this.Tag == 27; } }

    /// <summary>
    /// Case 28. The request page case at 28 and the report extension request page case at 29 are
    /// distinct, so each needs its own check.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.UnionCase, 28)]
    [DebuggerNonUserCode]
    public static ObjectIndexSearchResult<c> NewRequestPageIndex(RequestPageIndexNode<c> item) { return new ObjectIndexSearchResult<c>.RequestPageIndex(item); }
    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsRequestPageIndex {[DebuggerNonUserCode] get { return this.Tag == 28; } }

    /// <summary>
    /// Case 29. It wraps the report extension form of the request page node and has a tag of its
    /// own.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.UnionCase, 29)]
    [DebuggerNonUserCode]
    public static ObjectIndexSearchResult<c> NewReportExtensionRequestPageIndex(ReportExtensionRequestPageIndexNode<c> item) { return new ObjectIndexSearchResult<c>.ReportExtensionRequestPageIndex(item); }
    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsReportExtensionRequestPageIndex {[DebuggerNonUserCode] get { return this.Tag == 29; } }

    /// <summary>
    /// Case 30 is the highest number in use. A new case has to take 31, with the same number in its
    /// attribute and its Is* constant, so that existing numbers and the results of their Is* checks
    /// stay as they are.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.UnionCase, 30)]
    [DebuggerNonUserCode]
    public static ObjectIndexSearchResult<c> NewReportDataItemIndex(ReportDataItemIndexNode<c> item) { return new ObjectIndexSearchResult<c>.ReportDataItemIndex(item); }
    /// <summary>
    /// Only a result made by NewReportDataItemIndex is expected to give true here, because no other
    /// factory shown uses 30.
    /// </summary>
    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsReportDataItemIndex {[DebuggerNonUserCode] get { return this.Tag == 30; } }
}
