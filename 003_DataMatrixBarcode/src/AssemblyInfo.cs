using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

[assembly: System.Runtime.InteropServices.ComVisible(false)]
[assembly: System.Runtime.InteropServices.GuidAttribute("f16060c2-ee05-48c1-9d7f-dede36e0e31d")]
[assembly: System.Reflection.AssemblyCompanyAttribute("MidaDex.com, Inc.")]
[assembly: System.Reflection.AssemblyProductAttribute("MidaDex Data Matrix Barcode Font Encoder Assembly")]
[assembly: System.Reflection.AssemblyTitleAttribute("MidaDex Data Matrix Barcode Font Encoder Assembly")]
[assembly: System.Reflection.AssemblyDescriptionAttribute("ASP.NET Barcode Server Generator")]
[assembly: System.Runtime.InteropServices.ClassInterfaceAttribute((System.Runtime.InteropServices.ClassInterfaceType.None))]
[assembly: System.Reflection.AssemblyFileVersionAttribute("6.3.17.0")]
[assembly: System.Reflection.AssemblyVersionAttribute("6.3.17.0")]
