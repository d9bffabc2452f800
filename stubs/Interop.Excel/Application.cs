// Stand-in for Microsoft.Office.Interop.Excel (Excel automation over COM, which this machine lacks):
// the application object. Workbooks are read and written with NPOI; there is no Excel process.
namespace Microsoft.Office.Interop.Excel
{
    /// <summary>
    /// The members of the application object. Split from Application, as in the real interop
    /// assembly, so that Application can have a property named Application.
    /// </summary>
    public class _Application
    {
        private readonly Workbooks workbooks;

        public _Application()
        {
            workbooks = new Workbooks();
        }

        public Application Application
        {
            get { return (Application)this; }
        }

        public Workbooks Workbooks
        {
            get { return workbooks; }
        }

        // No windows are shown and no prompts are raised, so both only hold the value set.
        public bool UserControl { get; set; }

        public bool DisplayAlerts { get; set; }

        /// <summary>
        /// Closes every workbook without saving, as Excel does after DisplayAlerts = false.
        /// </summary>
        public void Quit()
        {
            workbooks.Close();
        }
    }

    public class Application : _Application
    {
    }

    public class ApplicationClass : Application
    {
    }
}
