using System.Windows.Forms;
using 读取EXCEL;

namespace KML处理专家
{
    /// <summary>Saves a grid to an Excel file that the user names.</summary>
    public class Export
    {
        /// <summary>
        /// Asks for an .xls file name and writes the grid there, column headers in row 1. Nothing
        /// is written when the dialog is cancelled.
        /// </summary>
        public void toExcel(DataGridView dgv)
        {
            SaveFileDialog saveDialog = new SaveFileDialog();
            saveDialog.DefaultExt = "xls";
            saveDialog.Filter = "Excel文件|*.xls";
            if (saveDialog.ShowDialog() != DialogResult.OK)
            {
                return;
            }
            NPOIExcelHelper.DataGridViewToExcelNoHeaderRow(dgv, saveDialog.FileName);
            MessageBox.Show("文件： " + saveDialog.FileName + " 保存成功", "信息提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }
    }
}
