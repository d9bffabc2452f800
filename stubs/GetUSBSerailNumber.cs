// Stand-in for WindowsFormsApplication7.GetUSBSerailNumber, the USB key reader (outside code that
// asks Windows for the serials of USB drives). The USB key is a device that isn't rebuilt here:
// no serial is ever returned, so no drive unlocks the program.
using System.Collections.Generic;

namespace WindowsFormsApplication7
{
    public class GetUSBSerailNumber
    {
        public List<string> matchDriveLetterWithSerial()
        {
            return new List<string>();
        }
    }
}
