using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Threading.Tasks;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Vallavan.Basis;
using Vallavan.Basis.Cleanup;
using Vallavan.Graph;
using Vallavan.Graph.Server;
using GraphServerAsync;
using S = System.Threading.Lock;

namespace Vallavan.Graph {
    /// <summary>CodeGraphServiceSupervisorHistoryItem</summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.RecordType)]
    public sealed class CodeGraphServiceSupervisorHistoryItem : IEquatable<CodeGraphServiceSupervisorHistoryItem>, global::System.Collections.IStructuralEquatable, IComparable<CodeGraphServiceSupervisorHistoryItem>, IComparable, global::System.Collections.IStructuralComparable {
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)] internal CodeGraphStatus status;
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)] internal DateTimeOffset sourceTimestamp;
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)] internal FSharpList<string> exceptions;
        /// <summary>Status : Vallavan.Graph.CodeGraphStatus</summary>
        [CompilationMapping(SourceConstructFlags.Field, 0)]
        public CodeGraphStatus Status { [global::System.Diagnostics.DebuggerNonUserCode()] get { return this.status; } }
        /// <summary>SourceTimestamp : System.DateTimeOffset</summary>
        [CompilationMapping(SourceConstructFlags.Field, 1)]
        public DateTimeOffset SourceTimestamp { [global::System.Diagnostics.DebuggerNonUserCode()] get { return this.sourceTimestamp; } }
        /// <summary>Exceptions : Microsoft.FSharp.Collections.FSharpList&lt;string&gt;</summary>
        [CompilationMapping(SourceConstructFlags.Field, 2)]
        public FSharpList<string> Exceptions { [global::System.Diagnostics.DebuggerNonUserCode()] get { return this.exceptions; } }
        [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(Vallavan.Graph.CodeGraphServiceSupervisorHistoryItem))]
        public CodeGraphServiceSupervisorHistoryItem(CodeGraphStatus status, DateTimeOffset sourceTimestamp, FSharpList<string> exceptions) {
            this.status = status;
            this.sourceTimestamp = sourceTimestamp;
            this.exceptions = exceptions;
        }
        /// <summary>Returns a string representation of the object</summary>
        /// <returns>A string representation of the object.</returns>
        public override string ToString() {
            return global::Microsoft.FSharp.Core.ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<CodeGraphServiceSupervisorHistoryItem, string>  >  (new global::Microsoft.FSharp.Core.PrintfFormat<FSharpFunc<CodeGraphServiceSupervisorHistoryItem, string>  , global::Microsoft.FSharp.Core.Unit, string, string, CodeGraphServiceSupervisorHistoryItem>("%+A")).Invoke(this);
        }
        public int CompareTo(CodeGraphServiceSupervisorHistoryItem obj) {
            if (this == null) {
                if (!(obj == null)) {
                    return -1;
                } else {
                    return 0;
                }
            } else {
                if (!(obj == null)) {
                    {
                        var intermediateResult = this.status.CompareTo(obj.status, LanguagePrimitives.GenericComparer);
                        if (intermediateResult < 0) {
                            return intermediateResult;
                        } else {
                            if (intermediateResult > 0) {
                                return intermediateResult;
                            } else {
                                {
                                    int timestampResult = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<DateTimeOffset>(LanguagePrimitives.GenericComparer, this.sourceTimestamp, obj.sourceTimestamp);
                                    if (timestampResult < 0) {
                                        return timestampResult;
                                    } else {
                                        if (timestampResult > 0) {
                                            return timestampResult;
                                        } else {
                                            return this.exceptions.CompareTo(obj.exceptions, LanguagePrimitives.GenericComparer);
                                        }
                                    }
                                }
                            }
                        }
                    }
                } else {
                    return 1;
                }
            }
        }
        public int CompareTo(object obj) {
            return this.CompareTo((CodeGraphServiceSupervisorHistoryItem)obj);
        }
        public int CompareTo(object obj, global::System.Collections.IComparer comp) {
            CodeGraphServiceSupervisorHistoryItem tupledArg = ((CodeGraphServiceSupervisorHistoryItem)obj);
            if (this == null) {
                if (!((CodeGraphServiceSupervisorHistoryItem)obj == null)) {
                    return -1;
                } else {
                    return 0;
                }
            } else {
                if (!((CodeGraphServiceSupervisorHistoryItem)obj == null)) {
                    {
                        var intermediateResult = this.status.CompareTo(tupledArg.status, comp);
                        if (intermediateResult < 0) {
                            return intermediateResult;
                        } else {
                            if (intermediateResult > 0) {
                                return intermediateResult;
                            } else {
                                {
                                    int timestampResult = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<DateTimeOffset>(comp, this.sourceTimestamp, tupledArg.sourceTimestamp);
                                    if (timestampResult < 0) {
                                        return timestampResult;
                                    } else {
                                        if (timestampResult > 0) {
                                            return timestampResult;
                                        } else {
                                            return this.exceptions.CompareTo(tupledArg.exceptions, comp);
                                        }
                                    }
                                }
                            }
                        }
                    }
                } else {
                    return 1;
                }
            }
        }
        public int GetHashCode(global::System.Collections.IEqualityComparer comp) {
            if (this == null) {
                return 0;
            } else {
                int numHashingEffective = 0;
                numHashingEffective = unchecked(-1640531527 + (this.exceptions.GetHashCode(comp) + ((numHashingEffective << 6) + (numHashingEffective >> 2))));
                numHashingEffective = unchecked(-1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<DateTimeOffset>(comp, this.sourceTimestamp) + ((numHashingEffective << 6) + (numHashingEffective >> 2))));
                numHashingEffective = unchecked(-1640531527 + (this.status.GetHashCode(comp) + ((numHashingEffective << 6) + (numHashingEffective >> 2))));
                return numHashingEffective;
            }
        }
        public override sealed int GetHashCode() {
            return ((global::System.Collections.IStructuralEquatable)this).GetHashCode(LanguagePrimitives.GenericEqualityComparer);
        }
        public bool Equals(object obj, global::System.Collections.IEqualityComparer comp) {
            return this.Equals(obj as CodeGraphServiceSupervisorHistoryItem, comp);
        }
        public bool Equals(CodeGraphServiceSupervisorHistoryItem obj, global::System.Collections.IEqualityComparer comp) {
            if (this == null) {
                return obj == null;
            } else {
                if (!(obj == null)) {
                    if (this.status.Equals(obj.status, comp)) {
                        if (LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<DateTimeOffset>(comp, this.sourceTimestamp, obj.sourceTimestamp)) {
                            return this.exceptions.Equals(obj.exceptions, comp);
                        } else {
                            return false;
                        }
                    } else {
                        return false;
                    }
                } else {
                    return false;
                }
            }
        }
        public bool Equals(CodeGraphServiceSupervisorHistoryItem obj) {
            if (this == null) {
                return obj == null;
            } else {
                if (!(obj == null)) {
                    if (this.status.Equals(obj.status)) {
                        if (LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<DateTimeOffset>(this.sourceTimestamp, obj.sourceTimestamp)) {
                            return LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpList<string>>(this.exceptions, obj.exceptions);
                        } else {
                            return false;
                        }
                    } else {
                        return false;
                    }
                } else {
                    return false;
                }
            }
        }
        public override sealed bool Equals(object obj) {
            return this.Equals(obj as CodeGraphServiceSupervisorHistoryItem);
        }
    }
}

