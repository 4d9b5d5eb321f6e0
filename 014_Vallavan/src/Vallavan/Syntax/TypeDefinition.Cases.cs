/*
 * Models a data type as a closed F# union. An abstract base holds an integer tag, and each case is
 * a sealed nested subclass that passes its own fixed tag to the base constructor. Static NewX
 * methods build the cases and IsX properties test the tag. Almost every case carries its source
 * positions; some add a length, a Reference, a nested TypeDefinition, a name or a list. Equals and
 * GetHashCode switch on the tag, cast to the matching subclass, and compare or mix that case's
 * fields, so a tag value and its subclass must always agree.
 */
using System;
using System.Collections;
using System.Collections.Immutable;
using System.Diagnostics;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;

namespace Vallavan.Syntax;

/// <summary>
/// A data type. The cases from TypeWebServiceActionContext on are declared in TypeDefinition.cs and
/// Compiler.Syntax.cs; the debugger views are in Syntax.cs.
/// </summary>
[Serializable]
[CompilationMapping(SourceConstructFlags.SumType)]
[DebuggerDisplay("{__DebugDisplay(),nq}")]
public abstract partial class TypeDefinition : IEquatable<TypeDefinition>, IStructuralEquatable
{
    /// <summary>
    /// One constant per case, numbered in declaration order. Each equals the value a subclass
    /// passes to the base constructor and the label used in Equals and GetHashCode; changing one
    /// requires changing all three.
    /// </summary>
    public static class Tags
    {
        /// <summary>
        /// Numbering starts at 0, so every tag is also the seed that GetHashCode mixes first for
        /// that case.
        /// </summary>
        public const int TypeAction = 0;
        public const int TypeBlob = 1;
        public const int TypeDate = 2;
        public const int TypeTime = 3;
        public const int TypeInteger = 4;
        public const int TypeBoolean = 5;
        public const int TypeDateTime = 6;
        public const int TypeDecimal = 7;
        public const int TypeByte = 8;
        public const int TypeRecordRef = 9;
        public const int TypeGUID = 10;
        public const int TypeDialog = 11;
        public const int TypeExecutionMode = 12;
        public const int TypeChar = 13;
        public const int TypeDateFormula = 14;
        public const int TypeOption = 15;
        public const int TypeTableFilter = 16;
        public const int TypeTransactionType = 17;
        public const int TypeClientType = 18;
        public const int TypeVariant = 19;
        public const int TypeInStream = 20;
        public const int TypeOutStream = 21;
        public const int TypeFieldRef = 22;
        public const int TypeKeyRef = 23;
        public const int TypeFile = 24;
        public const int TypeRecordID = 25;
        public const int TypeBigInteger = 26;
        public const int TypeDuration = 27;
        public const int TypeBigText = 28;
        public const int TypeFilterPageBuilder = 29;
        public const int TypeTextEncoding = 30;
        public const int TypeTableConnectionType = 31;
        public const int TypeReportFormat = 32;
        public const int TypeCode = 33;
        /// <summary>
        /// TypeText and TypeSecretText have adjacent tags, but each keeps its own case label, so
        /// they never compare equal even with the same length and positions.
        /// </summary>
        public const int TypeText = 34;
        public const int TypeSecretText = 35;
        /// <summary>
        /// TypeRecord and TypeTemporaryRecord hold the same kinds of data; only these two tags, 36
        /// and 37, tell them apart.
        /// </summary>
        public const int TypeRecord = 36;
        public const int TypeTemporaryRecord = 37;
        public const int TypeCodeunit = 38;
        public const int TypeInterface = 39;
        public const int TypeControlAddIn = 40;
        public const int TypePage = 41;
        public const int TypeTestPage = 42;
        public const int TypeTestRequestPage = 43;
        public const int TypeTestPermissions = 44;
        public const int TypeNotification = 45;
        public const int TypeNotificationScope = 46;
        public const int TypeMedia = 47;
        public const int TypeMediaSet = 48;
        public const int TypeSessionSettings = 49;
        public const int TypeDataClassification = 50;
        public const int TypeVerbosity = 51;
        public const int TypeReport = 52;
        public const int TypeXMLport = 53;
        public const int TypeQuery = 54;
        public const int TypeDotNet = 55;
        public const int TypeArray = 56;
        public const int TypeEnum = 57;
        public const int TypeTextConst = 58;
        public const int TypeSimpleUnspecified = 59;
        public const int TypeDictionary = 60;
        public const int TypeList = 61;
        public const int TypeLabel = 62;
        public const int TypeXmlAttribute = 63;
        public const int TypeXmlAttributeCollection = 64;
        public const int TypeXmlCData = 65;
        public const int TypeXmlComment = 66;
        public const int TypeXmlDeclaration = 67;
        public const int TypeXmlDocument = 68;
        public const int TypeXmlDocumentType = 69;
        public const int TypeXmlElement = 70;
        public const int TypeXmlNamespaceManager = 71;
        public const int TypeXmlNameTable = 72;
        public const int TypeXmlNode = 73;
        public const int TypeXmlNodeList = 74;
        public const int TypeXmlProcessingInstruction = 75;
        public const int TypeXmlReadOptions = 76;
        public const int TypeXmlText = 77;
        public const int TypeXmlWriteOptions = 78;
        public const int TypeJsonArray = 79;
        public const int TypeJsonObject = 80;
        public const int TypeJsonToken = 81;
        public const int TypeJsonValue = 82;
        public const int TypeHttpHeaders = 83;
        public const int TypeHttpRequestType = 84;
        public const int TypeHttpRequestMessage = 85;
        public const int TypeHttpResponseMessage = 86;
        public const int TypeTestHttpRequestMessage = 87;
        public const int TypeTestHttpResponseMessage = 88;
        public const int TypeHttpClient = 89;
        public const int TypeHttpContent = 90;
        public const int TypeModuleDependencyInfo = 91;
        public const int TypeModuleInfo = 92;
        public const int TypeTextBuilder = 93;
        public const int TypeVersion = 94;
        /// <summary>
        /// Cases from 95 on have no NewX factory or IsX property among these members, so callers
        /// test them with Tag or a type check.
        /// </summary>
        public const int TypeWebServiceActionContext = 95;
        public const int TypeWebServiceActionResultCode = 96;
        public const int TypeObjectType = 97;
        public const int TypeDefaultLayout = 98;
        public const int TypeSecurityFilter = 99;
        /// <summary>
        /// TypeAny is the only tag without a data-carrying subclass. Equals sends it to its default
        /// branch, and GetHashCode returns 100 for it.
        /// </summary>
        public const int TypeAny = 100;
        /// <summary>
        /// TypeGeneric carries a name but no positions, unlike the cases around it.
        /// </summary>
        public const int TypeGeneric = 101;
        public const int TypeDataScope = 102;
        public const int TypeErrorInfo = 103;
        public const int TypeErrorType = 104;
        public const int TypeExecutionContext = 105;
        public const int TypeFieldClass = 106;
        public const int TypeFieldType = 107;
        public const int TypePageBackgroundTaskErrorLevel = 108;
        public const int TypeTransactionModel = 109;
        public const int TypeTelemetryScope = 110;
        public const int TypeDataTransfer = 111;
        public const int TypeIsolationLevel = 112;
        public const int TypePromptMode = 113;
        public const int TypeFileUpload = 114;
        public const int TypeCookie = 115;
        public const int TypePageStyle = 116;
        public const int TypeReportLayoutType = 117;
        public const int TypeTestAction = 118;
        public const int TypeTestField = 119;
        public const int TypeTestFilter = 120;
        public const int TypeTestPart = 121;
        public const int TypeRequestPage = 122;
        public const int TypeSecurityOperationResult = 123;
        public const int TypeAuditCategory = 124;
        public const int TypeDataSourceContext = 125;
        public const int TypeTestHandlerContext = 126;
    }

    /// <summary>
    /// Written once by the base constructor and read by every IsX property, Equals and GetHashCode.
    /// It alone decides which subclass a value is cast to in those switches.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal readonly int _tag;

    /// <summary>
    /// The shared TypeAny instance. The case has no fields, so one object can serve every use, and
    /// Equals treats any two values tagged 100 as equal.
    /// </summary>
    internal static readonly TypeDefinition _unique_TypeAny = new _TypeAny();

    /// <summary>
    /// Internal, so only code in this assembly can add a subclass. Each subclass must pass the Tags
    /// constant matching its own type, or the casts in Equals and GetHashCode will fail.
    /// </summary>
    internal TypeDefinition(int _tag)
    {
        this._tag = _tag;
    }

    /// <summary>
    /// Returns the raw tag so callers can switch on the Tags constants instead of running many IsX
    /// checks.
    /// </summary>
    public int Tag => _tag;

    /// <summary>
    /// Wraps the positions in a tag-0 TypeAction. The result is typed as the base class, so callers
    /// test IsTypeAction or Tag before casting to read Item.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
    public static TypeDefinition NewTypeAction(ImmutableArray<Position> item) => new TypeAction(item);

    /// <summary>
    /// Equivalent to Tag == Tags.TypeAction. TypeAction's constructor is the only one passing 0, so
    /// this is true exactly for values built through NewTypeAction.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsTypeAction => _tag == 0;

    /// <summary>
    /// Each call allocates a new tag-1 TypeBlob. Two blobs made from equal positions still compare
    /// equal through Equals.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.UnionCase, 1)]
    public static TypeDefinition NewTypeBlob(ImmutableArray<Position> item) => new TypeBlob(item);

    /// <summary>
    /// A plain integer comparison that involves no cast, so it is safe on any TypeDefinition.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsTypeBlob => _tag == 1;

    /// <summary>
    /// Returns a tag-2 TypeDate whose only data is the given positions.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.UnionCase, 2)]
    public static TypeDefinition NewTypeDate(ImmutableArray<Position> item) => new TypeDate(item);

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsTypeDate => _tag == 2;

    /// <summary>
    /// Builds the tag-3 case. The positions are the only data that later tells one TypeTime from
    /// another.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.UnionCase, 3)]
    public static TypeDefinition NewTypeTime(ImmutableArray<Position> item) => new TypeTime(item);

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsTypeTime => _tag == 3;

    /// <summary>
    /// Produces tag 4; the positions come back through TypeInteger.Item.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.UnionCase, 4)]
    public static TypeDefinition NewTypeInteger(ImmutableArray<Position> item) => new TypeInteger(item);

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsTypeInteger => _tag == 4;

    /// <summary>
    /// Builds the tag-5 TypeBoolean. Neither this method nor the constructor checks the positions
    /// array.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.UnionCase, 5)]
    public static TypeDefinition NewTypeBoolean(ImmutableArray<Position> item) => new TypeBoolean(item);

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsTypeBoolean => _tag == 5;

    /// <summary>
    /// Builds the tag-6 case, for which IsTypeDateTime will be true.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.UnionCase, 6)]
    public static TypeDefinition NewTypeDateTime(ImmutableArray<Position> item) => new TypeDateTime(item);

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsTypeDateTime => _tag == 6;

    /// <summary>
    /// Builds tag 7. The positions value is stored as passed, and that stored value is what
    /// equality and hashing later read.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.UnionCase, 7)]
    public static TypeDefinition NewTypeDecimal(ImmutableArray<Position> item) => new TypeDecimal(item);

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsTypeDecimal => _tag == 7;

    /// <summary>
    /// Returns a tag-8 TypeByte around the positions.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.UnionCase, 8)]
    public static TypeDefinition NewTypeByte(ImmutableArray<Position> item) => new TypeByte(item);

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsTypeByte => _tag == 8;

    /// <summary>
    /// Builds tag 9. TypeRecordRef carries only positions, unlike TypeRecord, which also holds a
    /// Reference.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.UnionCase, 9)]
    public static TypeDefinition NewTypeRecordRef(ImmutableArray<Position> item) => new TypeRecordRef(item);

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsTypeRecordRef => _tag == 9;

    /// <summary>
    /// Builds the tag-10 TypeGUID from positions alone.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.UnionCase, 10)]
    public static TypeDefinition NewTypeGUID(ImmutableArray<Position> item) => new TypeGUID(item);

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsTypeGUID => _tag == 10;

    /// <summary>
    /// Builds the tag-11 TypeDialog; no other data is recorded.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.UnionCase, 11)]
    public static TypeDefinition NewTypeDialog(ImmutableArray<Position> item) => new TypeDialog(item);

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsTypeDialog => _tag == 11;

    /// <summary>
    /// Builds the tag-12 TypeExecutionMode.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.UnionCase, 12)]
    public static TypeDefinition NewTypeExecutionMode(ImmutableArray<Position> item) => new TypeExecutionMode(item);

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsTypeExecutionMode => _tag == 12;

    /// <summary>
    /// Builds tag 13. TypeChar takes no length, unlike TypeCode and TypeText.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.UnionCase, 13)]
    public static TypeDefinition NewTypeChar(ImmutableArray<Position> item) => new TypeChar(item);

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsTypeChar => _tag == 13;

    /// <summary>
    /// Builds the tag-14 TypeDateFormula from its positions.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.UnionCase, 14)]
    public static TypeDefinition NewTypeDateFormula(ImmutableArray<Position> item) => new TypeDateFormula(item);

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsTypeDateFormula => _tag == 14;

    /// <summary>
    /// Tag 15 is the first case with two fields: item1 is the list of optional identifiers and
    /// item2 the positions, exposed as Item1 and Item2 in that order.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.UnionCase, 15)]
    public static TypeDefinition NewTypeOption(FSharpList<FSharpOption<Identifier>> item1, ImmutableArray<Position> item2) => new TypeOption(item1, item2);

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsTypeOption => _tag == 15;

    /// <summary>
    /// Builds the tag-16 TypeTableFilter with positions only.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.UnionCase, 16)]
    public static TypeDefinition NewTypeTableFilter(ImmutableArray<Position> item) => new TypeTableFilter(item);

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsTypeTableFilter => _tag == 16;

    /// <summary>
    /// Builds the tag-17 TypeTransactionType from its positions.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.UnionCase, 17)]
    public static TypeDefinition NewTypeTransactionType(ImmutableArray<Position> item) => new TypeTransactionType(item);

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsTypeTransactionType => _tag == 17;

    /// <summary>
    /// Builds the tag-18 TypeClientType from its positions.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.UnionCase, 18)]
    public static TypeDefinition NewTypeClientType(ImmutableArray<Position> item) => new TypeClientType(item);

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsTypeClientType => _tag == 18;

    /// <summary>
    /// Builds the tag-19 TypeVariant from its positions.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.UnionCase, 19)]
    public static TypeDefinition NewTypeVariant(ImmutableArray<Position> item) => new TypeVariant(item);

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsTypeVariant => _tag == 19;

    /// <summary>
    /// Builds tag 20. TypeInStream and TypeOutStream, tag 21, share a shape and differ only in tag.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.UnionCase, 20)]
    public static TypeDefinition NewTypeInStream(ImmutableArray<Position> item) => new TypeInStream(item);

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsTypeInStream => _tag == 20;

    /// <summary>
    /// Builds the tag-21 TypeOutStream; equality against a TypeInStream fails on the tag test
    /// alone.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.UnionCase, 21)]
    public static TypeDefinition NewTypeOutStream(ImmutableArray<Position> item) => new TypeOutStream(item);

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsTypeOutStream => _tag == 21;

    /// <summary>
    /// Builds the tag-22 TypeFieldRef from its positions.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.UnionCase, 22)]
    public static TypeDefinition NewTypeFieldRef(ImmutableArray<Position> item) => new TypeFieldRef(item);

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsTypeFieldRef => _tag == 22;

    /// <summary>
    /// Builds the tag-23 TypeKeyRef from its positions.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.UnionCase, 23)]
    public static TypeDefinition NewTypeKeyRef(ImmutableArray<Position> item) => new TypeKeyRef(item);

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsTypeKeyRef => _tag == 23;

    /// <summary>
    /// Builds the tag-24 TypeFile from its positions.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.UnionCase, 24)]
    public static TypeDefinition NewTypeFile(ImmutableArray<Position> item) => new TypeFile(item);

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsTypeFile => _tag == 24;

    /// <summary>
    /// Builds the tag-25 TypeRecordID from its positions.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.UnionCase, 25)]
    public static TypeDefinition NewTypeRecordID(ImmutableArray<Position> item) => new TypeRecordID(item);

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsTypeRecordID => _tag == 25;

    /// <summary>
    /// Builds the tag-26 TypeBigInteger; it carries no size, only positions.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.UnionCase, 26)]
    public static TypeDefinition NewTypeBigInteger(ImmutableArray<Position> item) => new TypeBigInteger(item);

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsTypeBigInteger => _tag == 26;

    /// <summary>
    /// Builds the tag-27 TypeDuration from its positions.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.UnionCase, 27)]
    public static TypeDefinition NewTypeDuration(ImmutableArray<Position> item) => new TypeDuration(item);

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsTypeDuration => _tag == 27;

    /// <summary>
    /// Builds tag 28. TypeBigText has no length field, unlike TypeText.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.UnionCase, 28)]
    public static TypeDefinition NewTypeBigText(ImmutableArray<Position> item) => new TypeBigText(item);

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsTypeBigText => _tag == 28;

    /// <summary>
    /// Builds the tag-29 TypeFilterPageBuilder from its positions.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.UnionCase, 29)]
    public static TypeDefinition NewTypeFilterPageBuilder(ImmutableArray<Position> item) => new TypeFilterPageBuilder(item);

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsTypeFilterPageBuilder => _tag == 29;

    /// <summary>
    /// Builds the tag-30 TypeTextEncoding from its positions.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.UnionCase, 30)]
    public static TypeDefinition NewTypeTextEncoding(ImmutableArray<Position> item) => new TypeTextEncoding(item);

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsTypeTextEncoding => _tag == 30;

    /// <summary>
    /// Builds the tag-31 TypeTableConnectionType from its positions.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.UnionCase, 31)]
    public static TypeDefinition NewTypeTableConnectionType(ImmutableArray<Position> item) => new TypeTableConnectionType(item);

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsTypeTableConnectionType => _tag == 31;

    /// <summary>
    /// Builds the tag-32 TypeReportFormat from its positions.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.UnionCase, 32)]
    public static TypeDefinition NewTypeReportFormat(ImmutableArray<Position> item) => new TypeReportFormat(item);

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsTypeReportFormat => _tag == 32;

    /// <summary>
    /// Builds tag 33 with a required int in item1. Unlike TypeText, a TypeCode always has a number.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.UnionCase, 33)]
    public static TypeDefinition NewTypeCode(int item1, ImmutableArray<Position> item2) => new TypeCode(item1, item2);

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsTypeCode => _tag == 33;

    /// <summary>
    /// Builds tag 34 with an optional int; passing None yields a TypeText with no number, which
    /// never equals one with a number.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.UnionCase, 34)]
    public static TypeDefinition NewTypeText(FSharpOption<int> item1, ImmutableArray<Position> item2) => new TypeText(item1, item2);

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsTypeText => _tag == 34;

    /// <summary>
    /// Has the same shape as NewTypeText but yields tag 35, so the two never compare equal.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.UnionCase, 35)]
    public static TypeDefinition NewTypeSecretText(FSharpOption<int> item1, ImmutableArray<Position> item2) => new TypeSecretText(item1, item2);

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsTypeSecretText => _tag == 35;

    /// <summary>
    /// Builds tag 36 from a Reference and positions.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.UnionCase, 36)]
    public static TypeDefinition NewTypeRecord(Reference item1, ImmutableArray<Position> item2) => new TypeRecord(item1, item2);

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsTypeRecord => _tag == 36;

    /// <summary>
    /// Takes the same arguments as NewTypeRecord but yields tag 37, the only thing that
    /// distinguishes a temporary record.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.UnionCase, 37)]
    public static TypeDefinition NewTypeTemporaryRecord(Reference item1, ImmutableArray<Position> item2) => new TypeTemporaryRecord(item1, item2);

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsTypeTemporaryRecord => _tag == 37;

    /// <summary>
    /// Builds tag 38 from the Reference to the target and its positions.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.UnionCase, 38)]
    public static TypeDefinition NewTypeCodeunit(Reference item1, ImmutableArray<Position> item2) => new TypeCodeunit(item1, item2);

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsTypeCodeunit => _tag == 38;

    /// <summary>
    /// Builds tag 39, with the same Reference-plus-positions shape as the record cases.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.UnionCase, 39)]
    public static TypeDefinition NewTypeInterface(Reference item1, ImmutableArray<Position> item2) => new TypeInterface(item1, item2);

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsTypeInterface => _tag == 39;

    /// <summary>
    /// Builds tag 40 from a Reference and positions.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.UnionCase, 40)]
    public static TypeDefinition NewTypeControlAddIn(Reference item1, ImmutableArray<Position> item2) => new TypeControlAddIn(item1, item2);

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsTypeControlAddIn => _tag == 40;

