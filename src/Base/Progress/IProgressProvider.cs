namespace LANLAVAN.BRAMENO.Progress
{
    /// <summary>
    /// Something whose operations show progress.
    /// </summary>
    public interface IProgressProvider
    {
    }
}
