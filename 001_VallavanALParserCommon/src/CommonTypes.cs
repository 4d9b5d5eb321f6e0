/*
 * Maps AL type names, as written in source, to the parser's TypeDefinition cases, and builds a few
 * related syntax nodes: object-reference properties and permission entries. Every name test uses a
 * case-insensitive ordinal comparison, so "integer", "INTEGER" and "Integer" all give the same
 * case. Simple type names go through one long chain: ParseSimpleType tests a few names, then hands
 * off to ParsePrimitiveType, and each Parse…Type helper tests its own group of names before
 * calling the next. The chain ends in ParseMiscellaneousType, which either logs and keeps the
 * unknown name or throws. Object-reference, sized and generic types use their own entry points,
 * and the types they build carry empty position arrays.
 */
using System;
using System.Collections.Immutable;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Serilog;
using Vallavan.Basis;
using Vallavan.Syntax;

namespace Vallavan.ALParser.Common
{
    /// <summary>
    /// These F# module attributes make the static members usable without qualification wherever the
    /// namespace is opened from F#. The class holds no state, so any member can be called in any
    /// order.
    /// </summary>
    [AutoOpen]
    [CompilationMapping(SourceConstructFlags.Module)]
    public static class CommonTypes
    {
        /// <summary>
        /// Entry point of the simple-type chain, and the only one of its methods that is public;
        /// the later helpers are internal. The given positions are attached unchanged to whatever
        /// case is built. Example: ParseSimpleType("blob", p) matches "BLOB" ignoring case and
        /// returns TypeBlob(p). "Boolean" matches none of the five tests here, so it falls through
        /// to ParsePrimitiveType. The null passed there fills the unit parameter that the chained
        /// helpers take.
        /// </summary>
        public static TypeDefinition ParseSimpleType(string name, ImmutableArray<Position> positions) =>
            string.Equals("Action", name, StringComparison.OrdinalIgnoreCase)
                ? TypeDefinition.NewTypeAction(positions)
                : string.Equals("BLOB", name, StringComparison.OrdinalIgnoreCase)
                    ? TypeDefinition.NewTypeBlob(positions)
                    : string.Equals("Date", name, StringComparison.OrdinalIgnoreCase)
                        ? TypeDefinition.NewTypeDate(positions)
                        : string.Equals("Time", name, StringComparison.OrdinalIgnoreCase)
                            ? TypeDefinition.NewTypeTime(positions)
                            : string.Equals("Integer", name, StringComparison.OrdinalIgnoreCase)
                                ? TypeDefinition.NewTypeInteger(positions)
                                : ParsePrimitiveType(positions, name, null);

        /// <summary>
        /// The throwing form of TryParseObjectReferenceType. An unknown kind comes back as a null
        /// option, so ?.Value gives null and ?? raises an Exception that quotes the kind. Example:
        /// "table" is not among the names tested, so it throws "Unknown object reference type
        /// 'table'.".
        /// </summary>
        public static TypeDefinition ParseObjectReferenceType(string typ, Vallavan.Syntax.Reference reference, bool isTemporary) =>
            TryParseObjectReferenceType(typ, reference, isTemporary)?.Value ?? throw new Exception("Unknown object reference type '" + typ + "'.");

        /// <summary>
        /// Turns an object kind plus a reference into a typed reference, or returns a null option
        /// (F# None) when the kind is unknown. isTemporary is only read for "record", where it
        /// picks TypeTemporaryRecord over TypeRecord; every other kind ignores it. Kinds not tested
        /// here ("xmlport", "query", and so on) are passed to ParseRemainingObjectReferenceType,
        /// whose None result is returned as is. All results carry empty positions.
        /// </summary>
        public static FSharpOption<TypeDefinition> TryParseObjectReferenceType(string typ, Vallavan.Syntax.Reference reference, bool isTemporary) =>
            string.Equals("record", typ, StringComparison.OrdinalIgnoreCase)
                ? isTemporary
                    ? FSharpOption<TypeDefinition>.Some(TypeDefinition.NewTypeTemporaryRecord(reference, ImmutableArray<Position>.Empty))
                    : FSharpOption<TypeDefinition>.Some(TypeDefinition.NewTypeRecord(reference, ImmutableArray<Position>.Empty))
                : string.Equals("page", typ, StringComparison.OrdinalIgnoreCase)
                    ? FSharpOption<TypeDefinition>.Some(TypeDefinition.NewTypePage(reference, ImmutableArray<Position>.Empty))
                    : string.Equals("testpage", typ, StringComparison.OrdinalIgnoreCase)
                        ? FSharpOption<TypeDefinition>.Some(TypeDefinition.NewTypeTestPage(reference, ImmutableArray<Position>.Empty))
                        : string.Equals("testrequestpage", typ, StringComparison.OrdinalIgnoreCase)
                            ? FSharpOption<TypeDefinition>.Some(TypeDefinition.NewTypeTestRequestPage(reference, ImmutableArray<Position>.Empty))
                            : string.Equals("report", typ, StringComparison.OrdinalIgnoreCase)
                                ? FSharpOption<TypeDefinition>.Some(TypeDefinition.NewTypeReport(reference, ImmutableArray<Position>.Empty))
                                : string.Equals("codeunit", typ, StringComparison.OrdinalIgnoreCase)
                                    ? FSharpOption<TypeDefinition>.Some(TypeDefinition.NewTypeCodeunit(reference, ImmutableArray<Position>.Empty))
                                    : ParseRemainingObjectReferenceType(typ, reference, null);

