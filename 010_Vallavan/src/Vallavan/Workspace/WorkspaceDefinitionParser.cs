/*
 * Reads a workspace definition JSON file into a WorkspaceDefinitionFile and builds a file provider
 * from it, using F# async workflows written in C#. ParseWorkspaceDefinitionFileAsync wraps a
 * physical path in a read-access file accessor and passes it to ParseAsync. ParseAsync reads the
 * text, parses it with comments and trailing commas allowed, and maps the root element through
 * ParseJsonRootElement while the JsonDocument is still open. Failures while mapping folders and
 * settings are kept as an Error result, not thrown. The two outer helpers either reduce that
 * result to an option or rethrow its exception.
 */
namespace Vallavan.Workspace;

using System;
using System.Runtime.ExceptionServices;
using System.Text.Json;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Serilog;
using Vallavan.Basis;
using Vallavan.Basis.Json;
using Vallavan.FileSystem;

public static partial class WorkspaceDefinitionParser
{
    internal static WorkspaceDefinitionFile ParseJsonRootElement(JsonElement workspaceJson, FileStamp filestamp)
    {
        // Each folder's path is combined with the directory that holds the workspace file, so
        // relative folder entries resolve against that file's location.
        FilePath currentDirectoryPath = filestamp.Path.Parent;

        FSharpFunc<JsonElement, WorkspaceFolder> folderFromJson =
            FSharpFunc<JsonElement, WorkspaceFolder>.FromConverter(elem =>
            {
                FSharpValueOption<string> nameOpt = Typex_Json.TryGetStringField(elem, "name");
                // A folder without a "name" field gets a null name rather than failing.
                string name = nameOpt.IsSome ? nameOpt.Item : null;
                // A missing "path" field makes Value throw; this happens inside the try below, so
                // the whole result becomes an Error.
                string path = Typex_Json.TryGetStringField(elem, "path").Value;

                return new WorkspaceFolder(name, path, currentDirectoryPath.Combine(path));
            });

        FSharpResult<WorkspaceDefinition, Exception> result;
        try
        {
            FilePath workspacePath = filestamp.Path;
            FSharpList<WorkspaceFolder> folders =
                SeqModule.ToList(Typex_Json.MapArrayField(workspaceJson, "folders", folderFromJson));
            FSharpValueOption<JsonElement> settingsJsonOpt = Typex_Json.TryGetField(workspaceJson, "settings");

            FSharpOption<AlPackageCachePathSetting> packagesPath =
                settingsJsonOpt.IsSome ? VsCodeSettingsSerializer.parsePaths(settingsJsonOpt.Item) : null;

            result = FSharpResult<WorkspaceDefinition, Exception>.NewOk(
                new WorkspaceDefinition(workspacePath, folders, packagesPath));
        }
        catch (Exception e)
        {
            // The filestamp is still returned with the Error, so callers know which file failed.
            result = FSharpResult<WorkspaceDefinition, Exception>.NewError(e);
        }

        return new WorkspaceDefinitionFile(filestamp, result);
    }

    public static FSharpAsync<WorkspaceDefinitionFile> ParseAsync(SourceFileInfo sourceFileInfo)
    {
        FSharpAsyncBuilder async = ExtraTopLevelOperators.DefaultAsyncBuilder;

        // Delay postpones building options and starting the read until the async is run, so each
        // run reads the file again.
        return async.Delay(FSharpFunc<Unit, FSharpAsync<WorkspaceDefinitionFile>>.FromConverter(_ =>
        {
            JsonDocumentOptions options = new JsonDocumentOptions
            {
                CommentHandling = JsonCommentHandling.Skip,
                AllowTrailingCommas = true
            };

            FSharpAsync<string> readText = sourceFileInfo.source.ReadTextAsync();

            return async.Bind(readText, FSharpFunc<string, FSharpAsync<WorkspaceDefinitionFile>>.FromConverter(jsonText =>
            {
                // Exceptions from JsonDocument.Parse are not caught here; they fault the async
                // instead of becoming an Error result.
                JsonDocument document = JsonDocument.Parse(jsonText, options);

                // Using disposes the document once the mapping returns; the JsonElement is only
                // valid while the document is alive, so all reading must finish inside this
                // callback.
                return async.Using(document, FSharpFunc<JsonDocument, FSharpAsync<WorkspaceDefinitionFile>>.FromConverter(doc =>
                    async.Return(ParseJsonRootElement(doc.RootElement, sourceFileInfo.stamp))));
            }));
        }));
    }

    public static FSharpAsync<WorkspaceDefinitionFile> ParseWorkspaceDefinitionFileAsync(FilePath physicalPath)
    {
        FSharpAsyncBuilder async = ExtraTopLevelOperators.DefaultAsyncBuilder;

        return async.Delay(FSharpFunc<Unit, FSharpAsync<WorkspaceDefinitionFile>>.FromConverter(_ =>
        {
            // Read access is granted only for this file's name.
            IAccessControlToken accessToken = AccessControlToken.ReadAccessTo(physicalPath.Name);
            IFileAccessor fileAccessor = new PhysicalFileAccessor(physicalPath, accessToken);

            return ParseAsync(new SourceFileInfo(
                FileStamp.FromPhysical(physicalPath),
                Source.NewAccess(fileAccessor),
                0,
                FSharpValueOption<SymbolRef>.ValueNone,
                Guid.Empty));
        }));
    }

    public static FSharpAsync<FSharpOption<WorkspaceDefinition>> ParseWorkspaceDefinitionAsync(FilePath physicalPath)
    {
        FSharpAsyncBuilder async = ExtraTopLevelOperators.DefaultAsyncBuilder;

        return async.Delay(FSharpFunc<Unit, FSharpAsync<FSharpOption<WorkspaceDefinition>>>.FromConverter(_ =>
            async.Bind(
                ParseWorkspaceDefinitionFileAsync(physicalPath),
                FSharpFunc<WorkspaceDefinitionFile, FSharpAsync<FSharpOption<WorkspaceDefinition>>>.FromConverter(result =>
                {
                    FSharpOption<WorkspaceDefinition> value =
                        result.result.IsOk ? FSharpOption<WorkspaceDefinition>.Some(result.result.ResultValue) : null;

                    return async.Return(value);
                }))));
    }

    public static FSharpAsync<IFileProvider> CreateWorkspaceFileProviderAsync(FilePath physicalPath, Strictness strictness, IAccessControlToken accessToken, Synchronicity loading, ILogger logger)
    {
        FSharpAsyncBuilder async = ExtraTopLevelOperators.DefaultAsyncBuilder;

        return async.Delay(FSharpFunc<Unit, FSharpAsync<IFileProvider>>.FromConverter(_ =>
            async.Bind(
                ParseWorkspaceDefinitionFileAsync(physicalPath),
                FSharpFunc<WorkspaceDefinitionFile, FSharpAsync<IFileProvider>>.FromConverter(workspaceDefFile =>
                {
                    FSharpResult<WorkspaceDefinition, Exception> result = workspaceDefFile.result;
                    if (result.IsError)
                    {
                        // ExceptionDispatchInfo.Throw rethrows the stored exception with its
                        // original stack trace, faulting the returned async.
                        ExceptionDispatchInfo.Throw(result.ErrorValue);
                    }

                    WorkspaceDefinition workspaceDefinition = result.ResultValue;

                    IFileProvider workspaceFileProvider =
                        Typex_WorkspaceDefintion.CreateWorkspaceProvider(workspaceDefinition, strictness, accessToken, loading, logger);

                    return async.Return(workspaceFileProvider);
                }))));
    }
}
