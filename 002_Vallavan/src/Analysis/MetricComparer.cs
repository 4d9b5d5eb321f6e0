/*
 * Gives TelemetryEventKindMetric records an ordering, a hash code and an equality test, handling
 * each optional field as an FSharpValueOption through its comparer-taking CompareTo, GetHashCode
 * and Equals. The two compare methods go through FirstVersionText, LastSeenAt, LastVersionText and
 * IsDismissed in that order and stop at the first nonzero result, so FeatureKindValue, UsageCount
 * and FirstSeenAt never affect ordering. Hashing and equality both read all seven fields.
 */
using System;
using System.Collections;
using Microsoft.FSharp.Core;
using Vallavan.Services.FeatureTelemetry;

namespace Analysis
{
    internal static partial class MetricComparer
    {
        /// <summary>
        /// Orders two metrics with F#'s generic comparer. The n argument carries an earlier
        /// comparison result: a positive n is returned as is, while zero or a negative n falls
        /// through to the field-by-field comparison.
        /// </summary>
        internal static int CompareMetrics(TelemetryEventKindMetric @this, TelemetryEventKindMetric obj, int n, Unit unitVar)
        {
            if (n > 0)
            {
                return n;
            }
            int num;
            IComparer genericComparer = LanguagePrimitives.GenericComparer;
            FSharpValueOption<string> versionText = @this.FirstVersionText;
            FSharpValueOption<string> versionText2 = obj.FirstVersionText;
            // Field order matters here: a difference in FirstVersionText decides the result before
            // LastSeenAt is looked at, whatever the later fields hold.
            num = versionText.CompareTo(versionText2, genericComparer);
            if (num < 0)
            {
                return num;
            }
            if (num > 0)
            {
                return num;
            }
            genericComparer = LanguagePrimitives.GenericComparer;
            int result;
            FSharpValueOption<DateTimeOffset> lastSeenAt = @this.LastSeenAt;
            FSharpValueOption<DateTimeOffset> lastSeenAt2 = obj.LastSeenAt;
            result = lastSeenAt.CompareTo(lastSeenAt2, genericComparer);
            if (result < 0)
            {
                return result;
            }
            if (result > 0)
            {
                return result;
            }
            genericComparer = LanguagePrimitives.GenericComparer;
            versionText = @this.LastVersionText;
            versionText2 = obj.LastVersionText;
            int num2 = versionText.CompareTo(versionText2, genericComparer);
            if (num2 < 0)
            {
                return num2;
            }
            if (num2 > 0)
            {
                return num2;
            }
            genericComparer = LanguagePrimitives.GenericComparer;
            bool isDismissed = @this.IsDismissed;
            bool isDismissed2 = obj.IsDismissed;
            // Booleans compare as 0 or 1. False against true gives 0 - 1 = -1, true against false
            // gives 1, and equal flags give 0, so dismissed metrics sort after undismissed ones.
            return (isDismissed ? 1 : 0) - (isDismissed2 ? 1 : 0);
        }

        /// <summary>
        /// Same walk as CompareMetrics, but every field comparison uses the caller's comparer
        /// instead of the generic one, so the caller's comparison rules reach into the option
        /// contents.
        /// </summary>
        internal static int CompareMetricsWith(IComparer comp, TelemetryEventKindMetric @this, TelemetryEventKindMetric objTemp, int n, Unit unitVar)
        {
            if (n > 0)
            {
                return n;
            }
            int num;
            FSharpValueOption<string> versionText = @this.FirstVersionText;
            FSharpValueOption<string> versionText2 = objTemp.FirstVersionText;
            num = versionText.CompareTo(versionText2, comp);
            if (num < 0)
            {
                return num;
            }
            if (num > 0)
            {
                return num;
            }
            int result;
            FSharpValueOption<DateTimeOffset> lastSeenAt = @this.LastSeenAt;
            FSharpValueOption<DateTimeOffset> lastSeenAt2 = objTemp.LastSeenAt;
            result = lastSeenAt.CompareTo(lastSeenAt2, comp);
            if (result < 0)
            {
                return result;
            }
            if (result > 0)
            {
                return result;
            }
            versionText = @this.LastVersionText;
            versionText2 = objTemp.LastVersionText;
            int num2 = versionText.CompareTo(versionText2, comp);
            if (num2 < 0)
            {
                return num2;
            }
            if (num2 > 0)
            {
                return num2;
            }
            bool isDismissed = @this.IsDismissed;
            bool isDismissed2 = objTemp.IsDismissed;
            return (isDismissed ? 1 : 0) - (isDismissed2 ? 1 : 0);
        }