namespace Vallavan.Graph.Server {
    /// <summary>SupervisedCodeGraphService</summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.RecordType)]
    public sealed class SupervisedCodeGraphService : global::System.IEquatable<SupervisedCodeGraphService>, global::System.Collections.IStructuralEquatable {
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)] internal ICodeGraphService service;
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)] internal FSharpList<CodeGraphServiceSupervisorHistoryItem> history;
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)] internal global::System.IDisposable subscription;
        /// <summary>Service : Vallavan.Graph.Server.ICodeGraphService</summary>
        [CompilationMapping(SourceConstructFlags.Field, 0)]
        public ICodeGraphService Service { [global::System.Diagnostics.DebuggerNonUserCode()] get { return this.service; } }
        /// <summary>History : Microsoft.FSharp.Collections.FSharpList&lt;Vallavan.Graph.CodeGraphServiceSupervisorHistoryItem&gt;</summary>
        [CompilationMapping(SourceConstructFlags.Field, 1)]
        public FSharpList<CodeGraphServiceSupervisorHistoryItem> History { [global::System.Diagnostics.DebuggerNonUserCode()] get { return this.history; } }
        /// <summary>Subscription : System.IDisposable</summary>
        [CompilationMapping(SourceConstructFlags.Field, 2)]
        public global::System.IDisposable Subscription { [global::System.Diagnostics.DebuggerNonUserCode()] get { return this.subscription; } }
        [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(Vallavan.Graph.Server.SupervisedCodeGraphService))]
        public SupervisedCodeGraphService(ICodeGraphService service, FSharpList<CodeGraphServiceSupervisorHistoryItem> history, global::System.IDisposable subscription) {
            this.service = service;
            this.history = history;
            this.subscription = subscription;
        }
        /// <summary>Returns a string representation of the object</summary>
        /// <returns>A string representation of the object.</returns>
        public override string ToString() {
            return global::Microsoft.FSharp.Core.ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<Vallavan.Graph.Server.SupervisedCodeGraphService, string>  >  (new global::Microsoft.FSharp.Core.PrintfFormat<FSharpFunc<Vallavan.Graph.Server.SupervisedCodeGraphService, string>  , global::Microsoft.FSharp.Core.Unit, string, string, Vallavan.Graph.Server.SupervisedCodeGraphService>("%+A")).Invoke(this);
        }
        public int GetHashCode(global::System.Collections.IEqualityComparer comp) {
            if (this == null) {
                return 0;
            } else {
                int numHashingEffective = 0;
                numHashingEffective = unchecked(-1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<global::System.IDisposable>(comp, this.subscription) + ((numHashingEffective << 6) + (numHashingEffective >> 2))));
                numHashingEffective = unchecked(-1640531527 + (this.history.GetHashCode(comp) + ((numHashingEffective << 6) + (numHashingEffective >> 2))));
                numHashingEffective = unchecked(-1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<ICodeGraphService>(comp, this.service) + ((numHashingEffective << 6) + (numHashingEffective >> 2))));
                return numHashingEffective;
            }
        }
        public override sealed int GetHashCode() {
            return ((global::System.Collections.IStructuralEquatable)this).GetHashCode(LanguagePrimitives.GenericEqualityComparer);
        }
        public bool Equals(object obj, global::System.Collections.IEqualityComparer comp) {
            return this.Equals(obj as Vallavan.Graph.Server.SupervisedCodeGraphService, comp);
        }
        public bool Equals(Vallavan.Graph.Server.SupervisedCodeGraphService obj, global::System.Collections.IEqualityComparer comp) {
            if (this == null) {
                return obj == null;
            } else {
                if (!(obj == null)) {
                    if (LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<ICodeGraphService>(comp, this.service, obj.service)) {
                        if (this.history.Equals(obj.history, comp)) {
                            return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<global::System.IDisposable>(comp, this.subscription, obj.subscription);
                        } else {
                            return false;
                        }
                    } else {
                        return false;
                    }
                } else {
                    return false;
                }
            }
        }
        public bool Equals(Vallavan.Graph.Server.SupervisedCodeGraphService obj) {
            if (this == null) {
                return obj == null;
            } else {
                if (!(obj == null)) {
                    if (LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<ICodeGraphService>(this.service, obj.service)) {
                        if (LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<Microsoft.FSharp.Collections.FSharpList<Vallavan.Graph.CodeGraphServiceSupervisorHistoryItem>>(this.history, obj.history)) {
                            return LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<global::System.IDisposable>(this.subscription, obj.subscription);
                        } else {
                            return false;
                        }
                    } else {
                        return false;
                    }
                } else {
                    return false;
                }
            }
        }
        public override sealed bool Equals(object obj) {
            return this.Equals(obj as Vallavan.Graph.Server.SupervisedCodeGraphService);
        }
    }

    /// <summary>Provides services that allow one to supervise the history of all existing code graph services.</summary>
    [Serializable]
    [global::Microsoft.FSharp.Core.Sealed]
    [CompilationMapping(SourceConstructFlags.ObjectType)]
    public sealed partial class CodeGraphServiceSupervisor : ICodeGraphServiceSupervisor {
        internal ResourceTracker<global::Vallavan.Graph.Server.CodeGraphServiceSupervisor> usage;
        internal FSharpEvent<CodeGraphServiceSupervisorEvent> serviceChanged;
        internal S gate;
        internal FSharpMap<CodeGraphServiceId, SupervisedCodeGraphService> serviceResources;
        internal static int sequence;
        public static ICodeGraphServiceSupervisor New() {
            return new global::Vallavan.Graph.Server.CodeGraphServiceSupervisor();
        }
        event FSharpHandler<CodeGraphServiceSupervisorEvent> ICodeGraphServiceSupervisor.ServiceChanged {
            add {
                ((IDelegateEvent<FSharpHandler<CodeGraphServiceSupervisorEvent>>)(this.serviceChanged.Publish)).AddHandler(value);
            }
            remove {
                ((IDelegateEvent<FSharpHandler<CodeGraphServiceSupervisorEvent>>)(this.serviceChanged.Publish)).RemoveHandler(value);
            }
        }
        ImmutableArray<CodeGraphServiceSupervisorHistoryItem> ICodeGraphServiceSupervisor.History(CodeGraphServiceId serviceId) {
            global::System.Collections.Generic.IDictionary<CodeGraphServiceId, SupervisedCodeGraphService> serviceResources = this.serviceResources;
            SupervisedCodeGraphService v;
            FSharpList<CodeGraphServiceSupervisorHistoryItem> history;
            if (serviceResources.TryGetValue(serviceId, out v)) {
                history = v.history;
            } else {
                history = FSharpList<CodeGraphServiceSupervisorHistoryItem>.Empty;
            }
            return ImmutableArray.CreateRange<CodeGraphServiceSupervisorHistoryItem>(Microsoft.FSharp.Collections.ListModule.Reverse<CodeGraphServiceSupervisorHistoryItem>(history));
        }
        ValueTask global::System.IAsyncDisposable.DisposeAsync() {
            return this.usage.DisposeAsync(new ServiceEventBindings.DisposeServicesFunction(this), null);
        }
        static CodeGraphServiceSupervisor() {
            ServiceEventBindings.InitializationState = 0;
            _ = ServiceEventBindings.InitializationState;
        }
    }
}

