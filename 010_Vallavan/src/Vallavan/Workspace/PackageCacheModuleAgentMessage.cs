/*
 * Defines the three messages a package-cache agent can receive, Start, ProcessDirectory and
 * Complete, as a union type whose cases are told apart by subclass type and by an integer Tag.
 * Start and Complete each carry a Reply<Unit> that the sender waits on. ProcessDirectory carries
 * nothing and is shared as one static instance. Through IAgentMessage the agent infrastructure
 * reads each message's Descriptor and Reply, and calls ReplyToDroppedMessage to fail a waiting
 * sender when the message is discarded. Equality and hashing check the Tag first and then the
 * carried reply.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Microsoft.FSharp.Core;
using Vallavan.Basis.Agent;

namespace Vallavan.Workspace
{
    /// <summary>
    /// Abstract base of the cases; callers build messages through NewStart, the ProcessDirectory
    /// property and NewComplete rather than the constructors.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [RequireQualifiedAccess]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    [CompilationMapping(SourceConstructFlags.SumType)]
    public abstract class PackageCacheModuleAgentMessage : IEquatable<PackageCacheModuleAgentMessage>, IStructuralEquatable, IAgentMessage
    {
        /// <summary>
        /// The internal constructor stops code outside this assembly from deriving new cases, and
        /// DynamicDependency keeps the fields, properties and nested case types from being trimmed.
        /// </summary>
        [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicNestedTypes | DynamicallyAccessedMemberTypes.NonPublicNestedTypes | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(PackageCacheModuleAgentMessage))]
        [DebuggerNonUserCode]
        internal PackageCacheModuleAgentMessage() { }
        /// <summary>
        /// Each call allocates a new Start wrapping the given reply; the reply is later completed
        /// by the agent or failed by ReplyToDroppedMessage.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
        public static PackageCacheModuleAgentMessage NewStart(Reply<Unit> item) { return new Start(item);  }
        public bool IsStart { get { return this is Start; } }
        /// <summary>
        /// Returns the same shared instance on every call, so all ProcessDirectory messages are one
        /// object.
        /// </summary>
        public static PackageCacheModuleAgentMessage ProcessDirectory { [CompilationMapping(SourceConstructFlags.UnionCase, 1)] get { return _unique_ProcessDirectory; } }
        /// <summary>
        /// The case class is internal, so outside code must use this property rather than a type
        /// test to recognise the case.
        /// </summary>
        public bool IsProcessDirectory { get { return this is _ProcessDirectory; } }
        [CompilationMapping(SourceConstructFlags.UnionCase, 2)]
        public static PackageCacheModuleAgentMessage NewComplete(Reply<Unit> item) { return new Complete(item);  }
        public bool IsComplete { get { return this is Complete; } }
        /// <summary>
        /// Numbering is Start 0, ProcessDirectory 1, Complete 2, matching the case indexes in the
        /// CompilationMapping attributes; any instance that is neither Complete nor
        /// _ProcessDirectory falls through to 0.
        /// </summary>
        public int Tag
        {
            get
            {
                if (this is Complete)
                { return 2; }
                if (this is _ProcessDirectory)
                { return 1; }
                return 0;
            }
        }
        [SpecialName]
        [DebuggerNonUserCode]
        internal object __DebugDisplay()
        {
            // Debugger display uses structured %A formatting, with the extra flags shortening the
            // output compared with ToString.
            return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<PackageCacheModuleAgentMessage, string>>(new PrintfFormat<FSharpFunc<PackageCacheModuleAgentMessage, string>, Unit, string, string, string>("%+0.8A")).Invoke(this);
        }
        public override string ToString()
        {
            return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<PackageCacheModuleAgentMessage, string>>(new PrintfFormat<FSharpFunc<PackageCacheModuleAgentMessage, string>, Unit, string, string, PackageCacheModuleAgentMessage>("%+A")).Invoke(this);
        }
        /// <summary>
        /// Hash mixes a fixed case number with the hash of the carried reply, taken through the
        /// given comparer so it stays consistent with Equals(obj, comp).
        /// </summary>
        public int GetHashCode(IEqualityComparer comp)
        {
            if (this == null)
            { return 0; }
            if (this is Start start)
            {
                int i = 0;
                int item = LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<Reply<Unit>>(comp, start.item);
                // With i = 0 the shift terms add nothing, so a Start hashes to -1640531527 plus
                // the reply's hash; for Complete, i = 2 adds (2 << 6) + (2 >> 2) = 128 + 0 = 128.
                return -1640531527 + (item + ((i << 6) + (i >> 2)));
            }
            if (this is Complete complete)
            {
                int i = 2;
                int item = LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<Reply<Unit>>(comp, complete.item);
                return -1640531527 + (item + ((i << 6) + (i >> 2)));
            }
            // ProcessDirectory has no payload, so its hash is just its Tag, 1.
            return this.Tag;
        }
        /// <summary>
        /// Passing the generic equality comparer keeps this hash in step with the parameterless
        /// Equals used by dictionaries and sets.
        /// </summary>
        public sealed override int GetHashCode()
        {
            return this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);
        }
        /// <summary>
        /// Two messages are equal only when their tags match and, for Start or Complete, their
        /// replies compare equal under the given comparer.
        /// </summary>
        public bool Equals(PackageCacheModuleAgentMessage obj, IEqualityComparer comp)
        {
            if (this == null)
            {
                return obj == null;
            }
            else
            {
                if (obj != null)
                {
                    int tag1 = this.Tag;
                    int tag2 = obj.Tag;
                    // Matching tags guarantee obj is the same case as this, so the casts below
                    // cannot fail.
                    if (tag1 == tag2)
                    {
                        if (this is Start x1_2)
                        {
                            Start x2_1 = (Start)obj;
                            return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<Reply<Unit>>(comp, x1_2.item, x2_1.item);
                        }
                        else if (this is Complete x1_3)
                        {
                            Complete x2_2 = (Complete)obj;
                            return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<Reply<Unit>>(comp, x1_3.item, x2_2.item);
                        }
                        else
                        {
                            // Both are ProcessDirectory, which holds no data, so equal tags are
                            // enough.
                            return true;
                        }
                    }
                    else
                    {
                        return false;
                    }
                }
                else
                {
                    return false;
                }
            }
        }
        /// <summary>
        /// Any object that is not a PackageCacheModuleAgentMessage, including null, is unequal.
        /// </summary>
        public bool Equals(object? obj, IEqualityComparer comp)
        {
            PackageCacheModuleAgentMessage y = obj as PackageCacheModuleAgentMessage;
            if (y != null)
            {
                return this.Equals(y, comp);
            }
            else
            {
                return false;
            }
        }
        /// <summary>
        /// Fails the waiting reply with a "Dropped message." exception so the sender of Start or
        /// Complete is not left waiting; ProcessDirectory has no reply, so nothing happens for it.
        /// </summary>
        public void ReplyToDroppedMessage()
        {
            PackageCacheModuleAgentMessage matchValue = this;
            if (matchValue is Start _start)
            {
                _start.item.Fail(new Exception("Dropped message."));
            }
            else if (matchValue is Complete _complete)
            {
                _complete.item.Fail(new Exception("Dropped message."));
            }
            return;
        }
        /// <summary>
        /// Start and Complete are reported as critical external commands, ProcessDirectory as a
        /// critical internal command.
        /// </summary>
        public AgentMessageDescriptor Descriptor
        {
            get
            {
                PackageCacheModuleAgentMessage matchValue = this;
                if (matchValue is Start)
                {
                    return AgentMessageDescriptor.CriticalExternalCommand("Start");
                }
                else
                {
                    if (matchValue is _ProcessDirectory)
                    {
                        return AgentMessageDescriptor.CriticalInternalCommand("ProcessDirectory");
                    }
                    else
                    {
                        // Reached for Complete, since the other two cases are tested first.
                        return AgentMessageDescriptor.CriticalExternalCommand("Complete");
                    }
                }
            }
        }
        /// <summary>
        /// Exposes the reply as a non-generic IReply so the infrastructure can handle it without
        /// knowing the message type.
        /// </summary>
        FSharpOption<IReply> IAgentMessage.Reply
        {
            get
            {
                PackageCacheModuleAgentMessage matchValue = this;
                if (matchValue is Start)
                {
                    Start _start = (Start)matchValue;
                    return FSharpOption<IReply>.Some((((IReply)(_start.item))));
                }
                else
                {
                    if (matchValue is Complete)
                    {
                        Complete _complete = (Complete)matchValue;
                        return FSharpOption<IReply>.Some((((IReply)(_complete.item))));
                    }
                    else
                    {
                        // null is how FSharpOption represents None, meaning ProcessDirectory gives
                        // no reply.
                        return null;
                    }
                }
            }
        }
        /// <summary>
        /// Same structure as the comparer overload, but compares replies with the generic
        /// equivalence-relation equality instead of a supplied comparer.
        /// </summary>
        public bool Equals(PackageCacheModuleAgentMessage? obj)
        {
            if (this == null)
            {
                return obj == null;
            }
            else
            {
                if (obj != null)
                {
                    int tag1 = this.Tag;
                    int tag2 = obj.Tag;
                    if (tag1 == tag2)
                    {
                        bool matchValue;
                        PackageCacheModuleAgentMessage x1 = (PackageCacheModuleAgentMessage)this;
                        if (x1 is Start)
                        {
                            matchValue = true;
                        }
                        else
                        {
                            matchValue = false;
                        }
                        // matchValue records whether this is a Start; if not, the code checks for
                        // Complete next and otherwise treats both sides as ProcessDirectory.
                        if (matchValue)
                        {
                            PackageCacheModuleAgentMessage x1_1 = (PackageCacheModuleAgentMessage)this;
                            Start x1_2 = (Start)x1_1;
                            PackageCacheModuleAgentMessage x2_1 = obj;
                            Start x2_2 = (Start)x2_1;
                            return LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<Reply<Unit>>(x1_2.item, x2_2.item);
                        }
                        else
                        {
                            PackageCacheModuleAgentMessage matchValue_1 = (PackageCacheModuleAgentMessage)this;
                            if (matchValue_1 is Complete)
                            {
                                PackageCacheModuleAgentMessage matchValue_2 = obj;
                                Complete x1_3 = (Complete)matchValue_1;
                                Complete x2_2 = (Complete)matchValue_2;
                                return LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<Reply<Unit>>(x1_3.item, x2_2.item);
                            }
                            else
                            {
                                return true;
                            }
                        }
                    }
                    else
                    {
                        return false;
                    }
                }
                else
                {
                    return false;
                }
            }
        }
        /// <summary>
        /// Non-union objects and null give false; otherwise the typed Equals decides.
        /// </summary>
        public sealed override bool Equals(object? obj)
        {
            PackageCacheModuleAgentMessage y = obj as PackageCacheModuleAgentMessage;
            if (y != null)
            {
                return this.Equals(y);
            }
            else
            {
                return false;
            }
        }
        /// <summary>
        /// Case 0, carrying the reply that confirms the start request.
        /// </summary>
        [Serializable]
        [SpecialName]
        [DebuggerTypeProxy(typeof(StartDebugProxy))]
        [DebuggerDisplay("{__DebugDisplay(),nq}")]
        public class Start : PackageCacheModuleAgentMessage
        {
            /// <summary>
            /// Hidden from the debugger's field view; the value is shown through Item and
            /// StartDebugProxy instead.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly Reply<Unit> item;
            [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(PackageCacheModuleAgentMessage))]
            [DebuggerNonUserCode]
            internal Start(Reply<Unit> item) : base()
            {
                this.item = item;
            }
            [CompilationMapping(SourceConstructFlags.Field, 0, 0)]
            [DebuggerNonUserCode]
            public Reply<Unit> Item { [DebuggerNonUserCode]get { return this.item; } }
        }
        /// <summary>
        /// Case 1; its single instance lives in _unique_ProcessDirectory, so code should not create
        /// further instances.
        /// </summary>
        [Serializable]
        [SpecialName]
        [DebuggerTypeProxy(typeof(ProcessDirectoryDebugProxy))]
        [DebuggerDisplay("{__DebugDisplay(),nq}")]
        internal class _ProcessDirectory : PackageCacheModuleAgentMessage
        {
            [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(PackageCacheModuleAgentMessage))]
            [DebuggerNonUserCode]
            internal _ProcessDirectory() : base()
            {
            }
        }
        /// <summary>
        /// Case 2, carrying the reply that confirms completion, laid out like Start.
        /// </summary>
        [Serializable]
        [SpecialName]
        [DebuggerTypeProxy(typeof(CompleteDebugProxy))]
        [DebuggerDisplay("{__DebugDisplay(),nq}")]
        public class Complete : PackageCacheModuleAgentMessage
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly Reply<Unit> item;
            [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(PackageCacheModuleAgentMessage))]
            [DebuggerNonUserCode]
            internal Complete(Reply<Unit> item) : base()
            {
                this.item = item;
            }
            [CompilationMapping(SourceConstructFlags.Field, 2, 0)]
            [DebuggerNonUserCode]
            public Reply<Unit> Item { [DebuggerNonUserCode]get { return this.item; } }
        }
        /// <summary>
        /// The shared instance returned by the ProcessDirectory property, created once when the
        /// type is initialised.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static readonly PackageCacheModuleAgentMessage _unique_ProcessDirectory =
            new _ProcessDirectory();
        /// <summary>
        /// The debugger shows this proxy in place of a Start, exposing only its reply as Item.
        /// </summary>
        [SpecialName]
        internal class StartDebugProxy
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal Start _obj;
            [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(PackageCacheModuleAgentMessage))]
            [DebuggerNonUserCode]
            public StartDebugProxy(Start obj)
            {
                this._obj = obj;
            }
            [CompilationMapping(SourceConstructFlags.Field, 0, 0)]
            [DebuggerNonUserCode]
            public Reply<Unit> Item { [DebuggerNonUserCode]get { return this._obj.item; } }
        }
        /// <summary>
        /// This proxy has no members, so the debugger shows ProcessDirectory with no fields.
        /// </summary>
        [SpecialName]
        internal class ProcessDirectoryDebugProxy
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal _ProcessDirectory _obj;
            [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(PackageCacheModuleAgentMessage))]
            [DebuggerNonUserCode]
            public ProcessDirectoryDebugProxy(_ProcessDirectory obj)
            {
                this._obj = obj;
            }
        }
        /// <summary>
        /// Shows a Complete in the debugger through its reply, as StartDebugProxy does for Start.
        /// </summary>
        [SpecialName]
        internal class CompleteDebugProxy
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal Complete _obj;
            [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(PackageCacheModuleAgentMessage))]
            [DebuggerNonUserCode]
            public CompleteDebugProxy(Complete obj)
            {
                this._obj = obj;
            }
            [CompilationMapping(SourceConstructFlags.Field, 2, 0)]
            [DebuggerNonUserCode]
            public Reply<Unit> Item { [DebuggerNonUserCode]get { return this._obj.item; } }
        }
    }
}
