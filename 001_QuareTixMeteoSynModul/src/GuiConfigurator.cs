/*
 * Gives WinForms windows one shared look. ConfigureControls sets a form's own back color and
 * border, then walks the whole control tree through GetAllControls and passes every control, the
 * root included, to ConfigureControl. ConfigureControl picks fonts and colors by control type and,
 * for labels and panels, by name. Colors are read from Settings.Default on each call, while the
 * four fonts are built once per instance. Callers reach the shared object through Instance or
 * GuiConfigInterface.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Globalization;
using System.Threading;
using QuareTix.Common;

namespace QuareTix.MeteoSynModul
{
    /// <summary>
    /// Singleton, the class configures the entire GUI
    /// </summary>
    class GuiConfigurator : IGuiConfigurator
    {
        /// <summary>
        /// Set by the first read of Instance and kept for the rest of the process.
        /// </summary>
        private static GuiConfigurator _instance = null;
        private CultureInfo _culture;
        // One font of each kind, shared by every styled control, so styling creates no new fonts.
        private readonly Font _vesFont = new Font("Tahoma", 8);
        /// <summary>
        /// Same face and size as _vesFont but bold; used for labels whose name starts with
        /// ProgLabel.
        /// </summary>
        private readonly Font _boldFont = new Font("Tahoma", 8, FontStyle.Bold);
        /// <summary>
        /// 12-point bold, used only for the label named exactly HeaderLabel.
        /// </summary>
        private readonly Font _bigFont = new Font("Tahoma", 12, FontStyle.Bold);
        /// <summary>
        /// 7-point, used for labels whose name starts with SmallLabel and for every LinkLabel.
        /// </summary>
        private readonly Font _smallFont = new Font("Tahoma", 7);

        public GuiConfigurator()
        {
        }

        public CultureInfo CurrentCulture
        {
            get { return _culture; }
            set { _culture = value; }
        }

        /// <summary>
        /// Creates the instance on the first read; every later read returns that same object.
        /// </summary>
        public static GuiConfigurator Instance
        {
            get
            {
                if (_instance == null)
                    _instance = new GuiConfigurator();

                return _instance;
            }
        }

        /// <summary>
        /// Even when called on an object made with the public constructor, this hands back the
        /// shared Instance and not that object.
        /// </summary>
        public IGuiConfigurator GuiConfigInterface
        {
            // Returns the static instance, creating it on first use.
            get { return Instance; }
        }

        /// <summary>
        /// gets the default font
        /// </summary>
        public Font VESFont
        {
            get
            {
                return _vesFont;
            }
        }

        /// <summary> 
        /// gets the bold font 
        /// </summary>
        public Font BoldFont
        {
            get
            {
                return _boldFont;
            }
        }

        /// <summary> 
        /// gets the big font 
        /// </summary>
        public Font BigFont
        {
            get
            {
                return _bigFont;
            }
        }

        /// <summary> 
        /// gets the small font 
        /// </summary>
        public Font SmallFont
        {
            get
            {
                return _smallFont;
            }
        }

        /// <summary>
        /// returns the light grey color
        /// </summary>
        public Color LightGrey
        {
            // Settings values are read on every get and not cached, so a changed setting shows on
            // the next styling pass.
            get { return Settings.Default.LightGrey; }
        }

        /// <summary>
        /// returns the back color
        /// </summary>
        public Color BackColor
        {
            get { return Settings.Default.BackColor; }
        }

        /// <summary>
        /// returns the dark blue color
        /// </summary>
        public Color DarkBlue
        {
            get { return Settings.Default.DarkBlue; }
        }

        /// <summary>
        /// Configures a Control, that it fits to the application
        /// </summary>
        public void ConfigureControls(Control control)
        {
            if (control is Form)//Only executed, when a form is available
            {
                Form form = (Form)control;
                // The form's own color and border are set here; the form then reaches
                // ConfigureControl again as the last item from GetAllControls, where none of the
                // type blocks matches a Form.
                form.BackColor = Settings.Default.BackColor;
                form.FormBorderStyle = FormBorderStyle.Sizable;
            }

            // Go through all the Controls within a containing control and configure all of them.
            foreach (Control c in GetAllControls(control))
                ConfigureControl(c);
        }

        public void ConfigureControl(Control c)
        {
            // The type checks are separate ifs, not else-if, so a control that derives from
            // several listed types runs each matching block in order and the later block wins. A
            // LinkLabel gets VESFont from the Label block, then SmallFont. A MenuStrip gets the
            // ToolStrip grey, then MiddleBlue. A ContextMenuStrip also ends grey through the
            // ToolStrip block. A TabPage, which is a Panel, takes the TabPage back color after any
            // SelPanel color.
            if (c is Button)
            {
                Button btn = (Button)c;
                btn.FlatStyle = FlatStyle.Standard;
                btn.BackColor = Settings.Default.BackColor;
                btn.Cursor = Cursors.Hand;
                btn.Font = VESFont;
                btn.Height = 25;

                // Only a button with both non-empty text and an image gets the image placed before
                // the text; other buttons keep their designer setting.
                if (btn.Text != "" && btn.Image != null)
                    btn.TextImageRelation = TextImageRelation.ImageBeforeText;

            }

            // CheckBox and RadioButton derive from ButtonBase, not Button, so the Button block
            // does not reach them and they only get the font.
            if (c is CheckBox)
            {
                CheckBox chb = c as CheckBox;
                chb.Font = VESFont;
            }
            if (c is ComboBox)
            {
                ComboBox cb = c as ComboBox;
                cb.DropDownStyle = ComboBoxStyle.DropDownList;
                cb.FlatStyle = FlatStyle.Standard;
                cb.Font = VESFont;
            }
            if (c is ContextMenuStrip)
            {
                ContextMenuStrip cms = c as ContextMenuStrip;
                cms.Font = VESFont;
            }
            if (c is GroupBox)
            {
                GroupBox gb = c as GroupBox;
                gb.Font = VESFont;
                gb.BackColor = Settings.Default.BackColor;
                gb.FlatStyle = FlatStyle.Standard;
            }
            if (c is DataGridView)
            {
                DataGridView dgv = c as DataGridView;
                dgv.BackgroundColor = Settings.Default.BackColor;
                dgv.BorderStyle = BorderStyle.None;
                dgv.RowHeadersBorderStyle = DataGridViewHeaderBorderStyle.None;
                dgv.RowHeadersDefaultCellStyle.SelectionBackColor = Settings.Default.LightGrey;
                dgv.RowHeadersDefaultCellStyle.BackColor = Settings.Default.LightGrey;
                dgv.RowHeadersDefaultCellStyle.ForeColor = Settings.Default.DarkBlue;
                dgv.RowHeadersDefaultCellStyle.SelectionForeColor = Settings.Default.DarkBlue;
                dgv.AlternatingRowsDefaultCellStyle.SelectionBackColor = Settings.Default.SelectionBlue;
                dgv.AlternatingRowsDefaultCellStyle.BackColor = Settings.Default.LightGrey;
                dgv.AlternatingRowsDefaultCellStyle.ForeColor = Settings.Default.DarkBlue;
                dgv.AlternatingRowsDefaultCellStyle.SelectionForeColor = Settings.Default.DarkBlue;
                // Turned off so the header cell styles set here are drawn; with header visual
                // styles on, these header colors are not used.
                dgv.EnableHeadersVisualStyles = false;
                dgv.Font = VESFont;

                dgv.DefaultCellStyle.SelectionBackColor = Settings.Default.SelectionBlue;
                dgv.DefaultCellStyle.SelectionForeColor = Color.Black;
                dgv.CellBorderStyle = DataGridViewCellBorderStyle.None;
                dgv.ColumnHeadersDefaultCellStyle.SelectionBackColor = Settings.Default.LightGrey;
                dgv.ColumnHeadersDefaultCellStyle.BackColor = Settings.Default.LightGrey;
                dgv.ColumnHeadersDefaultCellStyle.ForeColor = Settings.Default.DarkBlue;
                dgv.ColumnHeadersDefaultCellStyle.SelectionForeColor = Settings.Default.DarkBlue;
                dgv.ColumnHeadersBorderStyle = DataGridViewHeaderBorderStyle.Raised;
            }
            if (c is Label)
            {
                var l = (Label) c;
                l.Font = VESFont;

                // The three name tests cannot overlap, since one is an exact name and two are
                // distinct prefixes, so at most one replaces the default VESFont. For example,
                // ProgLabel2 ends bold and dark blue, while HeaderLabel2 keeps VESFont because
                // HeaderLabel must match exactly.
                if (l.Name == "HeaderLabel")
                {
                    l.ForeColor = Settings.Default.DarkBlue;
                    l.Font = BigFont;
                }

                if (l.Name.StartsWith("ProgLabel"))
                {
                    l.Font = BoldFont;
                    l.ForeColor = Settings.Default.DarkBlue;
                }

                if (l.Name.StartsWith("SmallLabel"))
                {
                    l.Font = SmallFont;
                }
            }
            if (c is LinkLabel)
            {
                var ll = (LinkLabel) c;
                ll.Font = SmallFont;
                ll.LinkColor = Settings.Default.DarkBlue;
            }
            if (c is NewProgressBar)
            {
                NewProgressBar pbar = c as NewProgressBar;
                pbar.BrushColor = Settings.Default.ProgressbarColor;
            }
            if (c is Panel)
            {
                Panel p = (Panel)c;
                // SelPanel is a prefix match and BottomPanel an exact one; panels with any other
                // name keep their own back color.
                if (p.Name.StartsWith("SelPanel"))
                {
                    p.BackColor = Settings.Default.LightBlue;
                }

                if (p.Name == "BottomPanel")
                {
                    p.BackColor = Settings.Default.LightGrey;
                }
            }
            if (c is RadioButton)
            {
                RadioButton cb = c as RadioButton;
                cb.Font = VESFont;
            }
            if (c is TabPage)
            {
                TabPage tp = c as TabPage;
                // Must be off, or the tab page paints the visual-style background instead of
                // BackColor.
                tp.UseVisualStyleBackColor = false;
                tp.BackColor = Settings.Default.BackColor;
                tp.Font = VESFont;
            }
            if (c is TabControl)
            {
                TabControl tc = c as TabControl;
                tc.BackColor = Settings.Default.BackColor;
                tc.Font = VESFont;
            }
            if (c is TextBox)
            {
                TextBox tb = c as TextBox;
                tb.Font = VESFont;
            }
            if (c is TreeView)
            {
                TreeView tv = c as TreeView;
                tv.Font = VESFont;
                tv.BackColor = Settings.Default.BackColor;
                tv.BorderStyle = BorderStyle.None;
            }
            if (c is ToolStrip)
            {
                var ts = c as ToolStrip;
                ts.Font = VESFont;
                ts.BackColor = Settings.Default.LightGrey;
            }
            if (c is MenuStrip)
            {
                var ms = c as MenuStrip;
                ms.BackColor = Settings.Default.MiddleBlue;
                ms.Font = VESFont;
            }
            if (c is WebBrowser)
            {
                var wb = c as WebBrowser;
                // The address is MapUrl, then the two-letter UI language and a slash, then the
                // text from Info.GetVersionString. For a German UI that is MapUrl + "de/" +
                // version. new Uri throws UriFormatException if the joined text is not an absolute
                // URI, and that exception leaves ConfigureControls before the remaining controls
                // are styled.
                var url = new Uri(Settings.Default.MapUrl + Thread.CurrentThread.CurrentUICulture.TwoLetterISOLanguageName + "/");
                var ver = Info.GetVersionString();
                // Assigning Url starts navigation, so every styling pass over a form that holds a
                // WebBrowser loads the page again.
                wb.Url = new Uri(url.ToString() + ver);
                wb.ScriptErrorsSuppressed = true;
            }
        }

        /// <summary>
        /// Post-order and depth-first: each child subtree comes before its parent, and a control
        /// with no children yields only itself. Recursion depth follows the nesting depth, and the
        /// tree is read lazily as the caller iterates.
        /// </summary>
        public IEnumerable<Control> GetAllControls(Control root)
        {
            // Return all nested controls first, then the root control itself.
            foreach (Control container in root.Controls)
                foreach (Control inner in GetAllControls(container))
                    yield return inner;
            yield return root;
        }
    }
}
