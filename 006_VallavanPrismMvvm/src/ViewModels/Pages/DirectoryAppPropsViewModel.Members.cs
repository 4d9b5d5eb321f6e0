/*
 * Finds a JSON file for a module directory, parses it into variable and property entries sorted by
 * name, and exposes case-insensitive filtered views of them for a page. All loading happens once
 * in the constructor, which is the only place Variables and Properties are assigned. The filtered
 * lists and Has flags are recomputed on every read. Read or parse failures set HasError and
 * ErrorMessage instead of propagating. Two static commands open a file or reveal it in the file
 * explorer.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using Microsoft.FSharp.Core;
using Vallavan.Basis;
using Array = System.Array;
using Vallavan.Workspace;

namespace Vallavan.Prism.Mvvm.ViewModels.Pages;

public sealed partial class DirectoryAppPropsViewModel : ViewModel
{
    [ObservableProperty]
    private string? filePath;

    [ObservableProperty]
    private bool hasError;

    [ObservableProperty]
    private string? errorMessage;

    /// <summary>
    /// The filtered members are computed rather than stored, so a query change must raise
    /// notifications for all four for bound views to refresh.
    /// </summary>
    [ObservableProperty]
    [NotifyPropertyChangedFor(nameof(FilteredVariables))]
    [NotifyPropertyChangedFor(nameof(FilteredProperties))]
    [NotifyPropertyChangedFor(nameof(HasFilteredVariables))]
    [NotifyPropertyChangedFor(nameof(HasFilteredProperties))]
    private string? searchQuery;

    public IReadOnlyList<DirectoryAppPropsVariableEntry> Variables { get; private set; } =
        Array.Empty<DirectoryAppPropsVariableEntry>();

    public IReadOnlyList<DirectoryAppPropsPropertyEntry> Properties { get; private set; } =
        Array.Empty<DirectoryAppPropsPropertyEntry>();

    // ── Filtered views ────────────────────────────────────────────────────

    public IReadOnlyList<DirectoryAppPropsVariableEntry> FilteredVariables =>
        string.IsNullOrWhiteSpace(SearchQuery)
            ? Variables
            : Variables.Where(v =>
                  v.Name.Contains(SearchQuery, StringComparison.OrdinalIgnoreCase)
                  || v.Value.Contains(SearchQuery, StringComparison.OrdinalIgnoreCase))
                .ToList();

    /// <summary>
    /// An entry is kept when the query appears in its name or value, ignoring case. For example,
    /// "db" keeps a name "DbHost" and a value "mydb". A blank or whitespace-only query returns the
    /// source list itself, while any other query builds a new list on each read.
    /// </summary>
    public IReadOnlyList<DirectoryAppPropsPropertyEntry> FilteredProperties =>
        string.IsNullOrWhiteSpace(SearchQuery)
            ? Properties
            : Properties.Where(p =>
                  p.Name.Contains(SearchQuery, StringComparison.OrdinalIgnoreCase)
                  || p.Value.Contains(SearchQuery, StringComparison.OrdinalIgnoreCase))
                .ToList();

    public bool HasVariables => Variables.Count > 0;
    public bool HasProperties => Properties.Count > 0;
    /// <summary>
    /// Each read runs the filter again over the full source list.
    /// </summary>
    public bool HasFilteredVariables => FilteredVariables.Count > 0;
    public bool HasFilteredProperties => FilteredProperties.Count > 0;

    /// <summary>
    /// Indicates whether the directory-app-props.json was found.
    /// </summary>
    public bool HasFilePath => FilePath is not null;

    // ── Constructor ────────────────────────────────────────────────────────

    public DirectoryAppPropsViewModel(string moduleDirectoryPath)
    {
        // A null path leaves both lists empty with no error and no file path.
        if (moduleDirectoryPath is null)
            return;

        var jsonPathOption = ModuleParser.findDirectoryAppPropsJsonInScope(moduleDirectoryPath);
        // When no file is found, FilePath stays null, so HasFilePath reports false.
        if (FSharpOption<string>.get_IsNone(jsonPathOption))
            return;

        var jsonPath = jsonPathOption.Value;
        // FilePath is set before the existence check, so a found but missing file still shows its
        // path, with empty lists and no error.
        FilePath = jsonPath;
        if (!File.Exists(jsonPath))
            return;

        try
        {
            // FileShare.ReadWrite allows opening while another process holds the file open for
            // writing.
            using var stream = File.Open(jsonPath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
            // Comments are skipped and trailing commas are accepted, so slightly lenient JSON
            // still parses.
            using var document = JsonDocument.Parse(stream, new JsonDocumentOptions
            {
                CommentHandling = JsonCommentHandling.Skip,
                AllowTrailingCommas = true
            });

            var parsed = DirectoryAppPropsJsonParser.parseDocument(document);

            Variables = parsed.Variables
                .Select(kv => new DirectoryAppPropsVariableEntry(
                    kv.Key,
                    kv.Value.Literal))
                .OrderBy(v => v.Name, StringComparer.OrdinalIgnoreCase)
                .ToList();

            // Expression values show their literal text, element values show their JSON text, and
            // any other case shows an empty string.
            Properties = parsed.Properties.Map
                .Select(kv => new DirectoryAppPropsPropertyEntry(
                    kv.Key.ToString(),
                    kv.Value is AppPropertyValue<System.Text.Json.JsonElement>.Expression expr
                        ? expr.Item.Literal
                        : kv.Value is AppPropertyValue<System.Text.Json.JsonElement>.Element elem
                            ? elem.Item.ToString()
                            : ""))
                .OrderBy(p => p.Name, StringComparer.OrdinalIgnoreCase)
                .ToList();
        }
        catch (JsonException ex)
        {
            // JsonException is caught before the general handler so its message is distinct. If
            // the failure occurs after Variables is assigned, Variables keeps its entries.
            HasError = true;
            ErrorMessage = $"Invalid JSON — {ex.Message}";
        }
        catch (Exception ex)
        {
            HasError = true;
            ErrorMessage = $"Error reading file — {ex.Message}";
        }
    }

    // ── Commands ───────────────────────────────────────────────────────────

    [RelayCommand]
    public static void OpenFile(string? path)
    {
        // A null or nonexistent path is ignored silently.
        if (path is not null && File.Exists(path))
            Shell.openResource(path);
    }

    [RelayCommand]
    public static void RevealInFolder(string? path)
    {
        // Only null or empty is rejected here; the path is not checked for existence.
        if (!string.IsNullOrEmpty(path))
            Shell.revealInFileExplorer(path);
    }
}
