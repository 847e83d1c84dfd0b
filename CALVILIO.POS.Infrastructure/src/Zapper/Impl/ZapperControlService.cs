/*
 * Keeps the Zapper module's account status current and forwards recorded payments to the control
 * service. ValidateAccountStatus first tries to refresh the saved status online, logging and
 * swallowing any failure. It then checks whatever status is saved, so validation can still pass
 * offline using the last saved status. SendNewPayments takes the operations the repository returns
 * as ready to send and serialises their unsent payments to JSON. It encrypts that text to base64,
 * posts it, and only afterwards marks the operations' payments as sent.
 */
using System;
using System.Linq;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Infrastructure.Configuration;
using CALVILIO.POS.Infrastructure.Crypto;
using CALVILIO.POS.Infrastructure.Licensing;
using CALVILIO.POS.Infrastructure.System;
using IMachineIdGenerator = CALVILIO.POS.Licensing.IMachineIdGenerator;
using CALVILIO.Common.System;
using log4net;
using Newtonsoft.Json;

namespace CALVILIO.POS.Infrastructure.Zapper.Impl
{
    public class ZapperControlService : IZapperControlService
    {
        private readonly ILog log;
        private readonly IObjectPersister<ServerSettings> serverSettingsStore;
        private readonly IMachineIdGenerator machineIdGenerator;
        private readonly IObjectPersister<ResellerSettings> resellerSettingsStore;
        private readonly ICryptoServiceProvider cryptoProvider;
        private readonly IZapperAccountStatusStore zapperStatusStore;
        private readonly IZapperControlAPI api;
        private readonly IZapperOperationRepository repository;

        public ZapperControlService(IObjectPersister<ServerSettings> serverSettingsStore, IMachineIdGenerator machineIdGenerator,
            IObjectPersister<ResellerSettings> resellerSettingsStore, ICryptoServiceProvider cryptoProvider,
            IZapperAccountStatusStore zapperStatusStore, IZapperControlAPI api, ILog log, IZapperOperationRepository repository)
        {
            this.serverSettingsStore = serverSettingsStore;
            this.machineIdGenerator = machineIdGenerator;
            this.resellerSettingsStore = resellerSettingsStore;
            this.cryptoProvider = cryptoProvider;
            this.zapperStatusStore = zapperStatusStore;
            this.api = api;
            this.log = log;
            this.repository = repository;
        }

        /// <summary>
        /// The order matters. The refresh runs first so that a freshly fetched status is the one
        /// checked; if the refresh fails, the previously saved status is checked instead.
        /// </summary>
        public void ValidateAccountStatus()
        {
            TryUpdateAccount();
            ValidateAccount();
        }

        public void SendNewPayments()
        {
            // ToList makes the repository query run once. The same list is used both for the
            // payload and for marking payments as sent.
            var operations = repository.GetOperationsToSend().ToList();
            
            // With nothing to send, no request is made.
            if (!operations.Any())
                return;

            var toSerialize = GetPaymentsToSerialize(operations);
            var content = JsonConvert.SerializeObject(toSerialize);
            var encryptedContent = cryptoProvider.EncryptTextToBase64(content);

            api.SendOperations(encryptedContent);

            // Marking runs only after SendOperations returns. If sending throws, no payment is
            // marked as sent.
            operations.ForEach(op => op.SendAllPayments());
        }

        /// <summary>
        /// Flattens each unsent payment into one record that combines its operation's fields with
        /// the payment's own fields, wrapped as {"payments": [...]}. Already-sent payments are
        /// filtered out, so a partly sent operation contributes only its new payments. Vouchers are
        /// reduced to their total: vouchers of 2.50 and 1.00 give 3.50.
        /// </summary>
        private object GetPaymentsToSerialize(global::System.Collections.Generic.IEnumerable<Domain.Zapper.ZapperOperation> operations)
        {
            return new
            {
                payments = operations.SelectMany(operation =>
                    operation.Payments
                    .Where(x => !x.Sent)
                    .Select(payment => new
                    {
                        merchantId = operation.MerchantId,
                        siteId = operation.SiteId,
                        creationDate = operation.CreationDate,
                        posReference = operation.PosReference,
                        amountDue = operation.InvoiceAmount,
                        customerFullName = payment.CustomerFullName,
                        operationId = payment.Guid,
                        operationDate = payment.CreationDate,
                        paymentId = payment.PaymentId,
                        zapperTransactionId = payment.ZapperId,
                        paid = payment.InvoicePaidAmount,
                        tip = payment.TipAmount,
                        discounts = payment.ZapperDiscountAmount,
                        vouchers = payment.Vouchers.Sum(x => x.Amount)
                    }))
                    .ToArray()
            };
        }

        /// <summary>
        /// Sends the machine ID, merchant ID, site ID and reseller code as encrypted JSON, then
        /// saves the returned Content string as the new status. Any exception is logged and
        /// swallowed. A failure before Save leaves the earlier saved status in place for
        /// ValidateAccount.
        /// </summary>
        private void TryUpdateAccount()
        {
            try {
                var serverSettings = serverSettingsStore.Load();
                var resellerSettings = resellerSettingsStore.Load();

                var account = new 
                    {
                        machineId = machineIdGenerator.Generate(),
                        merchantId = serverSettings.ZapperMerchandId,
                        siteId = serverSettings.ZapperSiteId,
                        resellerCode = resellerSettings.ResellerCode
                    };

                var content = JsonConvert.SerializeObject(account);
                var encryptedContent = cryptoProvider.EncryptTextToBase64(content);

                var zipStatus = api.UpdateAccount(encryptedContent);
                zapperStatusStore.Save(zipStatus);
            }
            catch (Exception e)
            {
                log.Error("No ha sido posible obtener el estado de conexión de Zapper", e);
            }
        }

        /// <summary>
        /// Throws InvalidOperationException at the first failed check. The checks fail on a
        /// disabled status, or on a status date more than 30 days before now (31 days ago fails, 29
        /// days ago passes). They also fail when the current machine ID differs from the one
        /// recorded in the status.
        /// </summary>
        private void ValidateAccount()
        {
            var status = zapperStatusStore.Load();
            if (!status.Enabled)
                throw new InvalidOperationException("El módulo de Zapper ha sido restringido");
            if (status.Date < SystemTime.Now().AddDays(-30))
                throw new InvalidOperationException("El módulo de Zapper no se ha podido validar durante 30 días");
            if (machineIdGenerator.Generate() != status.MachineId)
                throw new InvalidOperationException("No se puede verificar el módulo de Zapper porque el MachineID ha cambiado y no se puede establecer conexión con CALVILIO");
        }
    }
}
