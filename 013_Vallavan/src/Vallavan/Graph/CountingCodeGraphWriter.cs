/*
 * Puts counting around another code graph writer. Starts and properties pass through untouched,
 * and only a completed StopWriteNode or StopWriteEdge raises the shared counter, so the counts
 * match what the inner writer finished.
 */
using System.Threading;

namespace Vallavan.Graph
{
    /// <summary>
    /// Passes every write to the inner writer and adds each finished node and edge to the counter.
    /// </summary>
    public sealed class CountingCodeGraphWriter : IOuterCodeGraphWriter
    {
        readonly ICodeGraphWriter inner;
        readonly CodeGraphCounter counter;

        public CountingCodeGraphWriter(ICodeGraphWriter inner, CodeGraphCounter counter)
        {
            this.inner = inner;
            this.counter = counter;
        }

        public ICodeGraphWriter Inner => inner;

        public void StartWriteNode(NodeLabel label) => inner.StartWriteNode(label);

        public void WriteProperty(NodePropertyName name, object value) => inner.WriteProperty(name, value);

        public int StopWriteNode()
        {
            // The count is raised only after the inner call returns, so a stop that throws is not
            // counted.
            var id = inner.StopWriteNode();
            // Interlocked keeps the increment exact even when writers on several threads share one
            // counter, since it updates the counter's field in place.
            Interlocked.Increment(ref counter.nodeCount);
            return id;
        }

        public void StartWriteEdge(int sourceId, EdgeLabel label, int targetId) => inner.StartWriteEdge(sourceId, label, targetId);

        public void WriteProperty(EdgePropertyName name, object value) => inner.WriteProperty(name, value);

        public void StopWriteEdge()
        {
            inner.StopWriteEdge();
            Interlocked.Increment(ref counter.edgeCount);
        }

        public void Flush() => inner.Flush();
    }
}
