/*
 * Maps a scale key to its DTO by copying its table, row and column and passing its sale format to
 * the injected sale-format mapper.
 */
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Domain.Catalogue;
using CALVILIO.POS.Domain.ScaleSystem;

namespace CALVILIO.POS.Server.Mappers.Impl
{
    public class ScaleKeyToScaleKeyDTOMapper : IMapper<ScaleKey, ScaleKeyDTO>
    {
        /// <summary>
        /// Child mapper whose result is nested in the DTO as SaleFormat.
        /// </summary>
        private readonly IMapper<SaleFormat, SaleFormatForKeyDTO> mapper;

        public ScaleKeyToScaleKeyDTOMapper(IMapper<SaleFormat, SaleFormatForKeyDTO> mapper)
        {
            this.mapper = mapper;
        }

        public ScaleKeyDTO Map(ScaleKey source)
        {
            return new ScaleKeyDTO
            {
                Column = source.Column,
                SaleFormat = mapper.Map(source.SaleFormat),
                Row = source.Row,
                Table = source.Table
            };
        }
    }
}
