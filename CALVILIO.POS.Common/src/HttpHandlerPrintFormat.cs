namespace CALVILIO.POS.Common
{
    /// <summary>
    /// Indica el formato de datos con el que se envían peticiones de impresión a un manejador http
    /// que hemos definido para recibir los comandos de impresión
    /// </summary>
    public enum HttpHandlerPrintFormat
    {
        /// <summary>
        /// Se envía el archivo tal cual
        /// </summary>
        Plain,
        /// <summary>
        /// Se envía el archivo en base 64
        /// </summary>
        Base64
    }
}
