/*
 * Message that carries two int symbol values, source first and target second, and compares them by
 * value.
 */
using Vallavan.Basis;

namespace Vallavan.Prism.Mvvm.Messaging.Messages;


public sealed record OpenNamespaceToNamespaceObjectUsagesMessage (int SourceObjectSymbol, int TargetObjectSymbol) : IPrismMessage;
