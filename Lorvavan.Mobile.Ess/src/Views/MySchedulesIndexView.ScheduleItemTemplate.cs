/*
 * Builds, in code, the view for one schedule row: a SwipeView whose content shows the shift's
 * date, position, address, start and end times and punch times, and whose right-hand swipe items
 * create or cancel a shift removal request. Row fields bind to the item's own binding context,
 * while all four commands bind through FindReference to the BindingContext of the element named
 * MySchedulesIndexViewRoot, so the commands live on the page's view model. Three of those commands
 * also pass the row's GlobalIdentification as their parameter. Styles, colours and converters come
 * from FindResource, and both lookups throw KeyNotFoundException on a missing key or name, so a
 * bad key fails while the row is being created rather than leaving it half built.
 */
using System.Collections.Generic;
using Lorvavan.Mobile.Ess.Controls;
using Lorvavan.Mobile.Localization;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
namespace Lorvavan.Mobile.Ess.Views
{
    public partial class MySchedulesIndexView : global::Lorvavan.Mobile.Ess.Controls.AuthenticatedContentPage, global::Lorvavan.Mobile.Ess.PageTypes.IEssUserPage
    {
        private sealed partial class ScheduleItemTemplate
        {
            /// <summary>
            /// Each call creates a new set of controls and returns a new SwipeView, so no control
            /// is shared between rows. Every control is declared first, then configured and nested
            /// from the leaves up. The SwipeView is returned as object. Any FindResource or
            /// FindReference miss below throws out of this method.
            /// </summary>
            internal object LoadDataTemplate()
            {
                var createRequestLabel = new Label();
                var createRequestGrid = new Grid();
                var createRequestSwipeItem = new SwipeItemView();
                var cancelRequestLabel = new Label();
                var cancelRequestGrid = new Grid();
                var cancelRequestSwipeItem = new SwipeItemView();
                var swipeItems = new SwipeItems();
                var itemTapGestureRecognizer = new TapGestureRecognizer();
                var actionViewBadge = new ActionViewBadge();
                var dateLabel = new Label();
                var warningTapGestureRecognizer = new TapGestureRecognizer();
                var warningImage = new Image();
                var actionViewButtonAndDateStackLayout = new StackLayout();
                var positionLabel = new Label();
                var permanentTemporaryBadge = new PermanentTemporaryBadge();
                var positionAndPermanentTemporaryBadgeStackLayout = new StackLayout();
                var addressLine1Label = new Label();
                var addressSeparatorLabel = new Label();
                var cityLabel = new Label();
                var addressStackLayout = new StackLayout();
                var startTimeLabel = new Label();
                var timeSeparatorLabel = new Label();
                var endTimeLabel = new Label();
                var timeframeStackLayout = new StackLayout();
                var swipeImage = new Image();
                var inOutImage = new Image();
                var inTitleLabel = new Label();
                var outTitleLabel = new Label();
                var punchInLabel = new Label();
                var punchOutLabel = new Label();
                var inOutGrid = new Grid();
                var inOutFrame = new Frame();
                var contentGrid = new Grid();
                var separatorBoxView = new BoxView();
                var contentStackLayout = new StackLayout();
                var swipeView = new SwipeView();

                // The name scope is attached to the SwipeView, which is the root of the row, so
                // the two registered names resolve per row and do not clash with the same names in
                // other rows.
                var nameScope = new NameScope();
                NameScope.SetNameScope(swipeView, nameScope);
                ((INameScope)nameScope).RegisterName("ActionViewButtonAndDateStackLayout", actionViewButtonAndDateStackLayout);
                // StyleId is filled with the registered name only when nothing has set it yet, so
                // an existing value is kept.
                if (actionViewButtonAndDateStackLayout.StyleId == null)
                    actionViewButtonAndDateStackLayout.StyleId = "ActionViewButtonAndDateStackLayout";
                ((INameScope)nameScope).RegisterName("PositionAndPermanentTemporaryBadgeStackLayout", positionAndPermanentTemporaryBadgeStackLayout);
                if (positionAndPermanentTemporaryBadgeStackLayout.StyleId == null)
                    positionAndPermanentTemporaryBadgeStackLayout.StyleId = "PositionAndPermanentTemporaryBadgeStackLayout";

                // Reveal mode uncovers the items under the content as the row slides, and Close
                // snaps the row shut after an item is invoked, so it does not stay open after the
                // command runs.
                swipeItems.Mode = SwipeMode.Reveal;
                swipeItems.SwipeBehaviorOnInvoked = SwipeBehaviorOnInvoked.Close;

