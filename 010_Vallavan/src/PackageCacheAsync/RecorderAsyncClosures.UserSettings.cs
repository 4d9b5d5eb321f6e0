/*
 * Writes the user-settings and directory sections of a workspace recording through a shared
 * `WorkspaceRecorder`, using F# async closures that run one after another.
 * `WriteUserSettingsWorkflow` opens a trace activity and nests a `UserSettings` element. Inside
 * that element, the settings file is read, redacted if needed and written, and then the package
 * cache paths are added. A failure anywhere in that body is written as an `error` attribute and
 * does not stop the recording. `RecordDirectoryWorkflow` follows the same pattern for a
 * `Directory` element, writing the folder's path and its optional user settings before the scan
 * step. Every closure writes into the element the recorder currently has open, so the order of the
 * calls decides the shape of the output.
 */
namespace PackageCacheAsync
{
    using System;
    using System.Globalization;
    using Microsoft.FSharp.Core;
    using Microsoft.FSharp.Collections;
    using Microsoft.FSharp.Control;
    using System.IO;
    using Vallavan.Workspace.Recorder;
    using Vallavan.FileSystem;
    using System.Diagnostics;
    using Vallavan.Workspace;
    internal static partial class RecorderAsyncClosures
    {
        internal sealed partial class DeferredUnitAsyncFunc : FSharpFunc<Unit, FSharpAsync<Unit>>
        {
            /// <summary>
            /// Ignores its unit argument and wraps the shared `SucceedWriteActivation` step in a
            /// new async, so the same continuation can be reused after any bind.
            /// </summary>
            public override FSharpAsync<Unit> Invoke(Unit _arg21)
            {
                return AsyncPrimitives.MakeAsync(RecorderAsyncClosures.SucceedWriteActivation.Instance);
            }

            /// <summary>
            /// The closure holds no state, so one shared instance serves every bind.
            /// </summary>
            internal static readonly RecorderAsyncClosures.DeferredUnitAsyncFunc Instance = new RecorderAsyncClosures.DeferredUnitAsyncFunc();
        }

        /// <summary>
        /// An async step that runs `computation` first and then continues with
        /// `DeferredUnitAsyncFunc`, discarding the unit result in between.
        /// </summary>
        [global::System.Serializable]
        internal sealed class AsyncBindToDeferred : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpAsync<Unit> computation;

            [DebuggerNonUserCode]
            internal AsyncBindToDeferred(FSharpAsync<Unit> computation)
            {
                this.computation = computation;
            }

            /// <summary>
            /// `Bind` starts `computation` under the caller's activation context and hands its unit
            /// result to the shared continuation.
            /// </summary>
            public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
            {
                return AsyncPrimitives.Bind(ctxt, this.computation, RecorderAsyncClosures.DeferredUnitAsyncFunc.Instance);
            }
        }

        [global::System.Serializable]
        internal sealed partial class FileRedactionWriter : FSharpFunc<Unit, Unit>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public WorkspaceRecorder @this;

            public WorkspaceRecorderRedaction.FileRedactionResult fileResult;

            [DebuggerNonUserCode]
            internal FileRedactionWriter(WorkspaceRecorder @this, WorkspaceRecorderRedaction.FileRedactionResult fileResult)
            {
                this.@this = @this;
                this.fileResult = fileResult;
            }