        /// <summary>
        /// Wraps a reference in an object-reference property, choosing the object type from the
        /// property name. The positions given apply to the whole property, not to the reference. A
        /// name that belongs to neither group throws, so a new property name must be added to one
        /// of the two tests.
        /// </summary>
        public static Vallavan.Syntax.Property CreateObjectReferenceProperty(Vallavan.Syntax.Identifier propertyId, Vallavan.Syntax.Reference reference, ImmutableArray<Position> pos)
        {
            // The property name is compared as written, ignoring case, so "tableno" is treated the
            // same as "TableNo".
            var ar = propertyId.Name;
            // TableNo and SourceTable point at a table. DrillDownPageID, LookupPageID, CardPageID,
            // RoleCenter and NavigationPageId point at a page. Any other name reaches the
            // formatting call, which builds "Unhandled object reference property: <name>" and
            // throws instead of returning a value.
            var r = string.Equals("TableNo", ar, StringComparison.OrdinalIgnoreCase) || string.Equals("SourceTable", ar, StringComparison.OrdinalIgnoreCase)
                ? new Vallavan.Syntax.ObjectReference(Vallavan.Syntax.ObjectType.Table, reference)
                : string.Equals("DrillDownPageID", ar, StringComparison.OrdinalIgnoreCase) || string.Equals("LookupPageID", ar, StringComparison.OrdinalIgnoreCase) || string.Equals("CardPageID", ar, StringComparison.OrdinalIgnoreCase) ||
                  string.Equals("RoleCenter", ar, StringComparison.OrdinalIgnoreCase) || string.Equals("NavigationPageId", ar, StringComparison.OrdinalIgnoreCase)
                    ? new Vallavan.Syntax.ObjectReference(Vallavan.Syntax.ObjectType.Page, reference)
                    : PrintfModule.PrintFormatToStringThenFail(new PrintfFormat<Vallavan.Syntax.ObjectReference, Microsoft.FSharp.Core.Unit, string, Vallavan.Syntax.ObjectReference, string>("Unhandled object reference property: %s%P() ", new object[] { propertyId.Name }, null));
            // The property is built from one tuple of identifier, object reference and positions,
            // in that order.
            return Vallavan.Syntax.Property.NewObjectReferenceProperty(ValueTuple.Create(propertyId, r, pos));
        }

        /// <summary>
        /// Builds the types that can carry a length. lenOpt is an F# option, and None is
        /// represented as null, so "lenOpt is not null" means a length was given. Code requires a
        /// length and gets it unwrapped to an int. Text and SecretText keep the option, so Text
        /// with no length becomes TypeText(null). Example: ("Text", Some 30) gives TypeText(Some
        /// 30); ("Code", None) throws "Code type is expected to have a length".
        /// </summary>
        public static TypeDefinition ParseSizedType(Vallavan.Syntax.Identifier typ, FSharpOption<int> lenOpt)
        {
            // The name is read once and then tested against each sized type ignoring case.
            var id = typ.Name;

            // The order matters: the length-present test for each name must come before its
            // plain-name test, or Code with a length would wrongly hit the throw and Text would
            // lose its length. A name other than code, text or secrettext throws "Unknown type of
            // sized data type".
            return string.Equals("code", id, StringComparison.OrdinalIgnoreCase) && lenOpt is not null
                ? TypeDefinition.NewTypeCode(lenOpt.Value, ImmutableArray<Position>.Empty)
                : string.Equals("code", id, StringComparison.OrdinalIgnoreCase)
                    ? throw new Exception("Code type is expected to have a length")
                    : string.Equals("text", id, StringComparison.OrdinalIgnoreCase) && lenOpt is not null
                        ? TypeDefinition.NewTypeText(lenOpt, ImmutableArray<Position>.Empty)
                        : string.Equals("text", id, StringComparison.OrdinalIgnoreCase)
                            ? TypeDefinition.NewTypeText(null, ImmutableArray<Position>.Empty)
                            : string.Equals("secrettext", id, StringComparison.OrdinalIgnoreCase) && lenOpt is not null
                                ? TypeDefinition.NewTypeSecretText(lenOpt, ImmutableArray<Position>.Empty)
                                : string.Equals("secrettext", id, StringComparison.OrdinalIgnoreCase)
                                    ? TypeDefinition.NewTypeSecretText(null, ImmutableArray<Position>.Empty)
                                    : PrintfModule.PrintFormatToStringThenFail(new PrintfFormat<TypeDefinition, Microsoft.FSharp.Core.Unit, string, TypeDefinition, string>("Unknown type of sized data type: %s%P()", new object[] { typ.Name }, null));
        }

