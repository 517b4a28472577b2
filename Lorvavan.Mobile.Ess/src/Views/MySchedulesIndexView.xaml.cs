/*
 * Lists schedules: the constructor takes the view model and item template setup after the XAML
 * loads, and appearing or disappearing runs the view model's loaded or unloaded command.
 */
using Lorvavan.Mobile.Ess.Controls;
using Lorvavan.Mobile.Ess.PageTypes;
using Lorvavan.Mobile.Ess.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Lorvavan.Mobile.Ess.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MySchedulesIndexView : AuthenticatedContentPage, IEssUserPage
    {
        private readonly MySchedulesIndexViewModel viewModel;

        public MySchedulesIndexView()
        {
            InitializeComponent();
            // The as-cast yields null unless the XAML sets this view-model type as binding
            // context, and both lifecycle handlers dereference it.
            this.viewModel = this.BindingContext as MySchedulesIndexViewModel;
            // Must follow InitializeComponent, which creates SchedulesListView; items get this
            // page as root and sole parent value.
            SchedulesListView.ItemTemplate = new DataTemplate(new ScheduleItemTemplate { root = this, parentValues = new object[] { this } }.LoadDataTemplate);
        }

        protected override void OnAppearing()
        {
            viewModel.LoadedCommand.Execute(null);
        }

        protected override void OnDisappearing()
        {
            viewModel.UnloadedCommand.Execute(null);
        }

        private sealed partial class ScheduleItemTemplate
        {
            internal object[] parentValues;
            internal MySchedulesIndexView root;
        }
    }
}
