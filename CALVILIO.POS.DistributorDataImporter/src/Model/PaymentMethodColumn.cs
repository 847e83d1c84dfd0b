/*
 * Holds the sheet name and column headers for payment methods. These cover button appearance,
 * where each method is valid, cash-drawer and tip handling, and customer requirements. Each
 * constant's text is the literal header, so changing one renames that column.
 */
namespace CALVILIO.POS.DistributorDataImporter.Model;

public static class PaymentMethodColumn
{
    public const string TABLE_NAME = "Formas de Pago";

    public const string NAME = "Nombre";
    /// <summary>
    /// Button text, color, image and priority use the same header texts as the matching columns in
    /// other button-style tables such as SaleCenterColumn.
    /// </summary>
    public const string STYLE_TEXT = "Texto Botón";
    public const string COLOR = "Color";
    public const string IMAGE = "Imagen";
    public const string PRIORITY = "Prioridad";
    /// <summary>
    /// These three headers are separate flags for sale documents, purchase documents and phone
    /// orders.
    /// </summary>
    public const string IS_VALID_FOR_SALE = "Documentos de Venta";
    public const string IS_VALID_FOR_PURCHASE = "Documentos de Compra";
    public const string IS_VALID_FOR_PHONE_ORDER = "Pedidos Telefónicos";
    public const string GIVE_CHANGE = "Dar Cambio";
    public const string ALLOW_OVERPAID = "Pagar Más del Total";
    public const string OPEN_CASHDRAWER = "Abrir Cajón";
    public const string INCLUDE_IN_BALANCE = "Incluir en Arqueo";
    /// <summary>
    /// Tip handling is split across three headers: include the tip in the balance, register the
    /// tip, and take the tip out of the drawer.
    /// </summary>
    public const string INCLUDE_TIP_IN_BALANCE = "Incluir Propina en Arqueo";
    public const string REGISTER_TIP = "Registrar Propina";
    public const string EXTRACT_TIP = "Extraer Propina Cajón";
    public const string EXTRA_INFORMATION = "Información Adicional";
    public const string CUSTOMER_REQUIRED = "Requiere Cliente";
    /// <summary>
    /// This is the same header text as CustomerColumn.CUSTOMER_TYPE.
    /// </summary>
    public const string CUSTOMER_TYPE = "Tipo Cliente";
    public const string MAX_ALLOWED_PAYMENT = "Máximo Permitido";
    public const string IS_REFUND_VOUCHER = "Imprimir Vale Devolución";
    public const string IS_VALID_FOR_REFUND = "Válido para Devolución";

}
