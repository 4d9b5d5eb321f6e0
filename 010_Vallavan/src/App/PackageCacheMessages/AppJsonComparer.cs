/*
 * Orders and hashes AppJson records field by field. CompareAppJson and CompareAppJsonWith walk the
 * same five fields in the same order: publisher, version, dependencies, platform, application.
 * Each returns the first nonzero result, and the two differ only in which comparer handles the
 * dependencies value. GetAppJsonHashCode folds seven fields, those five plus name and id, into one
 * int with a fixed add-and-shift mix.
 */
using Vallavan.Workspace;
using System;
using System.Collections;
using System.Collections.Frozen;
using System.Collections.Generic;
using static Microsoft.FSharp.Core.ExtraTopLevelOperators;
namespace App.PackageCacheMessages
{
    internal static class AppJsonComparer
    {
        internal static int CompareAppJson(Vallavan.Workspace.AppJson @this, Vallavan.Workspace.AppJson obj, global::Microsoft.FSharp.Core.Unit unitVar)
        {
            int o;

            // F# generic comparison is used for the dependencies value here, while
            // CompareAppJsonWith takes its comparer from the caller instead.
            System.Collections.IComparer comparer =
              global::Microsoft.FSharp.Core.LanguagePrimitives.GenericComparer;

            // Ordinal comparison uses raw char codes with no culture rules. It may return any
            // negative or positive number, not just -1 or 1, and a null string sorts before any
            // non-null one.
            o = System.String.CompareOrdinal(@this.publisherValue, obj.publisherValue);

            // Any nonzero result decides the order, so a later field is read only when every
            // earlier field is equal. For example, publishers "A" and "B" return a negative value
            // before the versions are looked at.
            if (o < 0)
            {
                return o;
            }

            if (0 < o)
            {
                return o;
            }

            int o0 = System.String.CompareOrdinal(@this.versionValue, obj.versionValue);

            if (o0 < 0)
            {
                return o0;
            }

            if (0 < o0)
            {
                return o0;
            }

            // The dependencies value does its own comparison with the given comparer, and it is
            // reached only when publisher and version tie.
            int dependencyOrder = @this.dependenciesValue.CompareTo(obj.dependenciesValue, comparer);

            if (dependencyOrder < 0)
            {
                return dependencyOrder;
            }

            if (0 < dependencyOrder)
            {
                return dependencyOrder;
            }

            int o1 = System.String.CompareOrdinal(@this.platformValue, obj.platformValue);

            if (o1 < 0)
            {
                return o1;
            }

            if (0 < o1)
            {
                return o1;
            }

            // Application is the last key, so its ordinal result is returned as it is, zero
            // included.
            return
              System.String.CompareOrdinal(@this.applicationValue, obj.applicationValue);
        }

        internal static int CompareAppJsonWith(System.Collections.IComparer comp, Vallavan.Workspace.AppJson @this,
          Vallavan.Workspace.AppJson objTemp, global::Microsoft.FSharp.Core.Unit unitVar)
        {
            int o = System.String.CompareOrdinal(@this.publisherValue, objTemp.publisherValue);

            if (o < 0)
            {
                return o;
            }

            if (0 < o)
            {
                return o;
            }

            int o0 =
              System.String.CompareOrdinal(@this.versionValue, objTemp.versionValue);

            if (o0 < 0)
            {
                return o0;
            }

            if (0 < o0)
            {
                return o0;
            }

            int dependencyOrder = @this.dependenciesValue.CompareTo(objTemp.dependenciesValue, comp);

            if (dependencyOrder < 0)
            {
                return dependencyOrder;
            }

            if (0 < dependencyOrder)
            {
                return dependencyOrder;
            }

            int o1 =
              System.String.CompareOrdinal(@this.platformValue, objTemp.platformValue);

            if (o1 < 0)
            {
                return o1;
            }

            if (0 < o1)
            {
                return o1;
            }

            return
              System.String.CompareOrdinal(@this.applicationValue, objTemp.applicationValue);
        }

        internal static int GetAppJsonHashCode(System.Collections.IEqualityComparer
          comp, Vallavan.Workspace.AppJson @this, global::Microsoft.FSharp.Core.Unit unitVar)
        {
            // Each step computes next = -1640531527 + fieldHash + (prev << 6) + (prev >> 2),
            // starting from 0, and int arithmetic wraps on overflow in the default unchecked
            // context. A null string field adds 0, so with a null application the first step gives
            // h0 = -1640531527.
            int h = 0;

            int h0 = (-1640531527) + (((@this.applicationValue) == null ? 0 :
              ((object)@this.applicationValue).GetHashCode()) + ((h <<
                6) + (h >> 2)));

            int h1 = (-1640531527) + (((@this.platformValue) == null ? 0 :
              ((object)@this.platformValue).GetHashCode()) + ((h0 <<
                6) + (h0 >> 2)));

            // Unlike the string fields, which use their own GetHashCode, the dependencies hash is
            // taken with the supplied equality comparer.
            int h2 = (-1640531527) + (@this.dependenciesValue.GetHashCode(comp)
              + ((h1 << 6) + (h1 >> 2)));

            int h3 = (-1640531527) + (((@this.versionValue) == null ? 0 :
              ((object)@this.versionValue).GetHashCode()) + ((h2 <<
                6) + (h2 >> 2)));

            int h4 = (-1640531527) + (((@this.publisherValue) == null ? 0 :
              ((object)@this.publisherValue).GetHashCode()) + ((h3 <<
                6) + (h3 >> 2)));

            int h5 = (-1640531527) + (((@this.nameValue) == null ? 0 :
              ((object)@this.nameValue).GetHashCode()) + ((h4 <<
                6) + (h4 >> 2)));

            int h6 = (-1640531527) + (((@this.idValue) == null ? 0 :
              ((object)@this.idValue).GetHashCode()) + ((h5 <<
                6) + (h5 >> 2)));

            // Fields enter in the order application, platform, dependencies, version, publisher,
            // name, id. The shifts make that order matter, so swapping two steps changes the
            // results.
            return h6;

        }
    }
}
