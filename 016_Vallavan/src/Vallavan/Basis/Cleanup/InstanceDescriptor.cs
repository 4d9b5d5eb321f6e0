/*
 * Builds readable descriptors of the form name[id] for instances. simpleTypeName strips the
 * generic-arity suffix from a type name. InstanceHandle pretty-prints and caches its owner type's
 * name once per closed TOwner, and get and getWith create a new handle for each call.
 */
namespace Vallavan.Basis.Cleanup;

using System;
using System.Runtime.CompilerServices;
using Microsoft.FSharp.Core;
using AgentRuntime;
using Vallavan.Basis;

public static partial class InstanceDescriptor
{
    public static string simpleTypeName(Type instanceType)
    {
        var fullName = instanceType.Name;
        // For example, List`1 becomes List, and a name with no backtick is returned whole.
        var tickIndex = fullName.IndexOf('`');

        return tickIndex >= 0
            ? fullName.Substring(0, tickIndex)
            : fullName;
    }

    /// <summary>
    /// Defines a descriptor as {type_name}[{instance_id}]
    /// </summary>
    public static string simpleTypeDescriptor(Type instanceType, int instanceId) =>
        simpleTypeName(instanceType) + "[" + instanceId.ToString(System.Globalization.CultureInfo.InvariantCulture) + "]";

    [Sealed]
    internal sealed partial class InstanceHandle<TOwner>
    {
        internal static string ownerTypeName;
        internal static int instanceCount = 0;

        static InstanceHandle()
        {
            ownerTypeName = TypeNameHelper.prettyPrintType(typeof(TOwner));
        }

        internal int instanceId;

        internal int InstanceId => instanceId;

        internal string Descriptor
        {
            // Invariant culture keeps the digits of the id the same on every machine.
            get => $"{ownerTypeName}[{instanceId.ToString(System.Globalization.CultureInfo.InvariantCulture)}]";
        }
    }

    public static string get<TOwner>() => new InstanceHandle<TOwner>().Descriptor;

    public static string getWith<TOwner>(object id) => new InstanceHandle<TOwner>().DescriptorWithId(id);
}
