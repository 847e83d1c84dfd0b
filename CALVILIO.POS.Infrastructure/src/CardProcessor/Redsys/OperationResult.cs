/*
 * Maps the XML result of a Redsys card operation onto plain objects through XmlSerializer
 * attributes, whose element names must match the incoming tags exactly. OperationResult holds the
 * top-level fields, Literals holds the printable receipt texts, and DCCData holds the
 * currency-conversion lines. RedsysCardTransactionPrintDataFormatter reads these objects to build
 * the printed receipt copies. Most fields stay as raw strings and are printed as received. Three
 * text flags also have boolean wrapper properties for code to use.
 */
using System.Xml.Serialization;

namespace CALVILIO.POS.Infrastructure.CardProcessor.Redsys
{
    public class OperationResult
    {
        /// <summary>
        /// XmlSerializer runs this constructor before it fills in the elements that are present, so
        /// any element missing from the XML keeps the default set here. Strings become empty rather
        /// than null, so the formatter can call Trim and Split on them without checks. Shop, Device
        /// and OperationType are not set here.
        /// </summary>
        public OperationResult()
        {
            // Setting a boolean wrapper writes "FALSE" into its backing string (false.ToString()
            // is "False", then upper-cased). This keeps CustomerCopy, PinAuthenticated and
            // Contactless from starting as null, since their getters call ToUpper on them.
            OnlyCustomerCopy = false;
            IsPinAuthenticated = false;
            PaymentType = "";
            Amount = 0;
            Currency = "";
            CustomerCreditCard = "";
            ShopCreditCard = "";
            CreditCardBrand = "";
            Expiration = "";
            Order = "";
            AppliedRateType = "";
            RtsId = "";
            Invoice = "";
            Date = "";
            State = "";
            ResponseCode = "";
            EmvOperation = "";
            Result = "";
            Resverification = "";
            Conttrans = "";
            CardSec = "";
            CardSec = "";
            AppId = "";
            AppLabel = "";
            IsContactless = false;
            // A nested Literals is created up front, so data.Literals.DCCData can be read even
            // when the XML has no Literales element.
            Literals = new Literals();
            CreditCardOwner = "";
            AutoResponseCode = "";
            DCCAmount = "";
            CreditCard = "";
        }

        [XmlElement(ElementName = "TipoPago")]
        public string PaymentType { get; set; }

        /// <summary>
        /// This is the only numeric element here; XmlSerializer parses it as a decimal, while every
        /// other field keeps its text as received.
        /// </summary>
        [XmlElement(ElementName = "Importe")]
        public decimal Amount { get; set; }

        [XmlElement(ElementName = "Moneda")]
        public string Currency { get; set; }

        [XmlElement(ElementName = "TarjetaClienteRecibo")]
        public string CustomerCreditCard { get; set; }

        [XmlElement(ElementName = "TarjetaComercioRecibo")]
        public string ShopCreditCard { get; set; }

        [XmlElement(ElementName = "MarcaTarjeta")]
        public string CreditCardBrand { get; set; }

        [XmlElement(ElementName = "Caducidad")]
        public string Expiration { get; set; }

        [XmlElement(ElementName = "Pedido")]
        public string Order { get; set; }

        [XmlElement(ElementName = "TipoTasaAplicada")]
        public string AppliedRateType { get; set; }

        [XmlElement(ElementName = "IndentificadorRTS")]
        public string RtsId { get; set; }

        [XmlElement(ElementName = "Comercio")]
        public string Shop { get; set; }

        [XmlElement(ElementName = "Terminal")]
        public string Device { get; set; }

        [XmlElement(ElementName = "Factura")]
        public string Invoice { get; set; }

        [XmlElement(ElementName = "FechaOperacion")]
        public string Date { get; set; }

        [XmlElement(ElementName = "Estado")]
        public string State { get; set; }

        [XmlElement(ElementName = "Resultado")]
        public string Result { get; set; }

        [XmlElement(ElementName = "CodigoRespuesta")]
        public string ResponseCode { get; set; }

        [XmlElement(ElementName = "Operacionemv")]
        public string EmvOperation { get; set; }

        [XmlElement(ElementName = "Resverificacion")]
        public string Resverification { get; set; }

        [XmlElement(ElementName = "Conttrans")]
        public string Conttrans { get; set; }

        [XmlElement(ElementName = "Sectarjeta")]
        public string CardSec { get; set; }

        [XmlElement(ElementName = "Idapp")]
        public string AppId { get; set; }

        [XmlElement(ElementName = "EtiquetaApp")]
        public string AppLabel { get; set; }

        [XmlElement(ElementName = "TitularTarjeta")]
        public string CreditCardOwner { get; set; }

        [XmlElement(ElementName = "Codrespauto")]
        public string AutoResponseCode { get; set; }

