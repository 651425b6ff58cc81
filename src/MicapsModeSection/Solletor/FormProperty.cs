using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace MicapsModeSection.Solletor
{
    public partial class FormProperty : Form
    {
        /// <summary>
        /// Set true only by the OK button; callers check IsClose before taking the three values.
        /// </summary>
        private bool bIsClose = false; //是否为关闭窗体
        /// <summary>
        /// Edited in the grid. The fields below are overwritten from it only on OK, so Cancel or
        /// closing the window keeps the constructor values.
        /// </summary>
        Customer cus = new Customer();
        private float _ELineStartValue = 0;
        private float _ELineEndValue = 0;
        private float _ELineAnalysisInterval = 0;

        //构造函数
        public FormProperty(float _ELineStartValue, float _ELineEndValue, float _ELineAnalysisInterval)
        {
            InitializeComponent();

            // No range check: an end below the start or a zero interval is kept as given.
            this._ELineStartValue = _ELineStartValue;
            this._ELineEndValue = _ELineEndValue;
            this._ELineAnalysisInterval = _ELineAnalysisInterval;
        }

        //返回标识
        public Boolean IsClose
        {
            get { return bIsClose; }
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
            cus.起始值 = _ELineStartValue;
            cus.结束值 = _ELineEndValue;
            cus.分析间隔 = _ELineAnalysisInterval;

            //载入自定义类中的属性和值
            propertyGrid1.PropertySort = PropertySort.Categorized;
            // The grid writes straight into cus, and categorized sorting groups the rows under the
            // Category text.
            propertyGrid1.SelectedObject = cus;
        }

        //确定按钮
        private void btEnsure_Click(object sender, EventArgs e)
        {
            //是该窗体已经被关闭
            bIsClose = true;

            //给属性赋值
            _ELineAnalysisInterval = cus.分析间隔;
            // Values are copied back before Close, so they are ready when the caller resumes.
            _ELineStartValue = cus.起始值;
            _ELineEndValue = cus.结束值;

            Close();
        }

        //取消按钮
        private void btClose_Click(object sender, EventArgs e)
        {
            // Closing from the title bar also leaves this false.
            bIsClose = false;  //值为false
            Close();
        }

        //窗体关闭事件
        private void FormProperty_FormClosed(object sender, FormClosedEventArgs e)
        {
            if (!bIsClose)
            {
                bIsClose = false; //值为false
            }
        }
    }

    //自定义类 Customer
    public class Customer
    {
        //变量
        private float _ELineStartValue;
        private float _ELineEndValue;
        private float _ELineAnalysisInterval;
        //定义属性
        [Category("等值线显示设置")]
        [Description("设置等值线起始值")]
        public float 起始值
        {
            get { return _ELineStartValue; }
            set { _ELineStartValue = value; }
        }
        /// <summary>
        /// The property names are the row labels shown in the grid.
        /// </summary>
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
