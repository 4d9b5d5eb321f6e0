/*
 * Declares a writer that builds nodes and edges through start, property and stop calls;
 * StopWriteNode returns an int, which matches the int source and target ids that StartWriteEdge
 * takes.
 */
namespace Vallavan.Graph {

public interface ICodeGraphWriter {

    void StartWriteNode(NodeLabel label);

    void WriteProperty(NodePropertyName name, object value);

    int StopWriteNode();

    void StartWriteEdge(int sourceId, EdgeLabel label, int targetId);

    void WriteProperty(EdgePropertyName name, object value);

    void StopWriteEdge();

    void Flush();

}

/// <summary>
/// An outer writer also exposes the writer it wraps through Inner.
/// </summary>
public interface IOuterCodeGraphWriter : ICodeGraphWriter {

    ICodeGraphWriter Inner { get; }

}

}
