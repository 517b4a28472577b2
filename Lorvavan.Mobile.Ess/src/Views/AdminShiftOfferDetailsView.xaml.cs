/*
 * Builds, entirely in code, an admin page showing one shift offer's details, with Approve and
 * Decline buttons. The constructor applies application-wide resources and binds the page's
 * BindingContext to the view model found in the "Locator" resource. It then builds the layout,
 * whose labels and buttons bind against that context, and keeps the view model in a field.
 * OnAppearing passes the stored offer guid to the view model's load command, and OnDisappearing
 * runs its unload command. The binding context must be set before the layout is built and before
 * the field is read, which the constructor's order ensures.
 */
using Xamarin.CommunityToolkit.Converters;
using System;
using System.Collections.Generic;
using Lorvavan.Mobile.Ess.Controls;
using Lorvavan.Mobile.Ess.ViewModels;
using Lorvavan.Mobile.Localization;
using Xamarin.Forms;

namespace Lorvavan.Mobile.Ess.Views {
    public partial class AdminShiftOfferDetailsView : Lorvavan.Mobile.Ess.Controls.AuthenticatedContentPage, Lorvavan.Mobile.Ess.PageTypes.IEssAdminPage {

        private AdminShiftOfferDetailsView AdminShiftOfferDetailsViewRoot;
        private ColumnDefinition TitleColumn;
        private ColumnDefinition ValueColumn;
        /// <summary>
        /// Nine Auto-height rows, used as grid row indexes 0 to 8 in the order they are added
        /// below.
        /// </summary>
        private RowDefinition PrimaryTemporaryBadgeRow0;
        private RowDefinition RecipientRow1;
        private RowDefinition DateRow2;
        private RowDefinition TimeRow3;
        private RowDefinition WorksiteRow4;
        private RowDefinition PositionRow5;
        private RowDefinition AddressRow6;
        private RowDefinition PublishedRow7;
        private RowDefinition ShiftRespondedRow8;

        private readonly Guid shiftOfferGuid;
        private readonly AdminShiftOfferDetailsViewModel viewModel;

        /// <summary>
        /// Passes Guid.Empty through, so LoadedCommand later receives an empty guid.
        /// </summary>
        public AdminShiftOfferDetailsView() : this(Guid.Empty) {
        }

        public AdminShiftOfferDetailsView(Guid shiftOfferGuid) {
            this.shiftOfferGuid = shiftOfferGuid;
            // FindApplicationResource throws KeyNotFoundException if any of these keys is missing,
            // so construction fails rather than yielding an unstyled page.
            Style = (Style)FindApplicationResource("BasePageStyle");
            ControlTemplate = (ControlTemplate)FindApplicationResource("AuthenticatedPageControlTemplate");
            Title = StringResources.ShiftOfferDetailsView_Title;
            // Resolves the view model by indexing the locator with
            // "[AdminShiftOfferDetailsViewModel]". This must come before __InitComponentRuntime so
            // every child control inherits this context.
            SetBinding(BindingContextProperty, new Binding("[AdminShiftOfferDetailsViewModel]", source: FindApplicationResource("Locator")));

            var titleView = new CustomNavigationTitleView();
            titleView.SetBinding(CustomNavigationTitleView.TitleProperty, new Binding(nameof(Title), source: this));
            titleView.SetValue(CustomNavigationTitleView.ImageProperty, "admin_shift_offers_nav_bar.png");
            NavigationPage.SetTitleView(this, titleView);

            __InitComponentRuntime();
            // The 'as' cast leaves the field null when the resolved context is not an
            // AdminShiftOfferDetailsViewModel. OnAppearing and OnDisappearing use the field
            // directly.
            viewModel = BindingContext as AdminShiftOfferDetailsViewModel;
        }

        protected override void OnAppearing() {
            // The returned task is not awaited, so the page keeps appearing while the offer loads,
            // and bound labels update when ShiftOffer changes.
            viewModel.LoadedCommand.ExecuteAsync(shiftOfferGuid);
        }

        protected override void OnDisappearing() {
            viewModel.UnloadedCommand.Execute(null);
        }

        private static object FindApplicationResource(string key) {
            // Looks only in Application.Current.Resources, not page-level resources. The exception
            // message is the missing key.
            return Application.Current.Resources.TryGetValue(key, out var value) ? value : throw new KeyNotFoundException(key);
        }