        /// <summary>
        /// Folds seven fields into one int, starting from zero and going from IsDismissed back to
        /// FeatureKindValue, the reverse of the order in which MetricsEqual checks them.
        /// </summary>
        internal static int GetMetricHashCode(IEqualityComparer comp, TelemetryEventKindMetric @this, Unit unitVar)
        {
            int num = 0;
            // Each step computes constant + (fieldHash + (num << 6) + (num >> 2)). With num = 0
            // and IsDismissed true, the first step gives -1640531527 + 1 = -1640531526, and the
            // shifts carry every earlier field into later steps.
            num = -1640531527 + ((@this.IsDismissed ? 1 : 0) + ((num << 6) + (num >> 2)));
            int v = -1640531527;
            FSharpValueOption<string> versionText = @this.LastVersionText;
            num = v + (versionText.GetHashCode(comp) + ((num << 6) + (num >> 2)));
            int v2 = -1640531527;
            FSharpValueOption<DateTimeOffset> seenAt = @this.LastSeenAt;
            num = v2 + (seenAt.GetHashCode(comp) + ((num << 6) + (num >> 2)));
            int v3 = -1640531527;
            versionText = @this.FirstVersionText;
            num = v3 + (versionText.GetHashCode(comp) + ((num << 6) + (num >> 2)));
            int v4 = -1640531527;
            seenAt = @this.FirstSeenAt;
            num = v4 + (seenAt.GetHashCode(comp) + ((num << 6) + (num >> 2)));
            // UsageCount is added directly as an int rather than being hashed through the
            // comparer.
            num = -1640531527 + (@this.UsageCount + ((num << 6) + (num >> 2)));
            int v5 = -1640531527;
            FSharpValueOption<FeatureEventKind> featureKind = @this.FeatureKindValue;
            return v5 + (featureKind.GetHashCode(comp) + ((num << 6) + (num >> 2)));
        }

        /// <summary>
        /// Checks FeatureKindValue, UsageCount, FirstSeenAt, FirstVersionText, LastSeenAt,
        /// LastVersionText and IsDismissed in turn, returning false at the first mismatch. Option
        /// fields go through the supplied comparer, while the int and bool use direct ==.
        /// </summary>
        internal static bool MetricsEqual(TelemetryEventKindMetric @this, TelemetryEventKindMetric obj, IEqualityComparer comp, Unit unitVar)
        {
            if (@this.FeatureKindValue.Equals(obj.FeatureKindValue, comp))
            {
                if (@this.UsageCount == obj.UsageCount)
                {
                    FSharpValueOption<DateTimeOffset> seenAt = @this.FirstSeenAt;
                    FSharpValueOption<DateTimeOffset> seenAt2 = obj.FirstSeenAt;
                    if (seenAt.Equals(seenAt2, comp))
                    {
                        FSharpValueOption<string> versionText = @this.FirstVersionText;
                        FSharpValueOption<string> versionText2 = obj.FirstVersionText;
                        if (versionText.Equals(versionText2, comp))
                        {
                            seenAt = @this.LastSeenAt;
                            seenAt2 = obj.LastSeenAt;
                            if (seenAt.Equals(seenAt2, comp))
                            {
                                versionText = @this.LastVersionText;
                                versionText2 = obj.LastVersionText;
                                if (versionText.Equals(versionText2, comp))
                                {
                                    // Reached only when the six earlier fields all match, so the
                                    // dismissed flag is the last deciding field.
                                    return @this.IsDismissed == obj.IsDismissed;
                                }
                                return false;
                            }
                            return false;
                        }
                        return false;
                    }
                    return false;
                }
                return false;
            }
            return false;
        }
    }
}
