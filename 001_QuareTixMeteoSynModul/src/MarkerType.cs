/*
 * Three ordered marker levels, Low to High, valued zero to two.
 */
using System.Windows.Forms;
using Rhino.Commons;

namespace QuareTix.MeteoSynModul
{
    public enum MarkerType
    {
        Low = 0,
        Medium = 1,
        High = 2,
    }
}
