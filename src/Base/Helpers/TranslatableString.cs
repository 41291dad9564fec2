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

        private readonly string resourceName;

        private readonly string resourceBaseName;

        private readonly string assemblyFullName;

        private readonly object[] args;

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
            this.resourceName = resourceName;
            this.resourceBaseName = resourceBaseName;
            this.assemblyFullName = assemblyFullName;
            this.args = args;
        }




        /// <summary>
        /// Gets the text <see cref="ToString"/> gives for a text that is not in the resources: its name.
        /// </summary>
        public string MissingString
        {
            get { return this.resourceName; }
        }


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

            string text = this.resourceName;

            if (!string.IsNullOrEmpty(this.resourceBaseName) && !string.IsNullOrEmpty(this.assemblyFullName) && this.resourceName != null)
            {
                try
                {
                    var resourceManager = new ResourceManager(this.resourceBaseName, Assembly.Load(this.assemblyFullName));
                    text = resourceManager.GetString(this.resourceName, CultureInfo.CurrentUICulture) ?? this.resourceName;
                }
                catch (MissingManifestResourceException)
                {
                    text = this.resourceName;
                }
            }

            if (text != null && this.args != null && this.args.Length > 0)
            {
                return string.Format(CultureInfo.CurrentUICulture, text, this.args);
            }

            return text;
        }
    }
}
