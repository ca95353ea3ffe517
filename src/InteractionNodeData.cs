/// <summary>
/// Pairs the index of a source node with the index of a target node.
/// </summary>
public class InteractionNodeData
{
	public int FromNodeIndex;

	public int ToNodeIndex;

	public InteractionNodeData(int fromNodeIndex, int toNodeIndex)
	{
		this.FromNodeIndex = fromNodeIndex;
		this.ToNodeIndex = toNodeIndex;
	}
}
