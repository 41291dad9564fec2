namespace LANLAVAN.BRAMENO.Topology
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using LANLAVAN.BRAMENO.Commands;
    using LANLAVAN.BRAMENO.Delegates;
    using LANLAVAN.BRAMENO.Helpers;

    /// <summary>
    /// A node of a <see cref="TreeTopology"/> with its children and its commands. Its children are
    /// made by <see cref="InitializeChildren"/> when they are first read while the node is in a topology.
    /// </summary>
    public abstract class TreeNode : ITreeNode, ICommandProvider, IDisposable
    {
        private readonly List<TreeNode> children = new List<TreeNode>();

        private readonly CommandItem commands = new CommandItem(null, 0, null, null, null);

        private bool childrenInitialized;

        /// <summary>
        /// Initializes a new instance of the <see cref="TreeNode"/> class.
        /// </summary>
        /// <param name="name">The name.</param>
        protected TreeNode(string name)
        {
            this.Name = name;
        }

        /// <summary>
        /// Gets a copy of the children; the first read in a topology makes them (<see cref="InitializeChildren"/>).
        /// </summary>
        public IEnumerable<ITreeNode> Children
        {
            get
            {
                if (!this.childrenInitialized && this.Topology != null)
                {
                    this.childrenInitialized = true;
                    this.InitializeChildren();
                }

                lock (this.children)
                {
                    return this.children.Cast<ITreeNode>().ToList();
                }
            }
        }

        /// <summary>
        /// Gets the commands of the node in the order of their sort index.
        /// </summary>
        public IEnumerable<ICommandItem> Commands
        {
            get { return this.commands.Commands; }
        }

        /// <summary>
        /// Gets the name.
        /// </summary>
        public string Name { get; private set; }

        /// <summary>
        /// Gets the parent node, or <c>null</c> for a root node.
        /// </summary>
        public ITreeNode Parent { get; private set; }

        /// <summary>
        /// Gets the topology the node is in, or <c>null</c> while it is in none.
        /// </summary>
        public TreeTopology Topology { get; private set; }

        /// <summary>
        /// Adds a command to the node.
        /// </summary>
        /// <param name="id">The id; ids may repeat.</param>
        /// <param name="sortIndex">The position among the commands.</param>
        /// <param name="text">The text.</param>
        /// <param name="tooltip">The tooltip.</param>
        /// <param name="commandProc">The procedure that runs the command, or <c>null</c> for a sub-menu.</param>
        /// <returns>The command.</returns>
        public ICommandItem AddCommand(string id, int sortIndex, TranslatableString text, TranslatableString tooltip, CommandProc commandProc)
        {
            return this.commands.AddCommand(id, sortIndex, text, tooltip, commandProc);
        }

        /// <summary>
        /// Adds a command to the node.
        /// </summary>
        /// <param name="commandItem">The command.</param>
        /// <returns>The command.</returns>
        public ICommandItem AddCommand(ICommandItem commandItem)
        {
            return this.commands.AddCommand(commandItem);
        }

        /// <summary>
        /// Adds a node below this one; it joins this node's topology, which is told.
        /// </summary>
        /// <param name="node">The node, a <see cref="TreeNode"/>.</param>
        public void AddNodeAsChild(ITreeNode node)
        {
            TreeNode child = (TreeNode)node;
            lock (this.children)
            {
                this.children.Add(child);
            }

            child.Parent = this;
            child.SetTopology(this.Topology);
            if (this.Topology != null)
            {
                this.Topology.OnNodeAdded(child);
            }
        }

        /// <summary>
        /// Disposes the node and the nodes below it.
        /// </summary>
        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Finds the first command with an id among the node's commands and their sub-commands.
        /// </summary>
        /// <param name="id">The id.</param>
        /// <returns>The command, or <c>null</c>.</returns>
        public ICommandItem FindCommand(string id)
        {
            return this.commands.FindCommand(id);
        }

        /// <summary>
        /// Finds all commands with an id among the node's commands and their sub-commands.
        /// </summary>
        /// <param name="id">The id.</param>
        /// <returns>The commands.</returns>
        public IEnumerable<ICommandItem> FindCommands(string id)
        {
            return this.commands.FindCommands(id);
        }

        /// <summary>
        /// Prepares the nodes below this one for shutting down; they are not made for it.
        /// </summary>
        /// <param name="force">True to shut down even if a node refuses.</param>
        /// <returns>True when all nodes below are prepared.</returns>
        public virtual bool PrepareForShutdown(bool force)
        {
            bool prepared = true;
            foreach (TreeNode child in this.GetChildrenCopy())
            {
                if (!child.PrepareForShutdown(force))
                {
                    prepared = false;
                }
            }

            return prepared;
        }

        /// <summary>
        /// Removes a command of the node.
        /// </summary>
        /// <param name="commandItem">The command.</param>
        public void RemoveCommand(ICommandItem commandItem)
        {
            this.commands.RemoveCommand(commandItem);
        }

        /// <summary>
        /// Brings the node's commands up to date; the base has nothing to update.
        /// </summary>
        public virtual void UpdateCommandProvider()
        {
        }

        /// <summary>
        /// Takes a node out of the children; the topology calls it when it removes the node.
        /// </summary>
        /// <param name="child">The node.</param>
        internal void RemoveChild(TreeNode child)
        {
            lock (this.children)
            {
                this.children.Remove(child);
            }

            child.Parent = null;
        }

        /// <summary>
        /// Puts the node and the nodes below it into a topology, or into none.
        /// </summary>
        /// <param name="topology">The topology, or <c>null</c>.</param>
        internal void SetTopology(TreeTopology topology)
        {
            this.Topology = topology;
            foreach (TreeNode child in this.GetChildrenCopy())
            {
                child.SetTopology(topology);
            }
        }

        /// <summary>
        /// Disposes the nodes below this one, then takes the node out of its topology.
        /// </summary>
        /// <param name="disposing">True when called from <see cref="Dispose()"/>.</param>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                foreach (TreeNode child in this.GetChildrenCopy())
                {
                    child.Dispose();
                }

                if (this.Topology != null)
                {
                    this.Topology.RemoveNode(this);
                }
            }
        }

        /// <summary>
        /// Makes the children; called once, before the children are first read in a topology.
        /// Overrides add their nodes and call the base last.
        /// </summary>
        protected virtual void InitializeChildren()
        {
        }

        private List<TreeNode> GetChildrenCopy()
        {
            lock (this.children)
            {
                return new List<TreeNode>(this.children);
            }
        }
    }
}
