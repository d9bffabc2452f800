using System.Windows.Forms;

namespace KML处理专家
{
    /// <summary>
    /// “查找定位”按钮打开的窗口；调用处不交给它任何数据，只是一个空窗口
    /// </summary>
    public class 查找定位 : Form
    {
        public 查找定位()
        {
            Text = "查找定位";
            ClientSize = new System.Drawing.Size(400, 300);
            StartPosition = FormStartPosition.CenterScreen;
        }
    }
}