        private void __InitComponentRuntime() {
            AdminShiftOfferDetailsViewRoot = this;

            TitleColumn = new ColumnDefinition { Width = GridLength.Auto };
            ValueColumn = new ColumnDefinition { Width = GridLength.Star };

            PrimaryTemporaryBadgeRow0 = new RowDefinition { Height = GridLength.Auto };
            RecipientRow1 = new RowDefinition { Height = GridLength.Auto };
            DateRow2 = new RowDefinition { Height = GridLength.Auto };
            TimeRow3 = new RowDefinition { Height = GridLength.Auto };
            WorksiteRow4 = new RowDefinition { Height = GridLength.Auto };
            PositionRow5 = new RowDefinition { Height = GridLength.Auto };
            AddressRow6 = new RowDefinition { Height = GridLength.Auto };
            PublishedRow7 = new RowDefinition { Height = GridLength.Auto };
            ShiftRespondedRow8 = new RowDefinition { Height = GridLength.Auto };

            var grid = new Grid { Padding = new Thickness(16), ColumnSpacing = 12, RowSpacing = 8 };
            grid.ColumnDefinitions.Add(TitleColumn);
            grid.ColumnDefinitions.Add(ValueColumn);
            grid.RowDefinitions.Add(PrimaryTemporaryBadgeRow0);
            grid.RowDefinitions.Add(RecipientRow1);
            grid.RowDefinitions.Add(DateRow2);
            grid.RowDefinitions.Add(TimeRow3);
            grid.RowDefinitions.Add(WorksiteRow4);
            grid.RowDefinitions.Add(PositionRow5);
            grid.RowDefinitions.Add(AddressRow6);
            grid.RowDefinitions.Add(PublishedRow7);
            grid.RowDefinitions.Add(ShiftRespondedRow8);

            // The text defaults to "Temporary". The trigger sets "Permanent" only while
            // ShiftOffer.IsPermanent is true, and the default returns when it is false.
            var badgeLabel = new Label { Text = "Temporary", FontAttributes = FontAttributes.Bold };
            var permanentTrigger = new DataTrigger(typeof(Label)) { Binding = new Binding("ShiftOffer.IsPermanent"), Value = true };
            permanentTrigger.Setters.Add(new Setter { Property = Label.TextProperty, Value = "Permanent" });
            badgeLabel.Triggers.Add(permanentTrigger);
            grid.Children.Add(badgeLabel, 0, 0);

            var statusLabel = new Label { HorizontalTextAlignment = TextAlignment.End };
            statusLabel.SetBinding(Label.TextProperty, "ShiftOffer.Status");
            grid.Children.Add(statusLabel, 1, 0);

            AddValueRow(grid, 1, "Recipient", "ShiftOffer.Recipient", null);
            // "{0:d}" shows the short date in the current culture, for example 3/14/2024 in en-US.
            AddValueRow(grid, 2, "Date", "ShiftOffer.ShiftStart", "{0:d}");

            grid.Children.Add(new Label { Text = "Time", FontAttributes = FontAttributes.Bold }, 0, 3);
            var startLabel = new Label();
            // Start and end sit side by side in one cell. A 09:00 to 17:00 shift shows "9:00 AM"
            // and "- 5:00 PM" in en-US.
            startLabel.SetBinding(Label.TextProperty, "ShiftOffer.ShiftStart", stringFormat: "{0:t}");
            var endLabel = new Label();
            endLabel.SetBinding(Label.TextProperty, "ShiftOffer.ShiftEnd", stringFormat: "- {0:t}");
            grid.Children.Add(new StackLayout { Orientation = StackOrientation.Horizontal, Children = { startLabel, endLabel } }, 1, 3);

            AddValueRow(grid, 4, "Worksite", "ShiftOffer.Worksite", null);
            AddValueRow(grid, 5, "Position", "ShiftOffer.Position", null);

            var addressTitleLabel = new Label { Text = "Address", FontAttributes = FontAttributes.Bold };
            // Both the title and the value are hidden when FullAddress is null or empty, so this
            // Auto-height row holds no visible content.
            addressTitleLabel.SetBinding(IsVisibleProperty, "ShiftOffer.FullAddress", converter: new IsNotNullOrEmptyConverter());
            grid.Children.Add(addressTitleLabel, 0, 6);
            var addressLabel = new Label();
            addressLabel.SetBinding(Label.TextProperty, "ShiftOffer.FullAddress");
            addressLabel.SetBinding(IsVisibleProperty, "ShiftOffer.FullAddress", converter: new IsNotNullOrEmptyConverter());
            grid.Children.Add(addressLabel, 1, 6);

            // "{0:g}" gives the culture's short date plus short time. Row 8 below uses the same
            // format for the employee's response date.
            AddValueRow(grid, 7, "Published", "ShiftOffer.PublishDate", "{0:g}");
            AddValueRow(grid, 8, "Responded", "ShiftOffer.EmployeeResponseDate", "{0:g}");

            var approveButton = new Button { Text = "Approve", HorizontalOptions = LayoutOptions.FillAndExpand };
            approveButton.SetBinding(Button.CommandProperty, "ApproveCommand");
            var declineButton = new Button { Text = "Decline", HorizontalOptions = LayoutOptions.FillAndExpand };
            declineButton.SetBinding(Button.CommandProperty, "DeclineCommand");

            var buttonsLayout = new StackLayout {
                Orientation = StackOrientation.Horizontal,
                Padding = new Thickness(16, 0, 16, 16),
                Children = { approveButton, declineButton }
            };
            // Hides both buttons together unless the view model's CanAcceptOrDecline is true. The
            // buttons run ApproveCommand and DeclineCommand from the same context.
            buttonsLayout.SetBinding(IsVisibleProperty, "CanAcceptOrDecline");

            // Wrapping the grid and buttons in a ScrollView keeps the buttons reachable when the
            // rows exceed the screen height.
            Content = new ScrollView {
                Content = new StackLayout { Children = { grid, buttonsLayout } }
            };
        }

        /// <summary>
        /// Puts a bold title in column 0 and a label bound to the given path in column 1. A null
        /// stringFormat leaves the bound value unformatted.
        /// </summary>
        private static void AddValueRow(Grid grid, int row, string title, string path, string stringFormat) {
            grid.Children.Add(new Label { Text = title, FontAttributes = FontAttributes.Bold }, 0, row);
            var valueLabel = new Label();
            valueLabel.SetBinding(Label.TextProperty, path, stringFormat: stringFormat);
            grid.Children.Add(valueLabel, 1, row);
        }
    }
}
