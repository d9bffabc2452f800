using System.Windows.Forms;

namespace photo2kml
{
    /// <summary>
    /// The window of 工具 → GPS相片转谷歌 (GPS photos to Google Earth). Nothing of it is called but
    /// new and Show: a plain window.
    /// </summary>
    public class Form3 : Form
    {
        public Form3()
        {
            this.Text = "GPS相片转谷歌";
            this.StartPosition = FormStartPosition.CenterScreen;
        }
    }
}
