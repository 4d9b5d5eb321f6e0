/*
 * Orders, compares and hashes Feedback records over the same nine fields. Comparisons check
 * productName, productVersion, description and log first. They then fall through to
 * attachmentFilePath, imageAttachmentData, diagnostics, fromEmail and licenseHash, and return the
 * first non-zero result. Strings compare ordinally, and byte arrays use F# generic comparison or
 * equality with either the default comparer or a supplied one. Equality checks the fields in that
 * same order, while hashing folds them in reverse.
 */
using System.Collections;
using System.Collections.Immutable;
using Microsoft.FSharp.Core;
using Vallavan.Services.Feedback;

namespace Analysis;

internal static class FeedbackComparer
{
    /// <summary>
    /// Covers only the last five fields and is reached from CompareIdentityFields once the first
    /// four tie. other is not checked for null here.
    /// </summary>
    internal static int CompareAllFields(Feedback feedback, Feedback other, Unit unitVar)
    {
        // CompareOrdinal compares char codes, so "Z" sorts before "a", and a null path sorts
        // before any non-null one.
        int result = string.CompareOrdinal(feedback.attachmentFilePath, other.attachmentFilePath);
        if (result != 0)
            return result;
        // Byte arrays compare element by element through the F# generic comparer.
        result = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<ImmutableArray<byte>>(LanguagePrimitives.GenericComparer, feedback.imageAttachmentData, other.imageAttachmentData);
        if (result != 0)
            return result;
        result = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<ImmutableArray<byte>>(LanguagePrimitives.GenericComparer, feedback.diagnostics, other.diagnostics);
        if (result != 0)
            return result;
        result = string.CompareOrdinal(feedback.fromEmail, other.fromEmail);
        if (result != 0)
            return result;
        return string.CompareOrdinal(feedback.licenseHash, other.licenseHash);
    }

    /// <summary>
    /// A null other sorts feedback after it, giving 1. The result is 0 only when all nine fields
    /// match.
    /// </summary>
    internal static int CompareIdentityFields(Feedback feedback, Feedback other, Unit unitVar)
    {
        if (other == null)
            return 1;
        int result = string.CompareOrdinal(feedback.productName, other.productName);
        if (result != 0)
            return result;
        result = string.CompareOrdinal(feedback.productVersion, other.productVersion);
        if (result != 0)
            return result;
        result = string.CompareOrdinal(feedback.description, other.description);
        if (result != 0)
            return result;
        result = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<ImmutableArray<byte>>(LanguagePrimitives.GenericComparer, feedback.log, other.log);
        if (result != 0)
            return result;
        // The null passed for the Unit argument is how F# unit is represented.
        return CompareAllFields(feedback, other, null);
    }

    /// <summary>
    /// Same order as CompareAllFields, but the byte arrays use the given comparer, so the caller's
    /// comparison semantics carry through.
    /// </summary>
    internal static int CompareAllFieldsWithComparer(IComparer comp, Feedback feedback, Feedback other, Unit unitVar)
    {
        int result = string.CompareOrdinal(feedback.attachmentFilePath, other.attachmentFilePath);
        if (result != 0)
            return result;
        result = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<ImmutableArray<byte>>(comp, feedback.imageAttachmentData, other.imageAttachmentData);
        if (result != 0)
            return result;
        result = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<ImmutableArray<byte>>(comp, feedback.diagnostics, other.diagnostics);
        if (result != 0)
            return result;
        result = string.CompareOrdinal(feedback.fromEmail, other.fromEmail);
        if (result != 0)
            return result;
        return string.CompareOrdinal(feedback.licenseHash, other.licenseHash);
    }

