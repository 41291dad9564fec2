namespace LANLAVAN.BRAMENO.Fdt
{
    /// <summary>
    /// The role of a user (the same members as the runtime's).
    /// </summary>
    public enum UserRole
    {
        /// <summary>
        /// Operator.
        /// </summary>
        Operator,

        /// <summary>
        /// Maintainer.
        /// </summary>
        Maintainer,

        /// <summary>
        /// Configurator.
        /// </summary>
        Configurator,

        /// <summary>
        /// Designer.
        /// </summary>
        Designer,

        /// <summary>
        /// Observer.
        /// </summary>
        Observer,

        /// <summary>
        /// No role.
        /// </summary>
        None,
    }
}
