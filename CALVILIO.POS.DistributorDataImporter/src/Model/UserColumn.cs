/*
 * Holds the sheet name and column headers for users. UserExporter uses these constants for its
 * table name and every column it creates. The declaration order here does not set column order,
 * because UserExporter.CreateTable fixes that order. Changing a text renames that column in the
 * exported table.
 */
namespace CALVILIO.POS.DistributorDataImporter.Model;

public static class UserColumn
{
    public const string TABLE_NAME = "Usuarios";

    public const string NAME = "Nombre";
    public const string FULL_NAME = "Nombre y Apellidos";
    /// <summary>
    /// These are three separate password headers: POS, handheld ordering and administration.
    /// </summary>
    public const string PASSWORD = "Clave TPV";
    public const string SMARTPHONE_PASSWORD = "Clave Comandera";
    public const string WEBADMIN_PASSWORD = "Clave Administración";
    /// <summary>
    /// Each user has two card-number headers.
    /// </summary>
    public const string CARDNUMBER = "Tarjeta";
    public const string CARDNUMBER2 = "Tarjeta2";
    public const string PROFILE = "Perfil";
    public const string LANGUAGE = "Idioma";
    public const string ADDRESS_STREET = "Calle";
    public const string ADDRESS_CITY = "Ciudad";
    public const string ADDRESS_REGION = "Provincia";
    public const string ADDRESS_ZIPCODE = "Código postal";
    public const string SOCIALSECURITYNUMBER = "Num. Seguridad Social";
    public const string NIF = "NIF";
    public const string TELEPHONE = "Teléfono";
    public const string EMAIL = "Email";
    public const string STYLE_TEXT = "Texto botón";
    public const string SHOW_IN_POS = "Mostrar en pantalla de venta";
    public const string SHOW_IN_CLOCKINGS = "Mostrar en pantalla de fichajes";
    public const string PRIORITY = "Prioridad";
    public const string COLOR = "Color";
    public const string IMAGE = "Imagen";
    public const string COMPANY_NAME = "Nombre empresa";
    public const string COMPANY_CIF = "CIF empresa";
    public const string COMPANY_CCC = "CCC empresa";
    /// <summary>
    /// The exporter writes this column as two-digit hours and minutes, such as 09:30, or empty when
    /// unset.
    /// </summary>
    public const string AUTO_CLOCK_OUT_MAX_HOURS = "Max. horas jornada";
    /// <summary>
    /// The exporter keeps this column as a bool rather than Sí/No text.
    /// </summary>
    public const string IS_DELIVERY_PERSON = "Es Repartidor";

}
