namespace Services.Cash;

using System.CodeDom.Compiler;
using System.Diagnostics;
using System.Xml.Serialization;

[GeneratedCode("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
[DebuggerStepThrough]
[XmlType(Namespace = "http://www.glory.co.jp/bruebox.xsd")]
public class OccupyRequestType
{
    private string idField;
    private string seqNoField;
    private string sessionIDField;

    public string Id { get => idField; set => idField = value; }
    public string SeqNo { get => seqNoField; set => seqNoField = value; }
    public string SessionID { get => sessionIDField; set => sessionIDField = value; }
}

[GeneratedCode("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
[DebuggerStepThrough]
[XmlType(Namespace = "http://www.glory.co.jp/bruebox.xsd")]
public class UpdateDeviceCassetteSettingResponseType
{
    private string idField;
    private string seqNoField;
    private string userField;
    private string resultField;

    public string Id { get => idField; set => idField = value; }
    public string SeqNo { get => seqNoField; set => seqNoField = value; }
    public string User { get => userField; set => userField = value; }

    [XmlAttribute(Form = System.Xml.Schema.XmlSchemaForm.Qualified, DataType = "integer")]
    public string result { get => resultField; set => resultField = value; }
}

[GeneratedCode("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
[DebuggerStepThrough]
[XmlType(Namespace = "http://www.glory.co.jp/bruebox.xsd")]
public class UpdateDenominationType
{
    private string noField, ncField, dcField, ccField, fvField;
    private string revField, maxField, nfField, neField, cst_typeField;

    [XmlAttribute(Form = System.Xml.Schema.XmlSchemaForm.Qualified, DataType = "integer")]
    public string no { get => noField; set => noField = value; }
    [XmlAttribute(Form = System.Xml.Schema.XmlSchemaForm.Qualified, DataType = "integer")]
    public string nc { get => ncField; set => ncField = value; }
    [XmlAttribute(Form = System.Xml.Schema.XmlSchemaForm.Qualified, DataType = "integer")]
    public string dc { get => dcField; set => dcField = value; }
    [XmlAttribute(Form = System.Xml.Schema.XmlSchemaForm.Qualified)]
    public string cc { get => ccField; set => ccField = value; }
    [XmlAttribute(Form = System.Xml.Schema.XmlSchemaForm.Qualified, DataType = "integer")]
    public string fv { get => fvField; set => fvField = value; }
    [XmlAttribute(Form = System.Xml.Schema.XmlSchemaForm.Qualified, DataType = "integer")]
    public string rev { get => revField; set => revField = value; }
    [XmlAttribute(Form = System.Xml.Schema.XmlSchemaForm.Qualified, DataType = "integer")]
    public string max { get => maxField; set => maxField = value; }
    [XmlAttribute(Form = System.Xml.Schema.XmlSchemaForm.Qualified, DataType = "integer")]
    public string nf { get => nfField; set => nfField = value; }
    [XmlAttribute(Form = System.Xml.Schema.XmlSchemaForm.Qualified, DataType = "integer")]
    public string ne { get => neField; set => neField = value; }
    [XmlAttribute(Form = System.Xml.Schema.XmlSchemaForm.Qualified)]
    public string cst_type { get => cst_typeField; set => cst_typeField = value; }
}

[GeneratedCode("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
[DebuggerStepThrough]
[XmlType(Namespace = "http://www.glory.co.jp/bruebox.xsd")]
public class DeviceCassetteSettingType
{
    private string deviceField;
    private UpdateDenominationType[] acceptField;
    private UpdateDenominationType[] cassetteField;

    public string Device { get => deviceField; set => deviceField = value; }

    [XmlArray(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
    [XmlArrayItem("Denomination", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable = false)]
    public UpdateDenominationType[] Accept { get => acceptField; set => acceptField = value; }

    [XmlArray(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
    [XmlArrayItem("Denomination", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable = false)]
    public UpdateDenominationType[] Cassette { get => cassetteField; set => cassetteField = value; }
}

[GeneratedCode("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
[DebuggerStepThrough]
[XmlType(Namespace = "http://www.glory.co.jp/bruebox.xsd")]
public class UpdateDeviceCassetteSettingRequestType
{
    private string idField;
    private string seqNoField;
    private string sessionIDField;
    private DeviceCassetteSettingType[] deviceCassetteSettingsField;

    public string Id { get => idField; set => idField = value; }
    public string SeqNo { get => seqNoField; set => seqNoField = value; }
    public string SessionID { get => sessionIDField; set => sessionIDField = value; }

    [XmlArray(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
    [XmlArrayItem("DeviceCassetteSetting", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable = false)]
    public DeviceCassetteSettingType[] DeviceCassetteSettings { get => deviceCassetteSettingsField; set => deviceCassetteSettingsField = value; }
}

[GeneratedCode("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
[DebuggerStepThrough]
[XmlType(Namespace = "http://www.glory.co.jp/bruebox.xsd")]
public class RASSpecialAPIResponseType
{
    private string idField;
    private string seqNoField;
    private string userField;
    private SpecialAPIOptionType optionField;
    private CommandType commandField;
    private string resultField;

    public string Id { get => idField; set => idField = value; }
    public string SeqNo { get => seqNoField; set => seqNoField = value; }
    public string User { get => userField; set => userField = value; }

    [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public SpecialAPIOptionType Option { get => optionField; set => optionField = value; }

    [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public CommandType Command { get => commandField; set => commandField = value; }

    [XmlAttribute(Form = System.Xml.Schema.XmlSchemaForm.Qualified, DataType = "integer")]
    public string result { get => resultField; set => resultField = value; }
}

[GeneratedCode("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
[DebuggerStepThrough]
[XmlType(Namespace = "http://www.glory.co.jp/bruebox.xsd")]
public class SpecialAPIOptionType
{
    private string typeField;

    [XmlAttribute(Form = System.Xml.Schema.XmlSchemaForm.Qualified, DataType = "integer")]
    public string type { get => typeField; set => typeField = value; }
}

[GeneratedCode("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
[DebuggerStepThrough]
[XmlType(Namespace = "http://www.glory.co.jp/bruebox.xsd")]
public class CommandType
{
    private string parameterField;
    private string typeField;

    [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public string Parameter { get => parameterField; set => parameterField = value; }

    [XmlAttribute(Form = System.Xml.Schema.XmlSchemaForm.Qualified, DataType = "integer")]
    public string type { get => typeField; set => typeField = value; }
}

[GeneratedCode("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
[DebuggerStepThrough]
[XmlType(Namespace = "http://www.glory.co.jp/bruebox.xsd")]
public class RASSpecialAPIRequestType
{
    private string idField;
    private string seqNoField;
    private string sessionIDField;
    private SpecialAPIOptionType optionField;
    private CommandType commandField;

    public string Id { get => idField; set => idField = value; }
    public string SeqNo { get => seqNoField; set => seqNoField = value; }
    public string SessionID { get => sessionIDField; set => sessionIDField = value; }

    [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public SpecialAPIOptionType Option { get => optionField; set => optionField = value; }

    [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public CommandType Command { get => commandField; set => commandField = value; }
}

[GeneratedCode("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
[DebuggerStepThrough]
[XmlType(Namespace = "http://www.glory.co.jp/bruebox.xsd")]
public class GetLastResponseResponseType
{
    private string idField;
    private string seqNoField;
    private string userField;
    private string lastResponseField;
    private string resultField;

    public string Id { get => idField; set => idField = value; }
    public string SeqNo { get => seqNoField; set => seqNoField = value; }
    public string User { get => userField; set => userField = value; }

    [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public string LastResponse { get => lastResponseField; set => lastResponseField = value; }

    [XmlAttribute(Form = System.Xml.Schema.XmlSchemaForm.Qualified, DataType = "integer")]
    public string result { get => resultField; set => resultField = value; }
}

[GeneratedCode("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
[DebuggerStepThrough]
[XmlType(Namespace = "http://www.glory.co.jp/bruebox.xsd")]
public class GetLastResponseRequestType
{
    private string idField;
    private string seqNoField;
    private string sessionIDField;

    public string Id { get => idField; set => idField = value; }
    public string SeqNo { get => seqNoField; set => seqNoField = value; }
    public string SessionID { get => sessionIDField; set => sessionIDField = value; }
}

[GeneratedCode("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
[DebuggerStepThrough]
[XmlType(Namespace = "http://www.glory.co.jp/bruebox.xsd")]
public class SetRestrictionResponseType
{
    private string idField;
    private string seqNoField;
    private string userField;
    private string resultField;

    public string Id { get => idField; set => idField = value; }
    public string SeqNo { get => seqNoField; set => seqNoField = value; }
    public string User { get => userField; set => userField = value; }

    [XmlAttribute(Form = System.Xml.Schema.XmlSchemaForm.Qualified, DataType = "integer")]
    public string result { get => resultField; set => resultField = value; }
}

[GeneratedCode("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
[DebuggerStepThrough]
[XmlType(Namespace = "http://www.glory.co.jp/bruebox.xsd")]
public class RestrictionType
{
    private string stackerField;

    [XmlAttribute(Form = System.Xml.Schema.XmlSchemaForm.Qualified, DataType = "integer")]
    public string stacker { get => stackerField; set => stackerField = value; }
}

[GeneratedCode("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
[DebuggerStepThrough]
[XmlType(Namespace = "http://www.glory.co.jp/bruebox.xsd")]
public class SetRestrictionRequestType
{
    private string idField;
    private string seqNoField;
    private string sessionIDField;
    private RestrictionType[] restrictionsField;

    public string Id { get => idField; set => idField = value; }
    public string SeqNo { get => seqNoField; set => seqNoField = value; }
    public string SessionID { get => sessionIDField; set => sessionIDField = value; }

    [XmlArray(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
    [XmlArrayItem("Restriction", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable = false)]
    public RestrictionType[] Restrictions { get => restrictionsField; set => restrictionsField = value; }
}

[GeneratedCode("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
[DebuggerStepThrough]
[XmlType(Namespace = "http://www.glory.co.jp/bruebox.xsd")]
public class UpdateSettingFileResponseType
{
    private string idField;
    private string seqNoField;
    private string userField;
    private string resultField;

    public string Id { get => idField; set => idField = value; }
    public string SeqNo { get => seqNoField; set => seqNoField = value; }
    public string User { get => userField; set => userField = value; }

    [XmlAttribute(Form = System.Xml.Schema.XmlSchemaForm.Qualified, DataType = "integer")]
    public string result { get => resultField; set => resultField = value; }
}

[GeneratedCode("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
[DebuggerStepThrough]
[XmlType(Namespace = "http://www.glory.co.jp/bruebox.xsd")]
public class UpdateType
{
    private string updateField;

    [XmlAttribute]
    public string update { get => updateField; set => updateField = value; }
}

[GeneratedCode("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
[DebuggerStepThrough]
[XmlType(Namespace = "http://www.glory.co.jp/bruebox.xsd")]
public class UpdateSettingFileRequestType
{
    private string idField;
    private string seqNoField;
    private string sessionIDField;
    private string filePathField;
    private UpdateType[] updateListField;

    public string Id { get => idField; set => idField = value; }
    public string SeqNo { get => seqNoField; set => seqNoField = value; }
    public string SessionID { get => sessionIDField; set => sessionIDField = value; }

    [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public string FilePath { get => filePathField; set => filePathField = value; }

    [XmlArray(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
    [XmlArrayItem("Update", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable = false)]
    public UpdateType[] UpdateList { get => updateListField; set => updateListField = value; }
}

[GeneratedCode("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
[DebuggerStepThrough]
[XmlType(Namespace = "http://www.glory.co.jp/bruebox.xsd")]
public class SetExchangeRateResponseType
{
    private string idField;
    private string seqNoField;
    private string userField;
    private string resultField;

    public string Id { get => idField; set => idField = value; }
    public string SeqNo { get => seqNoField; set => seqNoField = value; }
    public string User { get => userField; set => userField = value; }

    [XmlAttribute(Form = System.Xml.Schema.XmlSchemaForm.Qualified, DataType = "integer")]
    public string result { get => resultField; set => resultField = value; }
}

[GeneratedCode("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
[DebuggerStepThrough]
[XmlType(Namespace = "http://www.glory.co.jp/bruebox.xsd")]
public class ExchangeRateType
{
    private string rateField;
    private string fromField;
    private string toField;

    [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public string Rate { get => rateField; set => rateField = value; }

    [XmlAttribute(Form = System.Xml.Schema.XmlSchemaForm.Qualified)]
    public string from { get => fromField; set => fromField = value; }

    [XmlAttribute(Form = System.Xml.Schema.XmlSchemaForm.Qualified)]
    public string to { get => toField; set => toField = value; }
}

[GeneratedCode("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
[DebuggerStepThrough]
[XmlType(Namespace = "http://www.glory.co.jp/bruebox.xsd")]
public class SetExchangeRateRequestType
{
    private string idField;
    private string seqNoField;
    private string sessionIDField;
    private ExchangeRateType[] exchangeRateSettingField;

    public string Id { get => idField; set => idField = value; }
    public string SeqNo { get => seqNoField; set => seqNoField = value; }
    public string SessionID { get => sessionIDField; set => sessionIDField = value; }

    [XmlArray(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
    [XmlArrayItem("ExchangeRate", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable = false)]
    public ExchangeRateType[] ExchangeRateSetting { get => exchangeRateSettingField; set => exchangeRateSettingField = value; }
}

[GeneratedCode("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
[DebuggerStepThrough]
[XmlType(Namespace = "http://www.glory.co.jp/bruebox.xsd")]
public class EventOfflineRecoveryResponseType
{
    private string idField;
    private string seqNoField;
    private string userField;
    private string urlField;
    private string resultField;

    public string Id { get => idField; set => idField = value; }
    public string SeqNo { get => seqNoField; set => seqNoField = value; }
    public string User { get => userField; set => userField = value; }
    public string Url { get => urlField; set => urlField = value; }

    [XmlAttribute(Form = System.Xml.Schema.XmlSchemaForm.Qualified, DataType = "integer")]
    public string result { get => resultField; set => resultField = value; }
}

[GeneratedCode("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
[DebuggerStepThrough]
[XmlType(Namespace = "http://www.glory.co.jp/bruebox.xsd")]
public class EventOfflineRecoveryRequestType
{
    private string idField;
    private string seqNoField;
    private string sessionIDField;
    private string urlField;
    private string portField;
    private RequireEventType[] requireEventListField;

    public string Id { get => idField; set => idField = value; }
    public string SeqNo { get => seqNoField; set => seqNoField = value; }
    public string SessionID { get => sessionIDField; set => sessionIDField = value; }
    public string Url { get => urlField; set => urlField = value; }

    [XmlElement(DataType = "integer")]
    public string Port { get => portField; set => portField = value; }

    [XmlArray(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
    [XmlArrayItem("RequireEvent", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable = false)]
    public RequireEventType[] RequireEventList { get => requireEventListField; set => requireEventListField = value; }
}

[GeneratedCode("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
[DebuggerStepThrough]
[XmlType(Namespace = "http://www.glory.co.jp/bruebox.xsd")]
public class RequireEventType
{
    private string eventnoField;

    [XmlAttribute(Form = System.Xml.Schema.XmlSchemaForm.Qualified, DataType = "integer")]
    public string eventno { get => eventnoField; set => eventnoField = value; }
}

[GeneratedCode("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
[DebuggerStepThrough]
[XmlType(Namespace = "http://www.glory.co.jp/bruebox.xsd")]
public class CloseExitCoverResponseType
{
    private string idField;
    private string seqNoField;
    private string userField;
    private string resultField;

    public string Id { get => idField; set => idField = value; }
    public string SeqNo { get => seqNoField; set => seqNoField = value; }
    public string User { get => userField; set => userField = value; }

    [XmlAttribute(Form = System.Xml.Schema.XmlSchemaForm.Qualified, DataType = "integer")]
    public string result { get => resultField; set => resultField = value; }
}

[GeneratedCode("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
[DebuggerStepThrough]
[XmlType(Namespace = "http://www.glory.co.jp/bruebox.xsd")]
public class CloseExitCoverRequestType
{
    private string idField;
    private string seqNoField;
    private string sessionIDField;

    public string Id { get => idField; set => idField = value; }
    public string SeqNo { get => seqNoField; set => seqNoField = value; }
    public string SessionID { get => sessionIDField; set => sessionIDField = value; }
}

[GeneratedCode("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
[DebuggerStepThrough]
[XmlType(Namespace = "http://www.glory.co.jp/bruebox.xsd")]
public class OpenExitCoverResponseType
{
    private string idField;
    private string seqNoField;
    private string userField;
    private string resultField;

    public string Id { get => idField; set => idField = value; }
    public string SeqNo { get => seqNoField; set => seqNoField = value; }
    public string User { get => userField; set => userField = value; }

    [XmlAttribute(Form = System.Xml.Schema.XmlSchemaForm.Qualified, DataType = "integer")]
    public string result { get => resultField; set => resultField = value; }
}

[GeneratedCode("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
[DebuggerStepThrough]
[XmlType(Namespace = "http://www.glory.co.jp/bruebox.xsd")]
public class OpenExitCoverRequestType
{
    private string idField;
    private string seqNoField;
    private string sessionIDField;

    public string Id { get => idField; set => idField = value; }
    public string SeqNo { get => seqNoField; set => seqNoField = value; }
    public string SessionID { get => sessionIDField; set => sessionIDField = value; }
}

[GeneratedCode("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
[DebuggerStepThrough]
[XmlType(Namespace = "http://www.glory.co.jp/bruebox.xsd")]
public class UnLockUnitResponseType
{
    private string idField;
    private string seqNoField;
    private string userField;
    private string resultField;

    public string Id { get => idField; set => idField = value; }
    public string SeqNo { get => seqNoField; set => seqNoField = value; }
    public string User { get => userField; set => userField = value; }

    [XmlAttribute(Form = System.Xml.Schema.XmlSchemaForm.Qualified, DataType = "integer")]
    public string result { get => resultField; set => resultField = value; }
}

[GeneratedCode("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
[DebuggerStepThrough]
[XmlType(Namespace = "http://www.glory.co.jp/bruebox.xsd")]
public class UnLockUnitOptionType
{
    private string typeField;

    [XmlAttribute(Form = System.Xml.Schema.XmlSchemaForm.Qualified, DataType = "integer")]
    public string type { get => typeField; set => typeField = value; }
}
