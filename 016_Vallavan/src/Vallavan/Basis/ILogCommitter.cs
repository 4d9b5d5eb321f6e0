/*
 * A disposable ILogWriter that adds WriteToLog on top of the writing calls.
 */
using System;
using Microsoft.FSharp.Core;

namespace Vallavan.Basis;

[Interface]
[CompilationMapping(SourceConstructFlags.ObjectType)]
public interface ILogCommitter : ILogWriter, IDisposable
{
    void WriteToLog();
}
