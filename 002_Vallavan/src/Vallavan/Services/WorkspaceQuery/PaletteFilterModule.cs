/*
 * Turns palette query tokens into a PaletteFilter, tests resolved objects and members against that
 * filter, and builds completions for a token being typed. ApplyKeyValue handles one `key:value`
 * pair at a time and never changes its input; it returns a new filter, so the caller must pass
 * each result into the next call. Words it cannot read are added to invalidNames as text instead
 * of raising an error. objectScope and acceptsMember then read the finished filter, and an empty
 * set or list in any stage accepts everything. Completions flow through small FSharpFunc classes
 * that attach a group, score with FuzzyScore and format `key:"quoted value"` tokens.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Vallavan.Basis;
using Vallavan.Index.Symbol;
using Vallavan.Syntax;
using Vallavan.Workspace;
using Telemetry;

namespace Vallavan.Services.WorkspaceQuery;

/// <summary>
/// Palette search queries: the filter tokens the query text parses into, the checks that objects and
/// members pass against such a filter, and the completions offered for a token being typed.
/// </summary>
public static partial class PaletteFilterModule
{
    /// The `k:` key of the data-kind token.
    internal const string KindKey = "k";

    /// The filter of an empty query.
    public static PaletteFilter empty => PaletteData.DefaultFilter;

    /// Member-kind words with their plural forms and the member kinds they stand for.
    internal static FSharpList<Tuple<string, string, FSharpList<PaletteMemberKind>>> memberKindWords => PaletteData.MemberKindGroups;

    /// <summary>
    /// Object types in the order PaletteData.ObjectTypes gives them, exposed as a property so each
    /// read returns what that property returns.
    /// </summary>
    internal static FSharpList<ObjectType> objectTypesInOrder => PaletteData.ObjectTypes;

    /// The object-type keywords of the query.
    internal static FSharpList<string> ObjectTypeKeywords => PaletteData.CommandNames;

    /// <summary>
    /// Completion entries offered for the data-kind key, read straight from
    /// PaletteData.Completions.
    /// </summary>
    public static FSharpList<PaletteCompletion> kindChoices => PaletteData.Completions;

    /// Role words: the word, the member kind it stands for, and its description.
    internal static FSharpList<Tuple<string, PaletteMemberKind, string>> roleWords => PaletteData.MemberEntries;

    /// <summary>
    /// Shared pattern read from PaletteData.MemberRegex on each access.
    /// </summary>
    internal static Regex token => PaletteData.MemberRegex;

    /// <summary>
    /// Shared pattern read from PaletteData.ArgumentRegex on each access.
    /// </summary>
    internal static Regex finishedToken => PaletteData.ArgumentRegex;

    /// <summary>
    /// Shared pattern read from PaletteData.CompletionRegex on each access.
    /// </summary>
    internal static Regex unfinishedToken => PaletteData.CompletionRegex;

    /// Extends a parsed query with a token: object-type and member-kind words (`k:`), module names (`m:`),
    /// origins (`from:`), namespaces (`ns:`), extensions (`ext:`), roles and flags (`is:`), codeunit
    /// subtypes (`subtype:`), page types (`pagetype:`), the view (`in:view`) and member names (`of:`).
    /// A token that is not understood is kept among the rejected tokens.
    internal static PaletteFilter ApplyKeyValue(PaletteFilter filter, string key, string value)
    {
        // Only the key is lowercased here, so `K:`, `Ns:` or `FROM:` reach the same branch as
        // their lowercase forms, while values keep their case unless a branch lowers them.
        var keyWord = key.ToLowerInvariant();
        if (keyWord == KindKey)
        {
            // The value is split on commas, with empty entries dropped and entries trimmed, then
            // folded starting from the incoming filter. `k:table, ,methods` therefore sees two
            // words, and an empty value returns the filter unchanged. The order of tests matters:
            // an object-type word wins first, then `object`, then `member`, then the member-kind
            // groups, and only a word that matches none of these is rejected.
            return value.Split(',', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries)
                .Aggregate(filter, (total, word) =>
                {
                    // ParsedQueryModule.tryObjectTypeWord returns an option; null means the word
                    // names no object type and the remaining tests are tried.
                    var objectType = ParsedQueryModule.tryObjectTypeWord(word);
                    if (objectType != null)
                    {
                        // FSharpSet.Add returns a new set, so repeating a word such as
                        // `k:table,table` leaves a single entry.
                        return new PaletteFilter(total.objectTypeSet.Add(objectType.Value), total.memberKindSet, total.moduleNames, total.originSet, total.namespaceNames, total.includeExtensions, total.roleSet, total.flagSet, total.inViewOnly, total.ofNames, total.invalidNames);
                    }
                    else if (singular(word) == "object")
                    {
                        /* Every object type at once. */
                        return new PaletteFilter(total.objectTypeSet + SetModule.OfArray(Enum.GetValues<ObjectType>()), total.memberKindSet, total.moduleNames, total.originSet, total.namespaceNames, total.includeExtensions, total.roleSet, total.flagSet, total.inViewOnly, total.ofNames, total.invalidNames);
                    }
                    else if (singular(word) == "member")
                    {
                        // A word that singular turns into `member` adds every member kind from
                        // every group, gathered by collecting the third item of each
                        // memberKindWords tuple.
                        return new PaletteFilter(total.objectTypeSet, total.memberKindSet + new FSharpSet<PaletteMemberKind>(ListModule.Collect(MemberKindsSelector.Instance, memberKindWords)), total.moduleNames, total.originSet, total.namespaceNames, total.includeExtensions, total.roleSet, total.flagSet, total.inViewOnly, total.ofNames, total.invalidNames);
                    }
                    else
                    {
                        // The first group whose word equals singular(word) under an ordinal,
                        // case-sensitive comparison is used; later groups with the same word are
                        // never reached.
                        var memberWord = ListModule.TryFind(new MemberKindWordMatcher(word), memberKindWords);
                        if (memberWord != null)
                        {
                            // All kinds of the matched group are added together, so one word can
                            // stand for several PaletteMemberKind values.
                            var kinds_ = memberWord.Value.Item3;
                            return new PaletteFilter(total.objectTypeSet, total.memberKindSet + new FSharpSet<PaletteMemberKind>(kinds_), total.moduleNames, total.originSet, total.namespaceNames, total.includeExtensions, total.roleSet, total.flagSet, total.inViewOnly, total.ofNames, total.invalidNames);
                        }
                        // The rejected token is rebuilt with the lowercase key and the word as
                        // typed, then appended to the end, so rejected tokens keep query order.
                        return new PaletteFilter(total.objectTypeSet, total.memberKindSet, total.moduleNames, total.originSet, total.namespaceNames, total.includeExtensions, total.roleSet, total.flagSet, total.inViewOnly, total.ofNames, ListModule.Append(total.invalidNames, ListModule.Singleton($"{KindKey}:{word}")));
                    }
                });
        }
        else if (keyWord == "m")
        {
            /* Comma-separated module names, any of them. */
            return new PaletteFilter(filter.objectTypeSet, filter.memberKindSet, ListModule.Append(filter.moduleNames, ListModule.OfArray(value.Split(',', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries))), filter.originSet, filter.namespaceNames, filter.includeExtensions, filter.roleSet, filter.flagSet, filter.inViewOnly, filter.ofNames, filter.invalidNames);
        }
        else if (keyWord == "from")
        {
            // Origins are compared case-insensitively. `from:App,deps` adds both origins, and
            // objectScope then accepts an object from either one.
            return value.Split(',', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries)
                .Aggregate(filter, (total, word) =>
                {
                    // Only the exact words `app` and `deps` count; a prefix such as `dep` goes to
                    // the default branch.
                    switch (word.ToLowerInvariant())
                    {
                        case "app":
                            return new PaletteFilter(total.objectTypeSet, total.memberKindSet, total.moduleNames, total.originSet.Add(PaletteOrigin.App), total.namespaceNames, total.includeExtensions, total.roleSet, total.flagSet, total.inViewOnly, total.ofNames, total.invalidNames);
                        case "deps":
                            return new PaletteFilter(total.objectTypeSet, total.memberKindSet, total.moduleNames, total.originSet.Add(PaletteOrigin.Deps), total.namespaceNames, total.includeExtensions, total.roleSet, total.flagSet, total.inViewOnly, total.ofNames, total.invalidNames);
                        default:
                            // The stored text keeps the word's original case, for example
                            // `from:Dep`.
                            return new PaletteFilter(total.objectTypeSet, total.memberKindSet, total.moduleNames, total.originSet, total.namespaceNames, total.includeExtensions, total.roleSet, total.flagSet, total.inViewOnly, total.ofNames, ListModule.Append(total.invalidNames, ListModule.Singleton($"from:{word}")));
                    }
                });
        }
        else if (keyWord == "ns")
        {
            // Namespace names are stored as typed and appended after any earlier `ns:` tokens;
            // inNamespace matches them later, ignoring case.
            return new PaletteFilter(filter.objectTypeSet, filter.memberKindSet, filter.moduleNames, filter.originSet, ListModule.Append(filter.namespaceNames, ListModule.OfArray(value.Split(',', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries))), filter.includeExtensions, filter.roleSet, filter.flagSet, filter.inViewOnly, filter.ofNames, filter.invalidNames);
        }
        else if (keyWord == "ext")
        {
            // Each `ext:` token overwrites includeExtensions, so in `ext:off ext:on` the last
            // token wins.
            var onoff = value.ToLowerInvariant();
            if (onoff == "off")
            {
                return new PaletteFilter(filter.objectTypeSet, filter.memberKindSet, filter.moduleNames, filter.originSet, filter.namespaceNames, false, filter.roleSet, filter.flagSet, filter.inViewOnly, filter.ofNames, filter.invalidNames);
            }
            else if (onoff == "on")
            {
                return new PaletteFilter(filter.objectTypeSet, filter.memberKindSet, filter.moduleNames, filter.originSet, filter.namespaceNames, true, filter.roleSet, filter.flagSet, filter.inViewOnly, filter.ofNames, filter.invalidNames);
            }
            else
            {
                // Any value other than on or off rejects the whole token, keeping the original key
                // and value, for example `Ext:maybe`.
                return AddRawToken(filter, key, value);
            }
        }
        else if (keyWord == "is")
        {
            // Role and flag lookups run for every word before either is tested. A word that names
            // both a role and a flag is taken as a role, because the role branch is checked first.
            return value.Split(',', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries)
                .Aggregate(filter, (total, word) =>
                {
                    var role = ListModule.TryFind(new RoleWordMatcher(word), roleWords);
                    var flag = ListModule.TryFind(new FlagWordMatcher(word), PaletteFlags.isFlags);
                    if (role != null)
                    {
                        // Item2 is the PaletteMemberKind the role word stands for; acceptsMember
                        // then matches it through holdsRole.
                        var role_ = role.Value.Item2;
                        return new PaletteFilter(total.objectTypeSet, total.memberKindSet, total.moduleNames, total.originSet, total.namespaceNames, total.includeExtensions, total.roleSet.Add(role_), total.flagSet, total.inViewOnly, total.ofNames, total.invalidNames);
                    }
                    else if (flag != null)
                    {
                        // Item1 of the isFlags entry is the PaletteFlagId that carries checks on
                        // members.
                        var flag_ = flag.Value.Item1;
                        return new PaletteFilter(total.objectTypeSet, total.memberKindSet, total.moduleNames, total.originSet, total.namespaceNames, total.includeExtensions, total.roleSet, total.flagSet.Add(flag_), total.inViewOnly, total.ofNames, total.invalidNames);
                    }
                    else
                    {
                        return new PaletteFilter(total.objectTypeSet, total.memberKindSet, total.moduleNames, total.originSet, total.namespaceNames, total.includeExtensions, total.roleSet, total.flagSet, total.inViewOnly, total.ofNames, ListModule.Append(total.invalidNames, ListModule.Singleton($"is:{word}")));
                    }
                });
        }
        else if (keyWord == "subtype")
        {
            return value.Split(',', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries)
                .Aggregate(filter, (total, word) =>
                {
                    // The word is lowercased once here, because FlagWordEquals compares ordinally
                    // and does not lowercase.
                    var subtypeWord = word.ToLowerInvariant();
                    // Every codeunit subtype is first turned into a flag id, and the word is
                    // matched against each id's Word. This makes a subtype filter an ordinary flag
                    // that carries checks.
                    var flag = ListModule.TryFind(new FlagWordEquals(subtypeWord), ListModule.Map(SubtypeFlagMapper.Instance, PaletteFlags.subtypes));
                    if (flag != null)
                    {
                        return new PaletteFilter(total.objectTypeSet, total.memberKindSet, total.moduleNames, total.originSet, total.namespaceNames, total.includeExtensions, total.roleSet, total.flagSet.Add(flag.Value), total.inViewOnly, total.ofNames, total.invalidNames);
                    }
                    else
                    {
                        // Unlike most rejections, the stored text uses the lowercased word, so
                        // `subtype:Foo` is kept as `subtype:foo`.
                        return new PaletteFilter(total.objectTypeSet, total.memberKindSet, total.moduleNames, total.originSet, total.namespaceNames, total.includeExtensions, total.roleSet, total.flagSet, total.inViewOnly, total.ofNames, ListModule.Append(total.invalidNames, ListModule.Singleton($"subtype:{subtypeWord}")));
                    }
                });
        }
        else if (keyWord == "pagetype")
        {
            return value.Split(',', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries)
                .Aggregate(filter, (total, word) =>
                {
                    // Every word is accepted and lowercased into a page-type flag id; this branch
                    // has no rejection path, so a page type that no member carries simply filters
                    // everything out.
                    return new PaletteFilter(total.objectTypeSet, total.memberKindSet, total.moduleNames, total.originSet, total.namespaceNames, total.includeExtensions, total.roleSet, total.flagSet.Add(PaletteFlagId.NewPageType(word.ToLowerInvariant())), total.inViewOnly, total.ofNames, total.invalidNames);
                });
        }
        else if (keyWord == "in")
        {
            // Only `view`, in any case, sets inViewOnly; once set it stays set for the rest of the
            // query.
            var word = value.ToLowerInvariant();
            if (word == "view")
            {
                return new PaletteFilter(filter.objectTypeSet, filter.memberKindSet, filter.moduleNames, filter.originSet, filter.namespaceNames, filter.includeExtensions, filter.roleSet, filter.flagSet, true, filter.ofNames, filter.invalidNames);
            }
            else
            {
                // Any other `in:` value is kept whole among the rejected tokens.
                return AddRawToken(filter, key, value);
            }
        }
        else if (keyWord == "of")
        {
            // The whole value, trimmed, becomes one name and is not split on commas, so `of:a,b`
            // looks for a member literally named `a,b`.
            return new PaletteFilter(filter.objectTypeSet, filter.memberKindSet, filter.moduleNames, filter.originSet, filter.namespaceNames, filter.includeExtensions, filter.roleSet, filter.flagSet, filter.inViewOnly, ListModule.Append(filter.ofNames, ListModule.Singleton(value.Trim())), filter.invalidNames);
        }
        else
        {
            // Unknown keys are not errors. The token is kept as written so the caller can report
            // it.
            return AddRawToken(filter, key, value);
        }
    }

    /// Keeps a token that is not understood among the rejected tokens.
    internal static PaletteFilter AddRawToken(PaletteFilter filter, string key, string value) => new PaletteFilter(filter.objectTypeSet, filter.memberKindSet, filter.moduleNames, filter.originSet, filter.namespaceNames, filter.includeExtensions, filter.roleSet, filter.flagSet, filter.inViewOnly, filter.ofNames, ListModule.Append(filter.invalidNames, ListModule.Singleton($"{key}:{value}")));

    /// Quotes a value with a space the way the query reads it back: `key:"two words"`, else `key:value`.
    public static string makeToken(string key, string value) => value.Contains(' ') ? $"{key}:\"{value}\"" : $"{key}:{value}";

    /// Whether a query token is the data-kind key.
    public static bool isKindToken(string token)
    {
        // keyAndValue returns an option; the token is a kind token only when it parses and its key
        // is exactly `k`.
        var keyValue = keyAndValue(token);
        return keyValue != null && keyValue.Value.Item1 == KindKey;
    }

    /// The data-kind token for the given words: `k:table,codeunit`.
    public static string kindToken(IEnumerable<string> words) => makeToken(KindKey, string.Join(",", words));

    /// Whether an object type extends another object.
    internal static bool isExtension(ObjectType objectType) => objectType switch
    {
        ObjectType.TableExtension => true,
        ObjectType.PageExtension => true,
        ObjectType.ReportExtension => true,
        ObjectType.EnumExtension => true,
        ObjectType.PageCustomization => true,
        ObjectType.PermissionSetExtension => true,
        ObjectType.ProfileExtension => true,
        _ => false
    };

    /// Whether an actual namespace is the wanted namespace or descends from it.
    internal static bool inNamespace(string wanted, string actual) => actual.Equals(wanted, StringComparison.OrdinalIgnoreCase)
        || actual.StartsWith($"{wanted.TrimEnd('.')}.", StringComparison.OrdinalIgnoreCase);

    /// Whether a resolved object passes the extension, module, origin, namespace and view stages of the filter.
    public static bool objectScope(WorkspaceSymbolIndex symbols, FSharpFunc<ObjectSymbolIndexNode, bool> inView, PaletteFilter filter, ObjectSymbolIndexNode node)
    {
        // Extension objects pass only while includeExtensions is set. When module names are given,
        // an object whose module cannot be resolved fails, because the pattern match yields false.
        var moduleAllowed = (filter.includeExtensions || !isExtension(node.ObjectType))
            && (filter.moduleNames.IsEmpty || symbols.TryGetModule(node.ModuleId) is { } module && ModuleListMatches(module.Value, filter.moduleNames));
        // The stages are nested in this order so later lookups, and the inView callback, run only
        // for objects that passed the earlier stages.
        if (moduleAllowed)
        {
            // A workspace module source counts as App and any other source counts as Deps. When
            // origins are given, an object whose source cannot be found is rejected.
            var contextAllowed = filter.originSet.IsEmpty
                || symbols.TryGetModuleSource(node.ModuleId) is { } source
                    && (source.Value.IsWorkspace ? filter.originSet.Contains(PaletteOrigin.App) : filter.originSet.Contains(PaletteOrigin.Deps));
            if (contextAllowed)
            {
                // When namespaces are requested, an object with no namespace fails this stage.
                var namespaceAllowed = filter.namespaceNames.IsEmpty
                    || node.Namespace is { } ns && NamespaceListMatches(ns.Value, filter.namespaceNames);
                if (namespaceAllowed)
                {
                    // inView is called only when the filter asks for the view, so callers that
                    // never use `in:view` can pass any function.
                    return !filter.inViewOnly || inView.Invoke(node);
                }
            }
        }
        // Reached when any earlier stage fails.
        return false;
    }

    /// Whether a member carries every wanted flag.
    internal static bool carries(PaletteFilter filter, FSharpList<PaletteFlag> flags) => SetModule.ForAll(new CarriesFlagsTest(flags), filter.flagSet);

    /// Whether a member holds a role: by its own kind, or through a flag that implies the role.
    internal static bool holdsRole(PaletteMember item, PaletteMemberKind role) => item.memberKind.Equals(role) || RoleFlagPresent(role, item.flagList);

    /// One member against the filter: its kind, its roles, its name (`of:`) and its carried flags.
    public static bool acceptsMember(PaletteFilter filter, PaletteMember item) =>
        (filter.memberKindSet.IsEmpty || filter.memberKindSet.Contains(item.memberKind))
        && (filter.roleSet.IsEmpty || SetModule.Exists(new HoldsRoleTest(item), filter.roleSet))
        && (filter.ofNames.IsEmpty || NameListMatches(item, filter.ofNames))
        && (filter.flagSet.IsEmpty || carries(filter, item.flagList));

    /// <summary>
    /// Only a space triggers quoting, matching makeToken, so `sales line` becomes `"sales line"`
    /// and `sales` stays bare.
    /// </summary>
    internal static string quoteIfNeeded(string value) => value.Contains(' ') ? $"\"{value}\"" : value;

    /// <summary>
    /// Any listed name is enough. Each is tested with equalsOrPrefix against the module's Name; an
    /// empty list gives false, but objectScope checks IsEmpty first.
    /// </summary>
    internal static bool ModuleListMatches(Module details, FSharpList<string> list)
    {
        foreach (var name in list)
        {
            if (equalsOrPrefix(name, details.Name))
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// The namespace is rendered with ToAlString(null) and tested against each wanted name in turn.
    /// For example, wanted `Sales` matches `Sales` and `sales.posting` but not `SalesHistory`, and
    /// wanted `Sales.` behaves the same because the trailing dot is trimmed before the prefix is
    /// built.
    /// </summary>
    internal static bool NamespaceListMatches(QualifiedName ns, FSharpList<string> list)
    {
        foreach (var wanted in list)
        {
            if (inNamespace(wanted, ns.ToAlString(null)))
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Linear scan comparing flag ids with Equals; returns at the first hit.
    /// </summary>
    internal static bool ContainsFlag(PaletteFlagId wanted, FSharpList<PaletteFlag> list)
    {
        foreach (var flag in list)
        {
            if (flag.flagId.Equals(wanted))
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Flags stand in for roles as well as kinds: a Publisher flag satisfies the event-publisher
    /// role and a Subscriber flag satisfies the event-subscriber role. No other flag implies a
    /// role.
    /// </summary>
    internal static bool RoleFlagPresent(PaletteMemberKind role, FSharpList<PaletteFlag> list)
    {
        foreach (var flag in list)
        {
            // The switch on Tag is decided entirely by its guards; every other flag falls to
            // false.
            var holds = flag.flagId.Tag switch
            {
                _ when flag.flagId.Equals(PaletteFlagId.Publisher) => role.IsEventPublisher,
                _ when flag.flagId.Equals(PaletteFlagId.Subscriber) => role.IsEventSubscriber,
                _ => false
            };
            if (holds)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// `of:` names must equal the member's symbol name, ignoring case; a prefix does not match.
    /// </summary>
    internal static bool NameListMatches(PaletteMember item, FSharpList<string> list)
    {
        foreach (var name in list)
        {
            if (item.symbolNode.Name.Equals(name, StringComparison.OrdinalIgnoreCase))
            {
                return true;
            }
        }
        return false;
    }

    /// A candidate becomes a completion in a group: its `key:value` token and a description.
    internal static PaletteCompletion MakeCompletion(string key, PaletteCompletionGroup group, string value, string description) => new PaletteCompletion(group, $"{key}:{quoteIfNeeded(value)}", description);

    /// Ranks candidates by the token's fuzzy score, best first, at most `limit`.
    internal static FSharpFunc<IEnumerable<Tuple<PaletteCompletionGroup, string, string>>, FSharpList<PaletteCompletion>> RankedCompletions(string key, FuzzyQuery fuzzy, int limit) => new CompletionRanker(key, fuzzy, limit);

    /// Name and description candidates, completed in the Filters group.
    internal static FSharpList<PaletteCompletion> CompleteCandidates(int limit, string key, FuzzyQuery fuzzy, IEnumerable<Tuple<string, string>> candidates) =>
        RankedCompletions(key, fuzzy, limit).Invoke(SeqModule.Map(FilterGroupTupler.Instance, candidates));

    /// With nothing typed every candidate is offered as it stands; otherwise they are ranked by the fuzzy score.
    internal static FSharpList<PaletteCompletion> CompleteFromGroups(string key, string typed, FuzzyQuery fuzzy, FSharpList<Tuple<PaletteCompletionGroup, string, string>> candidates)
    {
        // Only an empty string skips ranking; a null typed value goes on to the ranked path.
        // Unranked candidates keep their given order and are not limited.
        if (typed != null && typed.Length == 0)
        {
            return ListModule.Map(new CompletionMaker(key), candidates);
        }
        // RankingCompleter takes the limit first and the candidates second. int.MaxValue means
        // every candidate that scores is kept, in ranked order.
        return new RankingCompleter(key, fuzzy).Invoke(int.MaxValue).Invoke(candidates);
    }

    /// <summary>
    /// Sort key for object types: the position of the type's canonical name in ObjectTypeKeywords,
    /// compared ignoring case. A type not in the list gets the list's Length, so it sorts after
    /// every listed type; with three keywords a missing type gets 3.
    /// </summary>
    internal sealed class ObjectTypeIndexOf : FSharpFunc<ObjectType, int>
    {
        internal static readonly ObjectTypeIndexOf Instance = new ObjectTypeIndexOf();

        public override int Invoke(ObjectType objectType)
        {
            var index = ListModule.TryFindIndex(new ObjectTypeNameMatcher(objectType), ObjectTypeKeywords);
            // TryFindIndex returns an option; null means the name was not found.
            return index != null ? index.Value : ObjectTypeKeywords.Length;
        }
    }

    internal sealed class ObjectTypeNameMatcher : FSharpFunc<string, bool>
    {
        public ObjectType objectType;

        internal ObjectTypeNameMatcher(ObjectType objectType)
        {
            this.objectType = objectType;
        }

        /// <summary>
        /// Compares one keyword with the canonical name of the captured type, ignoring case.
        /// </summary>
        public override bool Invoke(string name) => name.Equals(Typex_ObjectType.CanonicalName(objectType), StringComparison.OrdinalIgnoreCase);
    }

    /// <summary>
    /// Picks the member kinds out of a (word, plural, kinds) group; the `member` branch collects
    /// them across all groups.
    /// </summary>
    internal sealed class MemberKindsSelector : FSharpFunc<Tuple<string, string, FSharpList<PaletteMemberKind>>, FSharpList<PaletteMemberKind>>
    {
        internal static readonly MemberKindsSelector Instance = new MemberKindsSelector();

        public override FSharpList<PaletteMemberKind> Invoke(Tuple<string, string, FSharpList<PaletteMemberKind>> tupledArg) => tupledArg.Item3;
    }

    /// <summary>
    /// Matches a group by its first item only, comparing ordinally with singular(word); the plural
    /// in Item2 is not compared here.
    /// </summary>
    internal sealed class MemberKindWordMatcher : FSharpFunc<Tuple<string, string, FSharpList<PaletteMemberKind>>, bool>
    {
        public string word;

        internal MemberKindWordMatcher(string word)
        {
            this.word = word;
        }

        public override bool Invoke(Tuple<string, string, FSharpList<PaletteMemberKind>> tupledArg) => string.Equals(tupledArg.Item1, singular(word));
    }

    /// <summary>
    /// Matches a role entry by its word (Item1) against singular(word), ordinal and case-sensitive.
    /// </summary>
    internal sealed class RoleWordMatcher : FSharpFunc<Tuple<string, PaletteMemberKind, string>, bool>
    {
        public string word;

        internal RoleWordMatcher(string word)
        {
            this.word = word;
        }

        public override bool Invoke(Tuple<string, PaletteMemberKind, string> tupledArg) => string.Equals(tupledArg.Item1, singular(word));
    }

    /// <summary>
    /// Lowercases the typed word and compares it ordinally with the flag id's Word, so a flag word
    /// must itself be stored in lowercase to match.
    /// </summary>
    internal sealed class FlagWordMatcher : FSharpFunc<Tuple<PaletteFlagId, string>, bool>
    {
        public string word;

        internal FlagWordMatcher(string word)
        {
            this.word = word;
        }

        public override bool Invoke(Tuple<PaletteFlagId, string> tupledArg) => string.Equals(tupledArg.Item1.Word, word.ToLowerInvariant());
    }

    /// <summary>
    /// Wraps each codeunit subtype as a flag id so `subtype:` words can be looked up through
    /// PaletteFlagId.Word.
    /// </summary>
    internal sealed class SubtypeFlagMapper : FSharpFunc<CodeunitSubtype, PaletteFlagId>
    {
        internal static readonly SubtypeFlagMapper Instance = new SubtypeFlagMapper();

        public override PaletteFlagId Invoke(CodeunitSubtype subtype) => PaletteFlagId.NewSubtype(subtype);
    }

    /// <summary>
    /// Ordinal comparison with no case folding; the caller passes an already lowercased word.
    /// </summary>
    internal sealed class FlagWordEquals : FSharpFunc<PaletteFlagId, bool>
    {
        public string word;

        internal FlagWordEquals(string word)
        {
            this.word = word;
        }

        public override bool Invoke(PaletteFlagId flag) => string.Equals(flag.Word, word);
    }

    /// <summary>
    /// Keeps only completions in the ObjectKinds group.
    /// </summary>
    internal sealed class ObjectKindsGroupTest : FSharpFunc<PaletteCompletion, bool>
    {
        internal static readonly ObjectKindsGroupTest Instance = new ObjectKindsGroupTest();

        public override bool Invoke(PaletteCompletion c) => c.completionGroup.Equals(PaletteCompletionGroup.ObjectKinds);
    }

    /// <summary>
    /// Returns the completion's full token text, key included, not just the value.
    /// </summary>
    internal sealed class ObjectKindsCompletionValue : FSharpFunc<PaletteCompletion, string>
    {
        internal static readonly ObjectKindsCompletionValue Instance = new ObjectKindsCompletionValue();

        public override string Invoke(PaletteCompletion completion) => completion.tokenText;
    }

    /// <summary>
    /// Keeps only completions in the MemberKinds group.
    /// </summary>
    internal sealed class MemberKindsGroupTest : FSharpFunc<PaletteCompletion, bool>
    {
        internal static readonly MemberKindsGroupTest Instance = new MemberKindsGroupTest();

        public override bool Invoke(PaletteCompletion c) => c.completionGroup.Equals(PaletteCompletionGroup.MemberKinds);
    }

    /// <summary>
    /// Returns the completion's full token text, key included, not just the value.
    /// </summary>
    internal sealed class MemberKindsCompletionValue : FSharpFunc<PaletteCompletion, string>
    {
        internal static readonly MemberKindsCompletionValue Instance = new MemberKindsCompletionValue();

        public override string Invoke(PaletteCompletion completion) => completion.tokenText;
    }

    /// <summary>
    /// Holds one member's flags. carries applies this test to each wanted flag id through
    /// SetModule.ForAll, so a member passes only if it has every flag in the filter; a flag filter
    /// of `is:a,b` needs both.
    /// </summary>
    internal sealed class CarriesFlagsTest : FSharpFunc<PaletteFlagId, bool>
    {
        public FSharpList<PaletteFlag> flags;

        internal CarriesFlagsTest(FSharpList<PaletteFlag> flags)
        {
            this.flags = flags;
        }

        public override bool Invoke(PaletteFlagId wanted) => ContainsFlag(wanted, flags);
    }

    /// <summary>
    /// Holds one member. acceptsMember applies this test through SetModule.Exists, so holding any
    /// one wanted role is enough, unlike flags, where all are needed.
    /// </summary>
    internal sealed class HoldsRoleTest : FSharpFunc<PaletteMemberKind, bool>
    {
        public PaletteMember item;

        internal HoldsRoleTest(PaletteMember item)
        {
            this.item = item;
        }

        public override bool Invoke(PaletteMemberKind role) => holdsRole(item, role);
    }

    internal sealed partial class CompletionRanker : FSharpFunc<IEnumerable<Tuple<PaletteCompletionGroup, string, string>>, FSharpList<PaletteCompletion>>
    {
        /// <summary>
        /// Key placed in front of each completed token.
        /// </summary>
        public string key;
        /// <summary>
        /// Query text the candidates are scored against.
        /// </summary>
        public FuzzyQuery fuzzy;
        /// <summary>
        /// Upper bound on the number of completions returned.
        /// </summary>
        public int limit;

        internal CompletionRanker(string key, FuzzyQuery fuzzy, int limit)
        {
            this.key = key;
            this.fuzzy = fuzzy;
            this.limit = limit;
        }
    }

    /// <summary>
    /// Scores a candidate's text with FuzzyScore. A text that does not match gives None and is
    /// dropped; a match keeps score, text and description, and the group is not carried along.
    /// </summary>
    internal sealed class FuzzyScorer : FSharpFunc<Tuple<PaletteCompletionGroup, string, string>, FSharpOption<ValueTuple<int, string, string>>>
    {
        public FuzzyQuery fuzzy;

        internal FuzzyScorer(FuzzyQuery fuzzy)
        {
            this.fuzzy = fuzzy;
        }

        /// <summary>
        /// The description is carried through unchanged; only the text is scored.
        /// </summary>
        public override FSharpOption<ValueTuple<int, string, string>> Invoke(Tuple<PaletteCompletionGroup, string, string> tupledArg)
        {
            var text = tupledArg.Item2;
            var description = tupledArg.Item3;
            var score = FuzzyScore.score(fuzzy, text);
            if (!score.IsSome)
            {
                return null;
            }
            return FSharpOption<ValueTuple<int, string, string>>.Some(new ValueTuple<int, string, string>(score.Value, text, description));
        }
    }

    /// <summary>
    /// Builds a sort key of (-score, length, text). Sorted ascending, higher scores come first,
    /// ties go to the shorter text, then to text order. For example, (9, "table") gives (-9, 5,
    /// "table") and ranks ahead of (9, "tables"), which gives (-9, 6, "tables").
    /// </summary>
    internal sealed class RankKeyMapper : FSharpFunc<ValueTuple<int, string, string>, Tuple<int, int, string>>
    {
        internal static readonly RankKeyMapper Instance = new RankKeyMapper();

        public override Tuple<int, int, string> Invoke(ValueTuple<int, string, string> scored)
        {
            var text = scored.Item2;
            var score = scored.Item1;
            return new Tuple<int, int, string>(-score, text.Length, text);
        }
    }

    /// <summary>
    /// Lifts a (name, description) pair into a Filters-group candidate so plain candidates can go
    /// through the same ranking.
    /// </summary>
    internal sealed class FilterGroupTupler : FSharpFunc<Tuple<string, string>, Tuple<PaletteCompletionGroup, string, string>>
    {
        internal static readonly FilterGroupTupler Instance = new FilterGroupTupler();

        public override Tuple<PaletteCompletionGroup, string, string> Invoke(Tuple<string, string> tupledArg) =>
            new Tuple<PaletteCompletionGroup, string, string>(PaletteCompletionGroup.Filters, tupledArg.Item1, tupledArg.Item2);
    }

    /// <summary>
    /// Formats a candidate without scoring; used when nothing has been typed.
    /// </summary>
    internal sealed class CompletionMaker : FSharpFunc<Tuple<PaletteCompletionGroup, string, string>, PaletteCompletion>
    {
        public string key;

        internal CompletionMaker(string key)
        {
            this.key = key;
        }

        public override PaletteCompletion Invoke(Tuple<PaletteCompletionGroup, string, string> tupledArg) => MakeCompletion(key, tupledArg.Item1, tupledArg.Item2, tupledArg.Item3);
    }

    /// <summary>
    /// Narrows a function over IEnumerable to one over FSharpList; the list is passed through as it
    /// is, since FSharpList is enumerable.
    /// </summary>
    internal sealed class CompletionListAdapter : FSharpFunc<FSharpList<Tuple<PaletteCompletionGroup, string, string>>, FSharpList<PaletteCompletion>>
    {
        public FSharpFunc<IEnumerable<Tuple<PaletteCompletionGroup, string, string>>, FSharpList<PaletteCompletion>> Inner;

        internal CompletionListAdapter(FSharpFunc<IEnumerable<Tuple<PaletteCompletionGroup, string, string>>, FSharpList<PaletteCompletion>> inner)
        {
            Inner = inner;
        }

        /// <summary>
        /// Delegates straight to the wrapped function and adds no filtering of its own.
        /// </summary>
        public override FSharpList<PaletteCompletion> Invoke(FSharpList<Tuple<PaletteCompletionGroup, string, string>> candidates) => Inner.Invoke(candidates);
    }

    /// <summary>
    /// Curried ranker: the limit is given first, and each call builds a new RankedCompletions
    /// function for that limit.
    /// </summary>
    internal sealed class RankingCompleter : FSharpFunc<int, FSharpFunc<FSharpList<Tuple<PaletteCompletionGroup, string, string>>, FSharpList<PaletteCompletion>>>
    {
        public string key;
        public FuzzyQuery fuzzy;

        internal RankingCompleter(string key, FuzzyQuery fuzzy)
        {
            this.key = key;
            this.fuzzy = fuzzy;
        }

        public override FSharpFunc<FSharpList<Tuple<PaletteCompletionGroup, string, string>>, FSharpList<PaletteCompletion>> Invoke(int limit) =>
            new CompletionListAdapter(RankedCompletions(key, fuzzy, limit));
    }

    /// <summary>
    /// Looks up a node's module in the index; an unknown module gives None, so that node
    /// contributes no module name.
    /// </summary>
    internal sealed class ModuleNameSelector : FSharpFunc<ObjectSymbolIndexNode, FSharpOption<string>>
    {
        public WorkspaceSymbolIndex symbols;

        internal ModuleNameSelector(WorkspaceSymbolIndex symbols)
        {
            this.symbols = symbols;
        }

        /// <summary>
        /// Returns the module's Name as it is stored, the same text ModuleListMatches compares
        /// against.
        /// </summary>
        public override FSharpOption<string> Invoke(ObjectSymbolIndexNode node)
        {
            var module = symbols.TryGetModule(node.ModuleId);
            if (module == null)
            {
                return null;
            }
            return FSharpOption<string>.Some(module.Value.Name);
        }
    }

    /// <summary>
    /// Pairs a module name with the description `Module`, the (name, description) shape
    /// CompleteCandidates expects.
    /// </summary>
    internal sealed class ModuleNameLabeler : FSharpFunc<string, Tuple<string, string>>
    {
        internal static readonly ModuleNameLabeler Instance = new ModuleNameLabeler();

        public override Tuple<string, string> Invoke(string name) => new Tuple<string, string>(name, "Module");
    }

    /// <summary>
    /// Renders a node's namespace with ToAlString(null), the same rendering NamespaceListMatches
    /// tests, so a completed name matches the objects it came from; a node without a namespace
    /// gives None.
    /// </summary>
    internal sealed class NamespaceNameSelector : FSharpFunc<ObjectSymbolIndexNode, FSharpOption<string>>
    {
        internal static readonly NamespaceNameSelector Instance = new NamespaceNameSelector();

        public override FSharpOption<string> Invoke(ObjectSymbolIndexNode node)
        {
            var ns = node.Namespace;
            if (ns == null)
            {
                return null;
            }
            return FSharpOption<string>.Some(ns.Value.ToAlString(null));
        }
    }

    /// <summary>
    /// Pairs a namespace with the description `Namespace`.
    /// </summary>
    internal sealed class NamespaceLabeler : FSharpFunc<string, Tuple<string, string>>
    {
        internal static readonly NamespaceLabeler Instance = new NamespaceLabeler();

        public override Tuple<string, string> Invoke(string ns) => new Tuple<string, string>(ns, "Namespace");
    }

    /// <summary>
    /// Pairs an object's name with its canonical type name as the description. A null type name
    /// becomes an empty string, so the description is never null.
    /// </summary>
    internal sealed class NodeLabelPair : FSharpFunc<ObjectSymbolIndexNode, Tuple<string, string>>
    {
        internal static readonly NodeLabelPair Instance = new NodeLabelPair();

        public override Tuple<string, string> Invoke(ObjectSymbolIndexNode node)
        {
            var name = node.Name;
            var typeName = Typex_ObjectType.CanonicalName(node.ObjectType);
            return new Tuple<string, string>(name, typeName ?? "");
        }
    }

    /// <summary>
    /// Takes the name out of a (name, description) pair.
    /// </summary>
    internal sealed class FirstItemSelector : FSharpFunc<Tuple<string, string>, string>
    {
        internal static readonly FirstItemSelector Instance = new FirstItemSelector();

        public override string Invoke(Tuple<string, string> tupledArg) => tupledArg.Item1;
    }
}
