namespace MicapsModeSection.Solletor
{
    partial class FormProperty
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.propertyGrid1 = new System.Windows.Forms.PropertyGrid();
            this.btEnsure = new System.Windows.Forms.Button();
            this.btClose = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // propertyGrid1
            // 
            this.propertyGrid1.Location = new System.Drawing.Point(0, -1);
            this.propertyGrid1.Name = "propertyGrid1";
            this.propertyGrid1.Size = new System.Drawing.Size(176, 221);
            this.propertyGrid1.TabIndex = 0;
            // 
            // btEnsure
            // 
            this.btEnsure.Location = new System.Drawing.Point(32, 236);
            this.btEnsure.Name = "btEnsure";
            this.btEnsure.Size = new System.Drawing.Size(48, 23);
            this.btEnsure.TabIndex = 1;
            this.btEnsure.Text = "确定";
            this.btEnsure.UseVisualStyleBackColor = true;
            this.btEnsure.Click += new System.EventHandler(this.btEnsure_Click);
            // 
            // btClose
            // 
            this.btClose.Location = new System.Drawing.Point(95, 236);
            this.btClose.Name = "btClose";
            this.btClose.Size = new System.Drawing.Size(48, 23);
            this.btClose.TabIndex = 2;
            this.btClose.Text = "取消";
            this.btClose.UseVisualStyleBackColor = true;
            this.btClose.Click += new System.EventHandler(this.btClose_Click);
            // 
            // FormProperty
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(183, 271);
            this.Controls.Add(this.btClose);
            this.Controls.Add(this.btEnsure);
            this.Controls.Add(this.propertyGrid1);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormProperty";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "等值线显示设置";
            this.Load += new System.EventHandler(this.FormProperty_Load);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.FormProperty_FormClosed);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.PropertyGrid propertyGrid1;
        private System.Windows.Forms.Button btEnsure;
        private System.Windows.Forms.Button btClose;
    }
}