namespace App.Comparison {
    internal static class SupervisorOperations {
        internal static void Unsubscribe(global::Vallavan.Graph.Server.CodeGraphServiceSupervisor supervisor, global::Vallavan.Graph.CodeGraphServiceId serviceId, global::Microsoft.FSharp.Core.Unit unit) {
            SupervisedCodeGraphService supervised = supervisor.serviceResources[serviceId];
            S gate = supervisor.gate;
            var scope = gate.EnterScope();
            try {
                supervised.subscription.Dispose();
                supervisor.serviceResources = MapModule.Remove<CodeGraphServiceId, SupervisedCodeGraphService>(serviceId, supervisor.serviceResources);
            } finally {
                scope.Dispose();
            }
        }
        internal static void AppendStatusHistory(global::Vallavan.Graph.Server.CodeGraphServiceSupervisor supervisor, global::Vallavan.Graph.CodeGraphServiceId serviceId, global::Vallavan.Graph.CodeGraphStatusChangedEvent ev) {
            S gate = supervisor.gate;
            var scope = gate.EnterScope();
            try {
                SupervisedCodeGraphService supervised = supervisor.serviceResources[serviceId];
                CodeGraphServiceSupervisorHistoryItem historyItem = new CodeGraphServiceSupervisorHistoryItem(ev.status, ev.timestamp, Microsoft.FSharp.Collections.ListModule.Map<Exception, string>(FuncConvert.FromFunc<Exception, string>(ServiceEventBindings.ExceptionFormatting), ev.exceptions));
                SupervisedCodeGraphService updated = new SupervisedCodeGraphService(supervised.service, FSharpList<CodeGraphServiceSupervisorHistoryItem>.Cons(historyItem, supervised.history), supervised.subscription);
                supervisor.serviceResources = MapModule.Add<CodeGraphServiceId, SupervisedCodeGraphService>(serviceId, updated, supervisor.serviceResources);
            } finally {
                scope.Dispose();
            }
        }
    }
}
