/*
 * Points to one purchase order line by series, number and line index.
 */
namespace CALVILIO.POS.Server.IntegrationServices.Impl
{
    public class PurchaseOrderLineReferenceModel
    {
        public string Serie { get; set; }
        public int Number { get; set; }
        public int LineIndex { get; set; }
    }
} // namespace CALVILIO.POS.Server.IntegrationServices.Impl
