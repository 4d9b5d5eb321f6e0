namespace Vallavan.Prism.Mvvm.Helpers.Bindings;

using System.Diagnostics;
using System.Windows;

/// <summary>
/// Represents a trace event that captures details about trace events in the binding
/// system.
/// </summary>
/// <param name="Source">
/// The source component where the trace event originated.
/// </param>
/// <param name="EventType">
/// The type of trace event that occurred.
/// </param>
/// <param name="Id">
/// A unique identifier for the specific binding trace event.
/// </param>
/// <param name="Message">
/// A descriptive message providing context about the trace event.
/// </param>
/// <param name="Timestamp">
/// The date and time when the trace event occurred, including offset from UTC.
/// </param>
/// <param name="ThreadId">
/// The identifier of the thread where the instrumentation was invoked.
/// </param>
/// <param name="ProcessId">
/// The operating system process identifier of the trace event, if any.
/// </param>
public sealed record BindingTraceEvent(string Source, TraceEventType EventType, int Id, string Message, DateTimeOffset Timestamp, string? ThreadId, int? ProcessId)
{
    public override string ToString()
        => $"{{ Source = {Source}, EventType = {EventType}, Id = {Id}, Message = {Message}, Timestamp = {Timestamp}, ThreadId = {ThreadId}, ProcessId = {ProcessId} }}";
}

internal sealed class ConsoleTraceListener(Predicate<string> filter) : TraceListener
{
    private Predicate<string> filter = filter;

    #region TraceListener overrides

    /// <summary>
    /// WPF writes the failure text through WriteLine, so Write is ignored to avoid partial output.
    /// </summary>
    public override void Write(string? _) { }

    public override void WriteLine(string? message)
    {
        if (message != null && filter(message))
        {
            Console.WriteLine($@"Binding error: {message}");
        }
    }

    #endregion
}

internal sealed class DebuggerBreakTraceListener(Predicate<string> filter) : TraceListener
{
    private Predicate<string> filter = filter;

    #region TraceListener overrides

    public override void Write(string? _) { }

    public override void WriteLine(string? message)
    {
        if (message != null && filter(message) && Debugger.IsAttached)
        {
            Debugger.Break(); // Breaks when the user is debugging
        }
    }

    #endregion
}

internal sealed class DialogTraceListener(Predicate<string> filter) : TraceListener
{
    /// <summary>
    /// Dialogs are queued through the actor, so the binding thread never blocks on a modal box and
    /// dialogs appear one at a time.
    /// </summary>
    private readonly Actor<MessageBoxMessage> actor = new Actor<MessageBoxMessage>(HandleMessageAsync);
    private readonly Predicate<string> filter = filter;

    public override void Write(string? _) { }


    private static Task HandleMessageAsync(MessageBoxMessage message)
    {
        MessageBoxResult result = MessageBox.Show(message.Message, message.Caption, message.Buttons, message.Icon);

        message.Complete?.Invoke(result);

        return Task.CompletedTask;
    }

    private void HandleResult(MessageBoxResult result)
    {
        // Cancel disposes the actor; later failures are posted but never shown for the rest of
        // this listener's lifetime.
        if (result == MessageBoxResult.Cancel)
        {
            actor.Dispose();
        }
    }

    public override void WriteLine(string? line)
    {
        if (line != null && filter(line))
        {
            MessageBoxMessage message = new MessageBoxMessage(
                Message: line,
                Caption: "Binding Error",
                Buttons: MessageBoxButton.OKCancel,
                Icon: MessageBoxImage.Error,
                Complete: HandleResult  // stop flooding on cancel
            );

            actor.Post(message);
        }
    }
}
