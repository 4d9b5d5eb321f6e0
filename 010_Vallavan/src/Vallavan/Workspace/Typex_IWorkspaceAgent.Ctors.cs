/*
 * Constructs the workspace agent's helper objects. Each one holds a workspace, snapshot, module or
 * file scope as @this, plus the values its own step needs. Every constructor only assigns its
 * arguments to the same-named fields, in parameter order, with no checks, so nulls and default
 * values are kept as given. The sequence types also take their iteration state from the caller:
 * their enumerators, a State number and a current item. The caller therefore decides where
 * iteration starts.
 */
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Core.CompilerServices;
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using Serilog.Events;
// Constructors of closures that are built with arguments but had none: each takes the
// closure's fields in the order they are declared.

namespace Vallavan.Workspace
{
    public static partial class Typex_IWorkspaceAgent
    {
        internal sealed partial class FindSingleObjectSource
        {
        /// <summary>
        /// Holds the snapshot and the qualified reference whose object source is looked up.
        /// ObjectReferenceMatcher and ObjectSourceTextDelayed take the same pair in the same order.
        /// </summary>
        internal FindSingleObjectSource(IWorkspaceSnapshot @this, QualifiedObjectReference objectRef)
        {
            this.@this = @this;
            this.objectRef = objectRef;
        }
        }

        internal sealed partial class LoadedObjectLookupContinuation
        {
        /// <summary>
        /// Takes the preprocessor symbol set and the unit info but no lookup result.
        /// LoadedObjectLookupDelay below takes the same values and adds a result.
        /// </summary>
        internal LoadedObjectLookupContinuation(IWorkspace @this, FSharpSet<Vallavan.Syntax.PreprocessorSymbol> preprocessorSymbols, CompilationUnitInfo UnitInfo)
        {
            this.@this = @this;
            this.preprocessorSymbols = preprocessorSymbols;
            this.UnitInfo = UnitInfo;
        }
        }

        internal sealed partial class LoadedObjectLookupDelay
        {
        /// <summary>
        /// Takes the same first three values as LoadedObjectLookupContinuation, plus the
        /// ObjectLookupResult already obtained. ParsedUnitLookupContinuation has exactly this
        /// parameter list too.
        /// </summary>
        internal LoadedObjectLookupDelay(IWorkspace @this, FSharpSet<Vallavan.Syntax.PreprocessorSymbol> preprocessorSymbols, CompilationUnitInfo UnitInfo, ObjectLookupResult result)
        {
            this.@this = @this;
            this.preprocessorSymbols = preprocessorSymbols;
            this.UnitInfo = UnitInfo;
            this.result = result;
        }
        }

        internal sealed partial class ModuleFileTextComputation
        {
        /// <summary>
        /// Needs only the module whose file text it works on.
        /// </summary>
        internal ModuleFileTextComputation(IWorkspaceModule @this)
        {
            this.@this = @this;
        }
        }

        internal sealed partial class ModuleObjectInfoSequence
        {
        internal ModuleObjectInfoSequence(IWorkspaceFileScope @this, CompilationUnitFile CurrentUnit, IEnumerator<CompilationUnitFile> @enum, IEnumerator<AlObjectInfo> enum0, int State, ModuleItem<AlObjectInfo> current)
        {
            this.@this = @this;
            this.CurrentUnit = CurrentUnit;
            this.@enum = @enum;
            this.enum0 = enum0;
            this.State = State;
            this.current = current;
        }
        }

        internal sealed partial class ObjectLookupSequenceDelay
        {
        /// <summary>
        /// Keeps the lookup action together with the reference, so the deferred step runs whichever
        /// action its creator chose.
        /// </summary>
        internal ObjectLookupSequenceDelay(IWorkspace @this, QualifiedObjectReference objectRef, ObjectLookupAction lookupAction)
        {
            this.@this = @this;
            this.objectRef = objectRef;
            this.lookupAction = lookupAction;
        }
        }

        internal sealed partial class ObjectReferenceMatcher
        {
        internal ObjectReferenceMatcher(IWorkspaceSnapshot @this, QualifiedObjectReference objectRef)
        {
            this.@this = @this;
            this.objectRef = objectRef;
        }
        }

