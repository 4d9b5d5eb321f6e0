/*
 * Holds process-wide serialization settings that the static constructor sets once on first use:
 * general-style JSON options, the frozen AutomationPipe write options for sharing, a UTF-8
 * encoding without byte order mark, and a 30-second timeout.
 */
using System;
namespace App.Serialization{
internal static class SerializationDefaults{
[System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
internal static readonly global::System.Text.Json.JsonSerializerOptions SharedJsonOptions;
[System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
internal static readonly global::System.Text.Json.JsonSerializerOptions DefaultJsonOptions;
[System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
internal static readonly global::System.Text.UTF8Encoding Utf8NoBom;
[System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
internal static readonly global::System.TimeSpan DefaultTimeout;
[System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
internal static int RetryCount;
static SerializationDefaults()
{
DefaultJsonOptions=new global::System.Text.Json.JsonSerializerOptions(global::System.Text.Json.JsonSerializerDefaults.General);
// Passing true fills in a default type-info resolver if none is set, then locks the options, so
// any later change to them throws.
global::Vallavan.Prism.Automation.AutomationPipe.WriteOptions.MakeReadOnly(true);
SharedJsonOptions=global::Vallavan.Prism.Automation.AutomationPipe.WriteOptions;
// With false, no byte order mark is emitted.
Utf8NoBom=new global::System.Text.UTF8Encoding(false);
DefaultTimeout=global::System.TimeSpan.FromSeconds(30.0);
}
}
}
