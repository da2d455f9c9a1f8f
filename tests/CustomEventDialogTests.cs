/*
 * Tests open the custom-event and element dialogs, type into their controls found by name, and
 * check the composed event name, whether OK is enabled, and what the dialog hands back. ClickOk
 * presses OK while a timer watches for any other visible form, records its caption and closes it.
 * A caption of "Error" means the dialog refused the input and its result property stays null. A
 * null caption means it accepted. Each form is shown before its controls are touched.
 */
using System.Globalization;
using System.Windows.Forms;
using RaltaVan;
using WAIASCustomEventLibrary;
using Xunit;

namespace CellSupervision.Tests
{
    /// <summary>
    /// Drives the dialogs through their own controls (under Xvfb in the test run).
    /// </summary>
    public class CustomEventDialogTests
    {
        /// <summary>
        /// Controls.Find with true searches nested containers too, and the first match is used. A
        /// name that is not found throws IndexOutOfRangeException, and a control of another type
        /// throws InvalidCastException.
        /// </summary>
        private static T Find<T>(Form form, string name) where T : Control
        {
            return (T)form.Controls.Find(name, true)[0];
        }

        /// <summary>
        /// Clicks OK; returns the text of the message box the click opened (closed at once), or null.
        /// </summary>
        private static string ClickOk(Form form)
        {
            string shown = null;
            // This is the System.Windows.Forms timer, so Tick runs on the UI thread. It can only
            // fire while something pumps messages, such as a modal message box opened by the
            // click, which is how the box gets closed and PerformClick returns.
            Timer timer = new Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                foreach (Form open in Application.OpenForms)
                {
                    // The dialog under test is skipped, and the first other visible form is taken
                    // as the message box. Only that one is closed per tick.
                    if (open != form && open.Visible)
                    {
                        shown = open.Text;
                        open.Close();
                        return;
                    }
                }
            };
            timer.Start();
            Find<Button>(form, "btnOk").PerformClick();
            // If the click opened no box, no tick has run and shown is still null.
            timer.Stop();
            timer.Dispose();
            return shown;
        }

        [Fact]
        public void CustomEventNameIsComposedAndANameInUseIsRefused()
        {
            // The collection already holds the exact name the first attempt will compose, so that
            // OK must be refused.
            var events = new CustomEventCollection { new CustomEvent("ASECus_Shop_OrderPaid") };
            using (var form = new CustomEventForm(CultureInfo.InvariantCulture, events))
            {
                form.Show();
                Assert.Equal("Custom Event", form.Text);
                Assert.False(Find<Button>(form, "btnOk").Enabled);
                // " Sh_op " plus "Order_Paid" is expected to give "ASECus_Shop_OrderPaid": the
                // prefix is trimmed, underscores are dropped from both parts, and the parts are
                // joined after "ASECus_" with one underscore.
                Find<TextBox>(form, "tbPrefix").Text = " Sh_op ";
                Find<TextBox>(form, "tbEventName").Text = "Order_Paid";
                Assert.Equal("ASECus_Shop_OrderPaid", Find<TextBox>(form, "tbCusEventName").Text);
                Assert.True(Find<Button>(form, "btnOk").Enabled);

                Assert.Equal("Error", ClickOk(form));
                Assert.Null(form.CurrentCustomEvent);

                // With an empty prefix, both the prefix and its separator go, giving
                // "ASECus_OrderPaid". That name is free, so OK succeeds.
                Find<TextBox>(form, "tbPrefix").Text = "";
                Assert.Equal("ASECus_OrderPaid", Find<TextBox>(form, "tbCusEventName").Text);
                Assert.Null(ClickOk(form));
                Assert.Equal("ASECus_OrderPaid", form.CurrentCustomEvent.EventName);
            }
        }

