/*
 * Abstract Xamarin.Forms ContentPage that implements IStyleableBarPage, so each page carries its
 * own bar background colour.
 */
using System.Runtime.CompilerServices;
using Lorvavan.Common.Api.Transport.Exceptions;
using Lorvavan.Mobile.Ess.Extensions;
using Lorvavan.Mobile.Ess.PageTypes;
using Lorvavan.Mobile.Ess.Tools;
using Lorvavan.Mobile.Localization;
using Lorvavan.Mobile.ViewModels;
using Xamarin.Forms;
using XF = Xamarin.Forms;

namespace Lorvavan.Mobile.Ess.Controls
{
    public abstract class ContentPage : XF.ContentPage, IStyleableBarPage
    {
        #region Bar Color

        /// <summary>
        /// Starts as Constants.Style.BarColor, and setting it changes only this page.
        /// </summary>
        public Xamarin.Forms.Color BarBackgroundColor { get; set; } = Constants.Style.BarColor;
        
        #endregion
    }
}
