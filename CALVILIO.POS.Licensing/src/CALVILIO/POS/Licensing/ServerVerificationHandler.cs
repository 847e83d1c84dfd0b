/*
 * Public-field result types for license activation, revalidation and upgrade, each pairing a
 * success flag with license details and an error message.
 */
namespace CALVILIO.POS.Licensing
{
    #region Results

    /// <summary>
    /// XmlSerializer maps the type to this namespace, which all three result types share.
    /// </summary>
    [System.Xml.Serialization.XmlType(Namespace = "http://www.vendor.example/")]
    public class ActivationResult
    {
        public string ErrorMessage;

        public bool IsActivated;

        public string LicenseDetails;
    }

    [System.Xml.Serialization.XmlType(Namespace = "http://www.vendor.example/")]
    public class RevalidationResult
    {
        public bool IsRevalidated;

        public string LicenseDetails;

        public string ErrorMessage;
    }

    [System.Xml.Serialization.XmlType(Namespace = "http://www.vendor.example/")]
    public class UpgradeResult
    {
        public bool IsUpgraded;

        /// <summary>
        /// An array, so one upgrade result can carry several license detail strings.
        /// </summary>
        public string[] LicensesDetails;

        public string ErrorMessage;
    }

    #endregion
}
