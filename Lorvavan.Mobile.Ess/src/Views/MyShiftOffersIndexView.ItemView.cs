/*
 * Builds in code the visual tree for one row of the shift-offer list: a grid with three auto-sized
 * rows and two columns holding labels, badges and an icon, followed by a separator line. The
 * labels and badges bind to members of the row's ShiftOffer binding context. The two tap commands
 * are bound through MyShiftOffersIndexViewRoot to the page's binding context, so taps reach the
 * page view model rather than the offer. Styles and converters are fetched by key through
 * GetResource, so a key missing from both dictionaries throws while the row is being built. One
 * DataTrigger per status value, each made by CreateStatusTrigger, switches the status label's
 * style.
 */
using System.Collections.Generic;
using Lorvavan.Common.Mobile.Models.Api;
using Lorvavan.Mobile.Ess.Controls;
using Lorvavan.Mobile.Ess.PageTypes;
using Lorvavan.Mobile.Ess.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Lorvavan.Mobile.Ess.Views
{
    public partial class MyShiftOffersIndexView : AuthenticatedContentPage, IEssUserPage
    {
        private object GetResource(string key)
        {
            // A key defined in the page's own resources shadows the application-wide one;
            // otherwise lookup falls through to the application dictionary and its merged
            // dictionaries, and throws if the key is missing there too.
            if (Resources != null && Resources.TryGetValue(key, out var value))
            {
                return value;
            }

            return Application.Current.Resources.TryGetValue(key, out value) ? value : throw new KeyNotFoundException(key);
        }

        /// <summary>
        /// A resource stored under the key that is not a Style makes the cast throw
        /// InvalidCastException.
        /// </summary>
        private Style GetStyle(string key)
        {
            return (Style)GetResource(key);
        }

        /// <summary>
        /// Each call builds a fresh tree with no data of its own. Every binding without a source
        /// uses a relative ShiftOffer path, so it resolves only once an offer becomes the binding
        /// context of the returned root, which the children inherit.
        /// </summary>
        private object CreateShiftOfferItemView()
        {
            var root = new StackLayout
            {
                Orientation = StackOrientation.Vertical,
                Spacing = 0d,
                Padding = new Thickness(0d),
                Margin = new Thickness(0d)
            };

            var grid = new Grid
            {
                RowSpacing = 0d,
                ColumnSpacing = 0d,
                Padding = new Thickness(5d, 2d)
            };
            grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            // Star widths split the width left after padding in proportion: on a 300-unit row, 290
            // remains after 5 units each side, giving 174 and 116.
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(0.6d, GridUnitType.Star) });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(0.4d, GridUnitType.Star) });

            var viewItemTap = new TapGestureRecognizer();
            // The source is the page's root element, so the path walks to the page's binding
            // context instead of the row's offer. The parameter binding that follows has no
            // source, so it takes GlobalIdentification from the row's offer.
            viewItemTap.SetBinding(TapGestureRecognizer.CommandProperty,
                new Binding("BindingContext.ViewItemCommand", source: MyShiftOffersIndexViewRoot));
            viewItemTap.SetBinding(TapGestureRecognizer.CommandParameterProperty,
                new Binding(nameof(ShiftOffer.GlobalIdentification)));
            // The recognizer sits on the grid, not the root, so taps on the separator below it do
            // nothing.
            grid.GestureRecognizers.Add(viewItemTap);

            // Date with the actionable badge
            var dateLayout = new StackLayout { Orientation = StackOrientation.Horizontal };
            Grid.SetRow(dateLayout, 0);
            Grid.SetColumn(dateLayout, 0);

            var actionBadge = new ActionViewBadge();
            // The "." path hands the whole offer to the converter rather than a single property.
            actionBadge.SetBinding(ActionViewBadge.IsActionableProperty,
                new Binding(".", converter: (IValueConverter)GetResource("MyShiftOfferActionableBooleanConverter")));
            dateLayout.Children.Add(actionBadge);

            var dateLabel = new Label();
            // Binding to the Date part drops the time, and "d" uses the current culture's short
            // date pattern.
            dateLabel.SetBinding(Label.TextProperty, new Binding("ShiftStart.Date", stringFormat: "{0:d}"));
            dateLabel.Style = GetStyle("DateLabelOfferStyle");
            dateLayout.Children.Add(dateLabel);

            grid.Children.Add(dateLayout);

            // Timeframe
            var timeframeLayout = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                HorizontalOptions = LayoutOptions.Center,
                Spacing = 0d
            };
            Grid.SetRow(timeframeLayout, 0);
            Grid.SetColumn(timeframeLayout, 1);

            var startLabel = new Label { Style = GetStyle("TimeframeLabelOfferStyle") };
            // "H:mm" gives a 24-hour time with no leading zero on the hour, for example 7:05 or
            // 19:30.
            startLabel.SetBinding(Label.TextProperty, new Binding(nameof(ShiftOffer.ShiftStart), stringFormat: "{0:H:mm}"));
            timeframeLayout.Children.Add(startLabel);

            var dashLabel = new Label { Style = GetStyle("TimeframeLabelOfferStyle"), Text = " - " };
            timeframeLayout.Children.Add(dashLabel);

            var endLabel = new Label { Style = GetStyle("TimeframeLabelOfferStyle") };
            endLabel.SetBinding(Label.TextProperty, new Binding(nameof(ShiftOffer.ShiftEnd), stringFormat: "{0:H:mm}"));
            timeframeLayout.Children.Add(endLabel);

            grid.Children.Add(timeframeLayout);

            // Position, badge and message icon
            var positionLayout = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                Margin = new Thickness(0d, 3d, 0d, 0d)
            };
            Grid.SetRow(positionLayout, 1);
            Grid.SetColumn(positionLayout, 0);

            var positionLabel = new Label();
            positionLabel.SetBinding(Label.TextProperty, new Binding(nameof(ShiftOffer.Position)));
            positionLabel.Style = GetStyle("PositionLabelOfferStyle");
            positionLayout.Children.Add(positionLabel);

            var permanentBadge = new PermanentTemporaryBadge();
            permanentBadge.SetBinding(PermanentTemporaryBadge.IsPermanentProperty, new Binding(nameof(ShiftOffer.IsPermanent)));
            // This is set directly rather than bound, so every row shows the abbreviated form
            // whatever the offer holds.
            permanentBadge.SetValue(PermanentTemporaryBadge.IsAbbreviatedProperty, true);
            positionLayout.Children.Add(permanentBadge);

            var messageImage = new Image { Source = "shift_offer_message_small.png" };
            // The icon's visibility follows the offer message through the shared
            // StringVisibilityConverter.
            messageImage.SetBinding(VisualElement.IsVisibleProperty,
                new Binding(nameof(ShiftOffer.OfferMessage), converter: (IValueConverter)GetResource("StringVisibilityConverter")));

            var messageTap = new TapGestureRecognizer();
            messageTap.SetBinding(TapGestureRecognizer.CommandProperty,
                new Binding("BindingContext.DisplayOfferMessageCommand", source: MyShiftOffersIndexViewRoot));
            // Unlike the row tap, which passes only GlobalIdentification, this passes the whole
            // offer to the command.
            messageTap.SetBinding(TapGestureRecognizer.CommandParameterProperty, new Binding("."));
            messageImage.GestureRecognizers.Add(messageTap);
            positionLayout.Children.Add(messageImage);

            grid.Children.Add(positionLayout);

            // Address
            var addressLayout = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                Spacing = 0d
            };
            Grid.SetRow(addressLayout, 2);
            Grid.SetColumn(addressLayout, 0);

            var addressLabel = new Label { Style = GetStyle("AddressLabelOfferStyle") };
            addressLabel.SetBinding(Label.TextProperty, new Binding(nameof(ShiftOffer.AddressLine1)));
            addressLayout.Children.Add(addressLabel);

            var commaLabel = new Label { Style = GetStyle("AddressLabelOfferStyle"), Text = ", " };
            addressLayout.Children.Add(commaLabel);

            var cityLabel = new Label { Style = GetStyle("AddressLabelOfferStyle") };
            cityLabel.SetBinding(Label.TextProperty, new Binding(nameof(ShiftOffer.City)));
            addressLayout.Children.Add(cityLabel);

            grid.Children.Add(addressLayout);

            // Status
            var statusLayout = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center,
                Spacing = 0d
            };
            // The status sits under the timeframe in the right column; row 2 of that column stays
            // empty.
            Grid.SetColumn(statusLayout, 1);
            Grid.SetRow(statusLayout, 1);

            // The base style holds while Status matches none of the triggers. When one matches,
            // its setter replaces Style, and the base style comes back once the value stops
            // matching.
            var statusLabel = new Label { Style = GetStyle("BaseStatusLabelOfferStyle") };
            statusLabel.Triggers.Add(CreateStatusTrigger(ShiftOfferStatus.New, "NewStatusLabelOfferStyle"));
            statusLabel.Triggers.Add(CreateStatusTrigger(ShiftOfferStatus.Pending, "PendingStatusLabelOfferStyle"));
            statusLabel.Triggers.Add(CreateStatusTrigger(ShiftOfferStatus.Approved, "ApprovedStatusLabelOfferStyle"));
            statusLabel.Triggers.Add(CreateStatusTrigger(ShiftOfferStatus.Declined, "DeclinedStatusLabelOfferStyle"));
            statusLabel.Triggers.Add(CreateStatusTrigger(ShiftOfferStatus.Rejected, "RejectedStatusLabelOfferStyle"));
            statusLabel.Triggers.Add(CreateStatusTrigger(ShiftOfferStatus.Closed, "ClosedStatusLabelOfferStyle"));
            statusLayout.Children.Add(statusLabel);

            grid.Children.Add(statusLayout);

            root.Children.Add(grid);

            // The separator is a sibling of the grid inside the root, so it lies outside the
            // grid's padding and tap area.
            var separator = new BoxView { Style = GetStyle("SeparatorBoxViewStyle") };
            root.Children.Add(separator);

            return root;
        }

        /// <summary>
        /// The trigger compares the bound Status with the given enum value. GetResource is called
        /// at creation, so a missing style key throws when the row is built, not when the status
        /// later changes.
        /// </summary>
        private DataTrigger CreateStatusTrigger(ShiftOfferStatus status, string styleKey)
        {
            var trigger = new DataTrigger(typeof(Label))
            {
                Binding = new Binding(nameof(ShiftOffer.Status)),
                Value = status
            };
            trigger.Setters.Add(new Setter
            {
                Property = VisualElement.StyleProperty,
                Value = GetResource(styleKey)
            });
            return trigger;
        }
    }
}
