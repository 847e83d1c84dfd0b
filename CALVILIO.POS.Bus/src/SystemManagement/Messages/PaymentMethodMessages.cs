/*
 * Request and response messages for payment methods, covering duplicate results, deletion, editing
 * and validation. Each class derives from a generic base in the common layer, typed to either the
 * in-list DTO or the edition DTO. Classes that override a payload member fill it in their
 * constructor, so a newly built message holds an empty DTO there rather than null. Delete and
 * validate requests carry IsBlocking = true, and the rest use the attribute with no arguments.
 */
using CALVILIO.POS.Common;
using CALVILIO.POS.Bus.SystemManagement.DTOs;

namespace CALVILIO.POS.Bus.SystemManagement.Messages;

[TypeScriptMessage]
public class DuplicatePaymentMethodResponse : DuplicateResponse<PaymentMethodForEditionDTO>
{
    public DuplicatePaymentMethodResponse()
    {
        Data = new PaymentMethodForEditionDTO();
    }

    public override PaymentMethodForEditionDTO Data { get; set; }
}

[TypeScriptMessage(IsBlocking = true)]
public class DeletePaymentMethodRequest : DeleteRequest<PaymentMethodInListDTO>
{
    public DeletePaymentMethodRequest()
    {
        // Zero is also the default for int, so a request built without an Id refers to id 0 until
        // a caller sets it.
        Id = 0;
    }

    public override int Id { get; set; }
}

[TypeScriptMessage]
public class DeletePaymentMethodResponse : DeleteResponse<PaymentMethodInListDTO>
{
    public DeletePaymentMethodResponse()
    {
    }
}

[TypeScriptMessage]
public class EditPaymentMethodRequest : EditRequest<PaymentMethodForEditionDTO>
{
    public EditPaymentMethodRequest()
    {
        Id = 0;
    }

    public override int Id { get; set; }
}

[TypeScriptMessage]
public class EditPaymentMethodResponse : EditResponse<PaymentMethodForEditionDTO>
{
    public EditPaymentMethodResponse()
    {
        Data = new PaymentMethodForEditionDTO();
    }

    public override PaymentMethodForEditionDTO Data { get; set; }
}

[TypeScriptMessage(IsBlocking = true)]
public class ValidatePaymentMethodRequest : ValidateRequest<PaymentMethodForEditionDTO>
{
    public ValidatePaymentMethodRequest()
    {
        Data = new PaymentMethodForEditionDTO();
    }

    public override PaymentMethodForEditionDTO Data { get; set; }
}

[TypeScriptMessage]
public class ValidatePaymentMethodResponse : ValidateResponse<PaymentMethodForEditionDTO>
{
    public ValidatePaymentMethodResponse()
    {
        Notification = new NotificationDTO();
    }

    public override NotificationDTO Notification { get; set; }
}
