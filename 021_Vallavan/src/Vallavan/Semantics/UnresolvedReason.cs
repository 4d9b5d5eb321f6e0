/*
 * Describes, as one closed set of cases, why a name or reference could not be resolved, with an
 * integer tag on the base class telling the cases apart. Cases without data exist once each as
 * static singletons. Cases that carry a reference, identifier, type or string are nested
 * subclasses, and each of their constructors passes its own fixed tag to the base. Callers get
 * values from the New* factories or the singleton properties, test the case with the matching Is*
 * property, and then cast to the nested class to read its payload. Name turns the tag back into
 * the case's name, and the immutable singletons are the only shared state.
 */
using System;
using Microsoft.FSharp.Collections;
using Vallavan.Syntax;
using Vallavan.Workspace;

namespace Vallavan.Semantics
{        
    /// <summary>
    /// SerializableAttribute is not inherited, so each nested case class below carries its own copy
    /// of it. A deserialized copy of a data-less case is a new object rather than the static
    /// singleton. The Is* properties, which read Tag, therefore still recognize it where a
    /// reference comparison with the singleton would not.
    /// </summary>
    [Serializable]
    public class UnresolvedReason
    {
        /// <summary>
        /// The case discriminator, set once by the constructor and readonly afterwards. The cases
        /// built in this class use the values 0 to 63, each exactly once. The constructor does not
        /// range-check it, so any other integer would match no Is* property and would show as
        /// ObjectReferenceByName in Name.
        /// </summary>
        internal readonly int _tag;

        /// <summary>
        /// Each data-less case is created once during static initialization and then shared, so two
        /// reads of TableNotFoundInScope return the same object and ReferenceEquals on them is
        /// true. These tags are interleaved with the base(...) tags of the nested classes, for
        /// example 4 here between 3 and 5 there. A new case therefore needs a number that none of
        /// the other cases uses.
        /// </summary>
        internal static readonly UnresolvedReason _unique_TableNotFoundInScope = new(4);
        internal static readonly UnresolvedReason _unique_QueryColumnTableNotFoundInIndex = new(15);
        internal static readonly UnresolvedReason _unique_ScopeNotFound = new(17);
        internal static readonly UnresolvedReason _unique_NotResolvingDotNetTypes = new(30);
        internal static readonly UnresolvedReason _unique_SystemDefinedName = new(32);
        internal static readonly UnresolvedReason _unique_IdentifierNotFound = new(33);
        internal static readonly UnresolvedReason _unique_LeftHandSideOfDotExpressionUnresolvable = new(36);
        internal static readonly UnresolvedReason _unique_ScopeOfWithDoExpressionUnresolvable = new(37);
        internal static readonly UnresolvedReason _unique_LefthandSideOfScopeExpressionUnresolvable = new(38);
        internal static readonly UnresolvedReason _unique_CouldNotResolveRhsOfScopeOperator = new(39);
        internal static readonly UnresolvedReason _unique_RighthandSideOfScopeOperatorNotIdentifier = new(40);
        internal static readonly UnresolvedReason _unique_CouldNotResolveAsFieldOfATable = new(41);
        internal static readonly UnresolvedReason _unique_CouldNotResolveAsControlOrAction = new(42);
        internal static readonly UnresolvedReason _unique_CouldNotFindTableForFieldResolution = new(43);
        internal static readonly UnresolvedReason _unique_CouldNotFindUsageTypeOfIdentifierInTableRelation = new(44);
        internal static readonly UnresolvedReason _unique_CouldNotFindTableForFieldGroupResolution = new(45);
        internal static readonly UnresolvedReason _unique_ResolutionRejected = new(46);
        internal static readonly UnresolvedReason _unique_NoEnclosingProperty = new(49);
        internal static readonly UnresolvedReason _unique_PageFieldReferenceExpected = new(50);
        internal static readonly UnresolvedReason _unique_StepTypeMismatch = new(54);
        internal static readonly UnresolvedReason _unique_ModuleScopeNotFound = new(56);
        internal static readonly UnresolvedReason _unique_CouldNotResolveTableOfCalcField = new(58);
        internal static readonly UnresolvedReason _unique_CalcFieldResolutionIncomplete = new(59);
        internal static readonly UnresolvedReason _unique_InterfaceResolutionIncomplete = new(60);

        /// <summary>
        /// Being internal, it lets only code in this assembly create instances or choose a tag. The
        /// singletons call it directly, and every nested class calls it through base(...) with its
        /// own constant. It stores nothing but the tag, so a plain base instance has no payload.
        /// </summary>
        internal UnresolvedReason(int _tag)
        {
            this._tag = _tag;
        }

        /// <summary>
        /// Every Is* property and Name read this rather than the runtime type. A case is therefore
        /// recognized by its number even when the object is typed only as UnresolvedReason.
        /// </summary>
        public int Tag => _tag;

