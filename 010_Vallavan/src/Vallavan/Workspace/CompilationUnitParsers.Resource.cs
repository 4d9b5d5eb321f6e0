/*
 * Turns one symbol object file from a package into a parsed compilation unit. The JSON text is
 * read, encoded as UTF-8 and parsed with positions. If a Namespaces entry is present, its first
 * element supplies the namespace and becomes the object that holds the symbol objects. Each
 * property whose name parses as an object type has its array elements parsed through
 * ParseSymbolObject; unknown types and unparsed elements are dropped, and the kept objects are
 * wrapped with their infos. Any exception becomes an Error result with no objects and is not
 * rethrown.
 */
using System;
using System.Text;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Serilog;
using Vallavan.Basis;
using Vallavan.Syntax;
using Vallavan.SymbolReference;
using Vallavan.SymbolReference.Parser;

namespace Vallavan.Workspace
{
    public static partial class CompilationUnitParsers
    {
        /// <summary>
        /// Parses a symbol reference object file (one object of a package's symbols, as the
        /// package cache writes it: the object under its type's key, inside its namespace when it
        /// has one) into its object; an unreadable file is stored in the unit as an error result.
        /// </summary>
        internal static ParsedCompilationUnitFile parseAlResourceFile(ILogger logger, SourceFileInfo srcFileInfo, Unit unitVar)
        {
            FileStamp fs = srcFileInfo.FileStamp;
            Guid moduleId = srcFileInfo.ModuleId;
            try
            {
                JsonPositionedElement root = JsonPositionedElement.Parse(Encoding.UTF8.GetBytes(srcFileInfo.Source.ReadText()));
                FSharpOption<QualifiedName> ns = null;
                // Without a Namespaces property, the root itself holds the object-type keys.
                JsonPositionedElement objects = root;
                foreach (JsonPositionedProperty property in root.EnumerateObject())
                {
                    if (property.Name == "Namespaces")
                    {
                        // Only the first namespace element is read. An empty array throws here and
                        // ends in the catch below.
                        JsonPositionedElement nsElement = property.Value.EnumerateArray()[0];
                        ns = FSharpOption<QualifiedName>.Some(Vallavan.Syntax.PrismPath.PrismPathNameParser.ParseQualifiedName(nsElement.GetProperty("Name").GetString()));
                        objects = nsElement;
                    }
                }
                // The parser is built after the namespace scan, over the element that holds the
                // objects, so it sees the same element that the loop below enumerates.
                var parser = new JsonSymbolObjectAstParser(logger, fs.Path.Name, objects);
                FSharpList<AlObject> bodies = FSharpList<AlObject>.Empty;
                foreach (JsonPositionedProperty property in objects.EnumerateObject())
                {
                    FSharpValueOption<ObjectType> type = Typex_Json_Al.ParseObjectType(property.Name.AsSpan());
                    if (type.IsNone)
                    {
                        // Keys that do not parse as an object type are skipped without a warning.
                        continue;
                    }
                    foreach (JsonPositionedElement element in property.Value.EnumerateArray())
                    {
                        FSharpValueOption<AlObject> parsed = ParseSymbolObject(parser, type.Item, element);
                        if (parsed.IsSome)
                        {
                            // Cons prepends, so the list is built in reverse order and restored to
                            // file order by the Reverse after the loops.
                            bodies = FSharpList<AlObject>.Cons(parsed.Item, bodies);
                        }
                    }
                }
                bodies = ListModule.Reverse(bodies);
                FSharpList<AlObjectInfo> infos = ListModule.Map<AlObject, AlObjectInfo>(new AlObjectInfoMapper(fs), bodies);
                // The namespace is passed both as a qualified name and as a NamespaceName, and
                // both are absent when the file has none. The remaining lists are passed empty.
                var info = new CompilationUnitInfo(fs, infos, ns, ns != null ? FSharpOption<NamespaceName>.Some(NamespaceName.Of(ns.Value)) : null,
                    FSharpList<QualifiedName>.Empty, moduleId, FSharpList<CompilerDirective>.Empty, FSharpList<SkippedCode>.Empty);
                return new ParsedCompilationUnitFile(
                    new CompilationUnitFile(fs, moduleId, CompilationUnitType.SymbolReferenceObject, FSharpResult<CompilationUnitInfo, Exception>.NewOk(info)),
                    bodies);
            }
            catch (Exception ex)
            {
                // The failure is logged with the file name and kept as the unit's Error result, so
                // the exception is not rethrown.
                logger.Warning(ex, "Could not read the symbol object file {file}.", fs.Path.Name);
                return new ParsedCompilationUnitFile(
                    new CompilationUnitFile(fs, moduleId, CompilationUnitType.SymbolReferenceObject, FSharpResult<CompilationUnitInfo, Exception>.NewError(ex)),
                    FSharpList<AlObject>.Empty);
            }
        }

        /// <summary>
        /// Dispatches on the object type to the matching parser method. Any type without a branch
        /// yields ValueNone, and the caller drops its elements.
        /// </summary>
        private static FSharpValueOption<AlObject> ParseSymbolObject(JsonSymbolObjectAstParser parser, ObjectType type, JsonPositionedElement element) => type switch
        {
            ObjectType.Codeunit => parser.ParseCodeunit(element),
            ObjectType.Interface => parser.ParseInterface(element),
            ObjectType.Table => parser.ParseTable(element),
            ObjectType.TableExtension => parser.ParseTableExtension(element),
            ObjectType.Page => parser.ParsePage(element),
            ObjectType.PageExtension => parser.ParsePageExtension(element),
            ObjectType.PageCustomization => parser.ParsePageCustomization(element),
            ObjectType.Report => parser.ParseReport(element),
            ObjectType.ReportExtension => parser.ParseReportExtension(element),
            ObjectType.Query => parser.ParseQuery(element),
            ObjectType.XmlPort => parser.ParseXmlPort(element),
            ObjectType.Profile => parser.ParseProfile(element),
            ObjectType.ProfileExtension => parser.ParseProfileExtension(element),
            ObjectType.PermissionSet => parser.ParsePermissionSet(element),
            ObjectType.PermissionSetExtension => parser.ParsePermissionSetExtension(element),
            ObjectType.ControlAddIn => parser.ParseControlAddIn(element),
            ObjectType.Enum => parser.ParseEnumType(element),
            ObjectType.EnumExtension => parser.ParseEnumExtensionType(element),
            ObjectType.DotNet => parser.ParseDotNet(element),
            _ => FSharpValueOption<AlObject>.ValueNone,
        };
    }
}
