/*
 * Copies an RDL body's description and file name into its DTO, which fills the editor's list of
 * existing bodies.
 */
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Domain.Printing.Rdl;

namespace CALVILIO.POS.Server.Mappers.Impl
{
    public class RdlBodyToRdlDTOMapper : IMapper<RdlBody, RdlBodyDTO>
    {
        public RdlBodyDTO Map(RdlBody source)
        {
            return new RdlBodyDTO
            {
                Description = source.Description,
                FileName = source.FileName,
            };
        }
    }
}
