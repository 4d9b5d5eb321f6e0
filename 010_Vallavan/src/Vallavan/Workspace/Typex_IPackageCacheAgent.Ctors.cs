/*
 * Builds a ReadyModuleEnumerator from a package cache agent, a version and a module filter,
 * together with its iteration state. Each argument is stored unchanged in the field of the same
 * name.
 */
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Threading.Channels;
using System.Threading.Tasks;
using FSharp.Control;
using global::IcedTasks;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Core.CompilerServices;
using Serilog;
using Vallavan.FileSystem;
// Constructors of closures that are built with arguments but had none: each takes the
// closure's fields in the order they are declared.

namespace Vallavan.Workspace
{
    public static partial class Typex_IPackageCacheAgent
    {
        internal sealed partial class ReadyModuleEnumerator
        {
        /// <summary>
        /// The caller also passes the iteration state: the inner enumerator, StepIndex and current.
        /// The constructor therefore picks no starting step of its own. Nothing is checked, so
        /// nulls are stored as given.
        /// </summary>
        internal ReadyModuleEnumerator(Vallavan.Workspace.IPackageCacheAgent @this, System.Version version, FSharpFunc<Vallavan.Workspace.IPackageCacheModuleAgent, bool> predicate, IEnumerator<Vallavan.Workspace.IPackageCacheModuleAgent> @enum, int StepIndex, Vallavan.Workspace.IPackageCacheModuleAgent current)
        {
            this.@this = @this;
            this.version = version;
            this.predicate = predicate;
            this.@enum = @enum;
            this.StepIndex = StepIndex;
            this.current = current;
        }
        }

    }
}
