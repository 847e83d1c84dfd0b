/*
 * Gathers the three clipart sets a map editor needs: floors, tables and furniture. Each set comes
 * from IMapClipartService, is converted to a transport DTO by Map, and is turned into an array for
 * the response.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.ApplicationCore.Services;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Infrastructure.Extensions;
using System.Linq;
using Clipart = CALVILIO.POS.ApplicationCore.Maps.Clipart;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.Maps
{
    public class GetMapClipartsHandler : AutoCommitMessageHandler<GetMapClipartsRequest>
    {
        private readonly IMapClipartService service;

        public GetMapClipartsHandler(IMapClipartService service)
        {
            this.service = service;
        }

        /// <summary>
        /// Converts one clipart to its DTO, encoding the image as PNG bytes so it can travel in the
        /// message.
        /// </summary>
        private Bus.SystemManagement.DTOs.ClipartDTO Map(Clipart clipart)
        {
            return new Bus.SystemManagement.DTOs.ClipartDTO()
            {
                Name = clipart.Name,
                Image = clipart.Image.ToPngByteArray()
            };
        }

        protected override AbstractMessage Process(GetMapClipartsRequest request)
        {
            // Select is lazy; Map runs only when ToArray enumerates each sequence while the
            // response is built.
            var floors = service.GetFloors().Select(Map);
            // Only the table set takes the IncludeStatusCliparts flag; floors and furniture are
            // always fetched the same way.
            var tables = service.GetTables(request.IncludeStatusCliparts).Select(Map);
            var furnitures = service.GetFurnitures().Select(Map);

            return new GetMapClipartsResponse
            {
                Cliparts = new Bus.SystemManagement.DTOs.MapClipartsDTO
                {
                    Floors = floors.ToArray(),
                    Tables = tables.ToArray(),
                    Furnitures = furnitures.ToArray()
                }
            };
        }
    }
}