        /// <summary>
        /// Builds the generic collection types from a name and an ordered F# list of already parsed
        /// type arguments. Dictionary takes the first argument as the key type and the second as
        /// the value type. Example: [Code 20; Integer] gives Dictionary(Code 20, Integer). List
        /// takes its single argument as the element type. A wrong argument count throws before Head
        /// or Tail is read, and an unknown generic name throws "Unknown Generic Type". Results
        /// carry empty positions.
        /// </summary>
        public static TypeDefinition ParseGenericType(string typ, FSharpList<TypeDefinition> arguments) =>
            string.Equals("dictionary", typ, StringComparison.OrdinalIgnoreCase)
                ? arguments.Length == 2
                    ? TypeDefinition.NewTypeDictionary(arguments.Head, arguments.Tail.Head, ImmutableArray<Position>.Empty)
                    : throw new Exception("Dictionary type must have 2 args")
                : string.Equals("list", typ, StringComparison.OrdinalIgnoreCase)
                    ? arguments.Length == 1
                        ? TypeDefinition.NewTypeList(arguments.Head, ImmutableArray<Position>.Empty)
                        : throw new Exception("List must have 1 arg")
                    : PrintfModule.PrintFormatToStringThenFail(new PrintfFormat<TypeDefinition, Microsoft.FSharp.Core.Unit, string, TypeDefinition, string>("Unknown Generic Type: %s%P()", new object[] { typ }, null));

        /// <summary>
        /// Last link of the simple-type chain, reached only after every earlier helper has failed
        /// to match. It collects a match into known, with null meaning none of its seven names
        /// matched.
        /// </summary>
        internal static TypeDefinition ParseMiscellaneousType(ImmutableArray<Position> positions, string name, Microsoft.FSharp.Core.Unit unitVar)
        {
            // Each candidate is built with the caller's positions, so a recognized name here keeps
            // its source location like every other simple type.
            var known =
                string.Equals("Cookie", name, StringComparison.OrdinalIgnoreCase)
                    ? TypeDefinition.NewTypeCookie(positions)
                    : string.Equals("PageStyle", name, StringComparison.OrdinalIgnoreCase)
                        ? TypeDefinition.NewTypePageStyle(positions)
                        : string.Equals("ReportLayoutType", name, StringComparison.OrdinalIgnoreCase)
                            ? TypeDefinition.NewTypeReportLayoutType(positions)
                            : string.Equals("SecurityOperationResult", name, StringComparison.OrdinalIgnoreCase)
                                ? TypeDefinition.NewTypeSecurityOperationResult(positions)
                                : string.Equals("AuditCategory", name, StringComparison.OrdinalIgnoreCase)
                                    ? TypeDefinition.NewTypeAuditCategory(positions)
                                    : string.Equals("DataSourceContext", name, StringComparison.OrdinalIgnoreCase)
                                        ? TypeDefinition.NewTypeDataSourceContext(positions)
                                        : string.Equals("TestHandlerContext", name, StringComparison.OrdinalIgnoreCase)
                                            ? TypeDefinition.NewTypeTestHandlerContext(positions)
                                            : null;
            // A match ends the search; the fallback below is only for names no helper in the chain
            // recognizes.
            if (known is not null)
            {
                return known;
            }

            // How an unknown name is handled depends on this environment flag. When it is set,
            // parsing continues with a placeholder type instead of stopping.
            if (PrismEnv.IsPotentialEndUserEnvironment)
            {
                // The warning goes through Serilog with the name as a structured property, so the
                // unknown name can be found in the logs.
                Log.Warning("Unknown type name '{typeName}'", name);
                // The unknown name and its positions are kept in a TypeSimpleUnspecified node, so
                // later stages still see which name was written.
                return TypeDefinition.NewTypeSimpleUnspecified(name, positions);
            }

            // When the flag is not set, an unrecognized simple type name throws, and the message
            // quotes the name.
            return PrintfModule.PrintFormatToStringThenFail(new PrintfFormat<TypeDefinition, Microsoft.FSharp.Core.Unit, string, TypeDefinition, string>("Unknown type name '%s%P()'", new object[] { name }, null));
        }

