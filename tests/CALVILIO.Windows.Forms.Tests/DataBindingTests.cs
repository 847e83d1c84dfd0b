/*
 * Exercises the data binding binders against plain Windows Forms controls and a small Booking
 * model, plus the library's path and collection helpers. Each test builds its binder or helper
 * directly, drives it with a call or two and asserts on the model, the control or the returned
 * value.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq.Expressions;
using System.Windows.Forms;
using CALVILIO.Windows.Forms.DataBinding;
using Xunit;

namespace CALVILIO.Windows.Forms.Tests
{
    public class DataBindingTests
    {
        public class Booking
        {
            public DateTime? Date { get; set; }
            public string Zone { get; set; }
            public List<Booking> Lines { get; set; }
        }

        [Fact]
        public void A_date_bound_after_an_empty_one_is_kept_when_the_model_is_updated()
        {
            // ShowCheckBox lets the picker stand for a missing date; binding first to a Booking
            // with none, then to one with a date, checks that UpdateModel keeps the second date.
            var binder = new DateTimePickerBinder<Booking>(new DateTimePicker { ShowCheckBox = true }, "Date", new DefaultErrorProvider());
            binder.BindTo(new Booking());

            var booking = new Booking { Date = new DateTime(2024, 5, 17) };
            binder.BindTo(booking);
            binder.UpdateModel();

            Assert.Equal(new DateTime(2024, 5, 17), booking.Date);
        }

        [Fact]
        public void A_radio_button_binds_to_an_empty_value_unchecked()
        {
            var radio = new RadioButton { Checked = true };
            // The radio starts checked; a null Zone does not equal BoundValue, so binding is
            // expected to clear it.
            var binder = new RadioButtonBinder<Booking>(radio, "Zone", new DefaultErrorProvider()) { BoundValue = "Terraza" };

            binder.BindTo(new Booking());

            Assert.False(radio.Checked);
        }

        [Fact]
        public void A_path_through_a_list_indexer_is_written_with_brackets()
        {
            Expression<Func<Booking, object>> expression = x => x.Lines[0].Zone;

            Assert.Equal("Lines[0].Zone", expression.ToPropertyPath());
        }

        [Fact]
        public void A_binding_list_converts_back_to_the_collection_type_it_came_from()
        {
            var converter = new BindingListConverter(typeof(ObservableCollection<string>));

            var bindingList = converter.ToBindingList(new ObservableCollection<string> { "Terraza", "Barra" });
            var container = Assert.IsType<ObservableCollection<string>>(converter.FromBindingList(bindingList));

            Assert.Equal(new[] { "Terraza", "Barra" }, container);
        }
    }
}
