/*
 * Event arguments that pair a created View with the model object it was made for; both are set
 * once in the constructor.
 */
using System;
using Xamarin.Forms;

namespace Lorvavan.Mobile.Bcl.Xamarin.Controls
{
    public class RepeaterViewItemAddedEventArgs : EventArgs
    {
        private readonly View view;
        private readonly object model;

        public View View => view;

        public object Model => model;

        public RepeaterViewItemAddedEventArgs(View view, object model)
        {
            this.view = view;
            this.model = model;
        }
    }
}
