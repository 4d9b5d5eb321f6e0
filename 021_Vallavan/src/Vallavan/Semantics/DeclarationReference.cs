/*
 * Models what a resolved name points to as a closed set of cases: an abstract base carrying an
 * integer tag, one sealed nested class per case holding that case's data, a static New… factory
 * and an Is… test per case. Equality and hashing work case by case through FSharp.Core's generic
 * comparers. The tag is compared first, and the fields are then compared in declaration order. On
 * top of that, Globalize and Localize move a reference between its form inside an object and its
 * form wrapped with the declaring object. IsEquivalentTo compares wrapped references made through
 * different objects, using a WorkspaceSymbolIndex to map each object to its symbol and basis
 * symbol.
 */
using System;
using System.Collections;
using System.Collections.Immutable;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Vallavan.Index.Symbol;
using Vallavan.Syntax;
using Vallavan.Workspace;

namespace Vallavan.Semantics;

/// <summary>
/// What a name resolves to: a declaration in an object (a variable, a procedure, a field, a control, ...), an object, a namespace, a data type or a built-in function. References made from another object are wrapped in <see cref="ExternalReference"/> with the declaring object.
/// </summary>
[Serializable]
[CompilationMapping(SourceConstructFlags.SumType)]
public abstract partial class DeclarationReference : IEquatable<DeclarationReference>, IStructuralEquatable
{
    /// <summary>
    /// Each constant equals the number that the matching case class passes to the base constructor
    /// and the number that its Is… property tests. The numbers are not contiguous: no case uses 40,
    /// 41, 43 to 48 or 50. A tag therefore cannot serve as a dense index running from zero to the
    /// number of cases. Adding a case means choosing an unused number and using it in all three
    /// places.
    /// </summary>
    public static class Tags
    {
        public const int VariableDeclarationReference = 0;
        public const int ParameterDeclarationReference = 1;
        public const int ReturnDeclarationReference = 2;
        public const int RootTypeContextReference = 3;
        public const int TypeContextReference = 4;
        public const int ProcedureDeclarationReference = 5;
        public const int ConstantReference = 6;
        public const int FieldDeclarationReference = 7;
        public const int SystemFieldDeclarationReference = 8;
        public const int NativeConstantReference = 9;
        public const int FieldModificationDeclarationReference = 10;
        public const int KeyDeclarationReference = 11;
        public const int DotNetTypeDeclarationReference = 12;
        public const int InterfaceTypeReference = 13;
        public const int ReportTypeReference = 14;
        public const int BuiltInFunctionDeclarationReference = 15;
        public const int DataTypeDeclarationReference = 16;
        public const int EnumValueDeclarationReference = 17;
        public const int TriggerDeclarationReference = 18;
        public const int EventDeclarationReference = 19;
        public const int PageControlDeclarationReference = 20;
        public const int PageControlChangeDeclarationReference = 21;
        public const int PageActionDeclarationReference = 22;
        public const int PageActionChangeDeclarationReference = 23;
        public const int PageViewDeclarationReference = 24;
        public const int PageViewChangeDeclarationReference = 25;
        public const int AnalysisViewDeclarationReference = 26;
        public const int AnalysisViewChangeDeclarationReference = 27;
        public const int RequestPageDeclarationReference = 28;
        public const int ReportDataItemDeclarationReference = 29;
        public const int ReportColumnDeclarationReference = 30;
        public const int ReportModifyElementDeclarationReference = 31;
        public const int QueryDataItemDeclarationReference = 32;
        public const int QueryColumnDeclarationReference = 33;
        public const int QueryFilterDeclarationReference = 34;
        public const int XmlPortTableElementDeclarationReference = 35;
        public const int XmlPortTextElementDeclarationReference = 36;
        public const int XmlPortFieldElementDeclarationReference = 37;
        public const int XmlPortTextAttributeDeclarationReference = 38;
        public const int XmlPortFieldAttributeDeclarationReference = 39;
        public const int DataTypeBuiltInFunctionDeclarationReference = 42;
        public const int PageDataReference = 49;
        public const int ExternalReference = 51;
        public const int ObjectReference = 52;
        public const int NamespaceReference = 53;
        public const int ErrorReference = 54;
    }

    /// <summary>
    /// Set once by the base constructor and never changed. Equals compares the tags before it casts
    /// the other value to this instance's class. Every tag must therefore belong to exactly one
    /// case class. If two classes shared a number, that cast would throw InvalidCastException
    /// instead of returning false.
    /// </summary>
    internal readonly int _tag;

    /// <summary>
    /// Internal, so only this assembly can add cases. Every case is one of the sealed nested
    /// classes below, and each one passes its own fixed tag here.
    /// </summary>
    internal DeclarationReference(int tag) => _tag = tag;

    /// <summary>
    /// Lets callers switch on a number rather than on a type. For example,
    /// NewFieldDeclarationReference(x).Tag is 7, the same as Tags.FieldDeclarationReference.
    /// </summary>
    public int Tag => _tag;

    /// <summary>
    /// Each factory returns the base type and allocates a new instance every time. No factory
    /// checks its arguments, so a null item is stored as given. A null item later reaches the
    /// comparers in Equals and GetHashCode as a null.
    /// </summary>
    public static DeclarationReference NewVariableDeclarationReference(TypedIdentifier item1, VariableScope item2) => new VariableDeclarationReference(item1, item2);
    public bool IsVariableDeclarationReference => _tag == 0;

    public static DeclarationReference NewParameterDeclarationReference(TypedIdentifier item1, ParameterEvaluation item2) => new ParameterDeclarationReference(item1, item2);
    public bool IsParameterDeclarationReference => _tag == 1;

    public static DeclarationReference NewReturnDeclarationReference(TypedIdentifier item1, ReturnKind item2) => new ReturnDeclarationReference(item1, item2);
    public bool IsReturnDeclarationReference => _tag == 2;

    /// <summary>
    /// Tags 3 and 4 have no factory, because those cases carry no data. Callers use
    /// RootTypeContextReference.Instance and TypeContextReference.Instance instead. Equality would
    /// still hold between two separate instances, because Equals falls to its default branch for
    /// these tags and returns true.
    /// </summary>
    public bool IsRootTypeContextReference => _tag == 3;

    public bool IsTypeContextReference => _tag == 4;

    /// <summary>
    /// A procedure is identified by a six-part tuple: annotations, scope, name, parameters,
    /// optional return type and positions. Equality and hashing treat the whole tuple as one value,
    /// so all six parts must agree for two procedure references to be equal. TryGetIdentifier reads
    /// the name from Item3.
    /// </summary>
    public static DeclarationReference NewProcedureDeclarationReference(Tuple<FSharpList<Annotation>, ProcedureScope, Identifier, ParameterDeclaration, FSharpOption<ReturnType>, ImmutableArray<Position>> item) => new ProcedureDeclarationReference(item);
    public bool IsProcedureDeclarationReference => _tag == 5;

    public static DeclarationReference NewConstantReference(Identifier item) => new ConstantReference(item);
    public bool IsConstantReference => _tag == 6;

    public static DeclarationReference NewFieldDeclarationReference(TypedIdentifier item) => new FieldDeclarationReference(item);
    public bool IsFieldDeclarationReference => _tag == 7;

    public static DeclarationReference NewSystemFieldDeclarationReference(SystemField item) => new SystemFieldDeclarationReference(item);
    public bool IsSystemFieldDeclarationReference => _tag == 8;

