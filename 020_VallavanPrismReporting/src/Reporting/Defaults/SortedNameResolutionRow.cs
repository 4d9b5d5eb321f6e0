/*
 * Supports tab-separated name-resolution report rows and the helpers around them. A static
 * constructor fills the shared encoding, buffer size, column names, header line and escape set.
 * The stream opener reads the encoding and buffer size back, guarded by the staged init markers.
 * Rows are rendered by escaping each field value and joining the values with tabs. Dependency
 * records get ordinal comparers and a hash, and usage records are filled from declaration
 * references and links. A ClosedXML helper writes a cell value and attaches a hyperlink when the
 * text parses as an absolute URI.
 */
using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Text;
using System.Threading;
using Microsoft.FSharp.Core;
using Reporting.Defaults;
using Vallavan.Index;
using Vallavan.Prism.Reporting;
using Vallavan.Semantics;
using Vallavan.Syntax;
using Vallavan.Workspace;

namespace Reporting.Defaults
{
	/// <summary>
	/// Holds the shared values behind the properties of SortedNameResolutionRow, plus the function
	/// object that opens sorted line files for reading.
	/// </summary>
	internal static class ReportRowStatics
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal static readonly string[] ColumnNames;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal static readonly string HeaderLine;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal static readonly char[] EscapeChars;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal static int InitFlag;

		/// <summary>
		/// The order of steps matters. Each SortedLineFile value is assigned before its InitStage
		/// marker is raised, and StreamOpener checks those markers before reading the values.
		/// ColumnNames must also be set before HeaderLine, because HeaderLine reads it through
		/// SortedNameResolutionRow.columns and string.Join throws on a null array.
		/// </summary>
		static ReportRowStatics()
		{
			// Passing false means this encoding emits no byte order mark when used for writing.
			SortedLineFile.utf8NoBom = new UTF8Encoding(false);
			Volatile.Write(ref SortedLineFile.InitStage, 3);
			// 1048576 bytes is 1 MiB, the buffer size used when opening readers.
			SortedLineFile.ioBufferSize = 1048576;
			Volatile.Write(ref SortedLineFile.InitStage, 4);
			// There are 15 names, so the header line built below holds 14 tabs.
			ReportRowStatics.ColumnNames = new string[15] { "SourceModule", "SourceObjectType", "SourceObjectName", "SourceId", "SourceIdKey", "TargetModule", "TargetObjectType", "TargetObjectName", "TargetDeclRefType", "TargetId", "TargetIdKey", "TargetDataType", "TargetEvent", "UnresolvedReasonName", "UnresolvedReasonMessage" };
			ReportRowStatics.HeaderLine = string.Join("\t", SortedNameResolutionRow.columns);
			// These are the exact characters that escape rewrites. Its fast path returns the input
			// unchanged when none of them occur.
			ReportRowStatics.EscapeChars = new char[4] { '\\', '\t', '\r', '\n' };
		}

		/// <summary>
		/// Opens a path as a StreamReader using the shared UTF-8 encoding and the 1 MiB buffer.
		/// Byte-order-mark detection is turned off, so the reader always uses the given encoding.
		/// </summary>
		[Serializable]
		internal sealed class StreamOpener : FSharpFunc<string, StreamReader>
		{
			[DebuggerNonUserCode]
			internal StreamOpener()
			{
			}

			public override StreamReader Invoke(string path)
			{
				string inparam = path;
				// Stage 3 is raised only after utf8NoBom is assigned. If static init has not
				// reached that point, the call fails instead of reading a null encoding.
				if (Volatile.Read(ref SortedLineFile.InitStage) < 3)
				{
					LanguagePrimitives.IntrinsicFunctions.FailStaticInit();
				}
				UTF8Encoding utf8NoBom = SortedLineFile.utf8NoBom;
				bool inparam2 = false;
				// Stage 4 guards ioBufferSize in the same way.
				if (Volatile.Read(ref SortedLineFile.InitStage) < 4)
				{
					LanguagePrimitives.IntrinsicFunctions.FailStaticInit();
				}
				return new StreamReader(inparam, utf8NoBom, inparam2, SortedLineFile.ioBufferSize);
			}

