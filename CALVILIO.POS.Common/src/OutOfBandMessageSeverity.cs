namespace CALVILIO.POS.Common
{
    /// <summary>
    /// No localizable descriptions are attached, so these names are shown as written.
    /// </summary>
    public enum OutOfBandMessageSeverity
    {
        //No debería traducirse nuca, pq siempre se tiene que mostrar en Inglés
        Info,
        Warning,
        Error
    }
}
