/*
 * Carries a card processor's error code and description alongside the usual exception message.
 * ToString puts a bracketed, localized line built from all three (through the extension method
 * below) before the standard exception text.
 */
namespace CALVILIO.POS.Infrastructure.CardProcessor;

using global::System;

using CALVILIO.POS.Common.Localization;

public class CardProcessorException : Exception
{
    public string ErrorCode { get; private set; }
    public string ErrorDescription { get; private set; }

    /// <summary>
    /// The numeric code is stored as its decimal text, so an error code of 5 is kept as "5".
    /// </summary>
    public CardProcessorException(int errorCode, string errorDescription, string message) : this(errorCode.ToString(), errorDescription, message)
    { }

    public CardProcessorException(string errorCode, string errorDescription, string message = "", Exception innerException = null)
        : base(message, innerException)
    {
        this.ErrorCode = errorCode;
        this.ErrorDescription = errorDescription;
    }

    public override string ToString()
    {
        return $"[{this.ToErrorMessage()}]\r\n{base.ToString()}";
    }
}

public static class CardProcessorExceptionExtensions
{
    public static string ToErrorMessage(this CardProcessorException ex)
    {
        // The format resource receives the code, the description and the message, in that order.
        return Localize.Text(Res.Msg.MSG_CARD_PROCESSOR_EXCEPTION_FORMAT, ex.ErrorCode, ex.ErrorDescription, ex.Message);
    }
}