            /// <summary>
            /// Fills the attributes and child elements of a file's redaction element: first the
            /// file name, then the event count, then one `Event` child per redaction event, in list
            /// order.
            /// </summary>
            public override Unit Invoke(Unit unitVar0)
            {
                this.@this.writeAttr("path", this.fileResult.fileName);
                WorkspaceRecorder recorder = this.@this;
                FSharpList<WorkspaceRecorderRedaction.RedactionEvent> result = this.fileResult.events;
                // The count is written before any child is produced and is formatted with the
                // invariant culture, so it never gets culture-specific digits or separators; for
                // example, three events give `events="3"` followed by three `Event` elements.
                recorder.writeAttr("events", result.Length.ToString(null, CultureInfo.InvariantCulture));
                FSharpList<WorkspaceRecorderRedaction.RedactionEvent> fSharpList = result;
                // An F# list ends in an empty node whose `TailOrNull` is null. The loop therefore
                // visits each non-empty node exactly once, and an empty event list writes only the
                // two attributes.
                FSharpList<WorkspaceRecorderRedaction.RedactionEvent> tailOrNull = fSharpList.TailOrNull;
                while (tailOrNull != null)
                {
                    WorkspaceRecorderRedaction.RedactionEvent headOrDefault = fSharpList.HeadOrDefault;
                    this.@this.writeElement("Event", new RecorderAsyncClosures.RedactionEventWriter(this.@this, headOrDefault));
                    fSharpList = tailOrNull;
                    tailOrNull = fSharpList.TailOrNull;
                }

                // `null` is how F# unit is represented, so this means "done, no value".
                return null;
            }
        }

        [global::System.Serializable]
        internal sealed partial class RedactionEventWriter : FSharpFunc<Unit, Unit>
        {
            [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
            public WorkspaceRecorder @this;

            public WorkspaceRecorderRedaction.RedactionEvent ev;

            /// <summary>
            /// Writes one redaction event as attributes of the currently open `Event` element.
            /// </summary>
            public override Unit Invoke(Unit unitVar0)
            {
                this.@this.writeAttr("path", this.ev.path);
                this.@this.writeAttr("rule", this.ev.rule);
                WorkspaceRecorder recorder = this.@this;
                // Like the event count, the original length is formatted with the invariant
                // culture.
                recorder.writeAttr("lengthBefore", this.ev.lengthBefore.ToString(null, CultureInfo.InvariantCulture));
                // `dropped` appears only when it is true; a kept event simply has no `dropped`
                // attribute, so readers must treat a missing attribute as false.
                if (this.ev.dropped)
                {
                    this.@this.writeAttr("dropped", "true");
                    return null;
                }

                return null;
            }
        }

        [global::System.Serializable]
        internal sealed partial class WriteUserSettingsWorkflow : FSharpFunc<Unit, FSharpAsync<Unit>>
        {
            [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
            public WorkspaceRecorder @this;

            public VsCodeSettings settings;

            /// <summary>
            /// Entry point of the user-settings write. It is built as a function of unit so that
            /// nothing runs, and no activity is started, until the workflow is invoked.
            /// </summary>
            public override FSharpAsync<Unit> Invoke(Unit unitVar)
            {
                Activity activity = WorkspaceRecorder.trace.Info("WriteUserSettingsAsync");
                // `Using` disposes the trace activity when the nested workflow ends, whether it
                // completes, fails or is cancelled. The activity therefore spans the whole
                // `UserSettings` element.
                return ExtraTopLevelOperators.DefaultAsyncBuilder.Using<Activity, Unit>(activity, new RecorderAsyncClosures.UserSettingsElementWorkflow(this.@this, this.settings));
            }
        }

        /// <summary>
        /// An async step that immediately completes with unit.
        /// </summary>
        [global::System.Serializable]
        internal sealed class ReturnUnitAsync : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
        {
            [DebuggerNonUserCode]
            internal ReturnUnitAsync()
            {
            }

            public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
            {
                // `Success` reports the result to the activation's continuation; `null` is the
                // unit value.
                return AsyncActivation<Unit>.Success(ctxt, null);
            }

            internal static readonly RecorderAsyncClosures.ReturnUnitAsync Instance = new RecorderAsyncClosures.ReturnUnitAsync();
        }

        /// <summary>
        /// A continuation that ignores its argument and returns an async that just succeeds with
        /// unit.
        /// </summary>
        [global::System.Serializable]
        internal sealed class ReturnUnitAsyncFunc : FSharpFunc<Unit, FSharpAsync<Unit>>
        {
            [DebuggerNonUserCode]
            internal ReturnUnitAsyncFunc()
            {
            }

            public override FSharpAsync<Unit> Invoke(Unit _arg26)
            {
                return AsyncPrimitives.MakeAsync(RecorderAsyncClosures.ReturnUnitAsync.Instance);
            }

            /// <summary>
            /// The closure is stateless, so one instance is shared.
            /// </summary>
            internal static readonly RecorderAsyncClosures.ReturnUnitAsyncFunc Instance = new RecorderAsyncClosures.ReturnUnitAsyncFunc();
        }

        /// <summary>
        /// Runs `computation` and then finishes with unit, which makes a wrapped computation usable
        /// as a plain unit async.
        /// </summary>
        [global::System.Serializable]
        internal sealed class BindUnitAsyncStep : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
        {
            [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
            public FSharpAsync<Unit> computation;

            [DebuggerNonUserCode]
            internal BindUnitAsyncStep(FSharpAsync<Unit> computation)
            {
                this.computation = computation;
            }

            public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
            {
                // The continuation has nothing to do after `computation`, so the step completes as
                // soon as `computation` does.
                return AsyncPrimitives.Bind(ctxt, this.computation, RecorderAsyncClosures.ReturnUnitAsyncFunc.Instance);
            }
        }

        [global::System.Serializable]
        internal sealed partial class UserSettingsElementWorkflow : FSharpFunc<Activity, FSharpAsync<Unit>>
        {
            [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
            public WorkspaceRecorder @this;

            public VsCodeSettings settings;

            /// <summary>
            /// The activity argument is unused here; it exists only so `Using` can dispose it.
            /// </summary>
            public override FSharpAsync<Unit> Invoke(Activity _arg23)
            {
                // `Delay` postpones building the body until `writeElementAsync` runs it. As a
                // result, reading the settings file and writing its attributes happen inside the
                // open `UserSettings` element, not before it.
                FSharpAsync<Unit> computation = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(new RecorderAsyncClosures.WriteUserSettingsBody(this.@this, this.settings));
                FSharpAsync<Unit> computation2 = this.@this.writeElementAsync("UserSettings", computation);
                // The element computation is wrapped in a bind step so that this workflow
                // completes once the whole element has been written.
                return AsyncPrimitives.MakeAsync(new RecorderAsyncClosures.BindUnitAsyncStep(computation2));
            }
        }

        [global::System.Serializable]
        internal sealed partial class WriteErrorHandler : FSharpFunc<Exception, FSharpOption<FSharpAsync<Unit>>>
        {
            [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
            public WorkspaceRecorder @this;

            /// <summary>
            /// Handles any exception raised while reading, redacting or writing the settings. The
            /// message is recorded as an `error` attribute on whatever element is open at that
            /// moment.
            /// </summary>
            public override FSharpOption<FSharpAsync<Unit>> Invoke(Exception x)
            {
                this.@this.writeAttr("error", x.Message);
                // Returning `Some` with the empty computation marks the exception as handled. The
                // `UserSettings` element then closes normally, and the enclosing directory
                // recording goes on instead of failing.
                return FSharpOption<FSharpAsync<Unit>>.Some(ExtraTopLevelOperators.DefaultAsyncBuilder.Zero());
            }
        }

        [global::System.Serializable]
        internal sealed partial class TryWithRecorderErrors : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
        {
            [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
            public WorkspaceRecorder @this;

            [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
            public FSharpAsync<Unit> computation;

            public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
            {
                // `TryWith` runs `computation` and routes any exception it raises to
                // `WriteErrorHandler`, which decides whether the exception is handled.
                return AsyncPrimitives.TryWith(ctxt, this.computation, new RecorderAsyncClosures.WriteErrorHandler(this.@this));
            }
        }

        [global::System.Serializable]
        internal sealed partial class WriteUserSettingsBody : FSharpFunc<Unit, FSharpAsync<Unit>>
        {
            [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
            public WorkspaceRecorder @this;

            public VsCodeSettings settings;

            public override FSharpAsync<Unit> Invoke(Unit unitVar)
            {
                // The file read is delayed, so it starts only when the try-with runs it.
                // Exceptions thrown while the read is being set up are therefore also caught by
                // the handler.
                FSharpAsync<Unit> computation = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(new RecorderAsyncClosures.ReadUserSettingsFile(this.@this, this.settings));
                return AsyncPrimitives.MakeAsync(new RecorderAsyncClosures.TryWithRecorderErrors(this.@this, computation));
            }
        }

        [global::System.Serializable]
        internal sealed partial class ReadUserSettingsFile : FSharpFunc<Unit, FSharpAsync<Unit>>
        {
            [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
            public WorkspaceRecorder @this;

            public VsCodeSettings settings;

            public override FSharpAsync<Unit> Invoke(Unit unitVar)
            {
                // The file to record comes from the recorder's options, not from the `settings`
                // value. `settings` is used only later, for the package cache paths.
                FilePath filePath = this.@this.options.UserSettingsPath;
                // `readFileEntryAsync` returns a task, and `AwaitTask` turns it into an async so
                // that the file entry can be bound like any other step. A failed read surfaces in
                // the async and reaches the error handler.
                FSharpAsync<WorkspaceRecorderFileEntry> userSettingsFileEntryAsync = FSharpAsync.AwaitTask(global::Vallavan.Workspace.Recorder.WorkspaceRecorderUtils.readFileEntryAsync(filePath, WorkspaceRecorderFileKind.VsCodeSettings));
                // Binding passes the file entry, once it has been read, to
                // `WriteUserSettingsFileEntry`.
                return AsyncPrimitives.MakeAsync(new RecorderAsyncClosures.BindUserSettingsFileEntry(this.@this, this.settings, userSettingsFileEntryAsync));
            }
        }

        [global::System.Serializable]
        internal sealed partial class WriteUserSettingsFileEntry : FSharpFunc<WorkspaceRecorderFileEntry, FSharpAsync<Unit>>
        {
            [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
            public WorkspaceRecorder @this;

            public VsCodeSettings settings;

            public override FSharpAsync<Unit> Invoke(WorkspaceRecorderFileEntry userSettingsFileEntry)
            {
                // The entry is passed through `applyRedactionIfNeeded` before it is written, so
                // only the returned entry reaches the output.
                WorkspaceRecorderFileEntry workspaceRecorderFileEntry = this.@this.applyRedactionIfNeeded(userSettingsFileEntry);
                this.@this.writeFileEntry(workspaceRecorderFileEntry, false);
                FSharpOption<AlPackageCachePathSetting> cts = this.settings.packageCachePathSetting;
                // A null option is F#'s `None`. When no package cache path setting exists, nothing
                // more is written after the file entry.
                if (cts == null)
                {
                    return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
                }

                AlPackageCachePathSetting value = cts.Value;
                // All configured paths go under a single `AlPackageCachePaths` element, which is
                // written after the file entry.
                this.@this.writeElement("AlPackageCachePaths", new RecorderAsyncClosures.WritePackageCachePaths(this.@this, value));
                return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
            }
        }

        [global::System.Serializable]
        internal sealed partial class BindUserSettingsFileEntry : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
        {
            [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
            public WorkspaceRecorder @this;

            public VsCodeSettings settings;

            [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
            public FSharpAsync<WorkspaceRecorderFileEntry> computation;

            public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
            {
                // Each step is constructed with `@this` and `settings` so that the continuation
                // can reach the recorder and the parsed settings once the entry arrives.
                return AsyncPrimitives.Bind(ctxt, this.computation, new RecorderAsyncClosures.WriteUserSettingsFileEntry(this.@this, this.settings));
            }
        }

        [global::System.Serializable]
        internal sealed partial class WritePackageCachePaths : FSharpFunc<Unit, Unit>
        {
            [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
            public WorkspaceRecorder @this;

            public AlPackageCachePathSetting setting;

            public override Unit Invoke(Unit unitVar0)
            {
                // Writes one `Path` child per configured folder, in list order. An empty list
                // leaves `AlPackageCachePaths` with no children.
                FSharpList<string> value = this.setting.packageFolderPaths;
                FSharpList<string> fSharpList = value;
                // The same `TailOrNull` loop as the event writer: it stops at the empty terminal
                // node, so each stored string is visited once.
                FSharpList<string> tailOrNull = fSharpList.TailOrNull;
                while (tailOrNull != null)
                {
                    string headOrDefault = fSharpList.HeadOrDefault;
                    string path = headOrDefault;
                    this.@this.writeElement("Path", new RecorderAsyncClosures.WritePathElement(this.@this, path));
                    fSharpList = tailOrNull;
                    tailOrNull = fSharpList.TailOrNull;
                }

                return null;
            }
        }

        [global::System.Serializable]
        internal sealed partial class WritePathElement : FSharpFunc<Unit, Unit>
        {
            [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
            public WorkspaceRecorder @this;

            public string path;

            public override Unit Invoke(Unit unitVar0)
            {
                // The folder path is stored in the `name` attribute of its `Path` element.
                this.@this.writeAttr("name", this.path);
                return null;
            }
        }

        /// <summary>
        /// Entry point for recording one directory. Like the user-settings workflow, it starts its
        /// trace activity only when invoked and keeps the activity open for the whole directory
        /// element.
        /// </summary>
        [global::System.Serializable]
        internal sealed class RecordDirectoryWorkflow : FSharpFunc<Unit, FSharpAsync<Unit>>
        {
            public WorkspaceRecorder Recorder;

            public FilePath directoryPath;

            [DebuggerNonUserCode]
            internal RecordDirectoryWorkflow(WorkspaceRecorder recorder, FilePath directoryPath)
            {
                this.Recorder = recorder;
                this.directoryPath = directoryPath;
            }

            public override FSharpAsync<Unit> Invoke(Unit unitVar)
            {
                Activity activity = WorkspaceRecorder.trace.Info("RecordDirectoryAsync");
                // `Using` disposes the `RecordDirectoryAsync` activity once the directory workflow
                // finishes or fails.
                return ExtraTopLevelOperators.DefaultAsyncBuilder.Using<Activity, Unit>(activity, new RecorderAsyncClosures.RecordDirectoryActivity(this.Recorder, this.directoryPath));
            }
        }

        /// <summary>
        /// Starts fetching the user settings and passes both the fetch and the directory to
        /// `ResolveUserSettingsAsync`.
        /// </summary>
        [global::System.Serializable]
        internal sealed class RecordDirectoryActivity : FSharpFunc<Activity, FSharpAsync<Unit>>
        {
            public WorkspaceRecorder Recorder;

            public FilePath directoryPath;

            [DebuggerNonUserCode]
            internal RecordDirectoryActivity(WorkspaceRecorder recorder, FilePath directoryPath)
            {
                this.Recorder = recorder;
                this.directoryPath = directoryPath;
            }

            public override FSharpAsync<Unit> Invoke(Activity _arg27)
            {
                // `getUserSettings` yields an option, so a directory without user settings can
                // still be recorded.
                FSharpAsync<FSharpOption<VsCodeSettings>> settings = this.Recorder.getUserSettings();
                return AsyncPrimitives.MakeAsync(new RecorderAsyncClosures.ResolveUserSettingsAsync(this.Recorder, this.directoryPath, settings));
            }
        }

        /// <summary>
        /// Receives the resolved settings option and writes the `Directory` element with a delayed
        /// body, so all attributes and children land inside that element.
        /// </summary>
        [global::System.Serializable]
        internal sealed class WriteDirectoryElement : FSharpFunc<FSharpOption<VsCodeSettings>, FSharpAsync<Unit>>
        {
            public WorkspaceRecorder Recorder;

            public FilePath directoryPath;

            [DebuggerNonUserCode]
            internal WriteDirectoryElement(WorkspaceRecorder recorder, FilePath directoryPath)
            {
                this.Recorder = recorder;
                this.directoryPath = directoryPath;
            }

            public override FSharpAsync<Unit> Invoke(FSharpOption<VsCodeSettings> userSettings)
            {
                FSharpAsync<Unit> computation = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(new RecorderAsyncClosures.WriteDirectoryBody(this.Recorder, this.directoryPath, userSettings));
                FSharpAsync<Unit> computation2 = this.Recorder.writeElementAsync("Directory", computation);
                // The element computation is passed on to `BindToCopyOutput` together with the
                // recorder.
                return AsyncPrimitives.MakeAsync(new RecorderAsyncClosures.BindToCopyOutput(this.Recorder, computation2));
            }
        }

        [global::System.Serializable]
        internal sealed partial class WriteDirectoryBody : FSharpFunc<Unit, FSharpAsync<Unit>>
        {
            public WorkspaceRecorder Recorder;

            public FilePath directoryPath;

            public FSharpOption<VsCodeSettings> userSettings;

            [DebuggerNonUserCode]
            internal WriteDirectoryBody(WorkspaceRecorder recorder, FilePath directoryPath, FSharpOption<VsCodeSettings> userSettings)
            {
                this.Recorder = recorder;
                this.directoryPath = directoryPath;
                this.userSettings = userSettings;
            }

            public override FSharpAsync<Unit> Invoke(Unit unitVar)
            {
                // The folder's path, then the user settings (when there are any), then the Scan
                // element, the package cache, the redaction report and the file contents.
                this.Recorder.writeAttr("path", this.directoryPath.Name);
                // With no settings (`null` is `None`), an empty async takes the place of the
                // settings write. The step after it then runs either way.
                FSharpAsync<Unit> settings = this.userSettings == null
                    ? ExtraTopLevelOperators.DefaultAsyncBuilder.Zero()
                    : this.Recorder.writeUserSettingsAsync(this.userSettings.Value);
                // The settings computation is passed as `computation1` and the scan step as
                // `part2`. The scan step also receives the settings option.
                return AsyncPrimitives.MakeAsync(new RecorderAsyncClosures.SequentialAsyncBind(settings, new RecorderAsyncClosures.ScanAndWriteAsync(this.Recorder, this.directoryPath, this.userSettings)));
            }
        }

        [global::System.Serializable]
        internal sealed partial class RecorderCapture : FSharpFunc<Unit, Unit>
        {
            /// <summary>
            /// Holds the recorder so that the file contents can be written for it later.
            /// </summary>
            public WorkspaceRecorder Recorder;

            [DebuggerNonUserCode]
            internal RecorderCapture(WorkspaceRecorder recorder)
            {
                this.Recorder = recorder;
            }

            public override Unit Invoke(Unit unitVar0)
            {
                // Builds a `WriteFileContents` step for the recorder and runs it synchronously,
                // right away, instead of returning it.
                return new RecorderAsyncClosures.WriteFileContents(this.Recorder).Invoke(null);
            }
        }

        /// <summary>
        /// A continuation that ignores its unit argument and returns the computation it was given.
        /// </summary>
        [global::System.Serializable]
        internal sealed class ReturnComputation2 : FSharpFunc<Unit, FSharpAsync<Unit>>
        {
            [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
            public FSharpAsync<Unit> computation2;

            [DebuggerNonUserCode]
            internal ReturnComputation2(FSharpAsync<Unit> computation2)
            {
                this.computation2 = computation2;
            }

            public override FSharpAsync<Unit> Invoke(Unit unitVar0)
            {
                // The same async instance is returned on every call.
                return this.computation2;
            }
        }

        [global::System.Serializable]
        internal sealed partial class SequentialAsyncBind : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
        {
            /// <summary>
            /// The computation that `WriteDirectoryBody` supplies first: the user-settings write,
            /// or an empty async when there are no settings.
            /// </summary>
            [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
            public FSharpAsync<Unit> computation1;

            /// <summary>
            /// Produces the next computation from unit. `WriteDirectoryBody` supplies the
            /// scan-and-write step here.
            /// </summary>
            [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
            public FSharpFunc<Unit, FSharpAsync<Unit>> part2;
        }
    }
}
