using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Infrastructure.Configuration;
using CALVILIO.POS.Infrastructure.System;
using log4net;
using Newtonsoft.Json.Linq;

namespace CALVILIO.POS.Infrastructure.GStock.Impl;

/// <summary>
/// Posts the sales file to GStock after obtaining a short-lived access token; every request failure
/// reaches callers as InvalidOperationException with a localized message.
/// </summary>
public class GStockAPI(IObjectPersister<ServerSettings> settingsStore, ILog log) : IGStockAPI
{
  /// <summary>
  /// Usamos un campo estático y compartido por todas las instancias ya que
  /// durante el envío se crea una instancia nueva de la clase
  /// </summary>
  private static readonly HttpClient httpClient = Http.HttpClientFactory.Create();

  private const string LOGIN_PATH = "/api/auth";

  private const string UPLOAD_PATH = "/api/loader/sales/files/agora";

  public bool ValidateCredentials(string clientId, string clientSecret)
  {
    ServerSettings settings = settingsStore.Load();
    // Any failed login makes SendRequest throw rather than return null, so bad credentials surface
    // as an exception; false comes only from a successful reply without "access_token".
    return GetAccessToken(settings.GStockBaseUrl, clientId, clientSecret) != null;
  }

  public string GetAccessToken()
  {
    ServerSettings settings = settingsStore.Load();
    return GetAccessToken(settings.GStockBaseUrl, settings.GStockClientId, settings.GStockClientSecret);
  }

  /// <summary>
  /// Nos autenticamos con GStock utilizando las credenciales API (Client ID y Client Secret).
  /// Como resultado nos devolverá un "Access Token" que se caduca a los X minutos (al parecer 5)
  /// y habrá que autenticarse cada vez que se vaya a enviar el CSV.
  /// </summary>
  private string GetAccessToken(string baseUrl, string clientId, string clientSecret)
  {
    var request = new HttpRequestMessage(HttpMethod.Post, baseUrl + LOGIN_PATH);
    // Both values are URL-encoded so characters such as '&' or '=' in a secret cannot split the
    // form fields.
    var requestContent = "client_id=" + WebUtility.UrlEncode(clientId) + "&client_secret=" + WebUtility.UrlEncode(clientSecret);
    request.Content = new StringContent(requestContent, Encoding.ASCII, "application/x-www-form-urlencoded");
      
    // The login response is not logged because it carries the access token.
    string responseBody = SendRequest(request, false);
    var json = JObject.Parse(responseBody);
    // A null result means the service answered successfully but sent no token.
    return json["access_token"]?.ToString();
  }

  /// <summary>
  /// Enviamos el fichero XML en formato multipart.
  /// </summary>
  /// <param name="accessToken">El token de autenticación</param>
  /// <param name="workplaceReference">La referencia del registrador</param>
  /// <param name="xmlFileContent">El contenido del fichero XML</param>
  public void UploadFile(string accessToken, string workplaceReference, string xmlFileContent)
  {
    string url = settingsStore.Load().GStockBaseUrl + UPLOAD_PATH;
    var request = new HttpRequestMessage(HttpMethod.Post, url);
    // The token is read fresh for each upload; the server-side expiry means callers should fetch a
    // new one right before calling this.
    request.Headers.Authorization = new AuthenticationHeaderValue("Bearer", accessToken);
    request.Headers.Add("X-Center-Reference-Logged", workplaceReference);
    request.Content = new StringContent(BuildMultipartBody(xmlFileContent), Encoding.UTF8);
    // The boundary declared here is the body's delimiter minus its leading "--"; both copies must
    // change together or the server cannot split the parts.
    request.Content.Headers.ContentType = MediaTypeHeaderValue.Parse("multipart/form-data; boundary=-------------------------065452e6bc644247b64e795fe6b09911");
    string response = SendRequest(request);
    log.DebugFormat("Recibida respuesta de GStock: {0}", response);
  }

  private string BuildMultipartBody(string xmlFileContent)
  {
    // Parts are separated with CRLF as multipart requires; the final delimiter ends in "--" to
    // close the body.
    return new StringBuilder()
      .Append("---------------------------065452e6bc644247b64e795fe6b09911\r\n")
      .Append("Content-Disposition: form-data; name=\"file\"; filename=\"data.xml\"\r\n")
      .Append("Content-Type: application/xml; charset=utf-8\r\n")
      .Append("\r\n")
      .Append(xmlFileContent)
      .Append("\r\n")
      .Append("---------------------------065452e6bc644247b64e795fe6b09911--\r\n")
      .ToString();
  }

  private string SendRequest(HttpRequestMessage request, bool logResponse = true)
  {
    string responseBody = "";
    // HttpRequestException carries no status code on .NET Framework, so it is kept from the response.
    HttpStatusCode? statusCode = null;
    try
    {
      using HttpResponseMessage response = httpClient.Send(request);
      statusCode = response.StatusCode;
          
      // The body is read before EnsureSuccessStatusCode so an error response's text can still be
      // logged and put into the exception message.
      using (Stream responseStream = response.Content.ReadAsStream())
      using (StreamReader streamReader = new StreamReader(responseStream, true))
        responseBody = streamReader.ReadToEnd();
      if (logResponse)
        log.DebugFormat("Recibida respuesta desde GStock: {0}", responseBody);
          
      // Throws HttpRequestException on a non-success status, handled below with the body already
      // read.
      response.EnsureSuccessStatusCode();
      return responseBody;
    }
    catch (HttpRequestException e)
    {
      log.Warn($"Imposible acceder a GStock. Error HTTP {statusCode}: {responseBody}", e);
      throw new InvalidOperationException(Localize.Text(Res.Msg.MSG_GSTOCK_REQUEST_ERROR, statusCode, responseBody));
    }
    catch (Exception e)
    {
      log.Warn("Imposible acceder a GStock. Intentando obtener detalles del error", e);
      // Transport and parsing failures have no status code, so an empty string takes its place in
      // the message.
      throw new InvalidOperationException(Localize.Text(Res.Msg.MSG_GSTOCK_REQUEST_ERROR, "", e.Message));
    }
  }
}