    /// <summary>
    /// Builds tag 41. TypePage, TypeTestPage and TypeTestRequestPage all hold a Reference and
    /// differ only by tag.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.UnionCase, 41)]
    public static TypeDefinition NewTypePage(Reference item1, ImmutableArray<Position> item2) => new TypePage(item1, item2);

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsTypePage => _tag == 41;

    /// <summary>
    /// Builds tag 42 from a Reference and positions.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.UnionCase, 42)]
    public static TypeDefinition NewTypeTestPage(Reference item1, ImmutableArray<Position> item2) => new TypeTestPage(item1, item2);

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsTypeTestPage => _tag == 42;

    /// <summary>
    /// Builds tag 43 from a Reference and positions.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.UnionCase, 43)]
    public static TypeDefinition NewTypeTestRequestPage(Reference item1, ImmutableArray<Position> item2) => new TypeTestRequestPage(item1, item2);

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsTypeTestRequestPage => _tag == 43;

    /// <summary>
    /// Builds tag 44 with positions only; it holds no Reference, unlike its neighbours from 36 to
    /// 43.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.UnionCase, 44)]
    public static TypeDefinition NewTypeTestPermissions(ImmutableArray<Position> item) => new TypeTestPermissions(item);

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsTypeTestPermissions => _tag == 44;

    /// <summary>
    /// Builds the tag-45 TypeNotification from its positions.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.UnionCase, 45)]
    public static TypeDefinition NewTypeNotification(ImmutableArray<Position> item) => new TypeNotification(item);

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsTypeNotification => _tag == 45;

    /// <summary>
    /// Builds the tag-46 TypeNotificationScope from its positions.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.UnionCase, 46)]
    public static TypeDefinition NewTypeNotificationScope(ImmutableArray<Position> item) => new TypeNotificationScope(item);

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsTypeNotificationScope => _tag == 46;

    /// <summary>
    /// Builds the tag-47 TypeMedia from its positions.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.UnionCase, 47)]
    public static TypeDefinition NewTypeMedia(ImmutableArray<Position> item) => new TypeMedia(item);

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsTypeMedia => _tag == 47;

    /// <summary>
    /// Builds tag 48; TypeMediaSet differs from TypeMedia by tag alone.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.UnionCase, 48)]
    public static TypeDefinition NewTypeMediaSet(ImmutableArray<Position> item) => new TypeMediaSet(item);

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsTypeMediaSet => _tag == 48;

    /// <summary>
    /// Builds the tag-49 TypeSessionSettings from its positions.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.UnionCase, 49)]
    public static TypeDefinition NewTypeSessionSettings(ImmutableArray<Position> item) => new TypeSessionSettings(item);

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsTypeSessionSettings => _tag == 49;

    /// <summary>
    /// Builds the tag-50 TypeDataClassification from its positions.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.UnionCase, 50)]
    public static TypeDefinition NewTypeDataClassification(ImmutableArray<Position> item) => new TypeDataClassification(item);

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsTypeDataClassification => _tag == 50;

    /// <summary>
    /// Builds the tag-51 TypeVerbosity from its positions.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.UnionCase, 51)]
    public static TypeDefinition NewTypeVerbosity(ImmutableArray<Position> item) => new TypeVerbosity(item);

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsTypeVerbosity => _tag == 51;

    /// <summary>
    /// Builds tag 52 from a Reference and positions.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.UnionCase, 52)]
    public static TypeDefinition NewTypeReport(Reference item1, ImmutableArray<Position> item2) => new TypeReport(item1, item2);

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsTypeReport => _tag == 52;

    /// <summary>
    /// Builds tag 53 from a Reference and positions.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.UnionCase, 53)]
    public static TypeDefinition NewTypeXMLport(Reference item1, ImmutableArray<Position> item2) => new TypeXMLport(item1, item2);

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsTypeXMLport => _tag == 53;

    /// <summary>
    /// Builds tag 54 from a Reference and positions.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.UnionCase, 54)]
    public static TypeDefinition NewTypeQuery(Reference item1, ImmutableArray<Position> item2) => new TypeQuery(item1, item2);

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsTypeQuery => _tag == 54;

    /// <summary>
    /// Builds tag 55. TypeDotNet holds a QualifiedName rather than a Reference, so it is compared
    /// with QualifiedName equality.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.UnionCase, 55)]
    public static TypeDefinition NewTypeDotNet(QualifiedName item1, ImmutableArray<Position> item2) => new TypeDotNet(item1, item2);

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsTypeDotNet => _tag == 55;

    /// <summary>
    /// Builds tag 56 from a list of ints, a nested element TypeDefinition and positions. The
    /// nesting lets an array type hold any other case, including another array.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.UnionCase, 56)]
    public static TypeDefinition NewTypeArray(FSharpList<int> item1, TypeDefinition item2, ImmutableArray<Position> item3) => new TypeArray(item1, item2, item3);

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsTypeArray => _tag == 56;

    /// <summary>
    /// Builds tag 57 from a Reference and positions.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.UnionCase, 57)]
    public static TypeDefinition NewTypeEnum(Reference item1, ImmutableArray<Position> item2) => new TypeEnum(item1, item2);

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsTypeEnum => _tag == 57;

    /// <summary>
    /// Builds tag 58 from a list of IdentifierEqualsString entries; the order of the list counts in
    /// equality.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.UnionCase, 58)]
    public static TypeDefinition NewTypeTextConst(FSharpList<IdentifierEqualsString> item1, ImmutableArray<Position> item2) => new TypeTextConst(item1, item2);

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsTypeTextConst => _tag == 58;

    /// <summary>
    /// Builds tag 59 from a raw string and positions. The string is kept verbatim and compared as a
    /// string.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.UnionCase, 59)]
    public static TypeDefinition NewTypeSimpleUnspecified(string item1, ImmutableArray<Position> item2) => new TypeSimpleUnspecified(item1, item2);

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsTypeSimpleUnspecified => _tag == 59;

    /// <summary>
    /// Builds tag 60 from two nested TypeDefinitions and positions; swapping the two makes a
    /// different value.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.UnionCase, 60)]
    public static TypeDefinition NewTypeDictionary(TypeDefinition item1, TypeDefinition item2, ImmutableArray<Position> item3) => new TypeDictionary(item1, item2, item3);

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsTypeDictionary => _tag == 60;

    /// <summary>
    /// Builds tag 61 from a single nested element type and positions.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.UnionCase, 61)]
    public static TypeDefinition NewTypeList(TypeDefinition item1, ImmutableArray<Position> item2) => new TypeList(item1, item2);

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsTypeList => _tag == 61;

    /// <summary>
    /// Builds tag 62 from a string, optional LabelAttributes and positions; None means no
    /// attributes were given.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.UnionCase, 62)]
    public static TypeDefinition NewTypeLabel(string item1, FSharpOption<LabelAttributes> item2, ImmutableArray<Position> item3) => new TypeLabel(item1, item2, item3);

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsTypeLabel => _tag == 62;

    /// <summary>
    /// Builds the tag-63 TypeXmlAttribute. Tags 63 to 78 all carry only positions.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.UnionCase, 63)]
    public static TypeDefinition NewTypeXmlAttribute(ImmutableArray<Position> item) => new TypeXmlAttribute(item);

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsTypeXmlAttribute => _tag == 63;

    /// <summary>
    /// Builds the tag-64 TypeXmlAttributeCollection from its positions.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.UnionCase, 64)]
    public static TypeDefinition NewTypeXmlAttributeCollection(ImmutableArray<Position> item) => new TypeXmlAttributeCollection(item);

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsTypeXmlAttributeCollection => _tag == 64;

    /// <summary>
    /// Builds the tag-65 TypeXmlCData from its positions.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.UnionCase, 65)]
    public static TypeDefinition NewTypeXmlCData(ImmutableArray<Position> item) => new TypeXmlCData(item);

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsTypeXmlCData => _tag == 65;

    /// <summary>
    /// Builds the tag-66 TypeXmlComment from its positions.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.UnionCase, 66)]
    public static TypeDefinition NewTypeXmlComment(ImmutableArray<Position> item) => new TypeXmlComment(item);

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsTypeXmlComment => _tag == 66;

    /// <summary>
    /// Builds the tag-67 TypeXmlDeclaration from its positions.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.UnionCase, 67)]
    public static TypeDefinition NewTypeXmlDeclaration(ImmutableArray<Position> item) => new TypeXmlDeclaration(item);

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsTypeXmlDeclaration => _tag == 67;

    /// <summary>
    /// Builds the tag-68 TypeXmlDocument from its positions.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.UnionCase, 68)]
    public static TypeDefinition NewTypeXmlDocument(ImmutableArray<Position> item) => new TypeXmlDocument(item);

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsTypeXmlDocument => _tag == 68;

    /// <summary>
    /// Builds the tag-69 TypeXmlDocumentType from its positions.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.UnionCase, 69)]
    public static TypeDefinition NewTypeXmlDocumentType(ImmutableArray<Position> item) => new TypeXmlDocumentType(item);

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsTypeXmlDocumentType => _tag == 69;

    /// <summary>
    /// Builds the tag-70 TypeXmlElement from its positions.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.UnionCase, 70)]
    public static TypeDefinition NewTypeXmlElement(ImmutableArray<Position> item) => new TypeXmlElement(item);

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsTypeXmlElement => _tag == 70;

    /// <summary>
    /// Builds the tag-71 TypeXmlNamespaceManager from its positions.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.UnionCase, 71)]
    public static TypeDefinition NewTypeXmlNamespaceManager(ImmutableArray<Position> item) => new TypeXmlNamespaceManager(item);

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsTypeXmlNamespaceManager => _tag == 71;

    /// <summary>
    /// Builds the tag-72 TypeXmlNameTable from its positions.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.UnionCase, 72)]
    public static TypeDefinition NewTypeXmlNameTable(ImmutableArray<Position> item) => new TypeXmlNameTable(item);

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsTypeXmlNameTable => _tag == 72;

    /// <summary>
    /// Builds the tag-73 TypeXmlNode from its positions.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.UnionCase, 73)]
    public static TypeDefinition NewTypeXmlNode(ImmutableArray<Position> item) => new TypeXmlNode(item);

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsTypeXmlNode => _tag == 73;

    /// <summary>
    /// Builds the tag-74 TypeXmlNodeList from its positions.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.UnionCase, 74)]
    public static TypeDefinition NewTypeXmlNodeList(ImmutableArray<Position> item) => new TypeXmlNodeList(item);

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsTypeXmlNodeList => _tag == 74;

    /// <summary>
    /// Builds the tag-75 TypeXmlProcessingInstruction from its positions.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.UnionCase, 75)]
    public static TypeDefinition NewTypeXmlProcessingInstruction(ImmutableArray<Position> item) => new TypeXmlProcessingInstruction(item);

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsTypeXmlProcessingInstruction => _tag == 75;

    /// <summary>
    /// Builds the tag-76 TypeXmlReadOptions from its positions.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.UnionCase, 76)]
    public static TypeDefinition NewTypeXmlReadOptions(ImmutableArray<Position> item) => new TypeXmlReadOptions(item);

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsTypeXmlReadOptions => _tag == 76;

    /// <summary>
    /// Builds the tag-77 TypeXmlText from its positions.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.UnionCase, 77)]
    public static TypeDefinition NewTypeXmlText(ImmutableArray<Position> item) => new TypeXmlText(item);

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsTypeXmlText => _tag == 77;

    /// <summary>
    /// Builds the tag-78 TypeXmlWriteOptions, the last of the XML run.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.UnionCase, 78)]
    public static TypeDefinition NewTypeXmlWriteOptions(ImmutableArray<Position> item) => new TypeXmlWriteOptions(item);

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsTypeXmlWriteOptions => _tag == 78;

    /// <summary>
    /// Builds the tag-79 TypeJsonArray. Tags 79 to 82 carry positions only.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.UnionCase, 79)]
    public static TypeDefinition NewTypeJsonArray(ImmutableArray<Position> item) => new TypeJsonArray(item);

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsTypeJsonArray => _tag == 79;

    /// <summary>
    /// Builds the tag-80 TypeJsonObject from its positions.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.UnionCase, 80)]
    public static TypeDefinition NewTypeJsonObject(ImmutableArray<Position> item) => new TypeJsonObject(item);

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsTypeJsonObject => _tag == 80;

    /// <summary>
    /// Builds the tag-81 TypeJsonToken from its positions.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.UnionCase, 81)]
    public static TypeDefinition NewTypeJsonToken(ImmutableArray<Position> item) => new TypeJsonToken(item);

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsTypeJsonToken => _tag == 81;

    /// <summary>
    /// Builds the tag-82 TypeJsonValue from its positions.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.UnionCase, 82)]
    public static TypeDefinition NewTypeJsonValue(ImmutableArray<Position> item) => new TypeJsonValue(item);

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsTypeJsonValue => _tag == 82;

    /// <summary>
    /// Builds the tag-83 TypeHttpHeaders. Tags 83 to 90 carry positions only.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.UnionCase, 83)]
    public static TypeDefinition NewTypeHttpHeaders(ImmutableArray<Position> item) => new TypeHttpHeaders(item);

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsTypeHttpHeaders => _tag == 83;

    /// <summary>
    /// Builds the tag-84 TypeHttpRequestType from its positions.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.UnionCase, 84)]
    public static TypeDefinition NewTypeHttpRequestType(ImmutableArray<Position> item) => new TypeHttpRequestType(item);

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsTypeHttpRequestType => _tag == 84;

    /// <summary>
    /// Builds the tag-85 TypeHttpRequestMessage from its positions.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.UnionCase, 85)]
    public static TypeDefinition NewTypeHttpRequestMessage(ImmutableArray<Position> item) => new TypeHttpRequestMessage(item);

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsTypeHttpRequestMessage => _tag == 85;

    /// <summary>
    /// Builds the tag-86 TypeHttpResponseMessage from its positions.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.UnionCase, 86)]
    public static TypeDefinition NewTypeHttpResponseMessage(ImmutableArray<Position> item) => new TypeHttpResponseMessage(item);

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsTypeHttpResponseMessage => _tag == 86;

    /// <summary>
    /// Builds tag 87; the test variant differs from TypeHttpRequestMessage by tag alone.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.UnionCase, 87)]
    public static TypeDefinition NewTypeTestHttpRequestMessage(ImmutableArray<Position> item) => new TypeTestHttpRequestMessage(item);

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsTypeTestHttpRequestMessage => _tag == 87;

    /// <summary>
    /// Builds tag 88; the test variant differs from TypeHttpResponseMessage by tag alone.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.UnionCase, 88)]
    public static TypeDefinition NewTypeTestHttpResponseMessage(ImmutableArray<Position> item) => new TypeTestHttpResponseMessage(item);

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsTypeTestHttpResponseMessage => _tag == 88;

    /// <summary>
    /// Builds the tag-89 TypeHttpClient from its positions.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.UnionCase, 89)]
    public static TypeDefinition NewTypeHttpClient(ImmutableArray<Position> item) => new TypeHttpClient(item);

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsTypeHttpClient => _tag == 89;

    /// <summary>
    /// Builds the tag-90 TypeHttpContent from its positions.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.UnionCase, 90)]
    public static TypeDefinition NewTypeHttpContent(ImmutableArray<Position> item) => new TypeHttpContent(item);

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsTypeHttpContent => _tag == 90;

    /// <summary>
    /// Builds the tag-91 TypeModuleDependencyInfo from its positions.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.UnionCase, 91)]
    public static TypeDefinition NewTypeModuleDependencyInfo(ImmutableArray<Position> item) => new TypeModuleDependencyInfo(item);

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsTypeModuleDependencyInfo => _tag == 91;

    /// <summary>
    /// Builds the tag-92 TypeModuleInfo from its positions.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.UnionCase, 92)]
    public static TypeDefinition NewTypeModuleInfo(ImmutableArray<Position> item) => new TypeModuleInfo(item);

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsTypeModuleInfo => _tag == 92;

    /// <summary>
    /// Builds the tag-93 TypeTextBuilder from its positions.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.UnionCase, 93)]
    public static TypeDefinition NewTypeTextBuilder(ImmutableArray<Position> item) => new TypeTextBuilder(item);

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsTypeTextBuilder => _tag == 93;

    /// <summary>
    /// Builds tag 94, the last case given a static factory here.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.UnionCase, 94)]
    public static TypeDefinition NewTypeVersion(ImmutableArray<Position> item) => new TypeVersion(item);

    /// <summary>
    /// The last IsX property; cases with tags 95 and above are recognised through Tag instead.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsTypeVersion => _tag == 94;

    /// <summary>
    /// Case 0 holds nothing but its positions. Its constructor is internal, so outside code obtains
    /// one through NewTypeAction.
    /// </summary>
    [Serializable]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public sealed class TypeAction : TypeDefinition
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly ImmutableArray<Position> item;

        /// <summary>
        /// Passing 0 ties this subclass to Tags.TypeAction; Equals and GetHashCode cast to
        /// TypeAction whenever they see that tag.
        /// </summary>
        internal TypeAction(ImmutableArray<Position> item) : base(0)
        {
            this.item = item;
        }

