/*
 * Wraps one SOAP client for the license activation service and offers activation, upgrade and
 * revalidation calls. The constructor builds the binding from the URL. Every other method turns
 * its arguments into the flat, positional form the client methods take: string arrays become
 * ArrayOfString, and a LicenseOwner and its Address are split into separate strings. Callers can
 * pass parameter objects (ActivateLicense, UpgradeLicenses) or raw arguments (the _v2, _v3 and _v6
 * methods). The instance owns the client and releases it through Dispose or DisposeAsync.
 */
using System;
using System.ServiceModel;
using System.Threading.Tasks;
using www.calvilio.es;

namespace CALVILIO.POS.Licensing
{
    public class ActivationWebServiceProxy : IDisposable, IAsyncDisposable
    {
        /// <summary>
        /// Created once in the constructor and shared by every call. It is owned by this proxy and
        /// released in Dispose or DisposeAsync.
        /// </summary>
        private readonly ActivationWebServiceSoapClient client;
        public ActivationWebServiceProxy(string url)
        {
            var endpointAddress = new EndpointAddress(url);
            // Transport security is switched on only for an https URL, with the scheme compared
            // case-insensitively. A Transport-mode basic HTTP binding refuses a plain http
            // address, so http gets no security.
            var securityMode = string.Equals(endpointAddress.Uri.Scheme, Uri.UriSchemeHttps, StringComparison.OrdinalIgnoreCase)
                ? BasicHttpSecurityMode.Transport
                : BasicHttpSecurityMode.None;

            // Both size limits are raised to int.MaxValue so that large replies are not cut off by
            // the default limits. An example is an UpgradeResult carrying several license detail
            // strings. With buffered transfer the two values have to stay equal.
            BasicHttpBinding basicHttpBinding = new BasicHttpBinding { MaxBufferSize = Int32.MaxValue, MaxReceivedMessageSize = int.MaxValue, Security = { Mode = securityMode } };

            client = new ActivationWebServiceSoapClient(basicHttpBinding, endpointAddress);
        }

        /// <summary>
        /// Owner and Owner.Address must be non-null, since each field is read directly.
        /// CurrentSerials must also be non-null, because List.AddRange throws ArgumentNullException
        /// on null. An empty array sends an empty list.
        /// </summary>
        public ActivationResult ActivateLicense(ActivationParameters parameters)
        {
            var currentSerials = new ArrayOfString();
            currentSerials.AddRange(parameters.CurrentSerials);

            // The arguments are positional strings, so this order must stay in step with the
            // client's Activate_v6 signature. Swapping two owner fields would still compile and
            // would silently send the wrong data.
            return client.Activate_v6(
                parameters.Serial,
                parameters.MachineId,
                parameters.Application,
                parameters.Version,
                parameters.Owner.FiscalName,
                parameters.Owner.BusinessName,
                parameters.Owner.Cif,
                parameters.Owner.Address.Street,
                parameters.Owner.Address.City,
                parameters.Owner.Address.Region,
                parameters.Owner.Address.ZipCode,
                parameters.Owner.Email,
                parameters.Owner.Phone,
                parameters.Owner.Contact,
                parameters.Owner.Web,
                parameters.Owner.BusinessType,
                currentSerials);
        }

        /// <summary>
        /// Does the same flattening as ActivateLicense, but for many serials at once, routed
        /// through the public Upgrade_v2 wrapper. Serials, Owner and Owner.Address must be
        /// non-null.
        /// </summary>
        public UpgradeResult UpgradeLicenses(UpgradeParameters parameters)
        {
            var serials = new ArrayOfString();
            serials.AddRange(parameters.Serials);
            return Upgrade_v2(
                serials,
                parameters.MachineId,
                parameters.Application,
                parameters.FromVersion,
                parameters.ToVersion,
                parameters.Owner.FiscalName,
                parameters.Owner.BusinessName,
                parameters.Owner.Cif,
                parameters.Owner.Address.Street,
                parameters.Owner.Address.City,
                parameters.Owner.Address.Region,
                parameters.Owner.Address.ZipCode,
                parameters.Owner.Email,
                parameters.Owner.Phone,
                parameters.Owner.Contact,
                parameters.Owner.Web,
                parameters.Owner.BusinessType);
        }

