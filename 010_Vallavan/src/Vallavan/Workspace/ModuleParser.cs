/*
 * Turns a module manifest file into a ModuleFile by hand-building F# async workflows from Delay,
 * Bind, TryWith and Using instead of computation expressions. parseAsync is the entry point: it
 * opens a trace span, runs parseFileAsync, adds a system dependency to every module except the
 * system module, and turns exceptions into an error result instead of rethrowing them.
 * parseFileAsync chooses a parser by file extension. JSON manifests are parsed together with any
 * directory app-props file found in scope of the source's physical directory. XML manifests get an
 * empty provenance map.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Text.Json;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using PackageCacheAsync;
using Vallavan.Basis;
using Vallavan.FileSystem;

namespace Vallavan.Workspace
{
	[RequireQualifiedAccess]
	public static partial class ModuleParser
	{
		internal static ATrace trace => ParserServices.Trace;

		/// <summary>
		/// Only directoryAppPropsFileAsync reads through this cache; parseFileAsync calls
		/// DirectoryAppPropsJsonParser directly and bypasses it.
		/// </summary>
		internal static FileParserCache<DirectoryAppPropsFile> fileParserCache => ParserServices.DirectoryAppPropsFileCache;

		/// <summary>
		/// Adapts a parameterless delegate to the unit-to-result F# function that Delay and Using
		/// expect; the unit argument is discarded.
		/// </summary>
		private static FSharpFunc<Unit, TResult> FuncFromFunc<TResult>(Func<TResult> body)
		{
			return FSharpFunc<Unit, TResult>.FromConverter(_ => body());
		}

		private static FSharpFunc<T, TResult> FuncFromFunc<T, TResult>(Func<T, TResult> body)
		{
			return FSharpFunc<T, TResult>.FromConverter(value => body(value));
		}

		/// <summary>
		/// The body gets the activation context and must end the step itself, here always through
		/// AsyncActivation.Success or AsyncPrimitives.Bind.
		/// </summary>
		private static FSharpAsync<T> MakeAsync<T>(Func<AsyncActivation<T>, AsyncReturn> body)
		{
			return AsyncPrimitives.MakeAsync(FuncFromFunc(body));
		}

		/// <summary>
		/// Walks upward one directory at a time and returns the nearest existing match. For
		/// example, from "/a/b" it checks "/a/b/x", then "/a/x", then "/x". GetDirectoryName
		/// returns null at a root, which ends the loop with null, the F# None.
		/// </summary>
		public static FSharpOption<string> findAncestorFile(string directory, string fileName)
		{
			while (true)
			{
				var searchPath = Path.Combine(directory, fileName);
				if (File.Exists(searchPath))
				{
					return FSharpOption<string>.Some(searchPath);
				}

				var parent = Path.GetDirectoryName(directory);
				if (parent == null)
				{
					return null;
				}

				directory = parent;
			}
		}

		/// <summary>
		/// Delay defers the directory lookup until the async runs, not when it is built. The result
		/// is None when no app-props file is in scope, and otherwise the cached parse wrapped in
		/// Some.
		/// </summary>
		public static FSharpAsync<FSharpOption<DirectoryAppPropsFile>> directoryAppPropsFileAsync(string directory)
		{
			return
				ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(
					FuncFromFunc(
						() =>
						{
							var appPropsFileOption = findDirectoryAppPropsJsonInScope(directory);

							if (appPropsFileOption == null)
							{
								// A null payload is F# None, so this completes at once with "no
								// app-props file".
								return MakeAsync<FSharpOption<DirectoryAppPropsFile>>(
									ctxt => AsyncActivation<FSharpOption<DirectoryAppPropsFile>>.Success(
										ctxt,
										null));
							}
							else
							{
								var appPropsFile = appPropsFileOption.Value;
								FSharpAsync<DirectoryAppPropsFile> computation =
									fileParserCache.GetOrAddAsync(appPropsFile);
								return MakeAsync<FSharpOption<DirectoryAppPropsFile>>(
									ctxt => AsyncPrimitives.Bind(
										ctxt,
										computation,
										FuncFromFunc(
											(DirectoryAppPropsFile result) =>
											{
												FSharpOption<DirectoryAppPropsFile> directoryAppPropsFileResultOption =
													new FSharpOption<DirectoryAppPropsFile>(result);
												return MakeAsync<FSharpOption<DirectoryAppPropsFile>>(
													resultCtxt => AsyncActivation<FSharpOption<DirectoryAppPropsFile>>.Success(
														resultCtxt,
														directoryAppPropsFileResultOption));
											})));
							}
						}));
		}

		public static FSharpAsync<ModuleFile> parseAsync(SourceFileInfo sourceFileInfo)
		{
			return
				ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(
					FuncFromFunc(
						() => ExtraTopLevelOperators.DefaultAsyncBuilder.Using(
							ModuleParser.trace.Debug("parseAsync"),
							FuncFromFunc(
								(Activity span) =>
								{
									// Runs before the TryWith below, so an exception here is not
									// turned into an error ModuleFile.
									Typex_OTel.SetTagSafe(span, "file.name", sourceFileInfo.fileNameAndExtension.Path.Name);
									FSharpAsync<ModuleFile> computation =
										ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(
											FuncFromFunc(
												() =>
												{
													// Wrapping parseFileAsync in Delay matters. That
													// method throws synchronously for unknown extensions
													// and JSON syntax errors, and the Delay moves those
													// throws inside the computation guarded by TryWith.
													FSharpAsync<Tuple<ModuleFileType, Module, ModuleProvenance>> parsedComputation =
														ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(
															FuncFromFunc(() => parseFileAsync(sourceFileInfo)));
													return MakeAsync<ModuleFile>(
														bindCtxt => AsyncPrimitives.Bind(
															bindCtxt,
															parsedComputation,
															FuncFromFunc(
																(Tuple<ModuleFileType, Module, ModuleProvenance> parsed) =>
																{
																	var provenance = parsed.Item3;
																	var moduleFormat = parsed.Item1;
																	var module = parsed.Item2;
																	// Every module except the system module itself gets
																	// the system dependency, so the system module never
																	// lists itself as a dependency.
																	var moduleMigrated =
																		module.moduleGuid.Equals(Modules.System.Id)
																			? module
																			: Typex_Module.WithSystemDependency(module);
																	var moduleFile = new ModuleFile(
																		sourceFileInfo.fileNameAndExtension,
																		moduleFormat,
																		FSharpResult<Module, Exception>.NewOk(moduleMigrated),
																		FSharpOption<ModuleProvenance>.Some(provenance));
																	return MakeAsync<ModuleFile>(
																		resultCtxt => AsyncActivation<ModuleFile>.Success(resultCtxt, moduleFile));
																})));
												}));
									// The handler always returns Some, so every exception from
									// parsing is absorbed and the async still succeeds with a
									// ModuleFile carrying an Error result.
									return MakeAsync<ModuleFile>(
										ctxt => AsyncPrimitives.TryWith(
											ctxt,
											computation,
											FuncFromFunc(
												(Exception ex) =>
												{
													Typex_OTel.RecordException(span, ex);
													// The format is guessed from the extension alone.
													// ".json" maps to AppJson, and any other extension
													// maps to NavxManifestXml, including ones
													// parseFileAsync rejected.
													var moduleFormat = sourceFileInfo.fileNameAndExtension.Path.Matches(
														FilePathPattern.HasExtension("json")) switch
														{
															true => ModuleFileType.AppJson,
															false => ModuleFileType.NavxManifestXml
														};
													// Provenance is None on failure, unlike the success
													// path, which always sets Some.
													var moduleFile = new ModuleFile(
														sourceFileInfo.fileNameAndExtension,
														moduleFormat,
														FSharpResult<Module, Exception>.NewError(ex),
														null);
													return FSharpOption<FSharpAsync<ModuleFile>>.Some(
														MakeAsync<ModuleFile>(
															errorCtxt => AsyncActivation<ModuleFile>.Success(errorCtxt, moduleFile)));
												})));
								}))));
		}

		/// <summary>
		/// The branch is chosen by extension: ".json" goes to AppJsonParser and ".xml" to
		/// NavxManifestXmlParser, and anything else throws.
		/// </summary>
		private static FSharpAsync<Tuple<ModuleFileType, Module, ModuleProvenance>> parseFileAsync(
			SourceFileInfo sourceFileInfo)
		{
			if (sourceFileInfo.fileNameAndExtension.Path.Matches(FilePathPattern.HasExtension("json")))
			{
				// Comments and trailing commas are accepted so hand-edited manifests still parse.
				JsonDocumentOptions jsonDocumentOptions = new JsonDocumentOptions
				{
					CommentHandling = JsonCommentHandling.Skip,
					AllowTrailingCommas = true
				};
				// Reads and parses synchronously at call time, unlike the XML branch, which reads
				// the content asynchronously.
				var json = JsonDocument.Parse(sourceFileInfo.fileContent.ReadText(), jsonDocumentOptions);
				// Using disposes the JsonDocument when the workflow ends, after AppJsonParser has
				// read RootElement. A RootElement cannot be used once its document is disposed.
				return
					ExtraTopLevelOperators.DefaultAsyncBuilder.Using(
						json,
						FuncFromFunc(
							(JsonDocument document) =>
							{
								FSharpAsync<FSharpOption<DirectoryAppPropsFile>> computation =
									ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(
										FuncFromFunc(
											() =>
											{
												// A source without a physical path skips the
												// app-props lookup, and the manifest is parsed with
												// None.
												var fileOption = sourceFileInfo.fileNameAndExtension.PhysicalPath;
												if (fileOption == null)
												{
													return MakeAsync<FSharpOption<DirectoryAppPropsFile>>(
														noneCtxt => AsyncActivation<FSharpOption<DirectoryAppPropsFile>>.Success(
															noneCtxt,
															null));
												}
												else
												{
													var fileName = fileOption.Value;
													// The search starts at the manifest file's parent
													// directory.
													FSharpOption<string> option = findDirectoryAppPropsJsonInScope(fileName.Parent.Name);
													if (option == null)
													{
														return MakeAsync<FSharpOption<DirectoryAppPropsFile>>(
															noneCtxt => AsyncActivation<FSharpOption<DirectoryAppPropsFile>>.Success(
																noneCtxt,
																null));
													}
													else
													{
														var appPropsFilePath = option.Value;
														var appPropsFile =
															FilePath.New(new[] { appPropsFilePath });
														// Parsed fresh on each call rather than through
														// fileParserCache.
														FSharpAsync<DirectoryAppPropsFile> appPropsComputation =
															DirectoryAppPropsJsonParser.parseFileAsync(appPropsFile);
														return MakeAsync<FSharpOption<DirectoryAppPropsFile>>(
															bindCtxt => AsyncPrimitives.Bind(
																bindCtxt,
																appPropsComputation,
																FuncFromFunc(
																	(DirectoryAppPropsFile result) =>
																	{
																		FSharpOption<DirectoryAppPropsFile>
																			directoryAppPropsFileResultOption =
																				new FSharpOption<DirectoryAppPropsFile
																				>(result);
																		return MakeAsync<FSharpOption<DirectoryAppPropsFile>>(
																			resultCtxt => AsyncActivation<FSharpOption<DirectoryAppPropsFile>>.Success(
																				resultCtxt,
																				directoryAppPropsFileResultOption));
																	})));
													}
												}
											}));
								return MakeAsync<Tuple<ModuleFileType, Module, ModuleProvenance>>(
									ctxt => AsyncPrimitives.Bind(
										ctxt,
										computation,
										FuncFromFunc(
											(FSharpOption<DirectoryAppPropsFile> directoryAppPropsFile) =>
											{
												// The parser returns the module and its provenance
												// together, and both are repackaged with the AppJson
												// format tag.
												Tuple<Module, ModuleProvenance> moduleResultTupleEx =
													AppJsonParser.parse(document.RootElement, directoryAppPropsFile);
												Tuple<ModuleFileType, Module, ModuleProvenance> value =
													new Tuple<ModuleFileType, Module, ModuleProvenance>(
														ModuleFileType.AppJson, moduleResultTupleEx.Item1, moduleResultTupleEx.Item2);
												return
													MakeAsync<Tuple<ModuleFileType, Module, ModuleProvenance>>(
														valueCtxt => AsyncActivation<Tuple<ModuleFileType, Module, ModuleProvenance>>.Success(
															valueCtxt,
															value));
											})));
							}));
			}
			else if (sourceFileInfo.fileNameAndExtension.Path.Matches(FilePathPattern.HasExtension("xml")))
			{
				var navxmanifestStringComputation = sourceFileInfo.fileContent.ReadTextAsync();
				return
					MakeAsync<Tuple<ModuleFileType, Module, ModuleProvenance>>(
						ctxt => AsyncPrimitives.Bind(
							ctxt,
							navxmanifestStringComputation,
							FuncFromFunc(
								(string navxmanifestString) =>
								{
									var computation = NavxManifestXmlParser.parseAsync(navxmanifestString);
									return
										MakeAsync<Tuple<ModuleFileType, Module, ModuleProvenance>>(
											bindCtxt => AsyncPrimitives.Bind(
												bindCtxt,
												computation,
												FuncFromFunc(
													(Module xmlModule) =>
													{
														// Nothing records where XML properties came from, so
														// provenance is an empty map.
														var value = new Tuple<ModuleFileType, Module, ModuleProvenance>(
															ModuleFileType.NavxManifestXml,
															xmlModule,
															new ModuleProvenance(MapModule.Empty<AppProperty, ProvenanceNode>()));
														return MakeAsync<Tuple<ModuleFileType, Module, ModuleProvenance>>(
															valueCtxt => AsyncActivation<Tuple<ModuleFileType, Module, ModuleProvenance>>.Success(
																valueCtxt,
																value));
													})));
								})));
			}
			else
			{
				// Thrown synchronously, but parseAsync calls this inside Delay, so it becomes an
				// error ModuleFile there.
				throw new Exception("Could not recognize file format");
			}
		}

		/// <summary>
		/// Exposes the app-props parser as an F# function from a path string to an async parse,
		/// with a single shared Instance.
		/// </summary>
		internal sealed class DirectoryAppPropsFileLoader : FSharpFunc<string, FSharpAsync<DirectoryAppPropsFile>>
		{
			internal static readonly DirectoryAppPropsFileLoader Instance = new DirectoryAppPropsFileLoader();

			internal DirectoryAppPropsFileLoader()
			{
			}

			public override FSharpAsync<DirectoryAppPropsFile> Invoke(string fileName)
			{
				// Wraps the plain string in a one-segment FilePath before parsing.
				return DirectoryAppPropsJsonParser.parseFileAsync(FilePath.New(new[] { fileName }));
			}
		}
	}
}
