/*
 * Exception carrying the id of a delivery note that can no longer be changed. Its default message
 * is localized text.
 */
using System;
using static CALVILIO.POS.Common.Localization.Localize;
using static CALVILIO.POS.Common.Localization.Res;

namespace CALVILIO.POS.Common.Exceptions
{
    public class FrozenDeliveryNoteException : Exception
    {
        public int NoteId { get; }

        public FrozenDeliveryNoteException(int noteId) : this(noteId, Text(Msg.MSG_DELIVERY_NOTE_IS_FROZEN))
        {
        }

        public FrozenDeliveryNoteException(int noteId, string message) : base(message)
        {
            NoteId = noteId;
        }
    }
}
