namespace LANLAVAN.BRAMENO
{
    /// <summary>
    /// A node of a tree topology.
    /// </summary>
    public interface ITreeNode
    {
        /// <summary>
        /// Gets the name.
        /// </summary>
        string Name { get; }

        /// <summary>
        /// Prepares the node and the nodes below it for shutting down.
        /// </summary>
        /// <param name="force">True to shut down even if a node refuses.</param>
        /// <returns>True when all nodes are prepared.</returns>
        bool PrepareForShutdown(bool force);

        /// <summary>
        /// Brings the node's commands up to date (enabled state, entries).
        /// </summary>
        void UpdateCommandProvider();
    }
}
