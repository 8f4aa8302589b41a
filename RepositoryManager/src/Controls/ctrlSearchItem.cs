/*
 * Shows a clickable title with an arrow and expands or collapses the control it hosts underneath.
 * Expand adds the hosted control in the second table row and grows the item to header height plus
 * control height plus 5, for example 20 + 100 + 5 = 125; Collapse removes it and restores the
 * header height. A click toggles between the two through m_bClick, and hovering bolds and colours
 * the title.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;

namespace RepositoryManager.Controls
{
    public partial class ctrlSearchItem : UserControl
    {

        public string ItemText;
        public object ItemValue;
        public UserControl Control;
        LinkLabel m_link;
        /// <summary>
        /// True while expanded; decides what a click does and whether hover changes the font.
        /// </summary>
        bool m_bClick;
        /// <summary>
        /// Collapsed height, set once in Init and used by both Expand and Collapse.
        /// </summary>
        int m_iHeight;
        System.Drawing.Image m_imgLeft;
        System.Drawing.Image m_imgRight;

        public ctrlSearchItem(string strText, object objValue, UserControl control)
        {
            InitializeComponent();
            this.ItemText = strText;
            this.ItemValue = objValue;
            this.Control = control;
            m_link = new LinkLabel();
            this.ItemText = strText;
            Init();
        }

        private void Init()
        {
            m_imgLeft = RepositoryManager.Properties.Resources.Arrow_Left;
            m_imgRight = RepositoryManager.Properties.Resources.Arrow_Right;

            Font font = new Font("Arial", 10.0f, FontStyle.Regular);
            m_link.Font = font;
            
            // The leading spaces put the text past the arrow image, which is also aligned
            // middle-left.
            m_link.Text = "   "+ItemText;
            m_link.Dock = DockStyle.Fill;
            m_link.TextAlign = ContentAlignment.MiddleLeft;
            m_link.Image = m_imgRight;
            m_link.ImageAlign = ContentAlignment.MiddleLeft;
            m_link.LinkVisited = false;
            m_link.LinkBehavior = LinkBehavior.NeverUnderline;
            
            tablePanel.Controls.Add(m_link);
            m_link.Click += m_label_Click;
            m_link.MouseMove += m_label_MouseMove;
            m_link.MouseLeave += m_label_MouseLeave;
            m_link.LinkColor = Color.Black;
            m_bClick = false;
            if (this.Control != null)
            {
                this.Control.Dock = DockStyle.Fill;
            }
            // Set before being saved, so the header height is 20 whatever the designer size was.
            this.Height = 20;
            m_iHeight = this.Height;
        }

        void m_label_MouseMove(object sender, MouseEventArgs e)
        {
            // When collapsed, hover turns the title bold; when expanded it is already bold from
            // Expand, so only the colour changes.
            if(!m_bClick)
            {
                m_link.Font = new Font(m_link.Font.FontFamily, m_link.Font.Size, FontStyle.Bold);
                m_link.LinkColor = Color.Blue;
                m_link.Cursor = Cursors.Hand;
            }
            else
            {
                m_link.LinkColor = Color.Blue;
            }

        }
        void m_label_MouseLeave(object sender, EventArgs e)
        {
            // Bold is undone only when collapsed, so an expanded header stays bold after the
            // pointer leaves.
            if (!m_bClick)
            {
                m_link.Font = new Font(m_link.Font.FontFamily, m_link.Font.Size, FontStyle.Regular);
                m_link.LinkColor = Color.Black;
            }
            else
            {
                m_link.LinkColor = Color.Black;
            }
        }
        private void m_label_Click(object sender, EventArgs e)
        {
            if (!m_bClick)
            {
                Expand();
            }
            else
            {
                Collapse();
            }
        }

        /// <summary>
        /// Called directly by ctrlSearch to open the first header; with a null Control only the
        /// state and arrow change.
        /// </summary>
        public void Expand()
        {
            m_bClick = true;
            m_link.Image = m_imgLeft;
            
            if (this.Control != null)
            {
                this.tablePanel.Controls.Add(Control, 0, 1);
                // The extra 5 pixels sit below the hosted control.
                this.Height = m_iHeight + Control.Height + 5;
                this.tablePanel.BackColor = Color.WhiteSmoke;
                m_link.Font = new Font(m_link.Font.FontFamily, m_link.Font.Size, FontStyle.Bold);
                m_link.ForeColor = Color.Black;
            }
        }
        /// <summary>
        /// Reverses Expand; with a null Control only the state and arrow change.
        /// </summary>
        public void Collapse()
        {
            m_bClick = false;
            m_link.Image = m_imgRight;
            if (this.Control != null)
            {
                this.tablePanel.Controls.Remove(Control);
                this.Height = m_iHeight;
                this.tablePanel.BackColor = Color.Gainsboro;
                m_link.Font = new Font(m_link.Font.FontFamily, m_link.Font.Size, FontStyle.Regular);
            }
        }
    }
}
