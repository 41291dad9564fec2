using LANLAVAN.BRAMENO.UI;

namespace LANLAVAN.BRAMENO
{
    /// <summary>
    /// The host of an application module.
    /// </summary>
    public interface IBaseHost
    {
        /// <summary>
        /// Gets the user interface.
        /// </summary>
        IUIHost UserInterface { get; }
    }
}
