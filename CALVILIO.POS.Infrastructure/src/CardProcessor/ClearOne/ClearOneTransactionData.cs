/*
 * Holds the fields of a completed card transaction as strings, so the object can be serialized to
 * XML and stored with the ticket. Three factories fill it from split frame fields: FromPinpad for
 * a sale or refund reply, FromPinpadDCC for the interim DCC reply, and FromTablePayment for a
 * table payment. Compose attaches DCC data from an earlier reply. The constructor sets every
 * string to empty and DCCData to a new instance, so fields a factory does not set are never null.
 */
using CALVILIO.Common.DBC;

namespace CALVILIO.POS.Infrastructure.CardProcessor.ClearOne
{
    public class ClearOneTransactionData
    {
        public string Ticket { get; set; }

        public string NumOpCO { get; set; }

        public string FechaContable { get; set; }

        public string TipoOp { get; set; }

        public string Importe { get; set; }

        public string Moneda { get; set; }

        public string Aid { get; set; }

        public string Lbl { get; set; }

        public string Bin { get; set; }

        public string Tarjeta { get; set; }

        public string TxtMarca { get; set; }

        public string Titular { get; set; }

        public string Pais { get; set; }

        public string Emisor { get; set; }

        public string Red { get; set; }

        public string TipoTarjeta { get; set; }

        public string TaxFree { get; set; }

        public string Comercio { get; set; }

        public string Terminal { get; set; }

        public string IdSesion { get; set; }

        public string TxtBanco { get; set; }

        public string Arc { get; set; }

        public string NumOpBco { get; set; }

        public string CodAut { get; set; }

        public string NumRefTp { get; set; }

        public string TipoLectura { get; set; }

        public string Cvm { get; set; }

        public bool PagoEnMesa {get; set; }
        
        public DCCData DCCData { get; set; }

        /// <summary>
        /// Expects the split fields of a success reply with at least 29 entries. Field 0 must trim
        /// to "0", and field 1, the response message, is skipped. Importe arrives in cents and is
        /// stored with two decimals. For example, "1250" becomes "12.50", formatted with the
        /// current culture's decimal separator. Other values are only trimmed.
        /// </summary>
        public static ClearOneTransactionData FromPinpad(string[] fields)
        {
            Check.Require(fields[0].Trim() == "0", "La trama no es válida");

            return new ClearOneTransactionData
            {
                Ticket = fields[2].Trim(),
                NumOpCO = fields[3].Trim(),
                FechaContable = fields[4].Trim(),
                TipoOp = fields[5].Trim(),
                Importe = (decimal.Parse(fields[6].Trim()) / 100.0M).ToString("F2"),
                Moneda = fields[7].Trim(),
                Aid = fields[8].Trim(),
                Lbl = fields[9].Trim(),
                Bin = fields[10].Trim(),
                Tarjeta = fields[11].Trim(),
                TxtMarca = fields[12].Trim(),
                Titular = fields[13].Trim(),
                Pais = fields[14].Trim(),
                Emisor = fields[15].Trim(),
                Red = fields[16].Trim(),
                TipoTarjeta = fields[17].Trim(),
                TaxFree = fields[18].Trim(),
                Comercio = fields[19].Trim(),
                Terminal = fields[20].Trim(),
                IdSesion = fields[21].Trim(),
                TxtBanco = fields[22].Trim(),
                Arc = fields[23].Trim(),
                NumOpBco = fields[24].Trim(),
                CodAut = fields[25].Trim(),
                NumRefTp = fields[26].Trim(),
                TipoLectura = fields[27].Trim(),
                Cvm = fields[28].Trim(),
                PagoEnMesa = false
            };
        }

        /// <summary>
        /// Mutates and returns the same instance rather than a copy. Any DCCData already set on
        /// data is replaced.
        /// </summary>
        public static ClearOneTransactionData Compose(ClearOneTransactionData data, DCCData dccData)
        {
            data.DCCData = dccData;
            return data;
        }

        /// <summary>
        /// Only the DCCData member is filled; every other field keeps its empty default. Unlike
        /// FromPinpad, these values are stored untrimmed.
        /// </summary>
        public static ClearOneTransactionData FromPinpadDCC(string[] fields)
        {
            Check.Require(fields[0].Trim() == "198", "La trama es de DCC");

            return new ClearOneTransactionData
            {
                DCCData = new DCCData
                {
                    Importe = fields[2],
                    ImporteDCC = fields[3],
                    RatioConversion = fields[4],
                    Markup = fields[5],
                    Comision = fields[6],
                    TxtBanco = fields[7],
                }
            };
        }

        /// <summary>
        /// Uses a different field layout from FromPinpad and needs at least 17 entries. The cents
        /// conversion of Importe works the same way. Cvm becomes "4" for any value other than "0"
        /// and empty otherwise. For example, "1" gives "4", while "0" gives "". PagoEnMesa marks
        /// the data as a table payment.
        /// </summary>
        public static ClearOneTransactionData FromTablePayment(string[] fields)
        {
            Check.Require(fields[0].Trim() == "0", "La trama no es válida");

            var data = new ClearOneTransactionData
            {
                NumOpCO = fields[1].Trim(),

                TipoOp = fields[2].Trim(),

                Importe = (decimal.Parse(fields[3].Trim()) / 100.0M).ToString("F2"),

                Aid = fields[4].Trim(),
                Lbl = fields[5].Trim(),
                Tarjeta = fields[6].Trim(),
                TxtMarca = fields[7].Trim(),
                Titular = fields[8].Trim(),

                Comercio = fields[9].Trim(),
                Terminal = fields[10].Trim(),
                TxtBanco = fields[11].Trim(),
                Arc = fields[12].Trim(),
                NumOpBco = fields[13].Trim(),
                CodAut = fields[14].Trim(),
                NumRefTp = fields[15].Trim(),
                Cvm = fields[16].Trim() != "0" ? "4" : "",
                PagoEnMesa = true
            };

            return data;
        }

        public ClearOneTransactionData()
        {
            Ticket = ""; 
            NumOpCO = ""; 
            FechaContable = ""; 
            TipoOp = ""; 
            Importe = ""; 
            Moneda = ""; 
            Aid = ""; 
            Lbl = "";
            Bin = "";
            Tarjeta = "";
            TxtMarca = "";
            Titular = "";
            Pais = "";
            Emisor = "";
            Red = "";
            TipoTarjeta = "";
            TaxFree = "";
            Comercio = "";
            Terminal = "";
            IdSesion = "";
            TxtBanco = "";
            Arc = "";
            NumOpBco = "";
            CodAut = "";
            NumRefTp = "";
            TipoLectura = "";
            Cvm = ""; 
            PagoEnMesa= false;
            DCCData = new DCCData();
        }
    }
}
