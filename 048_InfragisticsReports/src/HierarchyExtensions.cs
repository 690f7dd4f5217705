/*
 * Finds the hierarchy a model item belongs to through its direct parent, or returns null for a
 * null item or any other kind of parent.
 */
namespace Infragistics.Reports
{
    internal static class HierarchyExtensions
    {
        public static IHierarchy GetHierarchyParent(this ModelItem item)
        {
            if (item == null)
                return null;

            // The resolver is checked first, so a parent implementing both interfaces answers per
            // item rather than as itself.
            var resolver = item.Parent as IHierarchyResolver;
            if (resolver != null)
                return resolver.GetHierarchyParentFor(item);

            var parent = item.Parent as IHierarchy;
            if (parent != null)
                return parent;

            return null;
        }
    }
}
