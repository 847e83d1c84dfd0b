using System.CodeDom.Compiler;
using System.Diagnostics;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace NativeBridge.Networking;

[GeneratedCode("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
[DebuggerStepThrough]
[XmlType(Namespace = "http://www.glory.co.jp/bruebox.xsd")]
public class CollectRequestType
{
    public string Id { get; set; }
    public string SeqNo { get; set; }
    public string SessionID { get; set; }
    [XmlElement(Form = XmlSchemaForm.Unqualified)]
    public CollectOptionType Option { get; set; }
    [XmlElement(Form = XmlSchemaForm.Unqualified)]
    public CollectOptionType Mix { get; set; }
    [XmlElement(Form = XmlSchemaForm.Unqualified)]
    public CollectOptionType IFCassette { get; set; }
    [XmlElement(Form = XmlSchemaForm.Unqualified)]
    public RequireVerificationType RequireVerification { get; set; }
    [XmlElement(Form = XmlSchemaForm.Unqualified)]
    public CollectPartialType Partial { get; set; }
    [XmlElement(Form = XmlSchemaForm.Unqualified)]
    public CashType Cash { get; set; }
    [XmlElement(Form = XmlSchemaForm.Unqualified)]
    public CollectOptionType COFBClearOption { get; set; }
}

[GeneratedCode("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
[DebuggerStepThrough]
[XmlType(Namespace = "http://www.glory.co.jp/bruebox.xsd")]
public class RequireVerificationType
{
    [XmlAttribute(Form = XmlSchemaForm.Qualified, DataType = "integer")]
    public string type { get; set; }
}

[GeneratedCode("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
[DebuggerStepThrough]
[XmlType(Namespace = "http://www.glory.co.jp/bruebox.xsd")]
public class ResetResponseType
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
public class StatusType
{
    [XmlElement(DataType = "integer")]
    public string Code { get; set; }
    [XmlElement("DevStatus", Form = XmlSchemaForm.Unqualified)]
    public DevStatusType[] DevStatus { get; set; }
}

[GeneratedCode("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
[DebuggerStepThrough]
[XmlType(Namespace = "http://www.glory.co.jp/bruebox.xsd")]
public class DevStatusType
{
    [XmlAttribute(Form = XmlSchemaForm.Qualified, DataType = "integer")]
    public string devid { get; set; }
    [XmlAttribute(Form = XmlSchemaForm.Qualified, DataType = "integer")]
    public string val { get; set; }
    [XmlAttribute(Form = XmlSchemaForm.Qualified, DataType = "integer")]
    public string st { get; set; }
}

[GeneratedCode("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
[DebuggerStepThrough]
[XmlType(Namespace = "http://www.glory.co.jp/bruebox.xsd")]
public class ResetRequestType
{
    public string Id { get; set; }
    public string SeqNo { get; set; }
    public string SessionID { get; set; }
}

[GeneratedCode("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
[DebuggerStepThrough]
[XmlType(Namespace = "http://www.glory.co.jp/bruebox.xsd")]
public class CashUnitType
{
    [XmlElement("Denomination", Form = XmlSchemaForm.Unqualified)]
    public DenominationType[] Denomination { get; set; }
    [XmlAttribute(Form = XmlSchemaForm.Qualified, DataType = "integer")]
    public string unitno { get; set; }
    [XmlAttribute(Form = XmlSchemaForm.Qualified, DataType = "integer")]
    public string st { get; set; }
    [XmlAttribute(Form = XmlSchemaForm.Qualified, DataType = "integer")]
    public string nf { get; set; }
    [XmlAttribute(Form = XmlSchemaForm.Qualified, DataType = "integer")]
    public string ne { get; set; }
    [XmlAttribute(Form = XmlSchemaForm.Qualified, DataType = "integer")]
    public string max { get; set; }
}

[GeneratedCode("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
[DebuggerStepThrough]
[XmlType(Namespace = "http://www.glory.co.jp/bruebox.xsd")]
public class CashUnitsType
{
    [XmlElement("CashUnit", Form = XmlSchemaForm.Unqualified)]
    public CashUnitType[] CashUnit { get; set; }
    [XmlAttribute(Form = XmlSchemaForm.Qualified, DataType = "integer")]
    public string devid { get; set; }
}

[GeneratedCode("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
[DebuggerStepThrough]
[XmlType(Namespace = "http://www.glory.co.jp/bruebox.xsd")]
public class InventoryResponseType
{
    public string Id { get; set; }
    public string SeqNo { get; set; }
    public string User { get; set; }
    [XmlElement("Cash", Form = XmlSchemaForm.Unqualified)]
    public CashType[] Cash { get; set; }
    [XmlElement("CashUnits", Form = XmlSchemaForm.Unqualified)]
    public CashUnitsType[] CashUnits { get; set; }
    [XmlElement(Form = XmlSchemaForm.Unqualified)]
    public string InvalidCassette { get; set; }
    [XmlAttribute(Form = XmlSchemaForm.Qualified, DataType = "integer")]
    public string result { get; set; }
}

[GeneratedCode("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
[DebuggerStepThrough]
[XmlType(Namespace = "http://www.glory.co.jp/bruebox.xsd")]
public class InventoryOptionType
{
    [XmlAttribute(Form = XmlSchemaForm.Qualified, DataType = "integer")]
    public string type { get; set; }
}

[GeneratedCode("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
[DebuggerStepThrough]
[XmlType(Namespace = "http://www.glory.co.jp/bruebox.xsd")]
public class InventoryRequestType
{
    public string Id { get; set; }
    public string SeqNo { get; set; }
    public string SessionID { get; set; }
    [XmlElement(Form = XmlSchemaForm.Unqualified)]
    public InventoryOptionType Option { get; set; }
}

[GeneratedCode("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
[DebuggerStepThrough]
[XmlType(Namespace = "http://www.glory.co.jp/bruebox.xsd")]
public class CashoutResponseType
{
    public string Id { get; set; }
    public string SeqNo { get; set; }
    public string User { get; set; }
    [XmlElement(Form = XmlSchemaForm.Unqualified)]
    public CashType Cash { get; set; }
    [XmlAttribute(Form = XmlSchemaForm.Qualified, DataType = "integer")]
    public string result { get; set; }
}

[GeneratedCode("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
[DebuggerStepThrough]
[XmlType(Namespace = "http://www.glory.co.jp/bruebox.xsd")]
public class DelayOptionType
{
    [XmlAttribute(Form = XmlSchemaForm.Qualified, DataType = "integer")]
    public string type { get; set; }
    [XmlAttribute(Form = XmlSchemaForm.Qualified, DataType = "integer")]
    public string time { get; set; }
}

[GeneratedCode("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
[DebuggerStepThrough]
[XmlType(Namespace = "http://www.glory.co.jp/bruebox.xsd")]
public class CashoutRequestType
{
    public string Id { get; set; }
    public string SeqNo { get; set; }
    public string SessionID { get; set; }
    [XmlElement(Form = XmlSchemaForm.Unqualified)]
    public DelayOptionType Delay { get; set; }
    [XmlElement(Form = XmlSchemaForm.Unqualified)]
    public CashType Cash { get; set; }
}

[GeneratedCode("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
[DebuggerStepThrough]
[XmlType(Namespace = "http://www.glory.co.jp/bruebox.xsd")]
public class CashinCancelResponseType
{
    public string Id { get; set; }
    public string SeqNo { get; set; }
    public string User { get; set; }
    public string ManualDeposit { get; set; }
    [XmlElement(Form = XmlSchemaForm.Unqualified)]
    public DepositDetailsType ManualDepositDetails { get; set; }
    [XmlArray(Form = XmlSchemaForm.Unqualified)]
    [XmlArrayItem("Currency", Form = XmlSchemaForm.Unqualified, IsNullable = false)]
    public CurrencyType[] DepositCurrency { get; set; }
    [XmlElement("Cash", Form = XmlSchemaForm.Unqualified)]
    public CashType[] Cash { get; set; }
    [XmlElement(Form = XmlSchemaForm.Unqualified)]
    public DepositDetailsType CashInAmountDetails { get; set; }
    [XmlAttribute(Form = XmlSchemaForm.Qualified, DataType = "integer")]
    public string result { get; set; }
}

[GeneratedCode("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
[DebuggerStepThrough]
[XmlType(Namespace = "http://www.glory.co.jp/bruebox.xsd")]
public class DepositDetailsType
{
    [XmlElement(Form = XmlSchemaForm.Unqualified)]
    public MainAmountType MainAmount { get; set; }
    [XmlElement(Form = XmlSchemaForm.Unqualified)]
    public ForeignCurrencyResponseType ForeignCurrency { get; set; }
}

[GeneratedCode("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
[DebuggerStepThrough]
[XmlType(Namespace = "http://www.glory.co.jp/bruebox.xsd")]
public class MainAmountType
{
    public string Amount { get; set; }
    [XmlAttribute(Form = XmlSchemaForm.Qualified)]
    public string cc { get; set; }
}

[GeneratedCode("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
[DebuggerStepThrough]
[XmlType(Namespace = "http://www.glory.co.jp/bruebox.xsd")]
public class ForeignCurrencyResponseType
{
    [XmlElement(Form = XmlSchemaForm.Unqualified)]
    public string PreAmount { get; set; }
    [XmlElement(Form = XmlSchemaForm.Unqualified)]
    public string ExchangedAmount { get; set; }
    [XmlAttribute(Form = XmlSchemaForm.Qualified)]
    public string cc { get; set; }
    [XmlAttribute(Form = XmlSchemaForm.Qualified)]
    public double rate { get; set; }
    [XmlIgnore]
    public bool rateSpecified { get; set; }
}

[GeneratedCode("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
[DebuggerStepThrough]
[XmlType(Namespace = "http://www.glory.co.jp/bruebox.xsd")]
public class CashinCancelRequestType
{
    public string Id { get; set; }
    public string SeqNo { get; set; }
    public string SessionID { get; set; }
}

[GeneratedCode("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
[DebuggerStepThrough]
[XmlType(Namespace = "http://www.glory.co.jp/bruebox.xsd")]
public class EndCashinResponseType
{
    public string Id { get; set; }
    public string SeqNo { get; set; }
    public string User { get; set; }
    public string ManualDeposit { get; set; }
    [XmlElement(Form = XmlSchemaForm.Unqualified)]
    public DepositDetailsType ManualDepositDetails { get; set; }
    [XmlArray(Form = XmlSchemaForm.Unqualified)]
    [XmlArrayItem("Currency", Form = XmlSchemaForm.Unqualified, IsNullable = false)]
    public CurrencyType[] DepositCurrency { get; set; }
    [XmlElement(Form = XmlSchemaForm.Unqualified)]
    public CashType Cash { get; set; }
    [XmlElement(Form = XmlSchemaForm.Unqualified)]
    public DepositDetailsType CashInAmountDetails { get; set; }
    [XmlAttribute(Form = XmlSchemaForm.Qualified, DataType = "integer")]
    public string result { get; set; }
}

[GeneratedCode("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
[DebuggerStepThrough]
[XmlType(Namespace = "http://www.glory.co.jp/bruebox.xsd")]
public class EndCashinRequestType
{
    public string Id { get; set; }
    public string SeqNo { get; set; }
    public string SessionID { get; set; }
}

[GeneratedCode("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
[DebuggerStepThrough]
[XmlType(Namespace = "http://www.glory.co.jp/bruebox.xsd")]
public class StartCashinResponseType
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
public class StartCashinRequestType
{
    public string Id { get; set; }
    public string SeqNo { get; set; }
    public string SessionID { get; set; }
    [XmlElement(Form = XmlSchemaForm.Unqualified)]
    public CashinOptionType Option { get; set; }
    [XmlElement(Form = XmlSchemaForm.Unqualified)]
    public ForeignCurrencyRequestType ForeignCurrency { get; set; }
}

[GeneratedCode("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
[DebuggerStepThrough]
[XmlType(Namespace = "http://www.glory.co.jp/bruebox.xsd")]
public class CashinOptionType
{
    [XmlAttribute(Form = XmlSchemaForm.Qualified, DataType = "integer")]
    public string type { get; set; }
}

[GeneratedCode("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
[DebuggerStepThrough]
[XmlType(Namespace = "http://www.glory.co.jp/bruebox.xsd")]
public class ForeignCurrencyRequestType
{
    [XmlElement(Form = XmlSchemaForm.Unqualified)]
    public string Rate { get; set; }
    [XmlAttribute(Form = XmlSchemaForm.Qualified)]
    public string cc { get; set; }
}

[GeneratedCode("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
[DebuggerStepThrough]
[XmlType(Namespace = "http://www.glory.co.jp/bruebox.xsd")]
public class ChangeCancelResponseType
{
    public string Id { get; set; }
    public string SeqNo { get; set; }
    public string User { get; set; }
    [XmlAttribute(Form = XmlSchemaForm.Qualified, DataType = "integer")]
    public string result { get; set; }
}
