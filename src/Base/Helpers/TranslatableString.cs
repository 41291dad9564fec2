using System;
using System.Globalization;
using System.Reflection;
using System.Resources;

namespace LANLAVAN.BRAMENO.Helpers
{
    /// <summary>
    /// A text named by a resource name, the base name of its resources and the full name of the
    /// assembly that holds them, with optional format arguments. The text is looked up each time it
    /// is shown, so it follows the current UI language.
    /// </summary>
    public class TranslatableString : ITranslatableString
    {
        private readonly string resourceName;
        private readonly string resourceBaseName;
        private readonly string assemblyFullName;
        private readonly string[] args;
        private readonly ITranslatableString source;

        /// <summary>
        /// Initializes a new instance of the <see cref="TranslatableString"/> class with a text that
        /// needs no translation.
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
        /// <param name="resourceName">The name of the resource; the text itself when no base name is given.</param>
        /// <param name="resourceBaseName">The base name of the resources, e.g. "X.Properties.Resources".</param>
        /// <param name="assemblyFullName">The full name of the assembly that holds the resources.</param>
        /// <param name="args">The format arguments.</param>
        public TranslatableString(string resourceName, string resourceBaseName, string assemblyFullName, params string[] args)
        {
            this.resourceName = resourceName;
            this.resourceBaseName = resourceBaseName;
            this.assemblyFullName = assemblyFullName;
            this.args = args;
        }

        /// <summary>
        /// Gets the text in the current UI language, formatted with the arguments. Without
        /// resources, or when the resource is missing, the resource name is the text.
        /// </summary>
        /// <returns>The text.</returns>
        public override string ToString()
        {
            if (this.source != null)
            {
                return this.source.ToString();
            }

            string text = this.resourceName;
            if (!string.IsNullOrEmpty(this.resourceBaseName) && !string.IsNullOrEmpty(this.assemblyFullName) && !string.IsNullOrEmpty(this.resourceName))
            {
                try
                {
                    var resourceManager = new ResourceManager(this.resourceBaseName, Assembly.Load(this.assemblyFullName));
                    text = resourceManager.GetString(this.resourceName, CultureInfo.CurrentUICulture) ?? this.resourceName;
                }
                catch (MissingManifestResourceException)
                {
                }
                catch (System.IO.IOException)
                {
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
