/*
 * Turns stored payment methods into PaymentMethodModel items for a master-data export under the
 * PaymentMethods element. GetItemsToExport reads the methods through the current unit of work's
 * session and maps each entity field to its model field. Most values are wrapped with AsFound
 * under a label, so the model marks them as present. DeletionDate goes through AsOptional instead.
 * A method whose required customer type is CustomerType.Null gets NotFound for CustomerTypeId. The
 * export parameters are not read, so the result depends only on the session's data.
 */
namespace CALVILIO.POS.Server.IntegrationServices.Impl
{

    using System.Collections.Generic;
    using System.Linq;
    using Bus.IntegrationServices.DTOs;
    using Domain.Restaurant;
    using Extensions;
    using Infrastructure.NHUtils;
    using Stack.Persistence;


    /// <summary>
    /// Exports every payment method except cash; the importer rejects id 1 as the cash method, so
    /// the two sides agree only if cash keeps that id.
    /// </summary>
    public class PaymentMethodExporter<TDocument> : MasterDataExporter<TDocument, PaymentMethodModel>
    {

        /// <summary>
        /// Passes the writer to the base exporter; the class keeps no state of its own.
        /// </summary>
        public PaymentMethodExporter(IModelWriter<TDocument> writer) : base(writer)
        {
        }

        /// <summary>
        /// The importer uses the same element name, which lets an exported document be read back by
        /// it.
        /// </summary>
        protected override string ElementName => "PaymentMethods";

        /// <summary>
        /// The mapping is deferred by Select, so entities become models only as the caller
        /// enumerates. The strings given to AsFound label each value, and some differ from the
        /// property name: RequiredCustomerTypeId is labelled CustomerTypeId. The last three use
        /// nameof of the entity property, so their labels follow any rename of those properties.
        /// </summary>
        protected override IEnumerable<PaymentMethodModel> GetItemsToExport(ExportMasterDataParamsDTO @params)
        {
            // The cash filter runs in memory after List(), so all methods, deleted ones included,
            // are loaded first.
            return UnitOfWork
                .CurrentSession
                .QueryOver<PaymentMethod>()
                .List()
                .Where(x => x.IsCash == false)
                .Select(method => new PaymentMethodModel
                {
                    Id = method.Id,

                    Name = method.Name,

                    ButtonText = method.Style.Text.AsFound("ButtonText"),
                    Color = method.Style.BackColor.AsFound("Color"),

                    GiveChange = method.GiveChange.AsFound("GiveChange"),
                    IncludeInBalance = method.IncludeInBalance.AsFound("IncludeInBalance"),

                    IncludeTipInBalance = method.IncludeTipInBalance.AsFound("IncludeTipInBalance"),
                    OpenCashDrawer = method.OpenCashDrawer.AsFound("OpenCashDrawer"),
                    RegisterTip = method.RegisterTip.AsFound("RegisterTip"),
                    AllowOverPaid = method.AllowOverPaid.AsFound("AllowOverPaid"),
                    AllowExtraInformation = method.AllowExtraInformation.AsFound("AllowExtraInformation"),

                    DeletionDate = method.DeletionDate.AsOptional("DeletionDate"),

                    IsValidForSale = method.IsValidForSale.AsFound("IsValidForSale"),
                    IsValidForPurchase = method.IsValidForPurchase.AsFound("IsValidForPurchase"),
                    ExtractTipFromCashdrawer = method.ExtractTipFromCashdrawer.AsFound("ExtractTipFromCashdrawer"),

                    Priority = method.Priority.AsFound("Priority"),
                    RequireCustomer = method.RequireCustomer.AsFound("RequireCustomer"),

                    RequiredCustomerTypeId = Equals(method.RequiredCustomerType, CustomerType.Null)
                        ? XOptionalNullable<int>.NotFound("CustomerTypeId")
                        : method.RequiredCustomerType.Id.AsFound("CustomerTypeId"),

                    MaxAllowedPayment = method.MaxAllowedPayment.AsFound("MaxAllowedPayment"),
                    IsValidForPhoneOrder = method.IsValidForPhoneOrder.AsFound(nameof(method.IsValidForPhoneOrder)),

                    IsRefundVoucher = method.IsRefundVoucher.AsFound(nameof(method.IsRefundVoucher)),
                    IsValidForRefund = method.IsValidForRefund.AsFound(nameof(method.IsValidForRefund))
                });
        }
    }
}
