/*
 * Turns one source file into a ParsedCompilationUnitFile. defaultParser classifies the file by its
 * path, sends AL source to ParseCompilationUnit, sends other unit types to parseAlResourceFile,
 * and throws for unrecognised and symbol-reference files. ParseCompilationUnit parses the text
 * under the module's preprocessor symbols and compiler directives. It returns a parse failure as
 * an Error result rather than throwing. On success the result is Ok and holds per-object summaries
 * tagged with the file stamp, alongside the parsed objects themselves.
 */
using System;
using System.IO;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;
using Serilog;
using Vallavan.ALParser;
using Vallavan.ALParser.Common;
using Vallavan.Syntax;

namespace Vallavan.Workspace
{
    public static partial class CompilationUnitParsers
    {
        public static ParsedCompilationUnitFile defaultParser(
            ILogger logger,
            SourceFileInfo srcFileInfo,
            FSharpSet<PreprocessorSymbol> moduleSymbols,
            FSharpList<CompilerDirective> compilerDirectives)
        {
            var fs = srcFileInfo.FileStamp;
            var moduleId = srcFileInfo.ModuleId;
            // The unit type comes only from the file path, so a misnamed file is classified by its
            // name rather than its contents.
            var unitType = Typex_WorkspaceFile.TryGetCompilationUnitType(srcFileInfo.FileStamp.Path);

            if (unitType.IsNone)
            {
                throw new Exception("Expected a compilation unit file.");
            }

            if (unitType.Item.IsAlSource)
            {
                return ParseCompilationUnit(srcFileInfo, moduleSymbols, compilerDirectives, fs, moduleId, null);
            }
            if (unitType.Item.IsSymbolReference)
            {
                throw new Exception("Symbol reference file is not supported as a compilation unit parse input.");
            }
            // Any recognised type that is neither AL source nor a symbol reference is treated as a
            // resource file.
            return parseAlResourceFile(logger, srcFileInfo, null);
        }

        internal static ParsedCompilationUnitFile ParseCompilationUnit(
            SourceFileInfo srcFileInfo,
            FSharpSet<PreprocessorSymbol> moduleSymbols,
            FSharpList<CompilerDirective> compilerDirectives,
            FileStamp fs,
            Guid moduleId,
            Unit unitVar)
        {
            string fileName = srcFileInfo.FileStamp.Path.Name;
            int textDocumentVersion = srcFileInfo.Version;

            // The parse state carries the document version together with the module-level symbols
            // and directives, so conditional code is resolved the same way for every file in the
            // module.
            var parseState = ParserHelper.AlParseState.ObjectConditionalState(
                srcFileInfo.Version,
                moduleSymbols,
                compilerDirectives);

            var parseResult = AlParser.Parse(
                srcFileInfo.Source.ReadText(),
                FSharpOption<string>.Some(fileName),
                FSharpOption<int>.Some(textDocumentVersion),
                parseState);

            ParseResult.Failure failureParseResult;
            IParseError parseError;
            Exception exception;
            if (parseResult is ParseResult.Success)
            {
                // Do nothing in this case.
            }
            else
            {
                // The single parse error is wrapped in a one-element list so that it fits
                // AlParseException's list-based constructor.
                failureParseResult = (ParseResult.Failure)parseResult;
                parseError = failureParseResult.Item;
                exception = new AlParseException(FSharpList<IParseError>.Cons(parseError, FSharpList<IParseError>.Empty));
                // A failed parse still yields a CompilationUnitFile of type AlSource, with an
                // Error result and no objects, so callers keep a record of the file.
                return new ParsedCompilationUnitFile(
                    new CompilationUnitFile(
                        fs,
                        moduleId,
                        CompilationUnitType.AlSource,
                        FSharpResult<CompilationUnitInfo, Exception>.NewError(exception)),
                    FSharpList<AlObject>.Empty);
            }

            ParseResult.Success successParseResult = (ParseResult.Success)parseResult;
            Vallavan.Syntax.ParsedCompilationUnit parsedCompilationUnit = successParseResult.Item;

            FSharpList<AlObjectInfo> objects = ListModule.Map<AlObject, AlObjectInfo>(
                new AlObjectInfoMapper(fs),
                parsedCompilationUnit.Objects);

            // When the parsed namespace is null, the option is passed as null, which is F#'s
            // representation of None.
            var ns = new CompilationUnitInfo(
                fs,
                objects,
                parsedCompilationUnit.Namespace,
                parsedCompilationUnit.Namespace != null
                    ? FSharpOption<NamespaceName>.Some(NamespaceName.Of(parsedCompilationUnit.Namespace.Value))
                    : null,
                parsedCompilationUnit.Usings,
                moduleId,
                parsedCompilationUnit.CompilerDirectives,
                parsedCompilationUnit.SkippedCode);

            // Both the summaries inside the Ok result and the full parsed objects are returned, so
            // callers get each view without reparsing.
            return new ParsedCompilationUnitFile(
                new CompilationUnitFile(
                    fs,
                    moduleId,
                    CompilationUnitType.AlSource,
                    FSharpResult<CompilationUnitInfo, Exception>.NewOk(ns)),
                parsedCompilationUnit.Objects);
        }

        /// <summary>
        /// This is an FSharpFunc subclass so it can be passed directly to ListModule.Map; it
        /// captures the file stamp so that each object summary records its source file.
        /// </summary>
        internal sealed class AlObjectInfoMapper : FSharpFunc<AlObject, AlObjectInfo>
        {
            public FileStamp fs;

            internal AlObjectInfoMapper(FileStamp fs)
            {
                this.fs = fs;
            }

            public override AlObjectInfo Invoke(AlObject no) =>
                Typex_WorkspaceFile.ToObjectInfo(no, fs);
        }
    }
}
