using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using System.Collections.Concurrent;
using System.Collections.Immutable;
using System.Threading.Channels;
using System.Buffers.Text;
using System.Runtime.CompilerServices;
using System.Text.Json;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Collections;
using Vallavan.Basis;
// Constructors of closures that are built with arguments but had none: each takes the
// closure's fields in the order they are declared.

namespace Vallavan.Workspace
{
    public static partial class Typex_IEventAgent
    {
        internal sealed partial class ChannelCollectorStart<T>
        {
        internal ChannelCollectorStart(Vallavan.Workspace.IEventAgent<T> @this)
        {
            this.@this = @this;
        }
        }

        internal sealed partial class ListCollectorStart<T>
        {
        internal ListCollectorStart(Vallavan.Workspace.IEventAgent<T> @this)
        {
            this.@this = @this;
        }
        }

    }
}
