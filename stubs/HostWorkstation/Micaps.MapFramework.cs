// Plain stand-in for the host workstation framework: file to layer bindings.
using Micaps.Base;
using Micaps.BaseView;

namespace Micaps.MapFramework
{
    /// <summary>
    /// Asked by the workstation whether it opens a file, and then to open it as a layer.
    /// </summary>
    public interface ILayerDisplayBinding
    {
        bool CanCreateForFile(string filename);
        ILayer CreateLayerForFile(OpenedFile file);
    }
}
