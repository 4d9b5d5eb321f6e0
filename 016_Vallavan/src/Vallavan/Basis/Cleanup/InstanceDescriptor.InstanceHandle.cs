namespace Vallavan.Basis.Cleanup;

using System;
using System.Globalization;
using System.Threading;

public static partial class InstanceDescriptor
{
    internal sealed partial class InstanceHandle<TOwner>
    {
        /// <summary>Each handle takes the next number of its owner type, starting at 1.</summary>
        internal InstanceHandle()
        {
            this.instanceId = Interlocked.Increment(ref instanceCount);
        }

        /// <summary>"{owner type name}[{instance id}:{id}]", the id formatted in invariant culture.</summary>
        internal string DescriptorWithId(object id) =>
            string.Format(CultureInfo.InvariantCulture, "{0}[{1}:{2}]", ownerTypeName, instanceId, id);
    }
}
