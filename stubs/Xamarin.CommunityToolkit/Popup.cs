// Stand-in for Xamarin.CommunityToolkit: the Popup element (a VisualElement holding one View) and its event args.
using System;
using System.Collections.Generic;
using Xamarin.Forms;

namespace Xamarin.CommunityToolkit.UI.Views
{
    public class PopupOpenedEventArgs : EventArgs { }

    public class PopupDismissedEventArgs : EventArgs
    {
        public PopupDismissedEventArgs(object result) => Result = result;

        public object Result { get; }
    }

    /// <summary>
    /// Shown by INavigation.ShowPopup; <see cref="Dismiss"/> closes it. <see cref="OpenPopups"/> is what the phone's screen shows on top.
    /// </summary>
    [ContentProperty(nameof(Content))]
    public class Popup : VisualElement
    {
        public static readonly BindableProperty ContentProperty = BindableProperty.Create(nameof(Content), typeof(View), typeof(Popup),
            propertyChanged: (b, o, n) => { if (n is View view) view.Parent = (Element)b; });
        public static readonly BindableProperty SizeProperty = BindableProperty.Create(nameof(Size), typeof(Size), typeof(Popup), default(Size));
        public static readonly BindableProperty IsLightDismissEnabledProperty = BindableProperty.Create(nameof(IsLightDismissEnabled), typeof(bool), typeof(Popup), true);
        public static readonly BindableProperty HorizontalOptionsProperty = BindableProperty.Create(nameof(HorizontalOptions), typeof(LayoutOptions), typeof(Popup), LayoutOptions.CenterAndExpand);
        public static readonly BindableProperty VerticalOptionsProperty = BindableProperty.Create(nameof(VerticalOptions), typeof(LayoutOptions), typeof(Popup), LayoutOptions.CenterAndExpand);

        public View Content { get => (View)GetValue(ContentProperty); set => SetValue(ContentProperty, value); }
        public Size Size { get => (Size)GetValue(SizeProperty); set => SetValue(SizeProperty, value); }
        /// <summary>
        /// Nothing in this stub closes a popup on a tap outside it, so this flag has no effect
        /// here; in the toolkit, true lets such a tap dismiss the popup.
        /// </summary>
        public bool IsLightDismissEnabled { get => (bool)GetValue(IsLightDismissEnabledProperty); set => SetValue(IsLightDismissEnabledProperty, value); }
        public LayoutOptions HorizontalOptions { get => (LayoutOptions)GetValue(HorizontalOptionsProperty); set => SetValue(HorizontalOptionsProperty, value); }
        public LayoutOptions VerticalOptions { get => (LayoutOptions)GetValue(VerticalOptionsProperty); set => SetValue(VerticalOptionsProperty, value); }

        public event EventHandler<PopupOpenedEventArgs> Opened;
        public event EventHandler<PopupDismissedEventArgs> Dismissed;

        static readonly List<Popup> openPopups = new List<Popup>();

        /// <summary>The popups on screen, the last on top.</summary>
        public static IReadOnlyList<Popup> OpenPopups
        {
            get { lock (openPopups) return openPopups.ToArray(); }
        }

        internal void Open()
        {
            lock (openPopups) openPopups.Add(this);
            Opened?.Invoke(this, new PopupOpenedEventArgs());
        }

        public void Dismiss(object result)
        {
            lock (openPopups) openPopups.Remove(this);
            Dismissed?.Invoke(this, new PopupDismissedEventArgs(result));
        }

        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();
            if (Content != null) SetInheritedBindingContext(Content, BindingContext);
        }
    }
}

namespace Xamarin.CommunityToolkit.Extensions
{
    using Xamarin.CommunityToolkit.UI.Views;

    /// <summary>
    /// ShowPopup ignores its navigation argument and draws nothing. It only adds the popup to
    /// OpenPopups and raises Opened, whereas the toolkit hands the popup to a platform renderer.
    /// </summary>
    public static class NavigationExtensions
    {
        /// <summary>Puts the popup on screen over the current page.</summary>
        public static void ShowPopup(this INavigation navigation, Popup popup) => popup.Open();
    }
}
