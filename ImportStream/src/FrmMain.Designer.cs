namespace ImportStream
{
    partial class FrmMain
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.ListBox listBoxStream;
        private System.Windows.Forms.TreeView treeViewClass;
        private System.Windows.Forms.DataGridView dataGridClassState;
        private System.Windows.Forms.Button btnToRight;
        private System.Windows.Forms.Button btnToLeft;
        private System.Windows.Forms.Button lbTest;
        private System.Windows.Forms.Button btnSave;
        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ImageList imageList1;
        private System.Windows.Forms.CheckBox checkBoxStream;
        private System.Windows.Forms.Button btnDown;
        private System.Windows.Forms.Button btnUp;
        private System.Windows.Forms.Button btnFresh;
        private System.Windows.Forms.Panel player;
        private System.Windows.Forms.Button btnPlay;
        private System.Windows.Forms.Label lbMsg;
        
       private bool m_bFillter = true;
       private System.Collections.Generic.List<string> m_listStreams = new System.Collections.Generic.List<string>();
       private string m_strSelectStreamName = "";
       private System.IntPtr   m_hConnInfo=System.IntPtr.Zero;

        private Miredex.DataSvr.DataSvr m_dataSvr = new Miredex.DataSvr.DataSvr();

        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox txtServer;
        private System.Windows.Forms.Button btnInput;
        private System.Windows.Forms.Button btnConn;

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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmMain));
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.btnConn = new System.Windows.Forms.Button();
            this.btnInput = new System.Windows.Forms.Button();
            this.label3 = new System.Windows.Forms.Label();
            this.txtServer = new System.Windows.Forms.TextBox();
            this.btnPlay = new System.Windows.Forms.Button();
            this.btnFresh = new System.Windows.Forms.Button();
            this.btnDown = new System.Windows.Forms.Button();
            this.btnUp = new System.Windows.Forms.Button();
            this.checkBoxStream = new System.Windows.Forms.CheckBox();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.btnSave = new System.Windows.Forms.Button();
            this.treeViewClass = new System.Windows.Forms.TreeView();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.lbTest = new System.Windows.Forms.Button();
            this.btnToRight = new System.Windows.Forms.Button();
            this.btnToLeft = new System.Windows.Forms.Button();
            this.listBoxStream = new System.Windows.Forms.ListBox();
            this.dataGridClassState = new System.Windows.Forms.DataGridView();
            this.player = new System.Windows.Forms.Panel();
            this.lbMsg = new System.Windows.Forms.Label();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridClassState)).BeginInit();
            this.player.SuspendLayout();
            this.SuspendLayout();
            // 
            // splitContainer1
            // 
            resources.ApplyResources(this.splitContainer1, "splitContainer1");
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.btnConn);
            this.splitContainer1.Panel1.Controls.Add(this.btnInput);
            this.splitContainer1.Panel1.Controls.Add(this.label3);
            this.splitContainer1.Panel1.Controls.Add(this.txtServer);
            this.splitContainer1.Panel1.Controls.Add(this.btnPlay);
            this.splitContainer1.Panel1.Controls.Add(this.btnFresh);
            this.splitContainer1.Panel1.Controls.Add(this.btnDown);
            this.splitContainer1.Panel1.Controls.Add(this.btnUp);
            this.splitContainer1.Panel1.Controls.Add(this.checkBoxStream);
            this.splitContainer1.Panel1.Controls.Add(this.label2);
            this.splitContainer1.Panel1.Controls.Add(this.label1);
            this.splitContainer1.Panel1.Controls.Add(this.btnSave);
            this.splitContainer1.Panel1.Controls.Add(this.treeViewClass);
            this.splitContainer1.Panel1.Controls.Add(this.lbTest);
            this.splitContainer1.Panel1.Controls.Add(this.btnToRight);
            this.splitContainer1.Panel1.Controls.Add(this.btnToLeft);
            this.splitContainer1.Panel1.Controls.Add(this.listBoxStream);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.dataGridClassState);
            this.splitContainer1.Panel2.Controls.Add(this.player);
            // 
            // btnConn
            // 
            resources.ApplyResources(this.btnConn, "btnConn");
            this.btnConn.Name = "btnConn";
            this.btnConn.UseVisualStyleBackColor = true;
            this.btnConn.Click += new System.EventHandler(this.btnConn_Click);
            // 
            // btnInput
            // 
            resources.ApplyResources(this.btnInput, "btnInput");
            this.btnInput.Name = "btnInput";
            this.btnInput.UseVisualStyleBackColor = true;
            this.btnInput.Click += new System.EventHandler(this.btnInput_Click);
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // txtServer
            // 
            resources.ApplyResources(this.txtServer, "txtServer");
            this.txtServer.Name = "txtServer";
            // 
            // btnPlay
            // 
            resources.ApplyResources(this.btnPlay, "btnPlay");
            this.btnPlay.Name = "btnPlay";
            this.btnPlay.UseVisualStyleBackColor = true;
            this.btnPlay.Click += new System.EventHandler(this.btnPlay_Click);
            // 
            // btnFresh
            // 
            resources.ApplyResources(this.btnFresh, "btnFresh");
            this.btnFresh.Name = "btnFresh";
            this.btnFresh.UseVisualStyleBackColor = true;
            this.btnFresh.Click += new System.EventHandler(this.btnFresh_Click);
            // 
            // btnDown
            // 
            resources.ApplyResources(this.btnDown, "btnDown");
            this.btnDown.Name = "btnDown";
            this.btnDown.UseVisualStyleBackColor = true;
            this.btnDown.Click += new System.EventHandler(this.btnDown_Click);
            // 
            // btnUp
            // 
            resources.ApplyResources(this.btnUp, "btnUp");
            this.btnUp.Name = "btnUp";
            this.btnUp.UseVisualStyleBackColor = true;
            this.btnUp.Click += new System.EventHandler(this.btnUp_Click);
            // 
            // checkBoxStream
            // 
            resources.ApplyResources(this.checkBoxStream, "checkBoxStream");
            this.checkBoxStream.Name = "checkBoxStream";
            this.checkBoxStream.UseVisualStyleBackColor = true;
            this.checkBoxStream.CheckedChanged += new System.EventHandler(this.checkBoxStream_CheckedChanged);
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            this.label2.DoubleClick += new System.EventHandler(this.label2_DoubleClick);
            this.label2.Click += new System.EventHandler(this.label2_Click);
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // btnSave
            // 
            resources.ApplyResources(this.btnSave, "btnSave");
            this.btnSave.Name = "btnSave";
            this.btnSave.UseVisualStyleBackColor = true;
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // treeViewClass
            // 
            resources.ApplyResources(this.treeViewClass, "treeViewClass");
            this.treeViewClass.ImageList = this.imageList1;
            this.treeViewClass.Name = "treeViewClass";
            this.treeViewClass.DoubleClick += new System.EventHandler(this.treeViewClass_DoubleClick);
            this.treeViewClass.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.treeViewClass_AfterSelect);
            this.treeViewClass.Click += new System.EventHandler(this.treeViewClass_Click);
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "Green.bmp");
            this.imageList1.Images.SetKeyName(1, "Red.bmp");
            this.imageList1.Images.SetKeyName(2, "Huise.bmp");
            this.imageList1.Images.SetKeyName(3, "Blue.bmp");
            this.imageList1.Images.SetKeyName(4, "LanSe.bmp");
            this.imageList1.Images.SetKeyName(5, "Yellow.bmp");
            this.imageList1.Images.SetKeyName(6, "FenSe.bmp");
            this.imageList1.Images.SetKeyName(7, "Black.bmp");
            // 
            // lbTest
            // 
            resources.ApplyResources(this.lbTest, "lbTest");
            this.lbTest.Name = "lbTest";
            this.lbTest.UseVisualStyleBackColor = true;
            this.lbTest.Click += new System.EventHandler(this.lbTest_Click);
            // 
            // btnToRight
            // 
            resources.ApplyResources(this.btnToRight, "btnToRight");
            this.btnToRight.Name = "btnToRight";
            this.btnToRight.UseVisualStyleBackColor = true;
            this.btnToRight.Click += new System.EventHandler(this.btnToRight_Click);
            // 
            // btnToLeft
            // 
            resources.ApplyResources(this.btnToLeft, "btnToLeft");
            this.btnToLeft.Name = "btnToLeft";
            this.btnToLeft.UseVisualStyleBackColor = true;
            this.btnToLeft.Click += new System.EventHandler(this.btnToLeft_Click);
            // 
            // listBoxStream
            // 
            this.listBoxStream.FormattingEnabled = true;
            resources.ApplyResources(this.listBoxStream, "listBoxStream");
            this.listBoxStream.Name = "listBoxStream";
            this.listBoxStream.DoubleClick += new System.EventHandler(this.listBoxStream_DoubleClick);
            this.listBoxStream.SelectedIndexChanged += new System.EventHandler(this.listBoxStream_SelectedIndexChanged);
            // 
            // dataGridClassState
            // 
            this.dataGridClassState.BackgroundColor = System.Drawing.SystemColors.ControlDarkDark;
            this.dataGridClassState.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            resources.ApplyResources(this.dataGridClassState, "dataGridClassState");
            this.dataGridClassState.Name = "dataGridClassState";
            this.dataGridClassState.RowTemplate.Height = 23;
            this.dataGridClassState.SelectionChanged += new System.EventHandler(this.dataGridClassState_SelectionChanged);
            // 
            // player
            // 
            this.player.BackColor = System.Drawing.SystemColors.ControlDarkDark;
            this.player.Controls.Add(this.lbMsg);
            resources.ApplyResources(this.player, "player");
            this.player.Name = "player";
            // 
            // lbMsg
            // 
            resources.ApplyResources(this.lbMsg, "lbMsg");
            this.lbMsg.BackColor = System.Drawing.SystemColors.ControlDarkDark;
            this.lbMsg.ForeColor = System.Drawing.SystemColors.ControlLightLight;
            this.lbMsg.Name = "lbMsg";
            // 
            // FrmMain
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.splitContainer1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.Name = "FrmMain";
            this.Load += new System.EventHandler(this.Form1_Load);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel1.PerformLayout();
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridClassState)).EndInit();
            this.player.ResumeLayout(false);
            this.player.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

    }
}
