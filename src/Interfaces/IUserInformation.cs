namespace LANLAVAN.BRAMENO.Fdt
{
    using System;
    using System.Globalization;

    /// <summary>
    /// The user who works with a project.
    /// </summary>
    [CLSCompliant(false)]
    public interface IUserInformation
    {
        /// <summary>
        /// Gets or sets the <see cref="Culture"/>.
        /// </summary>
        CultureInfo Culture { get; set; }

        /// <summary>
        /// Gets or sets the <see cref="OperationPhase"/>.
        /// </summary>
        OperationPhase OperationPhase { get; set; }

        /// <summary>
        /// Gets or sets the <see cref="UserName"/>.
        /// </summary>
        string UserName { get; set; }

        /// <summary>
        /// Gets or sets the <see cref="UserRole"/>.
        /// </summary>
        UserRole UserRole { get; set; }
    }
}
