/*
 * Builds, in code, the item template for one permission row: a horizontal layout with an icon
 * label whose style follows the bound IsEnabled value and a label bound to PermissionName. Styles
 * are looked up by key, first in the page's resources and then in the application's, giving null
 * when neither has the key.
 */
using GalaSoft.MvvmLight.Ioc;
using Lorvavan.Mobile.Bcl;
using Lorvavan.Mobile.Ess.Constants;
using Lorvavan.Mobile.Ess.Controls;
using Lorvavan.Mobile.Ess.PageTypes;
using Lorvavan.Mobile.Ess.ViewModels;
using Lorvavan.Mobile.Models.Ui;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Lorvavan.Mobile.Ess.Views
{
    public partial class ModifyProfileSettingsView : AuthenticatedContentPage, IEssUserPage
    {
        /// <summary>
        /// Each read returns a new template, which calls CreatePermissionStatusView once per item
        /// so every row gets its own controls.
        /// </summary>
        private DataTemplate PermissionStatusTemplate => new DataTemplate(CreatePermissionStatusView);

        private object CreatePermissionStatusView()
        {
            var statusLayout = new StackLayout { Orientation = StackOrientation.Horizontal };

            var statusIconLabel = new Label { VerticalTextAlignment = TextAlignment.Center };
            // Two triggers give the icon the granted style for "True" and the declined style for
            // "False".
            statusIconLabel.Triggers.Add(CreateEnabledStyleTrigger("True", "PermissionStatusGrantedIconLabelStyle"));
            statusIconLabel.Triggers.Add(CreateEnabledStyleTrigger("False", "PermissionStatusDeclinedIconLabelStyle"));
            statusLayout.Children.Add(statusIconLabel);

            var permissionNameLabel = new Label { Style = FindStyle("PropertyValueLabelStyle") };
            permissionNameLabel.SetBinding(Label.TextProperty, "PermissionName");
            permissionNameLabel.VerticalTextAlignment = TextAlignment.Center;
            statusLayout.Children.Add(permissionNameLabel);

            return statusLayout;
        }

        private DataTrigger CreateEnabledStyleTrigger(string isEnabledValue, string styleKey)
        {
            // The style is looked up once, when the trigger is built, so a key not yet present
            // leaves the setter's value null.
            var trigger = new DataTrigger(typeof(Label))
            {
                Binding = new Binding("IsEnabled"),
                Value = isEnabledValue
            };
            trigger.Setters.Add(new Setter
            {
                Property = VisualElement.StyleProperty,
                Value = FindStyle(styleKey)
            });
            return trigger;
        }

        private Style FindStyle(string key)
        {
            // Page resources are checked first, so a page-level key overrides an application one;
            // a non-Style value under the key yields null without falling back to the application.
            if (Resources != null && Resources.TryGetValue(key, out var value))
                return value as Style;
            if (Application.Current != null && Application.Current.Resources.TryGetValue(key, out value))
                return value as Style;
            return null;
        }
    }
}
