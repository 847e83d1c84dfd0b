namespace CALVILIO.POS.NativeBridge.BruebarModified
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.glory.co.jp/bruebox.xsd")]
    public class ReturnCashRequestType {
        
        private string idField;
        
        private string seqNoField;
        
        private string sessionIDField;
        
        private ReturnCashOptionType optionField;
        
        public string Id {
            get {
                return this.idField;
            }
            set {
                this.idField = value;
            }
        }
        
        public string SeqNo {
            get {
                return this.seqNoField;
            }
            set {
                this.seqNoField = value;
            }
        }
        
        public string SessionID {
            get {
                return this.sessionIDField;
            }
            set {
                this.sessionIDField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public ReturnCashOptionType Option {
            get {
                return this.optionField;
            }
            set {
                this.optionField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.glory.co.jp/bruebox.xsd")]
    public class RefreshSalesTotalResponseType {
        
        private string idField;
        
        private string seqNoField;
        
        private string userField;
        
        private string resultField;
        
        public string Id {
            get {
                return this.idField;
            }
            set {
                this.idField = value;
            }
        }
        
        public string SeqNo {
            get {
                return this.seqNoField;
            }
            set {
                this.seqNoField = value;
            }
        }
        
        public string User {
            get {
                return this.userField;
            }
            set {
                this.userField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute(Form=System.Xml.Schema.XmlSchemaForm.Qualified, DataType="integer")]
        public string result {
            get {
                return this.resultField;
            }
            set {
                this.resultField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.glory.co.jp/bruebox.xsd")]
    public class RefreshSalesTotalRequestType {
        
        private string idField;
        
        private string seqNoField;
        
        private string sessionIDField;
        
        private string amountField;
        
        public string Id {
            get {
                return this.idField;
            }
            set {
                this.idField = value;
            }
        }
        
        public string SeqNo {
            get {
                return this.seqNoField;
            }
            set {
                this.seqNoField = value;
            }
        }
        
        public string SessionID {
            get {
                return this.sessionIDField;
            }
            set {
                this.sessionIDField = value;
            }
        }
        
        public string Amount {
            get {
                return this.amountField;
            }
            set {
                this.amountField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.glory.co.jp/bruebox.xsd")]
    public class UpdateManualDepositTotalResponseType {
        
        private string idField;
        
        private string seqNoField;
        
        private string userField;
        
        private string resultField;
        
        public string Id {
            get {
                return this.idField;
            }
            set {
                this.idField = value;
            }
        }
        
        public string SeqNo {
            get {
                return this.seqNoField;
            }
            set {
                this.seqNoField = value;
            }
        }
        
        public string User {
            get {
                return this.userField;
            }
            set {
                this.userField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute(Form=System.Xml.Schema.XmlSchemaForm.Qualified, DataType="integer")]
        public string result {
            get {
                return this.resultField;
            }
            set {
                this.resultField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.glory.co.jp/bruebox.xsd")]
    public class ForeignAmountType {
        
        private string amountField;
        
        private string ccField;
        
        public string Amount {
            get {
                return this.amountField;
            }
            set {
                this.amountField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute(Form=System.Xml.Schema.XmlSchemaForm.Qualified)]
        public string cc {
            get {
                return this.ccField;
            }
            set {
                this.ccField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.glory.co.jp/bruebox.xsd")]
    public class UpdateManualDepositTotalRequestType {
        
        private string idField;
        
        private string seqNoField;
        
        private string sessionIDField;
        
        private string amountField;
        
        private CurrencyType[] depositCurrencyField;
        
        private ForeignAmountType foreignAmountField;
        
        public string Id {
            get {
                return this.idField;
            }
            set {
                this.idField = value;
            }
        }
        
        public string SeqNo {
            get {
                return this.seqNoField;
            }
            set {
                this.seqNoField = value;
            }
        }
        
        public string SessionID {
            get {
                return this.sessionIDField;
            }
            set {
                this.sessionIDField = value;
            }
        }
        
        public string Amount {
            get {
                return this.amountField;
            }
            set {
                this.amountField = value;
            }
        }
        
        [System.Xml.Serialization.XmlArrayAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        [System.Xml.Serialization.XmlArrayItemAttribute("Currency", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=false)]
        public CurrencyType[] DepositCurrency {
            get {
                return this.depositCurrencyField;
            }
            set {
                this.depositCurrencyField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public ForeignAmountType ForeignAmount {
            get {
                return this.foreignAmountField;
            }
            set {
                this.foreignAmountField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.glory.co.jp/bruebox.xsd")]
    public class StartLogreadResponseType {
        
        private string idField;
        
        private string seqNoField;
        
        private string userField;
        
        private string resultField;
        
        public string Id {
            get {
                return this.idField;
            }
            set {
                this.idField = value;
            }
        }
        
        public string SeqNo {
            get {
                return this.seqNoField;
            }
            set {
                this.seqNoField = value;
            }
        }
        
        public string User {
            get {
                return this.userField;
            }
            set {
                this.userField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute(Form=System.Xml.Schema.XmlSchemaForm.Qualified, DataType="integer")]
        public string result {
            get {
                return this.resultField;
            }
            set {
                this.resultField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.glory.co.jp/bruebox.xsd")]
    public class StartLogreadRequestType {
        
        private string idField;
        
        private string seqNoField;
        
        private string sessionIDField;
        
        public string Id {
            get {
                return this.idField;
            }
            set {
                this.idField = value;
            }
        }
        
        public string SeqNo {
            get {
                return this.seqNoField;
            }
            set {
                this.seqNoField = value;
            }
        }
        
        public string SessionID {
            get {
                return this.sessionIDField;
            }
            set {
                this.sessionIDField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.glory.co.jp/bruebox.xsd")]
    public class StartDownloadResponseType {
        
        private string idField;
        
        private string seqNoField;
        
        private string userField;
        
        private string resultField;
        
        public string Id {
            get {
                return this.idField;
            }
            set {
                this.idField = value;
            }
        }
        
        public string SeqNo {
            get {
                return this.seqNoField;
            }
            set {
                this.seqNoField = value;
            }
        }
        
        public string User {
            get {
                return this.userField;
            }
            set {
                this.userField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute(Form=System.Xml.Schema.XmlSchemaForm.Qualified, DataType="integer")]
        public string result {
            get {
                return this.resultField;
            }
            set {
                this.resultField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.glory.co.jp/bruebox.xsd")]
    public class StartDownloadRequestType {
        
        private string idField;
        
        private string seqNoField;
        
        private string sessionIDField;
        
        public string Id {
            get {
                return this.idField;
            }
            set {
                this.idField = value;
            }
        }
        
        public string SeqNo {
            get {
                return this.seqNoField;
            }
            set {
                this.seqNoField = value;
            }
        }
        
        public string SessionID {
            get {
                return this.sessionIDField;
            }
            set {
                this.sessionIDField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.glory.co.jp/bruebox.xsd")]
    public class RCW50RomVerType {
        
        private string mAIN_TOTAL_VERSIONField;
        
        private string mAIN_FW_VERSIONField;
        
        private string mAIN_FPGA_VERSIONField;
        
        private string rECOGNITION_UNIT_VERSIONField;
        
        private string rECOGNITION_UNIT_TEMPLATE_NATION_CODEField;
        
        private string rECOGNITION_UNIT_TEMPLATE_VERSIONField;
        
        private string dEVICE_SERIAL_NUMBERField;
        
        public string MAIN_TOTAL_VERSION {
            get {
                return this.mAIN_TOTAL_VERSIONField;
            }
            set {
                this.mAIN_TOTAL_VERSIONField = value;
            }
        }
        
        public string MAIN_FW_VERSION {
            get {
                return this.mAIN_FW_VERSIONField;
            }
            set {
                this.mAIN_FW_VERSIONField = value;
            }
        }
        
        public string MAIN_FPGA_VERSION {
            get {
                return this.mAIN_FPGA_VERSIONField;
            }
            set {
                this.mAIN_FPGA_VERSIONField = value;
            }
        }
        
        public string RECOGNITION_UNIT_VERSION {
            get {
                return this.rECOGNITION_UNIT_VERSIONField;
            }
            set {
                this.rECOGNITION_UNIT_VERSIONField = value;
            }
        }
        
        public string RECOGNITION_UNIT_TEMPLATE_NATION_CODE {
            get {
                return this.rECOGNITION_UNIT_TEMPLATE_NATION_CODEField;
            }
            set {
                this.rECOGNITION_UNIT_TEMPLATE_NATION_CODEField = value;
            }
        }
        
        public string RECOGNITION_UNIT_TEMPLATE_VERSION {
            get {
                return this.rECOGNITION_UNIT_TEMPLATE_VERSIONField;
            }
            set {
                this.rECOGNITION_UNIT_TEMPLATE_VERSIONField = value;
            }
        }
        
        public string DEVICE_SERIAL_NUMBER {
            get {
                return this.dEVICE_SERIAL_NUMBERField;
            }
            set {
                this.dEVICE_SERIAL_NUMBERField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.glory.co.jp/bruebox.xsd")]
    public class RBW50RomVerType {
        
        private string mAIN_TOTAL_VERSIONField;
        
        private string mAIN_FW_VERSIONField;
        
        private string mAIN_FPGA_VERSIONField;
        
        private string bV_TOTAL_VERSION1Field;
        
        private string bV_TOTAL_VERSION2_NATION_CODEField;
        
        private string bV_TOTAL_VERSION2_DETAIL_INFField;
        
        private string bV_TOTAL_VERSION2_TEMPLATEField;
        
        private string bV_MAIN_CPU_IPL_VERSIONField;
        
        private string bV_UNIT_IDField;
        
        private string bV_UNIT_TOTAL_VERSIONField;
        
        private string bV_UNIT_FUNCTION_VERSIONField;
        
        private string bV_TEMPLATE_LOGICAL_VERSIONField;
        
        private string bV_MODEL_CODEField;
        
        private string dEVICE_SERIAL_NUMBERField;
        
        private string hARDWARE_REVISIONField;
        
        public string MAIN_TOTAL_VERSION {
            get {
                return this.mAIN_TOTAL_VERSIONField;
            }
            set {
                this.mAIN_TOTAL_VERSIONField = value;
            }
        }
        
        public string MAIN_FW_VERSION {
            get {
                return this.mAIN_FW_VERSIONField;
            }
            set {
                this.mAIN_FW_VERSIONField = value;
            }
        }
        
        public string MAIN_FPGA_VERSION {
            get {
                return this.mAIN_FPGA_VERSIONField;
            }
            set {
                this.mAIN_FPGA_VERSIONField = value;
            }
        }
        
        public string BV_TOTAL_VERSION1 {
            get {
                return this.bV_TOTAL_VERSION1Field;
            }
            set {
                this.bV_TOTAL_VERSION1Field = value;
            }
        }
        
        public string BV_TOTAL_VERSION2_NATION_CODE {
            get {
                return this.bV_TOTAL_VERSION2_NATION_CODEField;
            }
            set {
                this.bV_TOTAL_VERSION2_NATION_CODEField = value;
            }
        }
        
        public string BV_TOTAL_VERSION2_DETAIL_INF {
            get {
                return this.bV_TOTAL_VERSION2_DETAIL_INFField;
            }
            set {
                this.bV_TOTAL_VERSION2_DETAIL_INFField = value;
            }
        }
        
        public string BV_TOTAL_VERSION2_TEMPLATE {
            get {
                return this.bV_TOTAL_VERSION2_TEMPLATEField;
            }
            set {
                this.bV_TOTAL_VERSION2_TEMPLATEField = value;
            }
        }
        
        public string BV_MAIN_CPU_IPL_VERSION {
            get {
                return this.bV_MAIN_CPU_IPL_VERSIONField;
            }
            set {
                this.bV_MAIN_CPU_IPL_VERSIONField = value;
            }
        }
        
        public string BV_UNIT_ID {
            get {
                return this.bV_UNIT_IDField;
            }
            set {
                this.bV_UNIT_IDField = value;
            }
        }
        
        public string BV_UNIT_TOTAL_VERSION {
            get {
                return this.bV_UNIT_TOTAL_VERSIONField;
            }
            set {
                this.bV_UNIT_TOTAL_VERSIONField = value;
            }
        }
        
        public string BV_UNIT_FUNCTION_VERSION {
            get {
                return this.bV_UNIT_FUNCTION_VERSIONField;
            }
            set {
                this.bV_UNIT_FUNCTION_VERSIONField = value;
            }
        }
        
        public string BV_TEMPLATE_LOGICAL_VERSION {
            get {
                return this.bV_TEMPLATE_LOGICAL_VERSIONField;
            }
            set {
                this.bV_TEMPLATE_LOGICAL_VERSIONField = value;
            }
        }
        
        public string BV_MODEL_CODE {
            get {
                return this.bV_MODEL_CODEField;
            }
            set {
                this.bV_MODEL_CODEField = value;
            }
        }
        
        public string DEVICE_SERIAL_NUMBER {
            get {
                return this.dEVICE_SERIAL_NUMBERField;
            }
            set {
                this.dEVICE_SERIAL_NUMBERField = value;
            }
        }
        
        public string HARDWARE_REVISION {
            get {
                return this.hARDWARE_REVISIONField;
            }
            set {
                this.hARDWARE_REVISIONField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.glory.co.jp/bruebox.xsd")]
    public class RCW100RomVerType {
        
        private string cV_APField;
        
        private string cV_COUNTRYField;
        
        private string mAIN_APField;
        
        private string sPEC_INFOField;
        
        public string CV_AP {
            get {
                return this.cV_APField;
            }
            set {
                this.cV_APField = value;
            }
        }
        
        public string CV_COUNTRY {
            get {
                return this.cV_COUNTRYField;
            }
            set {
                this.cV_COUNTRYField = value;
            }
        }
        
        public string MAIN_AP {
            get {
                return this.mAIN_APField;
            }
            set {
                this.mAIN_APField = value;
            }
        }
        
        public string SPEC_INFO {
            get {
                return this.sPEC_INFOField;
            }
            set {
                this.sPEC_INFOField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.glory.co.jp/bruebox.xsd")]
    public class RBW150RomVerType {
        
        private string uP_TOTAL_VERSIONField;
        
        private string uP_FW_VERSIONField;
        
        private string uP_CPLD_VERSIONField;
        
        private string uP_FPGA_VERSIONField;
        
        private string lOW_TOTAL_VERSIONField;
        
        private string lOW_FW_VERSIONField;
        
        private string lOW_CPLD_VERSIONField;
        
        private string lOW_FPGA_VERSIONField;
        
        private string bV_TOTAL_VERSION1Field;
        
        private string bV_TOTAL_VERSION2_NATION_CODEField;
        
        private string bV_TOTAL_VERSION2_DETAIL_INFField;
        
        private string bV_TOTAL_VERSION2_TEMPLATEField;
        
        private string bV_MAIN_CPU_IPL_VERSIONField;
        
        private string bV_UNIT_IDField;
        
        private string bV_UNIT_TOTAL_VERSIONField;
        
        private string bV_UNIT_FUNCTION_VERSIONField;
        
        private string bV_TEMPLATE_LOGICAL_VERSIONField;
        
        private string bV_MODEL_CODEField;
        
        public string UP_TOTAL_VERSION {
            get {
                return this.uP_TOTAL_VERSIONField;
            }
            set {
                this.uP_TOTAL_VERSIONField = value;
            }
        }
        
        public string UP_FW_VERSION {
            get {
                return this.uP_FW_VERSIONField;
            }
            set {
                this.uP_FW_VERSIONField = value;
            }
        }
        
        public string UP_CPLD_VERSION {
            get {
                return this.uP_CPLD_VERSIONField;
            }
            set {
                this.uP_CPLD_VERSIONField = value;
            }
        }
        
        public string UP_FPGA_VERSION {
            get {
                return this.uP_FPGA_VERSIONField;
            }
            set {
                this.uP_FPGA_VERSIONField = value;
            }
        }
        
        public string LOW_TOTAL_VERSION {
            get {
                return this.lOW_TOTAL_VERSIONField;
            }
            set {
                this.lOW_TOTAL_VERSIONField = value;
            }
        }
        
        public string LOW_FW_VERSION {
            get {
                return this.lOW_FW_VERSIONField;
            }
            set {
                this.lOW_FW_VERSIONField = value;
            }
        }
        
        public string LOW_CPLD_VERSION {
            get {
                return this.lOW_CPLD_VERSIONField;
            }
            set {
                this.lOW_CPLD_VERSIONField = value;
            }
        }
        
        public string LOW_FPGA_VERSION {
            get {
                return this.lOW_FPGA_VERSIONField;
            }
            set {
                this.lOW_FPGA_VERSIONField = value;
            }
        }
        
        public string BV_TOTAL_VERSION1 {
            get {
                return this.bV_TOTAL_VERSION1Field;
            }
            set {
                this.bV_TOTAL_VERSION1Field = value;
            }
        }
        
        public string BV_TOTAL_VERSION2_NATION_CODE {
            get {
                return this.bV_TOTAL_VERSION2_NATION_CODEField;
            }
            set {
                this.bV_TOTAL_VERSION2_NATION_CODEField = value;
            }
        }
        
        public string BV_TOTAL_VERSION2_DETAIL_INF {
            get {
                return this.bV_TOTAL_VERSION2_DETAIL_INFField;
            }
            set {
                this.bV_TOTAL_VERSION2_DETAIL_INFField = value;
            }
        }
        
        public string BV_TOTAL_VERSION2_TEMPLATE {
            get {
                return this.bV_TOTAL_VERSION2_TEMPLATEField;
            }
            set {
                this.bV_TOTAL_VERSION2_TEMPLATEField = value;
            }
        }
        
        public string BV_MAIN_CPU_IPL_VERSION {
            get {
                return this.bV_MAIN_CPU_IPL_VERSIONField;
            }
            set {
                this.bV_MAIN_CPU_IPL_VERSIONField = value;
            }
        }
        
        public string BV_UNIT_ID {
            get {
                return this.bV_UNIT_IDField;
            }
            set {
                this.bV_UNIT_IDField = value;
            }
        }
        
        public string BV_UNIT_TOTAL_VERSION {
            get {
                return this.bV_UNIT_TOTAL_VERSIONField;
            }
            set {
                this.bV_UNIT_TOTAL_VERSIONField = value;
            }
        }
        
        public string BV_UNIT_FUNCTION_VERSION {
            get {
                return this.bV_UNIT_FUNCTION_VERSIONField;
            }
            set {
                this.bV_UNIT_FUNCTION_VERSIONField = value;
            }
        }
        
        public string BV_TEMPLATE_LOGICAL_VERSION {
            get {
                return this.bV_TEMPLATE_LOGICAL_VERSIONField;
            }
            set {
                this.bV_TEMPLATE_LOGICAL_VERSIONField = value;
            }
        }
        
        public string BV_MODEL_CODE {
            get {
                return this.bV_MODEL_CODEField;
            }
            set {
                this.bV_MODEL_CODEField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.glory.co.jp/bruebox.xsd")]
    public class RBW100HVE200RomVerType {
        
        private string bV_GENERAL1Field;
        
        private string bV_GENERAL2Field;
        
        private string iPLField;
        
        private string bV_APField;
        
        private string bV_SNAPField;
        
        private string fPGAField;
        
        private string bV_PARAM1Field;
        
        private string bV_PARAM2Field;
        
        private string bV_SETTINGVALUEField;
        
        private string uN_OPALL1Field;
        
        private string uN_OPALL2Field;
        
        private string uN_GENERALField;
        
        private string uN_FUNCField;
        
        private string uN_CCField;
        
        private string uN_CMBField;
        
        private string mAIN_APField;
        
        private string cOLLECT_SERIALField;
        
        private string sPEC_INFOField;
        
        public string BV_GENERAL1 {
            get {
                return this.bV_GENERAL1Field;
            }
            set {
                this.bV_GENERAL1Field = value;
            }
        }
        
        public string BV_GENERAL2 {
            get {
                return this.bV_GENERAL2Field;
            }
            set {
                this.bV_GENERAL2Field = value;
            }
        }
        
        public string IPL {
            get {
                return this.iPLField;
            }
            set {
                this.iPLField = value;
            }
        }
        
        public string BV_AP {
            get {
                return this.bV_APField;
            }
            set {
                this.bV_APField = value;
            }
        }
        
        public string BV_SNAP {
            get {
                return this.bV_SNAPField;
            }
            set {
                this.bV_SNAPField = value;
            }
        }
        
        public string FPGA {
            get {
                return this.fPGAField;
            }
            set {
                this.fPGAField = value;
            }
        }
        
        public string BV_PARAM1 {
            get {
                return this.bV_PARAM1Field;
            }
            set {
                this.bV_PARAM1Field = value;
            }
        }
        
        public string BV_PARAM2 {
            get {
                return this.bV_PARAM2Field;
            }
            set {
                this.bV_PARAM2Field = value;
            }
        }
        
        public string BV_SETTINGVALUE {
            get {
                return this.bV_SETTINGVALUEField;
            }
            set {
                this.bV_SETTINGVALUEField = value;
            }
        }
        
        public string UN_OPALL1 {
            get {
                return this.uN_OPALL1Field;
            }
            set {
                this.uN_OPALL1Field = value;
            }
        }
        
        public string UN_OPALL2 {
            get {
                return this.uN_OPALL2Field;
            }
            set {
                this.uN_OPALL2Field = value;
            }
        }
        
        public string UN_GENERAL {
            get {
                return this.uN_GENERALField;
            }
            set {
                this.uN_GENERALField = value;
            }
        }
        
        public string UN_FUNC {
            get {
                return this.uN_FUNCField;
            }
            set {
                this.uN_FUNCField = value;
            }
        }
        
        public string UN_CC {
            get {
                return this.uN_CCField;
            }
            set {
                this.uN_CCField = value;
            }
        }
        
        public string UN_CMB {
            get {
                return this.uN_CMBField;
            }
            set {
                this.uN_CMBField = value;
            }
        }
        
        public string MAIN_AP {
            get {
                return this.mAIN_APField;
            }
            set {
                this.mAIN_APField = value;
            }
        }
        
        public string COLLECT_SERIAL {
            get {
                return this.cOLLECT_SERIALField;
            }
            set {
                this.cOLLECT_SERIALField = value;
            }
        }
        
        public string SPEC_INFO {
            get {
                return this.sPEC_INFOField;
            }
            set {
                this.sPEC_INFOField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.glory.co.jp/bruebox.xsd")]
    public class RBW100RomVerType {
        
        private string bV_GENERAL1Field;
        
        private string bV_GENERAL2Field;
        
        private string iPLField;
        
        private string bV_DLField;
        
        private string bV_APField;
        
        private string bV_PARAM1Field;
        
        private string bV_PARAM2Field;
        
        private string bV_FORMATField;
        
        private string pLD1Field;
        
        private string fPGA1Field;
        
        private string pLD2Field;
        
        private string fPGA2Field;
        
        private string uN_GENERALField;
        
        private string uN_FUNCField;
        
        private string uN_SERIALField;
        
        private string uN_CCField;
        
        private string uN_CMBField;
        
        private string mAIN_APField;
        
        private string cOLLECT_SERIALField;
        
        private string sPEC_INFOField;
        
        public string BV_GENERAL1 {
            get {
                return this.bV_GENERAL1Field;
            }
            set {
                this.bV_GENERAL1Field = value;
            }
        }
        
        public string BV_GENERAL2 {
            get {
                return this.bV_GENERAL2Field;
            }
            set {
                this.bV_GENERAL2Field = value;
            }
        }
        
        public string IPL {
            get {
                return this.iPLField;
            }
            set {
                this.iPLField = value;
            }
        }
        
        public string BV_DL {
            get {
                return this.bV_DLField;
            }
            set {
                this.bV_DLField = value;
            }
        }
        
        public string BV_AP {
            get {
                return this.bV_APField;
            }
            set {
                this.bV_APField = value;
            }
        }
        
        public string BV_PARAM1 {
            get {
                return this.bV_PARAM1Field;
            }
            set {
                this.bV_PARAM1Field = value;
            }
        }
        
        public string BV_PARAM2 {
            get {
                return this.bV_PARAM2Field;
            }
            set {
                this.bV_PARAM2Field = value;
            }
        }
        
        public string BV_FORMAT {
            get {
                return this.bV_FORMATField;
            }
            set {
                this.bV_FORMATField = value;
            }
        }
        
        public string PLD1 {
            get {
                return this.pLD1Field;
            }
            set {
                this.pLD1Field = value;
            }
        }
        
        public string FPGA1 {
            get {
                return this.fPGA1Field;
            }
            set {
                this.fPGA1Field = value;
            }
        }
        
        public string PLD2 {
            get {
                return this.pLD2Field;
            }
            set {
                this.pLD2Field = value;
            }
        }
        
        public string FPGA2 {
            get {
                return this.fPGA2Field;
            }
            set {
                this.fPGA2Field = value;
            }
        }
        
        public string UN_GENERAL {
            get {
                return this.uN_GENERALField;
            }
            set {
                this.uN_GENERALField = value;
            }
        }
        
        public string UN_FUNC {
            get {
                return this.uN_FUNCField;
            }
            set {
                this.uN_FUNCField = value;
            }
        }
        
        public string UN_SERIAL {
            get {
                return this.uN_SERIALField;
            }
            set {
                this.uN_SERIALField = value;
            }
        }
        
        public string UN_CC {
            get {
                return this.uN_CCField;
            }
            set {
                this.uN_CCField = value;
            }
        }
        
        public string UN_CMB {
            get {
                return this.uN_CMBField;
            }
            set {
                this.uN_CMBField = value;
            }
        }
        
        public string MAIN_AP {
            get {
                return this.mAIN_APField;
            }
            set {
                this.mAIN_APField = value;
            }
        }
        
        public string COLLECT_SERIAL {
            get {
                return this.cOLLECT_SERIALField;
            }
            set {
                this.cOLLECT_SERIALField = value;
            }
        }
        
        public string SPEC_INFO {
            get {
                return this.sPEC_INFOField;
            }
            set {
                this.sPEC_INFOField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.glory.co.jp/bruebox.xsd")]
    public class RBG200RomVerType {
        
        private string upperUnitField;
        
        private string bVUnitField;
        
        private string iFBoardField;
        
        private string lowerUnitField;
        
        public string UpperUnit {
            get {
                return this.upperUnitField;
            }
            set {
                this.upperUnitField = value;
            }
        }
        
        public string BVUnit {
            get {
                return this.bVUnitField;
            }
            set {
                this.bVUnitField = value;
            }
        }
        
        public string IFBoard {
            get {
                return this.iFBoardField;
            }
            set {
                this.iFBoardField = value;
            }
        }
        
        public string LowerUnit {
            get {
                return this.lowerUnitField;
            }
            set {
                this.lowerUnitField = value;
            }
        }
    }
}
