namespace LANLAVAN.BRAMENO.Fdt
{
    using System;
    using OEMFDTContainer.Runtime.Callbacks;

    /// <summary>
    /// The services of the container for the container runtime, handed to it when it starts.
    /// </summary>
    [CLSCompliant(false)]
    public interface IFdtContainerContext : IContext
    {
    }
}
