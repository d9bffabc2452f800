// Stand-in for WindowsFormsApplication7.GetUSBSerailNumber, the USB key reader (outside code that
// asks Windows for the serials of USB drives): on Linux the serials of attached USB disks are
// the last part of the names in /dev/disk/by-id/usb-<vendor>_<model>_<serial>-<lun>[-partN].
using System;
using System.Collections.Generic;
using System.IO;

namespace WindowsFormsApplication7
{
    public class GetUSBSerailNumber
    {
        public List<string> matchDriveLetterWithSerial()
        {
            List<string> serials = new List<string>();
            if (!Directory.Exists("/dev/disk/by-id"))
            {
                return serials;
            }
            foreach (string link in Directory.GetFiles("/dev/disk/by-id", "usb-*"))
            {
                string name = Path.GetFileName(link);
                int part = name.IndexOf("-part");
                if (part > 0)
                {
                    name = name.Substring(0, part);
                }
                name = name.Substring(0, name.LastIndexOf('-'));
                string serial = name.Substring(name.LastIndexOf('_') + 1);
                if (!serials.Contains(serial))
                {
                    serials.Add(serial);
                }
            }
            return serials;
        }
    }
}
