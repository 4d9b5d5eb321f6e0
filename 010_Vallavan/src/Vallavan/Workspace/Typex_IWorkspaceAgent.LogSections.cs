using System;
using Microsoft.FSharp.Core;
using Vallavan.Basis;

namespace Vallavan.Workspace;

public static partial class Typex_IWorkspaceAgent
{
    /// <summary>One line per module of the snapshot: its module status and how many files it has.</summary>
    internal sealed class ModulesLogSection(IWorkspaceSnapshot @this, ILogCommitter writer) : FSharpFunc<Unit, Unit>
    {
        public override Unit Invoke(Unit unitVar)
        {
            foreach (var module in @this.Modules)
                Typex_ILogWriter.AppendLine((ILogWriter)writer, $"{module.Module.Resolution} ({module.Files.Length} files)");
            return null;
        }
    }

    /// <summary>One line per compilation unit file of the snapshot: its path.</summary>
    internal sealed class CompilationUnitsLogSection(IWorkspaceSnapshot @this, ILogCommitter writer) : FSharpFunc<Unit, Unit>
    {
        public override Unit Invoke(Unit unitVar)
        {
            foreach (var file in @this.Files)
                if (file.IsCompilationUnitFile)
                    Typex_ILogWriter.AppendLine((ILogWriter)writer, Typex_WorkspaceFile.GetFileStamp(file).Path.Name);
            return null;
        }
    }
}
