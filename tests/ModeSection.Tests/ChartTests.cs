/*
 * Drives the chart window through its real controls and private members to check the layer menus,
 * the colour and contour dialogs, cancelled and normal reloads, screenshots and drawing mode. Each
 * test builds a fresh Form1 through Open, hands it to Ui.WithForm, and then acts through menu
 * clicks, combo selections and answered dialogs. The helpers build on one another: Menu opens a
 * layer's property menu, Choose and Columns work through it, and Field reaches private state by
 * reflection so that dialogs and the load worker can be inspected or rewired.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using MicapsModeSection;
using MicapsModeSection.Solletor;
using NCharts;
using Xunit;
using static ModeSection.Tests.Ui;

namespace ModeSection.Tests
{
    public class ChartTests
    {
        /// <summary>
        /// Reflection here finds only private instance members. A public or static member with the
        /// given name returns null, and the call that follows throws.
        /// </summary>
        const BindingFlags Private = BindingFlags.NonPublic | BindingFlags.Instance;

        /// <summary>
        /// Every test starts from the same fixed constructor arguments, so values asserted later,
        /// such as HGT's 562 to 584 by 2, come from the same inputs on every run.
        /// </summary>
        static Form1 Open(string element, string type = "时间水平")
        {
            return new Form1(type, "SAMPLE", element, "500", new DateTime(2024, 7, 10, 8, 0, 0));
        }

        /// <summary>
        /// The chart control is the form's private m_itemCtrlMgr field. Menu columns, child
        /// controls and screenshots are read through it.
        /// </summary>
        static ItemCtrlMgr Chart(Form1 f)
        {
            return Ui.Find<ItemCtrlMgr>(f, "m_itemCtrlMgr");
        }

        static T Field<T>(object o, string name)
        {
            // A wrong name makes GetField return null, so GetValue throws NullReferenceException.
            // A wrong T throws InvalidCastException.
            return (T)o.GetType().GetField(name, Private).GetValue(o);
        }

        // Opens the layer's property menu as a click on its button does.
        static ToolStripMenuItem[] Menu(Form1 f, int layer = 0)
        {
            ItemCtrlGraphics g = f.CurModeBasicInfo.gCtrl;
            // Only ToolStripMenuItem entries are kept, so separators drop out and Last() counts
            // real entries only. Buttons[layer] throws if that layer has no button.
            return g.ShowPropMenu(g.PropArea.Buttons[layer]).Items.OfType<ToolStripMenuItem>().ToArray();
        }

        static string[] Columns(Form1 f, int layer)
        {
            // The items are discarded. The menu is opened only so that MenuColumns reflects this
            // layer rather than the last one opened.
            Menu(f, layer);
            return Chart(f).MenuColumns.Select(c => c.Title).ToArray();
        }

        static void Choose(Form1 f, string text, int layer = 0)
        {
            ToolStripMenuItem[] items = Menu(f, layer);
            ToolStripMenuItem item = items.FirstOrDefault(i => i.Text == text);
            // Matching is by exact text. The failure message lists every offered entry, so a
            // missing entry shows in the output.
            Assert.True(item != null, text + " is not offered: " + string.Join(" ", items.Select(i => i.Text)));
            item.PerformClick();
        }

        static SLineInfo[] Lines(Form1 f)
        {
            // The cast is unchecked: the layer must currently draw labelled lines, and after a
            // switch to fills this throws InvalidCastException.
            return ((LabeledLinesInfo)Sub(f).AdditionalInfo).LineInfoList;
        }

        static void AssertColour(Form1 f, Color colour)
        {
            // The layer's element (kept for redraws), the sub-data, its points and its lines.
            Color[] used = new[] { f.CurModeBasicInfo.Layer(0).layerInfo.elementInfo.color, Sub(f).Color };
            used = used.Concat(Sub(f).DataPoints.Select(p => p.color)).Concat(Lines(f).Select(l => l.color)).ToArray();
            // Colours are compared by ToArgb because Color equality tells Color.Red apart from
            // Color.FromArgb(255, 0, 0).
            Assert.All(used, c => Assert.Equal(colour.ToArgb(), c.ToArgb()));
        }

        /// <summary>
        /// Answers the colour dialog (under Mono a Form whose field owner is the ColorDialog) with colour.
        /// </summary>
        static void PickColour(Form dialog, Color colour)
        {
            Field<ColorDialog>(dialog, "owner").Color = colour;
            // Setting DialogResult on the modal form closes it as OK, so the caller goes on to
            // read the colour set on the line above.
            dialog.DialogResult = DialogResult.OK;
        }

        // The object FormProperty's grid edits.
        static ContourSettings Grid(Form dialog)
        {
            return Field<ContourSettings>(dialog, "settings");
        }

        // Pixels of the chart's screenshot in HGT's blue (0, 0, 255).
        static int BlueInk(Form1 f)
        {
            int n = 0;
            // Each call takes a new shot, and the using block disposes it after counting.
            using (Bitmap bmp = Chart(f).TakeScreenShot())
                for (int i = 0; i < bmp.Width * bmp.Height; i++)
                {
                    // i walks the bitmap row by row with x = i % Width and y = i / Width. On a
                    // 400-wide shot, i = 805 is pixel (5, 2).
                    Color c = bmp.GetPixel(i % bmp.Width, i / bmp.Width);
                    // A pixel counts when blue is above 200 and red and green are both below 100.
                    // For example, (30, 40, 230) counts but (150, 150, 255) does not.
                    n += c.B > 200 && c.R < 100 && c.G < 100 ? 1 : 0;
                }
            return n;
        }

        /// <summary>
        /// A reload with a 48 h interval and another element chosen, cancelled as soon as its worker
        /// runs. The worker first waits for the cancel, as on a slow data share, so the load is still
        /// running when it comes.
        /// </summary>
        [Fact]
        public void CancelledReloadKeepsThePreviousChart()
        {
            Ui.WithForm(() => Open("HGT"), f =>
            {
                ItemDataSubGraphics sub = Sub(f);
                SDataPoint[] points = sub.DataPoints;
                ItemSubDataInfo lines = sub.AdditionalInfo;
                // The form's private worker runs the load. Its DoWork list is rewired below so
                // that a waiting handler runs before the real one.
                BackgroundWorker bw = Field<BackgroundWorker>(f, "bwModeSection");
                // This delegate has the same target and method as the one the form subscribed, so
                // the -= that follows removes the real handler.
                DoWorkEventHandler load = (DoWorkEventHandler)Delegate.CreateDelegate(
                    typeof(DoWorkEventHandler), f, typeof(Form1).GetMethod("BwLoadModeSection", Private));
                bw.DoWork -= load;
                // DoWork handlers run in subscription order. This spin holds the worker until
                // cancellation is pending, or for at most 10 seconds, before the real load starts.
                bw.DoWork += (s, e) => SpinWait.SpinUntil(() => bw.CancellationPending, 10000);
                bw.DoWork += load;
                Button reload = Ui.Find<Button>(f, "btnReload");
                // The cancel button is clicked as soon as the form reports loading, so the cancel
                // always lands while the worker is spinning.
                f.ViewStateChangedEvent += loading => { if (loading) Click(f, "LoadingCancelBtn"); };
                Ui.Find<ComboBox>(f, "cbTimeInterval").SelectedItem = "48";
                // Changing both the interval and the element means an applied reload would replace
                // the objects that the Same checks expect to keep.
                Ui.Find<ComboBox>(f, "cbElementList").SelectedItem = "TMP";

                Ui.Load(f, reload.PerformClick);
                // The reload button coming back enabled marks the end of the cancelled load. Only
                // after that are the kept objects, the chart and the hidden loading panel checked.
                Assert.True(Ui.PumpUntil(() => reload.Enabled), "the reload button stays disabled");
                Assert.Same(sub, Sub(f));
                Assert.Same(points, sub.DataPoints);
                Assert.Same(lines, sub.AdditionalInfo);
                Assert.Contains(f.CurModeBasicInfo.gCtrl, Chart(f).Controls.Cast<Control>());
                Assert.False(Ui.Find<Panel>(f, "LoadingDataPanel").Visible);
            });
        }

        [Fact]
        public void ColourEntriesRecolourTheLayer()
        {
            Ui.WithForm(() => Open("HGT"), f =>
            {
                // With a second layer each dialog still opens once, for the layer clicked.
                Ui.Find<ComboBox>(f, "cbElementList").SelectedItem = "TMP";
                // After the add, layer 0 is HGT and layer 1 is TMP. Choose defaults to layer 0.
                Ui.Load(f, () => Click(f, "btnAdd"));
                Choose(f, "红色");
                AssertColour(f, Color.Red);
                // One dialog: the item's own click (a second dialog) is skipped after Form1's handler.
                Assert.Equal(1, Ui.AnswerDialogs(d => PickColour(d, Color.Teal), () => Choose(f, "选择颜色")));
                AssertColour(f, Color.Teal);

                // The font-colour entry changes only each line's labelColor. The AssertColour
                // after it proves the other colours stay Teal.
                Assert.Equal(1, Ui.AnswerDialogs(d => PickColour(d, Color.Orange), () => Choose(f, "字体颜色")));
                Assert.All(Lines(f), l => Assert.Equal(Color.Orange.ToArgb(), l.labelColor.ToArgb()));
                AssertColour(f, Color.Teal);
            });
        }

        [Fact]
        public void HideStopsDrawingTheLayerAndDeleteRemovesIt()
        {
            Ui.WithForm(() => Open("HGT"), f =>
            {
                ItemDataSubGraphics sub = Sub(f);
                // This is the baseline count of HGT's blue pixels. Hiding the layer must cut it to
                // under a tenth.
                int ink = BlueInk(f);
                Choose(f, "隐藏");
                Assert.False(sub.Visible);
                // Hiding keeps the layer, so the count stays 1.
                Assert.Equal(1, f.CurModeBasicInfo.LayerCount());
                Assert.True(BlueInk(f) < ink / 10, "the hidden layer is still drawn");
                Choose(f, "显示");
                Assert.True(sub.Visible);

                Button add = Ui.Find<Button>(f, "btnAdd");
                // Adding is disabled while the layer exists. Deleting the only layer enables it
                // again and removes its property button.
                Assert.False(add.Enabled);
                Choose(f, "删除");
                Assert.Equal(0, f.CurModeBasicInfo.LayerCount());
                Assert.Empty(f.CurModeBasicInfo.gCtrl.PropArea.Buttons);
                Assert.True(add.Enabled);
            });
        }

        [Fact]
        public void ContourEntryTogglesLinesAndFills()
        {
            Ui.WithForm(() => Open("HGT"), f =>
            {
                Choose(f, "等值面");
                Assert.IsType<SplashFillsInfo>(Sub(f).AdditionalInfo);
                Choose(f, "等值线");
                Assert.IsType<LabeledLinesInfo>(Sub(f).AdditionalInfo);
            });
        }

        /// <summary>
        /// The shipped WIND (showtype 3) starts as barbs; like 等值线/面 the entry offers the other style.
        /// </summary>
        [Fact]
        public void WindEntryTogglesBarbsAndArrows()
        {
            Ui.WithForm(() => Open("WIND"), f =>
            {
                Assert.Equal(ESymbolType.eWindBarb, Sub(f).SymbolType);
                List<string> offered = new List<string>();
                // The last entry is clicked twice: the first click switches to arrows and the
                // second back to barbs.
                foreach (ESymbolType expected in new[] { ESymbolType.eWindArrow, ESymbolType.eWindBarb })
                {
                    // The menu is reopened on each pass, so the last entry reflects the style set
                    // by the previous click.
                    ToolStripMenuItem item = Menu(f).Last();
                    offered.Add(item.Text);
                    item.PerformClick();
                    Assert.Equal(expected, Sub(f).SymbolType);
                }
                // The item names the layer's current style.
                Assert.Equal(new[] { "风向杆", "风矢量" }, offered);
            });
        }

        [Fact]
        public void ContourSettingsRedrawOnOkOnlyAndReloadRecomputesThem()
        {
            Ui.WithForm(() => Open("HGT"), f =>
            {
                // These automatically computed values are compared again after the reload.
                float[] auto = Lines(f).Select(l => l.value).ToArray();
                ItemSubDataInfo before = Sub(f).AdditionalInfo;
                float[] shown = null;
                Ui.AnswerDialogs(d =>
                {
                    // Start, end and interval are captured as the dialog first shows them, before
                    // any edit.
                    shown = new[] { Grid(d).起始值, Grid(d).结束值, Grid(d).分析间隔 };
                    Grid(d).起始值 = 500;
                    // Closing with btClose leaves the edited start value unapplied, and the
                    // additional info stays the same object.
                    Click(d, "btClose");
                }, () => Choose(f, "高级设置"));
                Assert.Equal(new float[] { 562, 584, 2 }, shown);
                Assert.Same(before, Sub(f).AdditionalInfo);

                Ui.AnswerDialogs(d =>
                {
                    Grid(d).起始值 = 566;
                    Grid(d).结束值 = 572;
                    Grid(d).分析间隔 = 3;
                    Click(d, "btEnsure");
                }, () => Choose(f, "高级设置"));
                // A start of 566, an end of 572 and an interval of 3 yield exactly three lines:
                // 566, 569 and 572.
                Assert.Equal(new float[] { 566, 569, 572 }, Lines(f).Select(l => l.value));

                Ui.Load(f, () => Click(f, "btnReload"));
                // The reload drops the manual settings and restores the automatic values.
                Assert.Equal(auto, Lines(f).Select(l => l.value));
            });
        }

        /// <summary>
        /// Settings on the filled second layer only: the reload redraws both layers, the filled one filled.
        /// </summary>
        [Fact]
        public void ReloadWithSettingsOnAFilledLayerKeepsItFilled()
        {
            Ui.WithForm(() => Open("HGT"), f =>
            {
                Ui.Find<ComboBox>(f, "cbElementList").SelectedItem = "TMP";
                Ui.Load(f, () => Click(f, "btnAdd"));
                // btEnsure applies the dialog's unchanged values on layer 1 only.
                Ui.AnswerDialogs(d => Click(d, "btEnsure"), () => Choose(f, "高级设置", 1));
                Ui.Load(f, () => Click(f, "btnReload"));
                // Layer 0 keeps lines and layer 1 keeps fills, so the reload must keep each
                // layer's own style.
                Assert.IsType<LabeledLinesInfo>(Sub(f).AdditionalInfo);
                Assert.IsType<SplashFillsInfo>(Sub(f, 1).AdditionalInfo);
            });
        }

        // Mono's X11 clipboard holds the image but GetImage returns null: size and content come from the shot.
        [Fact]
        public void ScreenShotPutsTheChartOnTheClipboard()
        {
            Ui.WithForm(() => Open("HGT"), f =>
            {
                // Clearing first means ContainsImage proves that the button put a new image there.
                Clipboard.Clear();
                Click(f, "btnScreenShot");
                Assert.True(Clipboard.ContainsImage());
                // The screenshot matches the control's client area.
                Assert.Equal(Chart(f).ClientSize, Chart(f).TakeScreenShot().Size);
                Assert.True(BlueInk(f) > 0, "the screenshot lacks the contours");
            });
        }

        [Fact]
        public void DrawingButtonSwitchesDrawingAndEndDrawingModeEndsIt()
        {
            Ui.WithForm(() => Open("HGT"), f =>
            {
                Button draw = Ui.Find<Button>(f, "btnDrawMode");
                ToolTip tip = Field<ToolTip>(f, "toolBarItemTip");
                List<bool> raised = new List<bool>();
                // raised records every DrawingSwitchedEvent argument in order, so the expected
                // true, false shows exactly one event per switch.
                f.DrawingSwitchedEvent += raised.Add;
                string offTip = tip.GetToolTip(draw);
                draw.PerformClick();
                Assert.True(f.IsDrawingEnabled);
                Assert.NotEqual(offTip, tip.GetToolTip(draw));
                // Ending drawing mode restores the button's tooltip as well as the flag.
                f.EndDrawingMode();
                Assert.False(f.IsDrawingEnabled);
                Assert.Equal(offTip, tip.GetToolTip(draw));
                Assert.Equal(new[] { true, false }, raised);
            });
        }

        [Fact]
        public void MenuColumnsFollowTheLayer()
        {
            Ui.WithForm(() => Open("HGT"), f =>
            {
                ComboBox elements = Ui.Find<ComboBox>(f, "cbElementList");
                elements.SelectedItem = "WIND";
                Ui.Load(f, () => Click(f, "btnAdd"));
                // The columns follow each layer's own element: four for the HGT layer and three
                // for the WIND layer, ending with its barb entry.
                Assert.Equal(new[] { "颜色", "工具", "等值线/面", "属性" }, Columns(f, 0));
                Assert.Equal(new[] { "颜色", "工具", "风向杆" }, Columns(f, 1));

                // Reloaded with HGT chosen in the toolbar: the wind layer is still a wind layer.
                elements.SelectedItem = "HGT";
                Ui.Load(f, () => Click(f, "btnReload"));
                // After hiding, layer 0 keeps only its first two columns, while layer 1's columns
                // stay unchanged.
                Choose(f, "隐藏", 0);
                Assert.Equal(new[] { "颜色", "工具" }, Columns(f, 0));
                Assert.Equal(new[] { "颜色", "工具", "风向杆" }, Columns(f, 1));
            });
        }

        [Fact]
        public void OwnClickRunsOnlyWhenNoExternHandlerTookTheClick()
        {
            Ui.WithForm(() => Open("HGT"), f =>
            {
                // Form1's colour handler returns false for an item without a colour.
                ExternClickPropBtnMenuHandler colour = (ExternClickPropBtnMenuHandler)Delegate.CreateDelegate(
                    typeof(ExternClickPropBtnMenuHandler), f, typeof(Form1).GetMethod("ExternPropBtnMenuColorHandler", Private));
                int own = 0;
                // own counts how many times the item's own click handler runs.
                ClickPropBtnMenuHandler click = (m, c, a, b) => own++;
                ItemPropArea area = f.CurModeBasicInfo.gCtrl.PropArea;
                // A plain PropBtnMenuItem has no colour, so the extern handler returns false and
                // the own click runs once.
                f.CurModeBasicInfo.gCtrl.ClickMenuItem(new PropBtnMenuItem("x", null, 0, null, click, colour), area, area.Buttons[0]);
                Assert.Equal(1, own);
                // A colour item is taken by the extern handler, so own stays at 1.
                f.CurModeBasicInfo.gCtrl.ClickMenuItem(new NPropBtnMenuItemColor(Color.Red, "x", 0, null, click, colour), area, area.Buttons[0]);
                Assert.Equal(1, own);
            });
        }

        [Fact]
        public void MenuOfAClosedViewDoesNotAnswerTheNextView()
        {
            ItemDataSubGraphics closed = null;
            ItemSubDataInfo closedLines = null;
            // References to the first window's sub-data and lines are kept after that window
            // closes.
            Ui.WithForm(() => Open("HGT"), f => { closed = Sub(f); closedLines = closed.AdditionalInfo; });
            Ui.WithForm(() => Open("HGT"), f => Choose(f, "等值面"));
            // Switching the second window to fills must leave the closed window's lines object
            // untouched.
            Assert.Same(closedLines, closed.AdditionalInfo);
        }
    }
}
