/*
 * Translates SmartMenu payment payloads, one shape for UniversalPay and one for Adyen, into the
 * bus-layer DTOs by copying fields one by one. The results are the UniversalPay and Adyen DTOs
 * that the card-transaction extensions read to build a CardTransactionDTO. The two overloads share
 * no state and can be called in any order. Neither method checks its input, so a null payload
 * fails at the first member access.
 */
using CALVILIO.POS.Bus.Sales.Tickets.DTOs;
using CALVILIO.POS.Server.SmartMenu.DTOs;

namespace CALVILIO.POS.Server.Extensions
{
    /// <summary>
    /// Overload resolution on the payload type picks the provider, so callers use the same method
    /// name for both.
    /// </summary>
    public static class SmartMenuTransactionDataDTOExtensions
    {
        /// <summary>
        /// Maps the incoming SmartMenu UniversalPay payload onto the bus DTO; Params must be
        /// non-null or this throws.
        /// </summary>
        public static UPaySmartMenuTransactionDataDTO ToSmartMenuTransactionDataDTO(this UPayTransactionDataSMDTO data)
        {
            // Values are copied without parsing, trimming or validation. A new Params object is
            // built, so the result never holds the input's nested Params instance.
            return new UPaySmartMenuTransactionDataDTO
            {
                Currency = data.Currency,
                MerchantIdentifier = data.MerchantIdentifier,
                MerchantOperation = data.MerchantOperation,
                PaymentAmount = data.PaymentAmount,
                PaymentChannel = data.PaymentChannel,
                PaymentCode = data.PaymentCode,
                PaymentDate = data.PaymentDate,
                PaymentOperation = data.PaymentOperation,
                Signature = data.Signature,
                Params = new UPaySmartMenuTransactionDataParamsDataDTO
                {
                    AuthorizationCode = data.Params.AuthorizationCode,
                    BankOperation = data.Params.BankOperation,
                    CardCountry = data.Params.CardCountry,
                    CardHolder = data.Params.CardHolder,
                    CardNumber = data.Params.CardNumber,
                    CardToken = data.Params.CardToken,
                    CardType = data.Params.CardType,
                    ExpirationDate = data.Params.ExpirationDate,
                    PaymentSecure = data.Params.PaymentSecure,
                    PaymentSecureReason = data.Params.PaymentSecureReason,
                    Recurrent = data.Params.Recurrent
                }
            };
        }

        /// <summary>
        /// Maps the incoming SmartMenu Adyen payload onto the bus DTO; Amount and AdditionalData
        /// must be non-null or this throws.
        /// </summary>
        public static AdyenSmartMenuTransactionDataDTO ToSmartMenuTransactionDataDTO(this AdyenTransactionDataSMDTO data)
        {
            // EventCode keeps its original case and text, because the later Sale or Refund choice
            // compares it exactly. New Amount and AdditionalData objects are built instead of
            // reusing the input's.
            return new AdyenSmartMenuTransactionDataDTO
            {
                Amount = new AdyenSmartMenuTransactionDataAmountDTO
                {
                    Value = data.Amount.Value,
                    Currency = data.Amount.Currency
                },
                EventCode = data.EventCode,
                EventDate = data.EventDate,
                MerchantAccountCode = data.MerchantAccountCode,
                MerchantReference = data.MerchantReference,
                PspReference = data.PspReference,
                PaymentMethod = data.PaymentMethod,
                Reason = data.Reason,
                Success = data.Success,
                AdditionalData = new AdyenSmartMenyTransactionAdditionalDataDTO
                {
                    CardHolderName = data.AdditionalData.CardHolderName,
                    CardSummary = data.AdditionalData.CardSummary,
                    ExpiryDate = data.AdditionalData.ExpiryDate
                }
            };
        }
    }
}
