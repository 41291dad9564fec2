namespace LANLAVAN.BRAMENO
{
    using System;

    /// <summary>
    /// Watches a registry key for changes; disposing it ends the watch.
    /// </summary>
    public interface IRegistryMonitor : IDisposable
    {
    }
}
