/*
 * Merges matching kitchen order lines into one printable course. The constructor squashes repeated
 * add-ins into counted names and turns removed ingredients plus free-text notes into one
 * quantified note that carries the seat number. TryJoinWith merges another single-note course into
 * this one when family, product, add-ins, preparation order id and cancellation reason match. With
 * groupNotes on, differing note texts are kept as separate quantified entries; otherwise notes and
 * removed ingredients must match exactly. Notes and Quantity are computed from the accumulated
 * entries on every read.
 */
using System.Collections.Generic;
using System.Linq;
using CALVILIO.Common.DBC;
using CALVILIO.Common.Extensions;
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Domain.Catalogue;
using CALVILIO.POS.Domain.Ordering;

namespace CALVILIO.POS.Domain.Kitchen.Printers
{
    public class Course
    {
        /// <summary>
        /// One note text with its total quantity and the seats that ordered it; Quantity is
        /// settable so that joins can add to it.
        /// </summary>
        private class QuantifiedNote
        {
            private readonly List<int> seatNumbers;

            public QuantifiedNote(decimal quantity, string notes, int? seatNumber)
            {
                Quantity = quantity;
                Notes = notes;
                seatNumbers = new List<int>();
                if (seatNumber != null)
                    seatNumbers.Add(seatNumber.Value);
            }

            public decimal Quantity { get; set; }

            public string Notes { get; }

            public void AddSeatNumber(int? seatNumber)
            {
                if (seatNumber != null)
                {
                    seatNumbers.Add(seatNumber.Value);
                }
            }

            /// <summary>
            /// Appends an arrow line listing the seats in the order they were added, keeping
            /// duplicates; for example, seats 2 and 5 give "-&gt; 2, 5". With no seats the notes
            /// come back unchanged, and with empty notes only the seat line is returned.
            /// </summary>
            private string AddSeatsToNotes(string notes)
            {
                if (!seatNumbers.Any())
                    return notes;

                string seats = "-> " + string.Join(", ", seatNumbers.Select(x => x.ToString()));

                if (!string.IsNullOrEmpty(notes))
                    return notes + "\r\n" + seats;

                return seats;
            }

            public string ToFormattedNote(bool showQuantity)
            {
                if (!showQuantity)
                    return AddSeatsToNotes(Notes);

                // The pattern "###.##" drops trailing zeros and a zero integer part. For example,
                // quantity 2 with notes "no salt\r\nwell done" gives leftPadding 4 ("2 x ") and
                // the result "2 x no salt\r\n    well done", so continuation lines align under the
                // first text. A zero quantity formats as an empty string.
                int leftPadding = (Quantity.ToString("###.##") + " x ").Length;
                var noteLines = Notes.Split(new[] { '\r', '\n' }, System.StringSplitOptions.RemoveEmptyEntries);
                // Notes that are empty or consist only of line breaks drop the quantity prefix
                // entirely, leaving at most the seat line.
                if (noteLines.Length == 0)
                {
                    return AddSeatsToNotes(string.Empty);
                }

                string result = $"{Quantity:###.##} x {noteLines[0]}" ;
                for (int i = 1; i < noteLines.Length; i++)
                {
                    result += "\r\n" + new string(' ', leftPadding) + noteLines[i];
                }
                return AddSeatsToNotes(result);
            }
        }

        private readonly string family;
        private readonly bool groupNotes;
        private readonly CoursePreparedProduct product;
        private readonly CoursePreparedProduct[] addins;
        /// <summary>
        /// Starts with exactly one entry, and only TryJoinGroupingNotes adds more; TryJoinWith
        /// requires the incoming course to still hold one.
        /// </summary>
        private readonly List<QuantifiedNote> notes;
        private readonly PreparationOrder preparationOrder;
        private readonly string cancellationReason;
        private readonly CourseRemovedIngredient[] removedIngredients;
        private readonly int? seatNumber;
        
        /// <summary>
        /// Fails a Check.Require precondition when family, product, addins, notes or
        /// preparationOrder is null.
        /// </summary>
        public Course(string family, CoursePreparedProduct product, CoursePreparedProduct[] addins, string notes, decimal quantity, PreparationOrder preparationOrder, bool groupNotes, string cancellationReason, CourseRemovedIngredient[] removedIngredients, int? seatNumber)
        {
            Check.Require(family != null, "La familia no puede ser nula");
            Check.Require(product != null, "El producto no puede ser nulo");
            Check.Require(addins != null, "Los añadidos no pueden ser nulos");
            Check.Require(notes != null, "Las notas no pueden ser nulas");
            Check.Require(preparationOrder != null, "El orden de preparación no puede ser nulo");

            this.family = family;
            this.product = product;
            this.preparationOrder = preparationOrder;
            this.groupNotes = groupNotes;
            this.addins = SquashAddins(addins);
            this.cancellationReason = cancellationReason;
            this.removedIngredients = removedIngredients;
            this.seatNumber = seatNumber;

            // Each removed ingredient becomes one localized line built from its sale format name,
            // placed before the free-text notes. Trim drops the CRLF separator when either part is
            // empty; for example, no removed ingredients and the notes "no salt" give "no salt".
            string removedIngredientsNote = string.Join("\r\n", removedIngredients.Select(x => Localize.Text(Res.Msg.MSG_WITHOUT_INGREDIENT, x.SaleFormatName)));
            this.notes = new List<QuantifiedNote> { new QuantifiedNote(quantity, (removedIngredientsNote + "\r\n" + notes).Trim(), seatNumber) };
        }

        