                // Each swipe item gets one background colour for the light theme and one for the
                // dark theme, picked by the current app theme.
                createRequestSwipeItem.SetOnAppTheme(VisualElement.BackgroundColorProperty,
                    FindResource("CreateRequestButtonBackgroundColor_Light"),
                    FindResource("CreateRequestButtonBackgroundColor_Dark"));
                // The command is read from the page's BindingContext via the named root, while the
                // parameter binds to GlobalIdentification on the item itself, so the page command
                // learns which shift was swiped.
                createRequestSwipeItem.SetBinding(SwipeItemView.CommandProperty,
                    new Binding("BindingContext.CreateShiftRemovalRequestCommand", source: FindReference("MySchedulesIndexViewRoot")));
                createRequestSwipeItem.SetBinding(SwipeItemView.CommandParameterProperty, new Binding("GlobalIdentification"));
                // Hidden by default; the MultiTrigger below sets it visible only while both
                // conditions hold, and when either stops holding the trigger reverts to this false
                // value. For example, CanCreateShiftRemovalRequest true with
                // HasPendingShiftRemovalRequest false shows it, and any pending request hides it.
                createRequestSwipeItem.IsVisible = false;
                var createRequestTrigger = new MultiTrigger(typeof(SwipeItemView));
                createRequestTrigger.Conditions.Add(new BindingCondition
                {
                    Binding = new Binding("CanCreateShiftRemovalRequest"),
                    Value = "True"
                });
                createRequestTrigger.Conditions.Add(new BindingCondition
                {
                    Binding = new Binding("HasPendingShiftRemovalRequest"),
                    Value = "False"
                });
                createRequestTrigger.Setters.Add(new Setter { Property = VisualElement.IsVisibleProperty, Value = true });
                createRequestSwipeItem.Triggers.Add(createRequestTrigger);
                // The 100-unit width request with 15 units of side padding leaves about 70 units
                // for the label, which is why the label wraps by word.
                createRequestGrid.Padding = new Thickness(15, 0);
                createRequestGrid.WidthRequest = 100.0;
                createRequestLabel.HorizontalOptions = LayoutOptions.Center;
                createRequestLabel.VerticalOptions = LayoutOptions.Center;
                createRequestLabel.HorizontalTextAlignment = TextAlignment.Center;
                createRequestLabel.VerticalTextAlignment = TextAlignment.Center;
                createRequestLabel.LineBreakMode = LineBreakMode.WordWrap;
                createRequestLabel.Text = StringResources.Tlm_CreateShiftRemovalRequestButtonText;
                createRequestLabel.TextColor = Color.White;
                createRequestLabel.FontAttributes = FontAttributes.Bold;
                createRequestGrid.Children.Add(createRequestLabel);
                createRequestSwipeItem.Content = createRequestGrid;
                swipeItems.Add(createRequestSwipeItem);

                // Mirrors the create item's setup, but its command cancels the pending request and
                // its visibility follows one flag instead of a trigger.
                cancelRequestSwipeItem.SetOnAppTheme(VisualElement.BackgroundColorProperty,
                    FindResource("CancelRequestButtonBackgroundColor_Light"),
                    FindResource("CancelRequestButtonBackgroundColor_Dark"));
                cancelRequestSwipeItem.SetBinding(SwipeItemView.CommandProperty,
                    new Binding("BindingContext.CancelPendingShiftRemovalRequestCommand", source: FindReference("MySchedulesIndexViewRoot")));
                cancelRequestSwipeItem.SetBinding(SwipeItemView.CommandParameterProperty, new Binding("GlobalIdentification"));
                // Visible exactly while a request is pending, which is the opposite of one create
                // condition. When neither create is allowed nor a request is pending, both items
                // are hidden and the swipe reveals nothing.
                cancelRequestSwipeItem.SetBinding(VisualElement.IsVisibleProperty, new Binding("HasPendingShiftRemovalRequest"));
                cancelRequestGrid.Padding = new Thickness(15, 0);
                cancelRequestGrid.WidthRequest = 100.0;
                cancelRequestLabel.HorizontalOptions = LayoutOptions.Center;
                cancelRequestLabel.VerticalOptions = LayoutOptions.Center;
                cancelRequestLabel.HorizontalTextAlignment = TextAlignment.Center;
                cancelRequestLabel.VerticalTextAlignment = TextAlignment.Center;
                cancelRequestLabel.LineBreakMode = LineBreakMode.WordWrap;
                cancelRequestLabel.Text = StringResources.Tlm_CancelShiftRemovalRequestButtonText;
                cancelRequestLabel.TextColor = Color.White;
                cancelRequestLabel.FontAttributes = FontAttributes.Bold;
                cancelRequestGrid.Children.Add(cancelRequestLabel);
                cancelRequestSwipeItem.Content = cancelRequestGrid;
                swipeItems.Add(cancelRequestSwipeItem);
                // Both items go into the same SwipeItems, so they appear on the right side of the
                // row.
                swipeView.RightItems = swipeItems;

