using System.Windows.Forms;

//引用Excel操作类
using Excel = Microsoft.Office.Interop.Excel;
using Microsoft.Win32;
using EXCEL转KML高级模式通用版本.Properties;
namespace EXCEL转KML高级模式通用版本
{
    public partial class Form1 : Form
    {
    }
}
