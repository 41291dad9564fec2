namespace LANLAVAN.BRAMENO
{
    /// <summary>
    /// A node of a tree.
    /// </summary>
    public interface ITreeNode
    {
        /// <summary>
        /// Gets the name of the node.
        /// </summary>
        string Name { get; }
    }
}
