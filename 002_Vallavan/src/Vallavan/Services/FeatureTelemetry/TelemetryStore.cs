using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace Vallavan.Services.FeatureTelemetry;

public sealed partial class TelemetryStore
{
    /// <summary>This run's file is named after the process id, like the files PutBack writes.</summary>
    public TelemetryStore(string folder, JsonSerializerOptions options)
    {
        this.options = options;
        this.folder = folder;
        this.path = Path.Combine(folder, FeatureTelemetry.ProcessId.ToString() + ".json");
        this.empty = true;
    }

    /// <summary>
    /// Takes the leftovers other runs left in the folder: each file is read and deleted, so the
    /// caller owns them (and puts back what it fails to send). This run's file and unreadable or
    /// empty files are skipped; an unreadable file is deleted.
    /// </summary>
    public IEnumerable<TelemetryLeftover> TakeLeftovers()
    {
        var taken = new List<TelemetryLeftover>();
        if (!Directory.Exists(folder)) return taken;
        foreach (string file in Directory.GetFiles(folder, "*.json"))
        {
            if (string.Equals(Path.GetFullPath(file), Path.GetFullPath(path), StringComparison.Ordinal)) continue;
            TelemetryLeftover leftover = null;
            try
            {
                byte[] bytes = File.ReadAllBytes(file);
                if (bytes.Length > 0) leftover = JsonSerializer.Deserialize<TelemetryLeftover>(bytes, options);
                File.Delete(file);
            }
            catch (IOException) { continue; } // held by a running process
            catch (UnauthorizedAccessException) { continue; }
            catch (JsonException) { try { File.Delete(file); } catch (IOException) { } }
            if (leftover != null) taken.Add(leftover);
        }
        return taken;
    }
}