        /// <summary>
        /// Each New* factory allocates a new subclass instance on every call, unlike the singleton
        /// properties. This class does not override Equals, so two results built from the same
        /// argument are different objects that compare unequal. To compare them, check Tag and the
        /// payloads. The argument is stored as given, with no null check here.
        /// </summary>
        public static UnresolvedReason NewObjectReferenceByName(ObjectReference item) =>
             new ObjectReferenceByName(item);
        /// <summary>
        /// Tag 0 is the only case without an arm of its own in Name. It is reached there through
        /// the discard arm.
        /// </summary>
        public bool IsObjectReferenceByName => Tag == 0;
        public static UnresolvedReason NewObjectNotFoundInIndex(ObjectReference item) =>
             new ObjectNotFoundInIndex(item);
        public bool IsObjectNotFoundInIndex => Tag == 1;
        /// <summary>
        /// Here the payload is a QualifiableObjectReference, while tags 0 and 1 take an
        /// ObjectReference. The factory's parameter type, not just its name, decides which kind of
        /// reference each case stores.
        /// </summary>
        public static UnresolvedReason NewTableNotFoundInIndex(QualifiableObjectReference item) =>
             new TableNotFoundInIndex(item);
        public bool IsTableNotFoundInIndex => Tag == 2;
        public static UnresolvedReason NewRelationTableNotFoundInIndex(QualifiedName item) =>
             new RelationTableNotFoundInIndex(item);
        public bool IsRelationTableNotFoundInIndex => Tag == 3;
        /// <summary>
        /// Data-less cases are properties instead of New* methods. This one returns the shared
        /// _unique_TableNotFoundInScope built with tag 4 and allocates nothing.
        /// </summary>
        public static UnresolvedReason TableNotFoundInScope => _unique_TableNotFoundInScope;
        /// <summary>
        /// It compares the tag rather than testing reference identity with the singleton. It is
        /// therefore true for the shared instance and for a deserialized copy carrying tag 4.
        /// </summary>
        public bool IsTableNotFoundInScope => Tag == 4;
        public static UnresolvedReason NewPageNotFoundInIndex(ObjectReference item) =>
             new PageNotFoundInIndex(item);
        public bool IsPageNotFoundInIndex => Tag == 5;
        /// <summary>
        /// Tags 6 through 12 all store a QualifiedObjectReference, so the payload alone cannot tell
        /// these seven cases apart. Only the tag, or the nested class the value was built as, can.
        /// </summary>
        public static UnresolvedReason NewPageControlNotFoundInIndex(QualifiedObjectReference item) =>
             new PageControlNotFoundInIndex(item);
        public bool IsPageControlNotFoundInIndex => Tag == 6;
        public static UnresolvedReason NewPageActionNotFoundInIndex(QualifiedObjectReference item) =>
             new PageActionNotFoundInIndex(item);
        public bool IsPageActionNotFoundInIndex => Tag == 7;
        public static UnresolvedReason NewPageViewNotFoundInIndex(QualifiedObjectReference item) =>
             new PageViewNotFoundInIndex(item);
        public bool IsPageViewNotFoundInIndex => Tag == 8;
        public static UnresolvedReason NewAnalysisViewNotFoundInIndex(QualifiedObjectReference item) =>
             new AnalysisViewNotFoundInIndex(item);
        public bool IsAnalysisViewNotFoundInIndex => Tag == 9;
        public static UnresolvedReason NewQueryColumnOrFilterNotFoundInIndex(QualifiedObjectReference item) =>
             new QueryColumnOrFilterNotFoundInIndex(item);
        public bool IsQueryColumnOrFilterNotFoundInIndex => Tag == 10;
        public static UnresolvedReason NewQueryDataItemNotFoundInIndex(QualifiedObjectReference item) =>
             new QueryDataItemNotFoundInIndex(item);
        public bool IsQueryDataItemNotFoundInIndex => Tag == 11;
        public static UnresolvedReason NewReportDataItemNotFoundInIndex(QualifiedObjectReference item) =>
             new ReportDataItemNotFoundInIndex(item);
        public bool IsReportDataItemNotFoundInIndex => Tag == 12;
        public static UnresolvedReason NewReportBaseNotFoundInIndex(Identifier item) =>
             new ReportBaseNotFoundInIndex(item);
        public bool IsReportBaseNotFoundInIndex => Tag == 13;
        public static UnresolvedReason NewReportDataItemTableNotFoundInIndex(Identifier item) =>
             new ReportDataItemTableNotFoundInIndex(item);
        public bool IsReportDataItemTableNotFoundInIndex => Tag == 14;
        public static UnresolvedReason QueryColumnTableNotFoundInIndex => _unique_QueryColumnTableNotFoundInIndex;
        public bool IsQueryColumnTableNotFoundInIndex => Tag == 15;
        /// <summary>
        /// This is the only case whose payload holds an F# list. FSharpList is immutable, so the
        /// identifiers seen through Item2 stay the ones passed in here.
        /// </summary>
        public static UnresolvedReason NewNoKeyMatchesFields(ObjectReference item1, FSharpList<Identifier> item2) =>
             new NoKeyMatchesFields(item1, item2);
        public bool IsNoKeyMatchesFields => Tag == 16;
        public static UnresolvedReason ScopeNotFound => _unique_ScopeNotFound;
        public bool IsScopeNotFound => Tag == 17;
        /// <summary>
        /// The argument goes into _extensionObjectRef and is read back through the lower-case
        /// extensionObjectRef property rather than through Item, so code written against Item does
        /// not compile for this case.
        /// </summary>
        public static UnresolvedReason NewBaseObjectNotFoundInIndex(QualifiableObjectReference _extensionObjectRef) =>
             new BaseObjectNotFoundInIndex(_extensionObjectRef);
        public bool IsBaseObjectNotFoundInIndex => Tag == 18;
        /// <summary>
        /// Tags 19, 20, 21 and 23 pair an ObjectReference, read as Item1, with a name or value
        /// string read through a lower-case property. The string is stored exactly as passed.
        /// </summary>
        public static UnresolvedReason NewTableTriggerNotFoundInIndex(ObjectReference item1, string _triggerName) =>
             new TableTriggerNotFoundInIndex(item1, _triggerName);
        public bool IsTableTriggerNotFoundInIndex => Tag == 19;
        public static UnresolvedReason NewFieldNotFoundInIndex(ObjectReference item1, string _fieldName) =>
             new FieldNotFoundInIndex(item1, _fieldName);
        public bool IsFieldNotFoundInIndex => Tag == 20;
        public static UnresolvedReason NewFieldGroupNotFoundInIndex(ObjectReference item1, string _fieldGroupName) =>
             new FieldGroupNotFoundInIndex(item1, _fieldGroupName);
        public bool IsFieldGroupNotFoundInIndex => Tag == 21;
        /// <summary>
        /// The payload is a plain string identifier rather than a reference object. Tag 22, built
        /// here, is distinct from the data-less NotResolvingDotNetTypes at tag 30.
        /// </summary>
        public static UnresolvedReason NewDotNetTypeNotFoundInIndex(string _typeId) =>
             new DotNetTypeNotFoundInIndex(_typeId);
        public bool IsDotNetTypeNotFoundInIndex => Tag == 22;
        public static UnresolvedReason NewEnumValueNotFoundInIndex(ObjectReference item1, string _value) =>
             new EnumValueNotFoundInIndex(item1, _value);
        public bool IsEnumValueNotFoundInIndex => Tag == 23;
        public static UnresolvedReason NewOptionValueNotFoundInType(string _value) =>
             new OptionValueNotFoundInType(_value);
        public bool IsOptionValueNotFoundInType => Tag == 24;
        public static UnresolvedReason NewNotResolvableOrNotExternallyReachableInObject(ObjectReference item) =>
             new NotResolvableOrNotExternallyReachableInObject(item);
        public bool IsNotResolvableOrNotExternallyReachableInObject => Tag == 25;
        public static UnresolvedReason NewNotResolvableInObject(ObjectReference item) =>
             new NotResolvableInObject(item);
        public bool IsNotResolvableInObject => Tag == 26;
        public static UnresolvedReason NewCouldNotResolveInNameSpaceScope(DataType item) =>
             new CouldNotResolveInNameSpaceScope(item);
        public bool IsCouldNotResolveInNameSpaceScope => Tag == 27;
        public static UnresolvedReason NewControlHasNoObjectReference(Identifier _controlId) =>
             new ControlHasNoObjectReference(_controlId);
        public bool IsControlHasNoObjectReference => Tag == 28;
        public static UnresolvedReason NewCouldNotResolveInObjectScope(ObjectReference item) =>
             new CouldNotResolveInObjectScope(item);
        public bool IsCouldNotResolveInObjectScope => Tag == 29;
        /// <summary>
        /// A shared singleton with tag 30. Unlike DotNetTypeNotFoundInIndex, it carries no type
        /// identifier.
        /// </summary>
        public static UnresolvedReason NotResolvingDotNetTypes => _unique_NotResolvingDotNetTypes;
        public bool IsNotResolvingDotNetTypes => Tag == 30;
        public static UnresolvedReason NewUnexpectedTypedScope(TypeDefinition item) =>
             new UnexpectedTypedScope(item);
        public bool IsUnexpectedTypedScope => Tag == 31;
        public static UnresolvedReason SystemDefinedName => _unique_SystemDefinedName;
        public bool IsSystemDefinedName => Tag == 32;
        public static UnresolvedReason IdentifierNotFound => _unique_IdentifierNotFound;
        public bool IsIdentifierNotFound => Tag == 33;
        public static UnresolvedReason NewObjectTypeNotAnalyzed(ObjectType item) =>
             new ObjectTypeNotAnalyzed(item);
        public bool IsObjectTypeNotAnalyzed => Tag == 34;
        public static UnresolvedReason NewInapplicableObjectType(ObjectType item) =>
             new InapplicableObjectType(item);
        public bool IsInapplicableObjectType => Tag == 35;
        public static UnresolvedReason LeftHandSideOfDotExpressionUnresolvable => _unique_LeftHandSideOfDotExpressionUnresolvable;
        public bool IsLeftHandSideOfDotExpressionUnresolvable => Tag == 36;
        public static UnresolvedReason ScopeOfWithDoExpressionUnresolvable => _unique_ScopeOfWithDoExpressionUnresolvable;
        public bool IsScopeOfWithDoExpressionUnresolvable => Tag == 37;
        public static UnresolvedReason LefthandSideOfScopeExpressionUnresolvable => _unique_LefthandSideOfScopeExpressionUnresolvable;
        public bool IsLefthandSideOfScopeExpressionUnresolvable => Tag == 38;
        public static UnresolvedReason CouldNotResolveRhsOfScopeOperator => _unique_CouldNotResolveRhsOfScopeOperator;
        public bool IsCouldNotResolveRhsOfScopeOperator => Tag == 39;
        public static UnresolvedReason RighthandSideOfScopeOperatorNotIdentifier => _unique_RighthandSideOfScopeOperatorNotIdentifier;
        public bool IsRighthandSideOfScopeOperatorNotIdentifier => Tag == 40;
        public static UnresolvedReason CouldNotResolveAsFieldOfATable => _unique_CouldNotResolveAsFieldOfATable;
        public bool IsCouldNotResolveAsFieldOfATable => Tag == 41;
        public static UnresolvedReason CouldNotResolveAsControlOrAction => _unique_CouldNotResolveAsControlOrAction;
        public bool IsCouldNotResolveAsControlOrAction => Tag == 42;
        public static UnresolvedReason CouldNotFindTableForFieldResolution =>
            _unique_CouldNotFindTableForFieldResolution;
        public bool IsCouldNotFindTableForFieldResolution => Tag == 43;
        public static UnresolvedReason CouldNotFindUsageTypeOfIdentifierInTableRelation =>
           _unique_CouldNotFindUsageTypeOfIdentifierInTableRelation;
        public bool IsCouldNotFindUsageTypeOfIdentifierInTableRelation => Tag == 44;
        public static UnresolvedReason CouldNotFindTableForFieldGroupResolution =>
            _unique_CouldNotFindTableForFieldGroupResolution;
        public bool IsCouldNotFindTableForFieldGroupResolution => Tag == 45;
        public static UnresolvedReason ResolutionRejected => _unique_ResolutionRejected;
        public bool IsResolutionRejected => Tag == 46;
        /// <summary>
        /// Tags 47 and 48 carry a single descriptive string, read through the lower-case
        /// typeResolutionFailure and argumentTypes properties. The string is kept verbatim and not
        /// parsed.
        /// </summary>
        public static UnresolvedReason NewCouldNotResolveArgumentType(string _typeResolutionFailure) =>
             new CouldNotResolveArgumentType(_typeResolutionFailure);
        public bool IsCouldNotResolveArgumentType => Tag == 47;
        public static UnresolvedReason NewNoOverloadedMethodsMatchArgumentTypes(string _argumentTypes) =>
             new NoOverloadedMethodsMatchArgumentTypes(_argumentTypes);
        public bool IsNoOverloadedMethodsMatchArgumentTypes => Tag == 48;
        public static UnresolvedReason NoEnclosingProperty => _unique_NoEnclosingProperty;
        public bool IsNoEnclosingProperty => Tag == 49;
        public static UnresolvedReason PageFieldReferenceExpected => _unique_PageFieldReferenceExpected;
        public bool IsPageFieldReferenceExpected => Tag == 50;
        public static UnresolvedReason NewUnexpectedObjectTypeOfOrderByProperty(ObjectReference item) =>
             new UnexpectedObjectTypeOfOrderByProperty(item);
        public bool IsUnexpectedObjectTypeOfOrderByProperty => Tag == 51;
        public static UnresolvedReason NewUnexpectedProperty(Identifier item) =>
             new UnexpectedProperty(item);
        public bool IsUnexpectedProperty => Tag == 52;
        public static UnresolvedReason NewUnexpectedObjectTypeForEventSubscriber(ObjectType item) =>
             new UnexpectedObjectTypeForEventSubscriber(item);
        public bool IsUnexpectedObjectTypeForEventSubscriber => Tag == 53;
        public static UnresolvedReason StepTypeMismatch => _unique_StepTypeMismatch;
        public bool IsStepTypeMismatch => Tag == 54;
        public static UnresolvedReason NewNamespaceNotFound(QualifiedName item) =>
             new NamespaceNotFound(item);
        public bool IsNamespaceNotFound => Tag == 55;
        public static UnresolvedReason ModuleScopeNotFound => _unique_ModuleScopeNotFound;
        public bool IsModuleScopeNotFound => Tag == 56;
        /// <summary>
        /// A string payload that, unlike the other string cases, is stored in item and exposed
        /// through Item.
        /// </summary>
        public static UnresolvedReason NewCouldNotDetermineObjectType(string item) =>
             new CouldNotDetermineObjectType(item);
        public bool IsCouldNotDetermineObjectType => Tag == 57;
        public static UnresolvedReason CouldNotResolveTableOfCalcField => _unique_CouldNotResolveTableOfCalcField;
        public bool IsCouldNotResolveTableOfCalcField => Tag == 58;
        public static UnresolvedReason CalcFieldResolutionIncomplete => _unique_CalcFieldResolutionIncomplete;
        public bool IsCalcFieldResolutionIncomplete => Tag == 59;
        public static UnresolvedReason InterfaceResolutionIncomplete => _unique_InterfaceResolutionIncomplete;
        public bool IsInterfaceResolutionIncomplete => Tag == 60;
        public static UnresolvedReason NewCouldNotResolveNamespace(QualifiedName item) =>
             new CouldNotResolveNamespace(item);
        public bool IsCouldNotResolveNamespace => Tag == 61;
        public static UnresolvedReason NewCouldNotResolveAsMemberInDataType(DataType item) =>
             new CouldNotResolveAsMemberInDataType(item);
        public bool IsCouldNotResolveAsMemberInDataType => Tag == 62;
        public static UnresolvedReason NewDataTypeNotFound(TypeId item) =>
             new DataTypeNotFound(item);
        public bool IsDataTypeNotFound => Tag == 63;

