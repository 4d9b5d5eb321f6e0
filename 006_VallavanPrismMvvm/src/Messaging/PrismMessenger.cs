/*
 * Routes messages through the shared weak-reference messenger on channels keyed by token: one
 * application-wide channel and one per workspace. Each instance is bound to one token. Send picks
 * the channel by the token's type. Register and Unregister add or drop all of a recipient's
 * handlers, and workspace instances also cover the application channel.
 */
using CommunityToolkit.Mvvm.Messaging;
using Vallavan.Basis;
using Vallavan.Prism.Mvvm.Messaging.Tokens;
using Vallavan.Workspace;
using System.Diagnostics;

namespace Vallavan.Prism.Mvvm.Messaging;

public sealed class PrismMessenger
{
  static Trace<PrismMessenger> trace = Tracers.trace<PrismMessenger>();

  static readonly IMessenger defaultMessenger = WeakReferenceMessenger.Default;
  static readonly ApplicationToken applicationToken = new();

  /// <summary>
  /// Built on the first read of Application and shared after that.
  /// </summary>
  static readonly Lazy<PrismMessenger> applicationMessenger =
    new(() =>
        {
          return new PrismMessenger(defaultMessenger, applicationToken);
        });

  PrismMessenger(IMessenger messenger, IPrismChannelToken token)
  {
    this.messenger = messenger;
    ChannelToken = token;
  }

  readonly IMessenger messenger;

  public IPrismChannelToken ChannelToken { get; init; }

  public void Send<TMessage>(TMessage message)
    where TMessage : class, IPrismMessage
  {
    using (trace.Debug())
    {
      // A token of any other type matches no case, so nothing is sent.
      switch (ChannelToken)
      {
        case ApplicationToken token:
          messenger.Send<TMessage, ApplicationToken>(message, token);
          break;

        case WorkspaceToken token:
          messenger.Send<TMessage, WorkspaceToken>(message, token);
          break;
      }
    }
  }

  public void Register(object recipient)
  {
    using (trace.Debug())
    {
      switch (ChannelToken)
      {
        case ApplicationToken token:
          messenger.RegisterAll(recipient, token);
          break;

        case WorkspaceToken token:
          // Workspace recipients also join the application channel, so they receive
          // application-wide messages too.
          messenger.RegisterAll(recipient, applicationToken);
          messenger.RegisterAll(recipient, token);
          break;
      }
    }
  }

  public void Unregister(object recipient)
  {
    using (trace.Debug())
    {
      switch (ChannelToken)
      {
        case ApplicationToken token:
          messenger.UnregisterAll<ApplicationToken>(recipient, token);
          break;

        case WorkspaceToken token:
          // Mirrors Register by leaving both channels.
          messenger.UnregisterAll<ApplicationToken>(recipient, applicationToken);
          messenger.UnregisterAll<WorkspaceToken>(recipient, token);
          break;
      }
    }
  }

  public static PrismMessenger Application => applicationMessenger.Value;

  /// <summary>
  /// Returns a new instance on each call. WorkspaceToken is a record, so tokens with the same id
  /// compare equal and instances for one workspace share a channel.
  /// </summary>
  public static PrismMessenger Workspace(WorkspaceId workspaceId)
  {
    var workspaceToken = new WorkspaceToken(workspaceId);
    return new PrismMessenger(defaultMessenger, workspaceToken);
  }
}
