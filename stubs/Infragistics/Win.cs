// Stand-in for Infragistics Windows Forms (commercial, not served by any registry here): the
// appearance settings and editor data filter that the module's designer code and CheckDataFilter
// use. Appearance values are plain properties; the grid applies TextHAlign.
using System.Drawing;

namespace Infragistics.Win
{
    public enum HAlign { Default, Left, Center, Right }
    public enum GradientStyle { None, Vertical, Horizontal }
    public enum TextTrimming { Default, None, EllipsisCharacter }
    public enum DefaultableBoolean { Default, True, False }
    public enum TextRenderingMode { Default, GDI, GDIPlus }

    public class FontData
    {
        public string Name { get; set; }
        public float SizeInPoints { get; set; }
    }

    public class Appearance
    {
        private readonly FontData _fontData = new FontData();

        public Color BackColor { get; set; }
        public Color BackColor2 { get; set; }
        public Color BorderColor { get; set; }
        public Color ForeColor { get; set; }
        public GradientStyle BackGradientStyle { get; set; }
        public TextTrimming TextTrimming { get; set; }
        public HAlign TextHAlign { get; set; }
        public string ForceApplyResources { get; set; }

        public FontData FontData
        {
            get { return _fontData; }
        }
    }

    public class EditorDataFilterConvertArgs
    {
        public EditorDataFilterConvertArgs(object value)
        {
            Value = value;
        }

        public object Value { get; private set; }
    }

    public interface IEditorDataFilter
    {
        object Convert(EditorDataFilterConvertArgs conversionArgs);
    }
}