        /// <summary>
        /// Tests runtime-setting type names (ObjectType, SecurityFilter, TransactionModel and
        /// others) and passes anything else to ParseMiscellaneousType. It is reached only from
        /// ParseErrorAndFieldType.
        /// </summary>
        internal static TypeDefinition ParseRuntimeType(ImmutableArray<Position> positions, string name, Microsoft.FSharp.Core.Unit unitVar) =>
            string.Equals("ObjectType", name, StringComparison.OrdinalIgnoreCase)
                ? TypeDefinition.NewTypeObjectType(positions)
                : string.Equals("SecurityFilter", name, StringComparison.OrdinalIgnoreCase)
                    ? TypeDefinition.NewTypeSecurityFilter(positions)
                    : string.Equals("TransactionModel", name, StringComparison.OrdinalIgnoreCase)
                        ? TypeDefinition.NewTypeTransactionModel(positions)
                        : string.Equals("WebServiceActionResultCode", name, StringComparison.OrdinalIgnoreCase)
                            ? TypeDefinition.NewTypeWebServiceActionResultCode(positions)
                            : string.Equals("TelemetryScope", name, StringComparison.OrdinalIgnoreCase)
                                ? TypeDefinition.NewTypeTelemetryScope(positions)
                                : string.Equals("DataTransfer", name, StringComparison.OrdinalIgnoreCase)
                                    ? TypeDefinition.NewTypeDataTransfer(positions)
                                    : string.Equals("IsolationLevel", name, StringComparison.OrdinalIgnoreCase)
                                        ? TypeDefinition.NewTypeIsolationLevel(positions)
                                        : string.Equals("PromptMode", name, StringComparison.OrdinalIgnoreCase)
                                            ? TypeDefinition.NewTypePromptMode(positions)
                                            : string.Equals("FileUpload", name, StringComparison.OrdinalIgnoreCase)
                                                ? TypeDefinition.NewTypeFileUpload(positions)
                                                : ParseMiscellaneousType(positions, name, null);

        /// <summary>
        /// Tests error-info, execution-context, field-class, field-type and some other names.
        /// Anything else goes on to ParseRuntimeType. A name placed here is found before the
        /// runtime and miscellaneous groups are checked.
        /// </summary>
        internal static TypeDefinition ParseErrorAndFieldType(ImmutableArray<Position> positions, string name, Microsoft.FSharp.Core.Unit unitVar) =>
            string.Equals("ErrorInfo", name, StringComparison.OrdinalIgnoreCase)
                ? TypeDefinition.NewTypeErrorInfo(positions)
                : string.Equals("ErrorType", name, StringComparison.OrdinalIgnoreCase)
                    ? TypeDefinition.NewTypeErrorType(positions)
                    : string.Equals("ExecutionContext", name, StringComparison.OrdinalIgnoreCase)
                        ? TypeDefinition.NewTypeExecutionContext(positions)
                        : string.Equals("FieldClass", name, StringComparison.OrdinalIgnoreCase)
                            ? TypeDefinition.NewTypeFieldClass(positions)
                            : string.Equals("FieldType", name, StringComparison.OrdinalIgnoreCase)
                                ? TypeDefinition.NewTypeFieldType(positions)
                                : string.Equals("HttpContent", name, StringComparison.OrdinalIgnoreCase)
                                    ? TypeDefinition.NewTypeHttpContent(positions)
                                    : string.Equals("NotificationScope", name, StringComparison.OrdinalIgnoreCase)
                                        ? TypeDefinition.NewTypeNotificationScope(positions)
                                        : string.Equals("PageBackgroundTaskErrorLevel", name, StringComparison.OrdinalIgnoreCase)
                                            ? TypeDefinition.NewTypePageBackgroundTaskErrorLevel(positions)
                                            : string.Equals("DefaultLayout", name, StringComparison.OrdinalIgnoreCase)
                                                ? TypeDefinition.NewTypeDefaultLayout(positions)
                                                : ParseRuntimeType(positions, name, null);

