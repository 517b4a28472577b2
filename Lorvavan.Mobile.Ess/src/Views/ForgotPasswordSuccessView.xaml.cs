/*
 * Code-behind for a XAML-compiled content page that implements IEssUserPage and only loads its
 * markup.
 */
using Lorvavan.Mobile.Ess.PageTypes;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Lorvavan.Mobile.Ess.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ForgotPasswordSuccessView : ContentPage, IEssUserPage
    {
        public ForgotPasswordSuccessView()
        {
            // Builds the XAML-declared controls; they don't exist before this call.
            InitializeComponent();
        }
    }
}
