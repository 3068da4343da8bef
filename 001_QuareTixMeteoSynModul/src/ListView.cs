/*
 * A WinForms user control that lists weather-station locations in an Infragistics grid and lets
 * the user narrow them by country, state and a text filter, forwarding every choice to an attached
 * ListPresenter. The presenter pushes data in through SetCountries, SetStates, SetCities and the
 * selection setters, and the view calls back into it on clicks, filter ticks, combo commits and
 * menu actions. The grid's layout events hide, order, size and format columns by key each time
 * data is bound. AttachPresenter must run before any data setter or user event, since nearly every
 * handler dereferences the presenter.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win.UltraWinGrid;
using System.Collections;
using QuareTix.MeteoSynModul.Properties;
using Rhino.Commons;

namespace QuareTix.MeteoSynModul
{
    /// <summary>
    /// ListView
    /// </summary>
    public partial class ListView : UserControl,IView
    {
        /// <summary>
        /// Location from the last clicked grid row; SetSelectedCity casts it to Location and hands
        /// it to the presenter.
        /// </summary>
        private ILocation _last = null;
        /// <summary>
        /// Set only by AttachPresenter; handlers and SetCountries dereference it without a null
        /// check.
        /// </summary>
        private ListPresenter _presenter;
        private Infragistics.Win.UltraWinGrid.UltraGrid LocationsGrid;
        private ContextMenuStrip LocationsContextMenu;
        private System.Windows.Forms.ToolStripMenuItem showInContainingFolderToolStripMenuItem;
        private System.ComponentModel.IContainer components = null;
        private GroupBox groupBox5;
        private ComboBox cbCountries;
        private ComboBox StatesList;
        private TextBox filter;
        private BindingSource CountriesBinding;
        private BindingSource CitiesBinding;
        /// <summary>
        /// Debounce timer for the filter box; restarted on each keystroke and disabled again on its
        /// first tick.
        /// </summary>
        private Timer filterTimer;
        private Label label1;
        private GroupBox groupBox1;
        private Timer reselectTimer;
        private BindingSource bindingSource1;
        private Infragistics.Win.UltraWinCalcManager.UltraCalcManager ultraCalcManager1;
        private Button btnNew;
        #region Windows FormDesigner generated code
        public ListView()
        {
            this.InitializeComponent();

            //would like to add a bandmanager-column in the design
            LocationsGrid.DisplayLayout.Bands[0].Columns.Add("G");
            // Adding the unbound columns "G", "From" and "To" here lets the layout and row
            // handlers address them by key; a renamed key there would fail to resolve.
            LocationsGrid.DisplayLayout.Bands[0].Columns.Add("From");
            LocationsGrid.DisplayLayout.Bands[0].Columns.Add("To");
            // The delete entry of the context menu; its handler removes the file and, for MeteoSyn
            // sources, the row.
            LocationsContextMenu.Items.Add(Resources.ListView_Delete, null, deleteToolStripMenuItem_Click);


            GuiConfigurator.Instance.ConfigureControls(this);
        }
        
        public void AttachPresenter(ListPresenter listPresenter)
        {
            _presenter = listPresenter;
        }
        #endregion


        /// <summary>
        /// The combo is hidden first and shown and bound only if some entry is non-empty, so a null
        /// list or one holding only empty strings keeps it hidden and leaves its previous
        /// DataSource in place.
        /// </summary>
        public void SetStates(List<string> states)
        {
            StatesList.Visible = false;

            if(states != null)
                foreach (string s in states)
                    if (!string.IsNullOrEmpty(s))
                    {
                        StatesList.Visible = true;
                        StatesList.DataSource = states;
                        break;
                    }
        }

        public void SetCountries(ICollection<Country> countries)
        {
            // Binding goes through CountriesBinding, and ValueMember "wmo3" is what
            // SetSelectedCountry matches against; the display member comes from the presenter, so
            // it must already be attached.
            this.CountriesBinding.DataSource = countries;
            this.cbCountries.DataSource = CountriesBinding;
            this.cbCountries.ValueMember = "wmo3";
            this.cbCountries.DisplayMember = this._presenter.GetDisplayMember();

        }

        public void SetSelectedCountry(Country selectedCountry)
        {
            this.cbCountries.SelectedValue = selectedCountry.wmo3;
        }

        public void SetCities(List<ILocation> locations)
        {
            // BeginUpdate/EndUpdate suspend grid painting while the new list is bound, which
            // re-runs the layout and row initialisation handlers.
            LocationsGrid.BeginUpdate();
            LocationsGrid.DataSource = locations;
            LocationsGrid.EndUpdate();
        }

        private void showInContainingFolderToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            // Reads the active row, so it expects a row to be active when the menu entry is
            // clicked.
            Location l = (Location)LocationsGrid.Rows[LocationsGrid.ActiveRow.Index].ListObject;
            _presenter.ShowInFolder(l);
        }

        private void filter_TextChanged(object sender, EventArgs e)
        {
            // Stopping and restarting on each change means filtering runs only once typing pauses
            // for 500 ms; typing "Ber" quickly yields one tick, not three.
            filterTimer.Stop();
            filterTimer.Interval = 500;
            filterTimer.Enabled = true;
        }

        private void filterTimer_Tick(object sender, EventArgs e)
        {
            filterTimer.Enabled = false;
            // The filter combines the current text with the selected state, which is null when the
            // state list has no selection.
            this.SetCities(_presenter.FilterCities(this.filter.Text,(string)this.StatesList.SelectedItem));
        }

        private void StatesList_SelectionChangeCommitted(object sender, EventArgs e)
        {
            // Clearing the text first keeps the state's full city list from being narrowed by a
            // stale filter; the pending filter tick may still fire afterwards.
            filter.Text = "";
            var list = _presenter.GetCitiesForState((string)StatesList.SelectedItem);
            this.SetCities(list);
        }

        private void SetSelectedCity()
        {

            _presenter.PropagadeSelectedCity((Location)_last);
        }

        private void cbCountries_SelectionChangeCommitted(object sender, EventArgs e)
        {
            SelectedCountriesChanged();
        }

        private void SelectedCountriesChanged()
        {
            // Clearing the filter raises TextChanged and restarts the filter timer before the
            // presenter loads the new country.
            filter.Text = "";

            _presenter.CountrySelected((Country)cbCountries.SelectedItem);
        }

        public void SetSelectedLocation(ILocation sel)
        {
            // Scans rows in order and selects and activates the first whose ID equals the
            // requested one; a null location, an empty grid or no match leaves the selection as it
            // was.
            if(sel != null)
            {
                if (LocationsGrid.Rows.Count > 0)
                {
                    for (int i = 0; i <= LocationsGrid.Rows.Count - 1;i++)
                    {
                        Location l = (Location)LocationsGrid.Rows[i].ListObject;
                        if(l.ID == sel.ID)
                        {
                            LocationsGrid.Rows[i].Selected = true;
                            LocationsGrid.Rows[i].Activate();
                            break;
                        }
                    }
                }
            }
        }


        private void LocationListView_Enter(object sender, EventArgs e)
        {
            _presenter.ViewIsEntered();
        }

        private void LocationsGrid_ClickCell(object sender, ClickCellEventArgs e)
        {
            RowIsSelected(e);    

        }

        private void RowIsSelected(ClickCellEventArgs e)
        {
            // The index check skips cells that do not belong to a data row, so only real locations
            // reach _last and the presenter.
            if(e.Cell.Row.Index >= 0)
            {
                _last = (ILocation)LocationsGrid.Rows[e.Cell.Row.Index].ListObject;

                SetSelectedCity();
            }
        }

        #region grid layout initialize

        private void SetHAlignRight(InitializeLayoutEventArgs e, string column)
        {
            e.Layout.Bands[0].Columns[column].CellAppearance.TextHAlign = Infragistics.Win.HAlign.Right;
           
        }


        private void LocationsGrid_InitializeLayout(object sender, InitializeLayoutEventArgs e)
        {
            LocationsGrid.BeginUpdate();

            // Columns are hidden before they are ordered; hidden ones such as PCode and State
            // still take a visible position in SetDisplayOrder.
            SetVisibility();

            SetDisplayOrder();

            SetColWidths();
            
            // Overrides the designer's CellSelect so a click selects the whole row.
            LocationsGrid.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.RowSelect;


            SetFormat(e);
            
            LocationsGrid.EndUpdate();
        }


        private void LocationsGrid_InitializeRow(object sender, InitializeRowEventArgs e)
        {
            // Years of 1950 or earlier are shown as blank; a start year of 1981 appears in "From"
            // as 1981, while 0 yields an empty cell. The cast requires the cell to hold a boxed
            // int.
            if ((int)e.Row.Cells["GSTart"].Value > 1950)
            {
                e.Row.Cells["From"].Value = e.Row.Cells["GSTart"].Value;
            }
            else
            {
               e.Row.Cells["From"].Value = "";
            }

            if ((int)e.Row.Cells["GEnd"].Value > 1950)
            {
                e.Row.Cells["To"].Value = e.Row.Cells["GEnd"].Value;
            }
            else
            {
                e.Row.Cells["To"].Value = "";
            }

           
        }

        private void SetSortComparerToDouble(InitializeLayoutEventArgs e, string column)
        {
            e.Layout.Bands[0].Columns[column].SortComparer = new DoubleComparer();
        }

        private void SetColumnsFormat(InitializeLayoutEventArgs e, string column, String format)
        {
            e.Layout.Bands[0].Columns[column].Format = format;   
        }
        #endregion grid layout inialize

        private void LocationListView_Load(object sender, EventArgs e)
        {

        }

        private void StatesList_SelectedIndexChanged(object sender, EventArgs e)
        {

        }

        private void btnNew_Click(object sender, EventArgs e)
        {
            // Resolves the creation dialog from the IoC container and opens it with this control
            // as owner.
            CreateView addDlg = MeteoIoC.Resolve<CreateView>();
            addDlg.ShowInterpolation(this);
            DomainEvents.Raise(new SetHelpId() { Id = "4030" });
            // The cities model is refreshed before the selected country is pushed back to the
            // view, so the view reloads from the updated model.
            _presenter.RefreshCitiesModel();
            _presenter.RefreshSelectedCountryInView();
        }

        public void ShowInterpolationButton(bool withInterpolation)
        {
            btnNew.Visible = withInterpolation;
        }

        private void LocationsContextMenu_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {

        }

        private void deleteToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Deletes the location in the active row, then re-runs the country selection so the
            // filter is cleared and the list is reloaded without it.
            Location l = (Location)LocationsGrid.Rows[LocationsGrid.ActiveRow.Index].ListObject;
            _presenter.Delete(l);

            SelectedCountriesChanged();
        }

        private void LocationsGrid_DoubleClickCell(object sender, Infragistics.Win.UltraWinGrid.DoubleClickCellEventArgs e)
        {

        }

        private void LocationsGrid_MouseDown(object sender, MouseEventArgs e)
        {
            // Items[0] is the show-in-folder entry, added in InitializeComponent before the
            // constructor appends the delete entry; it is re-enabled on every press and disabled
            // again only for a right click.
            this.LocationsContextMenu.Items[0].Enabled = true;


            if(e.Button == System.Windows.Forms.MouseButtons.Right)
            {
                if (LocationsGrid.ActiveRow == null)
                {
                    this.LocationsContextMenu.Items[0].Enabled = false;
                }
                else
                {
                    Location l = (Location)LocationsGrid.Rows[LocationsGrid.ActiveRow.Index].ListObject;

                    // The show-in-folder entry stays disabled when the presenter reports no file
                    // for the active location.
                    if(!_presenter.LocationFileExists(l))
                    {
                        this.LocationsContextMenu.Items[0].Enabled = false;
                    }
                }
            }
        }

        private void LocationsGrid_MouseUp(object sender, MouseEventArgs e)
        {

        }

        private void toolStripMenuItem1_Click(object sender, EventArgs e)
        {

        }

        protected override void Dispose(bool disposing)
        {
            // Releases the designer's component container, which owns the context menu, timers,
            // binding sources and calc manager.
            if (disposing && (components != null))
                components.Dispose();

            base.Dispose(disposing);

        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ListView));
            Infragistics.Win.Appearance appearance5 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance6 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance7 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance8 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance9 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance10 = new Infragistics.Win.Appearance();
            this.groupBox5 = new System.Windows.Forms.GroupBox();
            this.label1 = new System.Windows.Forms.Label();
            this.filter = new System.Windows.Forms.TextBox();
            this.cbCountries = new System.Windows.Forms.ComboBox();
            this.StatesList = new System.Windows.Forms.ComboBox();
            this.LocationsContextMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.showInContainingFolderToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.CountriesBinding = new System.Windows.Forms.BindingSource(this.components);
            this.CitiesBinding = new System.Windows.Forms.BindingSource(this.components);
            this.filterTimer = new System.Windows.Forms.Timer(this.components);
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.btnNew = new System.Windows.Forms.Button();
            this.LocationsGrid = new Infragistics.Win.UltraWinGrid.UltraGrid();
            this.ultraCalcManager1 = new Infragistics.Win.UltraWinCalcManager.UltraCalcManager(this.components);
            this.reselectTimer = new System.Windows.Forms.Timer(this.components);
            this.bindingSource1 = new System.Windows.Forms.BindingSource(this.components);
            this.groupBox5.SuspendLayout();
            this.LocationsContextMenu.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.CountriesBinding)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.CitiesBinding)).BeginInit();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.LocationsGrid)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraCalcManager1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSource1)).BeginInit();
            this.SuspendLayout();
            // 
            // groupBox5
            // 
            this.groupBox5.BackColor = System.Drawing.SystemColors.Control;
            this.groupBox5.Controls.Add(this.label1);
            this.groupBox5.Controls.Add(this.filter);
            this.groupBox5.Controls.Add(this.cbCountries);
            this.groupBox5.Controls.Add(this.StatesList);
            resources.ApplyResources(this.groupBox5, "groupBox5");
            this.groupBox5.Name = "groupBox5";
            this.groupBox5.TabStop = false;
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // filter
            // 
            resources.ApplyResources(this.filter, "filter");
            this.filter.Name = "filter";
            this.filter.TextChanged += new System.EventHandler(this.filter_TextChanged);
            // 
            // cbCountries
            // 
            resources.ApplyResources(this.cbCountries, "cbCountries");
            this.cbCountries.FormattingEnabled = true;
            this.cbCountries.Name = "cbCountries";
            this.cbCountries.SelectionChangeCommitted += new System.EventHandler(this.cbCountries_SelectionChangeCommitted);
            // 
            // StatesList
            // 
            this.StatesList.FormattingEnabled = true;
            resources.ApplyResources(this.StatesList, "StatesList");
            this.StatesList.Name = "StatesList";
            this.StatesList.SelectedIndexChanged += new System.EventHandler(this.StatesList_SelectedIndexChanged);
            this.StatesList.SelectionChangeCommitted += new System.EventHandler(this.StatesList_SelectionChangeCommitted);
            // 
            // LocationsContextMenu
            // 
            this.LocationsContextMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.showInContainingFolderToolStripMenuItem});
            this.LocationsContextMenu.Name = "LocationsContextMenu";
            resources.ApplyResources(this.LocationsContextMenu, "LocationsContextMenu");
            this.LocationsContextMenu.Opening += new System.ComponentModel.CancelEventHandler(this.LocationsContextMenu_Opening);
            // 
            // showInContainingFolderToolStripMenuItem
            // 
            this.showInContainingFolderToolStripMenuItem.Name = "showInContainingFolderToolStripMenuItem";
            resources.ApplyResources(this.showInContainingFolderToolStripMenuItem, "showInContainingFolderToolStripMenuItem");
            this.showInContainingFolderToolStripMenuItem.Click += new System.EventHandler(this.showInContainingFolderToolStripMenuItem_Click);
            // 
            // CitiesBinding
            // 
            // 
            // filterTimer
            // 
            this.filterTimer.Tick += new System.EventHandler(this.filterTimer_Tick);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.btnNew);
            this.groupBox1.Controls.Add(this.LocationsGrid);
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
            // LocationsGrid
            // 
            this.LocationsGrid.CalcManager = this.ultraCalcManager1;
            this.LocationsGrid.ContextMenuStrip = this.LocationsContextMenu;
            appearance5.BackColor = System.Drawing.SystemColors.Window;
            appearance5.BorderColor = System.Drawing.SystemColors.InactiveCaption;
            resources.ApplyResources(appearance5, "appearance5");
            resources.ApplyResources(appearance5.FontData, "appearance5.FontData");
            appearance5.ForceApplyResources = "FontData|";
            this.LocationsGrid.DisplayLayout.Appearance = appearance5;
            this.LocationsGrid.DisplayLayout.AutoFitStyle = Infragistics.Win.UltraWinGrid.AutoFitStyle.ResizeAllColumns;
            appearance6.BackColor = System.Drawing.SystemColors.ActiveBorder;
            appearance6.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance6.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
            appearance6.BorderColor = System.Drawing.SystemColors.Window;
            resources.ApplyResources(appearance6.FontData, "appearance6.FontData");
            resources.ApplyResources(appearance6, "appearance6");
            appearance6.ForceApplyResources = "FontData|";
            this.LocationsGrid.DisplayLayout.GroupByBox.Appearance = appearance6;
            appearance7.ForeColor = System.Drawing.SystemColors.GrayText;
            resources.ApplyResources(appearance7.FontData, "appearance7.FontData");
            resources.ApplyResources(appearance7, "appearance7");
            appearance7.ForceApplyResources = "FontData|";
            this.LocationsGrid.DisplayLayout.GroupByBox.BandLabelAppearance = appearance7;
            appearance8.BackColor = System.Drawing.SystemColors.ControlLightLight;
            appearance8.BackColor2 = System.Drawing.SystemColors.Control;
            appearance8.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            appearance8.ForeColor = System.Drawing.SystemColors.GrayText;
            resources.ApplyResources(appearance8.FontData, "appearance8.FontData");
            resources.ApplyResources(appearance8, "appearance8");
            appearance8.ForceApplyResources = "FontData|";
            this.LocationsGrid.DisplayLayout.GroupByBox.PromptAppearance = appearance8;
            this.LocationsGrid.DisplayLayout.MaxColScrollRegions = 1;
            this.LocationsGrid.DisplayLayout.MaxRowScrollRegions = 1;
            appearance1.BackColor = System.Drawing.SystemColors.Window;
            appearance1.ForeColor = System.Drawing.SystemColors.ControlText;
            resources.ApplyResources(appearance1.FontData, "appearance1.FontData");
            resources.ApplyResources(appearance1, "appearance1");
            appearance1.ForceApplyResources = "FontData|";
            this.LocationsGrid.DisplayLayout.Override.ActiveCellAppearance = appearance1;
            appearance2.BackColor = System.Drawing.SystemColors.GradientActiveCaption;
            appearance2.ForeColor = System.Drawing.SystemColors.HighlightText;
            resources.ApplyResources(appearance2.FontData, "appearance2.FontData");
            resources.ApplyResources(appearance2, "appearance2");
            appearance2.ForceApplyResources = "FontData|";
            this.LocationsGrid.DisplayLayout.Override.ActiveRowAppearance = appearance2;
            this.LocationsGrid.DisplayLayout.Override.AllowAddNew = Infragistics.Win.UltraWinGrid.AllowAddNew.No;
            this.LocationsGrid.DisplayLayout.Override.AllowRowSummaries = Infragistics.Win.UltraWinGrid.AllowRowSummaries.False;
            appearance3.BorderColor = System.Drawing.Color.LightGray;
            appearance3.TextTrimming = Infragistics.Win.TextTrimming.EllipsisCharacter;
            resources.ApplyResources(appearance3.FontData, "appearance3.FontData");
            resources.ApplyResources(appearance3, "appearance3");
            appearance3.ForceApplyResources = "FontData|";
            this.LocationsGrid.DisplayLayout.Override.CellAppearance = appearance3;
            this.LocationsGrid.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.CellSelect;
            this.LocationsGrid.DisplayLayout.Override.CellPadding = 0;
            this.LocationsGrid.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortMulti;
            appearance9.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(238)))), ((int)(((byte)(244)))), ((int)(((byte)(248)))));
            resources.ApplyResources(appearance9.FontData, "appearance9.FontData");
            resources.ApplyResources(appearance9, "appearance9");
            appearance9.ForceApplyResources = "FontData|";
            this.LocationsGrid.DisplayLayout.Override.RowAlternateAppearance = appearance9;
            appearance4.BackColor = System.Drawing.SystemColors.Window;
            appearance4.BorderColor = System.Drawing.Color.Silver;
            resources.ApplyResources(appearance4, "appearance4");
            resources.ApplyResources(appearance4.FontData, "appearance4.FontData");
            appearance4.ForceApplyResources = "FontData|";
            this.LocationsGrid.DisplayLayout.Override.RowAppearance = appearance4;
            this.LocationsGrid.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
            this.LocationsGrid.DisplayLayout.Override.RowSizing = Infragistics.Win.UltraWinGrid.RowSizing.Fixed;
            appearance10.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(202)))), ((int)(((byte)(213)))), ((int)(((byte)(226)))));
            resources.ApplyResources(appearance10.FontData, "appearance10.FontData");
            resources.ApplyResources(appearance10, "appearance10");
            appearance10.ForceApplyResources = "FontData|";
            this.LocationsGrid.DisplayLayout.Override.SelectedRowAppearance = appearance10;
            this.LocationsGrid.DisplayLayout.Override.SelectTypeCol = Infragistics.Win.UltraWinGrid.SelectType.None;
            this.LocationsGrid.DisplayLayout.Override.SelectTypeRow = Infragistics.Win.UltraWinGrid.SelectType.Single;
            this.LocationsGrid.DisplayLayout.ScrollBounds = Infragistics.Win.UltraWinGrid.ScrollBounds.ScrollToFill;
            this.LocationsGrid.DisplayLayout.ScrollStyle = Infragistics.Win.UltraWinGrid.ScrollStyle.Immediate;
            resources.ApplyResources(this.LocationsGrid, "LocationsGrid");
            this.LocationsGrid.Name = "LocationsGrid";
            this.LocationsGrid.TextRenderingMode = Infragistics.Win.TextRenderingMode.GDI;
            this.LocationsGrid.InitializeLayout += new Infragistics.Win.UltraWinGrid.InitializeLayoutEventHandler(this.LocationsGrid_InitializeLayout);
            this.LocationsGrid.InitializeRow += new Infragistics.Win.UltraWinGrid.InitializeRowEventHandler(this.LocationsGrid_InitializeRow);
            this.LocationsGrid.ClickCell += new Infragistics.Win.UltraWinGrid.ClickCellEventHandler(this.LocationsGrid_ClickCell);
            this.LocationsGrid.DoubleClickCell += new Infragistics.Win.UltraWinGrid.DoubleClickCellEventHandler(this.LocationsGrid_DoubleClickCell);
            this.LocationsGrid.MouseDown += new System.Windows.Forms.MouseEventHandler(this.LocationsGrid_MouseDown);
            this.LocationsGrid.MouseUp += new System.Windows.Forms.MouseEventHandler(this.LocationsGrid_MouseUp);
            // 
            // ultraCalcManager1
            // 
            this.ultraCalcManager1.ContainingControl = this;
            // 
            // ListView
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.groupBox5);
            this.Controls.Add(this.groupBox1);
            this.Name = "ListView";
            this.Load += new System.EventHandler(this.LocationListView_Load);
            this.Enter += new System.EventHandler(this.LocationListView_Enter);
            this.groupBox5.ResumeLayout(false);
            this.groupBox5.PerformLayout();
            this.LocationsContextMenu.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.CountriesBinding)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.CitiesBinding)).EndInit();
            this.groupBox1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.LocationsGrid)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraCalcManager1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSource1)).EndInit();
            this.ResumeLayout(false);

        }

        #region vis/hid/seq of columns
        /// <summary>
        /// sets the visible order of columns
        /// </summary>

        private void SetDisplayOrder()
        {
            // Each use of i++ assigns the next slot, giving Name 0, PCode 1, State 2, G 3, Tm 4,
            // From 5, To 6, Lat 7, Lon 8, DSource 9 and FileName 10.
            int i = 0;
            LocationsGrid.DisplayLayout.Bands[0].Columns["Name"].Header.VisiblePosition = i++;
            LocationsGrid.DisplayLayout.Bands[0].Columns["Name"].Header.Caption = Resources.Standort;
            LocationsGrid.DisplayLayout.Bands[0].Columns["PCode"].Header.VisiblePosition = i++;
            LocationsGrid.DisplayLayout.Bands[0].Columns["PCode"].Header.Caption = Resources.zipcode;
            LocationsGrid.DisplayLayout.Bands[0].Columns["State"].Header.VisiblePosition = i++;
            LocationsGrid.DisplayLayout.Bands[0].Columns["State"].Header.Caption = Resources.Bundesland;
            LocationsGrid.DisplayLayout.Bands[0].Columns["G"].Header.VisiblePosition = i++;
            LocationsGrid.DisplayLayout.Bands[0].Columns["G"].Header.Caption = "[kWh/m²a]";
            LocationsGrid.DisplayLayout.Bands[0].Columns["Tm"].Header.VisiblePosition = i++;
            LocationsGrid.DisplayLayout.Bands[0].Columns["Tm"].Header.Caption = "[°C]";
            LocationsGrid.DisplayLayout.Bands[0].Columns["From"].Header.Caption = Resources.Zeitraum_Von;
            LocationsGrid.DisplayLayout.Bands[0].Columns["From"].Header.VisiblePosition = i++;
            LocationsGrid.DisplayLayout.Bands[0].Columns["To"].Header.Caption = Resources.Zeitraum_Bis;
            LocationsGrid.DisplayLayout.Bands[0].Columns["To"].Header.VisiblePosition = i++;
            LocationsGrid.DisplayLayout.Bands[0].Columns["Lat"].Header.VisiblePosition = i++;
            LocationsGrid.DisplayLayout.Bands[0].Columns["Lat"].Header.Caption = Resources.Latitude;
            LocationsGrid.DisplayLayout.Bands[0].Columns["Lon"].Header.VisiblePosition = i++;
            LocationsGrid.DisplayLayout.Bands[0].Columns["Lon"].Header.Caption = Resources.Longitude;
            LocationsGrid.DisplayLayout.Bands[0].Columns["DSource"].Header.VisiblePosition = i++;
            LocationsGrid.DisplayLayout.Bands[0].Columns["DSource"].Header.Caption = Resources.Datasource;
            LocationsGrid.DisplayLayout.Bands[0].Columns["FileName"].Header.VisiblePosition = i++;
            LocationsGrid.DisplayLayout.Bands[0].Columns["FileName"].Header.Caption = Resources.Filename;
        }
        /// <summary>
        /// formats the columns
        /// </summary>
        /// <param name="e"></param>
        private void SetFormat(InitializeLayoutEventArgs e)
        {
            // "G" is evaluated by the grid's calc manager from the hidden "Gm" column; a Gm of
            // 1,234,600 becomes 1234.6 and, with format "####", shows as 1235.
            e.Layout.Bands[0].Columns["G"].Formula = "[Gm]/1000";
            SetColumnsFormat(e, "G", "####");
            this.SetSortComparerToDouble(e, "G");
            this.SetHAlignRight(e, "G");
            // "#,#0.0" keeps one decimal, so 9.84 shows as 9.8; Lat and Lon below keep two, so
            // 52.5167 shows as 52.52.
            SetColumnsFormat(e, "Tm", "#,#0.0");
            // The numeric columns sort with DoubleComparer and are right-aligned so their digits
            // line up.
            this.SetSortComparerToDouble(e, "Tm");
            this.SetHAlignRight(e, "Tm");
            SetColumnsFormat(e, "Lat", "#,##0.00");
            this.SetSortComparerToDouble(e, "Lat");
            this.SetHAlignRight(e, "Lat");
            SetColumnsFormat(e, "Lon", "#,##0.00");
            this.SetSortComparerToDouble(e, "Lon");
            this.SetHAlignRight(e, "Lon");
            SetHAlignRight(e, "From");
            SetHAlignRight(e, "To");
            SetHAlignRight(e, "DSource");
        }
        /// <summary>
        /// sets the width of columns
        /// </summary>
        private void SetColWidths()
        {
            // Only these six columns get explicit widths; every other column keeps the grid's own
            // sizing.
            LocationsGrid.DisplayLayout.Bands[0].Columns["To"].Width = 35;
            LocationsGrid.DisplayLayout.Bands[0].Columns["From"].Width = 35;
            LocationsGrid.DisplayLayout.Bands[0].Columns["Lat"].Width = 55;
            LocationsGrid.DisplayLayout.Bands[0].Columns["Lon"].Width = 55;
            LocationsGrid.DisplayLayout.Bands[0].Columns["Tm"].Width = 35;
            LocationsGrid.DisplayLayout.Bands[0].Columns["G"].Width = 50;
        }
        /// <summary>
        /// sets the visibility of the columns 
        /// </summary>
        private void SetVisibility()
        {
            // Only DSource is set visible here; every other column listed is hidden, while Name,
            // G, Tm, From, To, Lat, Lon and FileName are left at their default visibility.
            LocationsGrid.DisplayLayout.Bands[0].Columns["Gm"].Hidden = true;
            LocationsGrid.DisplayLayout.Bands[0].Columns["ID"].Hidden = true;
            LocationsGrid.DisplayLayout.Bands[0].Columns["Country"].Hidden = true;
            LocationsGrid.DisplayLayout.Bands[0].Columns["State"].Hidden = true;
            LocationsGrid.DisplayLayout.Bands[0].Columns["TZone"].Hidden = true;
            LocationsGrid.DisplayLayout.Bands[0].Columns["TStart"].Hidden = true;
            LocationsGrid.DisplayLayout.Bands[0].Columns["TEnd"].Hidden = true;
            LocationsGrid.DisplayLayout.Bands[0].Columns["GEnd"].Hidden = true;
            LocationsGrid.DisplayLayout.Bands[0].Columns["GStart"].Hidden = true;
            LocationsGrid.DisplayLayout.Bands[0].Columns["Fm"].Hidden = true;
            LocationsGrid.DisplayLayout.Bands[0].Columns["WmoId"].Hidden = true;
            LocationsGrid.DisplayLayout.Bands[0].Columns["PCode"].Hidden = true;
            LocationsGrid.DisplayLayout.Bands[0].Columns["DSource"].Hidden = false;
            LocationsGrid.DisplayLayout.Bands[0].Columns["Alt"].Hidden = true;
        }
        #endregion vis/hid/seq of columns
    }
}
