/*
 * View model for the mode section view. It holds the element list, file list, time range and
 * drawing settings the view works with, and raises PropertyChanged for most of them. Setting
 * ResourcePath refills the element list from the folder names under that path, and choosing an
 * element runs the file query. Layer loading goes through an asynchronous job queue, and each
 * finished job refreshes the view passed to the constructor.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.IO;
using System.Windows;
using System.Windows.Input;
using Micaps.Base;
using Micaps.Base.ContentInterfaces;
using Micaps.Base.Gui;
using Micaps.Base.Services;
using Micaps.Command;
using Micaps.Core;
using Micaps.Util;
using Micaps.Message;
using Micaps.Msg;
using System.Collections.Generic;
namespace Micaps.AddIn.ModeSection
{
    /// <summary>
    /// 剖面视图模型
    /// </summary>
    class ModeSectionViewModel : Micaps.Base.ViewModelBase, INotifyPropertyChanged
    {
        /// <summary>
        /// Both fields hold the same view passed to the constructor; the assignment to IRefreshable
        /// compiles only because IModeSectionRenderView converts to it.
        /// </summary>
        IRefreshable refreshableView = null;

        IModeSectionRenderView renderView = null;

        Properties sectionProperties = null;

        string propertyFileName = null;

        /// <summary>
        /// Queue for layer loads; its IsBusy state backs IsLoadingData.
        /// </summary>
        AsynchronousJobQueue jobQueue = null;

        /// <summary>
        /// 时间列表
        /// </summary>
        ObservableCollection<string> fileList = null;

        /// <summary>
        /// 要素列表
        /// </summary>
        ObservableCollection<string> elementList = null;

        string resourcePath = null;  //要素路径

        string selectedElementFile;  //保存的要素数据文件路径

        bool isOverlay = false;     //是否叠加绘制模式

        DateTime? startTime;

        DateTime? endTime;

        /// <summary>
        /// 选定的要素名称
        /// </summary>
        string selectedWeatherElement = String.Empty;

        ICommand queryFiles;

        ICommand queryElements;

        private String _timeInterval = "6";
        //预报时效
        private String _forcastDelay = "24";

        /// <summary>
        /// ModeSectionViewModel
        /// </summary>
        /// <param name="mView"></param>
        public ModeSectionViewModel(IModeSectionRenderView mView)
        {

            refreshableView = mView;
            renderView = mView;
            jobQueue = new AsynchronousJobQueue();
            InitializeList();
            // startTime first serves as an anchor at 08:00 today, and the setters then overwrite
            // it; for today's date D, the range runs from D minus three days to D plus three days,
            // both at 08:00.
            startTime = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, 8, 0, 0);
            StartTime = startTime.Value.AddDays(-3);
            EndTime = startTime.Value.AddDays(3);

        }



        /// <summary>
        /// 正在加载数据
        /// </summary>
        public bool IsLoadingData
        {
            // Read from the queue on each access; this class raises no change notification for it.
            get { return jobQueue.IsBusy; }
        }

        /// <summary>
        /// 初始化列表
        /// </summary>
        private void InitializeList()
        {
            fileList = new ObservableCollection<string>();
            elementList = new ObservableCollection<string>();

        }

        /// <summary>
        /// 加载配置文件
        /// </summary>
        public void LoadConfig(string fileName)
        {
        }

        /// <summary>
        /// 保存配置
        /// </summary>
        public void SaveConfig()
        {
            // Nothing is written while no properties object is set.
            if (sectionProperties != null)
            {
                sectionProperties.Save(propertyFileName);
            }
        }

        #region 属性

        /// <summary>
        /// 文件列表
        /// </summary>
        public ObservableCollection<string> FileList
        {
            get
            {
                return fileList;
            }
        }
        /// <summary>
        /// 要素列表
        /// </summary>
        public ObservableCollection<string> ElementList
        {
            get
            {
                return elementList;
            }
        }



        /// <summary>
        /// 资源路径
        /// </summary>
        public string ResourcePath
        {
            get
            {
                return resourcePath;
            }
            set
            {
                // Setting the same path again does nothing, so the element list is not rebuilt and
                // its current entries are kept.
                if (resourcePath == value)
                {
                    return;
                }
                resourcePath = value;
                OnPropertyChanged("ResourcePath");
                // The query runs after the notification and clears both lists before refilling the
                // elements.
                QueryElementsCommand.Execute(null);
            }
        }


        /// <summary>
        /// 要素名
        /// </summary>
        public string SelectedWeatherElement
        {
            get
            {
                return selectedWeatherElement;
            }
            set
            {
                // A new element runs the file query before listeners hear of the change.
                if (selectedWeatherElement != value)
                {
                    selectedWeatherElement = value;
                    QeuryFilesCommand.Execute(null);
                    OnPropertyChanged("SelectedWeatherElement");
                }
            }
        }

        /// <summary>
        /// 文件名
        /// </summary>
        public string SelectedElementFile
        {
            get
            {
                return selectedElementFile;
            }
            set
            {
                if (selectedElementFile != value)
                {
                    selectedElementFile = value;
                    OnPropertyChanged("SelectedElementFile");
                }
            }
        }

        public bool IsOverlay
        {
            get
            {
                return isOverlay;
            }
            set
            {
                // Stores the flag without raising PropertyChanged.
                isOverlay = value;
            }
        }

        public DateTime? StartTime
        {
            get
            {
                return startTime;
            }
            set
            {
                // The value is not checked against EndTime, so a start after the end, or null, is
                // stored as given.
                startTime = value;
                OnPropertyChanged("StartTime");
            }
        }

        public DateTime? EndTime
        {
            get
            {
                return endTime;
            }
            set
            {
                endTime = value;
                OnPropertyChanged("EndTime");
            }
        }

        public String TimeInterval
        {
            get { return _timeInterval; }
            set
            {
                _timeInterval = value;
                OnPropertyChanged("TimeInterval");
            }
        }


        public String ForcastDelay
        {
            get { return _forcastDelay; }
            set
            {
                _forcastDelay = value;
                OnPropertyChanged("ForcastDelay");
            }
        }

        #endregion

        #region Command

        public ICommand QeuryFilesCommand
        {
            get
            {
                // The command is created on first use, and the same instance is returned
                // afterwards.
                if (queryFiles == null)
                {
                    queryFiles = new DelegateCommand(QueryFiles);
                }
                return queryFiles;
            }
        }

        /// <summary>
        /// 查询数据文件
        /// </summary>
        private void QueryFiles()
        {
        }

        public ICommand QueryElementsCommand
        {
            get
            {
                if (queryElements == null)
                {
                    queryElements = new DelegateCommand(QueryElements);
                }
                return queryElements;
            }
        }
        /// <summary>
        /// 查询要素目录
        /// </summary>
        private void QueryElements()
        {
            // 清空数据列表和要素列表
            elementList.Clear();
            // Both lists are cleared first, so an empty path or a failed lookup leaves them empty.
            fileList.Clear();

            // 如果资源路径为空，则不做任何处理
            if (string.IsNullOrEmpty(resourcePath))
            {
                return;
            }

            // 获取资源文件夹
            try
            {
                var dirs = FileUtility.GetSubDirectories(resourcePath, false);
                // Array.Sort uses the default string comparer on the full paths; Path.GetFileName
                // then keeps only the last segment, so a path ending in \TMP is listed as TMP.
                Array.Sort(dirs);
                foreach (var dir in dirs)
                {
                    elementList.Add(Path.GetFileName(dir));
                }
            }
            catch
            {

                LoggingService.Debug("resourth path doesn't exist");
            }
        }

        #endregion

        /// <summary>
        /// 刷新数据
        /// </summary>
        public void Refresh()
        {
            refreshableView.Refresh();
        }

        /// <summary>
        /// 开始
        /// </summary>
        public void BeginLoadLayerData(Layer layer)
        {
            // The message text is looked up from resources when the job is queued; the layer
            // itself is loaded later by LoadLayerData.
            jobQueue.AddJob(new JobTask(LoadLayerData, layer, StringParser.Parse("${res:ModeSection.LoadingLayerData.Msg}"), 10d));
        }

        void LoadLayerData(Object arg, IProgressMonitor subProgress)
        {
            try
            {
                // The argument must be the Layer passed by BeginLoadLayerData.
                ILayer layer = arg as Layer;
                subProgress.Progress = Double.NaN;
                layer.Load(null, null);
            }
            finally
            {
                // The finally block disposes the sub-monitor and refreshes the view even when Load
                // throws, and the exception still propagates to the caller.
                subProgress.Dispose();
                Refresh();
            }
        }

        #region 属性

        private nwpProfiler.EModeType m_modeType;
        /// <summary>
        /// Every set raises ModeType, even when the value is unchanged; the same holds for the
        /// properties below.
        /// </summary>
        public nwpProfiler.EModeType ModeType
        {
            get
            {
                return this.m_modeType;
            }
            set
            {
                this.m_modeType = value;
                this.OnPropertyChanged("ModeType");
            }
        }

        private bool m_isDrawingEnabled = true;
        public bool IsDrawingEnabled
        {
            get
            {
                return this.m_isDrawingEnabled;
            }
            set
            {
                this.m_isDrawingEnabled = value;
                this.OnPropertyChanged("IsDrawingEnabled");
            }
        }

        /// <summary>
        /// Maps each mode type to its initial title, scale and points; the field stays null until
        /// assigned.
        /// </summary>
        Dictionary<nwpProfiler.EModeType, MicapsModeSection.ModeTypeConfig> m_modeTypeInitialParams;
        public Dictionary<nwpProfiler.EModeType, MicapsModeSection.ModeTypeConfig> InitialParams
        {
            get
            {
                return this.m_modeTypeInitialParams;
            }
            set
            {
                this.m_modeTypeInitialParams = value;
                this.OnPropertyChanged("InitialParams");
            }
        }

        private bool m_isViewFixed = false;
        public bool IsViewFixed
        {
            get
            {
                return this.m_isViewFixed;
            }
            set
            {
                this.m_isViewFixed = value;
                this.OnPropertyChanged("IsViewFixed");
            }
        }

        private System.Windows.Point[] _LonLatPt;
        public System.Windows.Point[] LonLatPt
        {
            get
            {
                return this._LonLatPt;
            }
            set
            {
                this._LonLatPt = value;
                this.OnPropertyChanged("LonLatChanged");
            }
        }
        #endregion
        #region INotifyPropertyChanged 成员

        public event PropertyChangedEventHandler PropertyChanged;

        private void OnPropertyChanged(String propName)
        {
            // With no subscribers the event is null and nothing is raised; handlers run on the
            // thread that set the property.
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propName));
            }
        }

        #endregion
    }
}
