/*
 * Constructors for the two pin errors: each stores the package path, the pin count and who holds
 * the pins.
 */
using Microsoft.FSharp.Collections;
using Vallavan.FileSystem;

namespace Vallavan.Workspace;

public partial class PackageInUseException
{
    public PackageInUseException(FilePath localPath, int pinCount, FSharpList<string> holders, string message) : base(message)
    {
        this.localPath = localPath;
        this.pinCount = pinCount;
        this.holders = holders;
    }
}

public partial class PackageBusyAcrossProcessesException
{
    /// <summary>
    /// With folder pkg and 2 foreign pins the message reads: Package 'pkg' is pinned by 2 other
    /// process(es) and cannot be wiped.
    /// </summary>
    public PackageBusyAcrossProcessesException(FilePath localPath, int foreignPinCount, FSharpList<PackageCacheLocks.PinOwner> owners)
        : base($"Package '{localPath.Name}' is pinned by {foreignPinCount} other process(es) and cannot be wiped.")
    {
        this.localPath = localPath;
        this.foreignPinCount = foreignPinCount;
        this.owners = owners;
    }
}
