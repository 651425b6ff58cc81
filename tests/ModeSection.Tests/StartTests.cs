/*
 * Checks that opening the section control fills its toolbar combo boxes from the shipped
 * configuration and loads a default time-based section. Ui.WithForm builds the control, waits for
 * its first load to finish, then hands it to the assertions.
 */
using System.Linq;
using System.Windows.Forms;
using MicapsModeSection;
using NCharts;
using nwpProfiler;
using Xunit;

namespace ModeSection.Tests
{
    public class StartTests
    {
        /// <summary>
        /// Converts the combo's items to their display strings so they compare as a plain array.
        /// </summary>
        static string[] Items(Form1 f, string name)
        {
            return Ui.Find<ComboBox>(f, name).Items.Cast<object>().Select(o => o.ToString()).ToArray();
        }

        [Fact]
        public void StartFillsToolbarFromConfigAndLoadsDefaultSection()
        {
            Ui.WithForm(() => new Form1(), f =>
            {
                Assert.Equal(new[] { "SAMPLE" }, Items(f, "cbSubModeList"));
                Assert.Equal(new[] { "HGT", "TMP", "WIND" }, Items(f, "cbElementList"));
                Assert.Equal(new[] { "100", "150", "200", "250", "300", "400", "500", "600", "700", "850", "925", "1000" }, Items(f, "cbLevelList"));
                Assert.Equal(new[] { "3", "6", "12", "24", "48" }, Items(f, "cbTimeInterval"));
                // Expects eleven forecast hours in steps of 24, so i = 10 gives "240".
                Assert.Equal(Enumerable.Range(0, 11).Select(i => (i * 24).ToString()).ToArray(), Items(f, "cbForecast"));
                Assert.Equal(new[] { "时间水平", "时间垂直", "空间垂直" }, Items(f, "cbModeType"));
                Assert.Equal("24", Ui.Find<ComboBox>(f, "cbTimeInterval").Text);

                // These read the section the load produced, which is reliable only because
                // WithForm waited for the load to finish.
                Assert.Equal(EModeType.eTime, f.CurModeBasicInfo.modeType);
                Assert.Equal("时间水平剖面", f.CurModeBasicInfo.title);
                Assert.Equal("110", Ui.Find<TextBox>(f, "txtStartptlon").Text);
                Assert.True(f.CurStDT < f.CurEndDT);
                Assert.Equal(1, f.CurModeBasicInfo.LayerCount());
                Assert.True(Ui.Find<Button>(f, "btnReload").Enabled);
            });
        }
    }
}
