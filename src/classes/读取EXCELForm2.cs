using System.Windows.Forms;

namespace EXCEL转KML高级模式通用版本改版.读取EXCEL
{
    /// <summary>
    /// The file import window that the main window's button1_Click opens (导入文件). Nothing of it
    /// is called but new and Show, and that handler is wired to no control: a plain window.
    /// </summary>
    public class Form2 : Form
    {
        public Form2()
        {
            this.Text = "导入文件";
            this.StartPosition = FormStartPosition.CenterScreen;
        }
    }
}
