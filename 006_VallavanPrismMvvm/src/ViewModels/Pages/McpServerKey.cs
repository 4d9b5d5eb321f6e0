using System.Linq;
using System.Text;

namespace Vallavan.Prism.Mvvm.ViewModels.Pages;

/// <summary>The key that names the MCP server in a client's configuration file.</summary>
public static class McpServerKey
{
    /// The server's own name (the MCP host's ServerInfo.Name).
    public const string Base = "prism-mcp";

    /// <summary>The key for a workspace: the base name, plus the workspace's file or folder name in lower
    /// case with every run of other characters than letters and digits as one '-', so that one client can
    /// hold a server per workspace. No workspace (or a name with no letter or digit) gives the base name.</summary>
    public static string For(string? workspacePath)
    {
        if (string.IsNullOrWhiteSpace(workspacePath)) return Base;
        var name = Path.GetFileNameWithoutExtension(workspacePath.TrimEnd('/', '\\'));
        var slug = new StringBuilder();
        foreach (var c in name.ToLowerInvariant())
        {
            if (char.IsLetterOrDigit(c)) slug.Append(c);
            else if (slug.Length > 0 && slug[^1] != '-') slug.Append('-');
        }
        var suffix = slug.ToString().Trim('-');
        return suffix.Length == 0 ? Base : $"{Base}-{suffix}";
    }
}
