using System.CodeDom.Compiler;
using System.Diagnostics;
using System.Xml.Schema;
using System.Xml.Serialization;
using CALVILIO.POS.NativeBridge.BruebarModified;
using NativeBridge.Networking;
using Services.Cash;

[GeneratedCode("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
[DebuggerStepThrough]
[XmlType(Namespace = "http://www.glory.co.jp/bruebox.xsd")]
public class CashType
{
    [XmlElement("Denomination", Form = XmlSchemaForm.Unqualified)]
    public DenominationType[] Denomination { get; set; }
    [XmlAttribute(Form = XmlSchemaForm.Qualified, DataType = "integer")]
    public string type { get; set; }
}

[GeneratedCode("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
[DebuggerStepThrough]
[XmlType(Namespace = "http://www.glory.co.jp/bruebox.xsd")]
public class DenominationType
{
    [XmlElement(Form = XmlSchemaForm.Unqualified, DataType = "integer")]
    public string Piece { get; set; }
    [XmlElement(Form = XmlSchemaForm.Unqualified, DataType = "integer")]
    public string Status { get; set; }
    [XmlAttribute(Form = XmlSchemaForm.Qualified)]
    public string cc { get; set; }
    [XmlAttribute(Form = XmlSchemaForm.Qualified, DataType = "integer")]
    public string fv { get; set; }
    [XmlAttribute(Form = XmlSchemaForm.Qualified, DataType = "integer")]
    public string devid { get; set; }
}

[GeneratedCode("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
[DebuggerStepThrough]
[XmlType(Namespace = "http://www.glory.co.jp/bruebox.xsd")]
public class CurrencyType
{
    [XmlAttribute(Form = XmlSchemaForm.Qualified)]
    public string cc { get; set; }
}

[GeneratedCode("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
[DebuggerStepThrough]
[XmlType(Namespace = "http://www.glory.co.jp/bruebox.xsd")]
public class CollectOptionType
{
    [XmlAttribute(Form = XmlSchemaForm.Qualified, DataType = "integer")]
    public string type { get; set; }
}

[GeneratedCode("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
[DebuggerStepThrough]
[XmlType(Namespace = "http://www.glory.co.jp/bruebox.xsd")]
public class CollectPartialType
{
    [XmlAttribute(Form = XmlSchemaForm.Qualified, DataType = "integer")]
    public string type { get; set; }
}

[GeneratedCode("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
[DebuggerStepThrough]
[XmlType(Namespace = "http://www.glory.co.jp/bruebox.xsd")]
public class StatusOptionType
{
    [XmlAttribute(Form = XmlSchemaForm.Qualified, DataType = "integer")]
    public string type { get; set; }
}

[GeneratedCode("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
[DebuggerStepThrough]
[XmlType(Namespace = "http://www.glory.co.jp/bruebox.xsd")]
public class ReturnCashOptionType
{
    [XmlAttribute(Form = XmlSchemaForm.Qualified, DataType = "integer")]
    public string type { get; set; }
}

[GeneratedCode("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
[DebuggerStepThrough]
[XmlType(Namespace = "http://www.glory.co.jp/bruebox.xsd")]
public class AdjustTimeDateType
{
    [XmlAttribute(Form = XmlSchemaForm.Qualified, DataType = "integer")]
    public string year { get; set; }
    [XmlAttribute(Form = XmlSchemaForm.Qualified, DataType = "integer")]
    public string month { get; set; }
    [XmlAttribute(Form = XmlSchemaForm.Qualified, DataType = "integer")]
    public string day { get; set; }
}

[GeneratedCode("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
[DebuggerStepThrough]
[XmlType(Namespace = "http://www.glory.co.jp/bruebox.xsd")]
public class AdjustTimeTimeType
{
    [XmlAttribute(Form = XmlSchemaForm.Qualified, DataType = "integer")]
    public string hour { get; set; }
    [XmlAttribute(Form = XmlSchemaForm.Qualified, DataType = "integer")]
    public string minute { get; set; }
    [XmlAttribute(Form = XmlSchemaForm.Qualified, DataType = "integer")]
    public string second { get; set; }
}

[GeneratedCode("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
[DebuggerStepThrough]
[XmlType(Namespace = "http://www.glory.co.jp/bruebox.xsd")]
public class OccupyResponseType
{
    public string Id { get; set; }
    public string SeqNo { get; set; }
    public string User { get; set; }
    [XmlAttribute(Form = XmlSchemaForm.Qualified, DataType = "integer")]
    public string result { get; set; }
}

[GeneratedCode("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
[DebuggerStepThrough]
[XmlType(Namespace = "http://www.glory.co.jp/bruebox.xsd")]
public class ReleaseRequestType
{
    public string Id { get; set; }
    public string SeqNo { get; set; }
    public string SessionID { get; set; }
}

[GeneratedCode("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
[DebuggerStepThrough]
[XmlType(Namespace = "http://www.glory.co.jp/bruebox.xsd")]
public class ReleaseResponseType
{
    public string Id { get; set; }
    public string SeqNo { get; set; }
    public string User { get; set; }
    [XmlAttribute(Form = XmlSchemaForm.Qualified, DataType = "integer")]
    public string result { get; set; }
}

[GeneratedCode("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
[DebuggerStepThrough]
[XmlType(Namespace = "http://www.glory.co.jp/bruebox.xsd")]
public class StatusRequestType
{
    public string Id { get; set; }
    public string SeqNo { get; set; }
    public string SessionID { get; set; }
    [XmlElement(Form = XmlSchemaForm.Unqualified)]
    public StatusOptionType Option { get; set; }
    [XmlElement(Form = XmlSchemaForm.Unqualified)]
    public RequireVerificationType RequireVerification { get; set; }
}

[GeneratedCode("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
[DebuggerStepThrough]
[XmlType(Namespace = "http://www.glory.co.jp/bruebox.xsd")]
public class StatusResponseType
{
    public string Id { get; set; }
    public string SeqNo { get; set; }
    public string User { get; set; }
    [XmlElement(Form = XmlSchemaForm.Unqualified)]
    public StatusType Status { get; set; }
    [XmlAttribute(Form = XmlSchemaForm.Qualified, DataType = "integer")]
    public string result { get; set; }
}

[GeneratedCode("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
[DebuggerStepThrough]
[XmlType(Namespace = "http://www.glory.co.jp/bruebox.xsd")]
public class OpenRequestType
{
    public string Id { get; set; }
    public string SeqNo { get; set; }
    public string SessionID { get; set; }
}

[GeneratedCode("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
[DebuggerStepThrough]
[XmlType(Namespace = "http://www.glory.co.jp/bruebox.xsd")]
public class OpenResponseType
{
    public string Id { get; set; }
    public string SeqNo { get; set; }
    public string User { get; set; }
    [XmlAttribute(Form = XmlSchemaForm.Qualified, DataType = "integer")]
    public string result { get; set; }
}

[GeneratedCode("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
[DebuggerStepThrough]
[XmlType(Namespace = "http://www.glory.co.jp/bruebox.xsd")]
public class CloseRequestType
{
    public string Id { get; set; }
    public string SeqNo { get; set; }
    public string SessionID { get; set; }
}

[GeneratedCode("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
[DebuggerStepThrough]
[XmlType(Namespace = "http://www.glory.co.jp/bruebox.xsd")]
public class CloseResponseType
{
    public string Id { get; set; }
    public string SeqNo { get; set; }
    public string User { get; set; }
    [XmlAttribute(Form = XmlSchemaForm.Qualified, DataType = "integer")]
    public string result { get; set; }
}

[GeneratedCode("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
[DebuggerStepThrough]
[XmlType(Namespace = "http://www.glory.co.jp/bruebox.xsd")]
public class ChangeRequestType
{
    public string Id { get; set; }
    public string SeqNo { get; set; }
    public string SessionID { get; set; }
    public string Amount { get; set; }
    [XmlElement(Form = XmlSchemaForm.Unqualified)]
    public CashinOptionType Option { get; set; }
    [XmlElement(Form = XmlSchemaForm.Unqualified)]
    public CashType Cash { get; set; }
    [XmlElement(Form = XmlSchemaForm.Unqualified)]
    public CashType ForeignCurrency { get; set; }
}

[GeneratedCode("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
[DebuggerStepThrough]
[XmlType(Namespace = "http://www.glory.co.jp/bruebox.xsd")]
public class ChangeResponseType
{
    public string Id { get; set; }
    public string SeqNo { get; set; }
    public string User { get; set; }
    public string Amount { get; set; }
    public string ManualDeposit { get; set; }
    [XmlElement(Form = XmlSchemaForm.Unqualified)]
    public StatusType Status { get; set; }
    [XmlElement("Cash", Form = XmlSchemaForm.Unqualified)]
    public CashType[] Cash { get; set; }
    [XmlAttribute(Form = XmlSchemaForm.Qualified, DataType = "integer")]
    public string result { get; set; }
}

[GeneratedCode("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
[DebuggerStepThrough]
[XmlType(Namespace = "http://www.glory.co.jp/bruebox.xsd")]
public class ChangeCancelRequestType
{
    public string Id { get; set; }
    public string SeqNo { get; set; }
    public string SessionID { get; set; }
}

[GeneratedCode("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
[DebuggerStepThrough]
[XmlType(Namespace = "http://www.glory.co.jp/bruebox.xsd")]
public class CollectResponseType
{
    public string Id { get; set; }
    public string SeqNo { get; set; }
    public string User { get; set; }
    [XmlAttribute(Form = XmlSchemaForm.Qualified, DataType = "integer")]
    public string result { get; set; }
}

[GeneratedCode("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
[DebuggerStepThrough]
[XmlType(Namespace = "http://www.glory.co.jp/bruebox.xsd")]
public class CounterClearRequestType
{
    public string Id { get; set; }
    public string SeqNo { get; set; }
    public string SessionID { get; set; }
}

[GeneratedCode("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
[DebuggerStepThrough]
[XmlType(Namespace = "http://www.glory.co.jp/bruebox.xsd")]
public class CounterClearResponseType
{
    public string Id { get; set; }
    public string SeqNo { get; set; }
    public string User { get; set; }
    [XmlAttribute(Form = XmlSchemaForm.Qualified, DataType = "integer")]
    public string result { get; set; }
}

[GeneratedCode("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
[DebuggerStepThrough]
[XmlType(Namespace = "http://www.glory.co.jp/bruebox.xsd")]
public class RegisterEventRequestType
{
    public string Id { get; set; }
    public string SeqNo { get; set; }
    public string Url { get; set; }
    public string Port { get; set; }
}

[GeneratedCode("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
[DebuggerStepThrough]
[XmlType(Namespace = "http://www.glory.co.jp/bruebox.xsd")]
public class RegisterEventResponseType
{
    public string Id { get; set; }
    public string SeqNo { get; set; }
    public string User { get; set; }
    [XmlAttribute(Form = XmlSchemaForm.Qualified, DataType = "integer")]
    public string result { get; set; }
}

[GeneratedCode("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
[DebuggerStepThrough]
[XmlType(Namespace = "http://www.glory.co.jp/bruebox.xsd")]
public class UnRegisterEventRequestType
{
    public string Id { get; set; }
    public string SeqNo { get; set; }
    public string Url { get; set; }
    public string Port { get; set; }
}

[GeneratedCode("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
[DebuggerStepThrough]
[XmlType(Namespace = "http://www.glory.co.jp/bruebox.xsd")]
public class UnRegisterEventResponseType
{
    public string Id { get; set; }
    public string SeqNo { get; set; }
    public string User { get; set; }
    [XmlAttribute(Form = XmlSchemaForm.Qualified, DataType = "integer")]
    public string result { get; set; }
}

[GeneratedCode("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
[DebuggerStepThrough]
[XmlType(Namespace = "http://www.glory.co.jp/bruebox.xsd")]
public class EventNotificationStatusRequestType
{
    public string Id { get; set; }
    public string SeqNo { get; set; }
    public string SessionID { get; set; }
}

[GeneratedCode("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
[DebuggerStepThrough]
[XmlType(Namespace = "http://www.glory.co.jp/bruebox.xsd")]
public class EventNotificationStatusResponseType
{
    public string Id { get; set; }
    public string SeqNo { get; set; }
    public string User { get; set; }
    [XmlAttribute(Form = XmlSchemaForm.Qualified, DataType = "integer")]
    public string result { get; set; }
}

[GeneratedCode("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
[DebuggerStepThrough]
[XmlType(Namespace = "http://www.glory.co.jp/bruebox.xsd")]
public class LoginUserRequestType
{
    public string Id { get; set; }
    public string SeqNo { get; set; }
    public string SessionID { get; set; }
}

[GeneratedCode("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
[DebuggerStepThrough]
[XmlType(Namespace = "http://www.glory.co.jp/bruebox.xsd")]
public class LoginUserResponseType
{
    public string Id { get; set; }
    public string SeqNo { get; set; }
    public string User { get; set; }
    [XmlAttribute(Form = XmlSchemaForm.Qualified, DataType = "integer")]
    public string result { get; set; }
}

[GeneratedCode("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
[DebuggerStepThrough]
[XmlType(Namespace = "http://www.glory.co.jp/bruebox.xsd")]
public class LogoutUserRequestType
{
    public string Id { get; set; }
    public string SeqNo { get; set; }
    public string SessionID { get; set; }
}

[GeneratedCode("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
[DebuggerStepThrough]
[XmlType(Namespace = "http://www.glory.co.jp/bruebox.xsd")]
public class LogoutUserResponseType
{
    public string Id { get; set; }
    public string SeqNo { get; set; }
    public string User { get; set; }
    [XmlAttribute(Form = XmlSchemaForm.Qualified, DataType = "integer")]
    public string result { get; set; }
}

[GeneratedCode("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
[DebuggerStepThrough]
[XmlType(Namespace = "http://www.glory.co.jp/bruebox.xsd")]
public class RomVersionRequestType
{
    public string Id { get; set; }
    public string SeqNo { get; set; }
    public string SessionID { get; set; }
}

[GeneratedCode("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
[DebuggerStepThrough]
[XmlType(Namespace = "http://www.glory.co.jp/bruebox.xsd")]
public class RomVersionResponseType
{
    public string Id { get; set; }
    public string SeqNo { get; set; }
    public string User { get; set; }
    [XmlAttribute(Form = XmlSchemaForm.Qualified, DataType = "integer")]
    public string result { get; set; }
}

[GeneratedCode("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
[DebuggerStepThrough]
[XmlType(Namespace = "http://www.glory.co.jp/bruebox.xsd")]
public class ReturnCashResponseType
{
    public string Id { get; set; }
    public string SeqNo { get; set; }
    public string User { get; set; }
    [XmlAttribute(Form = XmlSchemaForm.Qualified, DataType = "integer")]
    public string result { get; set; }
}

[GeneratedCode("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
[DebuggerStepThrough]
[XmlType(Namespace = "http://www.glory.co.jp/bruebox.xsd")]
public class EnableDenomRequestType
{
    public string Id { get; set; }
    public string SeqNo { get; set; }
    public string SessionID { get; set; }
}

[GeneratedCode("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
[DebuggerStepThrough]
[XmlType(Namespace = "http://www.glory.co.jp/bruebox.xsd")]
public class EnableDenomResponseType
{
    public string Id { get; set; }
    public string SeqNo { get; set; }
    public string User { get; set; }
    [XmlAttribute(Form = XmlSchemaForm.Qualified, DataType = "integer")]
    public string result { get; set; }
}

[GeneratedCode("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
[DebuggerStepThrough]
[XmlType(Namespace = "http://www.glory.co.jp/bruebox.xsd")]
public class DisableDenomRequestType
{
    public string Id { get; set; }
    public string SeqNo { get; set; }
    public string SessionID { get; set; }
}

[GeneratedCode("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
[DebuggerStepThrough]
[XmlType(Namespace = "http://www.glory.co.jp/bruebox.xsd")]
public class DisableDenomResponseType
{
    public string Id { get; set; }
    public string SeqNo { get; set; }
    public string User { get; set; }
    [XmlAttribute(Form = XmlSchemaForm.Qualified, DataType = "integer")]
    public string result { get; set; }
}

[GeneratedCode("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
[DebuggerStepThrough]
[XmlType(Namespace = "http://www.glory.co.jp/bruebox.xsd")]
public class PowerControlRequestType
{
    public string Id { get; set; }
    public string SeqNo { get; set; }
    public string SessionID { get; set; }
}

[GeneratedCode("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
[DebuggerStepThrough]
[XmlType(Namespace = "http://www.glory.co.jp/bruebox.xsd")]
public class PowerControlResponseType
{
    public string Id { get; set; }
    public string SeqNo { get; set; }
    public string User { get; set; }
    [XmlAttribute(Form = XmlSchemaForm.Qualified, DataType = "integer")]
    public string result { get; set; }
}

[GeneratedCode("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
[DebuggerStepThrough]
[XmlType(Namespace = "http://www.glory.co.jp/bruebox.xsd")]
public class AdjustTimeRequestType
{
    public string Id { get; set; }
    public string SeqNo { get; set; }
    public string SessionID { get; set; }
    [XmlElement(Form = XmlSchemaForm.Unqualified)]
    public AdjustTimeDateType Date { get; set; }
    [XmlElement(Form = XmlSchemaForm.Unqualified)]
    public AdjustTimeTimeType Time { get; set; }
}

[GeneratedCode("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
[DebuggerStepThrough]
[XmlType(Namespace = "http://www.glory.co.jp/bruebox.xsd")]
public class AdjustTimeResponseType
{
    public string Id { get; set; }
    public string SeqNo { get; set; }
    public string User { get; set; }
    [XmlAttribute(Form = XmlSchemaForm.Qualified, DataType = "integer")]
    public string result { get; set; }
}

[GeneratedCode("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
[DebuggerStepThrough]
[XmlType(Namespace = "http://www.glory.co.jp/bruebox.xsd")]
public class StartReplenishmentFromEntranceRequestType
{
    public string Id { get; set; }
    public string SeqNo { get; set; }
    public string SessionID { get; set; }
}

[GeneratedCode("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
[DebuggerStepThrough]
[XmlType(Namespace = "http://www.glory.co.jp/bruebox.xsd")]
public class StartReplenishmentFromEntranceResponseType
{
    public string Id { get; set; }
    public string SeqNo { get; set; }
    public string User { get; set; }
    [XmlAttribute(Form = XmlSchemaForm.Qualified, DataType = "integer")]
    public string result { get; set; }
}

[GeneratedCode("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
[DebuggerStepThrough]
[XmlType(Namespace = "http://www.glory.co.jp/bruebox.xsd")]
public class EndReplenishmentFromEntranceRequestType
{
    public string Id { get; set; }
    public string SeqNo { get; set; }
    public string SessionID { get; set; }
}

[GeneratedCode("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
[DebuggerStepThrough]
[XmlType(Namespace = "http://www.glory.co.jp/bruebox.xsd")]
public class EndReplenishmentFromEntranceResponseType
{
    public string Id { get; set; }
    public string SeqNo { get; set; }
    public string User { get; set; }
    [XmlAttribute(Form = XmlSchemaForm.Qualified, DataType = "integer")]
    public string result { get; set; }
}

[GeneratedCode("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
[DebuggerStepThrough]
[XmlType(Namespace = "http://www.glory.co.jp/bruebox.xsd")]
public class ReplenishmentFromEntranceCancelRequestType
{
    public string Id { get; set; }
    public string SeqNo { get; set; }
    public string SessionID { get; set; }
}

[GeneratedCode("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
[DebuggerStepThrough]
[XmlType(Namespace = "http://www.glory.co.jp/bruebox.xsd")]
public class ReplenishmentFromEntranceCancelResponseType
{
    public string Id { get; set; }
    public string SeqNo { get; set; }
    public string User { get; set; }
    [XmlAttribute(Form = XmlSchemaForm.Qualified, DataType = "integer")]
    public string result { get; set; }
}

[GeneratedCode("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
[DebuggerStepThrough]
[XmlType(Namespace = "http://www.glory.co.jp/bruebox.xsd")]
public class StartReplenishmentFromCassetteRequestType
{
    public string Id { get; set; }
    public string SeqNo { get; set; }
    public string SessionID { get; set; }
}

[GeneratedCode("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
[DebuggerStepThrough]
[XmlType(Namespace = "http://www.glory.co.jp/bruebox.xsd")]
public class StartReplenishmentFromCassetteResponseType
{
    public string Id { get; set; }
    public string SeqNo { get; set; }
    public string User { get; set; }
    [XmlAttribute(Form = XmlSchemaForm.Qualified, DataType = "integer")]
    public string result { get; set; }
}

[GeneratedCode("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
[DebuggerStepThrough]
[XmlType(Namespace = "http://www.glory.co.jp/bruebox.xsd")]
public class EndReplenishmentFromCassetteRequestType
{
    public string Id { get; set; }
    public string SeqNo { get; set; }
    public string SessionID { get; set; }
}

[GeneratedCode("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
[DebuggerStepThrough]
[XmlType(Namespace = "http://www.glory.co.jp/bruebox.xsd")]
public class EndReplenishmentFromCassetteResponseType
{
    public string Id { get; set; }
    public string SeqNo { get; set; }
    public string User { get; set; }
    [XmlAttribute(Form = XmlSchemaForm.Qualified, DataType = "integer")]
    public string result { get; set; }
}

[GeneratedCode("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
[DebuggerStepThrough]
[XmlType(Namespace = "http://www.glory.co.jp/bruebox.xsd")]
public class LockUnitRequestType
{
    public string Id { get; set; }
    public string SeqNo { get; set; }
    public string SessionID { get; set; }
}

[GeneratedCode("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
[DebuggerStepThrough]
[XmlType(Namespace = "http://www.glory.co.jp/bruebox.xsd")]
public class LockUnitResponseType
{
    public string Id { get; set; }
    public string SeqNo { get; set; }
    public string User { get; set; }
    [XmlAttribute(Form = XmlSchemaForm.Qualified, DataType = "integer")]
    public string result { get; set; }
}

[GeneratedCode("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
[DebuggerStepThrough]
[XmlType(Namespace = "http://www.glory.co.jp/bruebox.xsd")]
public class UnLockUnitRequestType
{
    public string Id { get; set; }
    public string SeqNo { get; set; }
    public string SessionID { get; set; }
    [XmlElement(Form = XmlSchemaForm.Unqualified)]
    public UnLockUnitOptionType Option { get; set; }
}
