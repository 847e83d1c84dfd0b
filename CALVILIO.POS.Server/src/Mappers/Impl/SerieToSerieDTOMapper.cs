/*
 * Maps a document series to its DTO, passing the stored last number through unchanged and exposing
 * DocumentType as Type.
 */
using CALVILIO.POS.Bus.Sales.Restaurant.DTOs;
using CALVILIO.POS.Domain.Restaurant;

namespace CALVILIO.POS.Server.Mappers.Impl
{
    public class SerieToSerieDTOMapper : IMapper<Serie, SerieDTO>
    {
        public SerieDTO Map(Serie source)
        {
            return new SerieDTO
            {
                Name = source.Name,
                LastNumber = source.LastNumber,
                Type = source.DocumentType
            };
        }
    }
}
