/*
 * Records a clocking at a point of sale, with the date and the time kept as separate nullable
 * values that stay null until they are set.
 */
using CALVILIO.POS.Common;
using System;

namespace CALVILIO.POS.Bus.SystemManagement.DTOs
{
    [TypeScriptMessage]
    public class ClockingDTO
    {
        public ClockingDTO()
        {
            Pos = new PosInListDTO();
            Date = null;
            Time = null;
        }

        public PosInListDTO Pos { get; set; }
        public DateTime? Date { get; set; }

        public DateTime? Time { get; set; }
    }
}
