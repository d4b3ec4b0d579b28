// Plain stand-in for Blend's drawing shapes (Microsoft.Expression.Drawing), which the package
// registry does not serve. Maps the drawing xmlns the control library's XAML uses to the shapes here.
using System.Windows.Markup;

[assembly: XmlnsDefinition("http://schemas.microsoft.com/expression/2010/drawing", "Microsoft.Expression.Shapes")]
