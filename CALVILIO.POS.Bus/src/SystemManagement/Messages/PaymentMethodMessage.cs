/*
 * Declares the payment-method messages: a list query answered with PaymentMethodInListDTO
 * summaries, create and save pairs built around PaymentMethodForEditionDTO, and a duplicate
 * request that carries an Id. Constructors preset the array and DTO properties declared here so
 * none starts null.
 */
namespace CALVILIO.POS.Bus.SystemManagement.Messages
{
    using CALVILIO.POS.Bus.SystemManagement.DTOs;
    using CALVILIO.POS.Common;

    /// <summary>
    /// Of the payment-method requests, only the list and save requests are marked IsBlocking.
    /// </summary>
    [TypeScriptMessageAttribute(IsBlocking = true)]
    public class GetAllPaymentMethodsRequest : GetAllRequest<PaymentMethodInListDTO>
    {
    }

    [TypeScriptMessageAttribute]
    public class GetAllPaymentMethodsResponse : GetAllResponse<PaymentMethodInListDTO>
    {
        public GetAllPaymentMethodsResponse()
        {
            // Starts as an empty array, so All is never null on a new response.
            All = new PaymentMethodInListDTO[0];
        }

        public override PaymentMethodInListDTO[] All { get; set; }
    }

    [TypeScriptMessageAttribute]
    public class CreatePaymentMethodRequest : CreateRequest<PaymentMethodForEditionDTO>
    {
        public CreatePaymentMethodRequest()
        {
        }
    }

    [TypeScriptMessageAttribute]
    public class CreatePaymentMethodResponse : CreateResponse<PaymentMethodForEditionDTO>
    {
        public CreatePaymentMethodResponse()
        {
            Data = new PaymentMethodForEditionDTO();
        }

        public override PaymentMethodForEditionDTO Data { get; set; }
    }

    [TypeScriptMessageAttribute(IsBlocking = true)]
    public class SavePaymentMethodRequest : SaveRequest<PaymentMethodForEditionDTO>
    {
        public SavePaymentMethodRequest()
        {
            Data = new PaymentMethodForEditionDTO();
        }

        public override PaymentMethodForEditionDTO Data { get; set; }
    }

    [TypeScriptMessageAttribute]
    public class SavePaymentMethodResponse : SaveResponse<PaymentMethodForEditionDTO>
    {
        public SavePaymentMethodResponse()
        {
        }
    }

    [TypeScriptMessageAttribute]
    public class DuplicatePaymentMethodRequest : DuplicateRequest<PaymentMethodForEditionDTO>
    {
        public DuplicatePaymentMethodRequest()
        {
            // Id starts at 0, the value int holds anyway.
            Id = 0;
        }

        public override int Id { get; set; }
    }
}
