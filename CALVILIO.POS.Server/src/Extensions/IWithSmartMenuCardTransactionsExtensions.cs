/*
 * Turns the card payment data attached to a SmartMenu request into a CardTransactionDTO.
 * GetCardTransaction chooses the provider: UniversalPay data is used if present, then Adyen data,
 * and with neither it returns an empty DTO. Each provider branch copies the request DTO into the
 * infrastructure transaction-data type and serializes that to XML as XmlDetails. It also sets the
 * provider's transaction type and uses a provider-specific reference as the transaction id.
 */
using CALVILIO.POS.Bus.Sales.SmartMenu;
using CALVILIO.POS.Bus.Sales.Tickets.DTOs;
using CALVILIO.POS.Common.Ordering;
using CALVILIO.POS.Infrastructure.CardProcessor.Adyen;
using CALVILIO.POS.Infrastructure.CardProcessor.UniversalPay;
using CALVILIO.POS.Infrastructure.System;

namespace CALVILIO.POS.Server.Extensions
{
    public static class IWithSmartMenuCardTransactionsExtensions
    {
        public static CardTransactionDTO GetCardTransaction(this IWithSmartMenuCardTransactions request)
        {
            // UniversalPay is checked first, so when both kinds of data are set the Adyen data is
            // ignored.
            if (request.UPayTransactionData != null)
                return request.UPayTransactionData.ToCardTransactionDTO();

            if (request.AdyenTransactionData != null)
                return request.AdyenTransactionData.ToCardTransactionDTO();

            // With no card data the result is a default-constructed DTO, not null, so callers
            // cannot test for null to detect the no-card case.
            return new CardTransactionDTO();
        }

        private static CardTransactionDTO ToCardTransactionDTO(this UPaySmartMenuTransactionDataDTO dto)
        {
            // For UniversalPay, PaymentOperation serves as the transaction id, and the complete
            // payment data travels in the XML.
            return new CardTransactionDTO
                {
                    TransactionId = dto.PaymentOperation,
                    XmlDetails = XmlSerializer<UniversalPayTransactionData>.Serialize(dto.ToUniversalPayTransactionData()),
                    TransactionType = CardTransactionType.UniversalPay
                };
        }

        private static CardTransactionDTO ToCardTransactionDTO(this AdyenSmartMenuTransactionDataDTO dto)
        {
            // For Adyen, PspReference serves as the transaction id.
            return new CardTransactionDTO
                {
                    TransactionId = dto.PspReference,
                    XmlDetails = XmlSerializer<AdyenEcommerceTransactionData>.Serialize(dto.ToAdyenTransactionData()),
                    TransactionType = CardTransactionType.Adyen
                };
        }

        /// <summary>
        /// A field-for-field copy. dto.Params is dereferenced, so it must be non-null or a
        /// NullReferenceException is thrown.
        /// </summary>
        private static UniversalPayTransactionData ToUniversalPayTransactionData(this UPaySmartMenuTransactionDataDTO dto)
        {
            return new UniversalPayTransactionData
                {
                    Currency = dto.Currency,
                    MerchantIdentifier = dto.MerchantIdentifier,
                    MerchantOperation = dto.MerchantOperation,
                    PaymentAmount = dto.PaymentAmount,
                    PaymentChannel = dto.PaymentChannel,
                    PaymentCode = dto.PaymentCode,
                    PaymentDate = dto.PaymentDate,
                    PaymentOperation = dto.PaymentOperation,
                    Signature = dto.Signature,
                    Params = new UniversalPayTransactionParamsData
                        {
                            AuthorizationCode = dto.Params.AuthorizationCode,
                            BankOperation = dto.Params.BankOperation,
                            CardCountry = dto.Params.CardCountry,
                            CardHolder = dto.Params.CardHolder,
                            CardNumber = dto.Params.CardNumber,
                            CardToken = dto.Params.CardToken,
                            CardType = dto.Params.CardType,
                            ExpirationDate = dto.Params.ExpirationDate,
                            PaymentSecure = dto.Params.PaymentSecure,
                            PaymentSecureReason = dto.Params.PaymentSecureReason,
                            Recurrent = dto.Params.Recurrent
                        }
                };
        }

        /// <summary>
        /// dto.Amount and dto.AdditionalData are both dereferenced, so both must be non-null.
        /// </summary>
        private static AdyenEcommerceTransactionData ToAdyenTransactionData(this AdyenSmartMenuTransactionDataDTO dto)
        {
            // Only the exact event code "AUTHORISATION" maps to Sale. Any other code, including a
            // different letter case or null, is recorded as Refund.
            return new AdyenEcommerceTransactionData
                {
                    Amount = dto.Amount.Value,
                    Currency = dto.Amount.Currency,
                    EventDate = dto.EventDate,
                    MerchantAccountCode = dto.MerchantAccountCode,
                    Type = dto.EventCode == "AUTHORISATION" ? AdyenTransactionType.Sale : AdyenTransactionType.Refund,
                    MerchantReference = dto.MerchantReference,
                    PspReference = dto.PspReference,
                    Reason = dto.Reason,
                    CardHolderName = dto.AdditionalData.CardHolderName,
                    CardSummary = dto.AdditionalData.CardSummary,
                    ExpiryDate = dto.AdditionalData.ExpiryDate
                };
        }
    }
}