			/// <summary>
			/// A single shared instance, since the opener holds no state.
			/// </summary>
			internal static readonly StreamOpener Instance = new StreamOpener();
		}
	}

	internal static class ReportSpecMapping
	{
		/// <summary>
		/// Returns a copy of the given output spec. The copy keeps outputKind and aau and replaces
		/// the third value with RequiresGraph of the captured report kind.
		/// </summary>
		[Serializable]
		internal sealed class ReportKindSpec : FSharpFunc<ReportOutputSpec, ReportOutputSpec>
		{
			public ReportKind @this;

			internal ReportKindSpec(ReportKind @this)
			{
				this.@this = @this;
			}

			public override ReportOutputSpec Invoke(ReportOutputSpec o)
			{
				return new ReportOutputSpec(o.outputKind, o.aau, this.@this.RequiresGraph);
			}
		}
	}
}

namespace Reporting.Internals
{
	/// <summary>
	/// Ordinal comparison and hashing for dependency records, and name lookups used by the
	/// dependency writer.
	/// </summary>
	internal static class DependencyComparers
	{
		/// <summary>
		/// Ordinal order over sourceObjectName, dependencyKind, targetObjectType, targetObjectNamespace, targetObjectName in that order. The result does not depend on
		/// culture, so sorted output is the same on every machine.
		/// </summary>
		internal static int CompareDependenciesByComparer(CsvObjectDependency @this, CsvObjectDependency obj, Unit unitVar)
		{
			int result = string.CompareOrdinal(@this.sourceObjectName, obj.sourceObjectName);
			if (result != 0)
			{
				return result;
			}
			result = string.CompareOrdinal(@this.dependencyKind, obj.dependencyKind);
			if (result != 0)
			{
				return result;
			}
			result = string.CompareOrdinal(@this.targetObjectType, obj.targetObjectType);
			if (result != 0)
			{
				return result;
			}
			result = string.CompareOrdinal(@this.targetObjectNamespace, obj.targetObjectNamespace);
			if (result != 0)
			{
				return result;
			}
			return string.CompareOrdinal(@this.targetObjectName, obj.targetObjectName);
		}

		/// <summary>
		/// Compares the same five fields in the same order as CompareDependenciesByComparer, so the
		/// two always agree. Each step returns the first nonzero ordinal difference.
		/// string.CompareOrdinal orders null before any non-null string.
		/// </summary>
		internal static int CompareDependencies(CsvObjectDependency @this, CsvObjectDependency objTemp, Unit unitVar)
		{
			int result = string.CompareOrdinal(@this.sourceObjectName, objTemp.sourceObjectName);
			if (result != 0)
			{
				return result;
			}
			result = string.CompareOrdinal(@this.dependencyKind, objTemp.dependencyKind);
			if (result != 0)
			{
				return result;
			}
			result = string.CompareOrdinal(@this.targetObjectType, objTemp.targetObjectType);
			if (result != 0)
			{
				return result;
			}
			result = string.CompareOrdinal(@this.targetObjectNamespace, objTemp.targetObjectNamespace);
			if (result != 0)
			{
				return result;
			}
			return string.CompareOrdinal(@this.targetObjectName, objTemp.targetObjectName);
		}

		/// <summary>
		/// Folds seven fields into one int. Each step adds the seed, the field's hash and the
		/// previous hash mixed as (hash &lt;&lt; 6) + (hash &gt;&gt; 2). Sums wrap on overflow in
		/// C#'s default unchecked context. Example: the first step starts from 0, so a null
		/// targetObjectName gives -1640531527 + 0 + 0 = -1640531527 before the next field is folded
		/// in.
		/// </summary>
		internal static int GetDependencyHashCode(CsvObjectDependency @this, Unit unitVar)
		{
			const int Seed = -1640531527;
			int hash = 0;
			// Fields are folded from targetObjectName back to sourceObjectType. Changing this order changes every hash
			// value.
			hash = Seed + (HashOf(@this.targetObjectName) + ((hash << 6) + (hash >> 2)));
			hash = Seed + (HashOf(@this.targetObjectNamespace) + ((hash << 6) + (hash >> 2)));
			hash = Seed + (HashOf(@this.targetObjectType) + ((hash << 6) + (hash >> 2)));
			hash = Seed + (HashOf(@this.dependencyKind) + ((hash << 6) + (hash >> 2)));
			hash = Seed + (HashOf(@this.sourceObjectName) + ((hash << 6) + (hash >> 2)));
			hash = Seed + (HashOf(@this.sourceObjectNamespace) + ((hash << 6) + (hash >> 2)));
			hash = Seed + (HashOf(@this.sourceObjectType) + ((hash << 6) + (hash >> 2)));
			return hash;

			// A null field adds 0 instead of throwing, so records with missing names still hash.
			static int HashOf(string text)
			{
				return text == null ? 0 : text.GetHashCode();
			}
		}

