/*
 * Decides whether one indexed symbol passes each optional search filter: module origin, namespace,
 * name regex and event role. It also builds the text returned when a symbol search finds nothing.
 * Each filter arrives as an F# option, and a null reference is `None`; a `None` filter accepts
 * every symbol. A filter that is set rejects a symbol that lacks the looked-up property. Symbol
 * facts are read through `@this.symbols`, using the integer symbol handle. Small loops walk F#
 * lists by following `TailOrNull` until the empty-list node, whose tail is null.
 */
namespace Analysis
{
	using System;
	using System.Collections.Generic;
	using System.Text.RegularExpressions;
	using Microsoft.FSharp.Core;
	using Microsoft.FSharp.Collections;
	using Microsoft.FSharp.Core.CompilerServices;
	using Vallavan.Index.Symbol;

	internal static partial class SymbolSearchFilters
	{
		/// <summary>
		/// Finds the symbol's module through `symbols.ModuleId`, then that module's source. It
		/// turns the source into a `ModuleOrigin` and tests that origin against the accepted set.
		/// </summary>
		internal static bool IsModuleOriginAccepted(Vallavan.Services.ModelContextProtocol.Tools.FindSymbolsTool @this, FSharpOption<FSharpSet<Vallavan.Services.ModelContextProtocol.Data.McpData.ModuleOrigin>> acceptedModuleOrigins, int objectSymbol, Unit unitVar0)
		{
			// A null option means no origin filter was given, so the symbol passes at once (the
			// final `return true`).
			if (acceptedModuleOrigins is not null)
			{
				FSharpOption<FSharpSet<Vallavan.Services.ModelContextProtocol.Data.McpData.ModuleOrigin>> moduleOrigin = acceptedModuleOrigins;
				FSharpSet<Vallavan.Services.ModelContextProtocol.Data.McpData.ModuleOrigin> acceptedModuleOriginsSet = moduleOrigin.Value;
				// While the filter is set, a module whose source cannot be found yields false,
				// whatever origins are accepted.
				FSharpOption<Vallavan.Workspace.ModuleSource> moduleSourceOpt = @this.symbols.TryGetModuleSource(@this.symbols.ModuleId(objectSymbol));
				if (moduleSourceOpt is not null)
				{
					FSharpOption<Vallavan.Workspace.ModuleSource> moduleSource = moduleSourceOpt;
					Vallavan.Workspace.ModuleSource moduleSourceVar = moduleSource.Value;
					FSharpSet<Vallavan.Services.ModelContextProtocol.Data.McpData.ModuleOrigin> set_ = acceptedModuleOriginsSet;
					Vallavan.Services.ModelContextProtocol.Data.McpData.ModuleOrigin origin;
					// Tag 1 maps to Package and tag 2 to PackageCache; every other tag counts as
					// Workspace. A new module source case would therefore be treated as Workspace
					// unless a case is added here.
					switch (moduleSourceVar.Tag)
					{
						case 1:
							origin = Vallavan.Services.ModelContextProtocol.Data.McpData.ModuleOrigin.Package;
							break;
						case 2:
							origin = Vallavan.Services.ModelContextProtocol.Data.McpData.ModuleOrigin.PackageCache;
							break;
						default:
							origin = Vallavan.Services.ModelContextProtocol.Data.McpData.ModuleOrigin.Workspace;
							break;
					}
					// Membership in an F# set. For example, an accepted set of {Package} admits
					// only tag-1 sources.
					return set_.Contains(origin);
				}
				else
				{
					return false;
				}
			}
			else
			{
				return true;
			}
		}

