/*
 * Holds the user-facing message for a failed license signature, built with the platform newline so
 * its paragraphs are separated by blank lines.
 */
using static System.Environment;

namespace Vallavan.License;

/// <summary>Canned diagnostic messages explaining why a license falls back</summary>
public static class LicenseFallbackReason
{
    /// <summary>
    /// Rebuilt on every read; each blank line comes from two newlines, one ending a sentence and
    /// one standing alone.
    /// </summary>
    public static string SignatureInvalid =>
        $"The license signature is invalid: please ensure you entered the license key correctly and in its entirety, and try again.{NewLine}" +
        $"{NewLine}" +
        $"If this does not help then please contact your company license administrator. The license administrator can " +
        $"log into vendor.example and access MyPages where the named users and license keys are available.{NewLine}" +
        $"{NewLine}" +
        $"You can also write to Vallavan directly at feedback@vendor.example and we will assist you as soon as possible.";
}
