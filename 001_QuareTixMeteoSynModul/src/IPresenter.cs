/*
 * Presenter contract: given a TabPage parent, shown, and hidden through an event-handler
 * signature.
 */
using System;
using System.Windows.Forms;


namespace QuareTix.MeteoSynModul
{
    public interface IPresenter
    {
        void SetParent(TabPage parent);
        void ShowView();
        void HideView(object s, EventArgs e);
    }
}
