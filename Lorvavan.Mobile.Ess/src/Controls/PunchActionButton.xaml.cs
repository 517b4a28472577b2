/*
 * A content view that exposes a command, its parameter, a text and three image strings as bindable
 * properties, and keeps the image to show in step with whether the view is enabled. When
 * IsEnabled, EnabledImage or DisabledImage changes, the property-change override picks the enabled
 * or disabled image and writes it to DisplayedImage. The other property changes go on to the base
 * handler.
 */
using System;
using System.Linq;
using System.Windows.Input;
using Lorvavan.Mobile.Bcl.Xamarin.Mvvm.Bindings;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Lorvavan.Mobile.Ess.Controls
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PunchActionButton : ContentView
    {
        #region Properties

        /// <summary>
        /// Define a command as a bindable property
        /// </summary>
        public static readonly BindableProperty CommandProperty =
            new BindablePropertyBuilder()
            .SetPropertyName(nameof(Command))
            .SetDeclaringType(typeof(PunchActionButton))
            .SetReturnType(typeof(ICommand))
            .SetDefaultValue(null)
            .Create();

        /// <summary>
        /// Define a command parameter as a bindable property
        /// </summary>
        public static readonly BindableProperty CommandParameterProperty =
            new BindablePropertyBuilder()
            .SetPropertyName(nameof(CommandParameter))
            .SetDeclaringType(typeof(PunchActionButton))
            .SetReturnType(typeof(System.Object))
            .SetDefaultValue(null)
            .Create();

        /// <summary>
        /// Define a text bindable property
        /// </summary>
        public static readonly BindableProperty TextProperty =
            new BindablePropertyBuilder()
            .SetPropertyName(nameof(Text))
            .SetDeclaringType(typeof(PunchActionButton))
            .SetReturnType(typeof(string))
            .SetDefaultValue(null)
            .Create();

        /// <summary>
        /// The registered name is EnabledImage, not Image, so changes arrive in OnPropertyChanged
        /// as "EnabledImage" and match the name list there.
        /// </summary>
        public static readonly BindableProperty ImageProperty =
            new BindablePropertyBuilder()
            .SetPropertyName(nameof(EnabledImage))
            .SetDeclaringType(typeof(PunchActionButton))
            .SetReturnType(typeof(string))
            .SetDefaultValue(null)
            .Create();

        public static readonly BindableProperty DisabledImageProperty =
            new BindablePropertyBuilder()
            .SetPropertyName(nameof(DisabledImage))
            .SetDeclaringType(typeof(PunchActionButton))
            .SetReturnType(typeof(string))
            .SetDefaultValue(null)
            .Create();

        /// <summary>
        /// Derived state: OnPropertyChanged overwrites it whenever the enabled state or either
        /// source image changes, so a value set directly lasts only until the next such change.
        /// </summary>
        public static readonly BindableProperty DisplayedImageProperty =
            new BindablePropertyBuilder()
            .SetPropertyName(nameof(DisplayedImage))
            .SetDeclaringType(typeof(PunchActionButton))
            .SetReturnType(typeof(string))
            .SetDefaultValue(null)
            .Create();

        /// <summary>
        /// Command as a CLR property
        /// </summary>
        public ICommand Command
        {
            set { SetValue(CommandProperty, value); }
            get { return (ICommand)GetValue(CommandProperty); }
        }

        /// <summary>
        /// Command parameter as a CLR property
        /// </summary>
        public object CommandParameter
        {
            set { SetValue(CommandParameterProperty, value); }
            get { return GetValue(CommandParameterProperty); }
        }

        /// <summary>
        /// Text as a CLR property
        /// </summary>
        public string Text
        {
            set { SetValue(TextProperty, value); }
            get { return (string)GetValue(TextProperty); }
        }

        public string EnabledImage
        {
            set { SetValue(ImageProperty, value); }
            get { return (string)GetValue(ImageProperty); }
        }

        public string DisabledImage
        {
            set { SetValue(DisabledImageProperty, value); }
            get { return (string)GetValue(DisabledImageProperty); }
        }

        public string DisplayedImage
        {
            set { SetValue(DisplayedImageProperty, value); }
            get { return (string)GetValue(DisplayedImageProperty); }
        }
        #endregion

        /// <summary>
        /// InitializeComponent loads the compiled XAML for this partial class and must run before
        /// the view is used.
        /// </summary>
        public PunchActionButton()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Chooses per property name between recomputing DisplayedImage and forwarding to the base
        /// handler; no name is handled both ways.
        /// </summary>
        protected override void OnPropertyChanged(string propertyName = null)
        {
            // A null or empty name matches neither branch, so the call does nothing and is not
            // forwarded.
            if(!string.IsNullOrEmpty(propertyName))
            {
                // Only the three inputs that decide the shown image go to the first branch; every
                // other name, DisplayedImage included, is forwarded.
                var updateImageWhenFalse = new [] { nameof(IsEnabled), nameof(EnabledImage), nameof(DisabledImage) }.Contains(propertyName);
                if(updateImageWhenFalse)
                {
                    // For example, with IsEnabled false, EnabledImage "on.png" and DisabledImage
                    // "off.png", DisplayedImage becomes "off.png". Setting it re-enters this
                    // method under the name DisplayedImage, which takes the else branch.
                    var newImageValue = IsEnabled ? EnabledImage : DisabledImage;
                    DisplayedImage = newImageValue;
                }
                else
                {
                    // Passes every name outside the list to the base class, including
                    // DisplayedImage after it is recomputed.
                    base.OnPropertyChanged(propertyName);
                }
            }
        }
    }
}