        /// <summary>
        /// Maps the tag back to a case name through nameof, so a rename of the referenced class or
        /// property changes this text at compile time. Each nameof yields the simple name, whether
        /// it names a nested class or a singleton property. For example, Tag 20 gives
        /// "FieldNotFoundInIndex" and Tag 4 gives "TableNotFoundInScope". Tag 0 has no arm and
        /// lands in the discard arm, giving "ObjectReferenceByName". Any tag outside 0 to 63, such
        /// as 99, also gives "ObjectReferenceByName". A new case therefore needs its own arm here,
        /// or it will be reported under that name.
        /// </summary>
        public string Name => Tag switch
        {
            1 => nameof(ObjectNotFoundInIndex),
            2 => nameof(TableNotFoundInIndex),
            3 => nameof(RelationTableNotFoundInIndex),
            4 => nameof(TableNotFoundInScope),
            5 => nameof(PageNotFoundInIndex),
            6 => nameof(PageControlNotFoundInIndex),
            7 => nameof(PageActionNotFoundInIndex),
            8 => nameof(PageViewNotFoundInIndex),
            9 => nameof(AnalysisViewNotFoundInIndex),
            10 => nameof(QueryColumnOrFilterNotFoundInIndex),
            11 => nameof(QueryDataItemNotFoundInIndex),
            12 => nameof(ReportDataItemNotFoundInIndex),
            13 => nameof(ReportBaseNotFoundInIndex),
            14 => nameof(ReportDataItemTableNotFoundInIndex),
            15 => nameof(QueryColumnTableNotFoundInIndex),
            16 => nameof(NoKeyMatchesFields),
            17 => nameof(ScopeNotFound),
            18 => nameof(BaseObjectNotFoundInIndex),
            19 => nameof(TableTriggerNotFoundInIndex),
            20 => nameof(FieldNotFoundInIndex),
            21 => nameof(FieldGroupNotFoundInIndex),
            22 => nameof(DotNetTypeNotFoundInIndex),
            23 => nameof(EnumValueNotFoundInIndex),
            24 => nameof(OptionValueNotFoundInType),
            25 => nameof(NotResolvableOrNotExternallyReachableInObject),
            26 => nameof(NotResolvableInObject),
            27 => nameof(CouldNotResolveInNameSpaceScope),
            28 => nameof(ControlHasNoObjectReference),
            29 => nameof(CouldNotResolveInObjectScope),
            30 => nameof(NotResolvingDotNetTypes),
            31 => nameof(UnexpectedTypedScope),
            32 => nameof(SystemDefinedName),
            33 => nameof(IdentifierNotFound),
            34 => nameof(ObjectTypeNotAnalyzed),
            35 => nameof(InapplicableObjectType),
            36 => nameof(LeftHandSideOfDotExpressionUnresolvable),
            37 => nameof(ScopeOfWithDoExpressionUnresolvable),
            38 => nameof(LefthandSideOfScopeExpressionUnresolvable),
            39 => nameof(CouldNotResolveRhsOfScopeOperator),
            40 => nameof(RighthandSideOfScopeOperatorNotIdentifier),
            41 => nameof(CouldNotResolveAsFieldOfATable),
            42 => nameof(CouldNotResolveAsControlOrAction),
            43 => nameof(CouldNotFindTableForFieldResolution),
            44 => nameof(CouldNotFindUsageTypeOfIdentifierInTableRelation),
            45 => nameof(CouldNotFindTableForFieldGroupResolution),
            46 => nameof(ResolutionRejected),
            47 => nameof(CouldNotResolveArgumentType),
            48 => nameof(NoOverloadedMethodsMatchArgumentTypes),
            49 => nameof(NoEnclosingProperty),
            50 => nameof(PageFieldReferenceExpected),
            51 => nameof(UnexpectedObjectTypeOfOrderByProperty),
            52 => nameof(UnexpectedProperty),
            53 => nameof(UnexpectedObjectTypeForEventSubscriber),
            54 => nameof(StepTypeMismatch),
            55 => nameof(NamespaceNotFound),
            56 => nameof(ModuleScopeNotFound),
            57 => nameof(CouldNotDetermineObjectType),
            58 => nameof(CouldNotResolveTableOfCalcField),
            59 => nameof(CalcFieldResolutionIncomplete),
            60 => nameof(InterfaceResolutionIncomplete),
            61 => nameof(CouldNotResolveNamespace),
            62 => nameof(CouldNotResolveAsMemberInDataType),
            63 => nameof(DataTypeNotFound),
            _ => nameof(ObjectReferenceByName)
        };

