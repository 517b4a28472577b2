/*
 * Attribute carrying a single icon path, fixed at construction and exposed read-only.
 */
using System;
using Xamarin.Forms;

namespace Lorvavan.Mobile.Bcl.Xamarin.Iconography
{
    public class IconAttribute : Attribute
    {
        public IconAttribute(string iconPath)
        {
            IconPath = iconPath;
        }

        public string IconPath { get; }
    }
}