        [Fact]
        public void RenameSplitsTheStoredNameAndRenamesInPlace()
        {
            // For the stored name "ASECus_A_B_C", the dialog is expected to split off "A" as
            // prefix and join the rest "B_C" into "BC". The composed box still shows the stored
            // name until something is edited.
            var evt = new CustomEvent("ASECus_A_B_C");
            using (var form = new CustomEventForm(evt, CultureInfo.InvariantCulture, new CustomEventCollection { evt }))
            {
                form.Show();
                Assert.Equal("A", Find<TextBox>(form, "tbPrefix").Text);
                Assert.Equal("BC", Find<TextBox>(form, "tbEventName").Text);
                Assert.Equal("ASECus_A_B_C", Find<TextBox>(form, "tbCusEventName").Text);
                // Changing the event name to "D" recomposes "ASECus_A_D". OK writes it into the
                // same CustomEvent instance, as Assert.Same checks.
                Find<TextBox>(form, "tbEventName").Text = "D";
                Assert.Null(ClickOk(form));
                Assert.Same(evt, form.CurrentCustomEvent);
                Assert.Equal("ASECus_A_D", evt.EventName);
            }
        }

        [Fact]
        public void EditingKeepsItsOwnNameButNotASiblings()
        {
            var evt = new CustomEvent("ASECus_Paid");
            // The edited event is itself in the collection, next to a sibling named "ASECus_Sent".
            var events = new CustomEventCollection { new CustomEvent("ASECus_Sent"), evt };
            using (var form = new CustomEventForm(evt, CultureInfo.InvariantCulture, events))
            {
                form.Show();
                // Taking the sibling's name is refused, but keeping the event's own name is
                // accepted, so the uniqueness check skips the event being edited.
                Find<TextBox>(form, "tbEventName").Text = "Sent";
                Assert.Equal("Error", ClickOk(form));
                Find<TextBox>(form, "tbEventName").Text = "Paid";
                Assert.Null(ClickOk(form));
                Assert.Equal("ASECus_Paid", evt.EventName);
            }
            // This overload edits an existing top-level element, so the parent object is null.
            // Choosing a new type and pressing OK changes the element's DataType in place.
            var amount = new EventElement("Amount", "double", evt, null);
            evt.EventElements.Add(amount);
            using (var form = new EventDataForm(amount, evt, null, CultureInfo.InvariantCulture))
            {
                form.Show();
                Find<ComboBox>(form, "cbxDataType").SelectedItem = "int";
                Assert.Null(ClickOk(form));
                Assert.Equal("int", amount.DataType);
            }
        }

        [Fact]
        public void ElementNameMustBeUniqueAmongItsSiblings()
        {
            var evt = new CustomEvent("ASECus_Paid");
            evt.EventElements.Add(new EventElement("Amount", "double", evt, null));
            using (var form = new EventDataForm(evt, null, CultureInfo.InvariantCulture))
            {
                form.Show();
                Assert.Equal("ASECus_Paid", Find<TextBox>(form, "tbParentName").Text);
                // A name of only spaces keeps OK disabled, so no message box is involved here.
                Find<TextBox>(form, "tbElementName").Text = "  ";
                Assert.False(Find<Button>(form, "btnOk").Enabled);
                Find<TextBox>(form, "tbElementName").Text = "Amount";
                Assert.Equal("Error", ClickOk(form));
                Assert.Null(form.CurrentElement);

                Find<TextBox>(form, "tbElementName").Text = "Lines";
                // The "Custom Object List" type makes the result a CustomObject linked to the
                // event. The dialog does not add it to the event, so the test does, leaving it at
                // index 1 for the next form.
                Find<ComboBox>(form, "cbxDataType").SelectedItem = "Custom Object List";
                Assert.Null(ClickOk(form));
                var obj = Assert.IsType<CustomObject>(form.CurrentElement);
                Assert.Same(evt, obj.ParentEvent);
                evt.EventElements.Add(obj);
            }
            // Nested in the object, "Amount" is free; the element gets the type chosen.
            var lines = (CustomObject)evt.EventElements[1];
            // With an object as parent, the parent box shows the object's name. Uniqueness is then
            // checked among the object's children, so "Amount" passes even though the event has a
            // top-level "Amount".
            using (var form = new EventDataForm(evt, lines, CultureInfo.InvariantCulture))
            {
                form.Show();
                Assert.Equal("Lines", Find<TextBox>(form, "tbParentName").Text);
                Find<TextBox>(form, "tbElementName").Text = "Amount";
                Find<ComboBox>(form, "cbxDataType").SelectedItem = "int";
                Assert.Null(ClickOk(form));
                Assert.Equal(new[] { "Amount", "int" }, new[] { form.CurrentElement.ElementName, form.CurrentElement.DataType });
                Assert.Same(lines, form.CurrentElement.ParentObject);
            }
        }
    }
}
