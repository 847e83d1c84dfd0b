/*
 * Wraps a parsed pinpad reply as a ResultCode and transaction data. Create decides how the fields
 * are read from the numeric code in field 0: code 198 goes to FromPinpadDCC and code 0 goes to
 * FromPinpad. Any other code gets empty data, so Data is never null. The two-argument Create
 * parses a final reply and attaches the DCC data from the interim reply that came before it.
 */
using System;

namespace CALVILIO.POS.Infrastructure.CardProcessor.ClearOne
{
    public class PinpadResponse
    {
        private readonly ResultCode code;
        private readonly ClearOneTransactionData data;
        public static PinpadResponse Create(byte[] buffer)
        {
            var fields = FrameParser.Parse(buffer);

            // int.Parse throws on a non-numeric code field, and FromPinpad throws when a success
            // reply has too few fields.
            if (fields.Length < 2)
            {
                throw new ArgumentException("Buffer should contain at least response code and response message");
            }

            var code = new ResultCode(int.Parse(fields[0].Trim()), fields[1].Trim());

            if (code.IsDCC)
            {
                return new PinpadResponse(code, ClearOneTransactionData.FromPinpadDCC(fields));
            }

            if (!code.IsSuccess)
            {
                return new PinpadResponse(code);
            }

            return new PinpadResponse(code, ClearOneTransactionData.FromPinpad(fields));
        }

        /// <summary>
        /// The DCC data is attached whether or not the final reply succeeded, since a failed reply
        /// still carries an empty data object.
        /// </summary>
        public static PinpadResponse Create(byte[] buffer, DCCData dccData)
        {
            var response = Create(buffer);

            return new PinpadResponse(response.Code,
                                      ClearOneTransactionData.Compose(response.Data, dccData )
            );
        }

        private PinpadResponse(ResultCode code)
        {
            this.code = code;
            this.data = new ClearOneTransactionData();
        }

        private PinpadResponse(ResultCode code, ClearOneTransactionData data)
        {
            this.code = code;
            this.data = data;
        }

        public ResultCode Code
        {
            get { return code; }
        }

        public ClearOneTransactionData Data
        {
            get { return data; }
        }

        public DCCData DCCData
        {
            get
            {
                return data.DCCData;
            }
        }
    }
}
