/*
 * A navigation bar title view that exposes Title, Image and TextColor as bindable properties for
 * its XAML markup to display. It also carries a double-tap handler that resolves the issue
 * submission prompter from the IoC adapter and awaits its prompt, passing the tap-gesture trigger.
 * The view keeps no state of its own beyond these property values.
 */
using System;
using Lorvavan.Mobile.Bcl.Ioc;
using Lorvavan.Mobile.Bcl.Xamarin.Mvvm.Bindings;
using Lorvavan.Mobile.Ess.BusinessLogic;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Lorvavan.Mobile.Ess.Controls
{
    /// <summary>
    /// Reusable navigation bar control title view, with ability to detect double tap gestures (to prompt user to submit an issue).
    /// Supports both text and image titles.
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CustomNavigationTitleView : ContentView
    {
        #region Properties

        /// <summary>
        /// Defaults to null, as does Image below, so the title shows no text or image until one is
        /// set or bound.
        /// </summary>
        public static BindableProperty TitleProperty = new BindablePropertyBuilder()
            .SetPropertyName(nameof(Title))
            .SetDeclaringType(typeof(CustomNavigationTitleView))
            .SetReturnType(typeof(string))
            .SetDefaultValue(default(string))
            .Create();

        /// <summary>
        /// Falls back to white when no colour is set or bound.
        /// </summary>
        public static BindableProperty TextColorProperty = new BindablePropertyBuilder()
            .SetPropertyName(nameof(TextColor))
            .SetDeclaringType(typeof(CustomNavigationTitleView))
            .SetReturnType(typeof(Color))
            .SetDefaultValue(Color.White)
            .Create();

        public static BindableProperty ImageProperty = new BindablePropertyBuilder()
            .SetPropertyName(nameof(Image))
            .SetDeclaringType(typeof(CustomNavigationTitleView))
            .SetReturnType(typeof(string))
            .SetDefaultValue(default(string))
            .Create();

        public string Title
        {
            get => (string)base.GetValue(TitleProperty);
            set => base.SetValue(TitleProperty, value);
        }

        public Color TextColor
        {
            get => (Color)base.GetValue(TextColorProperty);
            set => base.SetValue(TextColorProperty, value);
        }

        public string Image
        {
            get => (string)base.GetValue(ImageProperty);
            set => base.SetValue(ImageProperty, value);
        }

        #endregion Properties

        #region Constructor

        public CustomNavigationTitleView()
        {
            // Builds the element tree declared in the XAML markup; it must run before anything in
            // that tree is touched.
            InitializeComponent();
        }

        #endregion Constructor

        #region Gesture recongizer yo detect for issue submission requests

        /// <summary>
        /// Written as async void to fit the event handler signature, so an exception from the
        /// prompt reaches the synchronization context instead of any caller. The prompter is
        /// fetched from the container on each tap rather than cached.
        /// </summary>
        private async void OnNavigationBarDoubleTapped(object sender, EventArgs e)
        {
            var isp = IocAdapter.Get<IIssueSubmissionPrompter>();
            await isp.DisplayIssueSubmissionPromptAsync(IssueSubmissionTrigger.TapGesture);
        }

        #endregion Gesture recongizer yo detect for issue submission requests
    }
}
