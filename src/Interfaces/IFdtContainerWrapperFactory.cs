namespace LANLAVAN.BRAMENO.Fdt
{
    using System;
    using OEMFDTContainer.Runtime;

    /// <summary>
    /// Makes the wrappers of runtime objects.
    /// </summary>
    [CLSCompliant(false)]
    public interface IFdtContainerWrapperFactory
    {
        /// <summary>
        /// Makes the factory of the wrappers of a catalog's entries.
        /// </summary>
        /// <returns>The factory.</returns>
        IFdtContainerWrapperFactoryDtmCatalog CreateDtmCatalogWrapperFactory();

        /// <summary>
        /// Wraps a variant of an FDT 1.2 device type.
        /// </summary>
        /// <param name="fdt12XDeviceTypeVariant">The runtime variant.</param>
        /// <returns>The wrapper.</returns>
        IFdt12XDeviceTypeVariant CreateFdt12XDeviceTypeVariant(Fdt12XDeviceTypeVariant fdt12XDeviceTypeVariant);

        /// <summary>
        /// Wraps an FDT version.
        /// </summary>
        /// <param name="version">The runtime version.</param>
        /// <returns>The wrapper.</returns>
        IFdtVersion CreateFdtVersion(FDTVersion version);

        /// <summary>
        /// Wraps a help entry.
        /// </summary>
        /// <param name="runtimeFrameHelpInfo">The runtime help entry.</param>
        /// <returns>The wrapper.</returns>
        IHelpInfo CreateHelpInfo(HelpInfo runtimeFrameHelpInfo);

        /// <summary>
        /// Wraps an identification value.
        /// </summary>
        /// <param name="runtimeFrameIdentAttribute">The runtime value.</param>
        /// <returns>The wrapper.</returns>
        IIdentAttributeItem CreateIdentAttribute(IdentAttribute runtimeFrameIdentAttribute);

        /// <summary>
        /// Wraps the description of a user.
        /// </summary>
        /// <param name="userInformation">The runtime description.</param>
        /// <returns>The wrapper.</returns>
        IUserInformation CreateUserInformation(UserInformation userInformation);
    }
}
