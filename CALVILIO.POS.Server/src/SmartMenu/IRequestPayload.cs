namespace CALVILIO.POS.Server.SmartMenu
{
    /// <summary>
    /// Payload of an operation request; TResponsePayload is the payload its operation answers with.
    /// </summary>
    public interface IRequestPayload<TResponsePayload> where TResponsePayload : IResponsePayload
    {
    }
}
