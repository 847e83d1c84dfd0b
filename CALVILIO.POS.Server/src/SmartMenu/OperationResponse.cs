/*
 * Holds a correlation id and an untyped payload. PayloadAs casts directly and throws on a type
 * mismatch, while PayloadIs returns false for a null payload.
 */
using Newtonsoft.Json;

namespace CALVILIO.POS.Server.SmartMenu
{
  public class OperationResponse
  {
    [JsonProperty]
    public string CorrelationId { get; set; }

    [JsonProperty]
    public object Payload { get; set; }

    public T PayloadAs<T>()
    {
      return (T)Payload;
    }

    public bool PayloadIs<T>()
    {
      return Payload is T;
    }
  }
}
