// Stand-in for the FDT container runtime's exception of a failed DTM call.
using System;

namespace OEMFDTContainer.Runtime.Exceptions
{
    /// <summary>
    /// A call of a DTM failed.
    /// </summary>
    [Serializable]
    public class DTMException : Exception
    {
    }
}
