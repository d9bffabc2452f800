// Stand-in for photo2kml.SoftReg, the registration code generator (outside code that derives a
// code from the machine): no machine is registered here. The callers compare its code with the
// names of the registry subkeys under HKCU\SOFTWARE\txzdqrj\txzdqrj.INI; a registry key name
// cannot hold a backslash, so no name ever equals the code returned and the licence check
// always refuses.
namespace photo2kml
{
    public class SoftReg
    {
        public string GetRNum1(string level)
        {
            return "unregistered\\" + level;
        }
    }
}
