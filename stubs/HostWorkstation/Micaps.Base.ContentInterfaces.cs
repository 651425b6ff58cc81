// Plain stand-in for the host workstation framework: content interfaces.
using Micaps.RenderSystem;

namespace Micaps.Base.ContentInterfaces
{
    /// <summary>
    /// Content that can be redrawn.
    /// </summary>
    public interface IRefreshable
    {
        void Refresh();
    }

    /// <summary>
    /// Content that draws itself.
    /// </summary>
    public interface ISelfRenderable
    {
        void Render(RenderArgs arg);
    }
}