		/// <summary>
		/// A syntactic node already carries its reference. Any other node is cast to Symbolic, so a
		/// node of a third kind would throw InvalidCastException. Symbolic nodes are looked up in
		/// the writer's symbol index.
		/// </summary>
		internal static ObjectReference ResolveObjectReference(CsvObjectDependencyWriter @this, ObjectGraphNode node)
		{
			if (node is ObjectGraphNode.Syntactic syntactic)
			{
				return syntactic.Item;
			}
			ObjectGraphNode.Symbolic symbolic = (ObjectGraphNode.Symbolic)node;
			return @this.symbols.Object(symbolic.Item).QualifiedNameReference.Object;
		}

		/// <summary>
		/// Returns an empty string rather than null when the index has no identifier for the node.
		/// Callers can write the result straight into a row.
		/// </summary>
		internal static string ResolveNodeName(CsvObjectDependencyWriter @this, ObjectGraphNode node)
		{
			FSharpValueOption<Identifier> name = Vallavan.Index.Symbol.Typex_WorkspaceSymbolIndex.TryGetObjectIdentifier(@this.symbols, node);
			if (name.IsSome)
			{
				return name.Item.Name;
			}
			return "";
		}

		internal static string ResolveNamespaceName(CsvObjectDependencyWriter @this, ObjectGraphNode node)
		{
			NamespaceLookupResult<NamespaceName> lookup = Vallavan.Index.Symbol.Typex_WorkspaceSymbolIndex.LookupNamespace(@this.symbols, node);
			// Only a lookup result with tag 2 yields a namespace name. Every other tag falls
			// through to an empty string.
			if (lookup.Tag == 2)
			{
				return lookup.Item.AlString;
			}
			return "";
		}
	}

	/// <summary>
	/// Copies the target declaration and source link details into a UsageData record.
	/// </summary>
	internal static class UsageLinkWriter
	{
		/// <summary>
		/// Fills the target declaration fields of a usage: the kind of declaration, the identifier
		/// it is named by and its position, its data type or event, and for an error reference the
		/// reason. A reference into another object describes the declaration it holds.
		/// </summary>
		internal static void ApplyDeclarationReferenceToUsage(UsageData usage, DeclarationReference declRef)
		{
			// An external reference is unwrapped to its inner declaration, Item2, before its
			// target, type name and error reason are read.
			DeclarationReference declaration = declRef is DeclarationReference.ExternalReference external ? external.Item2 : declRef;
			(Identifier targetId, string dataType, string eventName) = NameResolutionData.declarationTarget(declaration);
			// This is the runtime class name of the unwrapped declaration, so an external
			// reference reports the kind of the declaration it holds.
			usage.TargetDeclRefType = declaration.GetType().Name;
			// If declarationTarget gives no identifier, both TargetId and TargetIdKey stay null.
			usage.TargetId = targetId?.Name;
			usage.TargetIdKey = targetId?.Position.StartIndex;
			usage.TargetDataType = dataType;
			usage.TargetEvent = eventName;
			// Only an error reference sets a reason name. Every other declaration leaves it null.
			usage.TargetDeclRefTypeReason = declaration is DeclarationReference.ErrorReference error ? error.Item.Name : null;
		}