        /// <summary>
        /// Collapses add-ins that share a sale format id into one entry, keeping the order in which
        /// each id first appears and the size, colour and preparation type of that first
        /// occurrence. For example, add-ins A, B, A become "A (x2)", B.
        /// </summary>
        private CoursePreparedProduct[] SquashAddins(CoursePreparedProduct[] courseAddins)
        {
            var result = courseAddins
                .GroupBy(x => x.SaleFormatId)
                .OrderBy(gr => Array.IndexOf(courseAddins, courseAddins.First(l => l.SaleFormatId == gr.Key)))
                .Select(groupedAddins =>
                        {
                            var first = groupedAddins.First();
                            return new CoursePreparedProduct(
                                first.SaleFormatId,
                                GetAddinName(groupedAddins, first),
                                first.SizeId,
                                first.SizeName,
                                first.ColorId,
                                first.ColorName,
                                first.PreparationType);
                        });
            
            return result.ToArray();
        }

        /// <summary>
        /// A single add-in keeps its name; two or more get the count appended, so three of the same
        /// become "name (x3)".
        /// </summary>
        private static string GetAddinName(IGrouping<int, CoursePreparedProduct> groupedAddins, CoursePreparedProduct addin)
        {
            if (groupedAddins.Count() <= 1)
                return addin.SaleFormatName;

            return addin.SaleFormatName + " (x" + groupedAddins.Count() + ")";
        }

        public PreparationOrder PreparationOrder
        {
            get { return preparationOrder; }
        }

        public CoursePreparedProduct Product
        {
            get { return product; }
        }

        public CoursePreparedProduct[] Addins
        {
            get { return addins; }
        }

        public string CancellationReason
        {
            get { return cancellationReason; }
        }

        public string Family
        {
            get { return family; }
        }

        public CourseRemovedIngredient[] RemovedIngredients
        {
            get { return removedIngredients; }
        }
    
        public string Notes
        {
            get 
            {
                // Quantities appear in the formatted text only when groupNotes is set. Entries
                // that format to empty are dropped, and the rest are joined with CRLF.
                return string.Join("\r\n", notes.Select(x => x.ToFormattedNote(groupNotes)).Where(x => !string.IsNullOrEmpty(x)).ToArray());
            }
        }

        public decimal Quantity
        {
            // Sums all note entries, so the total grows as courses are joined.
            get { return notes.Sum(x => x.Quantity); }
        }

        /// <summary>
        /// Informa si algún producto de este plato tiene un Añadido.
        /// </summary>
        /// <returns>Devuelve <c>true</c> si la cantidad de añadidos es mayor a <c>0</c>, caso contrario devuelve <c>false</c></returns>
        public bool HasAddins
        {
            get { return addins.Length > 0; }
        }

        public bool TryJoinWith(Course course)
        {
            // The incoming course must hold exactly one note entry, meaning it has not itself
            // absorbed a course with a different note under grouping.
            Check.Require(course.notes.Count == 1, "El plato que intento incluir aquí no debería tener más de 1 configuración de notas");

            if (!Equals(family, course.family)) return false;
            if (!Equals(product, course.product)) return false;

            // Add-ins were squashed in the constructor, so each add-in's count is part of its name
            // when the arrays are compared here.
            if (!addins.StrictEquals(course.addins)) return false;
            // Preparation orders match by Id only, not by object equality.
            if (preparationOrder.Id != course.preparationOrder.Id) return false;
            if (cancellationReason != course.cancellationReason) return false;

            // Removed ingredients are checked only in the single-note path. With grouping, their
            // lines are already part of the note text, and differing text just becomes another
            // entry.
            if (groupNotes)
            {
                return TryJoinGroupingNotes(course);
            }

            return TryJoinWithSingleNote(course);
        }

        /// <summary>
        /// Always joins. The other course's note text either adds its quantity and seat to a
        /// matching entry or becomes a new entry. For example, with 2 x "no salt", joining 1 x "no
        /// salt" from seat 3 gives 3 x "no salt" plus seat 3, while 1 x "well done" adds a second
        /// entry.
        /// </summary>
        private bool TryJoinGroupingNotes(Course course)
        {
            var otherNotes = course.notes.Single().Notes;
            // At most one entry can match, because equal texts are always merged into the existing
            // entry instead of being added.
            var sameNote = notes.SingleOrDefault(x => AreEquivalent(x.Notes, otherNotes));

            if (sameNote != null)
            {
                sameNote.Quantity += course.Quantity;
                sameNote.AddSeatNumber(course.seatNumber);
            }
            else
            {
                notes.Add(new QuantifiedNote(course.Quantity, otherNotes, course.seatNumber));
            }
            
            return true;
        }

        /// <summary>
        /// Uses an exact, case-sensitive ordinal comparison of the two texts.
        /// </summary>
        private bool AreEquivalent(string notes1, string notes2)
        {
            return notes1 == notes2;
        }

        /// <summary>
        /// Joins only when the removed ingredients match element by element in the same order and
        /// the single note texts are identical; the quantity and seat are then added to this
        /// course's one entry.
        /// </summary>
        private bool TryJoinWithSingleNote(Course course)
        {
            if (!course.RemovedIngredients.SequenceEqual(RemovedIngredients)) return false;
            if (notes.Single().Notes != course.notes.Single().Notes) return false;

            notes.Single().Quantity += course.Quantity;
            notes.Single().AddSeatNumber(course.seatNumber);

            return true;
        }
        
        /// <summary>
        /// Concat places the product's preparation type before each squashed add-in's type, in
        /// add-in order, and duplicates are not removed.
        /// </summary>
        public IEnumerable<PreparationType> GetAllPreparationTypes()
        {
            return product.PreparationType.AsArray()
                .Concat(addins.Select(x => x.PreparationType));
        }
    }
}
