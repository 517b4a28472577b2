/*
 * An Entry that holds spell-check, auto-correct and capitalization settings as bindable
 * properties. The constructor turns spell-check and auto-correct on and sets capitalization to
 * Sentences. This class does not apply these values to the text input itself. IsTypingPropertyName
 * lets other code recognize a change to any of the three properties by name.
 */
using Xamarin.Forms;
using Lorvavan.Mobile.Bcl.Xamarin.Mvvm.Bindings;

namespace Lorvavan.Mobile.Bcl.Xamarin.Controls
{
    public class FreeTextEntry : Entry
    {
        public static readonly BindableProperty EnableSpellCheckProperty = new BindablePropertyBuilder()
            .SetPropertyName(nameof(EnableSpellCheck))
            .SetReturnType(typeof(bool))
            .SetDeclaringType(typeof(FreeTextEntry))
            .SetDefaultValue(false)
            .Create();

        public static readonly BindableProperty EnableAutoCorrectProperty = new BindablePropertyBuilder()
            .SetPropertyName(nameof(EnableAutoCorrect))
            .SetReturnType(typeof(bool))
            .SetDeclaringType(typeof(FreeTextEntry))
            .SetDefaultValue(false)
            .Create();

        /// <summary>
        /// Registered under the name CapitalizatonType, spelled as the CLR property is. Bindings
        /// and IsTypingPropertyName therefore match that spelling.
        /// </summary>
        public static readonly BindableProperty CapitalizationTypeProperty = new BindablePropertyBuilder()
            .SetPropertyName(nameof(CapitalizatonType))
            .SetReturnType(typeof(AutoCapitalizationType))
            .SetDeclaringType(typeof(FreeTextEntry))
            .SetDefaultValue(AutoCapitalizationType.Sentences)
            .Create();

        /// <summary>
        /// The constructor applies these values over the registered defaults of false, so a new
        /// instance starts with spell-check and auto-correct on.
        /// </summary>
        private const bool DEFAULT_ENABLE_SPELL_CHECK_VALUE = true;
        private const bool DEFAULT_ENABLE_AUTO_CORRECT_VALUE = true;
        private const AutoCapitalizationType DEFAULT_AUTO_CAPITALIZATION_VALUE = AutoCapitalizationType.Sentences;

        public bool EnableSpellCheck
        {
            get => (bool)GetValue(EnableSpellCheckProperty);
            set => SetValue(EnableSpellCheckProperty, value);
        }

        public bool EnableAutoCorrect
        {
            get => (bool)GetValue(EnableAutoCorrectProperty);
            set => SetValue(EnableAutoCorrectProperty, value);
        }

        public AutoCapitalizationType CapitalizatonType
        {
            get => (AutoCapitalizationType)GetValue(CapitalizationTypeProperty);
            set => SetValue(CapitalizationTypeProperty, value);
        }

        public FreeTextEntry()
        {
            EnableSpellCheck = DEFAULT_ENABLE_SPELL_CHECK_VALUE;
            EnableAutoCorrect = DEFAULT_ENABLE_AUTO_CORRECT_VALUE;
            CapitalizatonType = DEFAULT_AUTO_CAPITALIZATION_VALUE;
        }

        /// <summary>
        /// Returns true for the registered names of the three typing properties; any other name,
        /// including null, gives false.
        /// </summary>
        public static bool IsTypingPropertyName(string propertyName)
        {
            return propertyName == EnableSpellCheckProperty.PropertyName ||
                propertyName == EnableAutoCorrectProperty.PropertyName ||
                propertyName == CapitalizationTypeProperty.PropertyName;
        }
    }
}
