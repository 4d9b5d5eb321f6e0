/*
 * A reply handle that can be completed with an exception or cancelled.
 */
using System;
using Microsoft.FSharp.Core;
namespace Vallavan.Basis.Agent;

[Interface]
[CompilationMapping(SourceConstructFlags.ObjectType)]
public interface IReply
{
    void Fail(Exception error);
    void Cancel();
}
