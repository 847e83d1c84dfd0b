/*
 * SOAP client for a license activation service. ActivateLicense unpacks ActivationParameters into
 * the five positional arguments of Activate_v3. That method sends them as a document/literal
 * wrapped request and casts the first returned element to ActivationResult. The endpoint is the
 * url given to the constructor, and ActivationResult's fields are filled from response elements of
 * the same names.
 */
namespace CALVILIO.POS.Infrastructure.Proxies
{
	using global::System.Diagnostics;
	using global::System.Web.Services;
	using global::System.Web.Services.Protocols;
	using global::System.Xml.Serialization;

	[WebServiceBindingAttribute(Name="ActivationWebServiceSoap", Namespace="http://www.activation-service.example/")]
	public class ActivationWebServiceProxy : SoapHttpClientProtocol
	{
		public ActivationWebServiceProxy(string url)
		{
			this.Url = url;
		}

		public ActivationResult ActivateLicense(ActivationParameters parameters)
		{
			return Activate_v3(
				parameters.Serial,
				parameters.MachineId,
				parameters.CustomerName,
				parameters.Application,
				parameters.Version);
		}

		[SoapDocumentMethodAttribute("http://www.activation-service.example/Activate_v3", RequestNamespace="http://www.activation-service.example/", ResponseNamespace="http://www.activation-service.example/", Use=global::System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
		public ActivationResult Activate_v3(string serial, string machineId, string customerName, string application, string version)
		{
			// The argument order must match the service's parameter order; of the parts Invoke
			// returns, only the first, the result, is used.
			object[] results = this.Invoke("Activate_v3", new object[] {
						serial,
						machineId,
						customerName,
						application,
						version});
			return ((ActivationResult)(results[0]));
		}
	}

	public class ActivationParameters
	{
		public string Serial { get; set; }
		public string MachineId { get; set; }
		public string CustomerName { get; set; }
		public string Application { get; set; }
		public string Version { get; set; }
	}

	[XmlTypeAttribute(Namespace="http://www.activation-service.example/")]
	public class ActivationResult
	{ 
		public string ErrorMessage;
		public bool IsActivated;
		public string LicenseDetails;
	}
}
