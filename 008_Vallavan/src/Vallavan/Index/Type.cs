/*
 * Renders parsed type definitions and references as display text. TypeDefinitionToString maps each
 * tag of the syntax type union to a fixed keyword or builds text from the payload. It recurses for
 * arrays, dictionaries and lists and calls ReferenceToString for object-typed variants. The other
 * helpers format an object reference through the symbol index, an identifier-string pair and a
 * bare reference. The two converter classes wrap integer-to-invariant-text conversion as F#
 * functions so list mapping can use them.
 */
using System;
using System.Globalization;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;

namespace Vallavan.Index {
  using SyntaxTypeDefinition = Vallavan.Syntax.TypeDefinition;
  using TypeTags = Vallavan.Syntax.TypeDefinition.Tags;

  [AutoOpen]
  [CompilationMapping(SourceConstructFlags.Module)]
  public static partial class Typex_TypeDefinition {
    /// <summary>
    /// Most tags map to a constant name, while payload-bearing tags build their text from the
    /// payload, recursing into nested types. Some names differ in spelling from their tag, such as
    /// "Guid", "RecordId" and "XmlPort", so the output cannot be derived from tag names
    /// mechanically.
    /// </summary>
    public static string TypeDefinitionToString(SyntaxTypeDefinition a) {
      switch (a.Tag) {
      case TypeTags.TypeAction: return "Action";
      case TypeTags.TypeBlob: return "Blob";
      case TypeTags.TypeDate: return "Date";
      case TypeTags.TypeTime: return "Time";
      case TypeTags.TypeInteger: return "Integer";
      case TypeTags.TypeBoolean: return "Boolean";
      case TypeTags.TypeDateTime: return "DateTime";
      case TypeTags.TypeDecimal: return "Decimal";
      case TypeTags.TypeByte: return "Byte";
      case TypeTags.TypeRecordRef: return "RecordRef";
      case TypeTags.TypeGUID: return "Guid";
      case TypeTags.TypeDialog: return "Dialog";
      case TypeTags.TypeExecutionMode: return "ExecutionMode";
      case TypeTags.TypeChar: return "Char";
      case TypeTags.TypeDateFormula: return "DateFormula";
      case TypeTags.TypeOption: return "Option";
      case TypeTags.TypeTableFilter: return "TableFilter";
      case TypeTags.TypeTransactionType: return "TransactionType";
      case TypeTags.TypeClientType: return "ClientType";
      case TypeTags.TypeVariant: return "Variant";
      case TypeTags.TypeInStream: return "InStream";
      case TypeTags.TypeOutStream: return "OutStream";
      case TypeTags.TypeFieldRef: return "FieldRef";
      case TypeTags.TypeKeyRef: return "KeyRef";
      case TypeTags.TypeFile: return "File";
      case TypeTags.TypeRecordID: return "RecordId";
      case TypeTags.TypeBigInteger: return "BigInteger";
      case TypeTags.TypeDuration: return "Duration";
      case TypeTags.TypeBigText: return "BigText";
      case TypeTags.TypeFilterPageBuilder: return "FilterPageBuilder";
      case TypeTags.TypeTextEncoding: return "TextEncoding";
      case TypeTags.TypeTableConnectionType: return "TableConnectionType";
      case TypeTags.TypeReportFormat: return "ReportFormat";
      case TypeTags.TypeText: {
        SyntaxTypeDefinition.TypeText text = (SyntaxTypeDefinition.TypeText)a;
        // An absent optional length is represented by null, so a Text with no length prints bare,
        // while a length of 30 gives "Text[30]" with invariant digits.
        if (text.Item1 == null)
          return "Text";
        return "Text[" + text.Item1.Value.ToString(CultureInfo.InvariantCulture) + "]";
      }
      case TypeTags.TypeSecretText: {
        SyntaxTypeDefinition.TypeSecretText secretText = (SyntaxTypeDefinition.TypeSecretText)a;
        // SecretText follows the same optional-length rule as Text.
        if (secretText.Item1 == null)
          return "SecretText";
        return "SecretText[" + secretText.Item1.Value.ToString(CultureInfo.InvariantCulture) + "]";
      }
      // Object-typed variants put a keyword before the reference, which prints as either a number
      // or the last name segment.
      case TypeTags.TypeRecord: return "Record " + ReferenceToString(((SyntaxTypeDefinition.TypeRecord)a).Item1);
      // The temporary marker follows the reference; a record referenced by id 18 gives "Record 18
      // temporary".
      case TypeTags.TypeTemporaryRecord: return "Record " + ReferenceToString(((SyntaxTypeDefinition.TypeTemporaryRecord)a).Item1) + " temporary";
      case TypeTags.TypeCodeunit: return "Codeunit " + ReferenceToString(((SyntaxTypeDefinition.TypeCodeunit)a).Item1);
      case TypeTags.TypeInterface: return "Interface " + ReferenceToString(((SyntaxTypeDefinition.TypeInterface)a).Item1);
      case TypeTags.TypeControlAddIn: return "ControlAddIn " + ReferenceToString(((SyntaxTypeDefinition.TypeControlAddIn)a).Item1);
      case TypeTags.TypePage: return "Page " + ReferenceToString(((SyntaxTypeDefinition.TypePage)a).Item1);
      case TypeTags.TypeTestPage: return "TestPage " + ReferenceToString(((SyntaxTypeDefinition.TypeTestPage)a).Item1);
      case TypeTags.TypeTestRequestPage: return "TestRequestPage " + ReferenceToString(((SyntaxTypeDefinition.TypeTestRequestPage)a).Item1);
      case TypeTags.TypeTestPermissions: return "TestPermissions";
      case TypeTags.TypeNotification: return "Notification";
      case TypeTags.TypeNotificationScope: return "NotificationScope";
      case TypeTags.TypeMedia: return "Media";
      case TypeTags.TypeMediaSet: return "MediaSet";
      case TypeTags.TypeSessionSettings: return "SessionSettings";
      case TypeTags.TypeDataClassification: return "DataClassification";
      case TypeTags.TypeVerbosity: return "Verbosity";
      case TypeTags.TypeReport: return "Report " + ReferenceToString(((SyntaxTypeDefinition.TypeReport)a).Item1);
      case TypeTags.TypeXMLport: return "XmlPort " + ReferenceToString(((SyntaxTypeDefinition.TypeXMLport)a).Item1);
      case TypeTags.TypeQuery: return "Query " + ReferenceToString(((SyntaxTypeDefinition.TypeQuery)a).Item1);
      case TypeTags.TypeDotNet: {
        Vallavan.Syntax.QualifiedName reference = ((SyntaxTypeDefinition.TypeDotNet)a).Item1;
        // Only the last segment of the dotted .NET name is shown, so namespaces are dropped.
        return "DotNet " + reference.Identifiers[reference.Identifiers.Length - 1].Name;
      }
      case TypeTags.TypeArray: {
        SyntaxTypeDefinition.TypeArray array = (SyntaxTypeDefinition.TypeArray)a;
        FSharpList<int> dimensions = array.Item1;
        // Each dimension becomes invariant-culture text through the shared converter, and the
        // parts are joined with ", ". For example, dimensions [10; 5] of Integer give "Array[10,
        // 5] of Integer".
        FSharpList<string> dimensionTexts = ListModule.Map<int, string>(Int32ToStringConverter.Instance, dimensions);
        return "Array[" + StringModule.Concat(", ", dimensionTexts) + "] of " + TypeDefinitionToString(array.Item2);
      }
      case TypeTags.TypeEnum: return "Enum " + ReferenceToString(((SyntaxTypeDefinition.TypeEnum)a).Item1);
      case TypeTags.TypeTextConst: return "TextConst";
      // The stored text is returned verbatim, with no keyword added.
      case TypeTags.TypeSimpleUnspecified: return ((SyntaxTypeDefinition.TypeSimpleUnspecified)a).Item1;
      case TypeTags.TypeDictionary: {
        SyntaxTypeDefinition.TypeDictionary dictionary = (SyntaxTypeDefinition.TypeDictionary)a;
        // Key and value types both recurse, so nested collections nest their brackets, as in
        // "Dictionary of [Integer, List of [Text]]".
        return "Dictionary of [" + TypeDefinitionToString(dictionary.Item1) + ", " + TypeDefinitionToString(dictionary.Item2) + "]";
      }
      case TypeTags.TypeList: {
        SyntaxTypeDefinition delegateType = ((SyntaxTypeDefinition.TypeList)a).Item1;
        return "List of [" + TypeDefinitionToString(delegateType) + "]";
      }
      case TypeTags.TypeLabel: return "Label";
      case TypeTags.TypeXmlAttribute: return "XmlAttribute";
      case TypeTags.TypeXmlAttributeCollection: return "XmlAttributeCollection";
      case TypeTags.TypeXmlCData: return "XmlCData";
      case TypeTags.TypeXmlComment: return "XmlComment";
      case TypeTags.TypeXmlDeclaration: return "XmlDeclaration";
      case TypeTags.TypeXmlDocument: return "XmlDocument";
      case TypeTags.TypeXmlDocumentType: return "XmlDocumentType";
      case TypeTags.TypeXmlElement: return "XmlElement";
      case TypeTags.TypeXmlNamespaceManager: return "XmlNamespaceManager";
      case TypeTags.TypeXmlNameTable: return "XmlNameTable";
      case TypeTags.TypeXmlNode: return "XmlNode";
      case TypeTags.TypeXmlNodeList: return "XmlNodeList";
      case TypeTags.TypeXmlProcessingInstruction: return "XmlProcessingInstruction";
      case TypeTags.TypeXmlReadOptions: return "XmlReadOptions";
      case TypeTags.TypeXmlText: return "XmlText";
      case TypeTags.TypeXmlWriteOptions: return "XmlWriteOptions";
      case TypeTags.TypeJsonArray: return "JsonArray";
      case TypeTags.TypeJsonObject: return "JsonObject";
      case TypeTags.TypeJsonToken: return "JsonToken";
      case TypeTags.TypeJsonValue: return "JsonValue";
      case TypeTags.TypeHttpHeaders: return "HttpHeaders";
      case TypeTags.TypeHttpRequestType: return "HttpRequestType";
      case TypeTags.TypeHttpRequestMessage: return "HttpRequestMessage";
      case TypeTags.TypeHttpResponseMessage: return "HttpResponseMessage";
      case TypeTags.TypeTestHttpRequestMessage: return "TestHttpRequestMessage";
      case TypeTags.TypeTestHttpResponseMessage: return "TestHttpResponseMessage";
      case TypeTags.TypeHttpClient: return "HttpClient";
      case TypeTags.TypeHttpContent: return "HttpContent";
      case TypeTags.TypeModuleDependencyInfo: return "ModuleDependencyInfo";
      case TypeTags.TypeModuleInfo: return "ModuleInfo";
      case TypeTags.TypeTextBuilder: return "TextBuilder";
      case TypeTags.TypeVersion: return "Version";
      case TypeTags.TypeWebServiceActionContext: return "WebServiceActionContext";
      case TypeTags.TypeWebServiceActionResultCode: return "WebServiceActionResultCode";
      case TypeTags.TypeObjectType: return "ObjectType";
      case TypeTags.TypeDefaultLayout: return "DefaultLayout";
      case TypeTags.TypeSecurityFilter: return "SecurityFilter";
      case TypeTags.TypeAny: return "Any";
      // Generic placeholders print their own stored name.
      case TypeTags.TypeGeneric: return ((SyntaxTypeDefinition.TypeGeneric)a).genericName;
      case TypeTags.TypeDataScope: return "DataScope";
      case TypeTags.TypeErrorInfo: return "ErrorInfo";
      case TypeTags.TypeErrorType: return "ErrorType";
      case TypeTags.TypeExecutionContext: return "ExecutionContext";
      case TypeTags.TypeFieldClass: return "FieldClass";
      case TypeTags.TypeFieldType: return "FieldType";
      case TypeTags.TypePageBackgroundTaskErrorLevel: return "PageBackgroundTaskErrorLevel";
      case TypeTags.TypeTransactionModel: return "TransactionModel";
      case TypeTags.TypeTelemetryScope: return "TelemetryScope";
      case TypeTags.TypeDataTransfer: return "DataTransfer";
      case TypeTags.TypeIsolationLevel: return "IsolationLevel";
      case TypeTags.TypePromptMode: return "PromptMode";
      case TypeTags.TypeFileUpload: return "FileUpload";
      case TypeTags.TypeCookie: return "Cookie";
      case TypeTags.TypePageStyle: return "PageStyle";
      case TypeTags.TypeReportLayoutType: return "ReportLayoutType";
      case TypeTags.TypeTestAction: return "TestAction";
      case TypeTags.TypeTestField: return "TestField";
      case TypeTags.TypeTestFilter: return "TestFilter";
      case TypeTags.TypeTestPart: return "TestPart";
      case TypeTags.TypeRequestPage: return "RequestPage";
      case TypeTags.TypeSecurityOperationResult: return "SecurityOperationResult";
      case TypeTags.TypeAuditCategory: return "AuditCategory";
      case TypeTags.TypeDataSourceContext: return "DataSourceContext";
      case TypeTags.TypeTestHandlerContext: return "TestHandlerContext";
      default: {
        // Every tag not listed above is cast to the Code variant; a length of 20 prints
        // "Code[20]".
        int length = ((SyntaxTypeDefinition.TypeCode)a).Item1;
        return "Code[" + length.ToString(CultureInfo.InvariantCulture) + "]";
      }
      }
    }

