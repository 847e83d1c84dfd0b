/*
 * One price list schedule row as edited: sale center, price list, a daily time window, seven
 * weekday flags and a date range governed by DateKind, plus an array of price list rows of the
 * same type as PriceList.
 */
using CALVILIO.POS.Common.Restaurant;

namespace CALVILIO.POS.Bus.SystemManagement.DTOs;

public class PriceListScheduleForEditionDTO
{
    public PriceListScheduleForEditionDTO()
    {
        SaleCenter = new SaleCenterInListDTO();
        PriceList = new PriceListInListDTO();
        // Both time bounds start at DateTime.MinValue, so StartTime equals EndTime on a fresh row.
        StartTime = DateTime.MinValue;
        EndTime = DateTime.MinValue;
        Monday = false;
        Tuesday = false;
        Wednesday = false;
        Thursday = false;
        Friday = false;
        Saturday = false;
        Sunday = false;
        // DateKind starts as Always, yet FromDate and ToDate still receive real values rather than
        // the DateTime default.
        DateKind = PriceListScheduleDateKind.Always;
        // The range starts as the first and last day of one year, keeping FromDate before ToDate
        // on a fresh row.
        FromDate = new DateTime(2000, 1, 1);
        ToDate = new DateTime(2000, 12, 31);
        AvailablePriceLists = [];
    }

    public SaleCenterInListDTO SaleCenter { get; set; }

    public PriceListInListDTO PriceList { get; set; }

    public DateTime StartTime { get; set; }

    public DateTime EndTime { get; set; }

    public bool Monday { get; set; }
    public bool Tuesday { get; set; }
    public bool Wednesday { get; set; }
    public bool Thursday { get; set; }
    public bool Friday { get; set; }
    public bool Saturday { get; set; }
    public bool Sunday { get; set; }

    public PriceListScheduleDateKind DateKind { get; set; }

    public DateTime FromDate { get; set; }

    public DateTime ToDate { get; set; }

    public PriceListInListDTO[] AvailablePriceLists { get; set; }
}
