/*
 * Node-path step holding three path view-models (plain, compact and physical), each of which must
 * be supplied at creation.
 */
using Vallavan.Prism.Mvvm.ViewModels.FileSystem;

namespace Vallavan.Prism.Mvvm.ViewModels.Al.NodePath;

public sealed class CompilationUnitStepViewModel : NodePathStepViewModel
{
	public required FileSystemPathViewModel Path { get; init; }
	public required FileSystemPathViewModel CompactPath { get; init; }
	public required FileSystemPathViewModel PhysicalPath { get; init; }
}
