/*
 * A bindable pair of a permission's name and whether it is enabled. Each setter uses MvvmLight's
 * Set, so PropertyChanged fires only when the value actually changes.
 */
using GalaSoft.MvvmLight;

namespace Lorvavan.Mobile.Models.Ui
{
    public class PermissionStatus : ObservableObject
    {
        private string permissionName;
        private bool isEnabled;

        public string PermissionName
        {
            get
            {
                return permissionName;
            }
            set
            {
                Set(nameof(PermissionName), ref permissionName, value);
            }
        }

        public bool IsEnabled
        {
            get
            {
                return isEnabled;
            }
            set
            {
                Set(nameof(IsEnabled), ref isEnabled, value);
            }
        }
    }
}
