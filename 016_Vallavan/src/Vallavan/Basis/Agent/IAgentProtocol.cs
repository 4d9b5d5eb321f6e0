/*
 * Callbacks an agent implementation supplies: startup, handling one message, an error hook that
 * receives the failing message and exception and returns an ErrorDirective, shutdown, and
 * asynchronous disposal.
 */
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Control;
using System;
using System.Threading.Tasks;
namespace Vallavan.Basis.Agent;

[Interface]
[CompilationMapping(SourceConstructFlags.ObjectType)]
public interface IAgentProtocol<Msg> {
    FSharpAsync<Unit> OnStartupAsync();
    FSharpAsync<Unit> OnMessageAsync(Msg p0);
    FSharpAsync<ErrorDirective> OnErrorAsync(Msg p0, Exception p1);
    FSharpAsync<Unit> OnShutdownAsync();
    ValueTask OnDisposeAsync();
}
