/*
 * Abstract Xamarin.Forms page that AuthenticatedContentPage derives from. It keeps per-page lock
 * state, a session reference, a synchronization object and a bar colour.
 */
using Lorvavan.Mobile.Ess.PageTypes;
using Lorvavan.Mobile.Ess.Pages;
using Xamarin.Forms;
using XF = Xamarin.Forms;

namespace Lorvavan.Mobile.Ess.Controls {
    public abstract class LockableContentPage : XF.ContentPage, IStyleableBarPage {

        #region Variables

        private LockState lockState;
        /// <summary>
        /// Readonly, so every lock statement on it uses the same monitor object.
        /// </summary>
        private readonly object currentTokenLock = new object();
        private EssSession _session;
        #endregion

        #region Constructor

        #endregion

        #region Bar Color

        /// <summary>
        /// Defaults to Constants.Style.BarColor for each new page.
        /// </summary>
        public Xamarin.Forms.Color BarBackgroundColor { get; set; } = Constants.Style.BarColor;

        #endregion

    }
}
