/*
 * Shows a page whose view model, set in XAML, receives this page's parameters through its loaded
 * command on each appearance and runs its unloaded command with null on each disappearance.
 */
using Lorvavan.Mobile.Bcl;
using Lorvavan.Mobile.Ess.Controls;
using Lorvavan.Mobile.Ess.ViewModels;
using Lorvavan.Mobile.Ess.ViewModelParameters;
using Lorvavan.Mobile.Ess.PageTypes;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Lorvavan.Mobile.Ess.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PdfFileView : AuthenticatedContentPage, IEssUserPage
    {
        private readonly PdfFileViewModel viewModel;
        private readonly PdfFileViewModelParameters pdfFileViewModelParameters;

        public PdfFileView()
            : this(new PdfFileViewModelParameters())
        {

        }

        public PdfFileView(PdfFileViewModelParameters pfvmp)
        {
            InitializeComponent();
            // This must follow InitializeComponent, which sets BindingContext; if that isn't a
            // PdfFileViewModel, viewModel stays null and both lifecycle calls do nothing.
            viewModel = BindingContext as PdfFileViewModel;
            pdfFileViewModelParameters = pfvmp;
        }

        protected override void OnAppearing()
        {
            viewModel?.LoadedCommand?.Execute(pdfFileViewModelParameters);
        }

        protected override void OnDisappearing()
        {
            viewModel?.UnloadedCommand?.Execute(null);
        }
    }
}
