// Stand-in for photo2kml.SoftReg, the registration code generator (outside code that derives a
// code from the machine): no machine is registered here. The callers compare its code with the
// names of the registry subkeys under HKCU\SOFTWARE\txzdqrj\txzdqrj.INI. Mono keeps each key as a
// folder named after it, and a folder name cannot hold a slash, so the code returned holds one:
// no subkey name ever equals it and the licence check always refuses.
namespace photo2kml
{
    public class SoftReg
    {
        public string GetRNum1(string level)
        {
            return "unregistered/" + level;
        }
    }
}
