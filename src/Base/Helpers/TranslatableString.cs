namespace LANLAVAN.BRAMENO.Helpers
{
    using System.Globalization;
    using System.Reflection;
    using System.Resources;

    /// <summary>
    /// A text given by its resource name, the base name of the resources and the full name of the
    /// assembly that holds them, with format arguments; <see cref="ToString"/> looks it up in the
    /// current UI language. Without a base name or assembly the resource name is the text itself.
    /// </summary>
    public class TranslatableString : ITranslatableString
    {
        private readonly ITranslatableString source;

        /// <summary>
        /// Initializes a new instance of the <see cref="TranslatableString"/> class with a text that is not looked up.
        /// </summary>
        /// <param name="text">The text.</param>
        public TranslatableString(string text)
            : this(text, null, null)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TranslatableString"/> class that shows the
        /// same text as another one.
        /// </summary>
        /// <param name="source">The other text.</param>
        public TranslatableString(ITranslatableString source)
        {
            this.source = source;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TranslatableString"/> class.
        /// </summary>
        /// <param name="resourceName">The name of the text in the resources, or the text itself.</param>
        /// <param name="resourceBaseName">The base name of the resources, e.g. <c>Company.Module.Properties.Resources</c>.</param>
        /// <param name="assemblyFullName">The full name of the assembly that holds the resources.</param>
        /// <param name="args">The format arguments.</param>
        public TranslatableString(string resourceName, string resourceBaseName, string assemblyFullName, params object[] args)
        {
            this.ResourceName = resourceName;
            this.ResourceBaseName = resourceBaseName;
            this.AssemblyFullName = assemblyFullName;
            this.Args = args;
        }

        /// <summary>
        /// Gets the format arguments.
        /// </summary>
        public object[] Args { get; private set; }

        /// <summary>
        /// Gets the full name of the assembly that holds the resources.
        /// </summary>
        public string AssemblyFullName { get; private set; }

        /// <summary>
        /// Gets the base name of the resources.
        /// </summary>
        public string ResourceBaseName { get; private set; }

        /// <summary>
        /// Gets the text <see cref="ToString"/> gives for a text that is not in the resources: its name.
        /// </summary>
        public string MissingString
        {
            get { return this.ResourceName; }
        }

        /// <summary>
        /// Gets the name of the text in the resources.
        /// </summary>
        public string ResourceName { get; private set; }

        /// <summary>
        /// Looks the text up in the current UI language and formats it with the arguments; a text
        /// not found in the resources is given by its name.
        /// </summary>
        /// <returns>The text.</returns>
        public override string ToString()
        {
            if (this.source != null)
            {
                return this.source.ToString();
            }

            string text = this.ResourceName;

            if (!string.IsNullOrEmpty(this.ResourceBaseName) && !string.IsNullOrEmpty(this.AssemblyFullName) && this.ResourceName != null)
            {
                try
                {
                    var resourceManager = new ResourceManager(this.ResourceBaseName, Assembly.Load(this.AssemblyFullName));
                    text = resourceManager.GetString(this.ResourceName, CultureInfo.CurrentUICulture) ?? this.ResourceName;
                }
                catch (MissingManifestResourceException)
                {
                    text = this.ResourceName;
                }
            }

            if (text != null && this.Args != null && this.Args.Length > 0)
            {
                return string.Format(CultureInfo.CurrentUICulture, text, this.Args);
            }

            return text;
        }
    }
}
