/*
 * Models the closed set of nine messages a package cache agent accepts, shaped like an F# union:
 * each nested sealed record is one case, the New* factories build cases, and the Is* properties
 * and Tag identify them. Every case carries a Reply that the agent completes. IAgentMessage.Reply
 * exposes that reply generically, Descriptor classifies the message, and ReplyDroppedMessage
 * answers the caller when the message is discarded without being handled. Adding a case means
 * updating Tags, Tag, Descriptor, ReplyDroppedMessage and Reply together, because each one
 * switches over every case.
 */
using Microsoft.FSharp.Core;
using Vallavan.Basis.Agent;
using Vallavan.FileSystem;
using System;

namespace Vallavan.Workspace
{
    public abstract record PackageCacheAgentMessage :
        IAgentMessage
    {
        /// <summary>
        /// Derived types must be in this assembly, so the nested records are the cases the switches
        /// below cover.
        /// </summary>
        private protected PackageCacheAgentMessage() { }

        /// <summary>The case numbers, as Tag gives them.</summary>
        public static class Tags
        {
            public const int TryGetPackage = 0;
            public const int Start = 1;
            public const int Stop = 2;
            public const int Rescan = 3;
            public const int GetOrAdd = 4;
            public const int AcquirePackage = 5;
            public const int ReleasePackage = 6;
            public const int WipeCleanPackage = 7;
            public const int WipeClean = 8;
        }

        /// <summary>
        /// Each factory returns the base type rather than the concrete record, so callers build
        /// messages the way F# code builds union cases.
        /// </summary>
        public static PackageCacheAgentMessage NewTryGetPackage(
            FilePath item1, 
            Reply<FSharpOption<IPackageCacheModuleAgent>> item2) => 
            new TryGetPackage(item1, item2);
        public bool IsTryGetPackage => this is TryGetPackage;

        public static PackageCacheAgentMessage NewStart(
            Reply<Unit> item) => 
            new Start(item);
        public bool IsStart => this is Start;

        public static PackageCacheAgentMessage NewStop(
            Reply<Unit> item) => 
            new Stop(item);
        public bool IsStop => this is Stop;

        public static PackageCacheAgentMessage NewRescan(
            Reply<Unit> item) => 
            new Rescan(item);
        public bool IsRescan => this is Rescan;

        public static PackageCacheAgentMessage NewGetOrAdd(
            IFileAccessor item1, 
            FSharpOption<Module> item2, 
            FSharpOption<PackageSignature> item3, 
            Reply<IPackageCacheModuleAgent> item4) => 
            new GetOrAdd(item1, item2, item3, item4);
        public bool IsGetOrAdd => this is GetOrAdd;

        public static PackageCacheAgentMessage NewAcquirePackage(
            FilePath item1, 
            FSharpOption<string> _holder, 
            Reply<FSharpOption<IPackageCachePackageHandle>> item3) => 
            new AcquirePackage(item1, _holder, item3);
        public bool IsAcquirePackage => this is AcquirePackage;

        public static PackageCacheAgentMessage NewReleasePackage(
            FilePath item1, 
            FSharpOption<string> _holder, 
            Reply<Unit> item3) => 
            new ReleasePackage(item1, _holder, item3);
        public bool IsReleasePackage => this is ReleasePackage;

        public static PackageCacheAgentMessage NewWipeCleanPackage(
            FilePath item1, 
            Reply<Unit> item2) => 
            new WipeCleanPackage(item1, item2);
        public bool IsWipeCleanPackage => this is WipeCleanPackage;

        public static PackageCacheAgentMessage NewWipeClean(
            Reply<Unit> item) => 
            new WipeClean(item);
        public bool IsWipeClean => this is WipeClean;

        /// <summary>
        /// These numbers repeat the Tags constants as literals, so the two must change together.
        /// The switch expression has no default arm, so an unlisted derived type throws
        /// SwitchExpressionException.
        /// </summary>
        public int Tag => this switch
        {
            TryGetPackage => 0,
            Start => 1,
            Stop => 2,
            Rescan => 3,
            GetOrAdd => 4,
            AcquirePackage => 5,
            ReleasePackage => 6,
            WipeCleanPackage => 7,
            WipeClean => 8
        };

        /// <summary>
        /// TryGetPackage is the only case described as a query. Rescan is the only command not
        /// marked critical; every other command uses CriticalExternalCommand.
        /// </summary>
        public AgentMessageDescriptor Descriptor => this switch
        {
            TryGetPackage => AgentMessageDescriptor.ExternalQuery("TryGetPackage"),
            Start => AgentMessageDescriptor.CriticalExternalCommand("Start"),
            Stop => AgentMessageDescriptor.CriticalExternalCommand("Stop"),
            Rescan => AgentMessageDescriptor.ExternalCommand("Rescan"),
            GetOrAdd => AgentMessageDescriptor.CriticalExternalCommand("GetOrAdd"),
            AcquirePackage => AgentMessageDescriptor.CriticalExternalCommand("AcquirePackage"),
            ReleasePackage => AgentMessageDescriptor.CriticalExternalCommand("ReleasePackage"),
            WipeCleanPackage => AgentMessageDescriptor.CriticalExternalCommand("WipeCleanPackage"),
            WipeClean => AgentMessageDescriptor.CriticalExternalCommand("WipeClean")
        };

        /// <summary>
        /// Completes the pending reply so the sender is not left waiting on a discarded message.
        /// The outcome depends on the case: lookup-style cases succeed with None, so a dropped
        /// AcquirePackage reads as "no handle" rather than an error; ReleasePackage succeeds; every
        /// other case fails with a "Dropped message" exception. The switch has no default, so a
        /// type not listed here is left unanswered.
        /// </summary>
        public void ReplyDroppedMessage()
        {
            switch (this)
            {
                case TryGetPackage msg:
                    // None tells the caller no module agent was found. The caller cannot tell this
                    // apart from a real miss.
                    msg.Item2.Ok(FSharpOption<IPackageCacheModuleAgent>.None);
                    break;
                case Start msg:
                    msg.Item.Fail(new Exception("Dropped message"));
                    break;
                case Stop msg:
                    msg.Item.Fail(new Exception("Dropped message"));
                    break;
                case Rescan msg:
                    msg.Item.Fail(new Exception("Dropped message"));
                    break;
                // The reply type is not an option, so there is no "not found" value to return, and
                // a dropped GetOrAdd must fail.
                case GetOrAdd msg:
                    msg.Item4.Fail(new Exception("Dropped message"));
                    break;
                case AcquirePackage msg:
                    msg.Item3.Ok(FSharpOption<IPackageCachePackageHandle>.None);
                    break;
                case ReleasePackage msg:
                    // F# represents the unit value as null, so this completes the release as a
                    // success.
                    msg.Item3.Ok(null);
                    break;
                case WipeCleanPackage msg:
                    msg.Item2.Fail(new Exception("Dropped message"));
                    break;
                case WipeClean msg:
                    msg.Item.Fail(new Exception("Dropped message"));
                    break;
            }
        }

        /// <summary>
        /// Every case maps to Some of its reply, so this never yields None for the cases shown. The
        /// interface lets generic agent code reach the reply without knowing the concrete case.
        /// </summary>
        FSharpOption<IReply> IAgentMessage.Reply => this switch
        {
            TryGetPackage msg => FSharpOption<IReply>.Some(msg.Item2),
            Start msg => FSharpOption<IReply>.Some(msg.Item),
            Stop msg => FSharpOption<IReply>.Some(msg.Item),
            Rescan msg => FSharpOption<IReply>.Some(msg.Item),
            GetOrAdd msg => FSharpOption<IReply>.Some(msg.Item4),
            AcquirePackage msg => FSharpOption<IReply>.Some(msg.Item3),
            ReleasePackage msg => FSharpOption<IReply>.Some(msg.Item3),
            WipeCleanPackage msg => FSharpOption<IReply>.Some(msg.Item2),
            WipeClean msg => FSharpOption<IReply>.Some(msg.Item)
        };

        /// <summary>
        /// The lower-case internal properties alias the positional ones, exposing item1/item2-style
        /// names inside the assembly alongside the public Item1/Item2.
        /// </summary>
        public sealed record TryGetPackage(
            FilePath Item1,
            Reply<FSharpOption<IPackageCacheModuleAgent>> Item2) : PackageCacheAgentMessage
        { internal FilePath item1 => Item1; internal Reply<FSharpOption<IPackageCacheModuleAgent>> item2 => Item2; }
        public sealed record Start(
            Reply<Unit> Item) : PackageCacheAgentMessage
        { internal Reply<Unit> item => Item; }
        public sealed record Stop(
            Reply<Unit> Item) : PackageCacheAgentMessage
        { internal Reply<Unit> item => Item; }
        public sealed record Rescan(
            Reply<Unit> Item) : PackageCacheAgentMessage
        { internal Reply<Unit> item => Item; }
        /// <summary>
        /// The module and signature are optional inputs, while the reply always expects an agent
        /// back.
        /// </summary>
        public sealed record GetOrAdd(
            IFileAccessor Item1,
            FSharpOption<Module> Item2,
            FSharpOption<PackageSignature> Item3,
            Reply<IPackageCacheModuleAgent> Item4) : PackageCacheAgentMessage
        { internal IFileAccessor item1 => Item1; internal FSharpOption<Module> item2 => Item2; internal FSharpOption<PackageSignature> item3 => Item3; internal Reply<IPackageCacheModuleAgent> item4 => Item4; }
        /// <summary>
        /// The holder is an optional string, named holder in the record and _holder in the factory
        /// and the internal alias. The reply carries an optional handle, which lets the
        /// dropped-message path answer None.
        /// </summary>
        public sealed record AcquirePackage(
            FilePath Item1,
            FSharpOption<string> holder,
            Reply<FSharpOption<IPackageCachePackageHandle>> Item3) : PackageCacheAgentMessage
        { internal FilePath item1 => Item1; internal FSharpOption<string> _holder => holder; internal Reply<FSharpOption<IPackageCachePackageHandle>> item3 => Item3; }
        /// <summary>
        /// ReleasePackage takes the same path and holder shape as AcquirePackage but replies with
        /// Unit only.
        /// </summary>
        public sealed record ReleasePackage(
            FilePath Item1,
            FSharpOption<string> holder,
            Reply<Unit> Item3) : PackageCacheAgentMessage
        { internal FilePath item1 => Item1; internal FSharpOption<string> _holder => holder; internal Reply<Unit> item3 => Item3; }
        /// <summary>
        /// This is the single-path counterpart of WipeClean below, identified by its FilePath.
        /// </summary>
        public sealed record WipeCleanPackage(
            FilePath Item1,
            Reply<Unit> Item2) : PackageCacheAgentMessage
        { internal FilePath item1 => Item1; internal Reply<Unit> item2 => Item2; }
        public sealed record WipeClean(
            Reply<Unit> Item) : PackageCacheAgentMessage
        { internal Reply<Unit> item => Item; }
    }
}