    public static DeclarationReference NewNativeConstantReference(Identifier item) => new NativeConstantReference(item);
    public bool IsNativeConstantReference => _tag == 9;

    public static DeclarationReference NewFieldModificationDeclarationReference(Identifier item) => new FieldModificationDeclarationReference(item);
    public bool IsFieldModificationDeclarationReference => _tag == 10;

    public static DeclarationReference NewKeyDeclarationReference(Identifier item) => new KeyDeclarationReference(item);
    public bool IsKeyDeclarationReference => _tag == 11;

    /// <summary>
    /// The second and third identifiers are F# options, so an absent one is stored as null. All
    /// three parts take part in equality and hashing.
    /// </summary>
    public static DeclarationReference NewDotNetTypeDeclarationReference(Identifier item1, FSharpOption<Identifier> item2, FSharpOption<Identifier> item3) => new DotNetTypeDeclarationReference(item1, item2, item3);
    public bool IsDotNetTypeDeclarationReference => _tag == 12;

    public static DeclarationReference NewInterfaceTypeReference(QualifiedObjectReference item) => new InterfaceTypeReference(item);
    public bool IsInterfaceTypeReference => _tag == 13;

    public static DeclarationReference NewReportTypeReference(QualifiedObjectReference item) => new ReportTypeReference(item);
    public bool IsReportTypeReference => _tag == 14;

    /// <summary>
    /// The scope is optional. A built-in function with no scope and one with a scope compare
    /// unequal even when the names match.
    /// </summary>
    public static DeclarationReference NewBuiltInFunctionDeclarationReference(Identifier item1, FSharpOption<ScopeModule.Scope> item2) => new BuiltInFunctionDeclarationReference(item1, item2);
    public bool IsBuiltInFunctionDeclarationReference => _tag == 15;

    /// <summary>
    /// Unlike the other optional fields, the qualified name is an FSharpValueOption, which is a
    /// struct. Item2 is therefore never null; an absent name is ValueNone.
    /// </summary>
    public static DeclarationReference NewDataTypeDeclarationReference(DataType item1, FSharpValueOption<QualifiedName> item2) => new DataTypeDeclarationReference(item1, item2);
    public bool IsDataTypeDeclarationReference => _tag == 16;

    public static DeclarationReference NewEnumValueDeclarationReference(Identifier item) => new EnumValueDeclarationReference(item);
    public bool IsEnumValueDeclarationReference => _tag == 17;

    public static DeclarationReference NewTriggerDeclarationReference(TriggerType item1, Identifier item2) => new TriggerDeclarationReference(item1, item2);
    public bool IsTriggerDeclarationReference => _tag == 18;

    public static DeclarationReference NewEventDeclarationReference(Identifier item) => new EventDeclarationReference(item);
    public bool IsEventDeclarationReference => _tag == 19;

    public static DeclarationReference NewPageControlDeclarationReference(PageControlNode item) => new PageControlDeclarationReference(item);
    public bool IsPageControlDeclarationReference => _tag == 20;

    public static DeclarationReference NewPageControlChangeDeclarationReference(PageControlOrAreaNode item) => new PageControlChangeDeclarationReference(item);
    public bool IsPageControlChangeDeclarationReference => _tag == 21;

    public static DeclarationReference NewPageActionDeclarationReference(Identifier item) => new PageActionDeclarationReference(item);
    public bool IsPageActionDeclarationReference => _tag == 22;

    public static DeclarationReference NewPageActionChangeDeclarationReference(PageActionOrAreaNode item) => new PageActionChangeDeclarationReference(item);
    public bool IsPageActionChangeDeclarationReference => _tag == 23;

    public static DeclarationReference NewPageViewDeclarationReference(Identifier item) => new PageViewDeclarationReference(item);
    public bool IsPageViewDeclarationReference => _tag == 24;

    public static DeclarationReference NewPageViewChangeDeclarationReference(Identifier item) => new PageViewChangeDeclarationReference(item);
    public bool IsPageViewChangeDeclarationReference => _tag == 25;

    public static DeclarationReference NewAnalysisViewDeclarationReference(Identifier item) => new AnalysisViewDeclarationReference(item);
    public bool IsAnalysisViewDeclarationReference => _tag == 26;

    public static DeclarationReference NewAnalysisViewChangeDeclarationReference(Identifier item) => new AnalysisViewChangeDeclarationReference(item);
    public bool IsAnalysisViewChangeDeclarationReference => _tag == 27;

    public static DeclarationReference NewRequestPageDeclarationReference(Identifier item) => new RequestPageDeclarationReference(item);
    public bool IsRequestPageDeclarationReference => _tag == 28;

    public static DeclarationReference NewReportDataItemDeclarationReference(TypedIdentifier item) => new ReportDataItemDeclarationReference(item);
    public bool IsReportDataItemDeclarationReference => _tag == 29;

    public static DeclarationReference NewReportColumnDeclarationReference(Identifier item) => new ReportColumnDeclarationReference(item);
    public bool IsReportColumnDeclarationReference => _tag == 30;

    public static DeclarationReference NewReportModifyElementDeclarationReference(Identifier item) => new ReportModifyElementDeclarationReference(item);
    public bool IsReportModifyElementDeclarationReference => _tag == 31;

    public static DeclarationReference NewQueryDataItemDeclarationReference(TypedIdentifier item) => new QueryDataItemDeclarationReference(item);
    public bool IsQueryDataItemDeclarationReference => _tag == 32;

    /// <summary>
    /// The query column case is the widest, with five fields: a name, an optional object reference,
    /// an int, an optional identifier and an optional string. Equals and GetHashCode visit all five
    /// in this order.
    /// </summary>
    public static DeclarationReference NewQueryColumnDeclarationReference(Identifier item1, FSharpOption<Vallavan.Syntax.ObjectReference> item2, int item3, FSharpOption<Identifier> item4, FSharpOption<string> item5) => new QueryColumnDeclarationReference(item1, item2, item3, item4, item5);
    public bool IsQueryColumnDeclarationReference => _tag == 33;

    public static DeclarationReference NewQueryFilterDeclarationReference(Identifier item) => new QueryFilterDeclarationReference(item);
    public bool IsQueryFilterDeclarationReference => _tag == 34;

    public static DeclarationReference NewXmlPortTableElementDeclarationReference(TypedIdentifier item) => new XmlPortTableElementDeclarationReference(item);
    public bool IsXmlPortTableElementDeclarationReference => _tag == 35;

    public static DeclarationReference NewXmlPortTextElementDeclarationReference(Identifier item) => new XmlPortTextElementDeclarationReference(item);
    public bool IsXmlPortTextElementDeclarationReference => _tag == 36;

    public static DeclarationReference NewXmlPortFieldElementDeclarationReference(Identifier item) => new XmlPortFieldElementDeclarationReference(item);
    public bool IsXmlPortFieldElementDeclarationReference => _tag == 37;

    public static DeclarationReference NewXmlPortTextAttributeDeclarationReference(Identifier item) => new XmlPortTextAttributeDeclarationReference(item);
    public bool IsXmlPortTextAttributeDeclarationReference => _tag == 38;

    public static DeclarationReference NewXmlPortFieldAttributeDeclarationReference(Identifier item) => new XmlPortFieldAttributeDeclarationReference(item);
    public bool IsXmlPortFieldAttributeDeclarationReference => _tag == 39;

    public static DeclarationReference NewDataTypeBuiltInFunctionDeclarationReference(DataType item1, Identifier item2) => new DataTypeBuiltInFunctionDeclarationReference(item1, item2);
    public bool IsDataTypeBuiltInFunctionDeclarationReference => _tag == 42;