		/// <summary>
		/// Accepts every symbol when no namespace filter is set. Otherwise it needs the symbol to
		/// have a namespace equal to the accepted one.
		/// </summary>
		internal static bool IsNamespaceAccepted(Vallavan.Services.ModelContextProtocol.Tools.FindSymbolsTool @this, FSharpOption<Vallavan.Syntax.NamespaceName> acceptedNamespaceName, int objectSymbol, Unit unitVar0)
		{
			if (acceptedNamespaceName is not null)
			{
				FSharpOption<Vallavan.Syntax.NamespaceName> namespaceName = acceptedNamespaceName;
				Vallavan.Syntax.NamespaceName namespaceNameVar = namespaceName.Value;
				FSharpOption<Vallavan.Syntax.NamespaceName> namespaceNameOpt = @this.symbols.TryNamespaceName(objectSymbol);
				if (namespaceNameOpt is not null)
				{
					FSharpOption<Vallavan.Syntax.NamespaceName> namespaceName_ = namespaceNameOpt;
					// Uses F# generic structural equality, not reference identity, so two
					// separately built equal `NamespaceName` values match.
					return Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityIntrinsic<Vallavan.Syntax.NamespaceName>(namespaceName_.Value, namespaceNameVar);
				}
				else
				{
					return false;
				}
			}
			else
			{
				return true;
			}
		}

		/// <summary>
		/// `Regex.IsMatch` succeeds on a match anywhere in the symbol name unless the pattern is
		/// anchored. For example, "Sales" matches both "SalesHeader" and "PostSales", while
		/// "^Sales" matches only the first.
		/// </summary>
		internal static bool IsObjectNameMatch(Vallavan.Services.ModelContextProtocol.Tools.FindSymbolsTool @this, FSharpOption<Regex> objectsRegexOpt, int objectSymbol, Unit unitVar0)
		{
			if (objectsRegexOpt is not null)
			{
				FSharpOption<Regex> objectsRegex = objectsRegexOpt;
				Regex objectsRegexVar = objectsRegex.Value;
				return objectsRegexVar.IsMatch(@this.symbols.Name(objectSymbol));
			}
			else
			{
				return true;
			}
		}

		/// <summary>
		/// Reads event roles only from a member match that is a procedure index result. Any other
		/// result, or no member match, gives `None`.
		/// </summary>
		internal static FSharpOption<FSharpList<Vallavan.Services.ModelContextProtocol.Data.McpEventRole>> GetEventRoles(Vallavan.Services.WorkspaceQuery.SymbolsQueryResult hit)
		{
			FSharpValueOption<ObjectIndexSearchResult<SymbolContext>> matchValue = hit.memberMatch;
			if (matchValue.IsSome && matchValue.Value is ObjectIndexSearchResult<SymbolContext>.ProcedureIndex procedure)
			{
				ProcedureSymbolNode<SymbolContext> k = procedure.Item1;
				bool isPublisher = k.IsEventPublisher;
				bool isSubscriber = k.IsEventSubscriber;
				// A procedure with neither flag also gives `None` rather than an empty list. So a
				// `Some` from here always holds at least one role.
				if (!isPublisher && !isSubscriber)
				{
					return null;
				}
				else
				{
					// Roles are collected in a fixed order, Publisher before Subscriber. A
					// procedure with both flags yields [Publisher; Subscriber].
					ListCollector<Vallavan.Services.ModelContextProtocol.Data.McpEventRole> roles = default(ListCollector<Vallavan.Services.ModelContextProtocol.Data.McpEventRole>);
					if (isPublisher)
					{
						roles.Add(Vallavan.Services.ModelContextProtocol.Data.McpEventRole.Publisher);
					}
					if (isSubscriber)
					{
						roles.Add(Vallavan.Services.ModelContextProtocol.Data.McpEventRole.Subscriber);
					}
					FSharpList<Vallavan.Services.ModelContextProtocol.Data.McpEventRole> roles2 = roles.Close();
					return FSharpOption<FSharpList<Vallavan.Services.ModelContextProtocol.Data.McpEventRole>>.Some(roles2);
				}
			}
			else
			{
				return null;
			}
		}