        /// <summary>
        /// Each nested class fixes its tag in its constructor's base(...) call. Its constructor is
        /// internal, so code outside the assembly cannot derive from it or build it except through
        /// the matching New* factory. The classes are not sealed, but the internal base constructor
        /// is the only one shown.
        /// </summary>
        [Serializable]
        public class ObjectReferenceByName : UnresolvedReason
        {
            /// <summary>
            /// Readonly, so the payload stays fixed once the case is built. The public Item
            /// property only reads it.
            /// </summary>
            internal readonly ObjectReference item;
            internal ObjectReferenceByName(ObjectReference item) : base(0) { this.item = item; }
            public ObjectReference Item => item;
        }

        [Serializable]
        public class ObjectNotFoundInIndex : UnresolvedReason
        {
            internal readonly ObjectReference item;
            internal ObjectNotFoundInIndex(ObjectReference item) : base(1) { this.item = item; }
            public ObjectReference Item => item;
        }

        /// <summary>
        /// Check IsTableNotFoundInIndex (Tag 2) before casting an UnresolvedReason to this class. A
        /// direct cast of a value with any other tag throws InvalidCastException, while `as` gives
        /// null. A type pattern such as `is TableNotFoundInIndex t` does the test and the cast in
        /// one step.
        /// </summary>
        [Serializable]
        public class TableNotFoundInIndex : UnresolvedReason
        {
            internal readonly QualifiableObjectReference item;
            internal TableNotFoundInIndex(QualifiableObjectReference item) : base(2) { this.item = item; }
            public QualifiableObjectReference Item => item;
        }

