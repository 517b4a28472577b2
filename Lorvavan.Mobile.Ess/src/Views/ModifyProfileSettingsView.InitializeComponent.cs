/*
 * Builds the profile settings page in code, binding username, name, client, division and
 * permission rows to a view model supplied by the locator.
 */
using Lorvavan.Mobile.Ess.Controls;
using Lorvavan.Mobile.Localization;
using Xamarin.Forms;

namespace Lorvavan.Mobile.Ess.Views
{
    public partial class ModifyProfileSettingsView
    {
        private void InitializeComponent()
        {
            ModifyProfileSettingsViewRoot = this;

            SetBinding(BindingContextProperty, new Binding("[ModifyProfileSettingsViewModel]", source: FindStaticResource("Locator")));
            IconImageSource = "profile.png";
            Style = (Style)FindStaticResource("BasePageStyle");
            ControlTemplate = (ControlTemplate)FindStaticResource("AuthenticatedPageControlTemplate");
            Title = StringResources.ModifyProfileSettingsView_Title;

            var titleView = new CustomNavigationTitleView();
            titleView.SetBinding(CustomNavigationTitleView.TitleProperty, new Binding("Title", source: this));
            titleView.SetBinding(CustomNavigationTitleView.ImageProperty, new Binding("IconImageSource", source: this));
            NavigationPage.SetTitleView(this, titleView);

            var propertyValueLabelStyle = new Style(typeof(Label))
            {
                BasedOn = (Style)FindStaticResource("BaseLabelStyle")
            };
            Resources.Add("PropertyValueLabelStyle", propertyValueLabelStyle);

            var permissionWarningLabelStyle = new Style(typeof(Label))
            {
                BasedOn = (Style)FindStaticResource("PropertyValueLabelStyle")
            };
            permissionWarningLabelStyle.Setters.Add(new Setter { Property = Label.FontSizeProperty, Value = 12d });
            permissionWarningLabelStyle.Setters.Add(new Setter { Property = View.MarginProperty, Value = new Thickness(0d, 0d, 4d, 0d) });
            Resources.Add("PermissionWarningLabelStyle", permissionWarningLabelStyle);

            var changeButtonStyle = new Style(typeof(Button))
            {
                BasedOn = (Style)FindStaticResource("PrimaryButtonStyle")
            };
            changeButtonStyle.Setters.Add(new Setter { Property = View.HorizontalOptionsProperty, Value = LayoutOptions.End });
            changeButtonStyle.Setters.Add(new Setter { Property = View.VerticalOptionsProperty, Value = LayoutOptions.Start });
            changeButtonStyle.Setters.Add(new Setter { Property = Button.PaddingProperty, Value = new Thickness(10d, 5d) });
            Resources.Add("ChangeButtonStyle", changeButtonStyle);

            var itemStackLayoutStyle = new Style(typeof(StackLayout));
            itemStackLayoutStyle.Setters.Add(new Setter { Property = StackLayout.OrientationProperty, Value = StackOrientation.Vertical });
            itemStackLayoutStyle.Setters.Add(new Setter { Property = StackLayout.SpacingProperty, Value = 0d });
            itemStackLayoutStyle.Setters.Add(new Setter { Property = Xamarin.Forms.Layout.PaddingProperty, Value = new Thickness(10d) });
            Resources.Add("ItemStackLayoutStyle", itemStackLayoutStyle);

            var alternatingItemStackLayoutStyle = new Style(typeof(StackLayout))
            {
                BasedOn = (Style)FindStaticResource("AlternatingStackLayoutStyle")
            };
            alternatingItemStackLayoutStyle.Setters.Add(new Setter { Property = StackLayout.OrientationProperty, Value = StackOrientation.Vertical });
            alternatingItemStackLayoutStyle.Setters.Add(new Setter { Property = StackLayout.SpacingProperty, Value = 0d });
            alternatingItemStackLayoutStyle.Setters.Add(new Setter { Property = Xamarin.Forms.Layout.PaddingProperty, Value = new Thickness(10d) });
            Resources.Add("AlternatingItemStackLayoutStyle", alternatingItemStackLayoutStyle);

            var itemGridStyle = new Style(typeof(Grid));
            itemGridStyle.Setters.Add(new Setter { Property = Grid.ColumnSpacingProperty, Value = 0d });
            itemGridStyle.Setters.Add(new Setter { Property = Grid.RowSpacingProperty, Value = 0d });
            itemGridStyle.Setters.Add(new Setter { Property = Xamarin.Forms.Layout.PaddingProperty, Value = new Thickness(10d) });
            Resources.Add("ItemGridStyle", itemGridStyle);

            var alternatingItemGridStyle = new Style(typeof(Grid))
            {
                BasedOn = (Style)FindStaticResource("AlternatingGridStyle")
            };
            alternatingItemGridStyle.Setters.Add(new Setter { Property = Grid.ColumnSpacingProperty, Value = 0d });
            alternatingItemGridStyle.Setters.Add(new Setter { Property = Grid.RowSpacingProperty, Value = 0d });
            alternatingItemGridStyle.Setters.Add(new Setter { Property = Xamarin.Forms.Layout.PaddingProperty, Value = new Thickness(10d) });
            Resources.Add("AlternatingItemGridStyle", alternatingItemGridStyle);

            var scrollView = new ScrollView();
            var contentLayout = new StackLayout
            {
                Orientation = StackOrientation.Vertical,
                Spacing = 0d
            };

            var usernameLayout = new StackLayout { Style = (Style)FindStaticResource("ItemStackLayoutStyle") };
            usernameLayout.Children.Add(new Label
            {
                Style = (Style)FindStaticResource("PrimaryBoldLabelStyle"),
                Text = StringResources.ModifyProfileSettingsView_UsernameLabelText
            });
            var usernameValueLabel = new Label { Style = (Style)FindStaticResource("PropertyValueLabelStyle") };
            usernameValueLabel.SetBinding(Label.TextProperty, new Binding("User.Username"));
            usernameLayout.Children.Add(usernameValueLabel);
            contentLayout.Children.Add(usernameLayout);

            var employeeNameLayout = new StackLayout { Style = (Style)FindStaticResource("AlternatingItemStackLayoutStyle") };
            employeeNameLayout.Children.Add(new Label
            {
                Style = (Style)FindStaticResource("PrimaryBoldLabelStyle"),
                Text = StringResources.ModifyProfileSettingsView_EmployeeNameLabelText
            });
            var employeeNameValueLabel = new Label { Style = (Style)FindStaticResource("PropertyValueLabelStyle") };
            employeeNameValueLabel.SetBinding(Label.TextProperty, new Binding("User.FullName"));
            employeeNameLayout.Children.Add(employeeNameValueLabel);
            contentLayout.Children.Add(employeeNameLayout);

            var clientGrid = new Grid { Style = (Style)FindStaticResource("ItemGridStyle") };
            clientGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            clientGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            var clientNameLabel = new Label
            {
                Style = (Style)FindStaticResource("PrimaryBoldLabelStyle"),
                Text = StringResources.ModifyProfileSettingsView_ClientNameLabelText
            };
            Grid.SetRow(clientNameLabel, 0);
            clientGrid.Children.Add(clientNameLabel);
            var clientNameValueLabel = new Label { Style = (Style)FindStaticResource("PropertyValueLabelStyle") };
            Grid.SetRow(clientNameValueLabel, 1);
            clientNameValueLabel.SetBinding(Label.TextProperty, new Binding("User.ClientName"));
            clientGrid.Children.Add(clientNameValueLabel);
            var changeClientButton = new Button { Style = (Style)FindStaticResource("ChangeButtonStyle") };
            Grid.SetRowSpan(changeClientButton, 2);
            changeClientButton.SetBinding(Button.CommandProperty, new Binding("ChangeClientCommand"));
            changeClientButton.Text = StringResources.ModifyProfileSettingsView_ChangeButtonText;
            clientGrid.Children.Add(changeClientButton);
            contentLayout.Children.Add(clientGrid);

            var divisionGrid = new Grid { Style = (Style)FindStaticResource("AlternatingItemGridStyle") };
            divisionGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            divisionGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            var divisionNameLabel = new Label
            {
                Style = (Style)FindStaticResource("PrimaryBoldLabelStyle"),
                Text = StringResources.ModifyProfileSettingsView_DivisionNameLabelText
            };
            Grid.SetRow(divisionNameLabel, 0);
            divisionGrid.Children.Add(divisionNameLabel);
            var divisionNameValueLabel = new Label { Style = (Style)FindStaticResource("PropertyValueLabelStyle") };
            Grid.SetRow(divisionNameValueLabel, 1);
            divisionNameValueLabel.SetBinding(Label.TextProperty, new Binding("User.DivisionName"));
            divisionGrid.Children.Add(divisionNameValueLabel);
            var changeDivisionButton = new Button { Style = (Style)FindStaticResource("ChangeButtonStyle") };
            Grid.SetRowSpan(changeDivisionButton, 2);
            changeDivisionButton.SetBinding(Button.CommandProperty, new Binding("ChangeDivisionCommand"));
            changeDivisionButton.Text = StringResources.ModifyProfileSettingsView_ChangeButtonText;
            divisionGrid.Children.Add(changeDivisionButton);
            contentLayout.Children.Add(divisionGrid);

            var permissionsGrid = new Grid { Style = (Style)FindStaticResource("ItemGridStyle") };
            permissionsGrid.RowDefinitions = new RowDefinitionCollection
            {
                new RowDefinition { Height = GridLength.Auto },
                new RowDefinition { Height = GridLength.Auto }
            };
            permissionsGrid.ColumnDefinitions = new ColumnDefinitionCollection
            {
                new ColumnDefinition { Width = GridLength.Star },
                new ColumnDefinition { Width = GridLength.Auto }
            };

            var permissionsHeaderLayout = new StackLayout { Orientation = StackOrientation.Vertical };
            Grid.SetRow(permissionsHeaderLayout, 0);
            Grid.SetColumn(permissionsHeaderLayout, 0);
            permissionsHeaderLayout.Children.Add(new Label
            {
                Style = (Style)FindStaticResource("PrimaryBoldLabelStyle"),
                Text = StringResources.ModifyProfileSettingsView_PermissionsLabelText
            });
            var permissionsWarningLabel = new Label();
            permissionsWarningLabel.SetBinding(VisualElement.IsVisibleProperty, new Binding("HasDeclinedPermissions"));
            permissionsWarningLabel.Style = (Style)FindStaticResource("PermissionWarningLabelStyle");
            permissionsWarningLabel.Text = StringResources.ModifyProfileSettingsView_PermissionsWarningText;
            permissionsHeaderLayout.Children.Add(permissionsWarningLabel);
            permissionsGrid.Children.Add(permissionsHeaderLayout);

            var permissionStatusesView = new CollectionView();
            Grid.SetRow(permissionStatusesView, 1);
            Grid.SetColumn(permissionStatusesView, 0);
            permissionStatusesView.SetBinding(ItemsView.ItemsSourceProperty, new Binding("PermissionStatusesDictionary"));
            var permissionStatusTemplateLoader = new PermissionStatusTemplateLoader { root = this };
            var permissionStatusTemplate = new DataTemplate(permissionStatusTemplateLoader.LoadDataTemplate);
            permissionStatusTemplateLoader.parentValues = new object[] { permissionStatusTemplate, permissionStatusesView, permissionsGrid, contentLayout, scrollView, this };
            permissionStatusesView.ItemTemplate = permissionStatusTemplate;
            permissionsGrid.Children.Add(permissionStatusesView);

            var changePermissionsButton = new Button();
            Grid.SetRowSpan(changePermissionsButton, 2);
            Grid.SetColumn(changePermissionsButton, 1);
            changePermissionsButton.Style = (Style)FindStaticResource("ChangeButtonStyle");
            changePermissionsButton.SetBinding(Button.CommandProperty, new Binding("ChangePermissionStatusesCommand"));
            changePermissionsButton.Text = StringResources.ModifyProfileSettingsView_ChangeButtonText;
            permissionsGrid.Children.Add(changePermissionsButton);
            contentLayout.Children.Add(permissionsGrid);

            scrollView.Content = contentLayout;
            Content = scrollView;
        }

        private object FindStaticResource(string key)
        {
            // Page resources take precedence over application resources, and a key found in
            // neither returns null.
            if (Resources != null && Resources.TryGetValue(key, out var value))
            {
                return value;
            }

            if (Application.Current != null && Application.Current.Resources.TryGetValue(key, out value))
            {
                return value;
            }

            return null;
        }
    }
}