		/// <summary>
		/// Linear scan that stops at the first element equal to `wanted`. It returns false once it
		/// reaches the empty-list node.
		/// </summary>
		internal static bool ContainsEventRole<T>(Vallavan.Services.ModelContextProtocol.Data.McpEventRole wanted, T e, FSharpList<Vallavan.Services.ModelContextProtocol.Data.McpEventRole> xs1)
		{
			while (true)
			{
				if (xs1.TailOrNull is not null)
				{
					FSharpList<Vallavan.Services.ModelContextProtocol.Data.McpEventRole> pattern_input_0_ = xs1;
					FSharpList<Vallavan.Services.ModelContextProtocol.Data.McpEventRole> xs2 = pattern_input_0_.TailOrNull;
					Vallavan.Services.ModelContextProtocol.Data.McpEventRole x = pattern_input_0_.HeadOrDefault;
					if (wanted == x)
					{
						return true;
					}
					else
					{
						xs1 = xs2;
					}
				}
				else
				{
					return false;
				}
			}
		}

		/// <summary>
		/// With no requested event role, every symbol passes. With a requested role, a symbol with
		/// no roles is rejected, even when the request is Either.
		/// </summary>
		internal static bool IsEventRoleAccepted(Vallavan.Services.ModelContextProtocol.Tools.SymbolMcpData.Request request, FSharpOption<FSharpList<Vallavan.Services.ModelContextProtocol.Data.McpEventRole>> roles)
		{
			FSharpOption<Vallavan.Services.ModelContextProtocol.Data.McpEventRole> eventRoleOpt = request.eventRole;
			if (eventRoleOpt is not null)
			{
				FSharpOption<Vallavan.Services.ModelContextProtocol.Data.McpEventRole> role = eventRoleOpt;
				Vallavan.Services.ModelContextProtocol.Data.McpEventRole roleVar = role.Value;
				if (roles is not null)
				{
					FSharpOption<FSharpList<Vallavan.Services.ModelContextProtocol.Data.McpEventRole>> role_ = roles;
					FSharpList<Vallavan.Services.ModelContextProtocol.Data.McpEventRole> rolesVar = role_.Value;
					// Either accepts any symbol that has roles. With roles from `GetEventRoles`,
					// that means a publisher, a subscriber or both. Any other requested role must
					// appear in the list.
					if (roleVar == Vallavan.Services.ModelContextProtocol.Data.McpEventRole.Either)
					{
						return true;
					}
					else
					{
						return ContainsEventRole(roleVar, roleVar, rolesVar);
					}
				}
				else
				{
					return false;
				}
			}
			else
			{
				return true;
			}
		}

		/// <summary>
		/// Same list walk as above, true when `McpSymbolKind.Event` appears anywhere in the kinds
		/// list.
		/// </summary>
		internal static bool ContainsEventKind<T>(T e, FSharpList<Vallavan.Services.ModelContextProtocol.Data.McpSymbolKind> xs1)
		{
			while (true)
			{
				if (xs1.TailOrNull is not null)
				{
					FSharpList<Vallavan.Services.ModelContextProtocol.Data.McpSymbolKind> pattern_input_0_ = xs1;
					FSharpList<Vallavan.Services.ModelContextProtocol.Data.McpSymbolKind> xs2 = pattern_input_0_.TailOrNull;
					Vallavan.Services.ModelContextProtocol.Data.McpSymbolKind x = pattern_input_0_.HeadOrDefault;
					if (Vallavan.Services.ModelContextProtocol.Data.McpSymbolKind.Event == x)
					{
						return true;
					}
					else
					{
						xs1 = xs2;
					}
				}
				else
				{
					return false;
				}
			}
		}

