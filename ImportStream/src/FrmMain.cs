/*
 * Lets an operator assign live RTMP streams to classrooms, save that assignment to the database
 * and preview a stream inside the form. On load the server address comes from the config file and
 * a second running instance is turned away. Connect, refresh, filter toggle and save all rebuild
 * the view through InitControl: it checks the media-server admin login and opens the data service,
 * builds the classroom tree, builds the status grid, then queries publishing streams to fill the
 * list box, mark tree nodes and count streams per classroom. Left/right, up/down and input edit
 * the tree and list in memory until save writes them back. m_listStreams, m_bFillter,
 * m_strSelectStreamName and m_hConnInfo carry state between these handlers.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Text;
using System.Windows.Forms;
using Miredex.DataSvr;
using Miredex.Data;

using Miredex.Rtmp;
using System.Diagnostics;

namespace ImportStream
{
    public partial class FrmMain : Form
    {
        public FrmMain()
        {
            InitializeComponent();
        }

        private void Form1_Load(object sender, EventArgs e)
        {
            this.Text += " - Ver 1.110913.1";

            // The saved address is shown for editing; InitDatabase writes it back before
            // connecting.
            txtServer.Text =GetAppConfig("fmsIP");

            // More than one process with this name means another copy is already running, so this
            // form hides itself, tells the user and closes.
            Process[] pros = Process.GetProcessesByName("ImportStream");
            if (pros.Length >1)
            {
                this.Visible = false; 
                MessageBox.Show(Properties.Resources.useing, Properties.Resources.tips, MessageBoxButtons.OK, MessageBoxIcon.Information);
                this.Close();
            }
        }

        /// <summary>
        /// Returns true only when both the admin login to the media server and the data service
        /// open succeed; each failure shows its own message and returns false.
        /// </summary>
        private bool InitDatabase()
        {
            ///更新
            SetAppConfig("fmsIP", txtServer.Text.Trim());
              
            // ConnectFMSAdmin reads fmsIP from the config file, so the SetAppConfig call above
            // must run first or the probe would use the old address.
            IntPtr hConnInfo = ConnectFMSAdmin();
            if (hConnInfo == IntPtr.Zero)
            {
                MessageEx.ShowInfo(Properties.Resources.fmsFailed);
                return false;
            }
            // The admin handle only proves the server is reachable and is released at once;
            // InitListStream opens its own.
            RtmpSDK.RtmpSDK_ReleaseConnInfo(hConnInfo);
            //连接数据库

            if (!m_dataSvr.Open(txtServer.Text, DataSvr.DATASVR_WEB))
            {
                MessageEx.ShowInfo(Properties.Resources.databaseFailed);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Rebuilds the whole view, and any exception from the steps is shown as a warning instead
        /// of escaping the event handler.
        /// </summary>
        private void InitControl()
        {
            //连接数据库
            try
            {
                if (!InitDatabase())
                    return;

                // Order matters: InitListStream searches the tree nodes and increments the grid's
                // fifth column, so both must already be rebuilt.
                InitTreeClass();
                InitDataGrid();
                InitListStream();
                treeViewClass.ExpandAll();
            }
            catch (Exception ex)
            {
                MessageEx.ShowWarning(ex.Message);
            }

        }
       
        //构造教室树
        public bool InitTreeClass()
        {
            TreeNode tn;
            treeViewClass.Nodes.Clear();
            // Only classrooms with state 1 are loaded. Each becomes a top-level node whose text is
            // building name followed by room name, with the classroom ID kept in the tag.
            string strQuery = "select ClassRoomID, BuildName,ClassRoomName  from tClassRoom as a join tBuild as b on a.BuildID = b.BuildID where a.state = 1 order by BuildName desc, ClassroomName ";

            DataTable dt=null;
            //枚举所有教室数据
            m_dataSvr.Fill(strQuery, ref dt);
            foreach (DataRow row in dt.Rows)
            {
                //枚举出来的教室的索引。
                tn = CreateTreeNode(TreeLevel.ClassRoom, row[0].ToString(), row[1].ToString() + row[2].ToString(), TreeImgIndex.ImgDisable, TreeImgIndex.ImgSelected);
                treeViewClass.Nodes.Add(tn);
            }


            //枚举时填充树结点。
            foreach (TreeNode nodeClass in treeViewClass.Nodes)
            {
                // Each classroom's five equipment columns become its stream child nodes, in column
                // order.
                string strClassID=((TreeTag)nodeClass.Tag).strClassID;
                strQuery = string.Format("select  Equipment1,Equipment2,Equipment3,Equipment4,Equipment5 from tClassRoom where ClassRoomID = '{0}'", EscapeSql(strClassID));
                m_dataSvr.Fill(strQuery, ref dt);
                foreach (DataRow row in dt.Rows)
                {
                    for (int i = 0; i < 5; i++)
                    {
                        string name = row[i].ToString();
                        // A DBNull column yields an empty string, and the literal text "null" is
                        // skipped too, so only real stream names become children. The child's tag
                        // stores the column index, not a classroom ID.
                        if ((name != null) &&(name!="null")&&(name.Length != 0))
                        {
                            tn = CreateTreeNode(TreeLevel.Stream, i.ToString(), name, TreeImgIndex.ImgDisable, TreeImgIndex.ImgSelected);
                            nodeClass.Nodes.Add(tn);
                        }
                    }
                }
            }
            return true;
        }

        private bool InitDataGrid()
        {
            // Column headers come from localized resources. The fifth column starts as the
            // constant '0' and serves as the per-classroom count of publishing streams that
            // InitListStream increments.
            string strQuery = "select  classroomid as ID,  b.buildName as '" + Properties.Resources.building + "' , ClassRoomName as '" + Properties.Resources.classroom + "', EquipmentCount as '"+Properties.Resources.prep+"' , '0' as '" + Properties.Resources.publish+ "'   from tClassRoom as a join tBuild as b on a.buildID = b.buildID where a.state = 1";

            DataTable dt = new DataTable();
            dataGridClassState.DataSource = null;
            // The grid stays unbound when the query returns no rows.
            if (m_dataSvr.Fill(strQuery, ref dt)>0)
            {
                dataGridClassState.DataSource = dt;
            }
            
            dataGridClassState.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            dataGridClassState.AutoResizeColumns(DataGridViewAutoSizeColumnsMode.AllCells);
            dataGridClassState.ReadOnly = true;
            return true;
        }

        private IntPtr ConnectFMSAdmin()
        {
            string FMSIP = GetAppConfig("fmsIP");
            string Port = GetAppConfig("fmsPort");
            string appName = "teach_app";
            string admin = GetAppConfig("fmsAdmin");
            string password = GetAppConfig("fmsPswd");
            
            string s = string.Format("rtmp://{0}:{1}/{2}/", FMSIP, Port, appName);
            IntPtr hConnInfo = RtmpSDK.RtmpSDK_CreateConnInfo();
            if (RtmpSDK.RtmpSDK_ConnectAdmin(hConnInfo, s, admin, password) == 0)
    		{
    			RtmpSDK.RtmpSDK_ReleaseConnInfo(hConnInfo);
    			hConnInfo = IntPtr.Zero;
    		}
            return hConnInfo;
        }

        /// <summary>
        /// Clears the list box and the live-stream list first, so a failed admin login returns
        /// false and leaves both empty.
        /// </summary>
        public bool InitListStream()
        {
            listBoxStream.Items.Clear();
            m_listStreams.Clear();

            string[] sArg0 = { AdminService.GET_LIVE_STREAMS, "teach_app" };
            StringBuilder stream0 = new StringBuilder(4096);
            IntPtr hConnInfo = ConnectFMSAdmin();
            if (hConnInfo == IntPtr.Zero) 
            {
                return false;
            }
            // The reply is written into a 4096-character buffer and read back as text holding
            // entries of the form index=name, each ending in a comma.
            RtmpSDK.RtmpSDK_CallTwoway(hConnInfo, sArg0, sArg0.Length, stream0, stream0.Capacity);

            //列流
            string strStreams = stream0.ToString();
            string aStreamName;
            // The index counts stream entries; the loop ends at the first index GetStreamName
            // cannot find.
            for(int i=0; i<strStreams.Length; ++i )
            {
                if (!GetStreamName(strStreams, out aStreamName, i))
                    break;

                // A second admin call per stream fetches its statistics, reusing the same
                // connection handle.
                string[] sArg = { AdminService.GET_LIVE_STREAMSTATS, "teach_app", aStreamName };
                StringBuilder stream = new StringBuilder(4096);
                RtmpSDK.RtmpSDK_CallTwoway(hConnInfo, sArg, sArg.Length, stream, stream.Capacity);
                string strOut = stream.ToString();

                //选出在线教室老师端
                if (strOut.IndexOf("type=publishing") > 0)
                {
                    //加入全部设备列表
                    m_listStreams.Add(aStreamName);

                    //在线视频树上已得到选中,有选中标记
                    bool  bFound = false;
                    string strClassID="";
                    foreach (TreeNode tnclass in treeViewClass.Nodes)
                    {
                        strClassID = ((TreeTag)tnclass.Tag).strClassID;
                        foreach (TreeNode tnstream in tnclass.Nodes)
                        {
                            if (tnstream.Text == aStreamName)
                            {
                                bFound = true;
                                //刷新择选计数器
                                for (int iRow = 0; iRow < dataGridClassState.Rows.Count; iRow++)
                                {                                    
                                    // Skips the grid's new-row placeholder, whose cells hold no
                                    // value, before comparing the classroom ID in column 0.
                                    if (!dataGridClassState.Rows[iRow].IsNewRow && dataGridClassState.Rows[iRow].Cells[0].Value.ToString() == strClassID)
                                    {
                                        // Column 4 holds the publishing count. It starts as "0"
                                        // and goes up by one for each live stream assigned to that
                                        // classroom.
                                        int nPublished = Convert.ToInt32(dataGridClassState.Rows[iRow].Cells[4].Value.ToString());
                                        nPublished++;
                                        dataGridClassState.Rows[iRow].Cells[4].Value = nPublished;
                                    }
                                }
                                // Both the stream node and its classroom node get the online
                                // image.
                                tnstream.ImageIndex = (int)TreeImgIndex.ImgOn;
                                tnclass.ImageIndex = (int)TreeImgIndex.ImgOn;
                            }
                        }
                    }
                    //判断是否未被选中
                    if(!bFound|| !m_bFillter)
                    {
                        // With filtering on, only live streams not already assigned to any
                        // classroom are listed; with it off, every live stream is listed.
                        listBoxStream.Items.Add(aStreamName);        
                    }
                }
            }

            // The admin handle from ConnectFMSAdmin is released once all statistics calls are
            // done.
            RtmpSDK.RtmpSDK_ReleaseConnInfo(hConnInfo);
            return true;
        }

        /// <summary>
        /// TreeTag is filled field by field and stored on the node. strClassID holds the classroom
        /// ID on classroom nodes and a slot number on stream nodes.
        /// </summary>
        private TreeNode CreateTreeNode(TreeLevel nTreeLevel, string strClassID,string strNodeText, TreeImgIndex imgNormal, TreeImgIndex imgSelect)
        {
            TreeNode tn = new TreeNode();
            TreeTag tag;
            tag.level = nTreeLevel;
            tag.strClassID = strClassID;
            tn.Tag = tag;
            tn.Text = strNodeText;
            tn.ImageIndex = (int)imgNormal;
            tn.SelectedImageIndex = (int)imgSelect;
            return tn;
        }

        /// <summary>
        /// Finds "nIndex=" and takes the text up to the next comma, then strips the prefix.
        /// Example: source "0=camA,1=camB," with index 1 finds "1=" at 7 and the comma at 13,
        /// giving "1=camB" and then "camB". Returns false with an empty name when the prefix or a
        /// following comma is missing.
        /// </summary>
        private bool GetStreamName(string strSrc, out string strStreamName, int nIndex)
        {
            strStreamName = "";
            string strSub = string.Format("{0}=",nIndex);

            int nStart = strSrc.IndexOf(strSub);
            if (nStart < 0)
            {
                return false;
            }
            int nEnd = strSrc.IndexOf(",", nStart);
            if (nEnd <= nStart)
            {
                return false;
            }
            strStreamName = strSrc.Substring(nStart, nEnd - nStart);
            strStreamName = strStreamName.Remove(0, nIndex.ToString().Length+1);
            return true;
        }

        /// <summary>
        /// Moves the selected stream node out of its classroom and into the list box, adding it
        /// there only if the same text is not already listed; classroom nodes are ignored.
        /// </summary>
        public void OnRigth()
        {
            if (treeViewClass.SelectedNode == null)
                return;
            if (treeViewClass.SelectedNode.Tag == null)
                return;

            treeViewClass.Focus();
            TreeTag Tag = (TreeTag)treeViewClass.SelectedNode.Tag;

            //选中的不是流节点。
            if (Tag.level != TreeLevel.Stream)
            {
                return;
            }

            //加入右侧选中列表列表
            int i = 0;
            // A linear scan for an equal item; reaching the end means no duplicate was found.
            for (i = 0; i < listBoxStream.Items.Count; i++)
            {
                if (listBoxStream.Items[i].ToString() == treeViewClass.SelectedNode.Text)
                    break;
            }
            if (i == listBoxStream.Items.Count)
                listBoxStream.Items.Add(treeViewClass.SelectedNode.Text);
            
            //从树中删除
            treeViewClass.SelectedNode.Remove();
            treeViewClass.SelectedNode.Expand();
        }
        /// <summary>
        /// Adds the list box's selected stream under the selected classroom, or under the selected
        /// stream's parent classroom.
        /// </summary>
        public void OnLeft()
        {
            treeViewClass.Focus();
            if (listBoxStream.SelectedItem == null)
                return;

            if (treeViewClass.SelectedNode == null)
                return;

            if (treeViewClass.SelectedNode.Tag == null)
                return;

            TreeTag Tag = (TreeTag)treeViewClass.SelectedNode.Tag;
            TreeNode node= treeViewClass.SelectedNode;

            if (Tag.level == TreeLevel.ClassRoom)
            {
                node= treeViewClass.SelectedNode;
            }
            else if (Tag.level == TreeLevel.Stream)
            {
                node= treeViewClass.SelectedNode.Parent;
            }

            // A classroom holds at most five streams because the table has five equipment columns;
            // the limit message is formatted with that number.
            if (node.Nodes.Count >= 5)
            {
                string info = string.Format(Properties.Resources.limit, 5);
                MessageEx.ShowInfo(info);
                return;
            }
            string strStreamName = listBoxStream.SelectedItem.ToString();
            TreeImgIndex  imgIndex = TreeImgIndex.ImgOff;
            int j;
            for (j = 0; j < m_listStreams.Count; j++)
            {
                if (m_listStreams[j] == strStreamName)
                {
                    break;
                }
            }
            // The new node shows the online image only if the stream was publishing at the last
            // refresh; otherwise it shows the disabled image.
            if (j == m_listStreams.Count)
                imgIndex = TreeImgIndex.ImgDisable;
            else
                imgIndex = TreeImgIndex.ImgOn;

            // The tag's slot value is always "0" here; OnSave relies on node order, not on this
            // value.
            TreeNode ItemNode = CreateTreeNode(TreeLevel.Stream, "0", strStreamName, imgIndex, TreeImgIndex.ImgSelected);
            node.Nodes.Add(ItemNode);

            //根据筛选模式删除右侧选中列表的流
            if (m_bFillter)
                listBoxStream.Items.Remove(listBoxStream.SelectedItem);

            node.Expand();
        }

        /// <summary>
        /// Writes every classroom row, not only changed ones, so removed streams are cleared in the
        /// database too.
        /// </summary>
        public bool OnSave()
        {
            //循环遍历树，组织教室设备信息
            foreach (TreeNode nodeClass in treeViewClass.Nodes)
            {
                string strClassID = ((TreeTag)nodeClass.Tag).strClassID;
                string[] arrStream = new string[5];
                int nCount=0;
                foreach (TreeNode nodeStream in nodeClass.Nodes)
                {
                    // Only the first five children are saved, matching the five equipment columns.
                    if (nCount >= 5)
                    {
                        break;
                    }
                    else
                    {
                        arrStream[nCount] = nodeStream.Text;
                        nCount++;
                    }
                }
                // Unused slots stay null, and EscapeSql keeps null, so string.Format writes them
                // as empty strings. Example: three streams give Equipment4='', Equipment5='' and
                // EquipmentCount=3.
                string strQuery = string.Format("update tClassRoom set Equipment1='{1}',Equipment2='{2}',Equipment3='{3}',Equipment4='{4}',Equipment5='{5}',EquipmentCount={6}  from tClassRoom where ClassRoomID = '{0}'", EscapeSql(strClassID), EscapeSql(arrStream[0]), EscapeSql(arrStream[1]), EscapeSql(arrStream[2]), EscapeSql(arrStream[3]), EscapeSql(arrStream[4]), nCount);
                m_dataSvr.ExecuteNonQuery(strQuery);
            }
            return true;
        }

        /// <summary>
        /// Doubles each single quote so a value can sit inside a quoted SQL literal, e.g. O'Neil
        /// becomes O''Neil; null is returned unchanged.
        /// </summary>
        private static string EscapeSql(string strValue)
        {
            return strValue == null ? null : strValue.Replace("'", "''");
        }

        private void lbTest_Click(object sender, EventArgs e)
        {
            OnTest();
        }
        
        private void OnTest()
        {
        }
         
        private void btnToLeft_Click(object sender, EventArgs e)
        {
            OnLeft();            
        }
        private void btnToRight_Click(object sender, EventArgs e)
        {
            OnRigth();
        }
        private void listBoxStream_DoubleClick(object sender, EventArgs e)
        {
            OnLeft();
        }
        private void treeViewClass_DoubleClick(object sender, EventArgs e)
        {
            OnRigth();
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            // The view is reloaded from the database after writing, so tree, grid and list show
            // the stored state.
            OnSave();
            InitControl();
        }

        /// <summary>
        /// Expands the tree node of the classroom in the selected grid row and collapses every
        /// other classroom.
        /// </summary>
        private void dataGridClassState_SelectionChanged(object sender, EventArgs e)
        {
            if (dataGridClassState.SelectedRows.Count <= 0)
                return;
            if (dataGridClassState.SelectedRows[0].Cells.Count <= 0)
                return;
            if (dataGridClassState.SelectedRows[0].Cells[0].Value == null)
                return;
            
            string strClassID = dataGridClassState.SelectedRows[0].Cells[0].Value.ToString();
            //折叠所有或者选中的结点
            foreach (TreeNode node in treeViewClass.Nodes)
            {
                TreeTag tag = (TreeTag)node.Tag;
                if (tag.strClassID == strClassID)
                {
                    node.Expand();
                }
                else
                {
                    node.Collapse();
                }
            }        
        }

        private void label2_DoubleClick(object sender, EventArgs e)
        {
            
        }

        private void label2_Click(object sender, EventArgs e)
        {
            
        }

        /// <summary>
        /// Remembers the chosen list stream as the one PlayStart will play; tree clicks overwrite
        /// the same field, so the last selection wins.
        /// </summary>
        private void listBoxStream_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (listBoxStream.SelectedItem != null)
            {
                m_strSelectStreamName = listBoxStream.SelectedItem.ToString().Trim(); 
            }
        }
        private void treeViewClass_AfterSelect(object sender, TreeViewEventArgs e)
        {
            if (treeViewClass.SelectedNode == null)
                return;

            // A stream node sets the stream to play; a classroom node moves the grid's current
            // cell to that classroom's row.
            TreeTag tag = (TreeTag)treeViewClass.SelectedNode.Tag;
            if (tag.level == TreeLevel.Stream)
            {
                m_strSelectStreamName = treeViewClass.SelectedNode.Text.Trim();
            }

            else
            {
                //选中datGride对应的行
                for (int i = 0; i < dataGridClassState.Rows.Count; i++)
                {
                    // The scan stops at the first row without an ID value.
                    if (null == dataGridClassState.Rows[i])
                    {
                        return;
                    }
                    if (dataGridClassState.Rows[i].Cells.Count <= 0)
                        return;
                    if (dataGridClassState.Rows[i].Cells[0].Value == null)
                        return;
                
                    if (dataGridClassState.Rows[i].Cells[0].Value.ToString() == tag.strClassID)
                    {
                        dataGridClassState.CurrentCell = dataGridClassState.Rows[i].Cells[0];
                    }
                }//end for
            }
        }

        private void checkBoxStream_CheckedChanged(object sender, EventArgs e)
        {
            //筛选设置
            m_bFillter = !m_bFillter;
            InitControl();
        }

        private void btnFresh_Click(object sender, EventArgs e)
        {
            InitControl();
        }

        private void btnUp_Click(object sender, EventArgs e)
        {
            OnUp();
        }
        /// <summary>
        /// Moves the selected stream one place up within its classroom. Example: a node at index 2
        /// is removed, reinserted at 1 and selected again. Index 0 or a classroom node does
        /// nothing.
        /// </summary>
        private void OnUp()
        {
            if (treeViewClass.SelectedNode == null)
                return;
            if (treeViewClass.SelectedNode.Tag == null)
                return;

            treeViewClass.Focus();
            TreeTag Tag = (TreeTag)treeViewClass.SelectedNode.Tag;

            //选中的不是流节点。
            if (Tag.level != TreeLevel.Stream)
            {
                return;
            }

            int nIndex = treeViewClass.SelectedNode.Index;
            if (nIndex <= 0)
                return;

            TreeNode node = treeViewClass.SelectedNode;
            TreeNode parent = treeViewClass.SelectedNode.Parent;
            parent.Nodes.RemoveAt(nIndex);
            parent.Nodes.Insert(nIndex - 1, node);
            treeViewClass.SelectedNode = parent.Nodes[nIndex - 1];
            treeViewClass.SelectedNode.Expand();
            
        }

        private void btnDown_Click(object sender, EventArgs e)
        {
            OnDown();
        }
        /// <summary>
        /// Moves the selected stream one place down within its classroom; the last child or a
        /// classroom node does nothing.
        /// </summary>
        private void OnDown()
        {
            if (treeViewClass.SelectedNode == null)
                return;

            if (treeViewClass.SelectedNode.Tag == null)
                return;

            treeViewClass.Focus();
            TreeTag Tag = (TreeTag)treeViewClass.SelectedNode.Tag;

            //选中的不是流节点。
            if (Tag.level != TreeLevel.Stream)
            {
                return;
            }

            TreeNode node = treeViewClass.SelectedNode;
            TreeNode parent = treeViewClass.SelectedNode.Parent;
            int nIndex = treeViewClass.SelectedNode.Index;
            if (nIndex == parent.Nodes.Count - 1)
                return;

            parent.Nodes.RemoveAt(nIndex);
            parent.Nodes.Insert(nIndex + 1, node);
            treeViewClass.SelectedNode = parent.Nodes[nIndex + 1];
            treeViewClass.SelectedNode.Expand();
        }

        private void btnPlay_Click(object sender, EventArgs e)
        {
            // The button's text is the play state: "播放" starts playback and "停止" stops it.
            if (btnPlay.Text == "播放")
            {
                btnPlay.Text = "停止";
                 PlayStart();
            }   
            else if(btnPlay.Text == "停止")
            {
                btnPlay.Text = "播放";
                 PlayStop();
            }

            //不闪动会死机
            lbMsg.Visible = false;
            lbMsg.Visible = true;

        }

        /// <summary>
        /// Plays m_strSelectStreamName into the player panel. The connection is created once, with
        /// an empty user name and password and no port in the URL, and kept in m_hConnInfo for
        /// later plays.
        /// </summary>
        private void PlayStart()
        {
            try
            {
                if (m_hConnInfo == IntPtr.Zero)
                {
                    string strIP = GetAppConfig("fmsIP");
                    string strApp = "teach_app";
                    string s = string.Format("rtmp://{0}/{1}/", strIP, strApp);

                    m_hConnInfo = PlaySDK_Ex.PlaySDK_Connect(s, "", "", player.Handle);
                    if (m_hConnInfo == IntPtr.Zero)
                    {
                        MessageEx.ShowInfo(Properties.Resources.fmsFailed);
                        // On any failure the button text is set back so the next click tries to
                        // start again.
                        btnPlay.Text = "播放";
                        return;
                    }
                }
                // Size and audio are set on every start, before Play, with fixed values 1024 by
                // 768 and audio flag 1.
                PlaySDK_Ex.PlaySDK_SetImageSize(m_hConnInfo, 1024, 768);

                PlaySDK_Ex.PlaySDK_SetAudio(m_hConnInfo, 1);

                if (PlaySDK_Ex.PlaySDK_Play(m_hConnInfo, m_strSelectStreamName) == 0)
                {
                    MessageEx.ShowInfo(PlaySDK_Ex.PlaySDK_GetLastError());
                    btnPlay.Text = "播放";
                    return;
                }
 

                player.Visible = true;
                lbMsg.Text = m_strSelectStreamName;
            }
            catch (Exception ex)
            {
                MessageEx.ShowInfo(ex.Message);
            }
        }
        /// <summary>
        /// Clears the caption and hides the panel before stopping; the connection handle stays open
        /// for the next PlayStart.
        /// </summary>
        private void PlayStop()
        {
            try
            {
                lbMsg.Text = "";
                player.Visible = false;
                PlaySDK_Ex.PlaySDK_Stop(m_hConnInfo);
            }
            catch (Exception ex)
            {
                MessageEx.ShowInfo(ex.Message);
            }
        }

        /// <summary>
        /// Click also records the stream name because clicking an already selected node does not
        /// raise AfterSelect.
        /// </summary>
        private void treeViewClass_Click(object sender, EventArgs e)
        {
            if (treeViewClass.SelectedNode == null)
                return;
            if (((TreeTag)treeViewClass.SelectedNode.Tag).level == TreeLevel.Stream)
            {
                m_strSelectStreamName = treeViewClass.SelectedNode.Text.Trim();
            }
        }

        /// <summary>
        /// Edits the value of an existing appSettings key in ImportStream.exe.config, read and
        /// written relative to the working directory. A missing key returns false and nothing is
        /// saved.
        /// </summary>
        private bool SetAppConfig(string strKey, string strValue)
        {
            System.Xml.XmlDocument XmlDoc = new System.Xml.XmlDocument();
            // Clearing the resolver stops XmlDocument from fetching external resources while
            // loading.
            XmlDoc.XmlResolver = null;
            XmlDoc.Load("ImportStream.exe.config");
            System.Xml.XmlNode node = XmlDoc.SelectSingleNode("configuration/appSettings/add[@key='" + strKey + "']");
            if (node == null)
                return false;

            node.Attributes["value"].InnerText = strValue.Trim();
            XmlDoc.Save("ImportStream.exe.config");
            return true;
        }
        /// <summary>
        /// Reads an appSettings value from the same file, trimmed; a missing key gives an empty
        /// string.
        /// </summary>
        private string GetAppConfig(string strKey)
        {
            System.Xml.XmlDocument XmlDoc = new System.Xml.XmlDocument();
            XmlDoc.XmlResolver = null;
            XmlDoc.Load("ImportStream.exe.config");
            System.Xml.XmlNode node = XmlDoc.SelectSingleNode("configuration/appSettings/add[@key='" + strKey + "']");
            if (node == null)
                return "";
            return node.Attributes["value"].InnerText.Trim();
        }

        private void btnConn_Click(object sender, EventArgs e)
        {
            InitControl();
        }

        /// <summary>
        /// Adds a typed stream name to the list box unless it is empty or already listed; a
        /// duplicate shows a message and is not added.
        /// </summary>
        private void btnInput_Click(object sender, EventArgs e)
        {
            FrmInput frm = new FrmInput();
            if (DialogResult.OK == frm.ShowDialog())
            {
                string strStreamName = frm.GetValue();
                if (strStreamName.Length > 0)
                {
                    int i = 0;
                    for (i = 0; i < listBoxStream.Items.Count; i++)
                    {
                        if (listBoxStream.Items[i].ToString() == strStreamName)
                        {
                            MessageEx.ShowInfo(Properties.Resources.streamExist);
                            break;
                        }
                    }
                    if (i == listBoxStream.Items.Count)
                        listBoxStream.Items.Add(frm.GetValue());
                }
            }
        }
     
    }
}
