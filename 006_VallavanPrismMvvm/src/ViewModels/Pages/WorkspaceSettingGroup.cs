/*
 * Groups setting entries by category. FromLayers builds one group per known category, plus an
 * "Other" group for unknown names from any layer. Rows flattens the groups into one display list,
 * with each group header followed by its matching entries.
 */
using System.Collections.Generic;
using System.Linq;

namespace Vallavan.Prism.Mvvm.ViewModels.Pages
{
    public sealed class WorkspaceSettingGroup
    {
        public WorkspaceSettingGroup(string groupName, IReadOnlyList<WorkspaceSettingEntry> entries)
        {
            GroupName = groupName;
            Entries = entries;
        }

        public string GroupName { get; }
        public IReadOnlyList<WorkspaceSettingEntry> Entries { get; }

        internal static List<WorkspaceSettingGroup> FromLayers(
            SettingsLayer? user, SettingsLayer? workspace, SettingsLayer? module = null)
        {
            var groups = AlSettingDefinitions.AlSettingGroups.Select(g =>
                new WorkspaceSettingGroup(g.Category,
                    g.SettingNames.Select(name => WorkspaceSettingEntry.FromLayers(name, user, workspace, module)).ToList())).ToList();

            // Unknown names from all three layers are merged and sorted, so a name set in several
            // layers yields one entry; null layers add nothing.
            var otherNames = new[] { user, workspace, module }
                .SelectMany(l => l?.Unknown.Keys ?? Enumerable.Empty<string>())
                .Distinct().Order().ToList();
            if (otherNames.Count > 0)
                groups.Add(new WorkspaceSettingGroup("Other", otherNames.Select(name => WorkspaceSettingEntry.FromLayers(name, user, workspace, module)).ToList()));
            return groups;
        }

        internal static List<object> Rows(IEnumerable<WorkspaceSettingGroup> groups, string query)
        {
            var rows = new List<object>();
            foreach (var group in groups)
            {
                // Entries that no layer sets are dropped even when the query is empty, and a group
                // left with none adds no header row.
                var matching = group.Entries
                    .Where(e => e.IsSet && e.Matches(query)).ToList();
                if (matching.Count == 0) continue;
                // With a non-empty query, nested nodes are expanded so the matched part is
                // visible.
                if (!string.IsNullOrEmpty(query)) foreach (var e in matching) e.ExpandToMatch(query);
                rows.Add(group);
                rows.AddRange(matching);
            }
            return rows;
        }
    }
}