		/// <summary>
		/// Walks a list of result symbol records and reports whether any has kind Event. It returns
		/// false for an empty list.
		/// </summary>
		internal static bool ContainsEventSymbol(FSharpList<Vallavan.Services.ModelContextProtocol.Tools.SymbolMcpData.Symbol> list)
		{
			while (true)
			{
				if (list.TailOrNull is not null)
				{
					FSharpList<Vallavan.Services.ModelContextProtocol.Tools.SymbolMcpData.Symbol> pattern_input_0_ = list;
					FSharpList<Vallavan.Services.ModelContextProtocol.Tools.SymbolMcpData.Symbol> tail = pattern_input_0_.TailOrNull;
					Vallavan.Services.ModelContextProtocol.Tools.SymbolMcpData.Symbol head = pattern_input_0_.HeadOrDefault;
					if (head.kind == Vallavan.Services.ModelContextProtocol.Data.McpSymbolKind.Event)
					{
						return true;
					}
					else
					{
						list = tail;
					}
				}
				else
				{
					return false;
				}
			}
		}

		/// <summary>
		/// Maps each value through the quoter closure, then joins the results with a bare comma and
		/// no spaces.
		/// </summary>
		internal static string JoinValues(IEnumerable<string> values)
		{
			return Microsoft.FSharp.Core.StringModule.Concat(",", Microsoft.FSharp.Collections.SeqModule.Map<string, string>(Telemetry.FindSymbolsClosures.StringQuoter.Instance, values));
		}

		/// <summary>
		/// True when the kinds list contains Any anywhere, even alongside specific kinds.
		/// </summary>
		internal static bool ContainsAnyKind<T>(T e, FSharpList<Vallavan.Services.ModelContextProtocol.Data.McpSymbolKind> xs1)
		{
			while (true)
			{
				if (xs1.TailOrNull is not null)
				{
					FSharpList<Vallavan.Services.ModelContextProtocol.Data.McpSymbolKind> pattern_input_0_ = xs1;
					FSharpList<Vallavan.Services.ModelContextProtocol.Data.McpSymbolKind> xs2 = pattern_input_0_.TailOrNull;
					Vallavan.Services.ModelContextProtocol.Data.McpSymbolKind x = pattern_input_0_.HeadOrDefault;
					if (Vallavan.Services.ModelContextProtocol.Data.McpSymbolKind.Any == x)
					{
						return true;
					}
					else
					{
						xs1 = xs2;
					}
				}
				else
				{
					return false;
				}
			}
		}