        /// <summary>
        /// This is kept as text and printed verbatim in front of DatosDCC.LinLitDivisa, so any
        /// number formatting comes from the terminal.
        /// </summary>
        [XmlElement(ElementName = "ImporteDivisa")]
        public string DCCAmount { get; set; }

        /// <summary>
        /// The formatter prints a refund heading only when this exactly equals "DEVOLUCIÓN",
        /// including case and accent. Any other value, or a missing one, prints the sale heading.
        /// </summary>
        [XmlElement(ElementName = "TipoOp")]
        public string OperationType { get; set; }

        /// <summary>
        /// When this is non-empty, the formatter prints it in place of CustomerCreditCard.
        /// </summary>
        [XmlElement(ElementName = "Tarjeta")]
        public string CreditCard { get; set; }

        /// <summary>
        /// Any casing of "true" in OperContactLess, such as "True" or "TRUE", reads as true, and
        /// every other text reads as false. Setting it writes back "TRUE" or "FALSE".
        /// </summary>
        [XmlIgnore]
        public bool IsContactless { get { return Contactless.ToUpper() == "TRUE"; } set { Contactless = value.ToString().ToUpper(); } }

        /// <summary>
        /// This raw string is what is serialized; the boolean wrapper above is marked XmlIgnore and
        /// only views it.
        /// </summary>
        [XmlElement(ElementName = "OperContactLess")]
        public string Contactless { get; set; }

        [XmlElement(ElementName = "Literales")]
        public Literals Literals { get; set; }

        [XmlElement(ElementName = "ReciboSoloCliente")]
        public string CustomerCopy { get; set; }

        /// <summary>
        /// When true, the formatter prints no shop copy for this operation. This uses the same
        /// "TRUE"/"FALSE" text mapping as IsContactless.
        /// </summary>
        [XmlIgnore]
        public bool OnlyCustomerCopy { get { return CustomerCopy.ToUpper() == "TRUE"; } set { CustomerCopy = value.ToString().ToUpper(); } }

        [XmlElement(ElementName = "AutenticadoPorPin")]
        public string PinAuthenticated { get; set; }

        /// <summary>
        /// A PIN-authenticated operation also prints no shop copy and no signature box.
        /// </summary>
        [XmlIgnore]
        public bool IsPinAuthenticated { get { return PinAuthenticated.ToUpper() == "TRUE"; } set { PinAuthenticated = value.ToString().ToUpper(); } }
    }

    /// <summary>
    /// Free receipt texts from the terminal; they are printed as given, not localized.
    /// </summary>
    public class Literals
    {
        public Literals()
        {
            PinAuthenticatedLiteral = "";
            Literal = "";
            DCCData = new DCCData();
        }

        /// <summary>
        /// This element has the same name as OperationResult.PinAuthenticated but holds printable
        /// text, which the formatter adds only to the shop copy.
        /// </summary>
        [XmlElement(ElementName = "AutenticadoPorPin")]
        public string PinAuthenticatedLiteral { get; set; }

        [XmlElement(ElementName = "Literal")]
        public string Literal { get; set; }

        [XmlElement(ElementName = "DatosDCC")]
        public DCCData DCCData { get; set; }
    }

    /// <summary>
    /// The currency-conversion lines of a DCC receipt. Each one is printed only when it is
    /// non-empty, in the order that BuildLiterals sets.
    /// </summary>
    public class DCCData
    {
        public DCCData()
        {
            LinChange = "";
            LinLitDivisa = "";
            LinLitTrans = "";
            LinMarkUp = "";
            LinLitEntity = "";
            LinMark = "";
            LinLitComission = "";
            LinLitInfCambio = "";
        }

        [XmlElement(ElementName = "LinLitTrans")]
        public string LinLitTrans { get; set; }
        [XmlElement(ElementName = "LinLitDivisa")]
        public string LinLitDivisa { get; set; }
        [XmlElement(ElementName = "LinMarkUp")]
        public string LinMarkUp { get; set; }
        /// <summary>
        /// This may hold several lines separated by "#N#"; the formatter splits on that marker and
        /// drops empty pieces.
        /// </summary>
        [XmlElement(ElementName = "LinLitEntidad")]
        public string LinLitEntity { get; set; }
        [XmlElement(ElementName = "LinCambio")]
        public string LinChange { get; set; }
        [XmlElement(ElementName = "LinMarca")]
        public string LinMark { get; set; }
        [XmlElement(ElementName = "LinLitComission")]
        public string LinLitComission { get; set; }
        /// <summary>
        /// This uses the same "#N#" line separator as LinLitEntity.
        /// </summary>
        [XmlElement(ElementName = "LinLitInfCambio")]
        public string LinLitInfCambio { get; set; }
    }
}
