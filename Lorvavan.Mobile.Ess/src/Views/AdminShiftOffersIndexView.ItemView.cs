/*
 * Builds, in code, the view for one shift offer in an admin list: a vertical stack holding a
 * four-row, two-column grid of labels and badges, followed by a separator. Unsourced bindings
 * resolve against the offer set as the row's binding context. The tap command instead binds
 * through the page to reach its view model, and passes the offer's GlobalIdentification as the
 * parameter. Styles and the converter come from FindStaticResource at build time. The status label
 * restyles itself through DataTriggers made by CreateStatusTrigger.
 */
using Lorvavan.Common.Mobile.Models.Api;
using Lorvavan.Mobile.Ess.ViewModels;
using Lorvavan.Mobile.Localization;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Lorvavan.Mobile.Ess.Views
{
    public partial class AdminShiftOffersIndexView : Controls.AuthenticatedContentPage, PageTypes.IEssAdminPage
    {
        /// <summary>
        /// Each call builds a fresh, unshared tree and resolves every resource key while building,
        /// so a missing key fails here rather than when the row is shown.
        /// </summary>
        private View CreateShiftOfferItemView()
        {
            // Zero spacing, margin and padding let the separator sit directly under the grid, so
            // only the grid's own margin spaces the rows.
            var root = new StackLayout
            {
                Orientation = StackOrientation.Vertical,
                Spacing = 0d,
                Margin = new Thickness(0d),
                Padding = new Thickness(0d)
            };

            var grid = new Grid
            {
                RowSpacing = 0d,
                ColumnSpacing = 0d,
                Margin = new Thickness(12d, 15d)
            };
            // The four auto rows size to their content: date and time, position, recipient, then
            // address.
            grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            // With no fixed or auto columns, the star weights split the full width 60/40, for
            // example 180 and 120 units of a 300-unit row.
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(0.6, GridUnitType.Star) });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(0.4, GridUnitType.Star) });

            var tapGesture = new TapGestureRecognizer();
            // The source of this binding is the page, so the path reaches the command on the
            // page's binding context; without it, the lookup would run against the offer item,
            // which carries no such command.
            tapGesture.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("BindingContext.ViewItemCommand", source: this));
            // No source is given, so this resolves against the row's own binding context and hands
            // the offer's GlobalIdentification to the command.
            tapGesture.SetBinding(TapGestureRecognizer.CommandParameterProperty, new Binding("GlobalIdentification"));
            // The recognizer is attached to the grid alone, so the separator added to the root
            // below does not react to taps.
            grid.GestureRecognizers.Add(tapGesture);

            // Row 0, column 0: actionable badge and date
            var dateLayout = new StackLayout { Orientation = StackOrientation.Horizontal };
            Grid.SetRow(dateLayout, 0);
            Grid.SetColumn(dateLayout, 0);
            var actionBadge = new Controls.ActionViewBadge();
            // Path "." passes the whole offer to the converter, which derives the badge's
            // actionable flag from it.
            actionBadge.SetBinding(Controls.ActionViewBadge.IsActionableProperty,
                new Binding(".", converter: (IValueConverter)FindStaticResource("AdminShiftOfferActionableBooleanConverter")));
            dateLayout.Children.Add(actionBadge);
            var dateLabel = new Label { Style = (Style)FindStaticResource("DateLabelOfferStyle") };
            // Taking .Date drops the time part, and "{0:d}" prints it in the current culture's
            // short date pattern.
            dateLabel.SetBinding(Label.TextProperty, new Binding("ShiftStart.Date", stringFormat: "{0:d}"));
            dateLayout.Children.Add(dateLabel);
            grid.Children.Add(dateLayout);

            // Row 0, column 1: timeframe
            var timeframeLayout = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                HorizontalOptions = LayoutOptions.Center,
                Spacing = 0d
            };
            Grid.SetRow(timeframeLayout, 0);
            Grid.SetColumn(timeframeLayout, 1);
            var startLabel = new Label { Style = (Style)FindStaticResource("TimeframeLabelOfferStyle") };
            // "H:mm" is a 24-hour clock with no leading zero on the hour, so a start at 5:30 PM
            // reads 17:30 and one at 9:05 AM reads 9:05.
            startLabel.SetBinding(Label.TextProperty, new Binding("ShiftStart", stringFormat: "{0:H:mm}"));
            timeframeLayout.Children.Add(startLabel);
            // Zero spacing in the parent means the spaces inside " - " are the only gap between
            // the two times.
            var dashLabel = new Label { Style = (Style)FindStaticResource("TimeframeLabelOfferStyle"), Text = " - " };
            timeframeLayout.Children.Add(dashLabel);
            var endLabel = new Label { Style = (Style)FindStaticResource("TimeframeLabelOfferStyle") };
            endLabel.SetBinding(Label.TextProperty, new Binding("ShiftEnd", stringFormat: "{0:H:mm}"));
            timeframeLayout.Children.Add(endLabel);
            grid.Children.Add(timeframeLayout);

            // Row 1, column 0: position and permanent/temporary badge
            var positionLayout = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                Margin = new Thickness(0d, 3d, 0d, 0d)
            };
            Grid.SetRow(positionLayout, 1);
            Grid.SetColumn(positionLayout, 0);
            var positionLabel = new Label();
            positionLabel.SetBinding(Label.TextProperty, new Binding("Position"));
            positionLabel.Style = (Style)FindStaticResource("PositionLabelOfferStyle");
            positionLayout.Children.Add(positionLabel);
            var permanentBadge = new Controls.PermanentTemporaryBadge();
            permanentBadge.SetBinding(Controls.PermanentTemporaryBadge.IsPermanentProperty, new Binding("IsPermanent"));
            // This value is set once rather than bound, so every row in this list shows the short
            // form of the badge.
            permanentBadge.SetValue(Controls.PermanentTemporaryBadge.IsAbbreviatedProperty, true);
            positionLayout.Children.Add(permanentBadge);
            grid.Children.Add(positionLayout);

            // Row 2, column 0: recipient
            var recipientLabel = new Label();
            Grid.SetRow(recipientLabel, 2);
            Grid.SetColumn(recipientLabel, 0);
            recipientLabel.Style = (Style)FindStaticResource("PositionLabelOfferStyle");
            recipientLabel.SetBinding(Label.TextProperty, new Binding("Recipient"));
            grid.Children.Add(recipientLabel);

            // Row 3, column 0: address
            var addressLayout = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                Spacing = 0d
            };
            Grid.SetRow(addressLayout, 3);
            Grid.SetColumn(addressLayout, 0);
            var addressLineLabel = new Label { Style = (Style)FindStaticResource("AddressLabelOfferStyle") };
            addressLineLabel.SetBinding(Label.TextProperty, new Binding("AddressLine1"));
            addressLayout.Children.Add(addressLineLabel);
            var commaLabel = new Label { Style = (Style)FindStaticResource("AddressLabelOfferStyle"), Text = ", " };
            addressLayout.Children.Add(commaLabel);
            var cityLabel = new Label { Style = (Style)FindStaticResource("AddressLabelOfferStyle") };
            cityLabel.SetBinding(Label.TextProperty, new Binding("City"));
            addressLayout.Children.Add(cityLabel);
            grid.Children.Add(addressLayout);

            // Rows 1-3, column 1: status
            var statusLayout = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Start,
                Spacing = 0d
            };
            // Starting at row 1 and spanning 3 rows, the status covers the position, recipient and
            // address rows. VerticalOptions.Start pins it to the top of that block.
            Grid.SetColumn(statusLayout, 1);
            Grid.SetRow(statusLayout, 1);
            Grid.SetRowSpan(statusLayout, 3);
            // The base style stays in effect whenever Status matches none of the six triggers
            // below.
            var statusLabel = new Label { Style = (Style)FindStaticResource("BaseStatusLabelOfferStyle") };
            statusLabel.Triggers.Add(CreateStatusTrigger(ShiftOfferStatus.New, "NewStatusLabelOfferStyle"));
            statusLabel.Triggers.Add(CreateStatusTrigger(ShiftOfferStatus.Pending, "PendingStatusLabelOfferStyle"));
            statusLabel.Triggers.Add(CreateStatusTrigger(ShiftOfferStatus.Approved, "ApprovedStatusLabelOfferStyle"));
            statusLabel.Triggers.Add(CreateStatusTrigger(ShiftOfferStatus.Declined, "DeclinedStatusLabelOfferStyle"));
            statusLabel.Triggers.Add(CreateStatusTrigger(ShiftOfferStatus.Rejected, "RejectedStatusLabelOfferStyle"));
            statusLabel.Triggers.Add(CreateStatusTrigger(ShiftOfferStatus.Closed, "ClosedStatusLabelOfferStyle"));
            statusLayout.Children.Add(statusLabel);
            grid.Children.Add(statusLayout);

            root.Children.Add(grid);

            var separator = new BoxView { Style = (Style)FindStaticResource("SeparatorBoxViewStyle") };
            root.Children.Add(separator);

            return root;
        }

        private DataTrigger CreateStatusTrigger(ShiftOfferStatus status, string styleKey)
        {
            // Status is compared to the trigger's value. On a match the setter applies, and it is
            // undone once the value no longer matches.
            return new DataTrigger(typeof(Label))
            {
                Binding = new Binding("Status"),
                Value = status,
                Setters =
                {
                    new Setter
                    {
                        // This setter replaces the label's whole Style, so the base style stops
                        // applying while the trigger is active. Any look a status style needs from
                        // the base must therefore come from that status style itself.
                        Property = VisualElement.StyleProperty,
                        Value = FindStaticResource(styleKey)
                    }
                }
            };
        }

        /// <summary>
        /// Looks a key up in the page's own Resources first, then falls back to
        /// Application.Current.Resources. A key present in neither makes FindApplicationResource throw
        /// KeyNotFoundException, so every style and converter key used in this file must be defined
        /// in one of the two dictionaries.
        /// </summary>
        private object FindStaticResource(string key)
        {
            // The null check keeps a page with no dictionary of its own falling straight through
            // to the application lookup.
            if (Resources != null && Resources.TryGetValue(key, out var value))
                return value;
            return FindApplicationResource(key);
        }
    }
}