		/// <summary>
		/// Sets the source fields from a link. Most link kinds supply one identifier, and some also
		/// supply an inner one. The loop repeats only for ExternalReferenceLink: it records the
		/// outer object's type and name, then handles its local link in the next pass.
		/// </summary>
		internal static void ApplyLinkToUsage(UsageData usage, Link link)
		{
			while (true)
			{
				Identifier identifier;
				// Reset on each pass so that a link reached through an external reference never
				// inherits an inner identifier from the pass before.
				FSharpValueOption<Identifier> inner = default(FSharpValueOption<Identifier>);
				switch (link)
				{
					case Link.FieldLink fieldLink:
						identifier = fieldLink.Item;
						break;
					case Link.FieldModificationLink fieldModificationLink:
						identifier = fieldModificationLink.Item;
						break;
					case Link.FieldGroupLink fieldGroupLink:
						identifier = fieldGroupLink.Item;
						break;
					case Link.FieldGroupModificationLink fieldGroupModificationLink:
						identifier = fieldGroupModificationLink.Item;
						break;
					case Link.VariableLink variableLink:
						identifier = variableLink.Item;
						break;
					case Link.ReturnLink returnLink:
						identifier = returnLink.Item1;
						break;
					case Link.AnnotationLink annotationLink:
						identifier = annotationLink.Item;
						break;
					case Link.EventLink eventLink:
						identifier = eventLink.Item;
						break;
					case Link.KeyLink keyLink:
						identifier = keyLink.Item;
						break;
					case Link.ParameterLink parameterLink:
						identifier = parameterLink.Item;
						break;
					case Link.PageControlAreaLink pageControlAreaLink:
						identifier = pageControlAreaLink.Item;
						break;
					case Link.PageControlChangeLink pageControlChangeLink:
						identifier = pageControlChangeLink.Item;
						break;
					case Link.PageActionLink pageActionLink:
						identifier = pageActionLink.declarationIdentifier;
						break;
					case Link.PageActionAreaLink pageActionAreaLink:
						identifier = pageActionAreaLink.Item;
						break;
					case Link.PageActionChangeLink pageActionChangeLink:
						identifier = pageActionChangeLink.Item;
						break;
					case Link.PageViewLink pageViewLink:
						identifier = pageViewLink.Item;
						break;
					case Link.PageViewChangeLink pageViewChangeLink:
						identifier = pageViewChangeLink.Item;
						break;
					case Link.AnalysisViewLink analysisViewLink:
						identifier = analysisViewLink.Item;
						break;
					case Link.AnalysisViewChangeLink analysisViewChangeLink:
						identifier = analysisViewChangeLink.Item;
						break;
					case Link.RequestPageLink requestPageLink:
						identifier = requestPageLink.Item;
						break;
					case Link.ReportDataItemLink reportDataItemLink:
						identifier = reportDataItemLink.Item;
						break;
					case Link.ReportLayoutLink reportLayoutLink:
						identifier = reportLayoutLink.Item;
						break;
					case Link.ReportLabelLink reportLabelLink:
						identifier = reportLabelLink.Item;
						break;
					case Link.ReportAddColumnsLink reportAddColumnsLink:
						identifier = reportAddColumnsLink.Item;
						break;
					case Link.ReportAddDataItemsLink reportAddDataItemsLink:
						identifier = reportAddDataItemsLink.Item;
						break;
					case Link.ReportModifyDataSetLink reportModifyDataSetLink:
						identifier = reportModifyDataSetLink.Item;
						break;
					case Link.QueryDataItemLink queryDataItemLink:
						identifier = queryDataItemLink.Item;
						break;
					case Link.QueryColumnLink queryColumnLink:
						identifier = queryColumnLink.Item;
						break;
					case Link.QueryFilterLink queryFilterLink:
						identifier = queryFilterLink.Item;
						break;
					case Link.XmlPortTableElementLink xmlPortTableElementLink:
						identifier = xmlPortTableElementLink.Item;
						break;
					case Link.XmlPortFieldAttributeLink xmlPortFieldAttributeLink:
						identifier = xmlPortFieldAttributeLink.Item;
						break;
					case Link.XmlPortFieldElementLink xmlPortFieldElementLink:
						identifier = xmlPortFieldElementLink.Item;
						break;
					case Link.XmlPortTextAttributeLink xmlPortTextAttributeLink:
						identifier = xmlPortTextAttributeLink.Item;
						break;
					case Link.XmlPortTextElementLink xmlPortTextElementLink:
						identifier = xmlPortTextElementLink.Item;
						break;
					case Link.EnumValueLink enumValueLink:
						identifier = enumValueLink.Item;
						break;
					case Link.OptionValueLink optionValueLink:
						identifier = optionValueLink.Item;
						break;
					// An alias, when present, wins over the type identifier.
					case Link.DotNetTypeLink dotNetTypeLink:
						{
							FSharpValueOption<Identifier> @alias = dotNetTypeLink.@alias;
							identifier = @alias.IsSome ? @alias.Item : dotNetTypeLink.typeId;
							break;
						}
					case Link.DotNetAssemblyLink dotNetAssemblyLink:
						identifier = dotNetAssemblyLink.Item;
						break;
					case Link.DatabaseTriggerEventLink databaseTriggerEventLink:
						{
							// The identifier comes from a virtual database event built from the
							// link's item and optional field. Its name and start index become the
							// source id and key.
							Identifier declaration = Typex_VirtualDeclaration.VirtualDatabaseEventId(databaseTriggerEventLink.Item1, databaseTriggerEventLink.fieldOpt);
							usage.SourceType = link.Group;
							usage.SourceId = declaration.Name;
							usage.SourceIdKey = new int?(declaration.Position.StartIndex);
							return;
						}
					case Link.PageTriggerEventLink pageTriggerEventLink:
						{
							Identifier declaration = Typex_VirtualDeclaration.VirtualPageEventId(pageTriggerEventLink.Item1, pageTriggerEventLink.fieldOpt);
							usage.SourceType = link.Group;
							usage.SourceId = declaration.Name;
							usage.SourceIdKey = new int?(declaration.Position.StartIndex);
							return;
						}
					// A system field sets only its name. SourceIdKey stays untouched because no
					// position is read.
					case Link.SystemFieldLink systemFieldLink:
						usage.SourceType = link.Group;
						usage.SourceId = systemFieldLink.Item.Name;
						return;
					// The links from here through PropertyLink carry a second, optional
					// identifier. It ends up in Source2Id and Source2IdKey.
					case Link.TriggerLink triggerLink:
						identifier = triggerLink.Item1;
						inner = triggerLink.Item2;
						break;
					case Link.ProcedureLink procedureLink:
						identifier = procedureLink.Item1;
						inner = procedureLink.Item2;
						break;
					case Link.TableRelationLink tableRelationLink:
						identifier = tableRelationLink.table;
						inner = tableRelationLink.innerIdentifier;
						break;
					case Link.ConditionLink conditionLink:
						identifier = conditionLink.@field;
						inner = conditionLink.innerIdentifier;
						break;
					case Link.PageControlLink pageControlLink:
						identifier = pageControlLink.declarationIdentifier;
						inner = pageControlLink.innerIdentifier;
						break;
					case Link.ReportColumnLink reportColumnLink:
						identifier = reportColumnLink.declarationIdentifier;
						inner = reportColumnLink.innerIdentifier;
						break;
					case Link.PropertyLink propertyLink:
						identifier = propertyLink.declarationIdentifier;
						inner = propertyLink.innerIdentifier;
						break;
					case Link.SystemDefinedVariableLink systemDefinedVariableLink:
						usage.SourceType = link.Group;
						usage.SourceId = systemDefinedVariableLink.Item.Name;
						return;
					case Link.BuiltInFunctionLink builtInFunctionLink:
						usage.SourceType = link.Group;
						usage.SourceId = builtInFunctionLink.Item1;
						return;
					// This link writes Item1 into SourceNamespace, not SourceId.
					case Link.DataTypeLink dataTypeLink:
						usage.SourceType = link.Group;
						usage.SourceNamespace = dataTypeLink.Item1;
						return;
					// A code line link stores its integer as the key and sets no id.
					case Link.CodeLineLink codeLineLink:
						usage.SourceType = link.Group;
						usage.SourceIdKey = new int?(codeLineLink.Item);
						return;
					// SourceObjectName becomes null when no object name can be taken from the
					// reference.
					case Link.ExternalObjectLink externalObjectLink:
						{
							QualifiedObjectReference objectRef = externalObjectLink.objectRef;
							usage.SourceType = link.Group;
							usage.SourceObjectType = Typex_ObjectReference.ObjectTypeName(objectRef.Object);
							FSharpValueOption<string> objectName = Typex_Reference.TryGetObjectName(objectRef.Object.Reference);
							usage.SourceObjectName = objectName.IsSome ? objectName.Item : null;
							return;
						}
					// SourceType is not set here. The local link's pass sets it. Example: an
					// external reference whose local part is a FieldLink gives object type and
					// name from the outer reference, and type, id and key from the field.
					case Link.ExternalReferenceLink externalReferenceLink:
						{
							LinkInfo info = externalReferenceLink.Item;
							ObjectReference reference = info.Object.Object;
							usage.SourceObjectType = Typex_ObjectReference.ObjectTypeName(reference);
							FSharpValueOption<string> objectName = Typex_Reference.TryGetObjectName(reference.Reference);
							usage.SourceObjectName = objectName.IsSome ? objectName.Item : null;
							link = info.Local;
							continue;
						}
					// Any other link kind records only its group.
					default:
						usage.SourceType = link.Group;
						return;
				}
				// This common tail runs for every case that picked an identifier without returning
				// early.
				usage.SourceType = link.Group;
				usage.SourceId = identifier.Name;
				usage.SourceIdKey = new int?(identifier.Position.StartIndex);
				if (inner.IsSome)
				{
					Identifier innerIdentifier = inner.Item;
					usage.Source2Id = innerIdentifier.Name;
					usage.Source2IdKey = new int?(innerIdentifier.Position.StartIndex);
				}
				return;
			}
		}
	}
}

