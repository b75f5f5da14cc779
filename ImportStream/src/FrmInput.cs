/*
 * Dialog asking for a stream name, which GetValue returns with surrounding whitespace removed.
 */
using System;
using System.Windows.Forms;

namespace ImportStream
{
    public partial class FrmInput : Form
    {
        public FrmInput()
        {
            InitializeComponent();
        }

        //输入的流名称
        public string GetValue()
        {
            return txtStream.Text.Trim();
        }
    }
}
