using System;
using System.Linq;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Vallavan.Basis;
using Vallavan.FileSystem;

namespace Vallavan.Workspace
{
	public static partial class ArtificialModuleAugmentation {
		internal static System.Collections.Generic.IEnumerable<Module> PackagesOf(IMultiMap<Guid, System.Tuple<FilePath, Module>> packagesMap, Guid id) =>
			((IReadOnlyMultiMap<Guid, System.Tuple<FilePath, Module>>)packagesMap).Items
				.Where(kv => ((IReadOnlyMultiMap<Guid, System.Tuple<FilePath, Module>>)packagesMap).Comparer.Equals(kv.Key, id))
				.Select(kv => kv.Value.Item2);

		internal sealed partial class ApplicationPackageScanner {
			/// <summary>
			/// Notes whether a package of this id is the application itself, and whether it names
			/// an application (the application magic).
			/// </summary>
			public override FSharpAsync<Unit> Invoke(Guid id) {
				FSharpRef<bool> containsApplicationPackage = this.containsApplicationPackage;
				FSharpRef<bool> containsApplicationMagic = this.containsApplicationMagic;
				return ExtraTopLevelOperators.DefaultAsyncBuilder.For(
					PackagesOf(packagesMap, id),
					FuncConvert.FromFunc<Module, FSharpAsync<Unit>>(module => {
						if (Typex_Module.IsApplication(module)) {
							containsApplicationPackage.contents = true;
						}
						return new ApplicationMagicCheck(containsApplicationMagic, module).Invoke(null);
					}));
			}
		}

		internal sealed partial class PackageAdditionLoop {
			/// <summary>
			/// Makes the artificial module depend on the newest package of this id, unless it
			/// depends on that module already.
			/// </summary>
			public override FSharpAsync<Unit> Invoke(Guid id) {
				Module newest = PackagesOf(packagesMap, id).OrderByDescending(Typex_Module.ModuleVersion).FirstOrDefault();
				if (newest != null && newest.moduleGuid != artificialModule.contents.moduleGuid && !Typex_Module.HasDependencyOn(artificialModule.contents, newest.moduleGuid)) {
					ModuleDependency dependency = new ModuleDependency(newest.moduleGuid, newest.moduleName, newest.publisherName, newest.versionText, null, null, null);
					artificialModule.contents = Typex_Module.WithDependency(artificialModule.contents, dependency);
				}
				return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
			}
		}
	}
}
