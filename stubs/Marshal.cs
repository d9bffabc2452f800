// Stand-in for System.Runtime.InteropServices.Marshal.ReleaseComObject, the only Marshal member the
// program calls, and only on the Excel stand-in objects: they are plain managed objects, which the
// framework's ReleaseComObject rejects with an ArgumentException. There is no COM reference to drop.
namespace System.Runtime.InteropServices
{
    public static class Marshal
    {
        public static int ReleaseComObject(object o)
        {
            return 0;
        }
    }
}