        /// <summary>
        /// Field index 0 of union case 0, which is how F# reflection finds the payload of this
        /// case.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.Field, 0, 0)]
        public ImmutableArray<Position> Item => item;
    }

    /// <summary>
    /// Tag-1 case carrying positions only. It is sealed, so the cast on tag 1 can never meet a
    /// derived type.
    /// </summary>
    [Serializable]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public sealed class TypeBlob : TypeDefinition
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly ImmutableArray<Position> item;

        internal TypeBlob(ImmutableArray<Position> item) : base(1)
        {
            this.item = item;
        }

        [CompilationMapping(SourceConstructFlags.Field, 1, 0)]
        public ImmutableArray<Position> Item => item;
    }

    /// <summary>
    /// Tag-2 case with a single positions field.
    /// </summary>
    [Serializable]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public sealed class TypeDate : TypeDefinition
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly ImmutableArray<Position> item;

        internal TypeDate(ImmutableArray<Position> item) : base(2)
        {
            this.item = item;
        }

        [CompilationMapping(SourceConstructFlags.Field, 2, 0)]
        public ImmutableArray<Position> Item => item;
    }

    /// <summary>
    /// Tag-3 case with a single positions field.
    /// </summary>
    [Serializable]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public sealed class TypeTime : TypeDefinition
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly ImmutableArray<Position> item;

        internal TypeTime(ImmutableArray<Position> item) : base(3)
        {
            this.item = item;
        }

        [CompilationMapping(SourceConstructFlags.Field, 3, 0)]
        public ImmutableArray<Position> Item => item;
    }

    /// <summary>
    /// Tag-4 case with a single positions field.
    /// </summary>
    [Serializable]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public sealed class TypeInteger : TypeDefinition
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly ImmutableArray<Position> item;

        internal TypeInteger(ImmutableArray<Position> item) : base(4)
        {
            this.item = item;
        }

        [CompilationMapping(SourceConstructFlags.Field, 4, 0)]
        public ImmutableArray<Position> Item => item;
    }

    /// <summary>
    /// Tag-5 case; the positions array is its whole identity under Equals.
    /// </summary>
    [Serializable]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public sealed class TypeBoolean : TypeDefinition
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly ImmutableArray<Position> item;

        internal TypeBoolean(ImmutableArray<Position> item) : base(5)
        {
            this.item = item;
        }

        [CompilationMapping(SourceConstructFlags.Field, 5, 0)]
        public ImmutableArray<Position> Item => item;
    }

    /// <summary>
    /// Tag-6 case with a single positions field.
    /// </summary>
    [Serializable]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public sealed class TypeDateTime : TypeDefinition
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly ImmutableArray<Position> item;

        internal TypeDateTime(ImmutableArray<Position> item) : base(6)
        {
            this.item = item;
        }

        [CompilationMapping(SourceConstructFlags.Field, 6, 0)]
        public ImmutableArray<Position> Item => item;
    }

    /// <summary>
    /// Tag-7 case. Like the other simple cases it records no precision or scale, only where it
    /// appeared.
    /// </summary>
    [Serializable]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public sealed class TypeDecimal : TypeDefinition
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly ImmutableArray<Position> item;

        internal TypeDecimal(ImmutableArray<Position> item) : base(7)
        {
            this.item = item;
        }

        [CompilationMapping(SourceConstructFlags.Field, 7, 0)]
        public ImmutableArray<Position> Item => item;
    }

    /// <summary>
    /// Tag-8 case with a single positions field.
    /// </summary>
    [Serializable]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public sealed class TypeByte : TypeDefinition
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly ImmutableArray<Position> item;

        internal TypeByte(ImmutableArray<Position> item) : base(8)
        {
            this.item = item;
        }

        [CompilationMapping(SourceConstructFlags.Field, 8, 0)]
        public ImmutableArray<Position> Item => item;
    }

    /// <summary>
    /// Tag-9 case with positions only, unlike TypeRecord.
    /// </summary>
    [Serializable]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public sealed class TypeRecordRef : TypeDefinition
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly ImmutableArray<Position> item;

        internal TypeRecordRef(ImmutableArray<Position> item) : base(9)
        {
            this.item = item;
        }

        [CompilationMapping(SourceConstructFlags.Field, 9, 0)]
        public ImmutableArray<Position> Item => item;
    }

    /// <summary>
    /// Tag-10 case with a single positions field.
    /// </summary>
    [Serializable]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public sealed class TypeGUID : TypeDefinition
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly ImmutableArray<Position> item;

        internal TypeGUID(ImmutableArray<Position> item) : base(10)
        {
            this.item = item;
        }

        [CompilationMapping(SourceConstructFlags.Field, 10, 0)]
        public ImmutableArray<Position> Item => item;
    }

    /// <summary>
    /// Tag-11 case with a single positions field.
    /// </summary>
    [Serializable]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public sealed class TypeDialog : TypeDefinition
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly ImmutableArray<Position> item;

        internal TypeDialog(ImmutableArray<Position> item) : base(11)
        {
            this.item = item;
        }

        [CompilationMapping(SourceConstructFlags.Field, 11, 0)]
        public ImmutableArray<Position> Item => item;
    }

    /// <summary>
    /// Tag-12 case with a single positions field.
    /// </summary>
    [Serializable]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public sealed class TypeExecutionMode : TypeDefinition
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly ImmutableArray<Position> item;

        internal TypeExecutionMode(ImmutableArray<Position> item) : base(12)
        {
            this.item = item;
        }

        [CompilationMapping(SourceConstructFlags.Field, 12, 0)]
        public ImmutableArray<Position> Item => item;
    }

    /// <summary>
    /// Tag-13 case with a single positions field.
    /// </summary>
    [Serializable]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public sealed class TypeChar : TypeDefinition
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly ImmutableArray<Position> item;

        internal TypeChar(ImmutableArray<Position> item) : base(13)
        {
            this.item = item;
        }

        [CompilationMapping(SourceConstructFlags.Field, 13, 0)]
        public ImmutableArray<Position> Item => item;
    }

    /// <summary>
    /// Tag-14 case with a single positions field.
    /// </summary>
    [Serializable]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public sealed class TypeDateFormula : TypeDefinition
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly ImmutableArray<Position> item;

        internal TypeDateFormula(ImmutableArray<Position> item) : base(14)
        {
            this.item = item;
        }

        [CompilationMapping(SourceConstructFlags.Field, 14, 0)]
        public ImmutableArray<Position> Item => item;
    }

    /// <summary>
    /// Tag-15 case with two fields. Equals and GetHashCode both read item1 and item2, so adding a
    /// field here means updating both switch arms.
    /// </summary>
    [Serializable]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public sealed class TypeOption : TypeDefinition
    {
        /// <summary>
        /// Each list entry may be absent. An absent entry still holds its place, so a list with a
        /// gap differs from one without it.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly FSharpList<FSharpOption<Identifier>> item1;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly ImmutableArray<Position> item2;

        internal TypeOption(FSharpList<FSharpOption<Identifier>> item1, ImmutableArray<Position> item2) : base(15)
        {
            this.item1 = item1;
            this.item2 = item2;
        }

        [CompilationMapping(SourceConstructFlags.Field, 15, 0)]
        public FSharpList<FSharpOption<Identifier>> Item1 => item1;

        [CompilationMapping(SourceConstructFlags.Field, 15, 1)]
        public ImmutableArray<Position> Item2 => item2;
    }

    /// <summary>
    /// Tag-16 case with a single positions field.
    /// </summary>
    [Serializable]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public sealed class TypeTableFilter : TypeDefinition
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly ImmutableArray<Position> item;

        internal TypeTableFilter(ImmutableArray<Position> item) : base(16)
        {
            this.item = item;
        }

        [CompilationMapping(SourceConstructFlags.Field, 16, 0)]
        public ImmutableArray<Position> Item => item;
    }

    /// <summary>
    /// Tag-17 case with a single positions field.
    /// </summary>
    [Serializable]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public sealed class TypeTransactionType : TypeDefinition
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly ImmutableArray<Position> item;

        internal TypeTransactionType(ImmutableArray<Position> item) : base(17)
        {
            this.item = item;
        }

        [CompilationMapping(SourceConstructFlags.Field, 17, 0)]
        public ImmutableArray<Position> Item => item;
    }

    /// <summary>
    /// Tag-18 case with a single positions field.
    /// </summary>
    [Serializable]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public sealed class TypeClientType : TypeDefinition
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly ImmutableArray<Position> item;

        internal TypeClientType(ImmutableArray<Position> item) : base(18)
        {
            this.item = item;
        }

        [CompilationMapping(SourceConstructFlags.Field, 18, 0)]
        public ImmutableArray<Position> Item => item;
    }

    /// <summary>
    /// Tag-19 case with a single positions field.
    /// </summary>
    [Serializable]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public sealed class TypeVariant : TypeDefinition
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly ImmutableArray<Position> item;

        internal TypeVariant(ImmutableArray<Position> item) : base(19)
        {
            this.item = item;
        }

        [CompilationMapping(SourceConstructFlags.Field, 19, 0)]
        public ImmutableArray<Position> Item => item;
    }

    /// <summary>
    /// Tag-20 case with a single positions field.
    /// </summary>
    [Serializable]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public sealed class TypeInStream : TypeDefinition
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly ImmutableArray<Position> item;

        internal TypeInStream(ImmutableArray<Position> item) : base(20)
        {
            this.item = item;
        }

        [CompilationMapping(SourceConstructFlags.Field, 20, 0)]
        public ImmutableArray<Position> Item => item;
    }

    /// <summary>
    /// Tag-21 case, shaped like TypeInStream but kept apart by its tag.
    /// </summary>
    [Serializable]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public sealed class TypeOutStream : TypeDefinition
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly ImmutableArray<Position> item;

        internal TypeOutStream(ImmutableArray<Position> item) : base(21)
        {
            this.item = item;
        }

        [CompilationMapping(SourceConstructFlags.Field, 21, 0)]
        public ImmutableArray<Position> Item => item;
    }

    /// <summary>
    /// Tag-22 case with a single positions field.
    /// </summary>
    [Serializable]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public sealed class TypeFieldRef : TypeDefinition
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly ImmutableArray<Position> item;

        internal TypeFieldRef(ImmutableArray<Position> item) : base(22)
        {
            this.item = item;
        }

        [CompilationMapping(SourceConstructFlags.Field, 22, 0)]
        public ImmutableArray<Position> Item => item;
    }

    /// <summary>
    /// Tag-23 case with a single positions field.
    /// </summary>
    [Serializable]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public sealed class TypeKeyRef : TypeDefinition
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly ImmutableArray<Position> item;

        internal TypeKeyRef(ImmutableArray<Position> item) : base(23)
        {
            this.item = item;
        }

        [CompilationMapping(SourceConstructFlags.Field, 23, 0)]
        public ImmutableArray<Position> Item => item;
    }

    /// <summary>
    /// Tag-24 case with a single positions field.
    /// </summary>
    [Serializable]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public sealed class TypeFile : TypeDefinition
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly ImmutableArray<Position> item;

        internal TypeFile(ImmutableArray<Position> item) : base(24)
        {
            this.item = item;
        }

        [CompilationMapping(SourceConstructFlags.Field, 24, 0)]
        public ImmutableArray<Position> Item => item;
    }

    /// <summary>
    /// Tag-25 case with a single positions field.
    /// </summary>
    [Serializable]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public sealed class TypeRecordID : TypeDefinition
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly ImmutableArray<Position> item;

        internal TypeRecordID(ImmutableArray<Position> item) : base(25)
        {
            this.item = item;
        }

        [CompilationMapping(SourceConstructFlags.Field, 25, 0)]
        public ImmutableArray<Position> Item => item;
    }

    /// <summary>
    /// Tag-26 case with a single positions field.
    /// </summary>
    [Serializable]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public sealed class TypeBigInteger : TypeDefinition
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly ImmutableArray<Position> item;

        internal TypeBigInteger(ImmutableArray<Position> item) : base(26)
        {
            this.item = item;
        }

        [CompilationMapping(SourceConstructFlags.Field, 26, 0)]
        public ImmutableArray<Position> Item => item;
    }

    /// <summary>
    /// Tag-27 case with a single positions field.
    /// </summary>
    [Serializable]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public sealed class TypeDuration : TypeDefinition
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly ImmutableArray<Position> item;

        internal TypeDuration(ImmutableArray<Position> item) : base(27)
        {
            this.item = item;
        }

        [CompilationMapping(SourceConstructFlags.Field, 27, 0)]
        public ImmutableArray<Position> Item => item;
    }

    /// <summary>
    /// Tag-28 case with a single positions field.
    /// </summary>
    [Serializable]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public sealed class TypeBigText : TypeDefinition
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly ImmutableArray<Position> item;

        internal TypeBigText(ImmutableArray<Position> item) : base(28)
        {
            this.item = item;
        }

        [CompilationMapping(SourceConstructFlags.Field, 28, 0)]
        public ImmutableArray<Position> Item => item;
    }

    /// <summary>
    /// Tag-29 case with a single positions field.
    /// </summary>
    [Serializable]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public sealed class TypeFilterPageBuilder : TypeDefinition
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly ImmutableArray<Position> item;

        internal TypeFilterPageBuilder(ImmutableArray<Position> item) : base(29)
        {
            this.item = item;
        }

        [CompilationMapping(SourceConstructFlags.Field, 29, 0)]
        public ImmutableArray<Position> Item => item;
    }

    /// <summary>
    /// Tag-30 case with a single positions field.
    /// </summary>
    [Serializable]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public sealed class TypeTextEncoding : TypeDefinition
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly ImmutableArray<Position> item;

        internal TypeTextEncoding(ImmutableArray<Position> item) : base(30)
        {
            this.item = item;
        }

        [CompilationMapping(SourceConstructFlags.Field, 30, 0)]
        public ImmutableArray<Position> Item => item;
    }

    /// <summary>
    /// Tag-31 case with a single positions field.
    /// </summary>
    [Serializable]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public sealed class TypeTableConnectionType : TypeDefinition
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly ImmutableArray<Position> item;

        internal TypeTableConnectionType(ImmutableArray<Position> item) : base(31)
        {
            this.item = item;
        }

        [CompilationMapping(SourceConstructFlags.Field, 31, 0)]
        public ImmutableArray<Position> Item => item;
    }

    /// <summary>
    /// Tag-32 case with a single positions field.
    /// </summary>
    [Serializable]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public sealed class TypeReportFormat : TypeDefinition
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly ImmutableArray<Position> item;

        internal TypeReportFormat(ImmutableArray<Position> item) : base(32)
        {
            this.item = item;
        }

        [CompilationMapping(SourceConstructFlags.Field, 32, 0)]
        public ImmutableArray<Position> Item => item;
    }

    /// <summary>
    /// Tag-33 case pairing a required int with positions.
    /// </summary>
    [Serializable]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public sealed class TypeCode : TypeDefinition
    {
        /// <summary>
        /// A plain int that is never absent. Equals compares it before the positions, so a length
        /// mismatch ends the comparison early.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly int item1;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly ImmutableArray<Position> item2;

        internal TypeCode(int item1, ImmutableArray<Position> item2) : base(33)
        {
            this.item1 = item1;
            this.item2 = item2;
        }

        [CompilationMapping(SourceConstructFlags.Field, 33, 0)]
        public int Item1 => item1;

        [CompilationMapping(SourceConstructFlags.Field, 33, 1)]
        public ImmutableArray<Position> Item2 => item2;
    }

    /// <summary>
    /// Tag-34 case whose int may be missing.
    /// </summary>
    [Serializable]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public sealed class TypeText : TypeDefinition
    {
        /// <summary>
        /// None and Some values compare unequal, and Some values must carry the same int; the hash
        /// mixes this after the positions.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly FSharpOption<int> item1;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly ImmutableArray<Position> item2;

        internal TypeText(FSharpOption<int> item1, ImmutableArray<Position> item2) : base(34)
        {
            this.item1 = item1;
            this.item2 = item2;
        }

        [CompilationMapping(SourceConstructFlags.Field, 34, 0)]
        public FSharpOption<int> Item1 => item1;

        [CompilationMapping(SourceConstructFlags.Field, 34, 1)]
        public ImmutableArray<Position> Item2 => item2;
    }

    /// <summary>
    /// Tag-35 case shaped exactly like TypeText; only the tag separates them in equality and
    /// hashing.
    /// </summary>
    [Serializable]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public sealed class TypeSecretText : TypeDefinition
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly FSharpOption<int> item1;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly ImmutableArray<Position> item2;

        internal TypeSecretText(FSharpOption<int> item1, ImmutableArray<Position> item2) : base(35)
        {
            this.item1 = item1;
            this.item2 = item2;
        }

        [CompilationMapping(SourceConstructFlags.Field, 35, 0)]
        public FSharpOption<int> Item1 => item1;

        [CompilationMapping(SourceConstructFlags.Field, 35, 1)]
        public ImmutableArray<Position> Item2 => item2;
    }

    /// <summary>
    /// Tag-36 case holding a Reference to the record's target plus positions.
    /// </summary>
    [Serializable]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public sealed class TypeRecord : TypeDefinition
    {
        /// <summary>
        /// The Reference is compared through generic equality with the caller's comparer, so its
        /// own Equals decides whether two records match.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly Reference item1;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly ImmutableArray<Position> item2;

        internal TypeRecord(Reference item1, ImmutableArray<Position> item2) : base(36)
        {
            this.item1 = item1;
            this.item2 = item2;
        }

        [CompilationMapping(SourceConstructFlags.Field, 36, 0)]
        public Reference Item1 => item1;

        [CompilationMapping(SourceConstructFlags.Field, 36, 1)]
        public ImmutableArray<Position> Item2 => item2;
    }

    /// <summary>
    /// Tag-37 case with the same two fields as TypeRecord. The different tag is all that marks it
    /// temporary.
    /// </summary>
    [Serializable]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public sealed class TypeTemporaryRecord : TypeDefinition
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly Reference item1;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly ImmutableArray<Position> item2;

        internal TypeTemporaryRecord(Reference item1, ImmutableArray<Position> item2) : base(37)
        {
            this.item1 = item1;
            this.item2 = item2;
        }

        [CompilationMapping(SourceConstructFlags.Field, 37, 0)]
        public Reference Item1 => item1;

        [CompilationMapping(SourceConstructFlags.Field, 37, 1)]
        public ImmutableArray<Position> Item2 => item2;
    }

    /// <summary>
    /// Tag-38 case holding a Reference and positions.
    /// </summary>
    [Serializable]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public sealed class TypeCodeunit : TypeDefinition
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly Reference item1;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly ImmutableArray<Position> item2;

        internal TypeCodeunit(Reference item1, ImmutableArray<Position> item2) : base(38)
        {
            this.item1 = item1;
            this.item2 = item2;
        }

        [CompilationMapping(SourceConstructFlags.Field, 38, 0)]
        public Reference Item1 => item1;

        [CompilationMapping(SourceConstructFlags.Field, 38, 1)]
        public ImmutableArray<Position> Item2 => item2;
    }

    /// <summary>
    /// Tag-39 case holding a Reference and positions.
    /// </summary>
    [Serializable]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public sealed class TypeInterface : TypeDefinition
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly Reference item1;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly ImmutableArray<Position> item2;

        internal TypeInterface(Reference item1, ImmutableArray<Position> item2) : base(39)
        {
            this.item1 = item1;
            this.item2 = item2;
        }

        [CompilationMapping(SourceConstructFlags.Field, 39, 0)]
        public Reference Item1 => item1;

        [CompilationMapping(SourceConstructFlags.Field, 39, 1)]
        public ImmutableArray<Position> Item2 => item2;
    }

    /// <summary>
    /// Tag-40 case holding a Reference and positions.
    /// </summary>
    [Serializable]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public sealed class TypeControlAddIn : TypeDefinition
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly Reference item1;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly ImmutableArray<Position> item2;

        internal TypeControlAddIn(Reference item1, ImmutableArray<Position> item2) : base(40)
        {
            this.item1 = item1;
            this.item2 = item2;
        }

        [CompilationMapping(SourceConstructFlags.Field, 40, 0)]
        public Reference Item1 => item1;

        [CompilationMapping(SourceConstructFlags.Field, 40, 1)]
        public ImmutableArray<Position> Item2 => item2;
    }

    /// <summary>
    /// Tag-41 case holding a Reference and positions.
    /// </summary>
    [Serializable]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public sealed class TypePage : TypeDefinition
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly Reference item1;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly ImmutableArray<Position> item2;

        internal TypePage(Reference item1, ImmutableArray<Position> item2) : base(41)
        {
            this.item1 = item1;
            this.item2 = item2;
        }

        [CompilationMapping(SourceConstructFlags.Field, 41, 0)]
        public Reference Item1 => item1;

        [CompilationMapping(SourceConstructFlags.Field, 41, 1)]
        public ImmutableArray<Position> Item2 => item2;
    }

    /// <summary>
    /// Tag-42 case holding a Reference and positions.
    /// </summary>
    [Serializable]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public sealed class TypeTestPage : TypeDefinition
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly Reference item1;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly ImmutableArray<Position> item2;

        internal TypeTestPage(Reference item1, ImmutableArray<Position> item2) : base(42)
        {
            this.item1 = item1;
            this.item2 = item2;
        }

        [CompilationMapping(SourceConstructFlags.Field, 42, 0)]
        public Reference Item1 => item1;

        [CompilationMapping(SourceConstructFlags.Field, 42, 1)]
        public ImmutableArray<Position> Item2 => item2;
    }

    /// <summary>
    /// Tag-43 case holding a Reference and positions.
    /// </summary>
    [Serializable]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public sealed class TypeTestRequestPage : TypeDefinition
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly Reference item1;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly ImmutableArray<Position> item2;

        internal TypeTestRequestPage(Reference item1, ImmutableArray<Position> item2) : base(43)
        {
            this.item1 = item1;
            this.item2 = item2;
        }

        [CompilationMapping(SourceConstructFlags.Field, 43, 0)]
        public Reference Item1 => item1;

        [CompilationMapping(SourceConstructFlags.Field, 43, 1)]
        public ImmutableArray<Position> Item2 => item2;
    }

    /// <summary>
    /// Tag-44 case with positions only.
    /// </summary>
    [Serializable]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public sealed class TypeTestPermissions : TypeDefinition
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly ImmutableArray<Position> item;

        internal TypeTestPermissions(ImmutableArray<Position> item) : base(44)
        {
            this.item = item;
        }

        [CompilationMapping(SourceConstructFlags.Field, 44, 0)]
        public ImmutableArray<Position> Item => item;
    }

    /// <summary>
    /// Tag-45 case with a single positions field.
    /// </summary>
    [Serializable]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public sealed class TypeNotification : TypeDefinition
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly ImmutableArray<Position> item;

        internal TypeNotification(ImmutableArray<Position> item) : base(45)
        {
            this.item = item;
        }

        [CompilationMapping(SourceConstructFlags.Field, 45, 0)]
        public ImmutableArray<Position> Item => item;
    }

    /// <summary>
    /// Tag-46 case with a single positions field.
    /// </summary>
    [Serializable]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public sealed class TypeNotificationScope : TypeDefinition
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly ImmutableArray<Position> item;

        internal TypeNotificationScope(ImmutableArray<Position> item) : base(46)
        {
            this.item = item;
        }

        [CompilationMapping(SourceConstructFlags.Field, 46, 0)]
        public ImmutableArray<Position> Item => item;
    }

    /// <summary>
    /// Tag-47 case with a single positions field.
    /// </summary>
    [Serializable]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public sealed class TypeMedia : TypeDefinition
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly ImmutableArray<Position> item;

        internal TypeMedia(ImmutableArray<Position> item) : base(47)
        {
            this.item = item;
        }

        [CompilationMapping(SourceConstructFlags.Field, 47, 0)]
        public ImmutableArray<Position> Item => item;
    }

    /// <summary>
    /// Tag-48 case with a single positions field.
    /// </summary>
    [Serializable]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public sealed class TypeMediaSet : TypeDefinition
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly ImmutableArray<Position> item;

        internal TypeMediaSet(ImmutableArray<Position> item) : base(48)
        {
            this.item = item;
        }

        [CompilationMapping(SourceConstructFlags.Field, 48, 0)]
        public ImmutableArray<Position> Item => item;
    }

    /// <summary>
    /// Tag-49 case with a single positions field.
    /// </summary>
    [Serializable]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public sealed class TypeSessionSettings : TypeDefinition
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly ImmutableArray<Position> item;

        internal TypeSessionSettings(ImmutableArray<Position> item) : base(49)
        {
            this.item = item;
        }

        [CompilationMapping(SourceConstructFlags.Field, 49, 0)]
        public ImmutableArray<Position> Item => item;
    }

    /// <summary>
    /// Tag-50 case with a single positions field.
    /// </summary>
    [Serializable]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public sealed class TypeDataClassification : TypeDefinition
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly ImmutableArray<Position> item;

        internal TypeDataClassification(ImmutableArray<Position> item) : base(50)
        {
            this.item = item;
        }

        [CompilationMapping(SourceConstructFlags.Field, 50, 0)]
        public ImmutableArray<Position> Item => item;
    }

    /// <summary>
    /// Tag-51 case with a single positions field.
    /// </summary>
    [Serializable]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public sealed class TypeVerbosity : TypeDefinition
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly ImmutableArray<Position> item;

        internal TypeVerbosity(ImmutableArray<Position> item) : base(51)
        {
            this.item = item;
        }

        [CompilationMapping(SourceConstructFlags.Field, 51, 0)]
        public ImmutableArray<Position> Item => item;
    }

    /// <summary>
    /// Tag-52 case holding a Reference and positions.
    /// </summary>
    [Serializable]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public sealed class TypeReport : TypeDefinition
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly Reference item1;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly ImmutableArray<Position> item2;

        internal TypeReport(Reference item1, ImmutableArray<Position> item2) : base(52)
        {
            this.item1 = item1;
            this.item2 = item2;
        }

        [CompilationMapping(SourceConstructFlags.Field, 52, 0)]
        public Reference Item1 => item1;

        [CompilationMapping(SourceConstructFlags.Field, 52, 1)]
        public ImmutableArray<Position> Item2 => item2;
    }

    /// <summary>
    /// Tag-53 case holding a Reference and positions.
    /// </summary>
    [Serializable]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public sealed class TypeXMLport : TypeDefinition
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly Reference item1;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly ImmutableArray<Position> item2;

        internal TypeXMLport(Reference item1, ImmutableArray<Position> item2) : base(53)
        {
            this.item1 = item1;
            this.item2 = item2;
        }

        [CompilationMapping(SourceConstructFlags.Field, 53, 0)]
        public Reference Item1 => item1;

        [CompilationMapping(SourceConstructFlags.Field, 53, 1)]
        public ImmutableArray<Position> Item2 => item2;
    }

    /// <summary>
    /// Tag-54 case holding a Reference and positions.
    /// </summary>
    [Serializable]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public sealed class TypeQuery : TypeDefinition
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly Reference item1;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly ImmutableArray<Position> item2;

        internal TypeQuery(Reference item1, ImmutableArray<Position> item2) : base(54)
        {
            this.item1 = item1;
            this.item2 = item2;
        }

        [CompilationMapping(SourceConstructFlags.Field, 54, 0)]
        public Reference Item1 => item1;

        [CompilationMapping(SourceConstructFlags.Field, 54, 1)]
        public ImmutableArray<Position> Item2 => item2;
    }

    /// <summary>
    /// Tag-55 case whose payload is a QualifiedName rather than a Reference.
    /// </summary>
    [Serializable]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public sealed class TypeDotNet : TypeDefinition
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly QualifiedName item1;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly ImmutableArray<Position> item2;

        internal TypeDotNet(QualifiedName item1, ImmutableArray<Position> item2) : base(55)
        {
            this.item1 = item1;
            this.item2 = item2;
        }

        [CompilationMapping(SourceConstructFlags.Field, 55, 0)]
        public QualifiedName Item1 => item1;

        [CompilationMapping(SourceConstructFlags.Field, 55, 1)]
        public ImmutableArray<Position> Item2 => item2;
    }

    /// <summary>
    /// Tag-56 case and one of the recursive cases. Its element type is itself a TypeDefinition, so
    /// equality and hashing walk into it.
    /// </summary>
    [Serializable]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public sealed class TypeArray : TypeDefinition
    {
        /// <summary>
        /// A list of ints, compared element by element and in order. An empty list is a valid value
        /// and differs from any non-empty one.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly FSharpList<int> item1;
        /// <summary>
        /// The nested element type. Comparing two arrays compares the whole nested tree, so the
        /// cost grows with nesting depth.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly TypeDefinition item2;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly ImmutableArray<Position> item3;

        /// <summary>
        /// Stores the element type by reference. The nested value cannot change afterwards, since
        /// every case's fields are read-only.
        /// </summary>
        internal TypeArray(FSharpList<int> item1, TypeDefinition item2, ImmutableArray<Position> item3) : base(56)
        {
            this.item1 = item1;
            this.item2 = item2;
            this.item3 = item3;
        }

        [CompilationMapping(SourceConstructFlags.Field, 56, 0)]
        public FSharpList<int> Item1 => item1;

        [CompilationMapping(SourceConstructFlags.Field, 56, 1)]
        public TypeDefinition Item2 => item2;

        [CompilationMapping(SourceConstructFlags.Field, 56, 2)]
        public ImmutableArray<Position> Item3 => item3;
    }

    /// <summary>
    /// Tag-57 case holding a Reference and positions.
    /// </summary>
    [Serializable]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public sealed class TypeEnum : TypeDefinition
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly Reference item1;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly ImmutableArray<Position> item2;

        internal TypeEnum(Reference item1, ImmutableArray<Position> item2) : base(57)
        {
            this.item1 = item1;
            this.item2 = item2;
        }

        [CompilationMapping(SourceConstructFlags.Field, 57, 0)]
        public Reference Item1 => item1;

        [CompilationMapping(SourceConstructFlags.Field, 57, 1)]
        public ImmutableArray<Position> Item2 => item2;
    }

    /// <summary>
    /// Tag-58 case holding a list of IdentifierEqualsString entries and positions; the order of the
    /// list counts in both equality and hashing.
    /// </summary>
    [Serializable]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public sealed class TypeTextConst : TypeDefinition
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly FSharpList<IdentifierEqualsString> item1;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly ImmutableArray<Position> item2;

        internal TypeTextConst(FSharpList<IdentifierEqualsString> item1, ImmutableArray<Position> item2) : base(58)
        {
            this.item1 = item1;
            this.item2 = item2;
        }

        [CompilationMapping(SourceConstructFlags.Field, 58, 0)]
        public FSharpList<IdentifierEqualsString> Item1 => item1;

        [CompilationMapping(SourceConstructFlags.Field, 58, 1)]
        public ImmutableArray<Position> Item2 => item2;
    }

    /// <summary>
    /// Tag-59 case keeping the type's name as a raw string with its positions.
    /// </summary>
    [Serializable]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public sealed class TypeSimpleUnspecified : TypeDefinition
    {
        /// <summary>
        /// Compared as a string through generic equality, which is case-sensitive unless the
        /// comparer passed in says otherwise.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly string item1;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly ImmutableArray<Position> item2;

        internal TypeSimpleUnspecified(string item1, ImmutableArray<Position> item2) : base(59)
        {
            this.item1 = item1;
            this.item2 = item2;
        }

        [CompilationMapping(SourceConstructFlags.Field, 59, 0)]
        public string Item1 => item1;

        [CompilationMapping(SourceConstructFlags.Field, 59, 1)]
        public ImmutableArray<Position> Item2 => item2;
    }

    /// <summary>
    /// Tag-60 case with two nested types. Item1 and Item2 are compared and hashed separately, so
    /// their order matters.
    /// </summary>
    [Serializable]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public sealed class TypeDictionary : TypeDefinition
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly TypeDefinition item1;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly TypeDefinition item2;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly ImmutableArray<Position> item3;

        internal TypeDictionary(TypeDefinition item1, TypeDefinition item2, ImmutableArray<Position> item3) : base(60)
        {
            this.item1 = item1;
            this.item2 = item2;
            this.item3 = item3;
        }

        [CompilationMapping(SourceConstructFlags.Field, 60, 0)]
        public TypeDefinition Item1 => item1;

        [CompilationMapping(SourceConstructFlags.Field, 60, 1)]
        public TypeDefinition Item2 => item2;

        [CompilationMapping(SourceConstructFlags.Field, 60, 2)]
        public ImmutableArray<Position> Item3 => item3;
    }

    /// <summary>
    /// Tag-61 case with one nested element type and positions.
    /// </summary>
    [Serializable]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public sealed class TypeList : TypeDefinition
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly TypeDefinition item1;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly ImmutableArray<Position> item2;

        internal TypeList(TypeDefinition item1, ImmutableArray<Position> item2) : base(61)
        {
            this.item1 = item1;
            this.item2 = item2;
        }

        [CompilationMapping(SourceConstructFlags.Field, 61, 0)]
        public TypeDefinition Item1 => item1;

        [CompilationMapping(SourceConstructFlags.Field, 61, 1)]
        public ImmutableArray<Position> Item2 => item2;
    }

    /// <summary>
    /// Tag-62 case, the only one with three fields of different kinds: a string, optional
    /// LabelAttributes and positions.
    /// </summary>
    [Serializable]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public sealed class TypeLabel : TypeDefinition
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly string item1;
        /// <summary>
        /// None when no attributes were given; a None and a Some never compare equal.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly FSharpOption<LabelAttributes> item2;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly ImmutableArray<Position> item3;

        internal TypeLabel(string item1, FSharpOption<LabelAttributes> item2, ImmutableArray<Position> item3) : base(62)
        {
            this.item1 = item1;
            this.item2 = item2;
            this.item3 = item3;
        }

        [CompilationMapping(SourceConstructFlags.Field, 62, 0)]
        public string Item1 => item1;

        [CompilationMapping(SourceConstructFlags.Field, 62, 1)]
        public FSharpOption<LabelAttributes> Item2 => item2;

        [CompilationMapping(SourceConstructFlags.Field, 62, 2)]
        public ImmutableArray<Position> Item3 => item3;
    }

    /// <summary>
    /// Tag-63 case with a single positions field.
    /// </summary>
    [Serializable]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public sealed class TypeXmlAttribute : TypeDefinition
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly ImmutableArray<Position> item;

        internal TypeXmlAttribute(ImmutableArray<Position> item) : base(63)
        {
            this.item = item;
        }

        [CompilationMapping(SourceConstructFlags.Field, 63, 0)]
        public ImmutableArray<Position> Item => item;
    }

    /// <summary>
    /// Tag-64 case with a single positions field.
    /// </summary>
    [Serializable]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public sealed class TypeXmlAttributeCollection : TypeDefinition
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly ImmutableArray<Position> item;

        internal TypeXmlAttributeCollection(ImmutableArray<Position> item) : base(64)
        {
            this.item = item;
        }

        [CompilationMapping(SourceConstructFlags.Field, 64, 0)]
        public ImmutableArray<Position> Item => item;
    }

    /// <summary>
    /// Tag-65 case with a single positions field.
    /// </summary>
    [Serializable]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public sealed class TypeXmlCData : TypeDefinition
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly ImmutableArray<Position> item;

        internal TypeXmlCData(ImmutableArray<Position> item) : base(65)
        {
            this.item = item;
        }

        [CompilationMapping(SourceConstructFlags.Field, 65, 0)]
        public ImmutableArray<Position> Item => item;
    }

    /// <summary>
    /// Tag-66 case with a single positions field.
    /// </summary>
    [Serializable]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public sealed class TypeXmlComment : TypeDefinition
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly ImmutableArray<Position> item;

        internal TypeXmlComment(ImmutableArray<Position> item) : base(66)
        {
            this.item = item;
        }

        [CompilationMapping(SourceConstructFlags.Field, 66, 0)]
        public ImmutableArray<Position> Item => item;
    }

    /// <summary>
    /// Tag-67 case with a single positions field.
    /// </summary>
    [Serializable]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public sealed class TypeXmlDeclaration : TypeDefinition
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly ImmutableArray<Position> item;

        internal TypeXmlDeclaration(ImmutableArray<Position> item) : base(67)
        {
            this.item = item;
        }

        [CompilationMapping(SourceConstructFlags.Field, 67, 0)]
        public ImmutableArray<Position> Item => item;
    }

    /// <summary>
    /// Tag-68 case with a single positions field.
    /// </summary>
    [Serializable]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public sealed class TypeXmlDocument : TypeDefinition
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly ImmutableArray<Position> item;

        internal TypeXmlDocument(ImmutableArray<Position> item) : base(68)
        {
            this.item = item;
        }

        [CompilationMapping(SourceConstructFlags.Field, 68, 0)]
        public ImmutableArray<Position> Item => item;
    }

    /// <summary>
    /// Tag-69 case with a single positions field.
    /// </summary>
    [Serializable]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public sealed class TypeXmlDocumentType : TypeDefinition
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly ImmutableArray<Position> item;

        internal TypeXmlDocumentType(ImmutableArray<Position> item) : base(69)
        {
            this.item = item;
        }

        [CompilationMapping(SourceConstructFlags.Field, 69, 0)]
        public ImmutableArray<Position> Item => item;
    }

    /// <summary>
    /// Tag-70 case with a single positions field.
    /// </summary>
    [Serializable]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public sealed class TypeXmlElement : TypeDefinition
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly ImmutableArray<Position> item;

        internal TypeXmlElement(ImmutableArray<Position> item) : base(70)
        {
            this.item = item;
        }

        [CompilationMapping(SourceConstructFlags.Field, 70, 0)]
        public ImmutableArray<Position> Item => item;
    }

    /// <summary>
    /// Tag-71 case with a single positions field.
    /// </summary>
    [Serializable]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public sealed class TypeXmlNamespaceManager : TypeDefinition
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly ImmutableArray<Position> item;

        internal TypeXmlNamespaceManager(ImmutableArray<Position> item) : base(71)
        {
            this.item = item;
        }

        [CompilationMapping(SourceConstructFlags.Field, 71, 0)]
        public ImmutableArray<Position> Item => item;
    }

    /// <summary>
    /// Tag-72 case with a single positions field.
    /// </summary>
    [Serializable]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public sealed class TypeXmlNameTable : TypeDefinition
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly ImmutableArray<Position> item;

        internal TypeXmlNameTable(ImmutableArray<Position> item) : base(72)
        {
            this.item = item;
        }

        [CompilationMapping(SourceConstructFlags.Field, 72, 0)]
        public ImmutableArray<Position> Item => item;
    }

    /// <summary>
    /// Tag-73 case with a single positions field.
    /// </summary>
    [Serializable]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public sealed class TypeXmlNode : TypeDefinition
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly ImmutableArray<Position> item;

        internal TypeXmlNode(ImmutableArray<Position> item) : base(73)
        {
            this.item = item;
        }

        [CompilationMapping(SourceConstructFlags.Field, 73, 0)]
        public ImmutableArray<Position> Item => item;
    }

    /// <summary>
    /// Tag-74 case with a single positions field.
    /// </summary>
    [Serializable]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public sealed class TypeXmlNodeList : TypeDefinition
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly ImmutableArray<Position> item;

        internal TypeXmlNodeList(ImmutableArray<Position> item) : base(74)
        {
            this.item = item;
        }

        [CompilationMapping(SourceConstructFlags.Field, 74, 0)]
        public ImmutableArray<Position> Item => item;
    }

    /// <summary>
    /// Tag-75 case with a single positions field.
    /// </summary>
    [Serializable]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public sealed class TypeXmlProcessingInstruction : TypeDefinition
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly ImmutableArray<Position> item;

        internal TypeXmlProcessingInstruction(ImmutableArray<Position> item) : base(75)
        {
            this.item = item;
        }

        [CompilationMapping(SourceConstructFlags.Field, 75, 0)]
        public ImmutableArray<Position> Item => item;
    }

    /// <summary>
    /// Tag-76 case with a single positions field.
    /// </summary>
    [Serializable]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public sealed class TypeXmlReadOptions : TypeDefinition
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly ImmutableArray<Position> item;

        internal TypeXmlReadOptions(ImmutableArray<Position> item) : base(76)
        {
            this.item = item;
        }

        [CompilationMapping(SourceConstructFlags.Field, 76, 0)]
        public ImmutableArray<Position> Item => item;
    }

    /// <summary>
    /// Tag-77 case with a single positions field.
    /// </summary>
    [Serializable]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public sealed class TypeXmlText : TypeDefinition
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly ImmutableArray<Position> item;

        internal TypeXmlText(ImmutableArray<Position> item) : base(77)
        {
            this.item = item;
        }

        [CompilationMapping(SourceConstructFlags.Field, 77, 0)]
        public ImmutableArray<Position> Item => item;
    }

    /// <summary>
    /// Tag-78 case with a single positions field.
    /// </summary>
    [Serializable]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public sealed class TypeXmlWriteOptions : TypeDefinition
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly ImmutableArray<Position> item;

        internal TypeXmlWriteOptions(ImmutableArray<Position> item) : base(78)
        {
            this.item = item;
        }

        [CompilationMapping(SourceConstructFlags.Field, 78, 0)]
        public ImmutableArray<Position> Item => item;
    }

    /// <summary>
    /// Tag-79 case with a single positions field.
    /// </summary>
    [Serializable]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public sealed class TypeJsonArray : TypeDefinition
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly ImmutableArray<Position> item;

        internal TypeJsonArray(ImmutableArray<Position> item) : base(79)
        {
            this.item = item;
        }

        [CompilationMapping(SourceConstructFlags.Field, 79, 0)]
        public ImmutableArray<Position> Item => item;
    }

    /// <summary>
    /// Tag-80 case with a single positions field.
    /// </summary>
    [Serializable]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public sealed class TypeJsonObject : TypeDefinition
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly ImmutableArray<Position> item;

        internal TypeJsonObject(ImmutableArray<Position> item) : base(80)
        {
            this.item = item;
        }

        [CompilationMapping(SourceConstructFlags.Field, 80, 0)]
        public ImmutableArray<Position> Item => item;
    }

    /// <summary>
    /// Tag-81 case with a single positions field.
    /// </summary>
    [Serializable]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public sealed class TypeJsonToken : TypeDefinition
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly ImmutableArray<Position> item;

        internal TypeJsonToken(ImmutableArray<Position> item) : base(81)
        {
            this.item = item;
        }

        [CompilationMapping(SourceConstructFlags.Field, 81, 0)]
        public ImmutableArray<Position> Item => item;
    }

    /// <summary>
    /// Tag-82 case with a single positions field.
    /// </summary>
    [Serializable]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public sealed class TypeJsonValue : TypeDefinition
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly ImmutableArray<Position> item;

        internal TypeJsonValue(ImmutableArray<Position> item) : base(82)
        {
            this.item = item;
        }

        [CompilationMapping(SourceConstructFlags.Field, 82, 0)]
        public ImmutableArray<Position> Item => item;
    }

    /// <summary>
    /// Tag-83 case with a single positions field.
    /// </summary>
    [Serializable]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public sealed class TypeHttpHeaders : TypeDefinition
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly ImmutableArray<Position> item;

        internal TypeHttpHeaders(ImmutableArray<Position> item) : base(83)
        {
            this.item = item;
        }

        [CompilationMapping(SourceConstructFlags.Field, 83, 0)]
        public ImmutableArray<Position> Item => item;
    }

    /// <summary>
    /// Tag-84 case with a single positions field.
    /// </summary>
    [Serializable]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public sealed class TypeHttpRequestType : TypeDefinition
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly ImmutableArray<Position> item;

        internal TypeHttpRequestType(ImmutableArray<Position> item) : base(84)
        {
            this.item = item;
        }

        [CompilationMapping(SourceConstructFlags.Field, 84, 0)]
        public ImmutableArray<Position> Item => item;
    }

    /// <summary>
    /// Tag-85 case with a single positions field.
    /// </summary>
    [Serializable]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public sealed class TypeHttpRequestMessage : TypeDefinition
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly ImmutableArray<Position> item;

        internal TypeHttpRequestMessage(ImmutableArray<Position> item) : base(85)
        {
            this.item = item;
        }

        [CompilationMapping(SourceConstructFlags.Field, 85, 0)]
        public ImmutableArray<Position> Item => item;
    }

    /// <summary>
    /// Tag-86 case with a single positions field.
    /// </summary>
    [Serializable]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public sealed class TypeHttpResponseMessage : TypeDefinition
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly ImmutableArray<Position> item;

        internal TypeHttpResponseMessage(ImmutableArray<Position> item) : base(86)
        {
            this.item = item;
        }

        [CompilationMapping(SourceConstructFlags.Field, 86, 0)]
        public ImmutableArray<Position> Item => item;
    }

    /// <summary>
    /// Tag-87 case with a single positions field.
    /// </summary>
    [Serializable]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public sealed class TypeTestHttpRequestMessage : TypeDefinition
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly ImmutableArray<Position> item;

        internal TypeTestHttpRequestMessage(ImmutableArray<Position> item) : base(87)
        {
            this.item = item;
        }

        [CompilationMapping(SourceConstructFlags.Field, 87, 0)]
        public ImmutableArray<Position> Item => item;
    }

    /// <summary>
    /// Tag-88 case with a single positions field.
    /// </summary>
    [Serializable]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public sealed class TypeTestHttpResponseMessage : TypeDefinition
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly ImmutableArray<Position> item;

        internal TypeTestHttpResponseMessage(ImmutableArray<Position> item) : base(88)
        {
            this.item = item;
        }

        [CompilationMapping(SourceConstructFlags.Field, 88, 0)]
        public ImmutableArray<Position> Item => item;
    }

    /// <summary>
    /// Tag-89 case with a single positions field.
    /// </summary>
    [Serializable]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public sealed class TypeHttpClient : TypeDefinition
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly ImmutableArray<Position> item;

        internal TypeHttpClient(ImmutableArray<Position> item) : base(89)
        {
            this.item = item;
        }

        [CompilationMapping(SourceConstructFlags.Field, 89, 0)]
        public ImmutableArray<Position> Item => item;
    }

    /// <summary>
    /// Tag-90 case with a single positions field.
    /// </summary>
    [Serializable]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public sealed class TypeHttpContent : TypeDefinition
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly ImmutableArray<Position> item;

        internal TypeHttpContent(ImmutableArray<Position> item) : base(90)
        {
            this.item = item;
        }

        [CompilationMapping(SourceConstructFlags.Field, 90, 0)]
        public ImmutableArray<Position> Item => item;
    }

    /// <summary>
    /// Tag-91 case with a single positions field.
    /// </summary>
    [Serializable]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public sealed class TypeModuleDependencyInfo : TypeDefinition
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly ImmutableArray<Position> item;

        internal TypeModuleDependencyInfo(ImmutableArray<Position> item) : base(91)
        {
            this.item = item;
        }

        [CompilationMapping(SourceConstructFlags.Field, 91, 0)]
        public ImmutableArray<Position> Item => item;
    }

    /// <summary>
    /// Tag-92 case with a single positions field.
    /// </summary>
    [Serializable]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public sealed class TypeModuleInfo : TypeDefinition
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly ImmutableArray<Position> item;

        internal TypeModuleInfo(ImmutableArray<Position> item) : base(92)
        {
            this.item = item;
        }

        [CompilationMapping(SourceConstructFlags.Field, 92, 0)]
        public ImmutableArray<Position> Item => item;
    }

    /// <summary>
    /// Tag-93 case with a single positions field.
    /// </summary>
    [Serializable]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public sealed class TypeTextBuilder : TypeDefinition
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly ImmutableArray<Position> item;

        internal TypeTextBuilder(ImmutableArray<Position> item) : base(93)
        {
            this.item = item;
        }

        [CompilationMapping(SourceConstructFlags.Field, 93, 0)]
        public ImmutableArray<Position> Item => item;
    }

    /// <summary>
    /// Tag-94 case with a single positions field.
    /// </summary>
    [Serializable]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public sealed class TypeVersion : TypeDefinition
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly ImmutableArray<Position> item;

        internal TypeVersion(ImmutableArray<Position> item) : base(94)
        {
            this.item = item;
        }

        [CompilationMapping(SourceConstructFlags.Field, 94, 0)]
        public ImmutableArray<Position> Item => item;
    }

    /// <summary>
    /// Tag-95 case with a single positions field. Its constructor is internal and no static factory
    /// appears among these members, so only this assembly creates it.
    /// </summary>
    [Serializable]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public sealed class TypeWebServiceActionContext : TypeDefinition
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly ImmutableArray<Position> item;

        internal TypeWebServiceActionContext(ImmutableArray<Position> item) : base(95)
        {
            this.item = item;
        }

        [CompilationMapping(SourceConstructFlags.Field, 95, 0)]
        public ImmutableArray<Position> Item => item;
    }

    /// <summary>
    /// Tag-96 case with a single positions field.
    /// </summary>
    [Serializable]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public sealed class TypeWebServiceActionResultCode : TypeDefinition
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly ImmutableArray<Position> item;

        internal TypeWebServiceActionResultCode(ImmutableArray<Position> item) : base(96)
        {
            this.item = item;
        }

        [CompilationMapping(SourceConstructFlags.Field, 96, 0)]
        public ImmutableArray<Position> Item => item;
    }

    /// <summary>
    /// Tag-97 case with a single positions field.
    /// </summary>
    [Serializable]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public sealed class TypeObjectType : TypeDefinition
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly ImmutableArray<Position> item;

        internal TypeObjectType(ImmutableArray<Position> item) : base(97)
        {
            this.item = item;
        }

        [CompilationMapping(SourceConstructFlags.Field, 97, 0)]
        public ImmutableArray<Position> Item => item;
    }

    /// <summary>
    /// Tag-98 case with a single positions field.
    /// </summary>
    [Serializable]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public sealed class TypeDefaultLayout : TypeDefinition
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly ImmutableArray<Position> item;

        internal TypeDefaultLayout(ImmutableArray<Position> item) : base(98)
        {
            this.item = item;
        }

        [CompilationMapping(SourceConstructFlags.Field, 98, 0)]
        public ImmutableArray<Position> Item => item;
    }

    /// <summary>
    /// Tag-99 case with a single positions field.
    /// </summary>
    [Serializable]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public sealed class TypeSecurityFilter : TypeDefinition
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly ImmutableArray<Position> item;

        internal TypeSecurityFilter(ImmutableArray<Position> item) : base(99)
        {
            this.item = item;
        }

        [CompilationMapping(SourceConstructFlags.Field, 99, 0)]
        public ImmutableArray<Position> Item => item;
    }

    /// <summary>
    /// Internal case for tag 100 with no fields at all. Code outside this assembly cannot name it
    /// and reaches the shared instance only through internal members.
    /// </summary>
    [Serializable]
    internal sealed class _TypeAny : TypeDefinition
    {
        /// <summary>
        /// Passes 100 and nothing else; with no payload, every instance is interchangeable.
        /// </summary>
        internal _TypeAny() : base(100) { }
    }

    /// <summary>
    /// Tag-101 case that carries only a name and no positions, so two generic types with the same
    /// name compare equal wherever they appear.
    /// </summary>
    [Serializable]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public sealed class TypeGeneric : TypeDefinition
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly string _genericName;

        internal TypeGeneric(string genericName) : base(101)
        {
            this._genericName = genericName;
        }

        /// <summary>
        /// The public property is named genericName, in lower case, and reads the _genericName
        /// field.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.Field, 101, 0)]
        public string genericName => _genericName;
    }

    /// <summary>
    /// Tag-102 case with a single positions field.
    /// </summary>
    [Serializable]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public sealed class TypeDataScope : TypeDefinition
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly ImmutableArray<Position> item;

        internal TypeDataScope(ImmutableArray<Position> item) : base(102)
        {
            this.item = item;
        }

        [CompilationMapping(SourceConstructFlags.Field, 102, 0)]
        public ImmutableArray<Position> Item => item;
    }

    /// <summary>
    /// Tag-103 case with a single positions field.
    /// </summary>
    [Serializable]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public sealed class TypeErrorInfo : TypeDefinition
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly ImmutableArray<Position> item;

        internal TypeErrorInfo(ImmutableArray<Position> item) : base(103)
        {
            this.item = item;
        }

        [CompilationMapping(SourceConstructFlags.Field, 103, 0)]
        public ImmutableArray<Position> Item => item;
    }

    /// <summary>
    /// Tag-104 case with a single positions field.
    /// </summary>
    [Serializable]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public sealed class TypeErrorType : TypeDefinition
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly ImmutableArray<Position> item;

        internal TypeErrorType(ImmutableArray<Position> item) : base(104)
        {
            this.item = item;
        }

        [CompilationMapping(SourceConstructFlags.Field, 104, 0)]
        public ImmutableArray<Position> Item => item;
    }

    /// <summary>
    /// Tag-105 case with a single positions field.
    /// </summary>
    [Serializable]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public sealed class TypeExecutionContext : TypeDefinition
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly ImmutableArray<Position> item;

        internal TypeExecutionContext(ImmutableArray<Position> item) : base(105)
        {
            this.item = item;
        }

        [CompilationMapping(SourceConstructFlags.Field, 105, 0)]
        public ImmutableArray<Position> Item => item;
    }

    /// <summary>
    /// Tag-106 case with a single positions field.
    /// </summary>
    [Serializable]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public sealed class TypeFieldClass : TypeDefinition
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly ImmutableArray<Position> item;

        internal TypeFieldClass(ImmutableArray<Position> item) : base(106)
        {
            this.item = item;
        }

        [CompilationMapping(SourceConstructFlags.Field, 106, 0)]
        public ImmutableArray<Position> Item => item;
    }

    /// <summary>
    /// Tag-107 case with a single positions field.
    /// </summary>
    [Serializable]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public sealed class TypeFieldType : TypeDefinition
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly ImmutableArray<Position> item;

        internal TypeFieldType(ImmutableArray<Position> item) : base(107)
        {
            this.item = item;
        }

        [CompilationMapping(SourceConstructFlags.Field, 107, 0)]
        public ImmutableArray<Position> Item => item;
    }

    /// <summary>
    /// Tag-108 case with a single positions field.
    /// </summary>
    [Serializable]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public sealed class TypePageBackgroundTaskErrorLevel : TypeDefinition
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly ImmutableArray<Position> item;

        internal TypePageBackgroundTaskErrorLevel(ImmutableArray<Position> item) : base(108)
        {
            this.item = item;
        }

        [CompilationMapping(SourceConstructFlags.Field, 108, 0)]
        public ImmutableArray<Position> Item => item;
    }

    /// <summary>
    /// Tag-109 case with a single positions field.
    /// </summary>
    [Serializable]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public sealed class TypeTransactionModel : TypeDefinition
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly ImmutableArray<Position> item;

        internal TypeTransactionModel(ImmutableArray<Position> item) : base(109)
        {
            this.item = item;
        }

        [CompilationMapping(SourceConstructFlags.Field, 109, 0)]
        public ImmutableArray<Position> Item => item;
    }

    /// <summary>
    /// Tag-110 case with a single positions field.
    /// </summary>
    [Serializable]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public sealed class TypeTelemetryScope : TypeDefinition
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly ImmutableArray<Position> item;

        internal TypeTelemetryScope(ImmutableArray<Position> item) : base(110)
        {
            this.item = item;
        }

        [CompilationMapping(SourceConstructFlags.Field, 110, 0)]
        public ImmutableArray<Position> Item => item;
    }

    /// <summary>
    /// Tag-111 case; DataTransferCase below wraps an instance of it.
    /// </summary>
    [Serializable]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public sealed class TypeDataTransfer : TypeDefinition
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly ImmutableArray<Position> item;

        internal TypeDataTransfer(ImmutableArray<Position> item) : base(111)
        {
            this.item = item;
        }

        [CompilationMapping(SourceConstructFlags.Field, 111, 0)]
        public ImmutableArray<Position> Item => item;
    }

    /// <summary>
    /// Values are equal only when both tags match and then every field of that case matches under
    /// the given comparer. The tag test therefore keeps TypeRecord and TypeTemporaryRecord over one
    /// Reference apart.
    /// </summary>
    public bool Equals(TypeDefinition obj, IEqualityComparer comp)
    {
        // Null never equals anything, not even the shared TypeAny.
        if (obj is null) return false;
        // Without this check, the cast of obj in the matching arm would throw InvalidCastException
        // whenever the two values are different cases.
        if (_tag != obj._tag) return false;
        switch (_tag)
        {
            // Positions are TypeAction's only field, so two actions are equal exactly when their
            // positions compare equal under comp.
            case 0:
            {
                var a = (TypeAction)this;
                var b = (TypeAction)obj;
                return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<ImmutableArray<Position>>(comp, a.item, b.item);
            }
            // Same rule for TypeBlob: the tag has already matched, so only positions remain to
            // compare.
            case 1:
            {
                var a = (TypeBlob)this;
                var b = (TypeBlob)obj;
                return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<ImmutableArray<Position>>(comp, a.item, b.item);
            }
            // TypeDate values compare by positions alone.
            case 2:
            {
                var a = (TypeDate)this;
                var b = (TypeDate)obj;
                return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<ImmutableArray<Position>>(comp, a.item, b.item);
            }
            // TypeTime values compare by positions alone.
            case 3:
            {
                var a = (TypeTime)this;
                var b = (TypeTime)obj;
                return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<ImmutableArray<Position>>(comp, a.item, b.item);
            }
            // TypeInteger values compare by positions alone.
            case 4:
            {
                var a = (TypeInteger)this;
                var b = (TypeInteger)obj;
                return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<ImmutableArray<Position>>(comp, a.item, b.item);
            }
            // TypeBoolean values compare by positions alone.
            case 5:
            {
                var a = (TypeBoolean)this;
                var b = (TypeBoolean)obj;
                return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<ImmutableArray<Position>>(comp, a.item, b.item);
            }
            // TypeDateTime values compare by positions alone.
            case 6:
            {
                var a = (TypeDateTime)this;
                var b = (TypeDateTime)obj;
                return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<ImmutableArray<Position>>(comp, a.item, b.item);
            }
            // TypeDecimal values compare by positions alone.
            case 7:
            {
                var a = (TypeDecimal)this;
                var b = (TypeDecimal)obj;
                return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<ImmutableArray<Position>>(comp, a.item, b.item);
            }
            // TypeByte values compare by positions alone.
            case 8:
            {
                var a = (TypeByte)this;
                var b = (TypeByte)obj;
                return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<ImmutableArray<Position>>(comp, a.item, b.item);
            }
            // TypeRecordRef values compare by positions alone; there is no Reference to check.
            case 9:
            {
                var a = (TypeRecordRef)this;
                var b = (TypeRecordRef)obj;
                return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<ImmutableArray<Position>>(comp, a.item, b.item);
            }
            // TypeGUID values compare by positions alone.
            case 10:
            {
                var a = (TypeGUID)this;
                var b = (TypeGUID)obj;
                return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<ImmutableArray<Position>>(comp, a.item, b.item);
            }
            // TypeDialog values compare by positions alone.
            case 11:
            {
                var a = (TypeDialog)this;
                var b = (TypeDialog)obj;
                return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<ImmutableArray<Position>>(comp, a.item, b.item);
            }
            // TypeExecutionMode values compare by positions alone.
            case 12:
            {
                var a = (TypeExecutionMode)this;
                var b = (TypeExecutionMode)obj;
                return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<ImmutableArray<Position>>(comp, a.item, b.item);
            }
            // TypeChar values compare by positions alone.
            case 13:
            {
                var a = (TypeChar)this;
                var b = (TypeChar)obj;
                return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<ImmutableArray<Position>>(comp, a.item, b.item);
            }
            // TypeDateFormula values compare by positions alone.
            case 14:
            {
                var a = (TypeDateFormula)this;
                var b = (TypeDateFormula)obj;
                return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<ImmutableArray<Position>>(comp, a.item, b.item);
            }
            // Compares the identifier list first and the positions only if the lists match. Two
            // option types with the same members at different places still differ.
            case 15:
            {
                var a = (TypeOption)this;
                var b = (TypeOption)obj;
                return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FSharpList<FSharpOption<Identifier>>>(comp, a.item1, b.item1) && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<ImmutableArray<Position>>(comp, a.item2, b.item2);
            }
            // TypeTableFilter values compare by positions alone.
            case 16:
            {
                var a = (TypeTableFilter)this;
                var b = (TypeTableFilter)obj;
                return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<ImmutableArray<Position>>(comp, a.item, b.item);
            }
            // TypeTransactionType values compare by positions alone.
            case 17:
            {
                var a = (TypeTransactionType)this;
                var b = (TypeTransactionType)obj;
                return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<ImmutableArray<Position>>(comp, a.item, b.item);
            }
            // TypeClientType values compare by positions alone.
            case 18:
            {
                var a = (TypeClientType)this;
                var b = (TypeClientType)obj;
                return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<ImmutableArray<Position>>(comp, a.item, b.item);
            }
            // TypeVariant values compare by positions alone.
            case 19:
            {
                var a = (TypeVariant)this;
                var b = (TypeVariant)obj;
                return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<ImmutableArray<Position>>(comp, a.item, b.item);
            }
            // TypeInStream values compare by positions alone.
            case 20:
            {
                var a = (TypeInStream)this;
                var b = (TypeInStream)obj;
                return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<ImmutableArray<Position>>(comp, a.item, b.item);
            }
            // TypeOutStream values compare by positions alone.
            case 21:
            {
                var a = (TypeOutStream)this;
                var b = (TypeOutStream)obj;
                return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<ImmutableArray<Position>>(comp, a.item, b.item);
            }
            // TypeFieldRef values compare by positions alone.
            case 22:
            {
                var a = (TypeFieldRef)this;
                var b = (TypeFieldRef)obj;
                return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<ImmutableArray<Position>>(comp, a.item, b.item);
            }
            // TypeKeyRef values compare by positions alone.
            case 23:
            {
                var a = (TypeKeyRef)this;
                var b = (TypeKeyRef)obj;
                return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<ImmutableArray<Position>>(comp, a.item, b.item);
            }
            // TypeFile values compare by positions alone.
            case 24:
            {
                var a = (TypeFile)this;
                var b = (TypeFile)obj;
                return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<ImmutableArray<Position>>(comp, a.item, b.item);
            }
            // TypeRecordID values compare by positions alone.
            case 25:
            {
                var a = (TypeRecordID)this;
                var b = (TypeRecordID)obj;
                return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<ImmutableArray<Position>>(comp, a.item, b.item);
            }
            // TypeBigInteger values compare by positions alone.
            case 26:
            {
                var a = (TypeBigInteger)this;
                var b = (TypeBigInteger)obj;
                return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<ImmutableArray<Position>>(comp, a.item, b.item);
            }
            // TypeDuration values compare by positions alone.
            case 27:
            {
                var a = (TypeDuration)this;
                var b = (TypeDuration)obj;
                return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<ImmutableArray<Position>>(comp, a.item, b.item);
            }
            // TypeBigText values compare by positions alone.
            case 28:
            {
                var a = (TypeBigText)this;
                var b = (TypeBigText)obj;
                return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<ImmutableArray<Position>>(comp, a.item, b.item);
            }
            // TypeFilterPageBuilder values compare by positions alone.
            case 29:
            {
                var a = (TypeFilterPageBuilder)this;
                var b = (TypeFilterPageBuilder)obj;
                return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<ImmutableArray<Position>>(comp, a.item, b.item);
            }
            // TypeTextEncoding values compare by positions alone.
            case 30:
            {
                var a = (TypeTextEncoding)this;
                var b = (TypeTextEncoding)obj;
                return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<ImmutableArray<Position>>(comp, a.item, b.item);
            }
            // TypeTableConnectionType values compare by positions alone.
            case 31:
            {
                var a = (TypeTableConnectionType)this;
                var b = (TypeTableConnectionType)obj;
                return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<ImmutableArray<Position>>(comp, a.item, b.item);
            }
            // TypeReportFormat values compare by positions alone.
            case 32:
            {
                var a = (TypeReportFormat)this;
                var b = (TypeReportFormat)obj;
                return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<ImmutableArray<Position>>(comp, a.item, b.item);
            }
            // The int is compared first. A TypeCode of one length never equals one of another
            // length, even at the same positions.
            case 33:
            {
                var a = (TypeCode)this;
                var b = (TypeCode)obj;
                return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<int>(comp, a.item1, b.item1) && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<ImmutableArray<Position>>(comp, a.item2, b.item2);
            }
            // None against Some fails, two Some values must hold the same int, and only then are
            // positions compared.
            case 34:
            {
                var a = (TypeText)this;
                var b = (TypeText)obj;
                return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FSharpOption<int>>(comp, a.item1, b.item1) && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<ImmutableArray<Position>>(comp, a.item2, b.item2);
            }
            // Follows the TypeText rule exactly; the tag check above already separated secret text
            // from plain text.
            case 35:
            {
                var a = (TypeSecretText)this;
                var b = (TypeSecretText)obj;
                return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FSharpOption<int>>(comp, a.item1, b.item1) && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<ImmutableArray<Position>>(comp, a.item2, b.item2);
            }
            // Requires the same Reference and the same positions. A TypeTemporaryRecord with the
            // same pair never reaches this arm because its tag is 37.
            case 36:
            {
                var a = (TypeRecord)this;
                var b = (TypeRecord)obj;
                return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<Reference>(comp, a.item1, b.item1) && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<ImmutableArray<Position>>(comp, a.item2, b.item2);
            }
            // Uses the record rule for tag 37: equal Reference, then equal positions.
            case 37:
            {
                var a = (TypeTemporaryRecord)this;
                var b = (TypeTemporaryRecord)obj;
                return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<Reference>(comp, a.item1, b.item1) && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<ImmutableArray<Position>>(comp, a.item2, b.item2);
            }
            // Reference first, then positions; a mismatched Reference skips the positions
            // comparison.
            case 38:
            {
                var a = (TypeCodeunit)this;
                var b = (TypeCodeunit)obj;
                return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<Reference>(comp, a.item1, b.item1) && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<ImmutableArray<Position>>(comp, a.item2, b.item2);
            }
            // Reference first, then positions.
            case 39:
            {
                var a = (TypeInterface)this;
                var b = (TypeInterface)obj;
                return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<Reference>(comp, a.item1, b.item1) && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<ImmutableArray<Position>>(comp, a.item2, b.item2);
            }
            // Reference first, then positions.
            case 40:
            {
                var a = (TypeControlAddIn)this;
                var b = (TypeControlAddIn)obj;
                return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<Reference>(comp, a.item1, b.item1) && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<ImmutableArray<Position>>(comp, a.item2, b.item2);
            }
            // Reference first, then positions.
            case 41:
            {
                var a = (TypePage)this;
                var b = (TypePage)obj;
                return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<Reference>(comp, a.item1, b.item1) && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<ImmutableArray<Position>>(comp, a.item2, b.item2);
            }
            // Reference first, then positions; a TypePage with the same data fails earlier on the
            // tag test.
            case 42:
            {
                var a = (TypeTestPage)this;
                var b = (TypeTestPage)obj;
                return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<Reference>(comp, a.item1, b.item1) && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<ImmutableArray<Position>>(comp, a.item2, b.item2);
            }
            // Reference first, then positions.
            case 43:
            {
                var a = (TypeTestRequestPage)this;
                var b = (TypeTestRequestPage)obj;
                return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<Reference>(comp, a.item1, b.item1) && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<ImmutableArray<Position>>(comp, a.item2, b.item2);
            }
            // TypeTestPermissions values compare by positions alone.
            case 44:
            {
                var a = (TypeTestPermissions)this;
                var b = (TypeTestPermissions)obj;
                return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<ImmutableArray<Position>>(comp, a.item, b.item);
            }
            // TypeNotification values compare by positions alone.
            case 45:
            {
                var a = (TypeNotification)this;
                var b = (TypeNotification)obj;
                return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<ImmutableArray<Position>>(comp, a.item, b.item);
            }
            // TypeNotificationScope values compare by positions alone.
            case 46:
            {
                var a = (TypeNotificationScope)this;
                var b = (TypeNotificationScope)obj;
                return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<ImmutableArray<Position>>(comp, a.item, b.item);
            }
            // TypeMedia values compare by positions alone.
            case 47:
            {
                var a = (TypeMedia)this;
                var b = (TypeMedia)obj;
                return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<ImmutableArray<Position>>(comp, a.item, b.item);
            }
            // TypeMediaSet values compare by positions alone.
            case 48:
            {
                var a = (TypeMediaSet)this;
                var b = (TypeMediaSet)obj;
                return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<ImmutableArray<Position>>(comp, a.item, b.item);
            }
            // TypeSessionSettings values compare by positions alone.
            case 49:
            {
                var a = (TypeSessionSettings)this;
                var b = (TypeSessionSettings)obj;
                return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<ImmutableArray<Position>>(comp, a.item, b.item);
            }
            // TypeDataClassification values compare by positions alone.
            case 50:
            {
                var a = (TypeDataClassification)this;
                var b = (TypeDataClassification)obj;
                return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<ImmutableArray<Position>>(comp, a.item, b.item);
            }
            // TypeVerbosity values compare by positions alone.
            case 51:
            {
                var a = (TypeVerbosity)this;
                var b = (TypeVerbosity)obj;
                return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<ImmutableArray<Position>>(comp, a.item, b.item);
            }
            // Reference first, then positions.
            case 52:
            {
                var a = (TypeReport)this;
                var b = (TypeReport)obj;
                return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<Reference>(comp, a.item1, b.item1) && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<ImmutableArray<Position>>(comp, a.item2, b.item2);
            }
            // Reference first, then positions.
            case 53:
            {
                var a = (TypeXMLport)this;
                var b = (TypeXMLport)obj;
                return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<Reference>(comp, a.item1, b.item1) && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<ImmutableArray<Position>>(comp, a.item2, b.item2);
            }
            // Reference first, then positions.
            case 54:
            {
                var a = (TypeQuery)this;
                var b = (TypeQuery)obj;
                return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<Reference>(comp, a.item1, b.item1) && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<ImmutableArray<Position>>(comp, a.item2, b.item2);
            }
            // The QualifiedName is compared under comp before the positions.
            case 55:
            {
                var a = (TypeDotNet)this;
                var b = (TypeDotNet)obj;
                return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<QualifiedName>(comp, a.item1, b.item1) && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<ImmutableArray<Position>>(comp, a.item2, b.item2);
            }
            // Compares the int list, then the nested element type, then positions. The nested type
            // goes through the same generic equality, so the whole element tree must match.
            case 56:
            {
                var a = (TypeArray)this;
                var b = (TypeArray)obj;
                return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FSharpList<int>>(comp, a.item1, b.item1) && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<TypeDefinition>(comp, a.item2, b.item2) && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<ImmutableArray<Position>>(comp, a.item3, b.item3);
            }
            // Reference first, then positions.
            case 57:
            {
                var a = (TypeEnum)this;
                var b = (TypeEnum)obj;
                return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<Reference>(comp, a.item1, b.item1) && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<ImmutableArray<Position>>(comp, a.item2, b.item2);
            }
            // The entry lists must match element by element and in order before positions are
            // compared.
            case 58:
            {
                var a = (TypeTextConst)this;
                var b = (TypeTextConst)obj;
                return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FSharpList<IdentifierEqualsString>>(comp, a.item1, b.item1) && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<ImmutableArray<Position>>(comp, a.item2, b.item2);
            }
            // The raw strings must match before positions are compared.
            case 59:
            {
                var a = (TypeSimpleUnspecified)this;
                var b = (TypeSimpleUnspecified)obj;
                return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<string>(comp, a.item1, b.item1) && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<ImmutableArray<Position>>(comp, a.item2, b.item2);
            }
            // The key types are compared, then the value types, then positions. Swapped key and
            // value types make the values unequal.
            case 60:
            {
                var a = (TypeDictionary)this;
                var b = (TypeDictionary)obj;
                return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<TypeDefinition>(comp, a.item1, b.item1) && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<TypeDefinition>(comp, a.item2, b.item2) && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<ImmutableArray<Position>>(comp, a.item3, b.item3);
            }
            // The element types must match before positions are compared.
            case 61:
            {
                var a = (TypeList)this;
                var b = (TypeList)obj;
                return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<TypeDefinition>(comp, a.item1, b.item1) && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<ImmutableArray<Position>>(comp, a.item2, b.item2);
            }
            // Compares the string, then the optional attributes, then positions; any mismatch ends
            // the comparison.
            case 62:
            {
                var a = (TypeLabel)this;
                var b = (TypeLabel)obj;
                return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<string>(comp, a.item1, b.item1) && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FSharpOption<LabelAttributes>>(comp, a.item2, b.item2) && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<ImmutableArray<Position>>(comp, a.item3, b.item3);
            }
            // TypeXmlAttribute values compare by positions alone.
            case 63:
            {
                var a = (TypeXmlAttribute)this;
                var b = (TypeXmlAttribute)obj;
                return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<ImmutableArray<Position>>(comp, a.item, b.item);
            }
            // TypeXmlAttributeCollection values compare by positions alone.
            case 64:
            {
                var a = (TypeXmlAttributeCollection)this;
                var b = (TypeXmlAttributeCollection)obj;
                return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<ImmutableArray<Position>>(comp, a.item, b.item);
            }
            // TypeXmlCData values compare by positions alone.
            case 65:
            {
                var a = (TypeXmlCData)this;
                var b = (TypeXmlCData)obj;
                return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<ImmutableArray<Position>>(comp, a.item, b.item);
            }
            // TypeXmlComment values compare by positions alone.
            case 66:
            {
                var a = (TypeXmlComment)this;
                var b = (TypeXmlComment)obj;
                return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<ImmutableArray<Position>>(comp, a.item, b.item);
            }
            // TypeXmlDeclaration values compare by positions alone.
            case 67:
            {
                var a = (TypeXmlDeclaration)this;
                var b = (TypeXmlDeclaration)obj;
                return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<ImmutableArray<Position>>(comp, a.item, b.item);
            }
            // TypeXmlDocument values compare by positions alone.
            case 68:
            {
                var a = (TypeXmlDocument)this;
                var b = (TypeXmlDocument)obj;
                return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<ImmutableArray<Position>>(comp, a.item, b.item);
            }
            // TypeXmlDocumentType values compare by positions alone.
            case 69:
            {
                var a = (TypeXmlDocumentType)this;
                var b = (TypeXmlDocumentType)obj;
                return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<ImmutableArray<Position>>(comp, a.item, b.item);
            }
            // TypeXmlElement values compare by positions alone.
            case 70:
            {
                var a = (TypeXmlElement)this;
                var b = (TypeXmlElement)obj;
                return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<ImmutableArray<Position>>(comp, a.item, b.item);
            }
            // TypeXmlNamespaceManager values compare by positions alone.
            case 71:
            {
                var a = (TypeXmlNamespaceManager)this;
                var b = (TypeXmlNamespaceManager)obj;
                return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<ImmutableArray<Position>>(comp, a.item, b.item);
            }
            // TypeXmlNameTable values compare by positions alone.
            case 72:
            {
                var a = (TypeXmlNameTable)this;
                var b = (TypeXmlNameTable)obj;
                return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<ImmutableArray<Position>>(comp, a.item, b.item);
            }
            // TypeXmlNode values compare by positions alone.
            case 73:
            {
                var a = (TypeXmlNode)this;
                var b = (TypeXmlNode)obj;
                return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<ImmutableArray<Position>>(comp, a.item, b.item);
            }
            // TypeXmlNodeList values compare by positions alone.
            case 74:
            {
                var a = (TypeXmlNodeList)this;
                var b = (TypeXmlNodeList)obj;
                return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<ImmutableArray<Position>>(comp, a.item, b.item);
            }
            // TypeXmlProcessingInstruction values compare by positions alone.
            case 75:
            {
                var a = (TypeXmlProcessingInstruction)this;
                var b = (TypeXmlProcessingInstruction)obj;
                return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<ImmutableArray<Position>>(comp, a.item, b.item);
            }
            // TypeXmlReadOptions values compare by positions alone.
            case 76:
            {
                var a = (TypeXmlReadOptions)this;
                var b = (TypeXmlReadOptions)obj;
                return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<ImmutableArray<Position>>(comp, a.item, b.item);
            }
            // TypeXmlText values compare by positions alone.
            case 77:
            {
                var a = (TypeXmlText)this;
                var b = (TypeXmlText)obj;
                return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<ImmutableArray<Position>>(comp, a.item, b.item);
            }
            // TypeXmlWriteOptions values compare by positions alone.
            case 78:
            {
                var a = (TypeXmlWriteOptions)this;
                var b = (TypeXmlWriteOptions)obj;
                return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<ImmutableArray<Position>>(comp, a.item, b.item);
            }
            // TypeJsonArray values compare by positions alone.
            case 79:
            {
                var a = (TypeJsonArray)this;
                var b = (TypeJsonArray)obj;
                return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<ImmutableArray<Position>>(comp, a.item, b.item);
            }
            // TypeJsonObject values compare by positions alone.
            case 80:
            {
                var a = (TypeJsonObject)this;
                var b = (TypeJsonObject)obj;
                return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<ImmutableArray<Position>>(comp, a.item, b.item);
            }
            // TypeJsonToken values compare by positions alone.
            case 81:
            {
                var a = (TypeJsonToken)this;
                var b = (TypeJsonToken)obj;
                return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<ImmutableArray<Position>>(comp, a.item, b.item);
            }
            // TypeJsonValue values compare by positions alone.
            case 82:
            {
                var a = (TypeJsonValue)this;
                var b = (TypeJsonValue)obj;
                return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<ImmutableArray<Position>>(comp, a.item, b.item);
            }
            // TypeHttpHeaders values compare by positions alone.
            case 83:
            {
                var a = (TypeHttpHeaders)this;
                var b = (TypeHttpHeaders)obj;
                return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<ImmutableArray<Position>>(comp, a.item, b.item);
            }
            // TypeHttpRequestType values compare by positions alone.
            case 84:
            {
                var a = (TypeHttpRequestType)this;
                var b = (TypeHttpRequestType)obj;
                return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<ImmutableArray<Position>>(comp, a.item, b.item);
            }
            // TypeHttpRequestMessage values compare by positions alone.
            case 85:
            {
                var a = (TypeHttpRequestMessage)this;
                var b = (TypeHttpRequestMessage)obj;
                return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<ImmutableArray<Position>>(comp, a.item, b.item);
            }
            // TypeHttpResponseMessage values compare by positions alone.
            case 86:
            {
                var a = (TypeHttpResponseMessage)this;
                var b = (TypeHttpResponseMessage)obj;
                return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<ImmutableArray<Position>>(comp, a.item, b.item);
            }
            // TypeTestHttpRequestMessage values compare by positions alone.
            case 87:
            {
                var a = (TypeTestHttpRequestMessage)this;
                var b = (TypeTestHttpRequestMessage)obj;
                return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<ImmutableArray<Position>>(comp, a.item, b.item);
            }
            // TypeTestHttpResponseMessage values compare by positions alone.
            case 88:
            {
                var a = (TypeTestHttpResponseMessage)this;
                var b = (TypeTestHttpResponseMessage)obj;
                return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<ImmutableArray<Position>>(comp, a.item, b.item);
            }
            // TypeHttpClient values compare by positions alone.
            case 89:
            {
                var a = (TypeHttpClient)this;
                var b = (TypeHttpClient)obj;
                return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<ImmutableArray<Position>>(comp, a.item, b.item);
            }
            // TypeHttpContent values compare by positions alone.
            case 90:
            {
                var a = (TypeHttpContent)this;
                var b = (TypeHttpContent)obj;
                return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<ImmutableArray<Position>>(comp, a.item, b.item);
            }
            // TypeModuleDependencyInfo values compare by positions alone.
            case 91:
            {
                var a = (TypeModuleDependencyInfo)this;
                var b = (TypeModuleDependencyInfo)obj;
                return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<ImmutableArray<Position>>(comp, a.item, b.item);
            }
            // TypeModuleInfo values compare by positions alone.
            case 92:
            {
                var a = (TypeModuleInfo)this;
                var b = (TypeModuleInfo)obj;
                return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<ImmutableArray<Position>>(comp, a.item, b.item);
            }
            // TypeTextBuilder values compare by positions alone.
            case 93:
            {
                var a = (TypeTextBuilder)this;
                var b = (TypeTextBuilder)obj;
                return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<ImmutableArray<Position>>(comp, a.item, b.item);
            }
            // TypeVersion values compare by positions alone.
            case 94:
            {
                var a = (TypeVersion)this;
                var b = (TypeVersion)obj;
                return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<ImmutableArray<Position>>(comp, a.item, b.item);
            }
            // TypeWebServiceActionContext values compare by positions alone.
            case 95:
            {
                var a = (TypeWebServiceActionContext)this;
                var b = (TypeWebServiceActionContext)obj;
                return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<ImmutableArray<Position>>(comp, a.item, b.item);
            }
            // TypeWebServiceActionResultCode values compare by positions alone.
            case 96:
            {
                var a = (TypeWebServiceActionResultCode)this;
                var b = (TypeWebServiceActionResultCode)obj;
                return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<ImmutableArray<Position>>(comp, a.item, b.item);
            }
            // TypeObjectType values compare by positions alone.
            case 97:
            {
                var a = (TypeObjectType)this;
                var b = (TypeObjectType)obj;
                return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<ImmutableArray<Position>>(comp, a.item, b.item);
            }
            // TypeDefaultLayout values compare by positions alone.
            case 98:
            {
                var a = (TypeDefaultLayout)this;
                var b = (TypeDefaultLayout)obj;
                return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<ImmutableArray<Position>>(comp, a.item, b.item);
            }
            // TypeSecurityFilter values compare by positions alone. The next label skips 100,
            // which falls to the default branch.
            case 99:
            {
                var a = (TypeSecurityFilter)this;
                var b = (TypeSecurityFilter)obj;
                return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<ImmutableArray<Position>>(comp, a.item, b.item);
            }
            // Only the names are compared; this case has no positions.
            case 101:
            {
                var a = (TypeGeneric)this;
                var b = (TypeGeneric)obj;
                return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<string>(comp, a._genericName, b._genericName);
            }
            // TypeDataScope values compare by positions alone.
            case 102:
            {
                var a = (TypeDataScope)this;
                var b = (TypeDataScope)obj;
                return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<ImmutableArray<Position>>(comp, a.item, b.item);
            }
            // TypeErrorInfo values compare by positions alone.
            case 103:
            {
                var a = (TypeErrorInfo)this;
                var b = (TypeErrorInfo)obj;
                return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<ImmutableArray<Position>>(comp, a.item, b.item);
            }
            // TypeErrorType values compare by positions alone.
            case 104:
            {
                var a = (TypeErrorType)this;
                var b = (TypeErrorType)obj;
                return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<ImmutableArray<Position>>(comp, a.item, b.item);
            }
            // TypeExecutionContext values compare by positions alone.
            case 105:
            {
                var a = (TypeExecutionContext)this;
                var b = (TypeExecutionContext)obj;
                return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<ImmutableArray<Position>>(comp, a.item, b.item);
            }
            // TypeFieldClass values compare by positions alone.
            case 106:
            {
                var a = (TypeFieldClass)this;
                var b = (TypeFieldClass)obj;
                return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<ImmutableArray<Position>>(comp, a.item, b.item);
            }
            // TypeFieldType values compare by positions alone.
            case 107:
            {
                var a = (TypeFieldType)this;
                var b = (TypeFieldType)obj;
                return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<ImmutableArray<Position>>(comp, a.item, b.item);
            }
            // TypePageBackgroundTaskErrorLevel values compare by positions alone.
            case 108:
            {
                var a = (TypePageBackgroundTaskErrorLevel)this;
                var b = (TypePageBackgroundTaskErrorLevel)obj;
                return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<ImmutableArray<Position>>(comp, a.item, b.item);
            }
            // TypeTransactionModel values compare by positions alone.
            case 109:
            {
                var a = (TypeTransactionModel)this;
                var b = (TypeTransactionModel)obj;
                return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<ImmutableArray<Position>>(comp, a.item, b.item);
            }
            // TypeTelemetryScope values compare by positions alone.
            case 110:
            {
                var a = (TypeTelemetryScope)this;
                var b = (TypeTelemetryScope)obj;
                return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<ImmutableArray<Position>>(comp, a.item, b.item);
            }
            // TypeDataTransfer values compare by positions alone.
            case 111:
            {
                var a = (TypeDataTransfer)this;
                var b = (TypeDataTransfer)obj;
                return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<ImmutableArray<Position>>(comp, a.item, b.item);
            }
            // TypeIsolationLevel values compare by positions alone.
            case 112:
            {
                var a = (TypeIsolationLevel)this;
                var b = (TypeIsolationLevel)obj;
                return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<ImmutableArray<Position>>(comp, a.item, b.item);
            }
            // TypePromptMode values compare by positions alone.
            case 113:
            {
                var a = (TypePromptMode)this;
                var b = (TypePromptMode)obj;
                return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<ImmutableArray<Position>>(comp, a.item, b.item);
            }
            // TypeFileUpload values compare by positions alone.
            case 114:
            {
                var a = (TypeFileUpload)this;
                var b = (TypeFileUpload)obj;
                return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<ImmutableArray<Position>>(comp, a.item, b.item);
            }
            // TypeCookie values compare by positions alone.
            case 115:
            {
                var a = (TypeCookie)this;
                var b = (TypeCookie)obj;
                return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<ImmutableArray<Position>>(comp, a.item, b.item);
            }
            // TypePageStyle values compare by positions alone.
            case 116:
            {
                var a = (TypePageStyle)this;
                var b = (TypePageStyle)obj;
                return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<ImmutableArray<Position>>(comp, a.item, b.item);
            }
            // TypeReportLayoutType values compare by positions alone.
            case 117:
            {
                var a = (TypeReportLayoutType)this;
                var b = (TypeReportLayoutType)obj;
                return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<ImmutableArray<Position>>(comp, a.item, b.item);
            }
            // TypeTestAction values compare by positions alone.
            case 118:
            {
                var a = (TypeTestAction)this;
                var b = (TypeTestAction)obj;
                return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<ImmutableArray<Position>>(comp, a.item, b.item);
            }
            // TypeTestField values compare by positions alone.
            case 119:
            {
                var a = (TypeTestField)this;
                var b = (TypeTestField)obj;
                return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<ImmutableArray<Position>>(comp, a.item, b.item);
            }
            // TypeTestFilter values compare by positions alone.
            case 120:
            {
                var a = (TypeTestFilter)this;
                var b = (TypeTestFilter)obj;
                return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<ImmutableArray<Position>>(comp, a.item, b.item);
            }
            // TypeTestPart values compare by positions alone.
            case 121:
            {
                var a = (TypeTestPart)this;
                var b = (TypeTestPart)obj;
                return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<ImmutableArray<Position>>(comp, a.item, b.item);
            }
            // TypeRequestPage values compare by positions alone.
            case 122:
            {
                var a = (TypeRequestPage)this;
                var b = (TypeRequestPage)obj;
                return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<ImmutableArray<Position>>(comp, a.item, b.item);
            }
            // TypeSecurityOperationResult values compare by positions alone.
            case 123:
            {
                var a = (TypeSecurityOperationResult)this;
                var b = (TypeSecurityOperationResult)obj;
                return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<ImmutableArray<Position>>(comp, a.item, b.item);
            }
            // TypeAuditCategory values compare by positions alone.
            case 124:
            {
                var a = (TypeAuditCategory)this;
                var b = (TypeAuditCategory)obj;
                return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<ImmutableArray<Position>>(comp, a.item, b.item);
            }
            // TypeDataSourceContext values compare by positions alone.
            case 125:
            {
                var a = (TypeDataSourceContext)this;
                var b = (TypeDataSourceContext)obj;
                return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<ImmutableArray<Position>>(comp, a.item, b.item);
            }
            // TypeTestHandlerContext values compare by positions alone; this is the highest tag
            // handled.
            case 126:
            {
                var a = (TypeTestHandlerContext)this;
                var b = (TypeTestHandlerContext)obj;
                return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<ImmutableArray<Position>>(comp, a.item, b.item);
            }
            // Reached for tag 100, TypeAny, which has no fields. Once the tags have matched, two
            // such values are always equal.
            default:
                return true;
        }
    }

    /// <summary>
    /// Uses FSharp.Core's generic comparer, the same one GetHashCode() uses, so equal values always
    /// hash alike.
    /// </summary>
    public bool Equals(TypeDefinition obj) => Equals(obj, LanguagePrimitives.GenericEqualityComparer);

    /// <summary>
    /// A non-TypeDefinition or a null fails the type pattern and returns false.
    /// </summary>
    public bool Equals(object obj, IEqualityComparer comp) => obj is TypeDefinition o && Equals(o, comp);

    /// <summary>
    /// Sealed, so no case subclass can replace the tag-based comparison with its own rule.
    /// </summary>
    public sealed override bool Equals(object obj) => obj is TypeDefinition o && Equals(o, LanguagePrimitives.GenericEqualityComparer);

    /// <summary>
    /// Seeds num with the tag, then mixes in the case's fields from last to first, the reverse of
    /// the order Equals compares them. Every mixing step computes -1640531527 + fieldHash + ((num
    /// &lt;&lt; 6) + (num &gt;&gt; 2)).
    /// </summary>
    public int GetHashCode(IEqualityComparer comp)
    {
        // Every arm overwrites this with its tag, so the initial 0 matters only as a declaration;
        // the default arm returns the tag directly.
        var num = 0;
        switch (_tag)
        {
            case 0:
            {
                var a = (TypeAction)this;
                // Tag 0 contributes nothing, since (0 << 6) + (0 >> 2) = 0, so a TypeAction hashes
                // to -1640531527 plus its positions hash.
                num = 0;
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<ImmutableArray<Position>>(comp, a.item) + ((num << 6) + (num >> 2)));
                return num;
            }
            case 1:
            {
                var a = (TypeBlob)this;
                // Seed 1 gives (1 << 6) + (1 >> 2) = 64 + 0 = 64. A TypeBlob therefore hashes 64
                // above a TypeAction with equal positions.
                num = 1;
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<ImmutableArray<Position>>(comp, a.item) + ((num << 6) + (num >> 2)));
                return num;
            }
            case 2:
            {
                var a = (TypeDate)this;
                // Seed 2 mixes as 128 + 0 = 128.
                num = 2;
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<ImmutableArray<Position>>(comp, a.item) + ((num << 6) + (num >> 2)));
                return num;
            }
            case 3:
            {
                var a = (TypeTime)this;
                // Seed 3 mixes as 192 + 0 = 192; the right shift adds nothing until the tag
                // reaches 4.
                num = 3;
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<ImmutableArray<Position>>(comp, a.item) + ((num << 6) + (num >> 2)));
                return num;
            }
            case 4:
            {
                var a = (TypeInteger)this;
                // Seed 4 is the first where the right shift counts: 256 + 1 = 257.
                num = 4;
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<ImmutableArray<Position>>(comp, a.item) + ((num << 6) + (num >> 2)));
                return num;
            }
            case 5:
            {
                var a = (TypeBoolean)this;
                // Seed 5 mixes as 320 + 1 = 321.
                num = 5;
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<ImmutableArray<Position>>(comp, a.item) + ((num << 6) + (num >> 2)));
                return num;
            }
            case 6:
            {
                var a = (TypeDateTime)this;
                // Seed 6 mixes as 384 + 1 = 385.
                num = 6;
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<ImmutableArray<Position>>(comp, a.item) + ((num << 6) + (num >> 2)));
                return num;
            }
            case 7:
            {
                var a = (TypeDecimal)this;
                // Seed 7 mixes as 448 + 1 = 449.
                num = 7;
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<ImmutableArray<Position>>(comp, a.item) + ((num << 6) + (num >> 2)));
                return num;
            }
            case 8:
            {
                var a = (TypeByte)this;
                // Seed 8 mixes as 512 + 2 = 514.
                num = 8;
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<ImmutableArray<Position>>(comp, a.item) + ((num << 6) + (num >> 2)));
                return num;
            }
            case 9:
            {
                var a = (TypeRecordRef)this;
                // Seed 9 mixes as 576 + 2 = 578.
                num = 9;
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<ImmutableArray<Position>>(comp, a.item) + ((num << 6) + (num >> 2)));
                return num;
            }
            case 10:
            {
                var a = (TypeGUID)this;
                // Seed 10 mixes as 640 + 2 = 642.
                num = 10;
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<ImmutableArray<Position>>(comp, a.item) + ((num << 6) + (num >> 2)));
                return num;
            }
            case 11:
            {
                var a = (TypeDialog)this;
                // Seed 11 mixes as 704 + 2 = 706.
                num = 11;
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<ImmutableArray<Position>>(comp, a.item) + ((num << 6) + (num >> 2)));
                return num;
            }
            case 12:
            {
                var a = (TypeExecutionMode)this;
                // Seed 12 mixes as 768 + 3 = 771.
                num = 12;
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<ImmutableArray<Position>>(comp, a.item) + ((num << 6) + (num >> 2)));
                return num;
            }
            case 13:
            {
                var a = (TypeChar)this;
                // Seed 13 mixes as 832 + 3 = 835.
                num = 13;
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<ImmutableArray<Position>>(comp, a.item) + ((num << 6) + (num >> 2)));
                return num;
            }
            case 14:
            {
                var a = (TypeDateFormula)this;
                // Seed 14 mixes as 896 + 3 = 899.
                num = 14;
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<ImmutableArray<Position>>(comp, a.item) + ((num << 6) + (num >> 2)));
                return num;
            }
            case 15:
            {
                var a = (TypeOption)this;
                // Seed 15 mixes as 960 + 3 = 963 with the positions hash. That whole result, not
                // the tag, is shifted again when the identifier list is added next.
                num = 15;
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<ImmutableArray<Position>>(comp, a.item2) + ((num << 6) + (num >> 2)));
                // The identifier list is mixed last. Reordering these steps would change the hash
                // values but not their agreement with Equals.
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<FSharpList<FSharpOption<Identifier>>>(comp, a.item1) + ((num << 6) + (num >> 2)));
                return num;
            }
            case 16:
            {
                var a = (TypeTableFilter)this;
                // Seed 16 mixes as 1024 + 4 = 1028.
                num = 16;
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<ImmutableArray<Position>>(comp, a.item) + ((num << 6) + (num >> 2)));
                return num;
            }
            case 17:
            {
                var a = (TypeTransactionType)this;
                // Seed 17 mixes as 1088 + 4 = 1092.
                num = 17;
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<ImmutableArray<Position>>(comp, a.item) + ((num << 6) + (num >> 2)));
                return num;
            }
            case 18:
            {
                var a = (TypeClientType)this;
                // Seed 18 mixes as 1152 + 4 = 1156.
                num = 18;
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<ImmutableArray<Position>>(comp, a.item) + ((num << 6) + (num >> 2)));
                return num;
            }
            case 19:
            {
                var a = (TypeVariant)this;
                // Seed 19 mixes as 1216 + 4 = 1220.
                num = 19;
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<ImmutableArray<Position>>(comp, a.item) + ((num << 6) + (num >> 2)));
                return num;
            }
            case 20:
            {
                var a = (TypeInStream)this;
                // Seed 20 mixes as 1280 + 5 = 1285; TypeOutStream, next, gets 1349, so the two
                // stream cases hash apart.
                num = 20;
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<ImmutableArray<Position>>(comp, a.item) + ((num << 6) + (num >> 2)));
                return num;
            }
            case 21:
            {
                var a = (TypeOutStream)this;
                // Seed 21 mixes as 1344 + 5 = 1349.
                num = 21;
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<ImmutableArray<Position>>(comp, a.item) + ((num << 6) + (num >> 2)));
                return num;
            }
            case 22:
            {
                var a = (TypeFieldRef)this;
                // Seed 22 mixes as 1408 + 5 = 1413.
                num = 22;
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<ImmutableArray<Position>>(comp, a.item) + ((num << 6) + (num >> 2)));
                return num;
            }
            case 23:
            {
                var a = (TypeKeyRef)this;
                // Seed 23 mixes as 1472 + 5 = 1477.
                num = 23;
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<ImmutableArray<Position>>(comp, a.item) + ((num << 6) + (num >> 2)));
                return num;
            }
            case 24:
            {
                var a = (TypeFile)this;
                // Seed 24 mixes as 1536 + 6 = 1542.
                num = 24;
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<ImmutableArray<Position>>(comp, a.item) + ((num << 6) + (num >> 2)));
                return num;
            }
            case 25:
            {
                var a = (TypeRecordID)this;
                // Seed 25 mixes as 1600 + 6 = 1606.
                num = 25;
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<ImmutableArray<Position>>(comp, a.item) + ((num << 6) + (num >> 2)));
                return num;
            }
            case 26:
            {
                var a = (TypeBigInteger)this;
                // Seed 26 mixes as 1664 + 6 = 1670.
                num = 26;
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<ImmutableArray<Position>>(comp, a.item) + ((num << 6) + (num >> 2)));
                return num;
            }
            case 27:
            {
                var a = (TypeDuration)this;
                // Seed 27 mixes as 1728 + 6 = 1734.
                num = 27;
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<ImmutableArray<Position>>(comp, a.item) + ((num << 6) + (num >> 2)));
                return num;
            }
            case 28:
            {
                var a = (TypeBigText)this;
                // Seed 28 mixes as 1792 + 7 = 1799.
                num = 28;
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<ImmutableArray<Position>>(comp, a.item) + ((num << 6) + (num >> 2)));
                return num;
            }
            case 29:
            {
                var a = (TypeFilterPageBuilder)this;
                // Seed 29 mixes as 1856 + 7 = 1863.
                num = 29;
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<ImmutableArray<Position>>(comp, a.item) + ((num << 6) + (num >> 2)));
                return num;
            }
            case 30:
            {
                var a = (TypeTextEncoding)this;
                // Seed 30 mixes as 1920 + 7 = 1927.
                num = 30;
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<ImmutableArray<Position>>(comp, a.item) + ((num << 6) + (num >> 2)));
                return num;
            }
            case 31:
            {
                var a = (TypeTableConnectionType)this;
                // Seed 31 mixes as 1984 + 7 = 1991.
                num = 31;
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<ImmutableArray<Position>>(comp, a.item) + ((num << 6) + (num >> 2)));
                return num;
            }
            case 32:
            {
                var a = (TypeReportFormat)this;
                // Seed 32 mixes as 2048 + 8 = 2056.
                num = 32;
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<ImmutableArray<Position>>(comp, a.item) + ((num << 6) + (num >> 2)));
                return num;
            }
            case 33:
            {
                var a = (TypeCode)this;
                // Seed 33 mixes as 2112 + 8 = 2120 with the positions hash first; the int length
                // is folded in on the next step.
                num = 33;
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<ImmutableArray<Position>>(comp, a.item2) + ((num << 6) + (num >> 2)));
                // The int is mixed last, so two TypeCode values at the same positions but with
                // different lengths usually hash apart.
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<int>(comp, a.item1) + ((num << 6) + (num >> 2)));
                return num;
            }
            case 34:
            {
                var a = (TypeText)this;
                // Seed 34 mixes as 2176 + 8 = 2184 with the positions hash, before the optional
                // length is added.
                num = 34;
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<ImmutableArray<Position>>(comp, a.item2) + ((num << 6) + (num >> 2)));
                // The optional length comes last, and None hashes differently from any Some value
                // in the usual case.
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<FSharpOption<int>>(comp, a.item1) + ((num << 6) + (num >> 2)));
                return num;
            }
            case 35:
            {
                var a = (TypeSecretText)this;
                // Seed 35 mixes as 2240 + 8 = 2248. The same fields as TypeText still start from a
                // different value.
                num = 35;
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<ImmutableArray<Position>>(comp, a.item2) + ((num << 6) + (num >> 2)));
                // The optional length is folded in last, as for TypeText.
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<FSharpOption<int>>(comp, a.item1) + ((num << 6) + (num >> 2)));
                return num;
            }
            case 36:
            {
                var a = (TypeRecord)this;
                // Seed 36 mixes as 2304 + 9 = 2313 with the positions hash, then the Reference is
                // mixed on the next step.
                num = 36;
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<ImmutableArray<Position>>(comp, a.item2) + ((num << 6) + (num >> 2)));
                // The Reference is hashed last through generic hashing, so its own hash method
                // shapes the result.
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<Reference>(comp, a.item1) + ((num << 6) + (num >> 2)));
                return num;
            }
            case 37:
            {
                var a = (TypeTemporaryRecord)this;
                // Seed 37 mixes as 2368 + 9 = 2377, so a temporary record hashes apart from a
                // record over the same data.
                num = 37;
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<ImmutableArray<Position>>(comp, a.item2) + ((num << 6) + (num >> 2)));
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<Reference>(comp, a.item1) + ((num << 6) + (num >> 2)));
                return num;
            }
            case 38:
            {
                var a = (TypeCodeunit)this;
                // Seed 38 mixes as 2432 + 9 = 2441, then the Reference is folded in.
                num = 38;
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<ImmutableArray<Position>>(comp, a.item2) + ((num << 6) + (num >> 2)));
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<Reference>(comp, a.item1) + ((num << 6) + (num >> 2)));
                return num;
            }
            case 39:
            {
                var a = (TypeInterface)this;
                // Seed 39 mixes as 2496 + 9 = 2505, then the Reference is folded in.
                num = 39;
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<ImmutableArray<Position>>(comp, a.item2) + ((num << 6) + (num >> 2)));
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<Reference>(comp, a.item1) + ((num << 6) + (num >> 2)));
                return num;
            }
            case 40:
            {
                var a = (TypeControlAddIn)this;
                // Seed 40 mixes as 2560 + 10 = 2570, then the Reference is folded in.
                num = 40;
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<ImmutableArray<Position>>(comp, a.item2) + ((num << 6) + (num >> 2)));
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<Reference>(comp, a.item1) + ((num << 6) + (num >> 2)));
                return num;
            }
            case 41:
            {
                var a = (TypePage)this;
                // Seed 41 mixes as 2624 + 10 = 2634, then the Reference is folded in.
                num = 41;
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<ImmutableArray<Position>>(comp, a.item2) + ((num << 6) + (num >> 2)));
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<Reference>(comp, a.item1) + ((num << 6) + (num >> 2)));
                return num;
            }
            case 42:
            {
                var a = (TypeTestPage)this;
                // Seed 42 mixes as 2688 + 10 = 2698, then the Reference is folded in.
                num = 42;
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<ImmutableArray<Position>>(comp, a.item2) + ((num << 6) + (num >> 2)));
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<Reference>(comp, a.item1) + ((num << 6) + (num >> 2)));
                return num;
            }
            case 43:
            {
                var a = (TypeTestRequestPage)this;
                // Seed 43 mixes as 2752 + 10 = 2762, then the Reference is folded in.
                num = 43;
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<ImmutableArray<Position>>(comp, a.item2) + ((num << 6) + (num >> 2)));
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<Reference>(comp, a.item1) + ((num << 6) + (num >> 2)));
                return num;
            }
            case 44:
            {
                var a = (TypeTestPermissions)this;
                // Seed 44 mixes as 2816 + 11 = 2827.
                num = 44;
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<ImmutableArray<Position>>(comp, a.item) + ((num << 6) + (num >> 2)));
                return num;
            }
            case 45:
            {
                var a = (TypeNotification)this;
                // Seed 45 mixes as 2880 + 11 = 2891.
                num = 45;
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<ImmutableArray<Position>>(comp, a.item) + ((num << 6) + (num >> 2)));
                return num;
            }
            case 46:
            {
                var a = (TypeNotificationScope)this;
                // Seed 46 mixes as 2944 + 11 = 2955.
                num = 46;
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<ImmutableArray<Position>>(comp, a.item) + ((num << 6) + (num >> 2)));
                return num;
            }
            case 47:
            {
                var a = (TypeMedia)this;
                // Seed 47 mixes as 3008 + 11 = 3019.
                num = 47;
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<ImmutableArray<Position>>(comp, a.item) + ((num << 6) + (num >> 2)));
                return num;
            }
            case 48:
            {
                var a = (TypeMediaSet)this;
                // Seed 48 mixes as 3072 + 12 = 3084.
                num = 48;
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<ImmutableArray<Position>>(comp, a.item) + ((num << 6) + (num >> 2)));
                return num;
            }
            case 49:
            {
                var a = (TypeSessionSettings)this;
                // Seed 49 mixes as 3136 + 12 = 3148.
                num = 49;
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<ImmutableArray<Position>>(comp, a.item) + ((num << 6) + (num >> 2)));
                return num;
            }
            case 50:
            {
                var a = (TypeDataClassification)this;
                // Seed 50 mixes as 3200 + 12 = 3212.
                num = 50;
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<ImmutableArray<Position>>(comp, a.item) + ((num << 6) + (num >> 2)));
                return num;
            }
            case 51:
            {
                var a = (TypeVerbosity)this;
                // Seed 51 mixes as 3264 + 12 = 3276.
                num = 51;
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<ImmutableArray<Position>>(comp, a.item) + ((num << 6) + (num >> 2)));
                return num;
            }
            case 52:
            {
                var a = (TypeReport)this;
                // Seed 52 mixes as 3328 + 13 = 3341, then the Reference is folded in.
                num = 52;
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<ImmutableArray<Position>>(comp, a.item2) + ((num << 6) + (num >> 2)));
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<Reference>(comp, a.item1) + ((num << 6) + (num >> 2)));
                return num;
            }
            case 53:
            {
                var a = (TypeXMLport)this;
                // Seed 53 mixes as 3392 + 13 = 3405, then the Reference is folded in.
                num = 53;
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<ImmutableArray<Position>>(comp, a.item2) + ((num << 6) + (num >> 2)));
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<Reference>(comp, a.item1) + ((num << 6) + (num >> 2)));
                return num;
            }
            case 54:
            {
                var a = (TypeQuery)this;
                // Seed 54 mixes as 3456 + 13 = 3469, then the Reference is folded in.
                num = 54;
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<ImmutableArray<Position>>(comp, a.item2) + ((num << 6) + (num >> 2)));
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<Reference>(comp, a.item1) + ((num << 6) + (num >> 2)));
                return num;
            }
            case 55:
            {
                var a = (TypeDotNet)this;
                // Seed 55 mixes as 3520 + 13 = 3533; the QualifiedName is folded in on the next
                // step.
                num = 55;
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<ImmutableArray<Position>>(comp, a.item2) + ((num << 6) + (num >> 2)));
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<QualifiedName>(comp, a.item1) + ((num << 6) + (num >> 2)));
                return num;
            }
            case 56:
            {
                var a = (TypeArray)this;
                // Seed 56 mixes as 3584 + 14 = 3598 with the positions hash, the first of three
                // steps.
                num = 56;
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<ImmutableArray<Position>>(comp, a.item3) + ((num << 6) + (num >> 2)));
                // Hashing the nested element type recurses through generic hashing, so deep array
                // nesting costs one pass per level.
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<TypeDefinition>(comp, a.item2) + ((num << 6) + (num >> 2)));
                // The int list is folded in last, so arrays over the same element type but with
                // different int lists usually hash apart.
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<FSharpList<int>>(comp, a.item1) + ((num << 6) + (num >> 2)));
                return num;
            }
            case 57:
            {
                var a = (TypeEnum)this;
                // Seed 57 mixes as 3648 + 14 = 3662, then the Reference is folded in.
                num = 57;
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<ImmutableArray<Position>>(comp, a.item2) + ((num << 6) + (num >> 2)));
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<Reference>(comp, a.item1) + ((num << 6) + (num >> 2)));
                return num;
            }
            case 58:
            {
                var a = (TypeTextConst)this;
                // Seed 58 mixes as 3712 + 14 = 3726, then the entry list is folded in.
                num = 58;
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<ImmutableArray<Position>>(comp, a.item2) + ((num << 6) + (num >> 2)));
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<FSharpList<IdentifierEqualsString>>(comp, a.item1) + ((num << 6) + (num >> 2)));
                return num;
            }
            case 59:
            {
                var a = (TypeSimpleUnspecified)this;
                // Seed 59 mixes as 3776 + 14 = 3790, then the raw string is folded in.
                num = 59;
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<ImmutableArray<Position>>(comp, a.item2) + ((num << 6) + (num >> 2)));
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<string>(comp, a.item1) + ((num << 6) + (num >> 2)));
                return num;
            }
            case 60:
            {
                var a = (TypeDictionary)this;
                // Seed 60 mixes as 3840 + 15 = 3855 with the positions hash, then the value type
                // and the key type follow.
                num = 60;
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<ImmutableArray<Position>>(comp, a.item3) + ((num << 6) + (num >> 2)));
                // The value type is mixed before the key type. Each step shifts the running value,
                // so swapping the two usually changes the hash.
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<TypeDefinition>(comp, a.item2) + ((num << 6) + (num >> 2)));
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<TypeDefinition>(comp, a.item1) + ((num << 6) + (num >> 2)));
                return num;
            }
            case 61:
            {
                var a = (TypeList)this;
                // Seed 61 mixes as 3904 + 15 = 3919, then the nested element type is folded in.
                num = 61;
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<ImmutableArray<Position>>(comp, a.item2) + ((num << 6) + (num >> 2)));
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<TypeDefinition>(comp, a.item1) + ((num << 6) + (num >> 2)));
                return num;
            }
            case 62:
            {
                var a = (TypeLabel)this;
                // Seed 62 mixes as 3968 + 15 = 3983 with the positions hash, then the attributes
                // and the string follow.
                num = 62;
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<ImmutableArray<Position>>(comp, a.item3) + ((num << 6) + (num >> 2)));
                // None attributes still take a full mixing step, so a label with attributes and
                // one without usually hash apart.
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<FSharpOption<LabelAttributes>>(comp, a.item2) + ((num << 6) + (num >> 2)));
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<string>(comp, a.item1) + ((num << 6) + (num >> 2)));
                return num;
            }
            case 63:
            {
                var a = (TypeXmlAttribute)this;
                // Seed 63 mixes as 4032 + 15 = 4047.
                num = 63;
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<ImmutableArray<Position>>(comp, a.item) + ((num << 6) + (num >> 2)));
                return num;
            }
            case 64:
            {
                var a = (TypeXmlAttributeCollection)this;
                // Seed 64 mixes as 4096 + 16 = 4112.
                num = 64;
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<ImmutableArray<Position>>(comp, a.item) + ((num << 6) + (num >> 2)));
                return num;
            }
            case 65:
            {
                var a = (TypeXmlCData)this;
                // Seed 65 mixes as 4160 + 16 = 4176.
                num = 65;
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<ImmutableArray<Position>>(comp, a.item) + ((num << 6) + (num >> 2)));
                return num;
            }
            case 66:
            {
                var a = (TypeXmlComment)this;
                // Seed 66 mixes as 4224 + 16 = 4240.
                num = 66;
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<ImmutableArray<Position>>(comp, a.item) + ((num << 6) + (num >> 2)));
                return num;
            }
            case 67:
            {
                var a = (TypeXmlDeclaration)this;
                // Seed 67 mixes as 4288 + 16 = 4304.
                num = 67;
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<ImmutableArray<Position>>(comp, a.item) + ((num << 6) + (num >> 2)));
                return num;
            }
            case 68:
            {
                var a = (TypeXmlDocument)this;
                // Seed 68 mixes as 4352 + 17 = 4369.
                num = 68;
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<ImmutableArray<Position>>(comp, a.item) + ((num << 6) + (num >> 2)));
                return num;
            }
            case 69:
            {
                var a = (TypeXmlDocumentType)this;
                // Seed 69 mixes as 4416 + 17 = 4433.
                num = 69;
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<ImmutableArray<Position>>(comp, a.item) + ((num << 6) + (num >> 2)));
                return num;
            }
            case 70:
            {
                var a = (TypeXmlElement)this;
                // Seed 70 mixes as 4480 + 17 = 4497.
                num = 70;
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<ImmutableArray<Position>>(comp, a.item) + ((num << 6) + (num >> 2)));
                return num;
            }
            case 71:
            {
                var a = (TypeXmlNamespaceManager)this;
                // Seed 71 mixes as 4544 + 17 = 4561.
                num = 71;
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<ImmutableArray<Position>>(comp, a.item) + ((num << 6) + (num >> 2)));
                return num;
            }
            case 72:
            {
                var a = (TypeXmlNameTable)this;
                // Seed 72 mixes as 4608 + 18 = 4626.
                num = 72;
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<ImmutableArray<Position>>(comp, a.item) + ((num << 6) + (num >> 2)));
                return num;
            }
            case 73:
            {
                var a = (TypeXmlNode)this;
                // Seed 73 mixes as 4672 + 18 = 4690.
                num = 73;
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<ImmutableArray<Position>>(comp, a.item) + ((num << 6) + (num >> 2)));
                return num;
            }
            case 74:
            {
                var a = (TypeXmlNodeList)this;
                // Seed 74 mixes as 4736 + 18 = 4754.
                num = 74;
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<ImmutableArray<Position>>(comp, a.item) + ((num << 6) + (num >> 2)));
                return num;
            }
            case 75:
            {
                var a = (TypeXmlProcessingInstruction)this;
                // Seed 75 mixes as 4800 + 18 = 4818.
                num = 75;
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<ImmutableArray<Position>>(comp, a.item) + ((num << 6) + (num >> 2)));
                return num;
            }
            case 76:
            {
                var a = (TypeXmlReadOptions)this;
                // Seed 76 mixes as 4864 + 19 = 4883.
                num = 76;
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<ImmutableArray<Position>>(comp, a.item) + ((num << 6) + (num >> 2)));
                return num;
            }
            case 77:
            {
                var a = (TypeXmlText)this;
                // Seed 77 mixes as 4928 + 19 = 4947.
                num = 77;
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<ImmutableArray<Position>>(comp, a.item) + ((num << 6) + (num >> 2)));
                return num;
            }
            case 78:
            {
                var a = (TypeXmlWriteOptions)this;
                // Seed 78 mixes as 4992 + 19 = 5011.
                num = 78;
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<ImmutableArray<Position>>(comp, a.item) + ((num << 6) + (num >> 2)));
                return num;
            }
            case 79:
            {
                var a = (TypeJsonArray)this;
                // Seed 79 mixes as 5056 + 19 = 5075.
                num = 79;
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<ImmutableArray<Position>>(comp, a.item) + ((num << 6) + (num >> 2)));
                return num;
            }
            case 80:
            {
                var a = (TypeJsonObject)this;
                // Seed 80 mixes as 5120 + 20 = 5140.
                num = 80;
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<ImmutableArray<Position>>(comp, a.item) + ((num << 6) + (num >> 2)));
                return num;
            }
            case 81:
            {
                var a = (TypeJsonToken)this;
                // Seed 81 mixes as 5184 + 20 = 5204.
                num = 81;
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<ImmutableArray<Position>>(comp, a.item) + ((num << 6) + (num >> 2)));
                return num;
            }
            case 82:
            {
                var a = (TypeJsonValue)this;
                // Seed 82 mixes as 5248 + 20 = 5268.
                num = 82;
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<ImmutableArray<Position>>(comp, a.item) + ((num << 6) + (num >> 2)));
                return num;
            }
            case 83:
            {
                var a = (TypeHttpHeaders)this;
                // Seed 83 mixes as 5312 + 20 = 5332.
                num = 83;
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<ImmutableArray<Position>>(comp, a.item) + ((num << 6) + (num >> 2)));
                return num;
            }
            case 84:
            {
                var a = (TypeHttpRequestType)this;
                // Seed 84 mixes as 5376 + 21 = 5397.
                num = 84;
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<ImmutableArray<Position>>(comp, a.item) + ((num << 6) + (num >> 2)));
                return num;
            }
            case 85:
            {
                var a = (TypeHttpRequestMessage)this;
                // Seed 85 mixes as 5440 + 21 = 5461.
                num = 85;
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<ImmutableArray<Position>>(comp, a.item) + ((num << 6) + (num >> 2)));
                return num;
            }
            case 86:
            {
                var a = (TypeHttpResponseMessage)this;
                // Seed 86 mixes as 5504 + 21 = 5525.
                num = 86;
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<ImmutableArray<Position>>(comp, a.item) + ((num << 6) + (num >> 2)));
                return num;
            }
            case 87:
            {
                var a = (TypeTestHttpRequestMessage)this;
                // Seed 87 mixes as 5568 + 21 = 5589.
                num = 87;
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<ImmutableArray<Position>>(comp, a.item) + ((num << 6) + (num >> 2)));
                return num;
            }
            case 88:
            {
                var a = (TypeTestHttpResponseMessage)this;
                // Seed 88 mixes as 5632 + 22 = 5654.
                num = 88;
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<ImmutableArray<Position>>(comp, a.item) + ((num << 6) + (num >> 2)));
                return num;
            }
            case 89:
            {
                var a = (TypeHttpClient)this;
                // Seed 89 mixes as 5696 + 22 = 5718.
                num = 89;
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<ImmutableArray<Position>>(comp, a.item) + ((num << 6) + (num >> 2)));
                return num;
            }
            case 90:
            {
                var a = (TypeHttpContent)this;
                // Seed 90 mixes as 5760 + 22 = 5782.
                num = 90;
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<ImmutableArray<Position>>(comp, a.item) + ((num << 6) + (num >> 2)));
                return num;
            }
            case 91:
            {
                var a = (TypeModuleDependencyInfo)this;
                // Seed 91 mixes as 5824 + 22 = 5846.
                num = 91;
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<ImmutableArray<Position>>(comp, a.item) + ((num << 6) + (num >> 2)));
                return num;
            }
            case 92:
            {
                var a = (TypeModuleInfo)this;
                // Seed 92 mixes as 5888 + 23 = 5911.
                num = 92;
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<ImmutableArray<Position>>(comp, a.item) + ((num << 6) + (num >> 2)));
                return num;
            }
            case 93:
            {
                var a = (TypeTextBuilder)this;
                // Seed 93 mixes as 5952 + 23 = 5975.
                num = 93;
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<ImmutableArray<Position>>(comp, a.item) + ((num << 6) + (num >> 2)));
                return num;
            }
            case 94:
            {
                var a = (TypeVersion)this;
                // Seed 94 mixes as 6016 + 23 = 6039.
                num = 94;
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<ImmutableArray<Position>>(comp, a.item) + ((num << 6) + (num >> 2)));
                return num;
            }
            case 95:
            {
                var a = (TypeWebServiceActionContext)this;
                // Seed 95 mixes as 6080 + 23 = 6103.
                num = 95;
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<ImmutableArray<Position>>(comp, a.item) + ((num << 6) + (num >> 2)));
                return num;
            }
            case 96:
            {
                var a = (TypeWebServiceActionResultCode)this;
                // Seed 96 mixes as 6144 + 24 = 6168.
                num = 96;
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<ImmutableArray<Position>>(comp, a.item) + ((num << 6) + (num >> 2)));
                return num;
            }
            case 97:
            {
                var a = (TypeObjectType)this;
                // Seed 97 mixes as 6208 + 24 = 6232.
                num = 97;
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<ImmutableArray<Position>>(comp, a.item) + ((num << 6) + (num >> 2)));
                return num;
            }
            case 98:
            {
                var a = (TypeDefaultLayout)this;
                // Seed 98 mixes as 6272 + 24 = 6296.
                num = 98;
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<ImmutableArray<Position>>(comp, a.item) + ((num << 6) + (num >> 2)));
                return num;
            }
            case 99:
            {
                var a = (TypeSecurityFilter)this;
                // Seed 99 mixes as 6336 + 24 = 6360.
                num = 99;
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<ImmutableArray<Position>>(comp, a.item) + ((num << 6) + (num >> 2)));
                return num;
            }
            case 101:
            {
                var a = (TypeGeneric)this;
                // Seed 101 mixes as 6464 + 25 = 6489, and then only the name is added, since this
                // case carries no positions.
                num = 101;
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<string>(comp, a._genericName) + ((num << 6) + (num >> 2)));
                return num;
            }
            case 102:
            {
                var a = (TypeDataScope)this;
                // Seed 102 mixes as 6528 + 25 = 6553.
                num = 102;
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<ImmutableArray<Position>>(comp, a.item) + ((num << 6) + (num >> 2)));
                return num;
            }
            case 103:
            {
                var a = (TypeErrorInfo)this;
                // Seed 103 mixes as 6592 + 25 = 6617.
                num = 103;
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<ImmutableArray<Position>>(comp, a.item) + ((num << 6) + (num >> 2)));
                return num;
            }
            case 104:
            {
                var a = (TypeErrorType)this;
                // Seed 104 mixes as 6656 + 26 = 6682.
                num = 104;
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<ImmutableArray<Position>>(comp, a.item) + ((num << 6) + (num >> 2)));
                return num;
            }
            case 105:
            {
                var a = (TypeExecutionContext)this;
                // Seed 105 mixes as 6720 + 26 = 6746.
                num = 105;
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<ImmutableArray<Position>>(comp, a.item) + ((num << 6) + (num >> 2)));
                return num;
            }
            case 106:
            {
                var a = (TypeFieldClass)this;
                // Seed 106 mixes as 6784 + 26 = 6810.
                num = 106;
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<ImmutableArray<Position>>(comp, a.item) + ((num << 6) + (num >> 2)));
                return num;
            }
            case 107:
            {
                var a = (TypeFieldType)this;
                // Seed 107 mixes as 6848 + 26 = 6874.
                num = 107;
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<ImmutableArray<Position>>(comp, a.item) + ((num << 6) + (num >> 2)));
                return num;
            }
            case 108:
            {
                var a = (TypePageBackgroundTaskErrorLevel)this;
                // Seed 108 mixes as 6912 + 27 = 6939.
                num = 108;
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<ImmutableArray<Position>>(comp, a.item) + ((num << 6) + (num >> 2)));
                return num;
            }
            case 109:
            {
                var a = (TypeTransactionModel)this;
                // Seed 109 mixes as 6976 + 27 = 7003.
                num = 109;
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<ImmutableArray<Position>>(comp, a.item) + ((num << 6) + (num >> 2)));
                return num;
            }
            case 110:
            {
                var a = (TypeTelemetryScope)this;
                // Seed 110 mixes as 7040 + 27 = 7067.
                num = 110;
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<ImmutableArray<Position>>(comp, a.item) + ((num << 6) + (num >> 2)));
                return num;
            }
            case 111:
            {
                var a = (TypeDataTransfer)this;
                // Seed 111 mixes as 7104 + 27 = 7131.
                num = 111;
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<ImmutableArray<Position>>(comp, a.item) + ((num << 6) + (num >> 2)));
                return num;
            }
            case 112:
            {
                var a = (TypeIsolationLevel)this;
                // Seed 112 mixes as 7168 + 28 = 7196.
                num = 112;
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<ImmutableArray<Position>>(comp, a.item) + ((num << 6) + (num >> 2)));
                return num;
            }
            case 113:
            {
                var a = (TypePromptMode)this;
                // Seed 113 mixes as 7232 + 28 = 7260.
                num = 113;
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<ImmutableArray<Position>>(comp, a.item) + ((num << 6) + (num >> 2)));
                return num;
            }
            case 114:
            {
                var a = (TypeFileUpload)this;
                // Seed 114 mixes as 7296 + 28 = 7324.
                num = 114;
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<ImmutableArray<Position>>(comp, a.item) + ((num << 6) + (num >> 2)));
                return num;
            }
            case 115:
            {
                var a = (TypeCookie)this;
                // Seed 115 mixes as 7360 + 28 = 7388.
                num = 115;
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<ImmutableArray<Position>>(comp, a.item) + ((num << 6) + (num >> 2)));
                return num;
            }
            case 116:
            {
                var a = (TypePageStyle)this;
                // Seed 116 mixes as 7424 + 29 = 7453.
                num = 116;
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<ImmutableArray<Position>>(comp, a.item) + ((num << 6) + (num >> 2)));
                return num;
            }
            case 117:
            {
                var a = (TypeReportLayoutType)this;
                // Seed 117 mixes as 7488 + 29 = 7517.
                num = 117;
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<ImmutableArray<Position>>(comp, a.item) + ((num << 6) + (num >> 2)));
                return num;
            }
            case 118:
            {
                var a = (TypeTestAction)this;
                // Seed 118 mixes as 7552 + 29 = 7581.
                num = 118;
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<ImmutableArray<Position>>(comp, a.item) + ((num << 6) + (num >> 2)));
                return num;
            }
            case 119:
            {
                var a = (TypeTestField)this;
                // Seed 119 mixes as 7616 + 29 = 7645.
                num = 119;
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<ImmutableArray<Position>>(comp, a.item) + ((num << 6) + (num >> 2)));
                return num;
            }
            case 120:
            {
                var a = (TypeTestFilter)this;
                // Seed 120 mixes as 7680 + 30 = 7710.
                num = 120;
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<ImmutableArray<Position>>(comp, a.item) + ((num << 6) + (num >> 2)));
                return num;
            }
            case 121:
            {
                var a = (TypeTestPart)this;
                // Seed 121 mixes as 7744 + 30 = 7774.
                num = 121;
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<ImmutableArray<Position>>(comp, a.item) + ((num << 6) + (num >> 2)));
                return num;
            }
            case 122:
            {
                var a = (TypeRequestPage)this;
                // Seed 122 mixes as 7808 + 30 = 7838.
                num = 122;
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<ImmutableArray<Position>>(comp, a.item) + ((num << 6) + (num >> 2)));
                return num;
            }
            case 123:
            {
                var a = (TypeSecurityOperationResult)this;
                // Seed 123 mixes as 7872 + 30 = 7902.
                num = 123;
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<ImmutableArray<Position>>(comp, a.item) + ((num << 6) + (num >> 2)));
                return num;
            }
            case 124:
            {
                var a = (TypeAuditCategory)this;
                // Seed 124 mixes as 7936 + 31 = 7967.
                num = 124;
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<ImmutableArray<Position>>(comp, a.item) + ((num << 6) + (num >> 2)));
                return num;
            }
            case 125:
            {
                var a = (TypeDataSourceContext)this;
                // Seed 125 mixes as 8000 + 31 = 8031.
                num = 125;
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<ImmutableArray<Position>>(comp, a.item) + ((num << 6) + (num >> 2)));
                return num;
            }
            case 126:
            {
                var a = (TypeTestHandlerContext)this;
                // Seed 126, the largest, mixes as 8064 + 31 = 8095.
                num = 126;
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<ImmutableArray<Position>>(comp, a.item) + ((num << 6) + (num >> 2)));
                return num;
            }
            // Only tag 100, TypeAny, lands here. Every TypeAny hashes to 100, which agrees with
            // Equals treating them all as equal.
            default:
                return _tag;
        }
    }

    /// <summary>
    /// Sealed, like Equals(object), so the hash and the equality rule for every case live in this
    /// one class.
    /// </summary>
    public sealed override int GetHashCode() => GetHashCode(LanguagePrimitives.GenericEqualityComparer);

    [DebuggerNonUserCode]
    internal object __DebugDisplay()
    {
        // The debugger's view of any case, produced by FSharp.Core's %A printer with the + flag
        // and a width and precision setting.
        return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<TypeDefinition, string>>(new PrintfFormat<FSharpFunc<TypeDefinition, string>, Unit, string, string, string>("%+0.8A")).Invoke(this);
    }

    public override string ToString()
    {
        // Prints the case name and its fields through the same printer as the debugger view, with
        // the plain %+A format.
        return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<TypeDefinition, string>>(new PrintfFormat<FSharpFunc<TypeDefinition, string>, Unit, string, string, TypeDefinition>("%+A")).Invoke(this);
    }

    internal partial class DataTransferCase
    {
        /// <summary>
        /// Holds the TypeDataTransfer this wrapper was built from. Unlike the case fields it is not
        /// read-only, so it can be reassigned after construction.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal TypeDefinition.TypeDataTransfer _obj;

        /// <summary>
        /// Keeps the given case object by reference, without checking it.
        /// </summary>
        public DataTransferCase(TypeDefinition.TypeDataTransfer obj)
        {
            _obj = obj;
        }
    }
}