    public static DeclarationReference NewPageDataReference(QualifiedObjectReference item) => new PageDataReference(item);
    public bool IsPageDataReference => _tag == 49;

    /// <summary>
    /// Pairs the object a declaration lives in with the local reference. The factory itself accepts
    /// any inner reference, including another ExternalReference. Globalize never adds a second
    /// wrapper, and Localize strips wrappers to any depth.
    /// </summary>
    public static DeclarationReference NewExternalReference(QualifiedObjectReference item1, DeclarationReference item2) => new ExternalReference(item1, item2);
    public bool IsExternalReference => _tag == 51;

    public static DeclarationReference NewObjectReference(QualifiedObjectReference item) => new ObjectReference(item);
    public bool IsObjectReference => _tag == 52;

    /// <summary>
    /// Carries the object type together with the qualified name. Namespaces of different object
    /// types therefore compare unequal even when the names match.
    /// </summary>
    public static DeclarationReference NewNamespaceReference(ObjectType item1, QualifiedName item2) => new NamespaceReference(item1, item2);
    public bool IsNamespaceReference => _tag == 53;

    /// <summary>
    /// Records why resolution failed. IsResolvable is false for such a reference, also when it is
    /// wrapped, and Globalize returns it unwrapped.
    /// </summary>
    public static DeclarationReference NewErrorReference(UnresolvedReason item) => new ErrorReference(item);
    public bool IsErrorReference => _tag == 54;

    /// <summary>
    /// SerializableAttribute is not inherited by derived classes. Each case class therefore needs
    /// its own attribute to be serializable.
    /// </summary>
    [Serializable]
    public sealed class VariableDeclarationReference : DeclarationReference
    {
        /// <summary>
        /// The fields are internal and readonly, so Equals, GetHashCode and the helpers at the end
        /// of the base read them directly. The public Item properties only expose them.
        /// </summary>
        internal readonly TypedIdentifier item1;
        internal readonly VariableScope item2;
        /// <summary>
        /// Every case constructor hard-codes its tag; here it is 0, matching
        /// Tags.VariableDeclarationReference and IsVariableDeclarationReference.
        /// </summary>
        internal VariableDeclarationReference(TypedIdentifier item1, VariableScope item2) : base(0)
        {
            this.item1 = item1;
            this.item2 = item2;
        }
        public TypedIdentifier Item1 => item1;
        public VariableScope Item2 => item2;
    }

    [Serializable]
    public sealed class ParameterDeclarationReference : DeclarationReference
    {
        internal readonly TypedIdentifier item1;
        internal readonly ParameterEvaluation item2;
        internal ParameterDeclarationReference(TypedIdentifier item1, ParameterEvaluation item2) : base(1)
        {
            this.item1 = item1;
            this.item2 = item2;
        }
        public TypedIdentifier Item1 => item1;
        public ParameterEvaluation Item2 => item2;
    }

    [Serializable]
    public sealed class ReturnDeclarationReference : DeclarationReference
    {
        internal readonly TypedIdentifier item1;
        internal readonly ReturnKind item2;
        internal ReturnDeclarationReference(TypedIdentifier item1, ReturnKind item2) : base(2)
        {
            this.item1 = item1;
            this.item2 = item2;
        }
        public TypedIdentifier Item1 => item1;
        public ReturnKind Item2 => item2;
    }

    [Serializable]
    public sealed class RootTypeContextReference : DeclarationReference
    {
        internal RootTypeContextReference() : base(3)
        {
        }
        /// <summary>
        /// The shared instance used for tag 3. The constructor is internal, so code outside this
        /// assembly can only obtain this one object.
        /// </summary>
        public static readonly RootTypeContextReference Instance = new RootTypeContextReference();
    }

    [Serializable]
    public sealed class TypeContextReference : DeclarationReference
    {
        internal TypeContextReference() : base(4)
        {
        }
        /// <summary>
        /// The shared instance used for tag 4. It is created once when the class is first used.
        /// </summary>
        public static readonly TypeContextReference Instance = new TypeContextReference();
    }

    [Serializable]
    public sealed class ProcedureDeclarationReference : DeclarationReference
    {
        /// <summary>
        /// The tuple is stored as one object. Equals and GetHashCode pass it whole to the
        /// FSharp.Core comparers rather than comparing its parts one by one.
        /// </summary>
        internal readonly Tuple<FSharpList<Annotation>, ProcedureScope, Identifier, ParameterDeclaration, FSharpOption<ReturnType>, ImmutableArray<Position>> item;
        internal ProcedureDeclarationReference(Tuple<FSharpList<Annotation>, ProcedureScope, Identifier, ParameterDeclaration, FSharpOption<ReturnType>, ImmutableArray<Position>> item) : base(5)
        {
            this.item = item;
        }
        public Tuple<FSharpList<Annotation>, ProcedureScope, Identifier, ParameterDeclaration, FSharpOption<ReturnType>, ImmutableArray<Position>> Item => item;
    }

    [Serializable]
    public sealed class ConstantReference : DeclarationReference
    {
        internal readonly Identifier item;
        internal ConstantReference(Identifier item) : base(6)
        {
            this.item = item;
        }
        public Identifier Item => item;
    }

    [Serializable]
    public sealed class FieldDeclarationReference : DeclarationReference
    {
        internal readonly TypedIdentifier item;
        internal FieldDeclarationReference(TypedIdentifier item) : base(7)
        {
            this.item = item;
        }
        public TypedIdentifier Item => item;
    }

    [Serializable]
    public sealed class SystemFieldDeclarationReference : DeclarationReference
    {
        internal readonly SystemField item;
        internal SystemFieldDeclarationReference(SystemField item) : base(8)
        {
            this.item = item;
        }
        public SystemField Item => item;
    }

    [Serializable]
    public sealed class NativeConstantReference : DeclarationReference
    {
        internal readonly Identifier item;
        internal NativeConstantReference(Identifier item) : base(9)
        {
            this.item = item;
        }
        public Identifier Item => item;
    }

    [Serializable]
    public sealed class FieldModificationDeclarationReference : DeclarationReference
    {
        internal readonly Identifier item;
        internal FieldModificationDeclarationReference(Identifier item) : base(10)
        {
            this.item = item;
        }
        public Identifier Item => item;
    }

    [Serializable]
    public sealed class KeyDeclarationReference : DeclarationReference
    {
        internal readonly Identifier item;
        internal KeyDeclarationReference(Identifier item) : base(11)
        {
            this.item = item;
        }
        public Identifier Item => item;
    }

    [Serializable]
    public sealed class DotNetTypeDeclarationReference : DeclarationReference
    {
        internal readonly Identifier item1;
        internal readonly FSharpOption<Identifier> item2;
        internal readonly FSharpOption<Identifier> item3;
        internal DotNetTypeDeclarationReference(Identifier item1, FSharpOption<Identifier> item2, FSharpOption<Identifier> item3) : base(12)
        {
            this.item1 = item1;
            this.item2 = item2;
            this.item3 = item3;
        }
        public Identifier Item1 => item1;
        public FSharpOption<Identifier> Item2 => item2;
        public FSharpOption<Identifier> Item3 => item3;
    }

    [Serializable]
    public sealed class InterfaceTypeReference : DeclarationReference
    {
        internal readonly QualifiedObjectReference item;
        internal InterfaceTypeReference(QualifiedObjectReference item) : base(13)
        {
            this.item = item;
        }
        public QualifiedObjectReference Item => item;
    }

