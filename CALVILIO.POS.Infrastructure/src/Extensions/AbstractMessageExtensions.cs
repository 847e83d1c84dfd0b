using System.Net;
using System.Net.Http;
using System.Text;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Infrastructure.ExceptionHandling;
using CALVILIO.POS.Infrastructure.System.Impl;

namespace CALVILIO.POS.Infrastructure.Extensions;

public static class AbstractMessageExtensions
{
  public static AbstractMessage Post(this AbstractMessage message, HttpClient httpClient, string url)
  {
    using HttpRequestMessage request = CreateHttpRequest(url, message);

    using HttpResponseMessage response = httpClient.Send(request);

    // A 500 reply still carries a serialized AbstractMessage with the error details, so it is
    // parsed and checked like a success.
    if (response.IsSuccessStatusCode || response.StatusCode == HttpStatusCode.InternalServerError)
    {
      // Internal Server Error tiene que tratarse en el cliente como una respuesta normal ya que encapsula el AbstractMessage con los errores producidos.
      // Por eso vuelve a entrar en la llamada al Deserialice y al ThrowIfError(result).
      using (Stream responseStream = response.Content.ReadAsStream())
      {
        AbstractMessage result = new JsonSerializer().Deserialize(responseStream, Encoding.UTF8);

        ErrorResponseChecker.ThrowIfError(result);
        return result;
      }
    }

    // Any other status is raised with its code so callers can tell the HTTP errors apart.
    throw new HttpRequestException($"HTTP {(int)response.StatusCode} ({response.ReasonPhrase}) en POST {url}");
  }

  private static HttpRequestMessage CreateHttpRequest(string url, AbstractMessage message)
  {
    var serializer = new JsonSerializer();
    var httpContent = new StringContent(serializer.Serialize(message), Encoding.UTF8, "application/json");

    // The "To" header repeats the target URL on every request.
    return new HttpRequestMessage(HttpMethod.Post, url)
           {
             Content = httpContent,
             Headers = { { "To", url } }
           };
  }
}
