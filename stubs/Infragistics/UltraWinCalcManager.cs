// Stand-in for the Infragistics calc manager (commercial, not served by any registry here): it
// only marks a grid as calculated; the grid itself computes a column's Formula ([Column]/number).
using System.ComponentModel;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinCalcManager
{
    public class UltraCalcManager : Component, ISupportInitialize
    {
        public UltraCalcManager(IContainer container)
        {
            container.Add(this);
        }

        public Control ContainingControl { get; set; }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }
    }
}
