/*
 * Builds the Xamarin.Forms DataTemplate that renders each shift offer as a ViewCell holding a
 * vertical stack of labels and a checkbox. Each view binds by property path to the item's binding
 * context, so the template follows whatever list uses it. A tap anywhere on the cell passes the
 * offer's GlobalIdentification as the gesture's command parameter.
 */
using Xamarin.Forms;
using Lorvavan.Mobile.Ess.PageTypes;
using Lorvavan.Common.Mobile.Models.Api;
namespace Lorvavan.Mobile.Ess.Views
{
    public partial class AdminShiftOffersIndexView : IEssAdminPage
    {
        private static DataTemplate CreateShiftOfferItemTemplate() =>
            new DataTemplate(() =>
            {
                var dayLabel = new Label { FontAttributes = FontAttributes.Bold };
                // The path goes through ShiftStart's Date, and "D" is the long date pattern, so
                // this label shows only the day; the times appear on the next row.
                dayLabel.SetBinding(Label.TextProperty, "ShiftStart.Date", stringFormat: "{0:D}");

                var startLabel = new Label();
                // "t" is the culture's short time pattern, so only hours and minutes show here and
                // in endLabel.
                startLabel.SetBinding(Label.TextProperty, nameof(ShiftOffer.ShiftStart), stringFormat: "{0:t}");

                var endLabel = new Label();
                endLabel.SetBinding(Label.TextProperty, nameof(ShiftOffer.ShiftEnd), stringFormat: "{0:t}");

                var positionLabel = new Label();
                positionLabel.SetBinding(Label.TextProperty, nameof(ShiftOffer.Position));

                // Disabled so it only displays IsPermanent and cannot be toggled.
                var permanentCheckBox = new CheckBox { IsEnabled = false };
                permanentCheckBox.SetBinding(CheckBox.IsCheckedProperty, nameof(ShiftOffer.IsPermanent));

                var recipientLabel = new Label();
                recipientLabel.SetBinding(Label.TextProperty, nameof(ShiftOffer.Recipient));

                var addressLabel = new Label();
                addressLabel.SetBinding(Label.TextProperty, nameof(ShiftOffer.AddressLine1));

                var cityLabel = new Label();
                cityLabel.SetBinding(Label.TextProperty, nameof(ShiftOffer.City));

                var tapGesture = new TapGestureRecognizer();
                tapGesture.SetBinding(TapGestureRecognizer.CommandParameterProperty, nameof(ShiftOffer.GlobalIdentification));

                var layout = new StackLayout
                {
                    Children =
                    {
                        dayLabel,
                        new StackLayout { Orientation = StackOrientation.Horizontal, Children = { startLabel, endLabel } },
                        positionLabel,
                        permanentCheckBox,
                        recipientLabel,
                        addressLabel,
                        cityLabel
                    }
                };
                // The recognizer is attached to the outer stack, so a tap on any child triggers
                // it.
                layout.GestureRecognizers.Add(tapGesture);

                // ViewCell wraps the layout because list templates must produce a Cell.
                return new ViewCell { View = layout };
            });
    }
}
