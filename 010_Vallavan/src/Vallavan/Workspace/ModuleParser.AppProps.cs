using Microsoft.FSharp.Core;

namespace Vallavan.Workspace
{
	public static partial class ModuleParser
	{
		/// <summary>The directory properties file that applies to a folder and those below it.</summary>
		public const string DirectoryAppPropsFileName = "Directory.App.Props.json";

		/// <summary>
		/// The nearest Directory.App.Props.json at or above the directory, if any.
		/// </summary>
		public static FSharpOption<string> findDirectoryAppPropsJsonInScope(string directory) =>
			findAncestorFile(directory, DirectoryAppPropsFileName);
	}
}

namespace PackageCacheAsync
{
	using Vallavan.Basis;
	using Vallavan.Workspace;

	/// <summary>
	/// Process-wide parser services: the module parser's tracer and the shared cache of parsed
	/// directory properties files.
	/// </summary>
	internal static class ParserServices
	{
		internal static readonly ATrace Trace = Tracers.atrace("ModuleParser");

		internal static readonly FileParserCache<DirectoryAppPropsFile> DirectoryAppPropsFileCache =
			new FileParserCache<DirectoryAppPropsFile>(ModuleParser.DirectoryAppPropsFileLoader.Instance);
	}
}
