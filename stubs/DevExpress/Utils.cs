// Stand-in for DevExpress.Utils (DevExpress is not served here): only the members that the project calls,
// handing on to Windows Forms.
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.Utils
{
    public enum FormatType { None, Numeric, DateTime, Custom }

    /// <summary>The format of a column's values; the format string is the cells' format.</summary>
    public class FormatInfo
    {
        private readonly DataGridViewCellStyle m_style;

        public FormatInfo(DataGridViewCellStyle style) { m_style = style; }

        public FormatType FormatType { get; set; }

        public string FormatString { get { return m_style.Format; } set { m_style.Format = value; } }
    }

    public class AppearanceOptions
    {
        public bool UseBackColor, UseBorderColor, UseForeColor, UseFont;
    }

    public class AppearanceObject
    {
        public Color BackColor, BorderColor, ForeColor;
        public Font Font;
        public readonly AppearanceOptions Options = new AppearanceOptions();
    }

    /// <summary>Shows the bar items' hints: the tool strips show them as tool tips.</summary>
    public class ToolTipController : Component
    {
        public ToolTipController(IContainer container) { container.Add(this); }
    }
}

namespace DevExpress.Utils.Drawing
{
    /// <summary>What a header painter draws: the grid's painting of the header cell.</summary>
    public class ObjectInfoArgs
    {
        public readonly DataGridViewCellPaintingEventArgs PaintArgs;

        public ObjectInfoArgs(DataGridViewCellPaintingEventArgs paintArgs) { PaintArgs = paintArgs; }
    }

    public class ObjectPainter
    {
        /// <summary>Draws the header cell as the grid does.</summary>
        public void DrawObject(ObjectInfoArgs e) { e.PaintArgs.Paint(e.PaintArgs.CellBounds, DataGridViewPaintParts.All); }
    }
}
