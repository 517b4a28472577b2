/*
 * Builds a page that loads its layout from XAML and then fills three fields with the named
 * controls found in it. The break list gets its item template from code: each row is a cell
 * holding a two-column grid, with a break's start time on the left and its end time on the right.
 */
namespace Lorvavan.Mobile.Ess.Views {
    /// <summary>
    ///MyScheduleDetailsView
    /// </summary>
    [global::Xamarin.Forms.Xaml.XamlFilePathAttribute("Views/MyScheduleDetailsView.xaml")]
    [global::Xamarin.Forms.Xaml.XamlCompilationAttribute(global::Xamarin.Forms.Xaml.XamlCompilationOptions.Compile)]
    public partial class MyScheduleDetailsView : global::Lorvavan.Mobile.Ess.Controls.AuthenticatedContentPage, Lorvavan.Mobile.Ess.PageTypes.IEssUserPage {
        
        private void InitializeComponent() {
            global::Xamarin.Forms.Xaml.Extensions.LoadFromXaml(this, typeof(MyScheduleDetailsView));
            sourceLabel = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Label>(this, "sourceLabel");
            breaksLabel = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Lorvavan.Mobile.Ess.Controls.CustomTextPropertyLabel>(this, "breaksLabel");
            breaksListView = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Lorvavan.Mobile.Ess.Controls.CustomTextPropertyListView>(this, "breaksListView");
            breaksListView.ItemTemplate = CreateBreakItemTemplate();
        }
        
        private static global::Xamarin.Forms.DataTemplate CreateBreakItemTemplate() {
            return new global::Xamarin.Forms.DataTemplate(() => {
                var startLayout = new global::Xamarin.Forms.StackLayout();
                // Binding the context to "." hands the row's item to the layout unchanged, so the
                // label's StartTime path reads from that item.
                startLayout.SetBinding(global::Xamarin.Forms.BindableObject.BindingContextProperty, ".");
                var startLabel = new global::Xamarin.Forms.Label();
                startLabel.SetBinding(global::Xamarin.Forms.Label.TextProperty, nameof(global::Lorvavan.Mobile.Models.Ui.ObservableBreak.StartTime));
                startLayout.Children.Add(startLabel);
                
                var endLayout = new global::Xamarin.Forms.StackLayout();
                endLayout.SetBinding(global::Xamarin.Forms.BindableObject.BindingContextProperty, ".");
                var endLabel = new global::Xamarin.Forms.Label();
                endLabel.SetBinding(global::Xamarin.Forms.Label.TextProperty, nameof(global::Lorvavan.Mobile.Models.Ui.ObservableBreak.EndTime));
                endLayout.Children.Add(endLabel);
                
                var grid = new global::Xamarin.Forms.Grid();
                // With two Star columns the row width is split evenly: 300 units gives 150 to each
                // time.
                grid.ColumnDefinitions.Add(new global::Xamarin.Forms.ColumnDefinition { Width = global::Xamarin.Forms.GridLength.Star });
                grid.ColumnDefinitions.Add(new global::Xamarin.Forms.ColumnDefinition { Width = global::Xamarin.Forms.GridLength.Star });
                grid.Children.Add(startLayout, 0, 0);
                grid.Children.Add(endLayout, 1, 0);
                
                return new global::Xamarin.Forms.ViewCell { View = grid };
            });
        }
    }
}
