namespace QuareTix.MeteoSynModul
{
    partial class InterpolationView
    {
        /// <summary> 
        /// Erforderliche Designervariable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Erforderliche Methode für die Designerunterstützung. 
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(InterpolationView));
            this.cbCountries = new System.Windows.Forms.ComboBox();
            this.groupBox5 = new System.Windows.Forms.GroupBox();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.rbCitySearch = new System.Windows.Forms.RadioButton();
            this.rbPlz = new System.Windows.Forms.RadioButton();
            this.waitImg = new System.Windows.Forms.PictureBox();
            this.tbSearch = new System.Windows.Forms.TextBox();
            this.btnPlzSearch = new System.Windows.Forms.Button();
            this.CountriesBinding = new System.Windows.Forms.BindingSource(this.components);
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.lbProgress = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.tbPCode = new System.Windows.Forms.TextBox();
            this.tbState = new System.Windows.Forms.TextBox();
            this.tbSelectedLocation = new System.Windows.Forms.TextBox();
            this.mapBrowser = new System.Windows.Forms.WebBrowser();
            this.btnCheckConnection = new System.Windows.Forms.Button();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.btnHelp = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnOk = new System.Windows.Forms.Button();
            this.MessageContainer = new System.Windows.Forms.TextBox();
            this.progressBar = new QuareTix.MeteoSynModul.NewProgressBar();
            this.groupBox5.SuspendLayout();
            this.groupBox3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.waitImg)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.CountriesBinding)).BeginInit();
            this.groupBox2.SuspendLayout();
            this.SuspendLayout();
            // 
            // cbCountries
            // 
            resources.ApplyResources(this.cbCountries, "cbCountries");
            this.cbCountries.FormattingEnabled = true;
            this.cbCountries.Name = "cbCountries";
            this.cbCountries.SelectionChangeCommitted += new System.EventHandler(this.cbCountries_SelectionChangeCommitted);
            // 
            // groupBox5
            // 
            this.groupBox5.BackColor = System.Drawing.SystemColors.Control;
            this.groupBox5.Controls.Add(this.cbCountries);
            resources.ApplyResources(this.groupBox5, "groupBox5");
            this.groupBox5.Name = "groupBox5";
            this.groupBox5.TabStop = false;
            // 
            // groupBox3
            // 
            this.groupBox3.BackColor = System.Drawing.SystemColors.Control;
            this.groupBox3.Controls.Add(this.rbCitySearch);
            this.groupBox3.Controls.Add(this.rbPlz);
            this.groupBox3.Controls.Add(this.waitImg);
            this.groupBox3.Controls.Add(this.tbSearch);
            this.groupBox3.Controls.Add(this.btnPlzSearch);
            resources.ApplyResources(this.groupBox3, "groupBox3");
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.TabStop = false;
            // 
            // rbCitySearch
            // 
            resources.ApplyResources(this.rbCitySearch, "rbCitySearch");
            this.rbCitySearch.Checked = true;
            this.rbCitySearch.Name = "rbCitySearch";
            this.rbCitySearch.TabStop = true;
            this.rbCitySearch.UseVisualStyleBackColor = true;
            // 
            // rbPlz
            // 
            resources.ApplyResources(this.rbPlz, "rbPlz");
            this.rbPlz.Name = "rbPlz";
            this.rbPlz.UseVisualStyleBackColor = true;
            // 
            // waitImg
            // 
            resources.ApplyResources(this.waitImg, "waitImg");
            this.waitImg.Name = "waitImg";
            this.waitImg.TabStop = false;
            // 
            // tbSearch
            // 
            resources.ApplyResources(this.tbSearch, "tbSearch");
            this.tbSearch.Name = "tbSearch";
            this.tbSearch.KeyUp += new System.Windows.Forms.KeyEventHandler(this.TbSearchPhrase);
            // 
            // btnPlzSearch
            // 
            this.btnPlzSearch.AccessibleRole = System.Windows.Forms.AccessibleRole.None;
            resources.ApplyResources(this.btnPlzSearch, "btnPlzSearch");
            this.btnPlzSearch.Name = "btnPlzSearch";
            this.btnPlzSearch.UseVisualStyleBackColor = true;
            this.btnPlzSearch.Click += new System.EventHandler(this.BtnPlzSearchClick);
            // 
            // CountriesBinding
            // 
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.lbProgress);
            this.groupBox2.Controls.Add(this.progressBar);
            this.groupBox2.Controls.Add(this.label4);
            this.groupBox2.Controls.Add(this.label3);
            this.groupBox2.Controls.Add(this.label1);
            this.groupBox2.Controls.Add(this.tbPCode);
            this.groupBox2.Controls.Add(this.tbState);
            this.groupBox2.Controls.Add(this.tbSelectedLocation);
            this.groupBox2.ForeColor = System.Drawing.SystemColors.ControlText;
            resources.ApplyResources(this.groupBox2, "groupBox2");
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.TabStop = false;
            // 
            // lbProgress
            // 
            resources.ApplyResources(this.lbProgress, "lbProgress");
            this.lbProgress.Name = "lbProgress";
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // tbPCode
            // 
            resources.ApplyResources(this.tbPCode, "tbPCode");
            this.tbPCode.Name = "tbPCode";
            // 
            // tbState
            // 
            resources.ApplyResources(this.tbState, "tbState");
            this.tbState.Name = "tbState";
            // 
            // tbSelectedLocation
            // 
            resources.ApplyResources(this.tbSelectedLocation, "tbSelectedLocation");
            this.tbSelectedLocation.Name = "tbSelectedLocation";
            this.tbSelectedLocation.KeyUp += new System.Windows.Forms.KeyEventHandler(this.tbSelectedLocation_KeyUp);
            // 
            // mapBrowser
            // 
            resources.ApplyResources(this.mapBrowser, "mapBrowser");
            this.mapBrowser.IsWebBrowserContextMenuEnabled = false;
            this.mapBrowser.MinimumSize = new System.Drawing.Size(20, 20);
            this.mapBrowser.Name = "mapBrowser";
            this.mapBrowser.ScriptErrorsSuppressed = true;
            this.mapBrowser.ScrollBarsEnabled = false;
            this.mapBrowser.Url = new System.Uri("http://maps.mapservice.example/map", System.UriKind.Absolute);
            this.mapBrowser.DocumentCompleted += new System.Windows.Forms.WebBrowserDocumentCompletedEventHandler(this.mapBrowser_DocumentCompleted);
            // 
            // btnCheckConnection
            // 
            resources.ApplyResources(this.btnCheckConnection, "btnCheckConnection");
            this.btnCheckConnection.Name = "btnCheckConnection";
            this.btnCheckConnection.UseVisualStyleBackColor = true;
            this.btnCheckConnection.Click += new System.EventHandler(this.BtnCheckConnectionClick);
            // 
            // timer1
            // 
            this.timer1.Interval = 4000;
            this.timer1.Tick += new System.EventHandler(this.Timer1Tick);
            // 
            // btnHelp
            // 
            resources.ApplyResources(this.btnHelp, "btnHelp");
            this.btnHelp.Name = "btnHelp";
            this.btnHelp.UseVisualStyleBackColor = true;
            this.btnHelp.Click += new System.EventHandler(this.btnHelp_Click);
            // 
            // btnCancel
            // 
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnOk
            // 
            resources.ApplyResources(this.btnOk, "btnOk");
            this.btnOk.Name = "btnOk";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // MessageContainer
            // 
            resources.ApplyResources(this.MessageContainer, "MessageContainer");
            this.MessageContainer.Name = "MessageContainer";
            this.MessageContainer.ReadOnly = true;
            // 
            // progressBar
            // 
            resources.ApplyResources(this.progressBar, "progressBar");
            this.progressBar.Name = "progressBar";
            // 
            // InterpolationView
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.MessageContainer);
            this.Controls.Add(this.btnHelp);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.btnCheckConnection);
            this.Controls.Add(this.mapBrowser);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox5);
            this.Controls.Add(this.groupBox3);
            this.Name = "InterpolationView";
            this.groupBox5.ResumeLayout(false);
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.waitImg)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.CountriesBinding)).EndInit();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