    [Serializable]
    public sealed class ReportTypeReference : DeclarationReference
    {
        internal readonly QualifiedObjectReference item;
        internal ReportTypeReference(QualifiedObjectReference item) : base(14)
        {
            this.item = item;
        }
        public QualifiedObjectReference Item => item;
    }

    [Serializable]
    public sealed class BuiltInFunctionDeclarationReference : DeclarationReference
    {
        internal readonly Identifier item1;
        internal readonly FSharpOption<ScopeModule.Scope> item2;
        internal BuiltInFunctionDeclarationReference(Identifier item1, FSharpOption<ScopeModule.Scope> item2) : base(15)
        {
            this.item1 = item1;
            this.item2 = item2;
        }
        public Identifier Item1 => item1;
        public FSharpOption<ScopeModule.Scope> Item2 => item2;
    }

    [Serializable]
    public sealed class DataTypeDeclarationReference : DeclarationReference
    {
        internal readonly DataType item1;
        internal readonly FSharpValueOption<QualifiedName> item2;
        internal DataTypeDeclarationReference(DataType item1, FSharpValueOption<QualifiedName> item2) : base(16)
        {
            this.item1 = item1;
            this.item2 = item2;
        }
        public DataType Item1 => item1;
        public FSharpValueOption<QualifiedName> Item2 => item2;
    }

    [Serializable]
    public sealed class EnumValueDeclarationReference : DeclarationReference
    {
        internal readonly Identifier item;
        internal EnumValueDeclarationReference(Identifier item) : base(17)
        {
            this.item = item;
        }
        public Identifier Item => item;
    }

    [Serializable]
    public sealed class TriggerDeclarationReference : DeclarationReference
    {
        internal readonly TriggerType item1;
        internal readonly Identifier item2;
        internal TriggerDeclarationReference(TriggerType item1, Identifier item2) : base(18)
        {
            this.item1 = item1;
            this.item2 = item2;
        }
        public TriggerType Item1 => item1;
        public Identifier Item2 => item2;
    }

    [Serializable]
    public sealed class EventDeclarationReference : DeclarationReference
    {
        internal readonly Identifier item;
        internal EventDeclarationReference(Identifier item) : base(19)
        {
            this.item = item;
        }
        public Identifier Item => item;
    }

    [Serializable]
    public sealed class PageControlDeclarationReference : DeclarationReference
    {
        internal readonly PageControlNode item;
        internal PageControlDeclarationReference(PageControlNode item) : base(20)
        {
            this.item = item;
        }
        public PageControlNode Item => item;
    }

    [Serializable]
    public sealed class PageControlChangeDeclarationReference : DeclarationReference
    {
        internal readonly PageControlOrAreaNode item;
        internal PageControlChangeDeclarationReference(PageControlOrAreaNode item) : base(21)
        {
            this.item = item;
        }
        public PageControlOrAreaNode Item => item;
    }

    [Serializable]
    public sealed class PageActionDeclarationReference : DeclarationReference
    {
        internal readonly Identifier item;
        internal PageActionDeclarationReference(Identifier item) : base(22)
        {
            this.item = item;
        }
        public Identifier Item => item;
    }

    [Serializable]
    public sealed class PageActionChangeDeclarationReference : DeclarationReference
    {
        internal readonly PageActionOrAreaNode item;
        internal PageActionChangeDeclarationReference(PageActionOrAreaNode item) : base(23)
        {
            this.item = item;
        }
        public PageActionOrAreaNode Item => item;
    }

    [Serializable]
    public sealed class PageViewDeclarationReference : DeclarationReference
    {
        internal readonly Identifier item;
        internal PageViewDeclarationReference(Identifier item) : base(24)
        {
            this.item = item;
        }
        public Identifier Item => item;
    }

    [Serializable]
    public sealed class PageViewChangeDeclarationReference : DeclarationReference
    {
        internal readonly Identifier item;
        internal PageViewChangeDeclarationReference(Identifier item) : base(25)
        {
            this.item = item;
        }
        public Identifier Item => item;
    }

    [Serializable]
    public sealed class AnalysisViewDeclarationReference : DeclarationReference
    {
        internal readonly Identifier item;
        internal AnalysisViewDeclarationReference(Identifier item) : base(26)
        {
            this.item = item;
        }
        public Identifier Item => item;
    }

    [Serializable]
    public sealed class AnalysisViewChangeDeclarationReference : DeclarationReference
    {
        internal readonly Identifier item;
        internal AnalysisViewChangeDeclarationReference(Identifier item) : base(27)
        {
            this.item = item;
        }
        public Identifier Item => item;
    }

    [Serializable]
    public sealed class RequestPageDeclarationReference : DeclarationReference
    {
        internal readonly Identifier item;
        internal RequestPageDeclarationReference(Identifier item) : base(28)
        {
            this.item = item;
        }
        public Identifier Item => item;
    }

    [Serializable]
    public sealed class ReportDataItemDeclarationReference : DeclarationReference
    {
        internal readonly TypedIdentifier item;
        internal ReportDataItemDeclarationReference(TypedIdentifier item) : base(29)
        {
            this.item = item;
        }
        public TypedIdentifier Item => item;
    }

    [Serializable]
    public sealed class ReportColumnDeclarationReference : DeclarationReference
    {
        internal readonly Identifier item;
        internal ReportColumnDeclarationReference(Identifier item) : base(30)
        {
            this.item = item;
        }
        public Identifier Item => item;
    }

    [Serializable]
    public sealed class ReportModifyElementDeclarationReference : DeclarationReference
    {
        internal readonly Identifier item;
        internal ReportModifyElementDeclarationReference(Identifier item) : base(31)
        {
            this.item = item;
        }
        public Identifier Item => item;
    }

    [Serializable]
    public sealed class QueryDataItemDeclarationReference : DeclarationReference
    {
        internal readonly TypedIdentifier item;
        internal QueryDataItemDeclarationReference(TypedIdentifier item) : base(32)
        {
            this.item = item;
        }
        public TypedIdentifier Item => item;
    }

    [Serializable]
    public sealed class QueryColumnDeclarationReference : DeclarationReference
    {
        internal readonly Identifier item1;
        internal readonly FSharpOption<Vallavan.Syntax.ObjectReference> item2;
        internal readonly int item3;
        internal readonly FSharpOption<Identifier> item4;
        internal readonly FSharpOption<string> item5;
        internal QueryColumnDeclarationReference(Identifier item1, FSharpOption<Vallavan.Syntax.ObjectReference> item2, int item3, FSharpOption<Identifier> item4, FSharpOption<string> item5) : base(33)
        {
            this.item1 = item1;
            this.item2 = item2;
            this.item3 = item3;
            this.item4 = item4;
            this.item5 = item5;
        }
        public Identifier Item1 => item1;
        public FSharpOption<Vallavan.Syntax.ObjectReference> Item2 => item2;
        public int Item3 => item3;
        public FSharpOption<Identifier> Item4 => item4;
        public FSharpOption<string> Item5 => item5;
    }

    [Serializable]
    public sealed class QueryFilterDeclarationReference : DeclarationReference
    {
        internal readonly Identifier item;
        internal QueryFilterDeclarationReference(Identifier item) : base(34)
        {
            this.item = item;
        }
        public Identifier Item => item;
    }

    [Serializable]
    public sealed class XmlPortTableElementDeclarationReference : DeclarationReference
    {
        internal readonly TypedIdentifier item;
        internal XmlPortTableElementDeclarationReference(TypedIdentifier item) : base(35)
        {
            this.item = item;
        }
        public TypedIdentifier Item => item;
    }

