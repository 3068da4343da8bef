/*
 * A borderless, centered splash window with a background image and a status label. The constructor
 * subscribes to ProgressMessage domain events. Each message goes to ProgressChanged, which queues
 * the label update, and the progress bar update when that field is set, onto the form's UI thread.
 * This lets progress be reported from any thread.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace QuareTix.MeteoSynModul
{
    /// <summary>
    /// A Form which display progress information about a specified task.
    /// </summary>
    public class SplashForm : Form
    {
	#region Fields

	private NewProgressBar progressBar;
	private Label label1;
	private IContainer components = null;

	#endregion

	#region Contruction

	public SplashForm()
	{
	    InitializeComponent();
	    GuiConfigurator.Instance.ConfigureControls( this );
	    StartPosition = FormStartPosition.CenterScreen;
	    FormBorderStyle = FormBorderStyle.None;
	    ShowInTaskbar = false;
	    // The lambda captures this form, so every ProgressMessage raised after construction
	    // reaches this instance.
	    DomainEvents.Register<ProgressMessage>( (ProgressMessage s) => ProgressChanged( s ) );
	}

	#endregion

	#region Events

	void SplashForm_Load( object sender, EventArgs e )
	{
	    // Set at load so the label text is drawn over the stretched background image.
	    label1.BackColor = Color.Transparent;
	}

	#endregion

	#region Public

	public void ProgressChanged( ProgressMessage pm )
	{
	    ProgressChanged( pm.Progress, pm.Content );
	}

	public void ProgressChanged( int progress, string message )
	{
            try
            {
                // BeginInvoke queues each assignment on the UI thread and returns at once; it
                // throws InvalidOperationException when the window handle does not exist, which
                // the catch swallows.
                if (progressBar != null) this.BeginInvoke(new MethodInvoker(() => progressBar.Value = progress));
                if (label1 != null) this.BeginInvoke(new MethodInvoker(() => label1.Text = message));
            }
            catch (InvalidOperationException)
            {
                // ignore invalid operation exceptions that occur due to threading when closing the form.
            }
        }

	#endregion

	#region Designer

	protected override void Dispose( bool disposing )
	{
	    if ( disposing && components != null )
	    {
		components.Dispose();
	    }
	    base.Dispose( disposing );
	}

	private void InitializeComponent()
	{
	    ComponentResourceManager resources = new ComponentResourceManager( typeof( SplashForm ) );
	    label1 = new Label();
	    this.SuspendLayout();
	    // 
	    // label1
	    // 
	    label1.AutoSize = true;
	    label1.Font = new Font( "Tahoma", 11.25F, FontStyle.Bold );
	    label1.Location = new Point( 34, 367 );
	    label1.Name = "label1";
	    label1.Size = new Size( 0, 18 );
	    label1.TabIndex = 1;
	    label1.UseWaitCursor = true;
	    // 
	    // SplashForm
	    // 
	    this.AutoScaleDimensions = new SizeF( 6F, 13F );
	    this.AutoScaleMode = AutoScaleMode.Font;
	    this.BackgroundImage = (Image) resources.GetObject( "$this.BackgroundImage" );
	    this.BackgroundImageLayout = ImageLayout.Stretch;
	    this.ClientSize = new Size( 532, 420 );
	    this.Controls.Add( label1 );
	    this.DoubleBuffered = true;
	    this.Name = "SplashForm";
	    this.ShowInTaskbar = false;
	    this.StartPosition = FormStartPosition.CenterScreen;
	    this.Text = "Splash";
	    this.UseWaitCursor = true;
	    this.Load += new EventHandler( SplashForm_Load );
	    this.ResumeLayout( false );
	    this.PerformLayout();
	}

	#endregion
    }
}
