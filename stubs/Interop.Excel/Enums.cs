// Stand-in for Microsoft.Office.Interop.Excel (Excel automation over COM, which this machine lacks):
// the enumeration values the program passes, with Excel's numbers.
namespace Microsoft.Office.Interop.Excel
{
    public enum XlFileFormat
    {
        xlHtml = 44
    }

    public enum XlSaveAsAccessMode
    {
        xlNoChange = 1
    }

    public enum XlWBATemplate
    {
        xlWBATWorksheet = -4167
    }
}