        /// <summary>
        /// Passes the caller's ArrayOfString and all strings to the client unchanged. This suits
        /// callers that already hold the serial list in the wire type.
        /// </summary>
        public UpgradeResult Upgrade_v2(
            ArrayOfString serials,
            string machineId,
            string application,
            string fromVersion,
            string toVersion,
            string customerFiscalName,
            string customerBusinessName,
            string customerCIF,
            string customerStreet,
            string customerCity,
            string customerRegion,
            string customerZipCode,
            string customerEmail,
            string customerPhone,
            string customerContact,
            string customerWeb,
            string customerBusinessType)
        {
            return client.Upgrade_v2(
                serials,
                machineId,
                application,
                fromVersion,
                toVersion,
                customerFiscalName,
                customerBusinessName,
                customerCIF,
                customerStreet,
                customerCity,
                customerRegion,
                customerZipCode,
                customerEmail,
                customerPhone,
                customerContact,
                customerWeb,
                customerBusinessType);
        }

        /// <summary>
        /// Raw-argument form of activation. It copies the string array into an ArrayOfString, the
        /// list type the client expects, then forwards every value in the same order
        /// ActivateLicense uses.
        /// </summary>
        public ActivationResult Activate_v6(
            string serial, 
            string machineId, 
            string application, 
            string version, 
            string customerFiscalName, 
            string customerBusinessName, 
            string customerCIF, 
            string customerStreet, 
            string customerCity, 
            string customerRegion, 
            string customerZipCode, 
            string customerEmail, 
            string customerPhone, 
            string customerContact, 
            string customerWeb, 
            string customerBusinessType, 
            string[] currentSerials)
        {
            var currentSerialsArray = new ArrayOfString();
            currentSerialsArray.AddRange(currentSerials);
            return client.Activate_v6(serial, machineId, application, version, customerFiscalName, customerBusinessName, customerCIF, customerStreet, customerCity, customerRegion, customerZipCode, customerEmail, customerPhone, customerContact, customerWeb, customerBusinessType, currentSerialsArray);
        }


        /// <summary>
        /// Forwards the serial, version and owner fields unchanged. It returns a
        /// RevalidationResult, which reports success through IsRevalidated rather than IsActivated.
        /// </summary>
        public RevalidationResult Revalidate_v2(
            string serial,
            string machineId,
            string application,
            string version,
            string customerFiscalName,
            string customerBusinessName,
            string customerCIF,
            string customerStreet,
            string customerCity,
            string customerRegion,
            string customerZipCode,
            string customerEmail,
            string customerPhone,
            string customerContact,
            string customerWeb,
            string customerBusinessType)
        {
            return client.Revalidate_v2(
                serial,
                machineId,
                application,
                version,
                customerFiscalName,
                customerBusinessName,
                customerCIF,
                customerStreet,
                customerCity,
                customerRegion,
                customerZipCode,
                customerEmail,
                customerPhone,
                customerContact,
                customerWeb,
                customerBusinessType);
        }

        /// <summary>
        /// Shorter activation form that sends a single customer name string. It sends no separate
        /// owner and address fields and no list of current serials.
        /// </summary>
        public ActivationResult Activate_v3(string serial, string machineId, string customerName, string application, string version)
        {
            return client.Activate_v3(serial, machineId, customerName, application, version);
        }

        /// <summary>
        /// The as-cast with ?. makes this do nothing when the client does not implement
        /// IDisposable.
        /// </summary>
        public void Dispose()
        {
            (client as IDisposable)?.Dispose();
        }

        /// <summary>
        /// Awaits the client's asynchronous close only when a client exists.
        /// </summary>
        public async ValueTask DisposeAsync()
        {
            if (client != null) await ((IAsyncDisposable)client).DisposeAsync();
        }
    }
}
