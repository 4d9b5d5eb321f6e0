/*
 * Builds an object pool of code graph writers whose creation is handled by a Turtle writer pool
 * policy, passing the stream factory and the optional logger, counter and edge setting on to that
 * policy.
 */
#nullable enable

using System.IO;
using Microsoft.Extensions.ObjectPool;
using Microsoft.FSharp.Core;
using Serilog;
using Vallavan.Graph;

namespace Vallavan.Graph.Rdf
{
	[AutoOpen]
	[CompilationMapping(SourceConstructFlags.Module)]
	public static class Typex_CodeGraphTurtleWriter
	{
		public static ObjectPool<ICodeGraphWriter> createWriterPool(FSharpFunc<int, Stream> createStream, [OptionalArgument] FSharpOption<ILogger> logger, [OptionalArgument] FSharpOption<NodeIdGenerator> nodeIds, [OptionalArgument] FSharpOption<CodeGraphCounter> counter, [OptionalArgument] FSharpOption<SuperEdgeMaterialization> superEdgeMaterialization)
		{
			// When no generator is passed, a new NodeIdGenerator is created for this pool, so
			// writers from this pool share it but do not share ids with other pools.
			NodeIdGenerator ids;
			if (nodeIds is not null)
			{
				ids = nodeIds.Value;
			}
			else
			{
				ids = new NodeIdGenerator(null);
			}
			TurtleWriterPoolPolicy policy = new TurtleWriterPoolPolicy(createStream, ids, counter, superEdgeMaterialization, logger);
			ObjectPoolProvider provider = new DefaultObjectPoolProvider();
			// DefaultObjectPoolProvider builds the pool, which calls the policy to create writers
			// and to decide whether a returned writer is kept.
			return provider.Create<ICodeGraphWriter>(policy);
		}
	}
}
