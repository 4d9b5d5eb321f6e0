/*
 * Messages expose an optional IReply handle that can be failed or cancelled.
 */
using Microsoft.FSharp.Core; 
namespace Vallavan.Basis.Agent;
[Interface]
[CompilationMapping(SourceConstructFlags.ObjectType)]
public interface IAgentMessage {
    FSharpOption<IReply> Reply { get; }
}
