namespace LANLAVAN.BRAMENO
{
    /// <summary>
    /// The service the application runs as, when it runs as a service.
    /// </summary>
    public interface IService
    {
    }
}
