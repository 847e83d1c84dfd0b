/*
 * Carries a note's plain text and its StyleDTO; a fresh instance starts with empty text and a new
 * style, not nulls.
 */
using System.Data.SqlTypes;
using CALVILIO.POS.Bus.Common;
using CALVILIO.POS.Bus.Common.DTOs;
using CALVILIO.POS.Bus.Printing.DTOs;

namespace CALVILIO.POS.Bus.SystemManagement.DTOs;

public class PredefinedNoteDTO : IStylableDTO
{
    public PredefinedNoteDTO()
    {
        Text = "";
        Style = new StyleDTO();
    }

    public string Text { get; set; }

    public StyleDTO Style { get; set; }
}
