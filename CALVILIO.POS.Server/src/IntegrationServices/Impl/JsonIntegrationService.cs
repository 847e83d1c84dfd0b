/*
 * JSON form of the generic integration service. The base class drives import and export, while
 * this class supplies an empty JObject as the export root and turns the finished document into
 * indented JSON text.
 */
using CALVILIO.POS.Licensing;

namespace CALVILIO.POS.Server.IntegrationServices.Impl
{
    public class JsonIntegrationService : IntegrationService<Newtonsoft.Json.Linq.JObject>, IJsonIntegrationService
    {
        public JsonIntegrationService(IIntegrationServicesComponentFactory factory, ILicenseManager licenseManager, IMachineIdGenerator machineIdGenerator, IParser<Newtonsoft.Json.Linq.JObject> parser)
            : base(factory, licenseManager, machineIdGenerator, parser)
        {
        }

        protected override Newtonsoft.Json.Linq.JObject CreateDocumentToExport()
        {
            return new Newtonsoft.Json.Linq.JObject();
        }

        protected override string ConvertDocumentToString(Newtonsoft.Json.Linq.JObject document)
        {
            return document.ToString(Newtonsoft.Json.Formatting.Indented);
        }
    }
}
