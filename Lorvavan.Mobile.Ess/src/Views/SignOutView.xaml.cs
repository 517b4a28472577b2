/*
 * Page that takes its view model from the binding context, then runs that model's loaded command
 * when it appears and its unloaded command when it disappears.
 */
using Lorvavan.Mobile.Ess.PageTypes;
using Lorvavan.Mobile.Ess.ViewModels;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Lorvavan.Mobile.Ess.Views
 {
 [XamlCompilation(XamlCompilationOptions.Compile)]
public partial class SignOutView : ContentPage, IEssUserPage
  {
  private readonly SignOutViewModel viewModel;


public SignOutView()
  {
  this.InitializeComponent();
  // This is read after InitializeComponent has loaded the XAML; the as cast leaves it null when
  // the context is another type.
  this.viewModel = BindingContext as SignOutViewModel;
  }


protected override void OnAppearing()
  {
  viewModel.LoadedCommand.ExecuteAsync();
  }

protected override void OnDisappearing()
  {
  viewModel.UnloadedCommand.Execute(null);
  }

  }
 }
