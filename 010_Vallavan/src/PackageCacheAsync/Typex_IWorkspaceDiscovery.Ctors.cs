using System;
using System.Diagnostics;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Vallavan.Basis;
// Constructors of closures that are built with arguments but had none: each takes the
// closure's fields in the order they are declared.

namespace PackageCacheAsync
{
    public static partial class Typex_IWorkspaceDiscovery
    {
        internal sealed partial class DiscoveriesLogAction
        {
        internal DiscoveriesLogAction(IWorkspaceDiscovery @this, ILogCommitter writer)
        {
            this.@this = @this;
            this.writer = writer;
        }
        }

        internal sealed partial class DiscoveryListLogAction
        {
        internal DiscoveryListLogAction(IWorkspaceDiscovery @this, ILogCommitter writer)
        {
            this.@this = @this;
            this.writer = writer;
        }
        }

        internal sealed partial class DiscoveryLogAction
        {
        internal DiscoveryLogAction(IWorkspaceDiscovery @this)
        {
            this.@this = @this;
        }
        }

    }
}
