/*
 * A user control that takes .wbv files by drag and drop or a multi-select dialog, and .xlm files
 * by a second dialog, and hands the file names to the attached WbvImportPresenter. It also starts
 * database recreation and lets the user pick a new wbv folder. The presenter calls back through
 * SetMessage, ReportProgress and ImportFinished. AttachPresenter must run before any click or
 * drop, because every handler calls the presenter directly.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace QuareTix.MeteoSynModul
{
    public class WbvImportView : UserControl, IView
    {
	private WbvImportPresenter _presenter;
        private Button btnRecreate;
        private Button btnWbvImport;
        private FolderBrowserDialog wbvFolderDialog;
	private GroupBox groupBox1;
	private GroupBox groupBox2;
	private GroupBox groupBox4;
	private NewProgressBar progressBar;
	private GroupBox groupBox3;
	private LinkLabel MeteonormCopyRight;
	private Label label1;
    private Button btnDwdImport;
    private Button btnChangeWbvPath;
	private IContainer components = null;



	public WbvImportView()
	{
	    InitializeComponent();
	    GuiConfigurator.Instance.ConfigureControls(this);
        // These lines only switch the buttons on; with a toggle off, their visibility is whatever
        // the resources set.
        if (FeatureToggle.IsOn("import")) { btnDwdImport.Visible = true; }
        if (FeatureToggle.IsOn("wbvpath")) { btnChangeWbvPath.Visible = true; }
	}

	public void AttachPresenter(WbvImportPresenter presenter)
	{
	    _presenter = presenter;
	}

	//This event fires when the mouse pointer is over the control and a drag-and-drop operation begins.
	private void ImportView_DragEnter(object sender, DragEventArgs e)
	{
	    if (e.Data.GetDataPresent(DataFormats.FileDrop, false))
	    {
		string[] files = (string[])e.Data.GetData(DataFormats.FileDrop);
		// Only the first dragged file is tested, against "wbv" with no dot; for any other file
		// Effect is left as it was, so the drop is not offered as a copy.
		if (files[0].EndsWith("wbv"))
		{
		    e.Effect = DragDropEffects.Copy;
		}
	    }
	}

	//This event fires when a drag-and-drop operation is completed.
	private void ImportView_DragDrop(object sender, DragEventArgs e)
	{
	    if (e.Data.GetDataPresent(DataFormats.FileDrop))
	    {
		string[] files = (string[])e.Data.GetData(DataFormats.FileDrop);
		if (files[0].EndsWith("wbv"))
		{
		    // The whole list is passed on, including any later files that do not end in wbv.
		    _presenter.ImportWbv(files);
		}
	    }
	}

	private void btnWbvImport_Click(object sender, EventArgs e)
	{
	    using (var filedialog = new OpenFileDialog())
	    {
		filedialog.Filter = "wbv files(*.wbv)|*.wbv";
		filedialog.Multiselect = true;
		if (filedialog.ShowDialog() == DialogResult.OK)
		{
		    _presenter.ImportWbv(filedialog.FileNames);
		}
	    }
	}

	/// <summary>
	/// There is no extension check here, because the group box's DragEnter sets None unless the
	/// first file ends in .wbv, and with None no drop happens.
	/// </summary>
	private void BoxDragNDropDragDrop(object sender, DragEventArgs e)
	{
	    if (e.Data.GetDataPresent(DataFormats.FileDrop))
	    {
		var files = (String[])e.Data.GetData(DataFormats.FileDrop);
		_presenter.ImportWbv(files);
		e.Effect = DragDropEffects.Copy;
	    }
	}

	private void BoxDragNDropDragEnter(object sender, DragEventArgs e)
	{
	    SetDragDropEffectDependingOnFileType(e);
	}

	private void SetDragDropEffectDependingOnFileType(DragEventArgs e)
	{
	    if (e.Data.GetDataPresent(DataFormats.FileDrop, false))
	    {
		var files = (String[])e.Data.GetData(DataFormats.FileDrop);
		if (files[0].EndsWith(".wbv"))
		{
		    e.Effect = DragDropEffects.Copy;
		}
		else
		{
		    e.Effect = DragDropEffects.None;
		}
	    }
	}

	private void RecreateClick(object sender, EventArgs e)
	{
	    // The button stays disabled and the bar visible until ImportFinished reverses both.
	    btnRecreate.Enabled = false;
	    progressBar.Visible = true;
	    _presenter.ReCreateDatabase();
	}


	public void SetMessage(string message)
	{
	    DomainEvents.Raise(new Notice(){Message = message + Environment.NewLine});
	}

	public void ReportProgress(int count, string name)
	{
	    // Modulo keeps the value within 0 to 999 for non-negative counts; e.g. count 2350 shows
	    // 350. The name argument is unused. The control is set directly, so this must run on the
	    // UI thread.
	    progressBar.Value = count % progressBar.Maximum;
	}

	public void ImportFinished()
	{
	    btnRecreate.Enabled = true;
	    progressBar.Visible = false;
	    DomainEvents.Raise(new Notice { Message = "" });
	}

	/// <summary>
	/// Open Meteonorm Linkt when clicking on copyright text.
	/// </summary>
	private void MeteonormCopyRight_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
	{
	    _presenter.OpenMeteonormLink();
	}

	private void label1_Click(object sender, EventArgs e)
	{
	    
	}

	//Which types of data can be imported defines whether we are in MeteoSyn or Climate Mode
	public void ShowMeteoSyn(bool withInterpolation)
	{
	    MeteonormCopyRight.Visible = withInterpolation;

	    
	}
        private void btnDwdImportClick(object sender, EventArgs e)
	{
	    using (var filedialog = new OpenFileDialog())
	    {
		filedialog.Filter = "xlm files(*.xlm)|*.xlm" ;
		filedialog.Multiselect = true;
		if (filedialog.ShowDialog() == DialogResult.OK)
		{
		    _presenter.ImportDwd(filedialog.FileNames);
		}
	    }
	}

	private void btnChangeWbvPath_Click(object sender, EventArgs e)
	{
	    using (var wbvFolderDialog = new FolderBrowserDialog())
	    {
		// The dialog opens at the folder currently held by the ConfigObj resolved from the
		// container.
		var configObj = MeteoIoC.Resolve<ConfigObj>();
		wbvFolderDialog.SelectedPath = configObj.GetWbvPath();
		wbvFolderDialog.Description = "Ordner auswählen";
		if (wbvFolderDialog.ShowDialog() == DialogResult.OK)
		{
		    progressBar.Visible = true;
		    _presenter.SetWbvPath(wbvFolderDialog.SelectedPath);
		}
	    }
	}

	protected override void Dispose(bool disposing)
	{
	    if (disposing && components != null)
	    {
		components.Dispose();
	    }
	    base.Dispose(disposing);
	}

	/// <summary>
	/// Most texts, sizes and positions come from the resource file through ApplyResources.
	/// groupBox2 is the drop target nested in groupBox1. The progress bar's Maximum of 1000 is the
	/// value ReportProgress wraps at.
	/// </summary>
	private void InitializeComponent()
	{
	    ComponentResourceManager resources = new ComponentResourceManager(typeof(WbvImportView));
	    btnWbvImport = new Button();
	    groupBox1 = new GroupBox();
	    btnDwdImport = new Button();
	    groupBox2 = new GroupBox();
	    btnRecreate = new Button();
	    wbvFolderDialog = new FolderBrowserDialog();
	    groupBox4 = new GroupBox();
	    progressBar = new NewProgressBar();
	    groupBox3 = new GroupBox();
	    label1 = new Label();
	    MeteonormCopyRight = new LinkLabel();
	    btnChangeWbvPath = new Button();
	    groupBox1.SuspendLayout();
	    groupBox4.SuspendLayout();
	    groupBox3.SuspendLayout();
	    this.SuspendLayout();
	    // 
	    // btnWbvImport
	    // 
	    resources.ApplyResources(btnWbvImport, "btnWbvImport");
	    btnWbvImport.Name = "btnWbvImport";
	    btnWbvImport.UseVisualStyleBackColor = true;
	    btnWbvImport.Click += new EventHandler(btnWbvImport_Click);
	    // 
	    // groupBox1
	    // 
	    groupBox1.Controls.Add(btnChangeWbvPath);
	    groupBox1.Controls.Add(btnDwdImport);
	    groupBox1.Controls.Add(groupBox2);
	    groupBox1.Controls.Add(btnWbvImport);
	    resources.ApplyResources(groupBox1, "groupBox1");
	    groupBox1.Name = "groupBox1";
	    groupBox1.TabStop = false;
	    // 
	    // btnDwdImport
	    // 
	    resources.ApplyResources(btnDwdImport, "btnDwdImport");
	    btnDwdImport.Name = "btnDwdImport";
	    btnDwdImport.UseVisualStyleBackColor = true;
	    btnDwdImport.Click += new EventHandler(btnDwdImportClick);
	    // 
	    // groupBox2
	    // 
	    resources.ApplyResources(groupBox2, "groupBox2");
	    groupBox2.Name = "groupBox2";
	    groupBox2.TabStop = false;
	    groupBox2.DragDrop += new DragEventHandler(BoxDragNDropDragDrop);
	    groupBox2.DragEnter += new DragEventHandler(BoxDragNDropDragEnter);
	    // 
	    // btnRecreate
	    // 
	    resources.ApplyResources(btnRecreate, "btnRecreate");
	    btnRecreate.Name = "btnRecreate";
	    btnRecreate.UseVisualStyleBackColor = true;
	    btnRecreate.Click += new EventHandler(RecreateClick);
	    // 
	    // groupBox4
	    // 
	    groupBox4.Controls.Add(progressBar);
	    groupBox4.Controls.Add(btnRecreate);
	    resources.ApplyResources(groupBox4, "groupBox4");
	    groupBox4.Name = "groupBox4";
	    groupBox4.TabStop = false;
	    // 
	    // progressBar
	    // 
	    resources.ApplyResources(progressBar, "progressBar");
	    progressBar.Maximum = 1000;
	    progressBar.Name = "progressBar";
	    // 
	    // groupBox3
	    // 
	    groupBox3.Controls.Add(label1);
	    groupBox3.Controls.Add(MeteonormCopyRight);
	    resources.ApplyResources(groupBox3, "groupBox3");
	    groupBox3.Name = "groupBox3";
	    groupBox3.TabStop = false;
	    // 
	    // label1
	    // 
	    resources.ApplyResources(label1, "label1");
	    label1.Name = "label1";
	    label1.Click += new EventHandler(label1_Click);
	    // 
	    // MeteonormCopyRight
	    // 
	    resources.ApplyResources(MeteonormCopyRight, "MeteonormCopyRight");
	    MeteonormCopyRight.Name = "MeteonormCopyRight";
	    MeteonormCopyRight.TabStop = true;
	    MeteonormCopyRight.LinkClicked += new LinkLabelLinkClickedEventHandler(MeteonormCopyRight_LinkClicked);
	    // 
	    // btnChangeWbvPath
	    // 
	    resources.ApplyResources(btnChangeWbvPath, "btnChangeWbvPath");
	    btnChangeWbvPath.Name = "btnChangeWbvPath";
	    btnChangeWbvPath.UseVisualStyleBackColor = true;
	    btnChangeWbvPath.Click += new EventHandler(btnChangeWbvPath_Click);
	    // 
	    // WbvImportView
	    // 
	    this.AllowDrop = true;
	    resources.ApplyResources(this, "$this");
	    this.AutoScaleMode = AutoScaleMode.Font;
	    this.Controls.Add(groupBox3);
	    this.Controls.Add(groupBox4);
	    this.Controls.Add(groupBox1);
	    this.Name = "WbvImportView";
	    this.DragDrop += new DragEventHandler(ImportView_DragDrop);
	    this.DragEnter += new DragEventHandler(ImportView_DragEnter);
	    groupBox1.ResumeLayout(false);
	    groupBox4.ResumeLayout(false);
	    groupBox3.ResumeLayout(false);
	    groupBox3.PerformLayout();
	    this.ResumeLayout(false);
	}

    }
}
