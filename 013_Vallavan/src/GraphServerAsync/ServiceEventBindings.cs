using System;

namespace GraphServerAsync;

/// <summary>
/// Formats failures as plain message text, without type or stack trace.
/// </summary>
internal static partial class ServiceEventBindings
{
    /// <summary>
    /// Describe a failure by its message.
    /// </summary>
    internal static string ExceptionFormatting(Exception error) => error.Message;
}
