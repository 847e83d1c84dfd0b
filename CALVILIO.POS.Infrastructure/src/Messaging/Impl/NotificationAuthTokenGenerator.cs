/*
 * Produces an OAuth2 access token for push messaging from a service-account JSON embedded in this
 * assembly. Each call reads and parses the resource, then builds a ServiceAccountCredential from
 * its client_email and private_key with the messaging scope. It blocks until the token request
 * completes.
 */
using System.IO;
using System.Text.Json;
using System.Threading;
using Google.Apis.Auth.OAuth2;

namespace CALVILIO.POS.Infrastructure.Messaging.Impl;

public class NotificationAuthTokenGenerator : INotificationAuthTokenGenerator
{
    public string Generate()
    {
        const string scopesValue = "https://www.googleapis.com/auth/firebase.messaging";

        using Stream stream = typeof(NotificationAuthTokenGenerator).Assembly.GetManifestResourceStream("CALVILIO.POS.Infrastructure.calvilio-pos-orders-service-acount.json")
                              ?? throw new FileNotFoundException("Recurso no encontrado: CALVILIO.POS.Infrastructure.calvilio-pos-orders-service-acount.json");
        using StreamReader reader = new StreamReader(stream);
        string content = reader.ReadToEnd();
        using JsonDocument doc = JsonDocument.Parse(content);
        JsonElement root = doc.RootElement;

        // GetProperty throws when the key is absent; the null checks cover keys that are present
        // but hold a JSON null value.
        string? clientEmail = root.GetProperty("client_email").GetString();

        if (clientEmail == null)
        {
            throw new InvalidDataException("Falta client_email en el JSON.");
        }

        string privateKey = root.GetProperty("private_key").GetString() ?? throw new InvalidDataException("Falta private_key en el JSON.");

        ServiceAccountCredential cred = new ServiceAccountCredential(new ServiceAccountCredential.Initializer(clientEmail)
        {
            Scopes = new[] { scopesValue }
        }.FromPrivateKey(privateKey));

        // Runs synchronously, so the caller waits on the network round trip.
        cred.RequestAccessTokenAsync(CancellationToken.None).GetAwaiter().GetResult();
        return cred.Token.AccessToken;
    }
}