        /// <summary>
        /// Tests the test HTTP message, HttpClient, module-info, TextBuilder, Version,
        /// WebServiceActionContext and DataScope names before falling through to
        /// ParseErrorAndFieldType. Only the first match counts, so each name should appear in just
        /// one helper.
        /// </summary>
        internal static TypeDefinition ParseTestAndModuleType(ImmutableArray<Position> positions, string name, Microsoft.FSharp.Core.Unit unitVar) =>
            string.Equals("TestHttpRequestMessage", name, StringComparison.OrdinalIgnoreCase)
                ? TypeDefinition.NewTypeTestHttpRequestMessage(positions)
                : string.Equals("TestHttpResponseMessage", name, StringComparison.OrdinalIgnoreCase)
                    ? TypeDefinition.NewTypeTestHttpResponseMessage(positions)
                    : string.Equals("HttpClient", name, StringComparison.OrdinalIgnoreCase)
                        ? TypeDefinition.NewTypeHttpClient(positions)
                        : string.Equals("ModuleDependencyInfo", name, StringComparison.OrdinalIgnoreCase)
                            ? TypeDefinition.NewTypeModuleDependencyInfo(positions)
                            : string.Equals("ModuleInfo", name, StringComparison.OrdinalIgnoreCase)
                                ? TypeDefinition.NewTypeModuleInfo(positions)
                                : string.Equals("TextBuilder", name, StringComparison.OrdinalIgnoreCase)
                                    ? TypeDefinition.NewTypeTextBuilder(positions)
                                    : string.Equals("Version", name, StringComparison.OrdinalIgnoreCase)
                                        ? TypeDefinition.NewTypeVersion(positions)
                                        : string.Equals("WebServiceActionContext", name, StringComparison.OrdinalIgnoreCase)
                                            ? TypeDefinition.NewTypeWebServiceActionContext(positions)
                                            : string.Equals("DataScope", name, StringComparison.OrdinalIgnoreCase)
                                                ? TypeDefinition.NewTypeDataScope(positions)
                                                : ParseErrorAndFieldType(positions, name, null);

        /// <summary>
        /// Tests XmlWriteOptions, the Json… types and the HTTP header, request and response names.
        /// Other names go to ParseTestAndModuleType. HttpClient itself is not tested here; it is
        /// found one step later.
        /// </summary>
        internal static TypeDefinition ParseJsonAndHttpType(ImmutableArray<Position> positions, string name, Microsoft.FSharp.Core.Unit unitVar) =>
            string.Equals("XmlWriteOptions", name, StringComparison.OrdinalIgnoreCase)
                ? TypeDefinition.NewTypeXmlWriteOptions(positions)
                : string.Equals("JsonArray", name, StringComparison.OrdinalIgnoreCase)
                    ? TypeDefinition.NewTypeJsonArray(positions)
                    : string.Equals("JsonObject", name, StringComparison.OrdinalIgnoreCase)
                        ? TypeDefinition.NewTypeJsonObject(positions)
                        : string.Equals("JsonToken", name, StringComparison.OrdinalIgnoreCase)
                            ? TypeDefinition.NewTypeJsonToken(positions)
                            : string.Equals("JsonValue", name, StringComparison.OrdinalIgnoreCase)
                                ? TypeDefinition.NewTypeJsonValue(positions)
                                : string.Equals("HttpHeaders", name, StringComparison.OrdinalIgnoreCase)
                                    ? TypeDefinition.NewTypeHttpHeaders(positions)
                                    : string.Equals("HttpRequestType", name, StringComparison.OrdinalIgnoreCase)
                                        ? TypeDefinition.NewTypeHttpRequestType(positions)
                                        : string.Equals("HttpRequestMessage", name, StringComparison.OrdinalIgnoreCase)
                                            ? TypeDefinition.NewTypeHttpRequestMessage(positions)
                                            : string.Equals("HttpResponseMessage", name, StringComparison.OrdinalIgnoreCase)
                                                ? TypeDefinition.NewTypeHttpResponseMessage(positions)
                                                : ParseTestAndModuleType(positions, name, null);

