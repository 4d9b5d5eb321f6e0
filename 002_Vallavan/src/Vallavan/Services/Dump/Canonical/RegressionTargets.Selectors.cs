namespace Vallavan.Services.Dump.Canonical
{
    public static partial class RegressionTargets
    {
        /// <summary>
        /// Rebuilds a selector in the dump's canonical spellings, so it matches the keys the dump
        /// writes: the module id as Normalization.canonicalModuleGuid gives it, the object kind
        /// trimmed, the object name as Normalization.canonicalAlIdentifier gives it. A missing
        /// part stays missing.
        /// </summary>
        internal static RegressionTargets.ObjectSelector normalizeSelector(RegressionTargets.ObjectSelector selector)
        {
            return new RegressionTargets.ObjectSelector(
                selector.moduleId == null ? null : Normalization.canonicalModuleGuid(selector.moduleId),
                selector.objectKind == null ? null : selector.objectKind.Trim(),
                selector.objectName == null ? null : Normalization.canonicalAlIdentifier(selector.objectName));
        }

        /// <summary>
        /// Rebuilds a flow target with its selector normalized; procedural, direction and maximum
        /// depth are carried over as given.
        /// </summary>
        internal static RegressionTargets.FlowTarget normalizeFlow(RegressionTargets.FlowTarget flow) =>
            new RegressionTargets.FlowTarget(normalizeSelector(flow.objectSelector), flow.procedural, flow.direction, flow.maxDepth);
    }
}
