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
        /// Wraps an identification value.
        /// </summary>
        /// <param name="customIdentValue">The value.</param>
        /// <returns>The wrapper.</returns>
        IIdentAttributeItem CreateIdentAttribute(CustomIdentValue customIdentValue);
    }
}
