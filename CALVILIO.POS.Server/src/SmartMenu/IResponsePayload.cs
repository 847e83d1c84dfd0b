namespace CALVILIO.POS.Server.SmartMenu
{
    /// <summary>
    /// Payload of an operation response.
    /// </summary>
    public interface IResponsePayload
    {
    }
}
