namespace CALVILIO.POS.Licensing
{
    /// <summary>
    /// Names of licensed modules as they appear in licence files.
    /// </summary>
    public static class LicenseModules
    {
        public const string POSLite = "POSLite";
    }
}
