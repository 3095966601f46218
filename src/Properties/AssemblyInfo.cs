using System.Reflection;
using Cyvalix.WmsWeigh;

[assembly: AssemblyTitle(ComponentInfo.ProductName)]
[assembly: AssemblyProduct(ComponentInfo.ProductName)]
[assembly: AssemblyCompany(ComponentInfo.Company)]
[assembly: AssemblyCopyright(ComponentInfo.Copyright)]
[assembly: AssemblyCulture(ComponentInfo.Culture)]
[assembly: AssemblyVersion(ComponentInfo.Assembly)]
[assembly: AssemblyFileVersion(ComponentInfo.File)]
[assembly: log4net.Config.XmlConfigurator(Watch = true)]
