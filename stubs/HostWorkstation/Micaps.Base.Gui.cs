// Plain stand-in for the host workstation framework: render views and the workspace.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Windows;
using Micaps.Core;
using Micaps.Util;

namespace Micaps.Base.Gui
{
    /// <summary>
    /// Base of the workstation's views: title, layers, window and disposal.
    /// </summary>
    public abstract class AbstractRenderView : IRenderView, IDisposable
    {
        private ObservableCollection<ILayer> layers = new ObservableCollection<ILayer>();
        private string title = string.Empty;
        private bool disposed = false;

        protected AbstractRenderView()
        {
            // Moving a layer changes the paint order.
            layers.CollectionChanged += delegate(object sender, NotifyCollectionChangedEventArgs e)
            {
                if (e.Action == NotifyCollectionChangedAction.Move)
                {
                    OnLayerOrderChanged();
                }
            };
        }

        /// <summary>
        /// Raised once, by Dispose.
        /// </summary>
        public event EventHandler Disposed;

        public IList<ILayer> Layers
        {
            get { return layers; }
        }

        public string Title
        {
            get { return title; }
        }

        /// <summary>
        /// The window showing this view; set by the workspace.
        /// </summary>
        public WorkspaceWindow WorkspaceWindow
        {
            get;
            internal set;
        }

        /// <summary>
        /// The WPF element the window shows.
        /// </summary>
        public abstract object Content { get; }

        public abstract void Refresh();

        protected void SetLocalizedTitle(string text)
        {
            title = StringParser.Parse(text);
        }

        protected virtual void OnLayerOrderChanged()
        {
        }

        public virtual void Dispose()
        {
            if (!disposed)
            {
                disposed = true;
                Disposed.RaiseEvent(this, EventArgs.Empty);
            }
        }
    }

    /// <summary>
    /// The window a view is shown in.
    /// </summary>
    public class WorkspaceWindow
    {
        private Window window;

        public WorkspaceWindow(Window window)
        {
            this.window = window;
        }

        /// <summary>
        /// Brings the window to the front.
        /// </summary>
        public void SelectWindow()
        {
            if (window.WindowState == WindowState.Minimized)
            {
                window.WindowState = WindowState.Normal;
            }
            window.Activate();
        }
    }

    /// <summary>
    /// The workstation's main area.
    /// </summary>
    public class Workspace
    {
        /// <summary>
        /// Shows the view in a window of its own; closing the window disposes the view.
        /// </summary>
        public void ShowViewAsFloatingWindow(AbstractRenderView view, Size size)
        {
            Window window = new Window();
            window.Title = view.Title;
            window.Width = size.Width;
            window.Height = size.Height;
            window.Content = view.Content;
            window.Closed += delegate { view.Dispose(); };
            view.WorkspaceWindow = new WorkspaceWindow(window);
            window.Show();
        }
    }

    /// <summary>
    /// The one workspace, and calls onto its UI thread.
    /// </summary>
    public static class WorkspaceSingleton
    {
        private static Workspace workspace = new Workspace();

        public static Workspace Workspace
        {
            get { return workspace; }
        }

        public static bool InvokeRequired
        {
            get { return !Application.Current.Dispatcher.CheckAccess(); }
        }

        /// <summary>
        /// Runs the action later on the UI thread.
        /// </summary>
        public static void SafeThreadAsyncCall(Action action)
        {
            Application.Current.Dispatcher.BeginInvoke(action);
        }
    }

    /// <summary>
    /// Raised when the selected layers of a view change.
    /// </summary>
    public class LayerSelectionChangedEventArgs : EventArgs
    {
    }
}
