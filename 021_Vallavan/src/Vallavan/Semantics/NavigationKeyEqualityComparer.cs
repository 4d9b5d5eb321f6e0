/*
 * Provides one shared comparer object through a public static field.
 */
namespace Vallavan.Semantics
{
	public partial class NavigationKeyEqualityComparer
	{
        /// <summary>
        /// Not readonly, so any code can reassign it.
        /// </summary>
        public static NavigationKeyEqualityComparer instance = new NavigationKeyEqualityComparer();
    }
}
