using System.Buffers;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;

using CommunityToolkit.Mvvm.Input;

using Vallavan.Services;

using static System.FormattableString;

namespace Vallavan.Prism.Mvvm.ViewModels.Windows;

/// <inheritdoc />
public sealed partial class FeatureUsageViewModel : WindowViewModel
{
    readonly Action showFeatures;

    readonly Action<Uri?> browse;

    /// <summary>
    /// Describes every field the post carries: name, then what it tells them.
    /// </summary>
    static readonly TelemetryFieldNote[] Fields =
    [
        new("version",                   "The version of Prism."),
        new("product",                   "Which Prism sent the post: al for Prism for AL."),
        new("schema",                    "The number of the format the post is written in."),
        new("id",                        "A new ID for each post."),
        new("source.process",            "A random ID for this run of Prism."),
        new("source.machine-code",       "The code that identifies this computer in your license."),
        new("source.license-hash",       "A hash of your license key."),
        new("events[].id",               "A random ID for the event."),
        new("events[].name",             "What you used, such as a window or a command, or an error that occurred."),
        new("events[].workspace",        "An 8-character hash of the workspace. Left out when there is none."),
        new("events[].object",           "An 8-character hash of the object's name, and its type. Left out when there is none."),
        new("events[].arguments",        "Details some events carry, such as choices, counts and timings; for an error, its exception types and code locations.")
    ];

    public FeatureUsageViewModel(
        string examplePost,
        Action showFeatures,
        Action<Uri?> browse,
        IEscapeClosesWindow escapeClosesWindow) : base(escapeClosesWindow, "What feature usage sends")
    {
        // Indent throws if the post is not valid JSON, so a malformed example fails here, before
        // the window exists.
        Example             = Indent(examplePost);
        this.showFeatures   = showFeatures;
        this.browse         = browse;
    }

    /// <summary>The post Vallavan would send, laid out one field to a line.</summary>
    public string Example { get; }

    /// <summary>What each field means, shown beside the example.</summary>
    public TelemetryFieldNote[] Legend => Fields;

    [RelayCommand]
    void ShowFeatures()
    {
        // The features are shown before the window closes, so the callback still runs with this
        // window open.
        showFeatures();
        CloseWindow();
    }

    [RelayCommand]
    void ShowPrivacyPolicy() => browse(VallavanSite.Current.PrivacyPolicy);

    [RelayCommand]
    void Close() => CloseWindow();

    /// <summary>
    /// Lays the JSON out with one field to a line. The post itself is built to be sent, so
    /// it is not pretty: one long line, with no spaces after the commas or the colons.
    /// </summary>
    static string Indent(string json)
    {
        // The document has to be parsed and written again to change the layout, because
        // Utf8JsonWriter only indents what it writes itself.
        using var document = JsonDocument.Parse(json);
        var buffer = new ArrayBufferWriter<byte>();
        using (var writer = new Utf8JsonWriter(buffer, new JsonWriterOptions
        {
            Indented = true,
            Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping
        }))
        {
            // Disposing the writer flushes it, so the buffer is complete only after this block
            // ends.
            document.WriteTo(writer);
        }

        return Encoding.UTF8.GetString(buffer.WrittenSpan);
    }
}

/// <summary>One field the post carries and what it tells them.</summary>
public sealed record TelemetryFieldNote(string Field, string Meaning) : IUnchanging;
