// Stands in for MindFusion diagramming: namespaces that the program imports but takes nothing from. Each holds
// one empty marker type so that the using directives resolve.
namespace MindFusion.Common
{
    public static class CommonNamespace { }
}

namespace MindFusion.UI
{
    public static class UINamespace { }
}

namespace MindFusion.Expressions
{
    public static class ExpressionsNamespace { }
}

namespace MindFusion.Diagramming.Theming
{
    public static class ThemingNamespace { }
}

namespace MindFusion.Diagramming.Visio
{
    public static class VisioNamespace { }
}

namespace MindFusion.Diagramming.Jsml.Dgml
{
    public static class DgmlNamespace { }
}

namespace MindFusion.Diagramming.WinForms.Tools
{
    public static class ToolsNamespace { }
}
