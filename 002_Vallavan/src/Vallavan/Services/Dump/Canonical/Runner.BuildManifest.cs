using System.Collections.Generic;
using System.Linq;
using static Vallavan.Services.Dump.Canonical.Manifest;

namespace Vallavan.Services.Dump.Canonical;

public static partial class Runner
{
    // Writes manifest.json for the sections in the order the steps added them and returns it with
    // the names of every stream written.
    static (ManifestDocument, string[]) buildManifest(DumpRequest request, List<ManifestSection> sections)
    {
        ManifestDocument manifest = Manifest.write(request.DumpRoot, [.. sections]);
        return (manifest, [.. sections.SelectMany(s => s.StreamEntries.Select(e => e.Name))]);
    }
}