    /// <summary>
    /// Wraps the syntax reference with no GUID (ValueNone) and passes None for the unresolved
    /// option. The symbol index then builds a formattable value that AlNameOrId renders, and the
    /// label and that text are joined by one space.
    /// </summary>
    internal static string FormatObjectReference(Vallavan.Index.Symbol.WorkspaceSymbolIndex index, string label, Vallavan.Syntax.ObjectReference oref) {
      Vallavan.Workspace.QualifiableObjectReference qoref = new Vallavan.Workspace.QualifiableObjectReference(FSharpValueOption<System.Guid>.ValueNone, oref);
      FSharpOption<bool> unresolved = null;
      return label + " " + Vallavan.Syntax.ObjectReferenceFormat.AlNameOrId.ToString(index.Formattable(qoref, unresolved));
    }

    /// <summary>
    /// Without an identifier only the string is returned; with one the result reads "&lt;name&gt; =
    /// &lt;string&gt;", using the identifier's name as IdentifierName gives it.
    /// </summary>
    internal static string IdentifierEqualsStringToString(Vallavan.Syntax.IdentifierEqualsString ies) {
      FSharpOption<Vallavan.Syntax.Identifier> identifier = ies.Identifier;
      if (identifier == null)
        return ies.String;
      Vallavan.Syntax.Identifier id = identifier.Value;
      return Vallavan.Syntax.Extensions.IdentifierName(id) + " = " + ies.String;
    }