    /// <summary>
    /// Returns 1 when obj is null. Otherwise it compares the fields of feedback and other in the
    /// same order as CompareIdentityFields.
    /// </summary>
    internal static int CompareIdentityFieldsWithComparer(IComparer comp, Feedback feedback, object obj, Feedback other, Unit unitVar)
    {
        if ((Feedback)obj == null)
            return 1;
        int result = string.CompareOrdinal(feedback.productName, other.productName);
        if (result != 0)
            return result;
        result = string.CompareOrdinal(feedback.productVersion, other.productVersion);
        if (result != 0)
            return result;
        result = string.CompareOrdinal(feedback.description, other.description);
        if (result != 0)
            return result;
        result = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<ImmutableArray<byte>>(comp, feedback.log, other.log);
        if (result != 0)
            return result;
        return CompareAllFieldsWithComparer(comp, feedback, other, null);
    }

    /// <summary>
    /// Equal records must hash equally. On .NET Core string.GetHashCode is randomized per process,
    /// so these hashes are only meaningful within one run.
    /// </summary>
    internal static int GetFeedbackHashCode(IEqualityComparer comp, Feedback feedback, Unit unitVar)
    {
        // Mixes the running seed by shifting it left 6 and right 2, then adds the next value and
        // the constant. Starting from seed 0, the first step gives -1640531527 + value.
        static int Combine(int seed, int value) => -1640531527 + (value + ((seed << 6) + (seed >> 2)));

        int hash = 0;
        // A null string adds 0, the same as a string whose hash is 0. The fields are folded from
        // licenseHash back to productName, so reordering these lines changes every hash.
        hash = Combine(hash, feedback.licenseHash?.GetHashCode() ?? 0);
        hash = Combine(hash, feedback.fromEmail?.GetHashCode() ?? 0);
        hash = Combine(hash, LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<ImmutableArray<byte>>(comp, feedback.diagnostics));
        hash = Combine(hash, LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<ImmutableArray<byte>>(comp, feedback.imageAttachmentData));
        hash = Combine(hash, feedback.attachmentFilePath?.GetHashCode() ?? 0);
        hash = Combine(hash, LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<ImmutableArray<byte>>(comp, feedback.log));
        hash = Combine(hash, feedback.description?.GetHashCode() ?? 0);
        hash = Combine(hash, feedback.productVersion?.GetHashCode() ?? 0);
        hash = Combine(hash, feedback.productName?.GetHashCode() ?? 0);
        return hash;
    }

    /// <summary>
    /// Unlike EqualsDefault, this does not check other for null. &amp;&amp; stops at the first
    /// field that differs.
    /// </summary>
    internal static bool EqualsWithComparer(Feedback feedback, Feedback other, IEqualityComparer comp, Unit unitVar)
    {
        return string.Equals(feedback.productName, other.productName)
            && string.Equals(feedback.productVersion, other.productVersion)
            && string.Equals(feedback.description, other.description)
            && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<ImmutableArray<byte>>(comp, feedback.log, other.log)
            && string.Equals(feedback.attachmentFilePath, other.attachmentFilePath)
            && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<ImmutableArray<byte>>(comp, feedback.imageAttachmentData, other.imageAttachmentData)
            && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<ImmutableArray<byte>>(comp, feedback.diagnostics, other.diagnostics)
            && string.Equals(feedback.fromEmail, other.fromEmail)
            && string.Equals(feedback.licenseHash, other.licenseHash);
    }

    internal static bool EqualsDefault(Feedback feedback, Feedback other, Unit unitVar)
    {
        // string.Equals is ordinal and byte arrays use F# ER equality, so records equal here also
        // compare 0 in CompareIdentityFields.
        return other != null
            && string.Equals(feedback.productName, other.productName)
            && string.Equals(feedback.productVersion, other.productVersion)
            && string.Equals(feedback.description, other.description)
            && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<ImmutableArray<byte>>(feedback.log, other.log)
            && string.Equals(feedback.attachmentFilePath, other.attachmentFilePath)
            && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<ImmutableArray<byte>>(feedback.imageAttachmentData, other.imageAttachmentData)
            && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<ImmutableArray<byte>>(feedback.diagnostics, other.diagnostics)
            && string.Equals(feedback.fromEmail, other.fromEmail)
            && string.Equals(feedback.licenseHash, other.licenseHash);
    }
}
