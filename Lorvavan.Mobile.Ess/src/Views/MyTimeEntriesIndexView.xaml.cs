/*
 * Page showing time entries: it takes its view model from the binding context after XAML loads,
 * then runs the view model's loaded command on appearing and unloaded command on disappearing.
 */
using Lorvavan.Mobile.Ess.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Lorvavan.Mobile.Ess.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MyTimeEntriesIndexView : Controls.AuthenticatedContentPage, PageTypes.IEssUserPage
    {
        readonly MyTimeEntriesIndexViewModel viewModel;

        public MyTimeEntriesIndexView()
        {
            this.InitializeComponent();
            // Must follow InitializeComponent; a binding context of any other type leaves this
            // null, so the later command calls would throw.
            this.viewModel = this.BindingContext as MyTimeEntriesIndexViewModel;
        }

        protected override void OnAppearing()
        {
            this.viewModel.LoadedCommand.Execute(null);
        }

        protected override void OnDisappearing()
        {
            this.viewModel.UnloadedCommand.Execute(null);
        }
    }
}
