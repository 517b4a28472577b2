using System.Linq;
using System.Reflection;
using Lorvavan.Mobile.Localization;
using Xunit;

namespace Lorvavan.Tests
{
    public class LocalizationTests
    {
        [Fact]
        public void EveryDesignerTextIsFoundInTheEmbeddedResources()
        {
            var missing = typeof(StringResources).GetProperties(BindingFlags.Public | BindingFlags.Static)
                .Where(p => p.PropertyType == typeof(string))
                .Where(p => string.IsNullOrEmpty((string)p.GetValue(null)))
                .Select(p => p.Name).ToList();

            Assert.Equal("OK", StringResources.Generic_Ok);
            Assert.Empty(missing);
        }

        [Fact]
        public void RegistrationServerErrorTextCarriesTheServerMessage()
        {
            var text = string.Format(StringResources.UserRegistrationVerificationStatus_ServerErrorFormat, "Mail server down");

            Assert.Contains("Mail server down", text);
        }
    }
}