        /// <summary>
        /// Tests the XML node family (XmlDocumentType through XmlText) and passes other names to
        /// ParseJsonAndHttpType. XmlDocument is tested in the step before this one, so it never
        /// reaches this helper.
        /// </summary>
        internal static TypeDefinition ParseXmlNodeType(ImmutableArray<Position> positions, string name, Microsoft.FSharp.Core.Unit unitVar) =>
            string.Equals("XmlDocumentType", name, StringComparison.OrdinalIgnoreCase)
                ? TypeDefinition.NewTypeXmlDocumentType(positions)
                : string.Equals("XmlElement", name, StringComparison.OrdinalIgnoreCase)
                    ? TypeDefinition.NewTypeXmlElement(positions)
                    : string.Equals("XmlNamespaceManager", name, StringComparison.OrdinalIgnoreCase)
                        ? TypeDefinition.NewTypeXmlNamespaceManager(positions)
                        : string.Equals("XmlNameTable", name, StringComparison.OrdinalIgnoreCase)
                            ? TypeDefinition.NewTypeXmlNameTable(positions)
                            : string.Equals("XmlNode", name, StringComparison.OrdinalIgnoreCase)
                                ? TypeDefinition.NewTypeXmlNode(positions)
                                : string.Equals("XmlNodeList", name, StringComparison.OrdinalIgnoreCase)
                                    ? TypeDefinition.NewTypeXmlNodeList(positions)
                                    : string.Equals("XmlProcessingInstruction", name, StringComparison.OrdinalIgnoreCase)
                                        ? TypeDefinition.NewTypeXmlProcessingInstruction(positions)
                                        : string.Equals("XmlReadOptions", name, StringComparison.OrdinalIgnoreCase)
                                            ? TypeDefinition.NewTypeXmlReadOptions(positions)
                                            : string.Equals("XmlText", name, StringComparison.OrdinalIgnoreCase)
                                                ? TypeDefinition.NewTypeXmlText(positions)
                                                : ParseJsonAndHttpType(positions, name, null);

        /// <summary>
        /// Tests session settings, DataClassification, Verbosity and the first XML types
        /// (attribute, CData, comment, declaration, document). Unmatched names go on to
        /// ParseXmlNodeType.
        /// </summary>
        internal static TypeDefinition ParseSessionAndXmlDocumentType(ImmutableArray<Position> positions, string name, Microsoft.FSharp.Core.Unit unitVar) =>
            string.Equals("SessionSettings", name, StringComparison.OrdinalIgnoreCase)
                ? TypeDefinition.NewTypeSessionSettings(positions)
                : string.Equals("DataClassification", name, StringComparison.OrdinalIgnoreCase)
                    ? TypeDefinition.NewTypeDataClassification(positions)
                    : string.Equals("Verbosity", name, StringComparison.OrdinalIgnoreCase)
                        ? TypeDefinition.NewTypeVerbosity(positions)
                        : string.Equals("XmlAttribute", name, StringComparison.OrdinalIgnoreCase)
                            ? TypeDefinition.NewTypeXmlAttribute(positions)
                            : string.Equals("XmlAttributeCollection", name, StringComparison.OrdinalIgnoreCase)
                                ? TypeDefinition.NewTypeXmlAttributeCollection(positions)
                                : string.Equals("XmlCData", name, StringComparison.OrdinalIgnoreCase)
                                    ? TypeDefinition.NewTypeXmlCData(positions)
                                    : string.Equals("XmlComment", name, StringComparison.OrdinalIgnoreCase)
                                        ? TypeDefinition.NewTypeXmlComment(positions)
                                        : string.Equals("XmlDeclaration", name, StringComparison.OrdinalIgnoreCase)
                                            ? TypeDefinition.NewTypeXmlDeclaration(positions)
                                            : string.Equals("XmlDocument", name, StringComparison.OrdinalIgnoreCase)
                                                ? TypeDefinition.NewTypeXmlDocument(positions)
                                                : ParseXmlNodeType(positions, name, null);

        /// <summary>
        /// Tests report-format, text and media names. Text and SecretText reached this way are
        /// plain keywords with no length and get a null option. Example: ParseSimpleType("text", p)
        /// walks the chain to here and returns TypeText(null, p). A length written in the source
        /// has to go through ParseSizedType instead. TextConst is created with an empty list of
        /// entries.
        /// </summary>
        internal static TypeDefinition ParseTextAndMediaType(ImmutableArray<Position> positions, string name, Microsoft.FSharp.Core.Unit unitVar) =>
            string.Equals("ReportFormat", name, StringComparison.OrdinalIgnoreCase)
                ? TypeDefinition.NewTypeReportFormat(positions)
                : string.Equals("Text", name, StringComparison.OrdinalIgnoreCase)
                    ? TypeDefinition.NewTypeText(null, positions)
                    : string.Equals("SecretText", name, StringComparison.OrdinalIgnoreCase)
                        ? TypeDefinition.NewTypeSecretText(null, positions)
                        : string.Equals("TextConst", name, StringComparison.OrdinalIgnoreCase)
                            ? TypeDefinition.NewTypeTextConst(FSharpList<IdentifierEqualsString>.Empty, positions)
                            : string.Equals("TestPermissions", name, StringComparison.OrdinalIgnoreCase)
                                ? TypeDefinition.NewTypeTestPermissions(positions)
                                : string.Equals("Notification", name, StringComparison.OrdinalIgnoreCase)
                                    ? TypeDefinition.NewTypeNotification(positions)
                                    : string.Equals("Media", name, StringComparison.OrdinalIgnoreCase)
                                        ? TypeDefinition.NewTypeMedia(positions)
                                        : string.Equals("MediaSet", name, StringComparison.OrdinalIgnoreCase)
                                            ? TypeDefinition.NewTypeMediaSet(positions)
                                            : ParseSessionAndXmlDocumentType(positions, name, null);

