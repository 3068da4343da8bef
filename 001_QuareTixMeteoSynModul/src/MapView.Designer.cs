namespace QuareTix.MeteoSynModul
{
    partial class MapView
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MapView));
            this.cbCountries = new System.Windows.Forms.ComboBox();
            this.search = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.btnNew = new System.Windows.Forms.Button();
            this.LocationList = new System.Windows.Forms.ListBox();
            this.LocationsContextMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.showInFolder = new System.Windows.Forms.ToolStripMenuItem();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.waitImg = new System.Windows.Forms.PictureBox();
            this.tbPlzSearch = new System.Windows.Forms.TextBox();
            this.btnPlzSearch = new System.Windows.Forms.Button();
            this.cbStates = new System.Windows.Forms.ComboBox();
            this.CountriesBinding = new System.Windows.Forms.BindingSource(this.components);
            this.CitiesBinding = new System.Windows.Forms.BindingSource(this.components);
            this.filterTimer = new System.Windows.Forms.Timer(this.components);
            this.groupBox5 = new System.Windows.Forms.GroupBox();
            this.mapBrowser = new System.Windows.Forms.WebBrowser();
            this.btnCheckConnection = new System.Windows.Forms.Button();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.groupBox1.SuspendLayout();
            this.LocationsContextMenu.SuspendLayout();
            this.groupBox3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.waitImg)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.CountriesBinding)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.CitiesBinding)).BeginInit();
            this.groupBox5.SuspendLayout();
            this.SuspendLayout();
            // 
            // cbCountries
            // 
            resources.ApplyResources(this.cbCountries, "cbCountries");
            this.cbCountries.FormattingEnabled = true;
            this.cbCountries.Name = "cbCountries";
            this.cbCountries.SelectedIndexChanged += new System.EventHandler(this.cbCountries_SelectedIndexChanged);
            this.cbCountries.SelectionChangeCommitted += new System.EventHandler(this.cbCountries_SelectionChangeCommitted);
            // 
            // search
            // 
            resources.ApplyResources(this.search, "search");
            this.search.Name = "search";
            this.search.TextChanged += new System.EventHandler(this.SearchTextChanged);
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.btnNew);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.LocationList);
            this.groupBox1.Controls.Add(this.search);
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // btnNew
            // 
            resources.ApplyResources(this.btnNew, "btnNew");
            this.btnNew.Name = "btnNew";
            this.btnNew.UseVisualStyleBackColor = true;
            this.btnNew.Click += new System.EventHandler(this.btnNew_Click);
            // 
            // LocationList
            // 
            this.LocationList.ContextMenuStrip = this.LocationsContextMenu;
            this.LocationList.FormattingEnabled = true;
            resources.ApplyResources(this.LocationList, "LocationList");
            this.LocationList.Name = "LocationList";
            this.LocationList.Click += new System.EventHandler(this.LocationListChanged);
            this.LocationList.SelectedIndexChanged += new System.EventHandler(this.LocationList_SelectedIndexChanged);
            this.LocationList.KeyUp += new System.Windows.Forms.KeyEventHandler(this.LocationList_KeyUp);
            // 
            // LocationsContextMenu
            // 
            this.LocationsContextMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.showInFolder});
            this.LocationsContextMenu.Name = "contextMenuStrip1";
            resources.ApplyResources(this.LocationsContextMenu, "LocationsContextMenu");
            this.LocationsContextMenu.ItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.LocationsContextMenu_ItemClicked);
            // 
            // showInFolder
            // 
            this.showInFolder.Name = "showInFolder";
            resources.ApplyResources(this.showInFolder, "showInFolder");
            this.showInFolder.Click += new System.EventHandler(this.showInFolder_Click);
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.waitImg);
            this.groupBox3.Controls.Add(this.tbPlzSearch);
            this.groupBox3.Controls.Add(this.btnPlzSearch);
            resources.ApplyResources(this.groupBox3, "groupBox3");
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.TabStop = false;
            // 
            // waitImg
            // 
            resources.ApplyResources(this.waitImg, "waitImg");
            this.waitImg.Name = "waitImg";
            this.waitImg.TabStop = false;
            // 
            // tbPlzSearch
            // 
            resources.ApplyResources(this.tbPlzSearch, "tbPlzSearch");
            this.tbPlzSearch.Name = "tbPlzSearch";
            this.tbPlzSearch.KeyDown += new System.Windows.Forms.KeyEventHandler(this.tbPlzSearch_KeyDown);
            // 
            // btnPlzSearch
            // 
            this.btnPlzSearch.AccessibleRole = System.Windows.Forms.AccessibleRole.None;
            resources.ApplyResources(this.btnPlzSearch, "btnPlzSearch");
            this.btnPlzSearch.Name = "btnPlzSearch";
            this.btnPlzSearch.UseVisualStyleBackColor = true;
            this.btnPlzSearch.Click += new System.EventHandler(this.btnPlzSearch_Click);
            // 
            // cbStates
            // 
            this.cbStates.FormattingEnabled = true;
            resources.ApplyResources(this.cbStates, "cbStates");
            this.cbStates.Name = "cbStates";
            this.cbStates.SelectionChangeCommitted += new System.EventHandler(this.StatesList_SelectionChangeCommitted);
            // 
            // filterTimer
            // 
            this.filterTimer.Interval = 200;
            this.filterTimer.Tick += new System.EventHandler(this.FilterTimerTick);
            // 
            // groupBox5
            // 
            this.groupBox5.BackColor = System.Drawing.SystemColors.Control;
            this.groupBox5.Controls.Add(this.cbCountries);
            this.groupBox5.Controls.Add(this.cbStates);
            resources.ApplyResources(this.groupBox5, "groupBox5");
            this.groupBox5.Name = "groupBox5";
            this.groupBox5.TabStop = false;
            // 
            // mapBrowser
            // 
            resources.ApplyResources(this.mapBrowser, "mapBrowser");
            this.mapBrowser.MinimumSize = new System.Drawing.Size(20, 20);
            this.mapBrowser.Name = "mapBrowser";
            this.mapBrowser.ScrollBarsEnabled = false;
            this.mapBrowser.DocumentCompleted += new System.Windows.Forms.WebBrowserDocumentCompletedEventHandler(this.mapBrowser_DocumentCompleted);
            // 
            // btnCheckConnection
            // 
            resources.ApplyResources(this.btnCheckConnection, "btnCheckConnection");
            this.btnCheckConnection.Name = "btnCheckConnection";
            this.btnCheckConnection.UseVisualStyleBackColor = true;
            this.btnCheckConnection.Click += new System.EventHandler(this.btnCheckConnection_Click);
            // 
            // timer1
            // 
            this.timer1.Interval = 2000;
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // MapView
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.btnCheckConnection);
            this.Controls.Add(this.mapBrowser);
            this.Controls.Add(this.groupBox3);
            this.Controls.Add(this.groupBox5);
            this.Controls.Add(this.groupBox1);
            this.Name = "MapView";
            this.Enter += new System.EventHandler(this.MapView_Enter);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.LocationsContextMenu.ResumeLayout(false);
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.waitImg)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.CountriesBinding)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.CitiesBinding)).EndInit();
            this.groupBox5.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.ComboBox cbCountries;
        private System.Windows.Forms.TextBox search;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.BindingSource CountriesBinding;
        private System.Windows.Forms.BindingSource CitiesBinding;
        private System.Windows.Forms.Timer filterTimer;
        private System.Windows.Forms.ComboBox cbStates;
        private System.Windows.Forms.ListBox LocationList;
        private System.Windows.Forms.TextBox tbPlzSearch;
        private System.Windows.Forms.Button btnPlzSearch;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.GroupBox groupBox5;
        private System.Windows.Forms.ContextMenuStrip LocationsContextMenu;
        private System.Windows.Forms.ToolStripMenuItem showInFolder;
        private System.Windows.Forms.WebBrowser mapBrowser;
        private System.Windows.Forms.PictureBox waitImg;
        private System.Windows.Forms.Button btnCheckConnection;
        private System.Windows.Forms.Timer timer1;
        private System.Windows.Forms.Button btnNew;
    }
}
