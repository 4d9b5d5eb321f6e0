/*
 * Declares the lifecycle event kinds and history actors for supervised graph services, and the
 * interface for registering a service and reading its history by CodeGraphServiceId.
 */
using System;
using System.Collections.Immutable;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Serilog;

namespace Vallavan.Graph {
public enum CodeGraphServiceSupervisorEventKind {

    /// <summary>
    /// These members have implicit values 0 to 3 in declaration order, so reordering them changes
    /// their numbers.
    /// </summary>
    Created,
    Destroyed,
    Retired,
    Started

}

public enum CodeGraphServiceSupervisorHistoryActor {

    /// <summary>
    /// Unknown is first, so its value is 0 and it is the default actor.
    /// </summary>
    Unknown,
    User,
    Application

}

public interface ICodeGraphServiceSupervisor : IAsyncDisposable {

    FSharpList<ICodeGraphService> Services { get; }

    event FSharpHandler<CodeGraphServiceSupervisorEvent> ServiceChanged;

    void Supervise(ICodeGraphService service);

    ImmutableArray<CodeGraphServiceSupervisorHistoryItem> History(CodeGraphServiceId serviceId);

}

}
