using System;
using Microsoft.FSharp.Collections;
using Vallavan.Basis.Cleanup;

namespace Vallavan.FileSystem;

public sealed partial class CompositeFileProvider
{
    /// <summary>An empty composite: providers are added with AddProvider; the filter decides which names it serves.</summary>
    public CompositeFileProvider(FileNameFilter filter, Uri address)
    {
        this.filter = filter;
        this.address = address;
        this.descriptor = InstanceDescriptor.get<CompositeFileProvider>();
        this.usage = new ResourceTracker<CompositeFileProvider>();
        this.providers = FSharpList<IFileProvider>.Empty;
    }
}
