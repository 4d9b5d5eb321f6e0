namespace AgentRuntime
{
    using System.Collections.Generic;
    using System.Linq;
    using Microsoft.FSharp.Core;

    internal static class PortSources
    {
        /// <summary>
        /// Covers every ushort value from 0 through 65535 inclusive.
        /// </summary>
        internal static readonly IEnumerable<ushort> AllPorts = Operators.CreateSequence<ushort>(Operators.OperatorIntrinsics.RangeUInt16(0, 1, 65535));

        internal static readonly IEnumerable<ushort> KnownPorts = Vallavan.Net.Network.FirstPortSubrange;

        /// <summary>
        /// Values in the second subrange are cast to ushort one by one as the sequence is read.
        /// Declared after KnownPorts, which it reads while the type is initialised.
        /// </summary>
        internal static readonly IEnumerable<ushort> NetworkPorts = Vallavan.Net.Network.SecondPortSubrange.Cast<ushort>();

        internal static int LoadCount;
    }
}