        /// <summary>
        /// Tests KeyRef, File, RecordID, BigInteger, Duration, BigText, TextEncoding,
        /// TableConnectionType and FilterPageBuilder. Other names go on to ParseTextAndMediaType.
        /// </summary>
        internal static TypeDefinition ParseDataAndFileType(ImmutableArray<Position> positions, string name, Microsoft.FSharp.Core.Unit unitVar) =>
            string.Equals("KeyRef", name, StringComparison.OrdinalIgnoreCase)
                ? TypeDefinition.NewTypeKeyRef(positions)
                : string.Equals("File", name, StringComparison.OrdinalIgnoreCase)
                    ? TypeDefinition.NewTypeFile(positions)
                    : string.Equals("RecordID", name, StringComparison.OrdinalIgnoreCase)
                        ? TypeDefinition.NewTypeRecordID(positions)
                        : string.Equals("BigInteger", name, StringComparison.OrdinalIgnoreCase)
                            ? TypeDefinition.NewTypeBigInteger(positions)
                            : string.Equals("Duration", name, StringComparison.OrdinalIgnoreCase)
                                ? TypeDefinition.NewTypeDuration(positions)
                                : string.Equals("BigText", name, StringComparison.OrdinalIgnoreCase)
                                    ? TypeDefinition.NewTypeBigText(positions)
                                    : string.Equals("TextEncoding", name, StringComparison.OrdinalIgnoreCase)
                                        ? TypeDefinition.NewTypeTextEncoding(positions)
                                        : string.Equals("TableConnectionType", name, StringComparison.OrdinalIgnoreCase)
                                            ? TypeDefinition.NewTypeTableConnectionType(positions)
                                            : string.Equals("FilterPageBuilder", name, StringComparison.OrdinalIgnoreCase)
                                                ? TypeDefinition.NewTypeFilterPageBuilder(positions)
                                                : ParseTextAndMediaType(positions, name, null);

        /// <summary>
        /// Tests date-formula, filter, transaction, client-type, Variant, Label, stream and
        /// FieldRef names before handing off to ParseDataAndFileType. Label is created with an
        /// empty text and no second value, so anything a real label holds is not filled in here.
        /// </summary>
        internal static TypeDefinition ParseFormulaAndStreamType(ImmutableArray<Position> positions, string name, Microsoft.FSharp.Core.Unit unitVar) =>
            string.Equals("DateFormula", name, StringComparison.OrdinalIgnoreCase)
                ? TypeDefinition.NewTypeDateFormula(positions)
                : string.Equals("TableFilter", name, StringComparison.OrdinalIgnoreCase)
                    ? TypeDefinition.NewTypeTableFilter(positions)
                    : string.Equals("TransactionType", name, StringComparison.OrdinalIgnoreCase)
                        ? TypeDefinition.NewTypeTransactionType(positions)
                        : string.Equals("ClientType", name, StringComparison.OrdinalIgnoreCase)
                            ? TypeDefinition.NewTypeClientType(positions)
                            : string.Equals("Variant", name, StringComparison.OrdinalIgnoreCase)
                                ? TypeDefinition.NewTypeVariant(positions)
                                : string.Equals("Label", name, StringComparison.OrdinalIgnoreCase)
                                    ? TypeDefinition.NewTypeLabel("", null, positions)
                                    : string.Equals("InStream", name, StringComparison.OrdinalIgnoreCase)
                                        ? TypeDefinition.NewTypeInStream(positions)
                                        : string.Equals("OutStream", name, StringComparison.OrdinalIgnoreCase)
                                            ? TypeDefinition.NewTypeOutStream(positions)
                                            : string.Equals("FieldRef", name, StringComparison.OrdinalIgnoreCase)
                                                ? TypeDefinition.NewTypeFieldRef(positions)
                                                : ParseDataAndFileType(positions, name, null);

