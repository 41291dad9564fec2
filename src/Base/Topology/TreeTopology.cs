namespace LANLAVAN.BRAMENO.Topology
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    /// <summary>
    /// A tree of <see cref="TreeNode"/>s. Its root nodes are made by <see cref="InitializeRootNodes"/>
    /// when the tree is first read; it is told of every node added, moved and removed.
    /// </summary>
    public abstract class TreeTopology : IDisposable
    {
        private readonly List<TreeNode> rootNodes = new List<TreeNode>();

        private bool rootNodesInitialized;

        /// <summary>
        /// Gets a value indicating whether the tree has root nodes.
        /// </summary>
        public bool HasRootNodes
        {
            get { return this.RootNodes.Any(); }
        }

        /// <summary>
        /// Gets a copy of all nodes, each followed by the nodes below it.
        /// </summary>
        public IEnumerable<ITreeNode> Nodes
        {
            get
            {
                List<ITreeNode> nodes = new List<ITreeNode>();
                foreach (ITreeNode rootNode in this.RootNodes)
                {
                    AddWithDescendants(nodes, rootNode);
                }

                return nodes;
            }
        }

        /// <summary>
        /// Gets a copy of the root nodes.
        /// </summary>
        public IEnumerable<ITreeNode> RootNodes
        {
            get
            {
                if (!this.rootNodesInitialized)
                {
                    this.rootNodesInitialized = true;
                    this.InitializeRootNodes();
                }

                lock (this.rootNodes)
                {
                    return this.rootNodes.Cast<ITreeNode>().ToList();
                }
            }
        }

        /// <summary>
        /// Adds a root node; it joins the topology.
        /// </summary>
        /// <param name="node">The node, a <see cref="TreeNode"/>.</param>
        public void AddAsRootNode(ITreeNode node)
        {
            TreeNode rootNode = (TreeNode)node;
            lock (this.rootNodes)
            {
                this.rootNodes.Add(rootNode);
            }

            rootNode.SetTopology(this);
            this.OnNodeAdded(rootNode);
        }

        /// <summary>
        /// Disposes the tree and its nodes.
        /// </summary>
        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Gets a copy of all nodes, to be enumerated while the tree changes.
        /// </summary>
        /// <returns>The nodes.</returns>
        public List<ITreeNode> GetNodesCopy()
        {
            return new List<ITreeNode>(this.Nodes);
        }

        /// <summary>
        /// Called after a node has been added.
        /// </summary>
        /// <param name="node">The node.</param>
        public virtual void OnNodeAdded(ITreeNode node)
        {
        }

        /// <summary>
        /// Called after a node has been moved.
        /// </summary>
        /// <param name="node">The node.</param>
        public virtual void OnNodeMoved(ITreeNode node)
        {
        }

        /// <summary>
        /// Called after a node has been removed.
        /// </summary>
        /// <param name="node">The node.</param>
        public virtual void OnNodeRemoved(ITreeNode node)
        {
        }

        /// <summary>
        /// Removes a node with the nodes below it; they leave the topology.
        /// </summary>
        /// <param name="node">The node, a <see cref="TreeNode"/>.</param>
        public void RemoveNode(ITreeNode node)
        {
            TreeNode treeNode = (TreeNode)node;
            TreeNode parent = treeNode.Parent as TreeNode;
            if (parent != null)
            {
                parent.RemoveChild(treeNode);
            }
            else
            {
                lock (this.rootNodes)
                {
                    this.rootNodes.Remove(treeNode);
                }
            }

            treeNode.SetTopology(null);
            this.OnNodeRemoved(treeNode);
        }

        /// <summary>
        /// Disposes the root nodes, and with them all nodes.
        /// </summary>
        /// <param name="disposing">True when called from <see cref="Dispose()"/>.</param>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                List<TreeNode> nodes;
                lock (this.rootNodes)
                {
                    nodes = new List<TreeNode>(this.rootNodes);
                }

                foreach (TreeNode rootNode in nodes)
                {
                    rootNode.Dispose();
                }
            }
        }

        /// <summary>
        /// Makes the root nodes; called once, when the tree is first read.
        /// </summary>
        protected virtual void InitializeRootNodes()
        {
        }

        private static void AddWithDescendants(List<ITreeNode> nodes, ITreeNode node)
        {
            nodes.Add(node);
            TreeNode treeNode = node as TreeNode;
            if (treeNode != null)
            {
                foreach (ITreeNode child in treeNode.Children)
                {
                    AddWithDescendants(nodes, child);
                }
            }
        }
    }
}
