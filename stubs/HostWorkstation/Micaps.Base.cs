// Plain stand-in for the host workstation framework: views, layers and the view model base.
using Micaps.Base.ContentInterfaces;
using Micaps.Base.Services;

namespace Micaps.Base
{
    /// <summary>
    /// A view the workstation shows.
    /// </summary>
    public interface IRenderView : IRefreshable
    {
    }

    /// <summary>
    /// A layer of a view.
    /// </summary>
    public interface ILayer
    {
        bool Visible { get; set; }
        void Load(object source, IProgressMonitor monitor);
    }

    /// <summary>
    /// Base of the workstation's layers; shown until hidden.
    /// </summary>
    public abstract class Layer : ILayer
    {
        private bool visible = true;

        public bool Visible
        {
            get { return visible; }
            set { visible = value; }
        }

        public abstract void Load(object source, IProgressMonitor monitor);
    }

    /// <summary>
    /// Base of the workstation's view models. The add-in's view model raises its own
    /// PropertyChanged, so there is nothing here.
    /// </summary>
    public abstract class ViewModelBase
    {
    }
}
