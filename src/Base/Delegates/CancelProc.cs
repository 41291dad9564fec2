namespace LANLAVAN.BRAMENO.Delegates
{
    /// <summary>
    /// Cancels a running operation.
    /// </summary>
    /// <returns><c>true</c> if the operation has been cancelled.</returns>
    public delegate bool CancelProc();
}