        /// <summary>
        /// First helper after ParseSimpleType's own five tests. It handles the primitive value
        /// types (Boolean, Byte, DateTime, Decimal, GUID, Char) plus RecordRef, Dialog and
        /// ExecutionMode, then passes other names to ParseFormulaAndStreamType.
        /// </summary>
        internal static TypeDefinition ParsePrimitiveType(ImmutableArray<Position> positions, string name, Microsoft.FSharp.Core.Unit unitVar) =>
            string.Equals("Boolean", name, StringComparison.OrdinalIgnoreCase)
                ? TypeDefinition.NewTypeBoolean(positions)
                : string.Equals("Byte", name, StringComparison.OrdinalIgnoreCase)
                    ? TypeDefinition.NewTypeByte(positions)
                    : string.Equals("DateTime", name, StringComparison.OrdinalIgnoreCase)
                        ? TypeDefinition.NewTypeDateTime(positions)
                        : string.Equals("Decimal", name, StringComparison.OrdinalIgnoreCase)
                            ? TypeDefinition.NewTypeDecimal(positions)
                            : string.Equals("RecordRef", name, StringComparison.OrdinalIgnoreCase)
                                ? TypeDefinition.NewTypeRecordRef(positions)
                                : string.Equals("GUID", name, StringComparison.OrdinalIgnoreCase)
                                    ? TypeDefinition.NewTypeGUID(positions)
                                    : string.Equals("Dialog", name, StringComparison.OrdinalIgnoreCase)
                                        ? TypeDefinition.NewTypeDialog(positions)
                                        : string.Equals("ExecutionMode", name, StringComparison.OrdinalIgnoreCase)
                                            ? TypeDefinition.NewTypeExecutionMode(positions)
                                            : string.Equals("Char", name, StringComparison.OrdinalIgnoreCase)
                                                ? TypeDefinition.NewTypeChar(positions)
                                                : ParseFormulaAndStreamType(positions, name, null);

        /// <summary>
        /// Second half of TryParseObjectReferenceType. It handles xmlport, query, enum, interface
        /// and controladdin, each with empty positions. It returns null, which is F# None, when
        /// none matches, and that is what tells ParseObjectReferenceType to throw.
        /// </summary>
        internal static FSharpOption<TypeDefinition> ParseRemainingObjectReferenceType(string typ, Vallavan.Syntax.Reference reference, Microsoft.FSharp.Core.Unit unitVar) =>
            string.Equals("xmlport", typ, StringComparison.OrdinalIgnoreCase)
                ? FSharpOption<TypeDefinition>.Some(TypeDefinition.NewTypeXMLport(reference, ImmutableArray<Position>.Empty))
                : string.Equals("query", typ, StringComparison.OrdinalIgnoreCase)
                    ? FSharpOption<TypeDefinition>.Some(TypeDefinition.NewTypeQuery(reference, ImmutableArray<Position>.Empty))
                    : string.Equals("enum", typ, StringComparison.OrdinalIgnoreCase)
                        ? FSharpOption<TypeDefinition>.Some(TypeDefinition.NewTypeEnum(reference, ImmutableArray<Position>.Empty))
                        : string.Equals("interface", typ, StringComparison.OrdinalIgnoreCase)
                            ? FSharpOption<TypeDefinition>.Some(TypeDefinition.NewTypeInterface(reference, ImmutableArray<Position>.Empty))
                            : string.Equals("controladdin", typ, StringComparison.OrdinalIgnoreCase)
                                ? FSharpOption<TypeDefinition>.Some(TypeDefinition.NewTypeControlAddIn(reference, ImmutableArray<Position>.Empty))
                                : null;

        /// <summary>A permission entry (object kind, object, permission letters) as a one-entry permission list.</summary>
        public static Permission CreatePermission(Vallavan.Syntax.Identifier objectKind, FSharpOption<Vallavan.Syntax.Reference> reference, string permissions) =>
            Permission.NewPermission((new PermissionInfo(objectKind, reference, permissions), ImmutableArray<Position>.Empty));

        /// <summary>A Record type, temporary when the flag says so; positions are empty.</summary>
        public static TypeDefinition ParseRecordReferenceType(Vallavan.Syntax.Reference reference, bool isTemporary) =>
            isTemporary
                ? TypeDefinition.NewTypeTemporaryRecord(reference, ImmutableArray<Position>.Empty)
                : TypeDefinition.NewTypeRecord(reference, ImmutableArray<Position>.Empty);
    }
}
