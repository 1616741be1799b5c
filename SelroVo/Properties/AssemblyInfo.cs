using System.Reflection;
using System.Runtime.InteropServices;

[assembly: AssemblyTitle("Pixel Editor")]
[assembly: AssemblyDescription("Sequences pixel effects onto light props")]
[assembly: AssemblyCompany("ZenriVel")]
[assembly: AssemblyProduct("Pixel Editor")]
[assembly: AssemblyCopyright("Copyright © ZenriVel 2015")]
[assembly: ComVisible(false)]
[assembly: AssemblyVersion("1.0.0.0")]
[assembly: AssemblyFileVersion("1.0.0.0")]
