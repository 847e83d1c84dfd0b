/*
 * Links tickets to Zapper payment operations. It returns a QR code per ticket, creating and
 * storing an operation the first time one is requested. It also polls pending operations and
 * attaches their successful payments. Both flows log and swallow exceptions, and GetQrCode returns
 * an empty string on failure.
 */
using CALVILIO.POS.Common;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.POS.Domain.Services;
using CALVILIO.POS.Domain.Zapper;
using log4net;
using System;
using System.Linq;
using CALVILIO.POS.Domain.Ordering;

namespace CALVILIO.POS.Infrastructure.Zapper.Impl
{
    public class ZapperService : IZapperService
    {
        private readonly IZapperOperationRepository repository;
        private readonly IZapperAPI api;
        private readonly ILog log;

        public ZapperService(IZapperOperationRepository repository, IZapperAPI api, ILog log)
        {
            this.repository = repository;
            this.log = log;
            this.api = api;
        }

        /// <summary>
        /// The POS reference is the lookup key, so asking again for the same ticket and net amount
        /// reuses the stored QR without calling the API. A changed amount gives a new reference,
        /// and therefore a new operation and a new QR.
        /// </summary>
        public string GetQrCode(Pos pos, Ticket ticket)
        {
            try
            {
                var posReference = GetPosReference(ticket);
                var operation = repository.GetByPosReference(posReference);

                if (operation != null) 
                    return operation.QrCode;

                var qrCode = api.GetQrCode(invoiceAmount: ticket.Amount.Net, reference: ticket.Id.ToString(), posReference: posReference);
                operation = new ZapperOperation(pos, ticket, api.MerchantId, api.SiteId, posReference, qrCode);
                repository.Add(operation);

                return operation.QrCode;
            }
            catch (Exception e)
            {
                log.Error("No se ha podido obtener el QR de Zapper.", e);
                return String.Empty;
            }
        }
        
        /// <summary>
        /// Joins the ticket ID and the net amount in minor units, each zero-padded to 8 digits. If
        /// Currency.DecimalDigits is 2, ticket 123 with net 12.50 gives "00000123" + "00001250" =
        /// "0000012300001250". The int cast truncates extra decimals, and a value with more than 8
        /// digits makes the string longer.
        /// </summary>
        public static string GetPosReference(Ticket ticket)
        {
            var ticketNumber = ticket.Id;
            var amount = (int)(ticket.Amount.Net*(decimal) Math.Pow(10, Currency.DecimalDigits));

            return string.Concat(ticketNumber.ToString("D8"), amount.ToString("D8"));
        }

        /// <summary>
        /// Makes one status call covering every pending operation's reference. Only operations that
        /// have at least one successful payment in the returned lookup receive AddPayments; the
        /// others are left for a later poll.
        /// </summary>
        public void UpdatePayments()
        {
            try
            {
                var notPaidOperations = repository.GetPendingOperations();
                if (!notPaidOperations.Any()) 
                    return;

                var paymentsByPosReference = api.GetMultipleStatus(notPaidOperations.Select(x => x.PosReference).ToArray());
                foreach (var operation in notPaidOperations.Where(x => paymentsByPosReference.Contains(x.PosReference)))
                {
                    var payments = paymentsByPosReference[operation.PosReference];
                    operation.AddPayments(payments);
                }
            }
            catch (Exception e)
            {
                log.Error("No se ha podido obtener o completar el estado de los pagos de Zapper", e);
            }
        }
    }
}
