/*
 * Defines XML-serializable results for maintenance calls: a sync version, the support-contract and
 * upgrade state, and an upgrade download with a success flag and error text.
 */
using System.Xml.Serialization;

namespace CALVILIO.POS.Infrastructure.Proxies
{
    [global::System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.calvilio.es/")]
    public class SyncStatusResult
    {
       public string NewVersion;
    }

    [global::System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.calvilio.es/")]
    public class GetStateResult
    {
       public bool IsSupportContractActive;
       public string SupportContractExpirationReason;
       public string UpgradeChangeLogContent;
       public string UpgradeVersion;
       public bool IsUpgradeAvailable;
    }

    [global::System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.calvilio.es/")]
    public class GetUpgradeResult
    {
        public bool IsSuccess;
	      /// <summary>
	      /// The payload travels as base64 text in the XML and is read back as raw bytes.
	      /// </summary>
	      [global::System.Xml.Serialization.XmlElementAttribute(DataType = "base64Binary")]
	      public byte[] Upgrade;
        public string ErrorMessage;
    }
}
