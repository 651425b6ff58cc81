/*
 * Dialog for editing three contour values: start, end and analysis interval. The constructor
 * stores the caller's values, Load copies them into a ContourSettings object shown in a property
 * grid, and the OK button copies the edited values back and marks the dialog confirmed before
 * closing. Cancel, or closing the window, keeps the constructor values, so the getters return
 * either the confirmed edits or the originals.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace MicapsModeSection.Solletor
{
    public partial class FormProperty : Form
    {
        /// <summary>
        /// Set true only by the OK button; callers check IsConfirmed before taking the three values.
        /// </summary>
        private bool bIsConfirmed = false; //是否按确定关闭窗体
        /// <summary>
        /// Edited by the property grid; its values reach the public getters only through the OK
        /// button.
        /// </summary>
        ContourSettings settings = new ContourSettings();
        private float _ELineStartValue = 0;
        private float _ELineEndValue = 0;
        private float _ELineAnalysisInterval = 0;

        //构造函数
        public FormProperty(float _ELineStartValue, float _ELineEndValue, float _ELineAnalysisInterval)
        {
            // InitializeComponent runs first; the values reach the grid only when the form loads.
            InitializeComponent();

            this._ELineStartValue = _ELineStartValue;
            this._ELineEndValue = _ELineEndValue;
            this._ELineAnalysisInterval = _ELineAnalysisInterval;
        }

        //返回标识
        public Boolean IsConfirmed
        {
            get { return bIsConfirmed; }
        }

        //等值线起始值
        public float ELineStartValue
        {
            get { return _ELineStartValue; }
        }
        //等值线结束值
        public float ELineEndValue
        {
            get { return _ELineEndValue; }
        }
        //等值线分析间隔
        public float ELineAnalysisInterval
        {
            get { return _ELineAnalysisInterval; }
        }

        //加载窗体
        private void FormProperty_Load(object sender, EventArgs e)
        {
            //赋值
            settings.起始值 = _ELineStartValue;
            settings.结束值 = _ELineEndValue;
            settings.分析间隔 = _ELineAnalysisInterval;

            //载入自定义类中的属性和值
            propertyGrid1.PropertySort = PropertySort.Categorized;
            // The grid writes straight into settings, and categorized sorting groups the rows under the
            // Category text.
            propertyGrid1.SelectedObject = settings;
        }

        //确定按钮
        private void btEnsure_Click(object sender, EventArgs e)
        {
            //是该窗体已经被关闭
            bIsConfirmed = true;

            //给属性赋值
            _ELineAnalysisInterval = settings.分析间隔;
            // Nothing is checked, so a start above the end or a zero interval is returned as
            // entered.
            _ELineStartValue = settings.起始值;
            _ELineEndValue = settings.结束值;

            // Close raises FormClosed, whose handler leaves the flag as set here.
            Close();
        }

        //取消按钮
        private void btClose_Click(object sender, EventArgs e)
        {
            bIsConfirmed = false;  //值为false
            Close();
        }

        //窗体关闭事件
        private void FormProperty_FormClosed(object sender, FormClosedEventArgs e)
        {
            if (!bIsConfirmed)
            {
                bIsConfirmed = false; //值为false
            }
        }
    }

    //自定义类 ContourSettings
    public class ContourSettings
    {
        //变量
        private float _ELineStartValue;
        private float _ELineEndValue;
        /// <summary>
        /// The three properties below have Chinese names that the grid shows as row labels, grouped
        /// under the Category text, with each Description shown in the grid's help area.
        /// </summary>
        private float _ELineAnalysisInterval;
        //定义属性
        [Category("等值线显示设置")]
        [Description("设置等值线起始值")]
        public float 起始值
        {
            get { return _ELineStartValue; }
            set { _ELineStartValue = value; }
        }
        [Category("等值线显示设置")]
        [Description("设置等值线结束值")]
        public float 结束值
        {
            get { return _ELineEndValue; }
            set { _ELineEndValue = value; }
        }
        [Category("等值线显示设置")]
        [Description("设置等值线分析间隔")]
        public float 分析间隔
        {
            get { return _ELineAnalysisInterval; }
            set { _ELineAnalysisInterval = value; }
        }
    }
}
