/*
 * Recognizes files whose first line declares "diamond 18". When asked to open one, it reads the
 * fourth line as the path of another file and asks the host, through a local message, to open that
 * file in a new layer. It then creates the mode section chart. GetDataType serves only
 * CanCreateForFile. The same file declares the drawing-box and render-view contracts and the
 * delegate that receives selected points.
 */
using System;
using System.IO;
using System.Text;
using System.Windows;
using System.Windows.Forms;

using Micaps.Base;
using Micaps.BaseView;
using Micaps.MapFramework;
using Micaps.Msg;
using Micaps.Message;

namespace Micaps.AddIn.ModeSection
{
    class Diamond18DataBindings : ILayerDisplayBinding
    {
        public bool CanCreateForFile(string filename)
        {
            // GetDataType opens the file, so a missing or unreadable file throws here instead of
            // returning false.
            int type = GetDataType(filename); 
             if (type == 18)
                return true;
            return false;
        }

        public ILayer CreateLayerForFile(OpenedFile file)
        {
            // Only the fourth line is kept; the first three are read and discarded.
            StreamReader sr = new StreamReader(File.OpenRead(file.FileName), Encoding.Default);
            string str = sr.ReadLine();
            str = sr.ReadLine();
            str = sr.ReadLine();
            str = sr.ReadLine();

            sr.Dispose();
            sr.Close();

            // With fewer than four lines, str is null and File.Exists returns false, so no message
            // is sent.
            if (File.Exists(str))
            {
                MessageBody msg = new MessageBody();
                msg.Command = "OpenFileInNewLayer";
                OpenFileMessageData openFileMsg = new OpenFileMessageData();
                openFileMsg.FileName = str;
                msg.UserData = openFileMsg;
                // The file is opened in a new layer by the message's handler, not by this method.
                MessageProcessor.Instance.SendLocal(msg);
            }
            // The section chart is created whether or not a referenced file was found.
            ModeSectionViewChartManager.CreateSection();
            // The binding returns no layer object of its own.
            return null;
        }

        /// <summary>
        /// Reads only the first line. A first field (the token count) below 2 means not this format.
        /// Otherwise fields 2 and 3 must be "diamond" and "18", for example "diamond 18 ...", which
        /// gives 18; anything else gives 9999.
        /// </summary>
        private int GetDataType(string fileName)
        {
            StreamReader sr = new StreamReader(File.OpenRead(fileName), Encoding.Default);
            string str = sr.ReadLine();
            sr.Dispose();
            sr.Close();
            string[] strArrayLya = renvofen.micaps3.GlobalRes.ToStringArrayLYA(str, " ");
            // The first field is the token count, so fields 2 and 3 exist from two tokens on.
            if (Convert.ToInt32(strArrayLya[0]) < 2)
                return 9999;
            else if(strArrayLya[1] == "diamond" &&
                strArrayLya[2]=="18")
                return 18;
            return 9999;
        }
    }

    /// <summary>
    /// Contract for the drawing surface: its rendered size and size-change event, refresh, mouse
    /// hookup, data context and notifications about drawing state, points and the selected point on
    /// a line.
    /// </summary>
    interface IDrawBoxView 
    {
        event SizeChangedEventHandler RenderSizeChanged;
        System.Windows.Size RenderExtents { get;}
        void Refresh();
        void RegisterMouseEvent(Action<Control> handle);

        object DataContext
        {
            get;
            set;
        }

        void NotifyDrawingEnabledChanged(bool drawingEvent);
        void NotifyPoints(System.Drawing.PointF[] pts);
        void NotifyViewPtOnSelLine(int selLineIdx, System.Drawing.PointF selPt);
    }
    /// <summary>
    /// Adds a read-only RenderSize to the base render-view contract.
    /// </summary>
    interface IModeSectionRenderView : IRenderView
    {
        System.Windows.Size RenderSize
        {
            get;
        }
    }
    /// <summary>
    /// Receives the points chosen once a selection is complete.
    /// </summary>
    public delegate void PointsSelectionDoneHandler(System.Drawing.PointF[] pts);
}