        [Serializable]
        public class RelationTableNotFoundInIndex : UnresolvedReason
        {
            internal readonly QualifiedName item;
            internal RelationTableNotFoundInIndex(QualifiedName item) : base(3) { this.item = item; }
            public QualifiedName Item => item;
        }

        /// <summary>
        /// Stores an ObjectReference, just like tags 0, 1, 25, 26, 29 and 51. A handler that
        /// switches on the payload type alone cannot tell these cases apart.
        /// </summary>
        [Serializable]
        public class PageNotFoundInIndex : UnresolvedReason
        {
            internal readonly ObjectReference item;
            internal PageNotFoundInIndex(ObjectReference item) : base(5) { this.item = item; }
            public ObjectReference Item => item;
        }

        /// <summary>
        /// Like the other QualifiedObjectReference cases, it stores the argument without copying or
        /// validating it. Item returns that same reference.
        /// </summary>
        [Serializable]
        public class PageControlNotFoundInIndex : UnresolvedReason
        {
            internal readonly QualifiedObjectReference item;
            internal PageControlNotFoundInIndex(QualifiedObjectReference item) : base(6) { this.item = item; }
            public QualifiedObjectReference Item => item;
        }

        [Serializable]
        public class PageActionNotFoundInIndex : UnresolvedReason
        {
            internal readonly QualifiedObjectReference item;
            internal PageActionNotFoundInIndex(QualifiedObjectReference item) : base(7) { this.item = item; }
            public QualifiedObjectReference Item => item;
        }

