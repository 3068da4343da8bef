/*
 * Declares an empty public class with no members or behavior.
 */
using System.Windows.Forms;

namespace QuareTix.MeteoSynModul
{
    public class BusyMessage
    {
    }
}
