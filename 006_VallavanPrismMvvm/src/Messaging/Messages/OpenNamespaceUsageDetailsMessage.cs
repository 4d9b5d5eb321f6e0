/*
 * Message that pairs a source and a target NamespaceName, so swapping the two makes the records
 * unequal.
 */
using Vallavan.Basis;
using Vallavan.Syntax;

namespace Vallavan.Prism.Mvvm.Messaging.Messages;


public sealed record OpenNamespaceUsageDetailsMessage (NamespaceName Source, NamespaceName Target) : IPrismMessage;
