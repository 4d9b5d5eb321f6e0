/*
 * Token for one workspace's channel; tokens with equal ids compare equal.
 */
using Vallavan.Workspace;

namespace Vallavan.Prism.Mvvm.Messaging.Tokens;

public sealed record WorkspaceToken(WorkspaceId id) : IPrismChannelToken;
