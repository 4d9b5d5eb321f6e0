using System.ComponentModel;
using Vallavan.Syntax;

namespace Vallavan.Prism.Mvvm.ViewModels.Al.ObjectIndex;

/// <summary>
/// Describes how a single column should be sorted:
/// - which property (Sort) to sort by
/// - in which direction (Direction)
/// </summary>
public sealed record ObjectIndexSortDescriptor
{
	/// <summary>
	/// Which property to sort by for the column.
	/// </summary>
	public required ObjectIndexSort? Sort { get; init; }

	/// <summary>
	/// Direction in which to sort the column.
	/// </summary>
	public required ListSortDirection Direction { get; init; }

	/// <summary>
	/// Creates a sequence of new <see cref="SortDescription"/> objects, using
	/// paths resolved by <paramref name="resolvePath"/>.
	///
	/// If <c>Sort</c> is set to null, nothing is returned for the module and object levels.
	///
	/// Examples:
	/// (Module) Publisher, ascending:
	/// - <c>Module.Publisher</c> ascending
	/// - <c>Module.Name</c> ascending
	/// 
	/// (Object) Id, descending:
	/// - <c>Object.Id</c> descending
	/// </summary>
	public IEnumerable<SortDescription> ToSortDescriptions(
		ObjectIndexLevel level,
		Func<ObjectIndexProperty, string> resolvePath
	)
	{
		// Each level yields its sort rules in priority order, first rule primary; every rule uses
		// the same Direction.
		switch (level)
		{
			case ObjectIndexLevel.Module:
				// A null Sort or a sort without a case here (such as Id) yields no module rule.
				switch (Sort)
				{
					case ObjectIndexSort.Topology:
						yield return new(resolvePath(ObjectIndexProperty.Module_TopologicalSortOrder), Direction);
						break;

					case ObjectIndexSort.Publisher:
						yield return new(resolvePath(ObjectIndexProperty.Module_Publisher), Direction);
						// Name breaks ties between modules of the same publisher, so Publisher
						// ascending gives Module.Publisher then Module.Name, both ascending.
						yield return new(resolvePath(ObjectIndexProperty.Module_Name), Direction);
						break;

					case ObjectIndexSort.Name:
						yield return new(resolvePath(ObjectIndexProperty.Module_Name), Direction);
						break;
				}
				break;

			// Type, Namespace and Folder levels ignore Sort and always yield their fixed rules.
			case ObjectIndexLevel.Type:
				yield return new(resolvePath(ObjectIndexProperty.ObjectType_SortOrder), Direction);
				break;

			case ObjectIndexLevel.Namespace:
			case ObjectIndexLevel.Folder:
				// Rank orders path groups first and Name orders equal ranks, so Rank is the
				// primary key.
				yield return new(resolvePath(ObjectIndexProperty.PathGroup_Rank), Direction);
				yield return new(resolvePath(ObjectIndexProperty.PathGroup_Name), Direction);
				break;

			case ObjectIndexLevel.Object:
				// Publisher or a null Sort yields no object rule.
				switch (Sort)
				{
					case ObjectIndexSort.Topology:
						yield return new(resolvePath(ObjectIndexProperty.Object_TopologicalSortOrder), Direction);
						break;

					case ObjectIndexSort.Name:
						yield return new(resolvePath(ObjectIndexProperty.Object_Name), Direction);
						break;

					case ObjectIndexSort.Id:
						yield return new(resolvePath(ObjectIndexProperty.Object_Id), Direction);
						break;
				}
				break;

			default:
				break; // Nothing to sort
		}
	}
}