                contentStackLayout.Orientation = StackOrientation.Vertical;
                contentStackLayout.Spacing = 0.0;
                contentStackLayout.Margin = new Thickness(0);
                contentStackLayout.Padding = new Thickness(0);
                // A tap anywhere on the row content runs the page's ViewItemCommand with the row's
                // GlobalIdentification. Spacing, margin and padding are zero so the separator sits
                // flush under the grid.
                itemTapGestureRecognizer.SetBinding(TapGestureRecognizer.CommandProperty,
                    new Binding("BindingContext.ViewItemCommand", source: FindReference("MySchedulesIndexViewRoot")));
                itemTapGestureRecognizer.SetBinding(TapGestureRecognizer.CommandParameterProperty, new Binding("GlobalIdentification"));
                contentStackLayout.GestureRecognizers.Add(itemTapGestureRecognizer);

                // Two columns: the first takes the remaining width (star) and the second is sized
                // to its content (auto). The three auto rows hold date, position and address on
                // the left; the right column holds the timeframe in row 0 and the swipe hint or
                // punch frame across rows 1 and 2.
                contentGrid.ColumnSpacing = 0.0;
                contentGrid.RowSpacing = 0.0;
                contentGrid.Padding = new Thickness(5);
                contentGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
                contentGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
                contentGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
                contentGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
                contentGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });

                actionViewButtonAndDateStackLayout.Orientation = StackOrientation.Horizontal;
                Grid.SetRow(actionViewButtonAndDateStackLayout, 0);
                Grid.SetColumn(actionViewButtonAndDateStackLayout, 0);
                actionViewButtonAndDateStackLayout.Margin = new Thickness(0, 0, 0, 5);
                // Binding to "." passes the whole schedule item to the converter, which decides
                // IsActionable from it instead of from a single property.
                actionViewBadge.SetBinding(ActionViewBadge.IsActionableProperty,
                    new Binding(".", converter: (IValueConverter)FindResource("ScheduleIsActionableBooleanConverter")));
                actionViewButtonAndDateStackLayout.Children.Add(actionViewBadge);
                // The "d" format prints StartTime as a short date in the current culture, so a US
                // culture shows 3/14/2024 for the 14th of March.
                dateLabel.SetBinding(Label.TextProperty, new Binding("StartTime", stringFormat: "{0:d}"));
                dateLabel.Style = (Style)FindResource("DateLabelOfferStyle");
                actionViewButtonAndDateStackLayout.Children.Add(dateLabel);
                // The warning icon shows only while a removal request is pending. Tapping it runs
                // the page's DisplayRequestDetailsCommand; this recognizer has no CommandParameter
                // binding.
                warningImage.Source = "warning_small.png";
                warningImage.SetBinding(VisualElement.IsVisibleProperty, new Binding("HasPendingShiftRemovalRequest"));
                warningTapGestureRecognizer.SetBinding(TapGestureRecognizer.CommandProperty,
                    new Binding("BindingContext.DisplayRequestDetailsCommand", source: FindReference("MySchedulesIndexViewRoot")));
                warningImage.GestureRecognizers.Add(warningTapGestureRecognizer);
                actionViewButtonAndDateStackLayout.Children.Add(warningImage);
                contentGrid.Children.Add(actionViewButtonAndDateStackLayout);

                positionAndPermanentTemporaryBadgeStackLayout.Orientation = StackOrientation.Horizontal;
                Grid.SetRow(positionAndPermanentTemporaryBadgeStackLayout, 1);
                Grid.SetColumn(positionAndPermanentTemporaryBadgeStackLayout, 0);
                positionAndPermanentTemporaryBadgeStackLayout.Margin = new Thickness(0, 0, 0, 5);
                positionLabel.SetBinding(Label.TextProperty, new Binding("Position"));
                positionLabel.Style = (Style)FindResource("PositionLabelOfferStyle");
                positionAndPermanentTemporaryBadgeStackLayout.Children.Add(positionLabel);
                // IsPermanent follows the item, while IsAbbreviated is set once as a fixed value
                // for every row.
                permanentTemporaryBadge.SetBinding(PermanentTemporaryBadge.IsPermanentProperty, new Binding("IsPermanent"));
                permanentTemporaryBadge.SetValue(PermanentTemporaryBadge.IsAbbreviatedProperty, true);
                positionAndPermanentTemporaryBadgeStackLayout.Children.Add(permanentTemporaryBadge);
                contentGrid.Children.Add(positionAndPermanentTemporaryBadgeStackLayout);

