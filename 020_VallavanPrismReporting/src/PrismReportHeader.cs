/*
 * An immutable F# record holding a report's timestamp, workspace and profile name. Equality and
 * hashing take all three fields into account.
 */
using System;
using System.Collections;
using Microsoft.FSharp.Core;

namespace Vallavan.Prism.Reporting
{
    /// <summary>
    /// What every report writes first (IPrismReportWriter.WriteHeader): when it was made, the
    /// workspace it was made from (the source's descriptor) and the licence profile that made it.
    /// Options records that hold a header compare and hash it structurally.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.RecordType)]
    public sealed class PrismReportHeader : IEquatable<PrismReportHeader>, IStructuralEquatable
    {
        internal readonly DateTimeOffset timestamp;
        internal readonly string workspace;
        internal readonly string profileName;

        public PrismReportHeader(DateTimeOffset timestamp, string workspace, string profileName)
        {
            this.timestamp = timestamp;
            this.workspace = workspace;
            this.profileName = profileName;
        }

        [CompilationMapping(SourceConstructFlags.Field, 0)]
        public DateTimeOffset Timestamp => timestamp;

        [CompilationMapping(SourceConstructFlags.Field, 1)]
        public string Workspace => workspace;

        [CompilationMapping(SourceConstructFlags.Field, 2)]
        public string ProfileName => profileName;

        public int GetHashCode(IEqualityComparer comp)
        {
            int num = 0;
            // Fields are folded in reverse order: profileName, then workspace, then timestamp. A
            // null string adds 0. Each step adds the field's hash and the accumulator shifted left
            // 6 and right 2 to the constant. Starting from num = 0, the first step gives
            // -1640531527 + hash(profileName).
            num = -1640531527 + ((profileName?.GetHashCode() ?? 0) + ((num << 6) + (num >> 2)));
            num = -1640531527 + ((workspace?.GetHashCode() ?? 0) + ((num << 6) + (num >> 2)));
            // The timestamp goes through the supplied comparer, so a custom structural comparer
            // affects it, while the two strings always use their own GetHashCode.
            return -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, timestamp) + ((num << 6) + (num >> 2)));
        }

        public override int GetHashCode() => GetHashCode(LanguagePrimitives.GenericEqualityComparer);

        /// <summary>
        /// string.Equals is ordinal and treats two nulls as equal. A null obj is unequal rather
        /// than an error.
        /// </summary>
        public bool Equals(PrismReportHeader obj, IEqualityComparer comp) =>
            obj is not null
            && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, timestamp, obj.timestamp)
            && string.Equals(workspace, obj.workspace)
            && string.Equals(profileName, obj.profileName);

        public bool Equals(object obj, IEqualityComparer comp) => obj is PrismReportHeader header && Equals(header, comp);

        /// <summary>
        /// The typed and object Equals overloads both end here, so the rule stays the same
        /// whichever overload a collection calls.
        /// </summary>
        public bool Equals(PrismReportHeader obj) => Equals(obj, LanguagePrimitives.GenericEqualityERComparer);

        public override bool Equals(object obj) => obj is PrismReportHeader header && Equals(header);
    }
}