        [Serializable]
        public class PageViewNotFoundInIndex : UnresolvedReason
        {
            internal readonly QualifiedObjectReference item;
            internal PageViewNotFoundInIndex(QualifiedObjectReference item) : base(8) { this.item = item; }
            public QualifiedObjectReference Item => item;
        }

        [Serializable]
        public class AnalysisViewNotFoundInIndex : UnresolvedReason
        {
            internal readonly QualifiedObjectReference item;
            internal AnalysisViewNotFoundInIndex(QualifiedObjectReference item) : base(9) { this.item = item; }
            public QualifiedObjectReference Item => item;
        }

        [Serializable]
        public class QueryColumnOrFilterNotFoundInIndex : UnresolvedReason
        {
            internal readonly QualifiedObjectReference item;
            internal QueryColumnOrFilterNotFoundInIndex(QualifiedObjectReference item) : base(10) { this.item = item; }
            public QualifiedObjectReference Item => item;
        }

        [Serializable]
        public class QueryDataItemNotFoundInIndex : UnresolvedReason
        {
            internal readonly QualifiedObjectReference item;
            internal QueryDataItemNotFoundInIndex(QualifiedObjectReference item) : base(11) { this.item = item; }
            public QualifiedObjectReference Item => item;
        }

        [Serializable]
        public class ReportDataItemNotFoundInIndex : UnresolvedReason
        {
            internal readonly QualifiedObjectReference item;
            internal ReportDataItemNotFoundInIndex(QualifiedObjectReference item) : base(12) { this.item = item; }
            public QualifiedObjectReference Item => item;
        }

        /// <summary>
        /// Tags 13 and 14 keep an Identifier rather than an object reference. Code that reads the
        /// payload must use the Identifier API for these two cases.
        /// </summary>
        [Serializable]
        public class ReportBaseNotFoundInIndex : UnresolvedReason
        {
            internal readonly Identifier item;
            internal ReportBaseNotFoundInIndex(Identifier item) : base(13) { this.item = item; }
            public Identifier Item => item;
        }

        [Serializable]
        public class ReportDataItemTableNotFoundInIndex : UnresolvedReason
        {
            internal readonly Identifier item;
            internal ReportDataItemTableNotFoundInIndex(Identifier item) : base(14) { this.item = item; }
            public Identifier Item => item;
        }

        /// <summary>
        /// The only nested class holding two non-string payloads, exposed in construction order as
        /// Item1 and Item2. The constructor assigns both after base(16) has set the tag.
        /// </summary>
        [Serializable]
        public class NoKeyMatchesFields : UnresolvedReason
        {
            internal readonly ObjectReference item1;
            internal readonly FSharpList<Identifier> item2;
            internal NoKeyMatchesFields(ObjectReference item1, FSharpList<Identifier> item2) : base(16)
            {
                this.item1 = item1;
                this.item2 = item2;
            }
            public ObjectReference Item1 => item1;
            public FSharpList<Identifier> Item2 => item2;
        }

