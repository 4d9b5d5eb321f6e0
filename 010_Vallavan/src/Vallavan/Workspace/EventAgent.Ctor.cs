using Microsoft.FSharp.Collections;

namespace Vallavan.Workspace;

public sealed partial class EventAgent<T>
{
    /// <summary>
    /// An agent named and logged by its options, with no handlers yet.
    /// </summary>
    public EventAgent(EventAgentOptions options) : base(options.agentLogger, options.agentName)
    {
        this.options = options;
        name = options.agentName;
        handlers = MapModule.Empty<int, EventHandlerChoice<T>>();
    }
}
