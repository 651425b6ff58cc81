/*
 * Drives the section form through its combo boxes, text boxes and buttons, then checks the chart's
 * axis labels, data points, highlights and contour lines. The expected node values come from
 * FileValue, which re-reads the sample model file as text and interpolates it on its own, so each
 * chart value is checked against the file and not against the section provider. Pos turns a label
 * text into a chart coordinate, and At then picks the single node at that coordinate. Most tests
 * open the form with Open, look at the first load, change one setting, reload or locate, and look
 * again.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using MicapsModeSection;
using NCharts;
using nwpProfiler;
using Xunit;
using static ModeSection.Tests.Ui;

namespace ModeSection.Tests
{
    public class SectionTests
    {
        /// <summary>
        /// Tolerance for matching chart coordinates, which are float sums of hour, degree or hPa
        /// steps and may not be exact.
        /// </summary>
        const float Eps = 1e-3f;
        /// <summary>
        /// The three days that have files, at 24-hour steps, so their X positions are 0, 24 and 48.
        /// </summary>
        static readonly string[] ThreeDays = { "07-09 08", "07-10 08", "07-11 08" };

        // The host's constructor: 07-09 08 to 07-15 08 every 24 h, forecast 24; files exist for 07-09..11.
        static Form1 Open(string type, string element = "HGT", string level = "500", string submode = "SAMPLE")
        {
            // Only the type, submode, element and level change between tests; the date passed is
            // the same everywhere.
            return new Form1(type, submode, element, level, new DateTime(2024, 7, 12, 8, 0, 0));
        }

        static ItemDataGraphics Graph(Form1 f)
        {
            return f.CurModeBasicInfo.dataGraph;
        }

        // The node value at chart position x, y (fails when there is no node there).
        static float At(Form1 f, float x, float y, int layer = 0)
        {
            // Single throws when no node or more than one node lies within Eps of the position, so
            // a missing node fails the test here rather than giving a default value.
            return Sub(f, layer).DataPoints.Single(p => Math.Abs(p.x - x) < Eps && Math.Abs(p.y - y) < Eps).value;
        }

        static string[] Texts(SLabel[] labels)
        {
            // A null label array counts as no labels, so an empty axis compares as an empty
            // sequence.
            return labels == null ? new string[0] : labels.Select(l => l.text).ToArray();
        }

        static float Pos(SLabel[] labels, string text)
        {
            // Positions are looked up by text, so a test does not depend on the order in which the
            // axis lists its labels.
            return labels.Single(l => l.text == text).pos;
        }

        // Bilinear value at lon, lat of stubs/ModelData/element/level/time.024 from the file's text:
        // component 0 is the scalar (or u), 1 is v.
        static float FileValue(string element, string level, string time, float lon, float lat, int comp = 0)
        {
            // The whole file is split into whitespace tokens, so line breaks in the grid make no
            // difference.
            string[] t = File.ReadAllText(Path.Combine("stubs", "ModelData", element, level, time + ".024"))
                             .Split(new[] { ' ', '\t', '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
            Func<int, float> num = i => float.Parse(t[i], CultureInfo.InvariantCulture);
            // Tokens 15 and 16 give the grid size, and values start after 3 tokens plus a header
            // of 19 tokens when token 1 is "4", otherwise 14. The v component of a wind file
            // begins one full grid later.
            int nlon = (int)num(15), nlat = (int)num(16), start = 3 + (t[1] == "4" ? 19 : 14) + comp * nlon * nlat;
            // fx is the longitude as a fractional column index, with tokens 11 and 12 taken as the
            // first and last longitude. With columns 1.25 degrees apart from 110, longitude
            // 111.875 gives fx 1.5, i0 1 and tx 0.5.
            float fx = (lon - num(11)) / ((num(12) - num(11)) / (nlon - 1));
            float fy = (lat - num(13)) / ((num(14) - num(13)) / (nlat - 1));
            // Clamping to the last full cell lets a point on the east or north edge use that cell
            // with tx or ty equal to 1, instead of reading past the row.
            int i0 = Math.Min((int)fx, nlon - 2), j0 = Math.Min((int)fy, nlat - 2);
            float tx = fx - i0, ty = fy - j0;
            Func<int, int, float> v = (i, j) => num(start + (j0 + j) * nlon + i0 + i);
            // Standard bilinear blend: first along longitude on the two rows, then along latitude
            // between them.
            return (1 - ty) * ((1 - tx) * v(0, 0) + tx * v(1, 0)) + ty * ((1 - tx) * v(0, 1) + tx * v(1, 1));
        }

        static void Select(Form1 f, string combo, string text)
        {
            ComboBox cb = Ui.Find<ComboBox>(f, combo);
            // A text missing from the list gives index -1, which clears the selection instead of
            // throwing.
            cb.SelectedIndex = cb.Items.IndexOf(text);
        }

        static void Type(Form1 f, string[] boxes, params string[] values)
        {
            for (int i = 0; i < boxes.Length; i++)
                Ui.Find<TextBox>(f, boxes[i]).Text = values[i];
        }

        static string[] Boxes(Form1 f, string[] boxes)
        {
            return boxes.Select(n => Ui.Find<TextBox>(f, n).Text).ToArray();
        }

        static readonly string[] LineBoxes = { "txtStartptlon", "txtStartptlat", "txtEndptlon", "txtEndptlat" };
        static readonly string[] SVBoxes = { "txtSVStartptlon", "txtSVStartptlat", "txtSVEndptlon", "txtSVEndptlat" };

        // The lon/lat panel shown; level list and end time enabled; reverse button shown.
        static string Toolbar(Form1 f)
        {
            Func<string, Control> c = n => Ui.Find<Control>(f, n);
            // Builds one comparable string such as "panelPoint False True True": the names of the
            // visible panels, then the Enabled states of the level list and the end-time picker,
            // then whether the reverse button is visible.
            return string.Join(" ", new[] { "panelLine", "panelPoint", "panelSpaceVertical" }.Where(n => c(n).Visible))
                   + " " + c("cbLevelList").Enabled + " " + c("dateTimePickerEnd").Enabled + " " + c("btnRvsTimeX").Visible;
        }

        static string AddTip(Form1 f)
        {
            // The tooltip component is a private field, so it is read through reflection.
            ToolTip tip = (ToolTip)typeof(Form1).GetField("toolBarItemTip", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(f);
            return tip.GetToolTip(Ui.Find<Button>(f, "btnAdd"));
        }

        [Fact]
        public void TimeHorizontalShowsFileValuesAlongTheLineWithContoursTitleAndLabels()
        {
            Ui.WithForm(() => Open("时间水平"), f =>
            {
                ItemDataGraphics g = Graph(f);
                // GetAxis gives time steps in hours from the first read time, so the three days
                // sit at 0, 24 and 48.
                Assert.Equal(ThreeDays.Zip(new[] { 0f, 24f, 48f }, (t, p) => (t, p)), g.LabelX.Select(l => (l.text, l.pos)));
                Assert.Equal(("时间", "经纬度"), (g.XTitle, g.YTitle));
                ItemCtrlTitle title = Ui.Find<ItemCtrlMgr>(f, "m_itemCtrlMgr").Controls.OfType<ItemCtrlTitle>().Single();
                Assert.Equal("时间水平剖面", ((ItemDataTitle)title.ItemData).Title);

                // Position 0,0 is the first time and the first node, which is the western end
                // 110,30 of the line.
                Assert.Equal(FileValue("HGT", "500", "24070908", 110, 30), At(f, 0, 0), 3);
                Assert.Equal(FileValue("HGT", "500", "24071108", 125, 45), At(f, 48, Pos(g.LabelY, "125,45")), 3);
                Assert.Equal(FileValue("HGT", "500", "24070908", 111.875f, 31.875f), At(f, 0, Pos(g.LabelY, "111.88,31.88")), 3);

                SLineInfo[] lines = ((LabeledLinesInfo)Sub(f).AdditionalInfo).LineInfoList;
                Assert.NotEmpty(lines);
                // Each contour's label is its value written in the invariant culture.
                Assert.All(lines, l => Assert.Equal(l.value.ToString(CultureInfo.InvariantCulture), l.label));
            });
        }

        [Fact]
        public void TimeVerticalShowsTimesByLevelsWith100AtTheTop()
        {
            Ui.WithForm(() => Open("时间垂直"), f =>
            {
                ItemDataGraphics g = Graph(f);
                Assert.Equal(ThreeDays, Texts(g.LabelX));
                // Ordered by position, the highest label is 100 and the lowest is 1000, so
                // pressure falls as the Y position rises.
                Assert.Equal(("100", "1000"), (g.LabelY.OrderBy(l => l.pos).Last().text, g.LabelY.OrderBy(l => l.pos).First().text));
                Assert.Equal(("时间", "气压 (hpa)"), (g.XTitle, g.YTitle));
                Assert.Equal(3 * 7 - 1, Sub(f).DataPoints.Length);    // 07-10 500 hPa touches the 9999 at 117.5,37.5
                Assert.Equal(FileValue("HGT", "100", "24071008", 116.4f, 39.9f), At(f, 24, Pos(g.LabelY, "100")), 3);
                Assert.Equal(FileValue("HGT", "1000", "24071108", 116.4f, 39.9f), At(f, 48, 0), 3);
            });
        }

        [Fact]
        public void SpaceVerticalShowsPositionByPressureAtTheStartTime()
        {
            Ui.WithForm(() => Open("空间垂直"), f =>
            {
                ItemDataGraphics g = Graph(f);
                Assert.Contains("117.5,37.5", Texts(g.LabelX));
                Assert.Equal("100", g.LabelY.OrderBy(l => l.pos).Last().text);
                Assert.Equal(("经纬度", "气压 (hpa)"), (g.XTitle, g.YTitle));
                // 11 nodes along the line times the 7 levels that have files.
                Assert.Equal(11 * 7, Sub(f).DataPoints.Length);
                Assert.Equal(FileValue("HGT", "100", "24070908", 105, 35), At(f, 0, Pos(g.LabelY, "100")), 3);
                // The largest X is the eastern end, 130,40, and Y 0 is the 1000 hPa level.
                Assert.Equal(FileValue("HGT", "1000", "24070908", 130, 40), At(f, Sub(f).DataPoints.Max(p => p.x), 0), 3);
            });
        }

        [Fact]
        public void SwitchingTypeShowsItsPanelAndControlsAndLoadsItsSection()
        {
            Ui.WithForm(() => Open("时间水平"), f =>
            {
                List<EModeType> raised = new List<EModeType>();
                f.ModeTypeChangedToEvent += raised.Add;
                ItemCtrlMgr chart = Ui.Find<ItemCtrlMgr>(f, "m_itemCtrlMgr");
                bool cleared = false;
                // The chart must already be empty inside the selection call, before the new
                // section finishes loading.
                Ui.Load(f, () => { Select(f, "cbModeType", "时间垂直"); cleared = !chart.Controls.OfType<ItemCtrlBase>().Any(); });
                Assert.True(cleared);
                // Time-vertical shows the point panel, disables the level list, enables the end
                // time and shows the reverse button.
                Assert.Equal("panelPoint False True True", Toolbar(f));
                Assert.Contains("100", Texts(Graph(f).LabelY));

                Ui.Load(f, () => Select(f, "cbModeType", "空间垂直"));
                Assert.Equal("panelSpaceVertical False False False", Toolbar(f));
                Assert.Contains("117.5,37.5", Texts(Graph(f).LabelX));

                Ui.Load(f, () => Select(f, "cbModeType", "时间水平"));
                Assert.Equal("panelLine True True True", Toolbar(f));
                // ModeTypeChangedToEvent is raised once for each switch, in the order the switches
                // were made.
                Assert.Equal("eTimeVertical eSpaceVertical eTime", string.Join(" ", raised));
            });
        }

        [Fact]
        public void ReloadKeepsEachLayerAndTakesTheChosenTimesAndForecast()
        {
            Ui.WithForm(() => Open("时间水平"), f =>
            {
                Select(f, "cbElementList", "TMP");
                Select(f, "cbLevelList", "850");
                Select(f, "cbTimeInterval", "48");
                // Element and level are chosen in the combos, but reload is expected to keep the
                // existing layer, as the asserts below show.
                Ui.Load(f, () => Click(f, "btnReload"));
                string[] times = Texts(Graph(f).LabelX);
                string read = Sub(f).Name;
                float value = At(f, 0, 0);

                Select(f, "cbForecast", "0");
                Ui.Load(f, () => Click(f, "btnReload"));
                // With a 48-hour interval only 07-09 and 07-11 have files; later times are left
                // off the axis.
                Assert.Equal(new[] { "07-09 08", "07-11 08" }, times);
                Assert.Empty(Sub(f).DataPoints ?? new SDataPoint[0]);    // no sample file has forecast 000

                // The layer read with the TMP 850 selection is still named "HGT 500", and there is
                // still one layer.
                Assert.Equal(("HGT 500", 1), (read, f.CurModeBasicInfo.LayerCount()));
                Assert.Equal(FileValue("HGT", "500", "24070908", 110, 30), value, 3);
            });
        }

        [Fact]
        public void AddJoinsTheChosenElementOnLayer0TimesOnce()
        {
            Ui.WithForm(() => Open("时间水平"), f =>
            {
                Button add = Ui.Find<Button>(f, "btnAdd");
                // Add starts disabled while the combos show the element and level of the existing
                // layer.
                Assert.False(add.Enabled);
                Select(f, "cbElementList", "TMP");
                Select(f, "cbLevelList", "850");
                // Once another element or level is chosen, Add is enabled with the plain tooltip;
                // a changed interval switches the tooltip to the text about the original layer's
                // time settings.
                Assert.Equal((true, "增加选定要素层"), (add.Enabled, AddTip(f)));
                Select(f, "cbTimeInterval", "48");
                Assert.Equal((true, "按照原来层的时间参数增加选定要素层"), (add.Enabled, AddTip(f)));

                Ui.Load(f, add.PerformClick);
                // The new layer goes in as layer 1 and reads the chosen element and level.
                Assert.Equal((2, "TMP 850"), (f.CurModeBasicInfo.LayerCount(), Sub(f, 1).Name));
                // The interval combo goes back to 24, the time setting of layer 0, so the chart
                // keeps the same three days.
                Assert.Equal("24", Ui.Find<ComboBox>(f, "cbTimeInterval").Text);
                Assert.Equal(ThreeDays, Texts(Graph(f).LabelX));
                // The TMP layer has all 9 nodes on each of the 3 days, so no value of it is
                // missing.
                Assert.Equal(3 * 9, Sub(f, 1).DataPoints.Length);
                Assert.Equal(FileValue("TMP", "850", "24071108", 110, 30), At(f, 48, 0, 1), 3);
                // The same element and level cannot be added again, so Add is disabled with its
                // explanatory tooltip.
                Assert.Equal((false, "选择其他要素或层次后才能添加"), (add.Enabled, AddTip(f)));
            });
        }

        [Fact]
        public void LocateResamplesWithoutReadingAndTellsTheHost()
        {
            Ui.WithForm(() => Open("时间水平"), f =>
            {
                List<double[]> told = new List<double[]>();
                f.UpdateChartLonLatEvent += (a, b, c, d) => told.Add(new[] { a, b, c, d });
                Action<string> locate = button =>
                {
                    int loads = 0;
                    // Counts view-state changes during a locate. Since the count must stay at 0,
                    // locating only resamples the grids already read.
                    Form1.ViewStateChanged counter = b => loads++;
                    f.ViewStateChangedEvent += counter;
                    Click(f, button);
                    Ui.PumpUntil(() => loads > 0, 300);
                    f.ViewStateChangedEvent -= counter;
                    Assert.Equal(0, loads);
                };

                // A box without a number: nothing is located and the host is not told.
                Type(f, LineBoxes, "", "35", "120", "40");
                locate("butLine");
                Type(f, LineBoxes, "115", "35", "120", "40");
                locate("butLine");
                // The line now ends at 120,40, and that end is labelled "120,40" on Y.
                Assert.Equal(FileValue("HGT", "500", "24070908", 120, 40), At(f, 0, Pos(Graph(f).LabelY, "120,40")), 3);

                Ui.Load(f, () => Select(f, "cbModeType", "时间垂直"));
                Type(f, new[] { "txtLongitudePoint", "txtLatitudePoint" }, "120", "45");
                locate("butPoint");
                // At the first time, Y 0 is the 1000 hPa level at the single point 120,45.
                Assert.Equal(FileValue("HGT", "1000", "24070908", 120, 45), At(f, 0, 0), 3);

                Ui.Load(f, () => Select(f, "cbModeType", "空间垂直"));
                Type(f, SVBoxes, "110", "30", "110", "45");
                locate("butSpaceVertical");
                // A north-south line of equal longitude is sampled from the southern end, so
                // 110,45 is the far end of X.
                Assert.Equal(FileValue("HGT", "1000", "24070908", 110, 45), At(f, Pos(Graph(f).LabelX, "110,45"), 0), 3);

                // The empty box gave no call; the point mode passes its point with zeros for the
                // second pair.
                Assert.Equal(new[] { new double[] { 115, 35, 120, 40 }, new double[] { 120, 45, 0, 0 }, new double[] { 110, 30, 110, 45 } }, told);
            });
        }

        [Fact]
        public void ReverseMirrorsTheTimeAxis()
        {
            Ui.WithForm(() => Open("时间水平"), f =>
            {
                SDataPoint[] before = Sub(f).DataPoints;
                SLabel[] labelsBefore = Graph(f).LabelX;
                Click(f, "btnRvsTimeX");
                // Reversal keeps every node and records the flag on the mode info.
                Assert.Equal((true, before.Length), (f.CurModeBasicInfo.reversTimeX, Sub(f).DataPoints.Length));
                // Each node moves from x to 48 - x, mirroring the time axis about its midpoint.
                Assert.All(before, p => Assert.Equal(p.value, At(f, 48 - p.x, p.y)));
                Assert.Equal(labelsBefore.Select(l => (l.text, 48 - l.pos)), Graph(f).LabelX.Select(l => (l.text, l.pos)));
            });
        }

        [Fact]
        public void HostOpensOnItsSelectionOrTheDefaultsAndSeesTheLoad()
        {
            List<bool> states = new List<bool>();
            Func<Form1, string> selection = f => string.Join(" ", new[] { "cbModeType", "cbSubModeList", "cbElementList", "cbLevelList" }.Select(n => Ui.Find<ComboBox>(f, n).Text));
            Ui.WithForm(() => { Form1 f = Open("空间垂直", "TMP", "850"); f.ViewStateChangedEvent += states.Add; return f; }, f =>
            {
                // The constructor's load raises the view-state change with true and then false.
                Assert.Equal(new[] { true, false }, states);
                Assert.Equal("空间垂直 SAMPLE TMP 850", selection(f));
                Assert.Equal(EModeType.eSpaceVertical, f.CurModeBasicInfo.modeType);
                Assert.Equal(FileValue("TMP", "850", "24070908", 105, 35), At(f, 0, Pos(Graph(f).LabelY, "850")), 3);
            });
            Ui.WithForm(() => Open("空间垂直", "TMP", "850", "NOPE"), f =>
            {
                // An unknown submode makes the form fall back to the first type with its default
                // element and level.
                Assert.Equal("时间水平 SAMPLE HGT 100", selection(f));
            });
            // An unknown section type: the first type, on the given element and level, loaded.
            Ui.WithForm(() => Open("NOPE", "TMP", "850"), f =>
            {
                Assert.Equal("时间水平 SAMPLE TMP 850", selection(f));
                Assert.Equal(FileValue("TMP", "850", "24070908", 110, 30), At(f, 0, 0), 3);
            });
        }

        [Fact]
        public void DrawnPointsFillTheBoxesResampleAndPickedPointsHighlight()
        {
            Ui.WithForm(() => Open("时间水平"), f =>
            {
                f.UpdateDrawingPoints(new[] { new PointF(115, 35), new PointF(120, 40) });
                Assert.Equal(new[] { "115", "35", "120", "40" }, Boxes(f, LineBoxes));
                Assert.Equal(FileValue("HGT", "500", "24070908", 115, 35), At(f, 0, 0), 3);
                f.UpdateSelectPoint(0, new PointF(117.5f, 37.5f));
                // 117.5,37.5 is the midpoint of 115,35 to 120,40, so the highlight is at half of
                // the last Y position.
                Assert.Equal(0.5f * Graph(f).LabelY.Last().pos, Graph(f).HighLightLabelY.Single().pos, 3);

                // Drawn from east to west; the section and the highlight still run from the west.
                Ui.Load(f, () => Select(f, "cbModeType", "空间垂直"));
                // Drawn east to west; GetSampleLineDir returns 1, so sampling starts at 105,35.
                f.UpdateDrawingPoints(new[] { new PointF(130, 40), new PointF(105, 35) });
                f.UpdateSelectPoint(0, new PointF(110, 36));
                // 110,36 lies (110 - 105) / 25 = 0.2 of the way from 105,35, so the highlight sits
                // at 0.2 of the largest X.
                Assert.Equal(0.2f * Sub(f).DataPoints.Max(p => p.x), Graph(f).HighLightLabelX.Single().pos, 3);
                // The boxes keep the points in the order they were drawn, even though sampling is
                // reversed.
                Assert.Equal(new[] { "130", "40", "105", "35" }, Boxes(f, SVBoxes));
            });
        }

        [Fact]
        public void MissingFilesLeaveTheirTimesAndLevelsOffTheAxes()
        {
            Ui.WithForm(() => Open("时间垂直"), f =>
            {
                // With a 12-hour interval, the half days have no files, so they are left off and
                // the positions stay 0, 24 and 48.
                Select(f, "cbTimeInterval", "12");
                Ui.Load(f, () => Click(f, "btnReload"));
                ItemDataGraphics g = Graph(f);
                Assert.Equal(ThreeDays.Zip(new[] { 0f, 24f, 48f }, (t, p) => (t, p)), g.LabelX.Select(l => (l.text, l.pos)));
                string[] levels = { "100", "200", "300", "500", "700", "850", "1000" };
                Assert.Equal(levels, Texts(g.LabelY).OrderBy(t => int.Parse(t)));
                // Each position is 1000 minus the pressure: 100 hPa is at 900 and 1000 hPa at 0.
                Assert.Equal(new[] { 900f, 800f, 700f, 500f, 300f, 150f, 0f }, levels.Select(t => Pos(g.LabelY, t)));
            });
        }

        [Fact]
        public void MissingValuesGiveNoNodeAndNoContour()
        {
            Ui.WithForm(() => Open("时间水平"), f =>
            {
                // The line 110,30 -> 125,45 has a node on the 9999 at 117.5,37.5 (07-10); the nodes
                // on each side interpolate from it, so cells between lines 2 and 6 are skipped.
                SLabel[] y = Graph(f).LabelY;
                float y2 = y[2].pos, y6 = y[6].pos;
                // Node 4 of the 9 lies halfway along the line, on the missing grid point.
                Assert.Equal("117.5,37.5", y[4].text);
                Assert.Equal(3 * 9 - 3, Sub(f).DataPoints.Length);
                Assert.DoesNotContain(Sub(f).DataPoints, p => Math.Abs(p.x - 24) < Eps && p.y > y2 + Eps && p.y < y6 - Eps);
                // On 07-09 the same node holds a value, so only the one day is missing there.
                Assert.Equal(FileValue("HGT", "500", "24070908", 117.5f, 37.5f), At(f, 0, y[4].pos), 3);
                IEnumerable<PointF> vertices = ((LabeledLinesInfo)Sub(f).AdditionalInfo).LineInfoList.SelectMany(l => l.lines).SelectMany(l => l);
                // No contour vertex may fall inside the block of cells that touch the missing
                // nodes, away from the first and last days.
                Assert.DoesNotContain(vertices, p => p.X > Eps && p.X < 48 - Eps && p.Y > y2 + Eps && p.Y < y6 - Eps);
            });
        }

        [Fact]
        public void AutomaticContourRangeCoversTheDataOnARoundInterval()
        {
            Ui.WithForm(() => Open("时间水平"), f =>
            {
                // isoInterval holds start, end and step, separated by semicolons.
                float[] range = f.CurModeBasicInfo.Layer(0).layerInfo.elementInfo.isoInterval.Split(';').Select(float.Parse).ToArray();
                float start = range[0], end = range[1], step = range[2];
                Assert.True(start <= Sub(f).DataPoints.Min(p => p.value) && end >= Sub(f).DataPoints.Max(p => p.value), string.Join(";", range));
                // The step divided by its power of ten must be 1, 2, 2.5 or 5; a step of 25 gives
                // 25 / 10 = 2.5.
                Assert.Contains(Math.Round(step / Math.Pow(10, Math.Floor(Math.Log10(step))), 3), new[] { 1, 2, 2.5, 5 });
                Assert.InRange((end - start) / step, 5f, 20f);
                // A remainder of 0 puts every contour value on start plus a whole number of steps.
                Assert.All(((LabeledLinesInfo)Sub(f).AdditionalInfo).LineInfoList, l => Assert.Equal(0, Math.IEEERemainder(l.value - start, step), 3));
            });
        }

        [Fact]
        public void WindIsDrawnAsBarbsOrArrowsByItsShowType()
        {
            Ui.WithForm(() => Open("时间水平", "WIND"), f =>
            {
                Assert.Equal(ESymbolType.eWindBarb, Sub(f).SymbolType);
                SDataPoint p = Sub(f).DataPoints.Single(d => d.x == 0 && d.y == 0);
                // For wind, u and v are components 0 and 1 of the file, sampled at the same point.
                Assert.Equal((FileValue("WIND", "500", "24070908", 110, 30, 0), FileValue("WIND", "500", "24070908", 110, 30, 1)), (p.u, p.v));
                // The node value is the wind speed, sqrt(u² + v²), as GetNodeValues computes it.
                Assert.Equal(Math.Sqrt(p.u * p.u + p.v * p.v), p.value, 3);

                f.CurModeBasicInfo.Layer(0).layerInfo.elementInfo.showType = EElementShowType.eWind;
                Click(f, "butLine");
                // In arrow mode all 3 × 9 wind nodes are kept.
                Assert.Equal((ESymbolType.eWindArrow, 27), (Sub(f).SymbolType, Sub(f).DataPoints.Length));
            });
        }
    }
}