        /// <summary>
        /// The property is named extensionObjectRef rather than Item, and its backing field shares
        /// the factory parameter's name. Both names must be kept if the stored reference is
        /// renamed.
        /// </summary>
        [Serializable]
        public class BaseObjectNotFoundInIndex : UnresolvedReason
        {
            internal readonly QualifiableObjectReference _extensionObjectRef;
            internal BaseObjectNotFoundInIndex(QualifiableObjectReference _extensionObjectRef) : base(18)
            {
                this._extensionObjectRef = _extensionObjectRef;
            }
            public QualifiableObjectReference extensionObjectRef => _extensionObjectRef;
        }

        /// <summary>
        /// Keeps the owning object as Item1 and the trigger name as a separate string. There is no
        /// Item2, so callers read triggerName directly.
        /// </summary>
        [Serializable]
        public class TableTriggerNotFoundInIndex : UnresolvedReason
        {
            internal readonly ObjectReference item1;
            internal readonly string _triggerName;
            internal TableTriggerNotFoundInIndex(ObjectReference item1, string _triggerName) : base(19)
            {
                this.item1 = item1;
                this._triggerName = _triggerName;
            }
            public ObjectReference Item1 => item1;
            public string triggerName => _triggerName;
        }

        /// <summary>
        /// For example, NewFieldNotFoundInIndex(table, "Amount") builds an instance whose Tag is
        /// 20. IsFieldNotFoundInIndex is true for it, and Name gives "FieldNotFoundInIndex". After
        /// a cast, Item1 is table and fieldName is "Amount". A null name string is stored as null,
        /// because nothing here checks it.
        /// </summary>
        [Serializable]
        public class FieldNotFoundInIndex : UnresolvedReason
        {
            internal readonly ObjectReference item1;
            internal readonly string _fieldName;
            internal FieldNotFoundInIndex(ObjectReference item1, string _fieldName) : base(20)
            {
                this.item1 = item1;
                this._fieldName = _fieldName;
            }
            public ObjectReference Item1 => item1;
            public string fieldName => _fieldName;
        }

        /// <summary>
        /// Same shape as FieldNotFoundInIndex but with tag 21. Only the tag or the class separates
        /// a missing field group from a missing field with the same object and name.
        /// </summary>
        [Serializable]
        public class FieldGroupNotFoundInIndex : UnresolvedReason
        {
            internal readonly ObjectReference item1;
            internal readonly string _fieldGroupName;
            internal FieldGroupNotFoundInIndex(ObjectReference item1, string _fieldGroupName) : base(21)
            {
                this.item1 = item1;
                this._fieldGroupName = _fieldGroupName;
            }
            public ObjectReference Item1 => item1;
            public string fieldGroupName => _fieldGroupName;
        }

        [Serializable]
        public class DotNetTypeNotFoundInIndex : UnresolvedReason
        {
            internal readonly string _typeId;
            internal DotNetTypeNotFoundInIndex(string _typeId) : base(22) { this._typeId = _typeId; }
            public string typeId => _typeId;
        }

        /// <summary>
        /// Naming the property value is legal, because value is only a contextual keyword inside
        /// property setters. Callers read it as reason.value after casting.
        /// </summary>
        [Serializable]
        public class EnumValueNotFoundInIndex : UnresolvedReason
        {
            internal readonly ObjectReference item1;
            internal readonly string _value;
            internal EnumValueNotFoundInIndex(ObjectReference item1, string _value) : base(23)
            {
                this.item1 = item1;
                this._value = _value;
            }
            public ObjectReference Item1 => item1;
            public string value => _value;
        }

        /// <summary>
        /// Holds only the value string, with no ObjectReference. Unlike EnumValueNotFoundInIndex,
        /// it cannot say which object was searched.
        /// </summary>
        [Serializable]
        public class OptionValueNotFoundInType : UnresolvedReason
        {
            internal readonly string _value;
            internal OptionValueNotFoundInType(string _value) : base(24) { this._value = _value; }
            public string value => _value;
        }

        /// <summary>
        /// Tags 25 and 26 store the same kind of ObjectReference payload. Keeping them apart relies
        /// entirely on which factory the caller used.
        /// </summary>
        [Serializable]
        public class NotResolvableOrNotExternallyReachableInObject : UnresolvedReason
        {
            internal readonly ObjectReference item;
            internal NotResolvableOrNotExternallyReachableInObject(ObjectReference item) : base(25) { this.item = item; }
            public ObjectReference Item => item;
        }

        [Serializable]
        public class NotResolvableInObject : UnresolvedReason
        {
            internal readonly ObjectReference item;
            internal NotResolvableInObject(ObjectReference item) : base(26) { this.item = item; }
            public ObjectReference Item => item;
        }

        /// <summary>
        /// Tags 27 and 62 both store a DataType, in this class and in
        /// CouldNotResolveAsMemberInDataType. The payload is kept as given in both.
        /// </summary>
        [Serializable]
        public class CouldNotResolveInNameSpaceScope : UnresolvedReason
        {
            internal readonly DataType item;
            internal CouldNotResolveInNameSpaceScope(DataType item) : base(27) { this.item = item; }
            public DataType Item => item;
        }