namespace Vallavan.Prism.Reporting
{
	[RequireQualifiedAccess]
	public static partial class SortedNameResolutionRow
	{
		/// <summary>
		/// Returns the same array instance on every call, not a copy.
		/// </summary>
		public static string[] columns
		{
			get
			{
				return ReportRowStatics.ColumnNames;
			}
		}

		/// <summary>
		/// The column names joined with tabs. They are not passed through escape.
		/// </summary>
		public static string headerLine
		{
			get
			{
				return ReportRowStatics.HeaderLine;
			}
		}

		internal static char[] escapable
		{
			get
			{
				return ReportRowStatics.EscapeChars;
			}
		}

		/// <summary>
		/// Keeps each value on one line and inside one tab-separated column. Null and empty both
		/// give "". Text with nothing to escape is returned as the same instance. Otherwise tab,
		/// CR, LF and backslash become a backslash followed by t, r, n or a second backslash.
		/// Example: a, TAB, b becomes the four characters a, \, t, b.
		/// </summary>
		public static string escape(string value)
		{
			if (string.IsNullOrEmpty(value))
			{
				return "";
			}
			if (value.IndexOfAny(escapable) < 0)
			{
				return value;
			}
			// The extra 8 characters of capacity absorb a few escapes before the builder has to
			// grow.
			StringBuilder sb = new StringBuilder(value.Length + 8);
			for (int i = 0; i < value.Length; i++)
			{
				char c = value[i];
				switch (c)
				{
					case '\t':
						sb.Append("\\t");
						break;
					case '\n':
						sb.Append("\\n");
						break;
					case '\r':
						sb.Append("\\r");
						break;
					case '\\':
						sb.Append("\\\\");
						break;
					default:
						sb.Append(c);
						break;
				}
			}
			return sb.ToString();
		}

