/*
 * Implements the multi-user environment callback by keeping the container host given at
 * construction and exposing it read-only through Host.
 */
namespace LANLAVAN.BRAMENO.Fdt.DefaultContext
{
    using System;
    using OEMFDTContainer.Runtime.Callbacks;

    [CLSCompliant(false)]
    public partial class MultiuserEnvironment : IMultiUserEnvironment
    {
        #region Fields (1)

        /// <summary>
        /// Set only in the constructor; no null check is made.
        /// </summary>
        private readonly IFdtContainerHost host;

        #endregion Fields (1)

        #region Constructors (1)

        public MultiuserEnvironment(IFdtContainerHost host)
        {
            this.host = host;
        }

        #endregion Constructors (1)

        #region Properties (1)

        public IFdtContainerHost Host
        {
            get { return this.host; }
        }

        #endregion Properties (1)
    }
}