    [Serializable]
    public sealed class XmlPortTextElementDeclarationReference : DeclarationReference
    {
        internal readonly Identifier item;
        internal XmlPortTextElementDeclarationReference(Identifier item) : base(36)
        {
            this.item = item;
        }
        public Identifier Item => item;
    }

    [Serializable]
    public sealed class XmlPortFieldElementDeclarationReference : DeclarationReference
    {
        internal readonly Identifier item;
        internal XmlPortFieldElementDeclarationReference(Identifier item) : base(37)
        {
            this.item = item;
        }
        public Identifier Item => item;
    }

    [Serializable]
    public sealed class XmlPortTextAttributeDeclarationReference : DeclarationReference
    {
        internal readonly Identifier item;
        internal XmlPortTextAttributeDeclarationReference(Identifier item) : base(38)
        {
            this.item = item;
        }
        public Identifier Item => item;
    }

    [Serializable]
    public sealed class XmlPortFieldAttributeDeclarationReference : DeclarationReference
    {
        internal readonly Identifier item;
        internal XmlPortFieldAttributeDeclarationReference(Identifier item) : base(39)
        {
            this.item = item;
        }
        public Identifier Item => item;
    }

    [Serializable]
    public sealed class DataTypeBuiltInFunctionDeclarationReference : DeclarationReference
    {
        internal readonly DataType item1;
        internal readonly Identifier item2;
        internal DataTypeBuiltInFunctionDeclarationReference(DataType item1, Identifier item2) : base(42)
        {
            this.item1 = item1;
            this.item2 = item2;
        }
        public DataType Item1 => item1;
        public Identifier Item2 => item2;
    }

    [Serializable]
    public sealed class PageDataReference : DeclarationReference
    {
        internal readonly QualifiedObjectReference item;
        internal PageDataReference(QualifiedObjectReference item) : base(49)
        {
            this.item = item;
        }
        public QualifiedObjectReference Item => item;
    }

    [Serializable]
    public sealed class ExternalReference : DeclarationReference
    {
        /// <summary>
        /// The object in which the wrapped declaration is found. TryObjectRef returns this object,
        /// and IsEquivalentTo looks up its symbol.
        /// </summary>
        internal readonly QualifiedObjectReference item1;
        /// <summary>
        /// The local reference being wrapped. Localize reads this field recursively, and Equals and
        /// GetHashCode recurse into it.
        /// </summary>
        internal readonly DeclarationReference item2;
        internal ExternalReference(QualifiedObjectReference item1, DeclarationReference item2) : base(51)
        {
            this.item1 = item1;
            this.item2 = item2;
        }
        public QualifiedObjectReference Item1 => item1;
        public DeclarationReference Item2 => item2;
    }

    [Serializable]
    public sealed class ObjectReference : DeclarationReference
    {
        internal readonly QualifiedObjectReference item;
        internal ObjectReference(QualifiedObjectReference item) : base(52)
        {
            this.item = item;
        }
        public QualifiedObjectReference Item => item;
    }

    [Serializable]
    public sealed class NamespaceReference : DeclarationReference
    {
        internal readonly ObjectType item1;
        internal readonly QualifiedName item2;
        internal NamespaceReference(ObjectType item1, QualifiedName item2) : base(53)
        {
            this.item1 = item1;
            this.item2 = item2;
        }
        public ObjectType Item1 => item1;
        public QualifiedName Item2 => item2;
    }

    [Serializable]
    public sealed class ErrorReference : DeclarationReference
    {
        internal readonly UnresolvedReason item;
        internal ErrorReference(UnresolvedReason item) : base(54)
        {
            this.item = item;
        }
        public UnresolvedReason Item => item;
    }