		/// <summary>
		/// A missing key becomes "". Otherwise the digits are formatted with the invariant culture,
		/// so -5 becomes "-5" on any machine.
		/// </summary>
		internal static string localKey(int? key)
		{
			string result;
			int value;
			if (key.HasValue)
			{
				value = key.Value;
				result = value.ToString(null, CultureInfo.InvariantCulture);
			}
			else
			{
				result = "";
			}
			return result;
		}

		/// <summary>
		/// Gets the row's field values, escapes each one, and joins them with tabs to match the
		/// layout of headerLine. A null field array throws ArgumentNullException with the parameter
		/// name "array".
		/// </summary>
		public static string render(NameResolutionData data)
		{
			string delimiter = "\t";
			string[] value = fields(data);
			if (value == null)
			{
				throw new ArgumentNullException("array");
			}
			int num = value.Length;
			string[] array;
			// With no fields, the joined result is an empty string.
			if (num == 0)
			{
				array = System.Array.Empty<string>();
			}
			else
			{
				array = new string[num];
			}
			for (num = 0; num < array.Length; num++)
			{
				array[num] = escape(value[num]);
			}
			return string.Join(delimiter, array);
		}
	}
}

namespace ClosedXML.Excel
{
	[AutoOpen]
	public static class Typex_ClosedXml_Excel
	{
		/// <summary>
		/// The link text is always written as the value. A hyperlink is attached only when the text
		/// parses as an absolute URI, so a relative text such as "docs/page" stays plain. The same
		/// cell is returned for chaining.
		/// </summary>
		public static IXLCell SetCellValueWithHyperlink(IXLCell cell, string link)
		{
			cell.SetValue(link);
			if (Uri.TryCreate(link, UriKind.Absolute, out Uri uri))
			{
				cell.SetHyperlink(new XLHyperlink(uri));
			}
			return cell;
		}
	}
}