                // Street, a literal comma separator and city sit side by side with zero spacing
                // and no wrapping. For AddressLine1 "12 Elm St" and City "Oakdale" the row reads
                // "12 Elm St, Oakdale".
                addressStackLayout.Orientation = StackOrientation.Horizontal;
                Grid.SetRow(addressStackLayout, 2);
                Grid.SetColumn(addressStackLayout, 0);
                addressStackLayout.Spacing = 0.0;
                addressStackLayout.HorizontalOptions = LayoutOptions.Start;
                addressLine1Label.Style = (Style)FindResource("AddressLabelOfferStyle");
                addressLine1Label.LineBreakMode = LineBreakMode.NoWrap;
                addressLine1Label.SetBinding(Label.TextProperty, new Binding("AddressLine1"));
                addressStackLayout.Children.Add(addressLine1Label);
                addressSeparatorLabel.Style = (Style)FindResource("AddressLabelOfferStyle");
                addressSeparatorLabel.LineBreakMode = LineBreakMode.NoWrap;
                addressSeparatorLabel.Text = ", ";
                addressStackLayout.Children.Add(addressSeparatorLabel);
                cityLabel.Style = (Style)FindResource("AddressLabelOfferStyle");
                cityLabel.LineBreakMode = LineBreakMode.NoWrap;
                cityLabel.SetBinding(Label.TextProperty, new Binding("City"));
                addressStackLayout.Children.Add(cityLabel);
                contentGrid.Children.Add(addressStackLayout);

                // Right-aligned in row 0 of the auto column. "H:mm" gives 24-hour time without a
                // leading zero on the hour, so a 9:05 to 17:30 shift shows "9:05 - 17:30".
                timeframeStackLayout.Orientation = StackOrientation.Horizontal;
                Grid.SetRow(timeframeStackLayout, 0);
                Grid.SetColumn(timeframeStackLayout, 1);
                timeframeStackLayout.Spacing = 0.0;
                timeframeStackLayout.HorizontalOptions = LayoutOptions.End;
                startTimeLabel.Style = (Style)FindResource("TimeframeLabelOfferStyle");
                startTimeLabel.SetBinding(Label.TextProperty, new Binding("StartTime", stringFormat: "{0:H:mm}"));
                timeframeStackLayout.Children.Add(startTimeLabel);
                timeSeparatorLabel.Style = (Style)FindResource("TimeframeLabelOfferStyle");
                timeSeparatorLabel.Text = " - ";
                timeframeStackLayout.Children.Add(timeSeparatorLabel);
                endTimeLabel.Style = (Style)FindResource("TimeframeLabelOfferStyle");
                endTimeLabel.SetBinding(Label.TextProperty, new Binding("EndTime", stringFormat: "{0:H:mm}"));
                timeframeStackLayout.Children.Add(endTimeLabel);
                contentGrid.Children.Add(timeframeStackLayout);

                // The swipe hint and the punch frame share the same cell, rows 1 to 2 of column 1.
                // Each gets its own visibility converter over the whole item, and whichever
                // converters return true are drawn there.
                Grid.SetRow(swipeImage, 1);
                Grid.SetRowSpan(swipeImage, 2);
                Grid.SetColumn(swipeImage, 1);
                swipeImage.HorizontalOptions = LayoutOptions.End;
                swipeImage.VerticalOptions = LayoutOptions.Center;
                swipeImage.Source = "swipe.png";
                swipeImage.SetBinding(VisualElement.IsVisibleProperty,
                    new Binding(".", converter: (IValueConverter)FindResource("ScheduleExtendedActionsVisibilityConverter")));
                contentGrid.Children.Add(swipeImage);

