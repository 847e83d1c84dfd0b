/*
 * Pairs a file name with its raw bytes; both start empty rather than null.
 */
namespace CALVILIO.POS.Bus.Reporting.DTOs
{
    public class FileContentDTO
    {
        public FileContentDTO()
        {
            FileName = "";
            Data = new byte[0];
        }

        public string FileName { get; set; }                        /// Nombre del archivo
        public byte[] Data { get; set; }                            /// Contenido del archivo
    }
}
