using System;
using System.IO;
using System.Linq;
using System.Text;
using CALVILIO.POS.Bus.Backups.DTOs;
using CALVILIO.POS.Bus.Backups.Messages;
using CALVILIO.POS.Bus.Common.DTOs;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Common.Restaurant;
using CALVILIO.POS.Infrastructure.System.Impl;
using Xunit;

namespace CALVILIO.POS.Bus.Tests
{
    /// <summary>
    /// Messages cross the HTTP bus as JSON written by the bus serializer and read back from the
    /// request or response stream.
    /// </summary>
    public class BusSerializationTests
    {
        private readonly JsonSerializer serializer = new JsonSerializer();

        private AbstractMessage RoundTrip(AbstractMessage message)
        {
            var json = serializer.Serialize(message);
            using (var stream = new MemoryStream(Encoding.UTF8.GetBytes(json)))
            {
                return serializer.Deserialize(stream, Encoding.UTF8);
            }
        }

        [Fact]
        public void Request_round_trips_with_its_sender_and_nested_dtos()
        {
            var request = new SavePriceListScheduleTableRequest
            {
                Sender = new SenderDTO { MachineType = MachineType.Server, UserId = 7, UserName = "ana", PosId = 3, PosName = "Barra" },
                Schedules = new[]
                {
                    new PriceListScheduleForEditionDTO
                    {
                        SaleCenter = new SaleCenterInListDTO { Id = 4, Name = "Terraza", WorkplaceId = 2 },
                        PriceList = new PriceListInListDTO { Id = 9, Name = "Happy hour", TicketType = TicketType.VatIncluded },
                        StartTime = new DateTime(1900, 1, 1, 18, 0, 0),
                        EndTime = new DateTime(1900, 1, 1, 20, 30, 0),
                        Friday = true,
                        DateKind = PriceListScheduleDateKind.DateRange,
                        FromDate = new DateTime(2024, 6, 1),
                        ToDate = new DateTime(2024, 9, 30)
                    }
                }
            };

            var result = Assert.IsType<SavePriceListScheduleTableRequest>(RoundTrip(request));

            Assert.Equal(request.Sender, result.Sender);
            var schedule = Assert.Single(result.Schedules);
            Assert.Equal(4, schedule.SaleCenter.Id);
            Assert.Equal("Terraza", schedule.SaleCenter.Name);
            Assert.Equal(request.Schedules[0].PriceList, schedule.PriceList);
            Assert.Equal(new DateTime(1900, 1, 1, 18, 0, 0), schedule.StartTime);
            Assert.Equal(new DateTime(1900, 1, 1, 20, 30, 0), schedule.EndTime);
            Assert.True(schedule.Friday);
            Assert.False(schedule.Monday);
            Assert.Equal(PriceListScheduleDateKind.DateRange, schedule.DateKind);
            Assert.Equal(new DateTime(2024, 6, 1), schedule.FromDate);
            Assert.Equal(new DateTime(2024, 9, 30), schedule.ToDate);
        }

        [Fact]
        public void Response_round_trips_with_its_array_of_dtos()
        {
            var response = new GetAvailableBackupsResponse
            {
                BackupOperationInProgress = true,
                Backups = new[]
                {
                    new BackupInfoDTO { Name = "backup-1", Size = 5_368_709_120L, Date = new DateTime(2024, 3, 2, 23, 15, 7) },
                    new BackupInfoDTO { Name = "backup-2", Size = 1024, Date = new DateTime(2024, 3, 3, 23, 15, 9) }
                }
            };

            var result = Assert.IsType<GetAvailableBackupsResponse>(RoundTrip(response));

            Assert.True(result.BackupOperationInProgress);
            Assert.Equal(new[] { "backup-1", "backup-2" }, result.Backups.Select(x => x.Name));
            Assert.Equal(new[] { 5_368_709_120L, 1024L }, result.Backups.Select(x => x.Size));
            Assert.Equal(new[] { new DateTime(2024, 3, 2, 23, 15, 7), new DateTime(2024, 3, 3, 23, 15, 9) }, result.Backups.Select(x => x.Date));
        }
    }
}
