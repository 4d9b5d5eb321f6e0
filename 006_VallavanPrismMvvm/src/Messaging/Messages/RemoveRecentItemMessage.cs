/*
 * Message that pairs a WorkspaceSourceRef with a DateTime, and equality requires both values to
 * match.
 */
using System;
using Vallavan.Basis;
using Vallavan.Workspace;

namespace Vallavan.Prism.Mvvm.Messaging.Messages;

    public sealed record RemoveRecentItemMessage (WorkspaceSourceRef Source, DateTime Time) : IPrismMessage;
