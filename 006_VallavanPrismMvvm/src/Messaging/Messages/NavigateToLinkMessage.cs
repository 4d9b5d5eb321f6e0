/*
 * Message that carries one Link target, and record equality compares instances by that Link.
 */
using Vallavan.Basis;
using Vallavan.Semantics;

namespace Vallavan.Prism.Mvvm.Messaging.Messages;

    public sealed record NavigateToLinkMessage (Link Target) : IPrismMessage;
