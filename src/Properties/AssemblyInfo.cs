using System.Reflection;
using System.Runtime.InteropServices;

[assembly: AssemblyTitle("Drarotro.Wordpress.Extensibility")]
[assembly: AssemblyProduct("Drarotro.Wordpress.Extensibility")]
[assembly: ComVisible(true)]
[assembly: Guid(Drarotro.Wordpress.Extensibility.Guids.Assembly)]
[assembly: AssemblyVersion("1.0.0.0")]
[assembly: AssemblyFileVersion("1.0.0.0")]
[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("Drarotro.Wordpress.Extensibility.Tests")]
