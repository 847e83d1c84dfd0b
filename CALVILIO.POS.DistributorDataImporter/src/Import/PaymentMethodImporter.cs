/*
 * Creates or updates payment methods from rows, changing only the fields a row supplies, then
 * checks constraints across all payment methods. Rows are matched to existing methods by name
 * using IsSqlEqualTo, and unmatched names create a method that is saved at once. Cash methods keep
 * five flags whatever the row says. After all rows are processed, the stored methods are reloaded
 * and the import throws if a single-use role is held by more than one method, or if any method
 * extracts tips without registering them.
 */
using CALVILIO.Common.Extensions;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.POS.DistributorDataImporter.Model;
using CALVILIO.Stack.Persistence;
using System;
using System.Linq;

namespace CALVILIO.POS.DistributorDataImporter.Import;

public class PaymentMethodImporter : IImporter
{
    private readonly IPaymentMethodRepository repository;
    private readonly IImageImporter imageImporter;
    private readonly ICustomerTypeRepository customerTypeRepository;

    public PaymentMethodImporter(IPaymentMethodRepository repository, IImageImporter imageImporter, ICustomerTypeRepository customerTypeRepository)
    {
        this.repository = repository;
        this.imageImporter = imageImporter;
        this.customerTypeRepository = customerTypeRepository;
    }

    public void Import(DataToImport data, GlobalProgressTracker tracker)
    {
        // Both lists are loaded once, before the loop.
        var methods = repository.FindAll();
        var customerTypes = customerTypeRepository.FindAll();
        foreach (var row in data.GetPaymentMethods())
        {
            tracker.DescribeCurrentItemInProgress("Forma de pago: {0}", row.Name);

            var method = GetOrCreateMethod(row, methods);
            if (row.HasStyleText) method.Style.Text = row.StyleText;
            if (row.HasColor) method.Style.BackColor = row.Color;
            // The image importer also removes the style's previous image.
            if (row.HasImage) imageImporter.SetImage(method.Style, row.ImageFile);

            // Update assigns only when the nullable has a value, so an empty cell leaves the
            // stored value as it is.
            Update(row.Priority, x => method.Priority = x);
            // For cash methods these five columns are ignored, even when filled.
            if (!method.IsCash)
            {
                Update(row.IsValidForSale, x => method.IsValidForSale = x);
                Update(row.GiveChange, x => method.GiveChange = x);
                Update(row.AllowOverpaid, x => method.AllowOverPaid = x);
                Update(row.IncludeInBalance, x => method.IncludeInBalance = x);
                Update(row.IncludeTipInBalance, x => method.IncludeTipInBalance = x);
            }
            Update(row.IsValidForPurchase, x => method.IsValidForPurchase = x);
            Update(row.OpenCashdrawer, x => method.OpenCashDrawer = x);
            Update(row.RegisterTip, x => method.RegisterTip = x);
            Update(row.ExtractTip, x => method.ExtractTipFromCashdrawer = x);
            Update(row.ExtraInformation, x => method.AllowExtraInformation = x);
            Update(row.RequireCustomer, x => method.RequireCustomer = x);
            Update(row.IsValidForPhoneOrder, x => method.IsValidForPhoneOrder = x);
            Update(row.IsRefundVoucher, x => method.IsRefundVoucher = x);
            Update(row.IsValidForRefund, x => method.IsValidForRefund = x);
            if (row.HasMaxAllowedPayment) method.MaxAllowedPayment = row.MaxAllowedPayment;

            // RequireCustomer is read after this row's updates, so it can come from the row or
            // from a stored value. When it is false, the CustomerType column is ignored.
            if (method.RequireCustomer)
            {
                var customerType = customerTypes.FirstOrDefault(c => c.Name == row.CustomerType && c.DeletionDate == null);
                // The lookup covers only non-deleted types with an exact name. A row with no type
                // keeps the method's current required type.
                if (customerType == null && row.HasCustomerType) throw new ArgumentException("No se pudo encontrar el tipo de cliente '{0}' en la importación de Formas de Pago".F(row.CustomerType));
                if (row.HasCustomerType) method.RequiredCustomerType = customerType;
            }

            // Flushing per row makes pending changes visible to later queries, including the
            // reload in the final check.
            UnitOfWork.CurrentSession.Flush();
        }

        // The check runs after every row has been flushed, so a failure here follows the earlier
        // changes.
        AssertPaymentMethodsAreValid();
    }

    private void AssertPaymentMethodsAreValid()
    {
        // Reloaded so that methods created during this import are included.
        var methods = repository.FindAll();

        // UseCardProcessor, UseAsOnlineReservationPayment and UseAsDeliveryPersonBalance are not
        // set by this importer, so these checks cover their stored values.
        var methodsWithPaymentGateway = methods.Where(x => x.UseCardProcessor).Select(x => x.Name).ToArray();
        if (methodsWithPaymentGateway.Length > 1) throw new ArgumentException("Hay varias formas de pago configuradas para pasarela de pago: {0}".F(string.Join(",", methodsWithPaymentGateway)));

        var methodsWithOnlineReservationsPayment = methods.Where(x => x.UseAsOnlineReservationPayment).Select(x => x.Name).ToArray();
        if (methodsWithOnlineReservationsPayment.Length > 1) throw new ArgumentException("Hay varias formas de pago configuradas para reservas online: {0}".F(string.Join(",", methodsWithOnlineReservationsPayment)));

        methodsWithPaymentGateway = methods.Where(x => x.UseAsDeliveryPersonBalance).Select(x => x.Name).ToArray();
        if (methodsWithPaymentGateway.Length > 1) throw new ArgumentException("Hay varias formas de pago configuradas para recaudación de repartidores: {0}".F(string.Join(",", methodsWithPaymentGateway)));

        var methodsWithRefundVoucher = methods.Where(x => x.IsRefundVoucher).Select(x => x.Name).ToArray();
        if (methodsWithRefundVoucher.Length > 1) throw new ArgumentException("Hay varias formas de pago configuradas para vale devolución: {0}".F(string.Join(",", methodsWithRefundVoucher)));

        // For example, a method with ExtractTip true and RegisterTip false is listed and causes a
        // throw.
        var methodsWithExtractTipButNotRegisterTip = methods.Where(x => !x.RegisterTip && x.ExtractTipFromCashdrawer).Select(x => x.Name).ToArray();
        if (methodsWithExtractTipButNotRegisterTip.Length != 0) throw new ArgumentException("Las formas de pago {0} extraen propina pero no la registran.".F(string.Join(",", methodsWithExtractTipButNotRegisterTip)));
    }

    /// <summary>
    /// The struct constraint makes T? a Nullable&lt;T&gt;, which lets one helper handle every
    /// optional flag or number column.
    /// </summary>
    private void Update<T>(T? maybeValue, Action<T> toUpdate) where T : struct
    {
        if (maybeValue.HasValue) toUpdate(maybeValue.Value);
    }

    private PaymentMethod GetOrCreateMethod(PaymentMethodRow row, System.Collections.Generic.IList<PaymentMethod> methods)
    {
        // The first existing method whose name passes IsSqlEqualTo is returned. Otherwise a new
        // method with the row's name is saved into the current session, so the field updates that
        // follow apply to a persisted entity.
        if (methods.FirstOrDefault(x => x.Name.IsSqlEqualTo(row.Name)) != null) return methods.FirstOrDefault(x => x.Name.IsSqlEqualTo(row.Name));

        var result = new PaymentMethod(row.Name);
        UnitOfWork.CurrentSession.Save(result);
        return result;
    }
}