                // The frame holds a 2-row, 3-column grid: an image spanning both rows in column 0,
                // the In and Out headings in row 0 of columns 1 and 2, and the punch times under
                // them in row 1.
                Grid.SetRow(inOutFrame, 1);
                Grid.SetRowSpan(inOutFrame, 2);
                Grid.SetColumn(inOutFrame, 1);
                inOutFrame.Style = (Style)FindResource("InOutTimespanFrameStyle");
                inOutFrame.SetBinding(VisualElement.IsVisibleProperty,
                    new Binding(".", converter: (IValueConverter)FindResource("SchedulePunchesToFrameVisibilityConverter")));
                inOutGrid.ColumnSpacing = 20.0;
                inOutGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
                inOutGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
                inOutGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
                inOutGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
                inOutGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
                Grid.SetRow(inOutImage, 0);
                Grid.SetRowSpan(inOutImage, 2);
                Grid.SetColumn(inOutImage, 0);
                inOutImage.Style = (Style)FindResource("InOutImageStyle");
                inOutGrid.Children.Add(inOutImage);
                Grid.SetRow(inTitleLabel, 0);
                Grid.SetColumn(inTitleLabel, 1);
                inTitleLabel.Style = (Style)FindResource("InOutTitleLabelStyle");
                inTitleLabel.Text = StringResources.Tlm_InTimestampHeadingText;
                inOutGrid.Children.Add(inTitleLabel);
                Grid.SetRow(outTitleLabel, 0);
                Grid.SetColumn(outTitleLabel, 2);
                outTitleLabel.Style = (Style)FindResource("InOutTitleLabelStyle");
                outTitleLabel.Text = StringResources.Tlm_OutTimestampHeadingText;
                inOutGrid.Children.Add(outTitleLabel);
                Grid.SetRow(punchInLabel, 1);
                Grid.SetColumn(punchInLabel, 1);
                punchInLabel.Style = (Style)FindResource("InOutValueLabelStyle");
                // TargetNullValue replaces a null punch time with "-". For example, a shift
                // punched in at 8:03 and not yet punched out shows "8:03" under In and "-" under
                // Out.
                punchInLabel.SetBinding(Label.TextProperty, new Binding("PunchInTime", stringFormat: "{0:H:mm}") { TargetNullValue = "-" });
                inOutGrid.Children.Add(punchInLabel);
                Grid.SetRow(punchOutLabel, 1);
                Grid.SetColumn(punchOutLabel, 2);
                punchOutLabel.Style = (Style)FindResource("InOutValueLabelStyle");
                punchOutLabel.SetBinding(Label.TextProperty, new Binding("PunchOutTime", stringFormat: "{0:H:mm}") { TargetNullValue = "-" });
                inOutGrid.Children.Add(punchOutLabel);
                inOutFrame.Content = inOutGrid;
                contentGrid.Children.Add(inOutFrame);
                contentStackLayout.Children.Add(contentGrid);

                // The separator is added after the grid inside the same tappable stack, so it is
                // drawn under every row as part of the swiped content.
                separatorBoxView.Style = (Style)FindResource("SeparatorBoxViewStyle");
                separatorBoxView.Margin = new Thickness(0);
                contentStackLayout.Children.Add(separatorBoxView);

                // The stack becomes the swipeable content, so swiping slides the whole row,
                // separator included, to uncover the right items.
                swipeView.Content = contentStackLayout;
                return swipeView;
            }

            /// <summary>
            /// Looks through the parent chain in the order of parentValues and takes the first
            /// provider whose resources hold the key. Only then does it
            /// fall back to the application resources, and it throws if neither has the key.
            /// </summary>
            private object FindResource(string key)
            {
                // parentValues is walked in its stored order, and an entry is skipped when it is
                // not a VisualElement or has no Resources.
                foreach (var parent in parentValues)
                {
                    if (parent is VisualElement provider
                        && provider.Resources != null
                        && provider.Resources.TryGetValue(key, out var value))
                    {
                        return value;
                    }
                }
                // Application.Current is checked for null before the application-level lookup.
                if (Application.Current != null && Application.Current.Resources.TryGetValue(key, out var applicationValue))
                    return applicationValue;
                throw new KeyNotFoundException($"StaticResource not found for key {key}");
            }

            /// <summary>
            /// Resolves an x:Name-style reference by asking each Element in parentValues, in order,
            /// for the name and returning the first non-null match. Entries that are not Elements
            /// are skipped, and no application-level fallback exists.
            /// </summary>
            private object FindReference(string name)
            {
                foreach (var parent in parentValues)
                {
                    if (parent is Element element)
                    {
                        var found = element.FindByName(name);
                        if (found != null)
                            return found;
                    }
                }
                // Reaching here means no parent in parentValues could resolve the name, so the
                // template cannot bind its commands and creation of the row stops with this
                // exception.
                throw new KeyNotFoundException($"Can not find the object referenced by `{name}`");
            }
        }
    }
}
