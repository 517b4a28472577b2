/*
 * Shows a popup that passes log-upload parameters to its XAML-bound view model and sizes itself to
 * the device screen. The view model gets a callback that closes the popup. When the popup opens,
 * it sets its size and runs the view model's loaded command with the stored parameters. When the
 * popup is dismissed, it runs the view model's unloaded command.
 */
using Xamarin.CommunityToolkit.UI.Views;

using Xamarin.Forms.Xaml;
using Xamarin.Essentials;
using Xamarin.Forms;

using Lorvavan.Mobile.Bcl.Xamarin.Extensions;
using Lorvavan.Mobile.Ess.PageTypes;
using Lorvavan.Mobile.Ess.ViewModels;

using Lorvavan.Common.Mobile.Models.ApiParameters;

namespace Lorvavan.Mobile.Ess.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SubmitIssueView : Popup, IEssUserPage
    {
        // =====================================================================
        #region Accessors

            private readonly LogFileUploadParameters logFileUploadParameters;
            private readonly SubmitIssueViewModel viewModel;

        #endregion Accessors
        // =====================================================================



        // =====================================================================
        #region Constructors

            public SubmitIssueView() : this(null) { }
            public SubmitIssueView(LogFileUploadParameters lfup)
            {
                // Must run before the view model is read, because the XAML sets the
                // BindingContext.
                InitializeComponent();

                logFileUploadParameters = lfup;
                viewModel = BindingContext as SubmitIssueViewModel;
                // Lets the view model close the popup, which raises Dismissed and so reaches
                // UnloadViewModel.
                viewModel.DismissCallback = () => Dismiss(null);


                // Set the size to 85% of the display width and height
                Opened += (s, e) =>
                {
                    DisplayInfo display = DeviceDisplay.MainDisplayInfo;
                    // Physical pixels divided by density give the units Forms sizes use, e.g. 2400
                    // px at density 3 is 800, times 0.85 gives 680.
                    double height = (display.Height / display.Density) * 0.85;
                    double width = (display.Width / display.Density) * 0.85;

                    Size = new Size(width, height);

                    // Runs after sizing; with the parameterless constructor the command receives
                    // null.
                    viewModel?.LoadedCommand?.Execute(logFileUploadParameters);
                };

                // Pairs the unload with the load done on Opened.
                Dismissed += UnloadViewModel;
            }

        #endregion Constructors
        // =====================================================================



        // =====================================================================
        #region Event Handlers

            private void UnloadViewModel(object s, PopupDismissedEventArgs e) =>
                viewModel?.UnloadedCommand?.Execute();

        #endregion Event Handlers
        // =====================================================================



    }
}