        /// <summary>
        /// Stores an Identifier under _controlId and exposes it as controlId, again not as Item.
        /// </summary>
        [Serializable]
        public class ControlHasNoObjectReference : UnresolvedReason
        {
            internal readonly Identifier _controlId;
            internal ControlHasNoObjectReference(Identifier _controlId) : base(28) { this._controlId = _controlId; }
            public Identifier controlId => _controlId;
        }

        [Serializable]
        public class CouldNotResolveInObjectScope : UnresolvedReason
        {
            internal readonly ObjectReference item;
            internal CouldNotResolveInObjectScope(ObjectReference item) : base(29) { this.item = item; }
            public ObjectReference Item => item;
        }

        /// <summary>
        /// The only case whose payload is a TypeDefinition, stored as given and read back through
        /// Item.
        /// </summary>
        [Serializable]
        public class UnexpectedTypedScope : UnresolvedReason
        {
            internal readonly TypeDefinition item;
            internal UnexpectedTypedScope(TypeDefinition item) : base(31) { this.item = item; }
            public TypeDefinition Item => item;
        }

        /// <summary>
        /// Tags 34, 35 and 53 each keep an ObjectType, read back through Item. As elsewhere, no
        /// check is made on the value passed in.
        /// </summary>
        [Serializable]
        public class ObjectTypeNotAnalyzed : UnresolvedReason
        {
            internal readonly ObjectType item;
            internal ObjectTypeNotAnalyzed(ObjectType item) : base(34) { this.item = item; }
            public ObjectType Item => item;
        }

        [Serializable]
        public class InapplicableObjectType : UnresolvedReason
        {
            internal readonly ObjectType item;
            internal InapplicableObjectType(ObjectType item) : base(35) { this.item = item; }
            public ObjectType Item => item;
        }

        /// <summary>
        /// A single-string case whose text goes into _typeResolutionFailure and comes back
        /// unchanged through typeResolutionFailure.
        /// </summary>
        [Serializable]
        public class CouldNotResolveArgumentType : UnresolvedReason
        {
            internal readonly string _typeResolutionFailure;
            internal CouldNotResolveArgumentType(string _typeResolutionFailure) : base(47)
            {
                this._typeResolutionFailure = _typeResolutionFailure;
            }
            public string typeResolutionFailure => _typeResolutionFailure;
        }

        [Serializable]
        public class NoOverloadedMethodsMatchArgumentTypes : UnresolvedReason
        {
            internal readonly string _argumentTypes;
            internal NoOverloadedMethodsMatchArgumentTypes(string _argumentTypes) : base(48)
            {
                this._argumentTypes = _argumentTypes;
            }
            public string argumentTypes => _argumentTypes;
        }

        [Serializable]
        public class UnexpectedObjectTypeOfOrderByProperty : UnresolvedReason
        {
            internal readonly ObjectReference item;
            internal UnexpectedObjectTypeOfOrderByProperty(ObjectReference item) : base(51) { this.item = item; }
            public ObjectReference Item => item;
        }

        [Serializable]
        public class UnexpectedProperty : UnresolvedReason
        {
            internal readonly Identifier item;
            internal UnexpectedProperty(Identifier item) : base(52) { this.item = item; }
            public Identifier Item => item;
        }

        [Serializable]
        public class UnexpectedObjectTypeForEventSubscriber : UnresolvedReason
        {
            internal readonly ObjectType item;
            internal UnexpectedObjectTypeForEventSubscriber(ObjectType item) : base(53) { this.item = item; }
            public ObjectType Item => item;
        }

        /// <summary>
        /// Tags 3, 55 and 61 all store a QualifiedName. A QualifiedName seen in a payload
        /// identifies the case only together with its tag.
        /// </summary>
        [Serializable]
        public class NamespaceNotFound : UnresolvedReason
        {
            internal readonly QualifiedName item;
            internal NamespaceNotFound(QualifiedName item) : base(55) { this.item = item; }
            public QualifiedName Item => item;
        }

        /// <summary>
        /// Holds a string exposed as Item, the one string case here that uses the Item naming.
        /// </summary>
        [Serializable]
        public class CouldNotDetermineObjectType : UnresolvedReason
        {
            internal readonly string item;
            internal CouldNotDetermineObjectType(string item) : base(57) { this.item = item; }
            public string Item => item;
        }

        [Serializable]
        public class CouldNotResolveNamespace : UnresolvedReason
        {
            internal readonly QualifiedName item;
            internal CouldNotResolveNamespace(QualifiedName item) : base(61) { this.item = item; }
            public QualifiedName Item => item;
        }

        [Serializable]
        public class CouldNotResolveAsMemberInDataType : UnresolvedReason
        {
            internal readonly DataType item;
            internal CouldNotResolveAsMemberInDataType(DataType item) : base(62) { this.item = item; }
            public DataType Item => item;
        }

        /// <summary>
        /// The highest tag, 63, which Name lists as its last explicit arm. A case added after this
        /// one needs an unused number, a matching Is* check, a New* factory or singleton property,
        /// and its own arm in Name.
        /// </summary>
        [Serializable]
        public class DataTypeNotFound : UnresolvedReason
        {
            internal readonly TypeId item;
            internal DataTypeNotFound(TypeId item) : base(63) { this.item = item; }
            public TypeId Item => item;
        }
    }
}
