using System.Drawing;
using System.Windows.Forms;

namespace QuareTix.MeteoSynModul
{
    /// <summary>
    /// The dialog for a new location: it hosts the InterpolationView of its presenter.
    /// </summary>
    public class CreateView : Form
    {
        private readonly InterpolationPresenter _presenter;

        public CreateView(InterpolationPresenter presenter)
        {
            _presenter = presenter;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(800, 600);
            _presenter.SetParent(this);
        }

        /// <summary>Shows the view and the dialog modally over the owner.</summary>
        public void ShowInterpolation(IWin32Window owner)
        {
            _presenter.ShowView();
            ShowDialog(owner);
        }
    }
}
