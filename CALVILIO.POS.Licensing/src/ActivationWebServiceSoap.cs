using System.CodeDom.Compiler;
using System.Diagnostics.CodeAnalysis;
using System;
using System.ServiceModel;
using System.Xml.Serialization;
using System.Threading.Tasks;

[System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
[System.ServiceModel.ServiceContractAttribute(Namespace="http://www.calvilio.es/", ConfigurationName="ActivationWebServiceSoap")]
public interface ActivationWebServiceSoap
{
	
	[System.ServiceModel.OperationContractAttribute(Action="http://www.calvilio.es/Activate", ReplyAction="*")]
	ActivateResponse Activate(ActivateRequest request);
	
	[System.ServiceModel.OperationContractAttribute(Action="http://www.calvilio.es/Activate", ReplyAction="*")]
	System.Threading.Tasks.Task<ActivateResponse> ActivateAsync(ActivateRequest request);
	
	[System.ServiceModel.OperationContractAttribute(Action="http://www.calvilio.es/Activate_v2", ReplyAction="*")]
	Activate_v2Response Activate_v2(Activate_v2Request request);
	
	// CODEGEN: Generating message contract since element name serial from namespace http://www.calvilio.es/ is not marked nillable
	[System.ServiceModel.OperationContractAttribute(Action="http://www.calvilio.es/Activate_v2", ReplyAction="*")]
	System.Threading.Tasks.Task<Activate_v2Response> Activate_v2Async(Activate_v2Request request);
	
	[System.ServiceModel.OperationContractAttribute(Action="http://www.calvilio.es/ActivateModule", ReplyAction="*")]
	ActivateModuleResponse ActivateModule(ActivateModuleRequest request);
	
	[System.ServiceModel.OperationContractAttribute(Action="http://www.calvilio.es/ActivateModule", ReplyAction="*")]
	System.Threading.Tasks.Task<ActivateModuleResponse> ActivateModuleAsync(ActivateModuleRequest request);
	
	[System.ServiceModel.OperationContractAttribute(Action="http://www.calvilio.es/Activate_v3", ReplyAction="*")]
	Activate_v3Response Activate_v3(Activate_v3Request request);
	
	[System.ServiceModel.OperationContractAttribute(Action="http://www.calvilio.es/Activate_v3", ReplyAction="*")]
	System.Threading.Tasks.Task<Activate_v3Response> Activate_v3Async(Activate_v3Request request);
	
	[System.ServiceModel.OperationContractAttribute(Action="http://www.calvilio.es/Activate_v4", ReplyAction="*")]
	Activate_v4Response Activate_v4(Activate_v4Request request);
	
	[System.ServiceModel.OperationContractAttribute(Action="http://www.calvilio.es/Activate_v4", ReplyAction="*")]
	System.Threading.Tasks.Task<Activate_v4Response> Activate_v4Async(Activate_v4Request request);
	
	[System.ServiceModel.OperationContractAttribute(Action="http://www.calvilio.es/Activate_v5", ReplyAction="*")]
	Activate_v5Response Activate_v5(Activate_v5Request request);
	
	[System.ServiceModel.OperationContractAttribute(Action="http://www.calvilio.es/Activate_v5", ReplyAction="*")]
	System.Threading.Tasks.Task<Activate_v5Response> Activate_v5Async(Activate_v5Request request);
	
	[System.ServiceModel.OperationContractAttribute(Action="http://www.calvilio.es/Activate_v6", ReplyAction="*")]
	Activate_v6Response Activate_v6(Activate_v6Request request);
	
	[System.ServiceModel.OperationContractAttribute(Action="http://www.calvilio.es/Activate_v6", ReplyAction="*")]
	System.Threading.Tasks.Task<Activate_v6Response> Activate_v6Async(Activate_v6Request request);

	[System.ServiceModel.OperationContractAttribute(Action="http://www.calvilio.es/Revalidate", ReplyAction="*")]
	RevalidateResponse Revalidate(RevalidateRequest request);
	
	[System.ServiceModel.OperationContractAttribute(Action="http://www.calvilio.es/Revalidate", ReplyAction="*")]
	System.Threading.Tasks.Task<RevalidateResponse> RevalidateAsync(RevalidateRequest request);
	
	[System.ServiceModel.OperationContractAttribute(Action="http://www.calvilio.es/Revalidate_v2", ReplyAction="*")]
	Revalidate_v2Response Revalidate_v2(Revalidate_v2Request request);
	
	[System.ServiceModel.OperationContractAttribute(Action="http://www.calvilio.es/Revalidate_v2", ReplyAction="*")]
	System.Threading.Tasks.Task<Revalidate_v2Response> Revalidate_v2Async(Revalidate_v2Request request);
	
	[System.ServiceModel.OperationContractAttribute(Action="http://www.calvilio.es/Upgrade", ReplyAction="*")]
	UpgradeResponse Upgrade(UpgradeRequest request);
	
	[System.ServiceModel.OperationContractAttribute(Action="http://www.calvilio.es/Upgrade", ReplyAction="*")]
	System.Threading.Tasks.Task<UpgradeResponse> UpgradeAsync(UpgradeRequest request);
	
	[System.ServiceModel.OperationContractAttribute(Action="http://www.calvilio.es/Upgrade_v2", ReplyAction="*")]
	Upgrade_v2Response Upgrade_v2(Upgrade_v2Request request);
	
	[System.ServiceModel.OperationContractAttribute(Action="http://www.calvilio.es/Upgrade_v2", ReplyAction="*")]
	System.Threading.Tasks.Task<Upgrade_v2Response> Upgrade_v2Async(Upgrade_v2Request request);
}
