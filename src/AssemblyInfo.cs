using System.Reflection;
using System.Runtime.InteropServices;

// Information about this assembly is defined by the following
// attributes. 
//
// change them to the information which is associated with the assembly
// you compile.

[assembly: AssemblyTitle("excel转kml专家20170224")]
[assembly: AssemblyDescription("excel转kml专家")]
[assembly: AssemblyConfiguration("")]
[assembly: AssemblyCompany("valrera")]
[assembly: AssemblyProduct("excel转kml专家")]
[assembly: AssemblyCopyright("pritaro")]
[assembly: AssemblyTrademark("")]
[assembly: AssemblyCulture("")]

// This sets the default COM visibility of types in the assembly to invisible.
// If you need to expose a type to COM, use [ComVisible(true)] on that type.
[assembly: ComVisible(false)]

// The assembly version has following format :
//
// Major.Minor.Build.Revision
//
// You can specify all the values or you can use the default the Revision and 
// Build Numbers by using the '*' as shown below:

[assembly: AssemblyVersion("10.0.0.0")]
