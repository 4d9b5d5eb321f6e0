/*
 * Message that carries a single NamespaceName, with value equality supplied by the record.
 */
using Vallavan.Basis;
using Vallavan.Syntax;

namespace Vallavan.Prism.Mvvm.Messaging.Messages;


public sealed record NavigateToNamespaceMessage (NamespaceName Namespace) : IPrismMessage;