    /// <summary>
    /// Non-name references print their numeric id in invariant culture, so id 18 gives "18". Name
    /// references print only their last identifier, converted by ToAlSourceName.
    /// </summary>
    internal static string ReferenceToString(Vallavan.Syntax.Reference r) {
      if (r.Tag != Vallavan.Syntax.Reference.Tags.NameReference) {
        int symbolID = r.id;
        return symbolID.ToString(CultureInfo.InvariantCulture);
      }
      Vallavan.Syntax.QualifiedName qname = r.qname;
      return Vallavan.Syntax.Extensions.ToAlSourceName(qname.Identifiers[qname.Identifiers.Length - 1]);
    }

    [Serializable]
    internal sealed partial class TypeDefinitionDefaultConverter : FSharpFunc<int, string> {
      /// <summary>
      /// F# function object that turns an int into invariant-culture text; being stateless, it is
      /// exposed through the single Instance.
      /// </summary>
      [System.Diagnostics.DebuggerNonUserCode]
      internal TypeDefinitionDefaultConverter() {
      }

      internal static readonly TypeDefinitionDefaultConverter Instance = new TypeDefinitionDefaultConverter();

      public override string Invoke(int value) => value.ToString(CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// Subclasses FSharpFunc so ListModule.Map can take it directly for array dimensions. Invariant
    /// culture keeps the digits and minus sign independent of the current locale.
    /// </summary>
    [Serializable]
    internal sealed class Int32ToStringConverter : FSharpFunc<int, string> {
      [System.Diagnostics.DebuggerNonUserCode]
      internal Int32ToStringConverter() {
      }

      public override string Invoke(int value) {
        return value.ToString(CultureInfo.InvariantCulture);
      }

      /// <summary>
      /// Stateless, so one shared instance serves every call.
      /// </summary>
      internal static readonly Int32ToStringConverter Instance = new Int32ToStringConverter();
    }
  }
}