    /// <summary>
    /// Hands each field comparison to FSharp.Core generic equality with the caller's comparer, so
    /// F# options, tuples and unions compare structurally. The inner reference of an
    /// ExternalReference is itself IStructuralEquatable, so it comes back through this class's own
    /// Equals(object, IEqualityComparer) with the same comparer.
    /// </summary>
    static bool Eq<T>(T a, T b, IEqualityComparer comp) => LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, a, b);
    /// <summary>
    /// The hashing counterpart of Eq. It uses the same FSharp.Core path, so nested references hash
    /// through GetHashCode(IEqualityComparer) below.
    /// </summary>
    static int H<T>(T a, IEqualityComparer comp) => LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, a);

    /// <summary>
    /// Structural equality with an explicit comparer. It checks the tag first and then
    /// pattern-matches on this instance. The cast of obj to the same class cannot fail once the
    /// tags match. Fields are compared in declaration order, and &amp;&amp; stops at the first
    /// mismatch.
    /// </summary>
    public bool Equals(DeclarationReference obj, IEqualityComparer comp)
    {
        // A null argument gives false. Different cases are never equal, even when their data
        // coincides. For example, ConstantReference(x) and NativeConstantReference(x) have tags 6
        // and 9, so they compare unequal.
        if (obj is null || obj._tag != _tag) return false;
        switch (this)
        {
            case VariableDeclarationReference x: { var y = (VariableDeclarationReference)obj; return Eq(x.item1, y.item1, comp) && Eq(x.item2, y.item2, comp); }
            case ParameterDeclarationReference x: { var y = (ParameterDeclarationReference)obj; return Eq(x.item1, y.item1, comp) && Eq(x.item2, y.item2, comp); }
            case ReturnDeclarationReference x: { var y = (ReturnDeclarationReference)obj; return Eq(x.item1, y.item1, comp) && Eq(x.item2, y.item2, comp); }
            case ProcedureDeclarationReference x: { var y = (ProcedureDeclarationReference)obj; return Eq(x.item, y.item, comp); }
            case ConstantReference x: { var y = (ConstantReference)obj; return Eq(x.item, y.item, comp); }
            case FieldDeclarationReference x: { var y = (FieldDeclarationReference)obj; return Eq(x.item, y.item, comp); }
            case SystemFieldDeclarationReference x: { var y = (SystemFieldDeclarationReference)obj; return Eq(x.item, y.item, comp); }
            case NativeConstantReference x: { var y = (NativeConstantReference)obj; return Eq(x.item, y.item, comp); }
            case FieldModificationDeclarationReference x: { var y = (FieldModificationDeclarationReference)obj; return Eq(x.item, y.item, comp); }
            case KeyDeclarationReference x: { var y = (KeyDeclarationReference)obj; return Eq(x.item, y.item, comp); }
            case DotNetTypeDeclarationReference x: { var y = (DotNetTypeDeclarationReference)obj; return Eq(x.item1, y.item1, comp) && Eq(x.item2, y.item2, comp) && Eq(x.item3, y.item3, comp); }
            case InterfaceTypeReference x: { var y = (InterfaceTypeReference)obj; return Eq(x.item, y.item, comp); }
            case ReportTypeReference x: { var y = (ReportTypeReference)obj; return Eq(x.item, y.item, comp); }
            case BuiltInFunctionDeclarationReference x: { var y = (BuiltInFunctionDeclarationReference)obj; return Eq(x.item1, y.item1, comp) && Eq(x.item2, y.item2, comp); }
            case DataTypeDeclarationReference x: { var y = (DataTypeDeclarationReference)obj; return Eq(x.item1, y.item1, comp) && Eq(x.item2, y.item2, comp); }
            case EnumValueDeclarationReference x: { var y = (EnumValueDeclarationReference)obj; return Eq(x.item, y.item, comp); }
            case TriggerDeclarationReference x: { var y = (TriggerDeclarationReference)obj; return Eq(x.item1, y.item1, comp) && Eq(x.item2, y.item2, comp); }
            case EventDeclarationReference x: { var y = (EventDeclarationReference)obj; return Eq(x.item, y.item, comp); }
            case PageControlDeclarationReference x: { var y = (PageControlDeclarationReference)obj; return Eq(x.item, y.item, comp); }
            case PageControlChangeDeclarationReference x: { var y = (PageControlChangeDeclarationReference)obj; return Eq(x.item, y.item, comp); }
            case PageActionDeclarationReference x: { var y = (PageActionDeclarationReference)obj; return Eq(x.item, y.item, comp); }
            case PageActionChangeDeclarationReference x: { var y = (PageActionChangeDeclarationReference)obj; return Eq(x.item, y.item, comp); }
            case PageViewDeclarationReference x: { var y = (PageViewDeclarationReference)obj; return Eq(x.item, y.item, comp); }
            case PageViewChangeDeclarationReference x: { var y = (PageViewChangeDeclarationReference)obj; return Eq(x.item, y.item, comp); }
            case AnalysisViewDeclarationReference x: { var y = (AnalysisViewDeclarationReference)obj; return Eq(x.item, y.item, comp); }
            case AnalysisViewChangeDeclarationReference x: { var y = (AnalysisViewChangeDeclarationReference)obj; return Eq(x.item, y.item, comp); }
            case RequestPageDeclarationReference x: { var y = (RequestPageDeclarationReference)obj; return Eq(x.item, y.item, comp); }
            case ReportDataItemDeclarationReference x: { var y = (ReportDataItemDeclarationReference)obj; return Eq(x.item, y.item, comp); }
            case ReportColumnDeclarationReference x: { var y = (ReportColumnDeclarationReference)obj; return Eq(x.item, y.item, comp); }
            case ReportModifyElementDeclarationReference x: { var y = (ReportModifyElementDeclarationReference)obj; return Eq(x.item, y.item, comp); }
            case QueryDataItemDeclarationReference x: { var y = (QueryDataItemDeclarationReference)obj; return Eq(x.item, y.item, comp); }
            case QueryColumnDeclarationReference x: { var y = (QueryColumnDeclarationReference)obj; return Eq(x.item1, y.item1, comp) && Eq(x.item2, y.item2, comp) && Eq(x.item3, y.item3, comp) && Eq(x.item4, y.item4, comp) && Eq(x.item5, y.item5, comp); }
            case QueryFilterDeclarationReference x: { var y = (QueryFilterDeclarationReference)obj; return Eq(x.item, y.item, comp); }
            case XmlPortTableElementDeclarationReference x: { var y = (XmlPortTableElementDeclarationReference)obj; return Eq(x.item, y.item, comp); }
            case XmlPortTextElementDeclarationReference x: { var y = (XmlPortTextElementDeclarationReference)obj; return Eq(x.item, y.item, comp); }
            case XmlPortFieldElementDeclarationReference x: { var y = (XmlPortFieldElementDeclarationReference)obj; return Eq(x.item, y.item, comp); }
            case XmlPortTextAttributeDeclarationReference x: { var y = (XmlPortTextAttributeDeclarationReference)obj; return Eq(x.item, y.item, comp); }
            case XmlPortFieldAttributeDeclarationReference x: { var y = (XmlPortFieldAttributeDeclarationReference)obj; return Eq(x.item, y.item, comp); }
            case DataTypeBuiltInFunctionDeclarationReference x: { var y = (DataTypeBuiltInFunctionDeclarationReference)obj; return Eq(x.item1, y.item1, comp) && Eq(x.item2, y.item2, comp); }
            case PageDataReference x: { var y = (PageDataReference)obj; return Eq(x.item, y.item, comp); }
            case ExternalReference x: { var y = (ExternalReference)obj; return Eq(x.item1, y.item1, comp) && Eq(x.item2, y.item2, comp); }
            case ObjectReference x: { var y = (ObjectReference)obj; return Eq(x.item, y.item, comp); }
            case NamespaceReference x: { var y = (NamespaceReference)obj; return Eq(x.item1, y.item1, comp) && Eq(x.item2, y.item2, comp); }
            case ErrorReference x: { var y = (ErrorReference)obj; return Eq(x.item, y.item, comp); }
            // Only RootTypeContextReference and TypeContextReference reach this branch. They carry
            // no fields, so matching tags are enough to return true.
            default: return true;
        }
    }

    /// <summary>
    /// IEquatable entry point. It uses FSharp.Core's ER comparer, under which a floating-point NaN
    /// in any field equals itself, so a value always equals itself.
    /// </summary>
    public bool Equals(DeclarationReference obj) => Equals(obj, LanguagePrimitives.GenericEqualityERComparer);

    /// <summary>
    /// IStructuralEquatable entry point. An argument that is not a DeclarationReference becomes
    /// null through the as cast and yields false.
    /// </summary>
    public bool Equals(object obj, IEqualityComparer comp) => Equals(obj as DeclarationReference, comp);

    /// <summary>
    /// Used by object.Equals and by hash-based collections, together with GetHashCode() below. A
    /// non-DeclarationReference argument yields false.
    /// </summary>
    public override bool Equals(object obj) => Equals(obj as DeclarationReference);

    /// <summary>
    /// Starts from the tag and folds in each field's hash in declaration order. For each field the
    /// step is h = C + (H(field) + ((h &lt;&lt; 6) + (h &gt;&gt; 2))), where C is the constant
    /// written in each line. Because &gt;&gt; on int is an arithmetic shift, a negative h keeps its
    /// sign. Equal references produce equal hashes because this method visits the same fields as
    /// Equals.
    /// </summary>
    public int GetHashCode(IEqualityComparer comp)
    {
        // Seeding with the tag separates cases whose fields hash alike. The two singleton cases
        // match no branch and hash to 3 and 4.
        int h = _tag;
        switch (this)
        {
            // Worked example for a variable reference: h starts at 0, so (0 << 6) + (0 >> 2) is 0
            // and the first step gives h = C + H(item1). The second step shifts that h and adds
            // H(item2) and C again.
            case VariableDeclarationReference x: h = -1640531527 + (H(x.item1, comp) + ((h << 6) + (h >> 2))); h = -1640531527 + (H(x.item2, comp) + ((h << 6) + (h >> 2))); break;
            case ParameterDeclarationReference x: h = -1640531527 + (H(x.item1, comp) + ((h << 6) + (h >> 2))); h = -1640531527 + (H(x.item2, comp) + ((h << 6) + (h >> 2))); break;
            case ReturnDeclarationReference x: h = -1640531527 + (H(x.item1, comp) + ((h << 6) + (h >> 2))); h = -1640531527 + (H(x.item2, comp) + ((h << 6) + (h >> 2))); break;
            case ProcedureDeclarationReference x: h = -1640531527 + (H(x.item, comp) + ((h << 6) + (h >> 2))); break;
            case ConstantReference x: h = -1640531527 + (H(x.item, comp) + ((h << 6) + (h >> 2))); break;
            case FieldDeclarationReference x: h = -1640531527 + (H(x.item, comp) + ((h << 6) + (h >> 2))); break;
            case SystemFieldDeclarationReference x: h = -1640531527 + (H(x.item, comp) + ((h << 6) + (h >> 2))); break;
            case NativeConstantReference x: h = -1640531527 + (H(x.item, comp) + ((h << 6) + (h >> 2))); break;
            case FieldModificationDeclarationReference x: h = -1640531527 + (H(x.item, comp) + ((h << 6) + (h >> 2))); break;
            case KeyDeclarationReference x: h = -1640531527 + (H(x.item, comp) + ((h << 6) + (h >> 2))); break;
            // Each field is mixed into the result of the previous step. Swapping two fields with
            // different hashes therefore changes the final value, so the order here must follow
            // the order in Equals.
            case DotNetTypeDeclarationReference x: h = -1640531527 + (H(x.item1, comp) + ((h << 6) + (h >> 2))); h = -1640531527 + (H(x.item2, comp) + ((h << 6) + (h >> 2))); h = -1640531527 + (H(x.item3, comp) + ((h << 6) + (h >> 2))); break;
            case InterfaceTypeReference x: h = -1640531527 + (H(x.item, comp) + ((h << 6) + (h >> 2))); break;
            case ReportTypeReference x: h = -1640531527 + (H(x.item, comp) + ((h << 6) + (h >> 2))); break;
            case BuiltInFunctionDeclarationReference x: h = -1640531527 + (H(x.item1, comp) + ((h << 6) + (h >> 2))); h = -1640531527 + (H(x.item2, comp) + ((h << 6) + (h >> 2))); break;
            case DataTypeDeclarationReference x: h = -1640531527 + (H(x.item1, comp) + ((h << 6) + (h >> 2))); h = -1640531527 + (H(x.item2, comp) + ((h << 6) + (h >> 2))); break;
            case EnumValueDeclarationReference x: h = -1640531527 + (H(x.item, comp) + ((h << 6) + (h >> 2))); break;
            case TriggerDeclarationReference x: h = -1640531527 + (H(x.item1, comp) + ((h << 6) + (h >> 2))); h = -1640531527 + (H(x.item2, comp) + ((h << 6) + (h >> 2))); break;
            case EventDeclarationReference x: h = -1640531527 + (H(x.item, comp) + ((h << 6) + (h >> 2))); break;
            case PageControlDeclarationReference x: h = -1640531527 + (H(x.item, comp) + ((h << 6) + (h >> 2))); break;
            case PageControlChangeDeclarationReference x: h = -1640531527 + (H(x.item, comp) + ((h << 6) + (h >> 2))); break;
            case PageActionDeclarationReference x: h = -1640531527 + (H(x.item, comp) + ((h << 6) + (h >> 2))); break;
            case PageActionChangeDeclarationReference x: h = -1640531527 + (H(x.item, comp) + ((h << 6) + (h >> 2))); break;
            case PageViewDeclarationReference x: h = -1640531527 + (H(x.item, comp) + ((h << 6) + (h >> 2))); break;
            case PageViewChangeDeclarationReference x: h = -1640531527 + (H(x.item, comp) + ((h << 6) + (h >> 2))); break;
            case AnalysisViewDeclarationReference x: h = -1640531527 + (H(x.item, comp) + ((h << 6) + (h >> 2))); break;
            case AnalysisViewChangeDeclarationReference x: h = -1640531527 + (H(x.item, comp) + ((h << 6) + (h >> 2))); break;
            case RequestPageDeclarationReference x: h = -1640531527 + (H(x.item, comp) + ((h << 6) + (h >> 2))); break;
            case ReportDataItemDeclarationReference x: h = -1640531527 + (H(x.item, comp) + ((h << 6) + (h >> 2))); break;
            case ReportColumnDeclarationReference x: h = -1640531527 + (H(x.item, comp) + ((h << 6) + (h >> 2))); break;
            case ReportModifyElementDeclarationReference x: h = -1640531527 + (H(x.item, comp) + ((h << 6) + (h >> 2))); break;
            case QueryDataItemDeclarationReference x: h = -1640531527 + (H(x.item, comp) + ((h << 6) + (h >> 2))); break;
            // Five mixing steps, one per query column field. The int field item3 is hashed through
            // the same comparer as the others.
            case QueryColumnDeclarationReference x: h = -1640531527 + (H(x.item1, comp) + ((h << 6) + (h >> 2))); h = -1640531527 + (H(x.item2, comp) + ((h << 6) + (h >> 2))); h = -1640531527 + (H(x.item3, comp) + ((h << 6) + (h >> 2))); h = -1640531527 + (H(x.item4, comp) + ((h << 6) + (h >> 2))); h = -1640531527 + (H(x.item5, comp) + ((h << 6) + (h >> 2))); break;
            case QueryFilterDeclarationReference x: h = -1640531527 + (H(x.item, comp) + ((h << 6) + (h >> 2))); break;
            case XmlPortTableElementDeclarationReference x: h = -1640531527 + (H(x.item, comp) + ((h << 6) + (h >> 2))); break;
            case XmlPortTextElementDeclarationReference x: h = -1640531527 + (H(x.item, comp) + ((h << 6) + (h >> 2))); break;
            case XmlPortFieldElementDeclarationReference x: h = -1640531527 + (H(x.item, comp) + ((h << 6) + (h >> 2))); break;
            case XmlPortTextAttributeDeclarationReference x: h = -1640531527 + (H(x.item, comp) + ((h << 6) + (h >> 2))); break;
            case XmlPortFieldAttributeDeclarationReference x: h = -1640531527 + (H(x.item, comp) + ((h << 6) + (h >> 2))); break;
            case DataTypeBuiltInFunctionDeclarationReference x: h = -1640531527 + (H(x.item1, comp) + ((h << 6) + (h >> 2))); h = -1640531527 + (H(x.item2, comp) + ((h << 6) + (h >> 2))); break;
            case PageDataReference x: h = -1640531527 + (H(x.item, comp) + ((h << 6) + (h >> 2))); break;
            // H on item2 calls the inner reference's own GetHashCode(comp). Each level of wrapping
            // adds one more mixing step on top of the inner hash.
            case ExternalReference x: h = -1640531527 + (H(x.item1, comp) + ((h << 6) + (h >> 2))); h = -1640531527 + (H(x.item2, comp) + ((h << 6) + (h >> 2))); break;
            case ObjectReference x: h = -1640531527 + (H(x.item, comp) + ((h << 6) + (h >> 2))); break;
            case NamespaceReference x: h = -1640531527 + (H(x.item1, comp) + ((h << 6) + (h >> 2))); h = -1640531527 + (H(x.item2, comp) + ((h << 6) + (h >> 2))); break;
            case ErrorReference x: h = -1640531527 + (H(x.item, comp) + ((h << 6) + (h >> 2))); break;
        }
        // For the singleton cases this is just the tag. For every other case it is the result of
        // the last mixing step.
        return h;
    }

    /// <summary>
    /// Parameterless hash, used by dictionaries and sets. It is computed with FSharp.Core's
    /// GenericEqualityComparer.
    /// </summary>
    public override int GetHashCode() => GetHashCode(LanguagePrimitives.GenericEqualityComparer);

    /// <summary>The reference as seen from outside its object: wrapped with the declaring object,
    /// unless it already names something outside any object (objects, namespaces, data types,
    /// built-in functions) or is already external.</summary>
    public DeclarationReference Globalize(QualifiedObjectReference declaringObject) => this switch
    {
        ExternalReference or ObjectReference or NamespaceReference or DataTypeDeclarationReference
            or DataTypeBuiltInFunctionDeclarationReference or BuiltInFunctionDeclarationReference or ErrorReference => this,
        _ => NewExternalReference(declaringObject, this),
    };

    /// <summary>The reference inside its object: an external reference's wrapped reference.</summary>
    public DeclarationReference Localize => this is ExternalReference e ? e.item2.Localize : this;

    /// <summary>The object a reference is made to or in, when known.</summary>
    public FSharpOption<QualifiedObjectReference> TryObjectRef => this switch
    {
        ExternalReference e => FSharpOption<QualifiedObjectReference>.Some(e.item1),
        ObjectReference o => FSharpOption<QualifiedObjectReference>.Some(o.item),
        InterfaceTypeReference i => FSharpOption<QualifiedObjectReference>.Some(i.item),
        ReportTypeReference r => FSharpOption<QualifiedObjectReference>.Some(r.item),
        PageDataReference p => FSharpOption<QualifiedObjectReference>.Some(p.item),
        _ => null,
    };

    /// <summary>The symbol of the object a reference is made to or in, when it is in the index.</summary>
    public FSharpValueOption<int> TryObjectSymbol(WorkspaceSymbolIndex symbols)
    {
        // TryObjectRef is a property that computes a new option on each access, so it is read once
        // into a local. An absent F# option is null, which is why null is tested below.
        var oref = TryObjectRef;
        // References that name no object give ValueNone at once, without asking the index. This
        // covers unwrapped local declarations, data types, namespaces and errors. Otherwise the
        // index resolves the object to its symbol number.
        return oref == null ? FSharpValueOption<int>.ValueNone : symbols.TryContextFreeObjectSymbol(oref.Value);
    }

    /// <summary>
    /// The same declaration, also when seen through different objects of one base (a table and
    /// its extension): equal local declarations in objects with the same basis object.
    /// </summary>
    public bool IsEquivalentTo(DeclarationReference other, WorkspaceSymbolIndex symbols)
    {
        // Fast path: structurally equal references are equivalent without any index lookup.
        if (Equals(other))
            return true;
        // Both sides are unwrapped before comparing. If the local declarations differ, no choice
        // of objects can make the references equivalent. When neither side is wrapped, Localize
        // returns the reference itself, so this comparison repeats the Equals above and fails.
        // Only wrapped references go further.
        if (other is null || !Localize.Equals(other.Localize))
            return false;
        // Both objects must be known to the index. When one side is wrapped and the other is a
        // plain local reference, the plain side has no object and the result is false, even though
        // the inner declarations match.
        FSharpValueOption<int> a = TryObjectSymbol(symbols), b = other.TryObjectSymbol(symbols);
        if (a.IsNone || b.IsNone)
            return false;
        // An object without a basis object serves as its own basis. That is why each side falls
        // back to its own symbol below.
        FSharpValueOption<int> basisA = symbols.TryBasisObjectSymbol(a.Item), basisB = symbols.TryBasisObjectSymbol(b.Item);
        // Worked example: a field seen through object symbol 10 (no basis) and through symbol 25
        // (basis 10). The left side gives 10 itself and the right side gives its basis, 10, so the
        // result is true. With symbol 25 against symbol 30 (basis 12), the values are 10 and 12,
        // so the result is false.
        return (basisA.IsSome ? basisA.Item : a.Item) == (basisB.IsSome ? basisB.Item : b.Item);
    }

    /// <summary>False for a reference that could not be resolved.</summary>
    public bool IsResolvable => Localize is not ErrorReference;

    /// <summary>A variable, parameter or return value declared as a temporary record.</summary>
    public bool IsTemporaryRecordType => Localize switch
    {
        VariableDeclarationReference v => v.item1.Type is TypeDefinition.TypeTemporaryRecord,
        ParameterDeclarationReference p => p.item1.Type is TypeDefinition.TypeTemporaryRecord,
        ReturnDeclarationReference r => r.item1.Type is TypeDefinition.TypeTemporaryRecord,
        _ => false,
    };

    /// <summary>The declared name, for references to a named declaration.</summary>
    public FSharpOption<Identifier> TryGetIdentifier => Localize switch
    {
        VariableDeclarationReference v => FSharpOption<Identifier>.Some(v.item1.Identifier),
        ParameterDeclarationReference v => FSharpOption<Identifier>.Some(v.item1.Identifier),
        ReturnDeclarationReference v => FSharpOption<Identifier>.Some(v.item1.Identifier),
        FieldDeclarationReference v => FSharpOption<Identifier>.Some(v.item.Identifier),
        ReportDataItemDeclarationReference v => FSharpOption<Identifier>.Some(v.item.Identifier),
        QueryDataItemDeclarationReference v => FSharpOption<Identifier>.Some(v.item.Identifier),
        XmlPortTableElementDeclarationReference v => FSharpOption<Identifier>.Some(v.item.Identifier),
        ProcedureDeclarationReference v => FSharpOption<Identifier>.Some(v.item.Item3),
        TriggerDeclarationReference v => FSharpOption<Identifier>.Some(v.item2),
        BuiltInFunctionDeclarationReference v => FSharpOption<Identifier>.Some(v.item1),
        DotNetTypeDeclarationReference v => FSharpOption<Identifier>.Some(v.item1),
        QueryColumnDeclarationReference v => FSharpOption<Identifier>.Some(v.item1),
        PageControlDeclarationReference v => FSharpOption<Identifier>.Some(v.item.Identifier),
        PageControlChangeDeclarationReference v => FSharpOption<Identifier>.Some(v.item.Identifier),
        ConstantReference v => FSharpOption<Identifier>.Some(v.item),
        NativeConstantReference v => FSharpOption<Identifier>.Some(v.item),
        FieldModificationDeclarationReference v => FSharpOption<Identifier>.Some(v.item),
        KeyDeclarationReference v => FSharpOption<Identifier>.Some(v.item),
        EnumValueDeclarationReference v => FSharpOption<Identifier>.Some(v.item),
        EventDeclarationReference v => FSharpOption<Identifier>.Some(v.item),
        PageActionDeclarationReference v => FSharpOption<Identifier>.Some(v.item),
        PageActionChangeDeclarationReference v => FSharpOption<Identifier>.Some(v.item.Identifier),
        PageViewDeclarationReference v => FSharpOption<Identifier>.Some(v.item),
        PageViewChangeDeclarationReference v => FSharpOption<Identifier>.Some(v.item),
        AnalysisViewDeclarationReference v => FSharpOption<Identifier>.Some(v.item),
        AnalysisViewChangeDeclarationReference v => FSharpOption<Identifier>.Some(v.item),
        RequestPageDeclarationReference v => FSharpOption<Identifier>.Some(v.item),
        ReportColumnDeclarationReference v => FSharpOption<Identifier>.Some(v.item),
        ReportModifyElementDeclarationReference v => FSharpOption<Identifier>.Some(v.item),
        QueryFilterDeclarationReference v => FSharpOption<Identifier>.Some(v.item),
        XmlPortTextElementDeclarationReference v => FSharpOption<Identifier>.Some(v.item),
        XmlPortFieldElementDeclarationReference v => FSharpOption<Identifier>.Some(v.item),
        XmlPortTextAttributeDeclarationReference v => FSharpOption<Identifier>.Some(v.item),
        XmlPortFieldAttributeDeclarationReference v => FSharpOption<Identifier>.Some(v.item),
        _ => null,
    };

    /// <summary>
    /// The name comes from TryGetIdentifier, which unwraps first, while the type name is taken from
    /// this instance. A wrapped field named No therefore prints as "ExternalReference No". Cases
    /// without an identifier, such as ObjectReference, print only the type name.
    /// </summary>
    public override string ToString() => GetType().Name + (TryGetIdentifier is { } id ? " " + id.Value.Name : "");
}
