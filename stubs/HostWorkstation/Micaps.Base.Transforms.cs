// Plain stand-in for the host workstation framework: view transforms.
namespace Micaps.Base.Transforms
{
    /// <summary>
    /// A view whose coordinate transform can be reset.
    /// </summary>
    public interface IViewTransformResetable
    {
        void Reset();
    }
}