        internal sealed partial class ObjectSourceTextDelayed
        {
        internal ObjectSourceTextDelayed(IWorkspaceSnapshot @this, QualifiedObjectReference objectRef)
        {
            this.@this = @this;
            this.objectRef = objectRef;
        }
        }

        internal sealed partial class ParsedUnitLookupContinuation
        {
        internal ParsedUnitLookupContinuation(IWorkspace @this, FSharpSet<Vallavan.Syntax.PreprocessorSymbol> preprocessorSymbols, CompilationUnitInfo UnitInfo, ObjectLookupResult result)
        {
            this.@this = @this;
            this.preprocessorSymbols = preprocessorSymbols;
            this.UnitInfo = UnitInfo;
            this.result = result;
        }
        }

        internal sealed partial class ReadFileSourceDelayed
        {
        /// <summary>
        /// ReadFileSourceDelayed, SliceReadFileDelayed, SliceSourceTextContinuation and
        /// SourceTextContinuation all take the same snapshot and object info pair.
        /// </summary>
        internal ReadFileSourceDelayed(IWorkspaceSnapshot @this, AlObjectInfo info)
        {
            this.@this = @this;
            this.info = info;
        }
        }

        internal sealed partial class ReadTextBindComputation
        {
        /// <summary>
        /// The async text computation is only stored here. The constructor neither starts nor
        /// awaits it.
        /// </summary>
        internal ReadTextBindComputation(IWorkspaceSnapshot @this, AlObjectInfo info, FSharpAsync<string> computation)
        {
            this.@this = @this;
            this.info = info;
            this.computation = computation;
        }
        }

        internal sealed partial class SliceReadFileDelayed
        {
        internal SliceReadFileDelayed(IWorkspaceSnapshot @this, AlObjectInfo info)
        {
            this.@this = @this;
            this.info = info;
        }
        }

        internal sealed partial class SliceSourceTextContinuation
        {
        internal SliceSourceTextContinuation(IWorkspaceSnapshot @this, AlObjectInfo info)
        {
            this.@this = @this;
            this.info = info;
        }
        }

        internal sealed partial class SliceTextBindComputation
        {
        /// <summary>
        /// Mirrors ReadTextBindComputation: the same three parameters, with the string computation
        /// kept for a later step.
        /// </summary>
        internal SliceTextBindComputation(IWorkspaceSnapshot @this, AlObjectInfo info, FSharpAsync<string> computation)
        {
            this.@this = @this;
            this.info = info;
            this.computation = computation;
        }
        }

        internal sealed partial class SourceFileForModuleItem
        {
        /// <summary>
        /// Only the snapshot is passed in here.
        /// </summary>
        internal SourceFileForModuleItem(IWorkspaceSnapshot @this)
        {
            this.@this = @this;
        }
        }

        internal sealed partial class SourceTextContinuation
        {
        internal SourceTextContinuation(IWorkspaceSnapshot @this, AlObjectInfo info)
        {
            this.@this = @this;
            this.info = info;
        }
        }

        internal sealed partial class TranslationMetadataSequence
        {
        internal TranslationMetadataSequence(IWorkspaceSnapshot @this, IEnumerator<IWorkspaceModule> @enum, IEnumerator<TranslationFileMetadata> enum0, int State, TranslationFileMetadata current)
        {
            this.@this = @this;
            this.@enum = @enum;
            this.enum0 = enum0;
            this.State = State;
            this.current = current;
        }
        }

        internal sealed partial class WorkspaceLogSectionsAction
        {
        /// <summary>
        /// Takes the log committer as well as the snapshot. WorkspaceLogWriter below takes the
        /// snapshot alone.
        /// </summary>
        internal WorkspaceLogSectionsAction(IWorkspaceSnapshot @this, Vallavan.Basis.ILogCommitter writer)
        {
            this.@this = @this;
            this.writer = writer;
        }
        }

        internal sealed partial class WorkspaceLogWriter
        {
        internal WorkspaceLogWriter(IWorkspaceSnapshot @this)
        {
            this.@this = @this;
        }
        }

    }
}
