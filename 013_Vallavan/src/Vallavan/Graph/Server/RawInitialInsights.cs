using System;

namespace Vallavan.Graph.Server
{
    /// <summary>
    /// The graph server's answer to an insights request for an AL object: the insights found
    /// (initial) and, per node, which of them reach it (propagated, by the initial ids).
    /// </summary>
    [Serializable]
    public sealed class RawInitialInsights
    {
        public RawInitialInsights(RawInitialInsight[] initial, RawPropagatedInsight[] propagated)
        {
            this.initial = initial ?? Array.Empty<RawInitialInsight>();
            this.propagated = propagated ?? Array.Empty<RawPropagatedInsight>();
        }

        public RawInitialInsight[] initial { get; }

        public RawPropagatedInsight[] propagated { get; }
    }

    /// <summary>One insight: its id in the answer, its kind (Commit, EventPublisher, RIMD, UserAction) and its node.</summary>
    [Serializable]
    public sealed class RawInitialInsight
    {
        public RawInitialInsight(int id, string kind, int insight)
        {
            this.id = id;
            this.kind = kind;
            this.insight = insight;
        }

        public int id { get; }

        public string kind { get; }

        public int insight { get; }
    }

    /// <summary>A node and the ids of the initial insights that reach it.</summary>
    [Serializable]
    public sealed class RawPropagatedInsight
    {
        public RawPropagatedInsight(int id, int[] ids)
        {
            this.id = id;
            this.ids = ids ?? Array.Empty<int>();
        }

        public int id { get; }

        public int[] ids { get; }
    }
}
