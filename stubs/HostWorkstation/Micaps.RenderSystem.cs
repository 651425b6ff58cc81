// Plain stand-in for the host workstation framework: render system.
namespace Micaps.RenderSystem
{
    /// <summary>
    /// What the workstation passes to ISelfRenderable.Render. The add-in only hands it on.
    /// </summary>
    public class RenderArgs
    {
    }
}
