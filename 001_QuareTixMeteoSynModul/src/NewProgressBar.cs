/*
 * A progress bar that paints itself: it draws the themed empty bar when visual styles are
 * supported, then fills a BrushColor rectangle, inset 2 pixels, sized to Value/Maximum.
 */
using System.Drawing;
using System.Windows.Forms;

namespace QuareTix.MeteoSynModul
{
    /// <summary>
    /// Custom Progressbar to fix XP Styling
    /// </summary>
    public class NewProgressBar : ProgressBar
    {
	#region Fields

	// private background "color" to display
	private Color _brushColor;

	#endregion

	#region Constructor

	public NewProgressBar()
	{
	    SetStyle( ControlStyles.UserPaint, true );
	}

	#endregion

	#region Properties

	public Color BrushColor
	{
	    set { _brushColor = value; }
	}

	#endregion

	#region Overrides

	protected override void OnPaint( PaintEventArgs e )
	{
	    Rectangle rec = e.ClipRectangle;
	    // Width is the clip width scaled by Value/Maximum, minus 4 for the 2-pixel inset on both
	    // sides; e.g. width 200, Value 50, Maximum 100 gives 96.
	    rec.Width = (int) ( rec.Width * ( (double) Value / Maximum ) ) - 4;

	    if ( ProgressBarRenderer.IsSupported )
		ProgressBarRenderer.DrawHorizontalBar( e.Graphics, e.ClipRectangle );
	    rec.Height = rec.Height - 4;
	    using ( SolidBrush brush = new SolidBrush( _brushColor ) )
		e.Graphics.FillRectangle( brush, 2, 2, rec.Width, rec.Height );
	}

	#endregion

    }
}
