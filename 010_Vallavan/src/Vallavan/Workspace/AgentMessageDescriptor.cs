using System;
using Microsoft.FSharp.Core;

namespace Vallavan.Workspace
{
    /// <summary>
    /// How an agent message is named in the log: its case name, whether it comes from outside the
    /// agent or from the agent itself, whether it asks (query) or orders (command), and whether
    /// losing it matters (critical).
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.RecordType)]
    public sealed class AgentMessageDescriptor
    {
        internal readonly string name;
        internal readonly bool isExternal;
        internal readonly bool isQuery;
        internal readonly bool isCritical;

        public AgentMessageDescriptor(string name, bool isExternal, bool isQuery, bool isCritical)
        {
            this.name = name;
            this.isExternal = isExternal;
            this.isQuery = isQuery;
            this.isCritical = isCritical;
        }

        public string Name => name;

        public static AgentMessageDescriptor ExternalQuery(string name) => new AgentMessageDescriptor(name, true, true, false);

        public static AgentMessageDescriptor ExternalCommand(string name) => new AgentMessageDescriptor(name, true, false, false);

        public static AgentMessageDescriptor CriticalExternalCommand(string name) => new AgentMessageDescriptor(name, true, false, true);

        public static AgentMessageDescriptor CriticalInternalCommand(string name) => new AgentMessageDescriptor(name, false, false, true);

        /// <summary>
        /// Logs the message as handled (verbose) or as dropped: a dropped critical message is a
        /// warning, any other dropped message a debug entry.
        /// </summary>
        public void LogTo(Serilog.ILogger logger, string agent, bool handled)
        {
            string kind = (isExternal ? "external " : "internal ") + (isQuery ? "query" : "command");
            if (handled)
            {
                logger.Verbose("{agent:l} handling {kind:l} {message:l}", agent, kind, name);
            }
            else if (isCritical)
            {
                logger.Warning("{agent:l} dropped critical {kind:l} {message:l}", agent, kind, name);
            }
            else
            {
                logger.Debug("{agent:l} dropped {kind:l} {message:l}", agent, kind, name);
            }
        }
    }
}
