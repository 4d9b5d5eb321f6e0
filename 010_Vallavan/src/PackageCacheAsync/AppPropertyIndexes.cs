/*
 * Holds one lookup index for each app.json vocabulary, plus helpers for naming, filtering and
 * matching entries. The indexes are built once, when the class is first used, and after that are
 * only read. NameSelector turns a value into a name and value pair, and NonNullNameFilter drops
 * pairs without a name. JsonPropertyEnumerator walks a JSON object lazily and yields only the
 * members whose name is found in a JsonIndex, each paired with the value the index holds for it.
 */
using System;
using System.Collections.Generic;
using System.Text.Json;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Core.CompilerServices;
using Vallavan.Workspace;

namespace PackageCacheAsync;

/// The indexes over the vocabularies of an app.json, keyed by the property name they
/// contribute.
internal static class AppPropertyIndexes
{
    /// <summary>
    /// All eight indexes are built together on first use of the class. A failure while building any
    /// one of them surfaces as a TypeInitializationException on every later access to the class.
    /// </summary>
    internal static readonly JsonIndex<AppProperty> AppPropertyIndex = new(AppJsonProperties.AppPropertyVocabulary.Entries);

    internal static readonly JsonIndex<DependencyAppProperty> DependencyAppPropertyIndex = new(AppJsonProperties.DependencyVocabulary.Entries);

    internal static readonly JsonIndex<ResourceExposurePolicyAppProperty> ResourceExposurePolicyIndex = new(AppJsonProperties.ResourceExposurePolicyVocabulary.Entries);

    internal static readonly JsonIndex<IdRangeAppProperty> IdRangeIndex = new(AppJsonProperties.IdRangeVocabulary.Entries);

    internal static readonly JsonIndex<InternalsVisibleToAppProperty> InternalsVisibleToIndex = new(AppJsonProperties.InternalsVisibleToVocabulary.Entries);

    internal static readonly JsonIndex<SourceAppProperty> SourceIndex = new(AppJsonProperties.SourceVocabulary.Entries);

    internal static readonly JsonIndex<BuildAppProperty> BuildIndex = new(AppJsonProperties.BuildVocabulary.Entries);

    internal static readonly JsonIndex<DirectoryAppPropsProperty> DirectoryAppPropsIndex = new(AppJsonProperties.DirectoryAppPropsVocabulary.Entries);

    internal static int Revision;

    /// Pairs a value with the name it is indexed under.
    internal sealed class NameSelector<T> : FSharpFunc<T, Tuple<string, T>>
    {
        public FSharpFunc<T, string> name;

        internal NameSelector(FSharpFunc<T, string> name)
        {
            this.name = name;
        }

        /// <summary>
        /// Calls the name function once per value and passes the value through unchanged, so a
        /// value x whose name is "version" becomes ("version", x).
        /// </summary>
        public override Tuple<string, T> Invoke(T x)
        {
            return new Tuple<string, T>(name.Invoke(x), x);
        }
    }

    /// Keeps only the entries that carry a name.
    internal sealed class NonNullNameFilter<T> : FSharpFunc<Tuple<string, T>, bool>
    {
        internal static readonly NonNullNameFilter<T> Instance = new NonNullNameFilter<T>();

        internal NonNullNameFilter()
        {
        }

        /// <summary>
        /// Only a null name is dropped; an empty name is kept.
        /// </summary>
        public override bool Invoke(Tuple<string, T> tupledArg)
        {
            return tupledArg.Item1 != null;
        }
    }

    /// Enumerates the members of a JSON object whose name is known to the index,
    /// pairing each with the value the index holds for it.
    internal sealed class JsonPropertyEnumerator<T> : GeneratedSequenceBase<Tuple<T, JsonProperty>>
    {
        public JsonIndex<T> Owner;
        public JsonElement element;
        public IEnumerator<JsonProperty> @enum;
        /// <summary>
        /// 0 means not started, 2 means a pair was just yielded and scanning can resume, and 3
        /// means finished. State 1 is set only while the object enumerator is being opened.
        /// </summary>
        public int state;
        public Tuple<T, JsonProperty> current;

        public JsonPropertyEnumerator(JsonIndex<T> owner, JsonElement element, IEnumerator<JsonProperty> @enum, int state, Tuple<T, JsonProperty> current)
        {
            Owner = owner;
            this.element = element;
            this.@enum = @enum;
            this.state = state;
            this.current = current;
        }

        /// <summary>
        /// Returns 1 with current set when a matching member is found, and 0 once the object is
        /// exhausted. The object enumerator is disposed, and state set to 3, only on the first pass
        /// through the finishing branch.
        /// </summary>
        public override int GenerateNext(ref IEnumerable<Tuple<T, JsonProperty>> next)
        {
            // State 2 resumes the same object enumerator right after the member yielded last.
            bool scan = state == 2;
            if (state == 0)
            {
                // EnumerateObject throws InvalidOperationException when element is not a JSON
                // object, so the element must be an object.
                @enum = ((IEnumerable<JsonProperty>)element.EnumerateObject()).GetEnumerator();
                state = 1;
                scan = true;
            }

            if (scan)
            {
                while (@enum.MoveNext())
                {
                    JsonProperty property = @enum.Current;
                    // Members missing from the index are skipped without error. With members a, b
                    // and c where only b is indexed, exactly one pair, for b, is yielded. A name
                    // that appears twice in the object is yielded twice.
                    if (Owner.index.TryGetValue(property.Name, out T value))
                    {
                        state = 2;
                        current = new Tuple<T, JsonProperty>(value, property);
                        return 1;
                    }
                }
            }

            // Reached when the object is exhausted and on any call after finishing; such later
            // calls simply return 0 again.
            if (state != 3)
            {
                state = 3;
                @enum?.Dispose();
                @enum = null;
            }

            current = null;
            return 0;
        }

        /// <summary>
        /// State is set to 3 before Dispose runs, so a throwing Dispose still ends the loop, and
        /// its exception is rethrown after the loop.
        /// </summary>
        public override void Close()
        {
            Exception error = null;
            while (state != 3)
            {
                try
                {
                    // In state 0 no object enumerator exists yet, so there is nothing to dispose.
                    if (state != 0)
                    {
                        state = 3;
                        @enum?.Dispose();
                    }

                    state = 3;
                    current = null;
                }
                catch (Exception e)
                {
                    error = e;
                }
            }

            if (error != null)
            {
                throw error;
            }
        }

        /// <summary>
        /// Closing is needed only while an object enumerator is open, between starting and
        /// finishing.
        /// </summary>
        public override bool CheckClose => state != 0 && state != 3;

        public override Tuple<T, JsonProperty> LastGenerated => current;

        /// <summary>
        /// Every fresh enumerator starts at state 0 over the same element, so enumerating the
        /// sequence twice walks the object twice.
        /// </summary>
        public override IEnumerator<Tuple<T, JsonProperty>> GetFreshEnumerator()
        {
            return new JsonPropertyEnumerator<T>(Owner, element, null, 0, null);
        }
    }
}
