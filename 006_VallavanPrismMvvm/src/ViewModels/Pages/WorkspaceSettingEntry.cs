using System;
using System.Linq;

namespace Vallavan.Prism.Mvvm.ViewModels.Pages
{
    // A AL setting entry with its value at each settings layer (json text).
    // A layer that doesn't set the setting has a null value.
    public sealed class WorkspaceSettingEntry
    {
        public WorkspaceSettingEntry(string name, string? userValue, string? workspaceValue,
            string? moduleValue = null, SettingNode? userNode = null, SettingNode? workspaceNode = null,
            SettingNode? moduleNode = null)
        {
            Name = name;
            UserValue = userValue;
            WorkspaceValue = workspaceValue;
            ModuleValue = moduleValue;
            UserNode = userNode;
            WorkspaceNode = workspaceNode;
            ModuleNode = moduleNode;
        }

        /// <summary>
        /// A null layer yields null value and node, so missing files behave like layers that set
        /// nothing.
        /// </summary>
        internal static WorkspaceSettingEntry FromLayers(string name, SettingsLayer? user, SettingsLayer? workspace, SettingsLayer? module = null)
            => new(name, user?.ValueOf(name), workspace?.ValueOf(name), module?.ValueOf(name),
                user?.NodeOf(name), workspace?.NodeOf(name), module?.NodeOf(name));

        public string Name { get; }
        public string? UserValue { get; }
        public string? WorkspaceValue { get; }
        public string? ModuleValue { get; }
        public SettingNode? UserNode { get; }
        public SettingNode? WorkspaceNode { get; }
        public SettingNode? ModuleNode { get; }
        /// <summary>
        /// Scalar text is null whenever a node exists, so a value is shown either as a tree or as
        /// text, never both.
        /// </summary>
        public string? UserScalarText => UserNode != null ? null : UserValue;
        public string? WorkspaceScalarText => WorkspaceNode != null ? null : WorkspaceValue;
        public string? ModuleScalarText => ModuleNode != null ? null : ModuleValue;

        /// <summary>
        /// An empty or null query matches every entry; matching is case-insensitive over the name
        /// and each layer's json text.
        /// </summary>
        internal bool Matches(string query) =>
            string.IsNullOrEmpty(query)
            || Name.Contains(query, StringComparison.OrdinalIgnoreCase)
            || (UserValue?.Contains(query, StringComparison.OrdinalIgnoreCase) ?? false)
            || (WorkspaceValue?.Contains(query, StringComparison.OrdinalIgnoreCase) ?? false)
            || (ModuleValue?.Contains(query, StringComparison.OrdinalIgnoreCase) ?? false);

        /// <summary>
        /// Only layers with a nested node are expanded; scalar values have nothing to open.
        /// </summary>
        public void ExpandToMatch(string query)
        {
            UserNode?.ExpandToMatch(query);
            WorkspaceNode?.ExpandToMatch(query);
            ModuleNode?.ExpandToMatch(query);
        }

        // The value that actually takes effect - module overrides workspace overrides user.
        // In a workspace-only context, this is the workspace value (or the user value as fallback if the workspace doesn't override it).
        public string? EffectiveValue => ModuleValue ?? WorkspaceValue ?? UserValue;

        // Which layer the effective value comes from; null when no layer sets the setting.
        public SettingSource? EffectiveSource =>
            ModuleValue != null ? SettingSource.Module
            : WorkspaceValue != null ? SettingSource.Workspace
            : UserValue != null ? SettingSource.User
            : null;

        // True if any layer sets this setting.
        public bool IsSet => EffectiveValue != null;

        // True if the user settings file sets this setting.
        public bool HasUserValue => UserValue != null;

        // True if the workspace overrides this setting. Otherwise it inherits the user-level value.
        public bool HasWorkspaceValue => WorkspaceValue != null;

        // True if the module layer sets this setting.
        public bool HasModuleValue => ModuleValue != null;

        // True when more than one layer sets this setting - the value shown is the highest-priority one
        // (module > workspace > user), and the other values are shadowed.
        public bool HasMultipleSources =>
            (HasUserValue ? 1 : 0) + (HasWorkspaceValue ? 1 : 0) + (HasModuleValue ? 1 : 0) > 1;
    }
}