		/// <summary>
		/// Builds the no-match text from the raw request and the resolved filters. It describes
		/// each active filter and, for some patterns, adds a hint to escape grouping characters.
		/// The wording differs depending on whether any filter narrowed the search.
		/// </summary>
		internal static string BuildNoMatchMessage(Vallavan.Services.ModelContextProtocol.Tools.SymbolMcpData.Request request, FSharpOption<FSharpSet<Guid>> acceptedModuleIds, FSharpOption<FSharpSet<Vallavan.Services.ModelContextProtocol.Data.McpData.ModuleOrigin>> acceptedModuleOrigins, FSharpOption<Vallavan.Syntax.NamespaceName> acceptedNamespaceName, Unit unitVar0)
		{
			FSharpList<Vallavan.Services.ModelContextProtocol.Data.McpSymbolKind> kinds;
			FSharpOption<FSharpList<Vallavan.Services.ModelContextProtocol.Data.McpSymbolKind>> kindsOpt = request.kinds;
			// A kinds list that contains Any applies no kind filter, so it is left out of the
			// description. For example, [Class; Any] is treated like no kinds at all.
			if (kindsOpt is not null && !ContainsAnyKind(Vallavan.Services.ModelContextProtocol.Data.McpSymbolKind.Any, kindsOpt.Value))
			{
				kinds = kindsOpt.Value;
			}
			else
			{
				kinds = FSharpList<Vallavan.Services.ModelContextProtocol.Data.McpSymbolKind>.Empty;
			}
			// Descriptions are appended in a fixed order: kinds, eventRole, moduleIds,
			// moduleOrigins, namespace, objectsRegex. That order is the order they appear after
			// "scoped by".
			ListCollector<string> descriptions = default(ListCollector<string>);
			if (kinds.TailOrNull is not null)
			{
				descriptions.Add("kinds:[" + JoinValues(Microsoft.FSharp.Collections.ListModule.Map<Vallavan.Services.ModelContextProtocol.Data.McpSymbolKind, string>(Telemetry.FindSymbolsClosures.SymbolKindNameMapper.Instance, kinds)) + "]");
			}
			FSharpOption<Vallavan.Services.ModelContextProtocol.Data.McpEventRole> roleOpt = request.eventRole;
			if (roleOpt is not null)
			{
				Vallavan.Services.ModelContextProtocol.Data.McpEventRole roleVar = roleOpt.Value;
				descriptions.Add("eventRole:\"" + roleVar.ToString() + "\"");
			}
			if (acceptedModuleIds is not null)
			{
				FSharpSet<Guid> acceptedModuleIdsSet = acceptedModuleIds.Value;
				// Only the number of module ids is reported, not the ids themselves. A set of 3
				// ids gives "moduleIds (3)".
				descriptions.Add("moduleIds (" + acceptedModuleIdsSet.Count.ToString(System.Globalization.CultureInfo.InvariantCulture) + ")");
			}
			if (acceptedModuleOrigins is not null)
			{
				FSharpSet<Vallavan.Services.ModelContextProtocol.Data.McpData.ModuleOrigin> acceptedModuleOriginsSet = acceptedModuleOrigins.Value;
				descriptions.Add("moduleOrigins:[" + JoinValues(Microsoft.FSharp.Collections.SeqModule.Map<Vallavan.Services.ModelContextProtocol.Data.McpData.ModuleOrigin, string>(Telemetry.FindSymbolsClosures.ModuleOriginNameMapper.Instance, acceptedModuleOriginsSet)) + "]");
			}
			FSharpOption<string> namespace_ = request.namespaceName;
			// The namespace is described only when a resolved namespace exists and the request
			// carried namespace text. The request's raw text is what gets printed.
			if (acceptedNamespaceName is not null && namespace_ is not null)
			{
				descriptions.Add("namespace:\"" + namespace_.Value + "\"");
			}
			FSharpOption<string> objectsRegex = request.objectsRegex;
			if (objectsRegex is not null)
			{
				descriptions.Add("objectsRegex:\"" + objectsRegex.Value + "\"");
			}
			FSharpList<string> descriptionList = descriptions.Close();
			FSharpOption<string> queryRegex = request.queryRegex;
			string criteria = queryRegex is not null ? "No symbol matched queryRegex \"" + queryRegex.Value + "\"" : "No symbol matched";
			// The escape remedy appears only when a query regex was given and `literalSuggestion`
			// returns a value for it. Otherwise `remedy` is empty and adds nothing.
			FSharpOption<string> suggestion = queryRegex is not null ? Vallavan.Services.ModelContextProtocol.Data.McpPatternText.literalSuggestion(queryRegex.Value) : null;
			string remedy = suggestion is not null ? " The pattern is a regular expression, so its grouping characters do not match themselves. To match the text literally, escape them: \"" + suggestion.Value + "\"." : "";
			// An empty description list means no filter narrowed the search. The message then says
			// that nothing in any module matches.
			if (descriptionList.TailOrNull is null)
			{
				return criteria + ", and no kinds, eventRole, moduleIds, moduleOrigins, namespace or objectsRegex filter was in effect: no symbol of any kind in any module matches it." + remedy + " Try a shorter fragment of the name, or check the spelling; if that also matches nothing, the workspace declares no such symbol.";
			}
			else
			{
				// For example, objectsRegex "^Foo" with 3 module ids gives "scoped by moduleIds
				// (3), objectsRegex:"^Foo"". The text then advises dropping filters rather than
				// adding them.
				string applied = string.Join(", ", descriptionList);
				return criteria + ", scoped by " + applied + ". Adding filters cannot help here: drop them and search again — the scope, not the workspace, may be what excluded the symbol." + remedy + " Also try a shorter fragment of the name, or check the spelling.";
			}
		}
	}
}
