/*
 * A Button that shows ShortText and, while IsExpandable is true, switches to ExpandedText for a
 * few seconds after a click and then switches back. OnPropertyChanged copies ShortText into Text
 * and attaches or detaches the click handler as IsExpandable changes. A click runs the expand step
 * and then the contract step, and each text swap blanks the text briefly first. The isExpanded
 * flag makes clicks during a running cycle do nothing.
 */
using System;
using System.Threading.Tasks;
using Lorvavan.Mobile.Bcl.Xamarin.Mvvm.Bindings;
using Xamarin.Forms;

namespace Lorvavan.Mobile.Bcl.Xamarin.Controls
{
    public class ExpandableLabel : Button
    {
        /// <summary>
        /// True from the start of an expansion until the contraction has finished, so cycles cannot
        /// overlap.
        /// </summary>
        private bool isExpanded;

        public static readonly BindableProperty ShortTextProperty = new BindablePropertyBuilder()
            .SetPropertyName(nameof(ShortText))
            .SetReturnType(typeof(string))
            .SetDeclaringType(typeof(ExpandableLabel))
            .SetDefaultValue(null)
            .Create();

        public static readonly BindableProperty ExpandedTextProperty = new BindablePropertyBuilder()
            .SetPropertyName(nameof(ExpandedText))
            .SetReturnType(typeof(string))
            .SetDeclaringType(typeof(ExpandableLabel))
            .SetDefaultValue(null)
            .Create();

        public static readonly BindableProperty IsExpandableProperty = new BindablePropertyBuilder()
            .SetPropertyName(nameof(IsExpandable))
            .SetReturnType(typeof(bool))
            .SetDeclaringType(typeof(ExpandableLabel))
            .SetDefaultValue(false)
            .Create();

        /// <summary>
        /// Milliseconds the text stays blank between swaps. EXPANDED_DURATION is how long the
        /// expanded text stays visible, so one click cycle lasts about 125 + 5000 + 125 = 5250 ms.
        /// </summary>
        private const int ANIMATION_DURATION = 125;
        private const int EXPANDED_DURATION = 5000;

        public string ShortText
        {
            get => (string)GetValue(ShortTextProperty);
            set => SetValue(ShortTextProperty, value);
        }

        public string ExpandedText
        {
            get => (string)GetValue(ExpandedTextProperty);
            set => SetValue(ExpandedTextProperty, value);
        }

        public bool IsExpandable
        {
            get => (bool)GetValue(IsExpandableProperty);
            set => SetValue(IsExpandableProperty, value);
        }

        /// <summary>
        /// Hides Button.Text behind a private setter, so users of this type read Text but change it
        /// through ShortText.
        /// </summary>
        public new string Text
        {
            get => base.Text;
            private set => base.Text = value;
        }

        public ExpandableLabel()
        {
            isExpanded = false;
        }

        protected override void OnPropertyChanged(string propertyName = null)
        {
            switch (propertyName)
            {
                case nameof(ShortText):
                    Text = ShortText;
                    break;
                // The click handler runs only while IsExpandable is true.
                case nameof(IsExpandable):
                    if (IsExpandable)
                        Clicked += OnClicked;
                    else
                        Clicked -= OnClicked;
                    break;
                default:
                    //Not important for this
                    break;
            }

            base.OnPropertyChanged(propertyName);
        }

        private async void OnClicked(object sender, EventArgs e)
        {
            if (isExpanded)
                return;

            // Both steps are awaited so that ShortText comes back only after the expanded text has
            // been shown for EXPANDED_DURATION.
            await ExpandLabel();
            await ContractLabel();
        }

        private async Task ExpandLabel()
        {
            isExpanded = true;

            await AnimateTextChange(ExpandedText);
            await Task.Delay(EXPANDED_DURATION);
        }

        private async Task ContractLabel()
        {
            await AnimateTextChange(ShortText);
            isExpanded = false;
        }

        private async Task AnimateTextChange(string newText)
        {
            // Blanking the text first gives a short visible gap between the old and new text.
            Text = string.Empty;
            await Task.Delay(ANIMATION_DURATION);
            Text = newText;
        }
    }
}
