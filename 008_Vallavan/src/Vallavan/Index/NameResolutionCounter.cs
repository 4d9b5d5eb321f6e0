/*
 * Names the counted steps of name resolution, with explicit values running without gaps from 0 to
 * 23.
 */
using Microsoft.FSharp.Core;

namespace Vallavan.Index;

[CompilationMapping(SourceConstructFlags.ObjectType)]
public enum NameResolutionCounter
{
                          PublicResolve = 0,
                          PublicResolveRepeat = 1,
                          Step = 2,
                          StepContinuation = 3,
                          ResolveScope = 4,
                          CallStep = 5,
                          CallStepFunctionResolution = 6,
                          CallStepFieldArgument = 7,
                          TryObjectSymbol = 8,
                          TryObjectSymbolOwnName = 9,
                          TryObjectSymbolBaseName = 10,
                          SearchNodes = 11,
                          SearchGlobalVariables = 12,
                          /// <summary>
                          /// Each hit member directly follows its search member, so a search and
                          /// its hit take adjacent values: 12 and 13 here, 14 and 15 for
                          /// procedures.
                          /// </summary>
                          SearchGlobalVariablesHit = 13,
                          SearchProcedure = 14,
                          SearchProcedureHit = 15,
                          ModuleIdWalk = 16,
                          QualifiedObjectRefWalk = 17,
                          ObjectSymbolizerRun = 18,
                          /// <summary>
                          /// SearchNodesCollect sits at 19, after the walk and run members, rather
                          /// than beside SearchNodes at 11, so neighbouring values do not always
                          /// belong to the same step.
                          /// </summary>
                          SearchNodesCollect = 19,
                          LeftHandResolutionReuse = 20,
                          TypedScopeTableReuse = 21,
                          ObjectReferenceLookup = 22,
                          ObjectReferenceLookupByIdentity = 23
}
