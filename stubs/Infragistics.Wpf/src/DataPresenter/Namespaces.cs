// Stand-in for the Infragistics WPF data presenter: the parts import these namespaces but use no type
// from them, so each holds one internal marker that makes the namespace exist.
namespace Infragistics.Windows.DataPresenter.FieldLayouts
{
    internal static class NamespaceMarker
    {
    }
}

namespace Infragistics.Windows.DataPresenter.Events
{
    internal static class NamespaceMarker
    {
    }
}
