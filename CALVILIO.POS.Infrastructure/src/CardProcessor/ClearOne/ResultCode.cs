/*
 * Interprets the numeric code in field 0 of a pinpad reply. Code 0 is success and 198 is an
 * interim DCC reply. Every other code is neither, and ProcessTransactionResponse treats it as a
 * failure that reports Description.
 */
namespace CALVILIO.POS.Infrastructure.CardProcessor.ClearOne
{
    public class ResultCode
    {
        private readonly int code;
        private readonly string description;

        public ResultCode(int code, string description)
        {
            this.code = code;
            
            this.description = description;
        }

        public bool IsSuccess
        {
            get { return code == 0; }
        }

        public bool IsDCC
        {
            get
            {
                return code == 198;
            }
        }
        
        public string Description
        {
            get { return description; }
        }

        public override string ToString()
        {
            return $"Code: {code}, Description: {description}";
        }
    }
}
