namespace AgentRuntime
{
    using System.Collections.Generic;
    using System.Linq;
    using Microsoft.FSharp.Core;

    internal static class PortSources
    {
        /// <summary>
        /// Values in the second subrange are cast to ushort one by one as the sequence is read.
        /// </summary>
        internal static readonly IEnumerable<ushort> NetworkPorts = Vallavan.Net.Network.SecondPortSubrange.Cast<ushort>();

        /// <summary>
        /// Covers every ushort value from 0 through 65535 inclusive.
        /// </summary>
        internal static readonly IEnumerable<ushort> AllPorts = Operators.CreateSequence<ushort>(Operators.OperatorIntrinsics.RangeUInt16(0, 1, 65535));

        internal static readonly IEnumerable<ushort> KnownPorts = Vallavan.Net.Network.FirstPortSubrange;

        internal static int LoadCount;
    }
}
