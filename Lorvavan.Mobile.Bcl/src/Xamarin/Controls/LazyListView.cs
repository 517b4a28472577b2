/*
 * A ListView that runs LoadMoreCommand with a null parameter when the last item of an IList
 * ItemsSource appears, so more items can be loaded on demand.
 */
using System.Collections;
using System.Windows.Input;
using Lorvavan.Mobile.Bcl.Xamarin.Mvvm.Bindings;
using Xamarin.Forms;

namespace Lorvavan.Mobile.Bcl.Xamarin.Controls
{
    public class LazyListView : ListView
    {
        public static readonly BindableProperty LoadMoreCommandProperty = new BindablePropertyBuilder()
            .SetPropertyName(nameof(LoadMoreCommand))
            .SetReturnType(typeof(ICommand))
            .SetDeclaringType(typeof(LazyListView))
            .SetDefaultValue(null)
            .Create();

        public ICommand LoadMoreCommand
        {
            get => (ICommand)GetValue(LoadMoreCommandProperty);
            set => SetValue(LoadMoreCommandProperty, value);
        }

        public LazyListView()
        {
            ItemAppearing += OnItemAppearing;
        }

        ~LazyListView()
        {
            ItemAppearing -= OnItemAppearing;
        }

        private void OnItemAppearing(object sender, ItemVisibilityEventArgs e)
        {
            if (LoadMoreCommand == null)
                return;

            if (!(ItemsSource is IList enumerableObject))
                return;

            if (enumerableObject.Count == 0)
                return;

            // The object == operator compares references, so the command runs only when the
            // appearing item is the same object as the final list entry. Earlier items, empty
            // lists and sources that are not an IList are ignored.
            if (!(e.Item == enumerableObject[enumerableObject.Count - 1]))
                return;

            LoadMoreCommand.Execute(null);
        }
    }
}
