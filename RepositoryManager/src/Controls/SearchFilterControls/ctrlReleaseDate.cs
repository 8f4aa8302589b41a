/*
 * Edits a release-date filter with Exact Date, Prior to or Most Recent, plus a date picker that is
 * disabled for Most Recent. Each radio handler copies its button's state into the matching
 * ReleaseDate flag and raises FilterChanged when its button becomes checked; date changes store
 * only the date part. The constructor keeps the designer's radio choice and puts today in the
 * picker, so the filter's own values reach the controls only through SetSearch.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using RepositoryManager.Utilities.Filters;

namespace RepositoryManager.Controls.SearchFilterControls
{
    public class ctrlReleaseDate : ctrlSeachFilterbase
    {
        private ReleaseDate m_releaseDate;
        private bool m_bDoEvent;

        private System.ComponentModel.IContainer components = null;
        private DateTimePicker dtReleaseDate;
        private RadioButton rbtPriorTo;
        private RadioButton rbtMostRecent;
        private RadioButton rbtExactDate;

        public ctrlReleaseDate(SearchFilterBase filter)
        {
            InitializeComponent();

            if (filter != null)
            {
                m_searchFilterBase = filter;
                // The cast throws InvalidCastException for any other SearchFilterBase type.
                m_releaseDate = (ReleaseDate)m_searchFilterBase;
            }
            else
            {
                m_releaseDate = new ReleaseDate();
                m_searchFilterBase = m_releaseDate;
            }

            // Today is both the initial value and the latest date the picker allows.
            dtReleaseDate.Value = DateTime.Now.Date;
            dtReleaseDate.MaxDate = DateTime.Now.Date;
            m_bDoEvent = true;
        }

        private void rbtExactDate_CheckedChanged(object sender, EventArgs e)
        {
            if (m_bDoEvent)
            {
                // Each flag is written on both check and uncheck, so ExactDate, PriorTo and
                // MostRecent follow their buttons. Only the newly checked button raises
                // FilterChanged.
                m_releaseDate.ExactDate = rbtExactDate.Checked;
                if (rbtExactDate.Checked)
                {
                    FilterChanged();
                    dtReleaseDate.Enabled = true;
                }
            }
        }

        private void rbtPriorTo_CheckedChanged(object sender, EventArgs e)
        {
            if (m_bDoEvent)
            {
                m_releaseDate.PriorTo = rbtPriorTo.Checked;
                if (rbtPriorTo.Checked)
                {
                    FilterChanged();
                    dtReleaseDate.Enabled = true;
                }
            }
        }

        private void rbtMostRecent_CheckedChanged(object sender, EventArgs e)
        {
            if (m_bDoEvent)
            {
                m_releaseDate.MostRecent = rbtMostRecent.Checked;
                if (rbtMostRecent.Checked)
                {
                    FilterChanged();
                    // Most Recent uses no date, so the picker is disabled.
                    dtReleaseDate.Enabled = false;
                }
            }
        }

        private void dtReleaseDate_ValueChanged(object sender, EventArgs e)
        {
            if (m_bDoEvent)
            {
                // Date drops the time of day, so a value picked at 14:30 is stored as midnight of
                // that day.
                m_releaseDate.ComponentReleaseDate = dtReleaseDate.Value.Date;
                FilterChanged();
            }
        }

        private void SetOptions()
        {
            m_bDoEvent = false;
            rbtPriorTo.Checked = m_releaseDate.PriorTo;
            rbtExactDate.Checked = m_releaseDate.ExactDate;
            rbtMostRecent.Checked = m_releaseDate.MostRecent;
            dtReleaseDate.Enabled = !m_releaseDate.MostRecent;
            // DateTimePicker throws ArgumentOutOfRangeException if ComponentReleaseDate lies
            // outside its MinDate or after MaxDate, which is today. The ValueChanged this raises
            // is ignored while the flag is off.
            dtReleaseDate.Value = m_releaseDate.ComponentReleaseDate;
            m_bDoEvent = true;
        }

        public void SetSearch(SearchFilterBase releaseDatesFilter)
        {
            if (releaseDatesFilter != null)
            {
                m_releaseDate = (ReleaseDate)releaseDatesFilter;
            }
            else
            {
                m_releaseDate = new ReleaseDate();
            }
            // Whichever branch ran, m_searchFilterBase and m_releaseDate end up as the same
            // object.
            m_searchFilterBase = m_releaseDate;
            SetOptions();
        }

        private void dtReleaseDate_DropDown(object sender, EventArgs e)
        {
            // Refreshing MaxDate each time the calendar opens lets a control left open past
            // midnight offer the new day.
            dtReleaseDate.MaxDate = DateTime.Now.Date;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Prior to starts checked, and its handler is attached afterwards, so this raises no
        /// event.
        /// </summary>
        private void InitializeComponent()
        {
            this.dtReleaseDate = new DateTimePicker();
            this.rbtPriorTo = new RadioButton();
            this.rbtMostRecent = new RadioButton();
            this.rbtExactDate = new RadioButton();
            this.SuspendLayout();
            // 
            // dtReleaseDate
            // 
            this.dtReleaseDate.CustomFormat = "MM/dd/yyyy";
            this.dtReleaseDate.Dock = DockStyle.Top;
            this.dtReleaseDate.Font = new Font("Arial", 10F);
            this.dtReleaseDate.Format = DateTimePickerFormat.Custom;
            this.dtReleaseDate.Location = new Point(0, 0);
            this.dtReleaseDate.MaxDate = new DateTime(9998, 6, 10, 0, 0, 0, 0);
            this.dtReleaseDate.MinDate = new DateTime(1900, 1, 1, 0, 0, 0, 0);
            this.dtReleaseDate.Name = "dtReleaseDate";
            this.dtReleaseDate.Size = new Size(188, 23);
            this.dtReleaseDate.TabIndex = 0;
            this.dtReleaseDate.Value = new DateTime(2009, 6, 10, 0, 0, 0, 0);
            this.dtReleaseDate.ValueChanged += new EventHandler(this.dtReleaseDate_ValueChanged);
            this.dtReleaseDate.DropDown += new EventHandler(this.dtReleaseDate_DropDown);
            // 
            // rbtPriorTo
            // 
            this.rbtPriorTo.AutoSize = true;
            this.rbtPriorTo.Checked = true;
            this.rbtPriorTo.Font = new Font("Arial", 10F);
            this.rbtPriorTo.Location = new Point(104, 24);
            this.rbtPriorTo.Name = "rbtPriorTo";
            this.rbtPriorTo.Size = new Size(72, 20);
            this.rbtPriorTo.TabIndex = 25;
            this.rbtPriorTo.TabStop = true;
            this.rbtPriorTo.Text = "Prior to";
            this.rbtPriorTo.UseVisualStyleBackColor = true;
            this.rbtPriorTo.CheckedChanged += new EventHandler(this.rbtPriorTo_CheckedChanged);
            // 
            // rbtMostRecent
            // 
            this.rbtMostRecent.AutoSize = true;
            this.rbtMostRecent.Font = new Font("Arial", 10F);
            this.rbtMostRecent.Location = new Point(3, 50);
            this.rbtMostRecent.Name = "rbtMostRecent";
            this.rbtMostRecent.Size = new Size(105, 20);
            this.rbtMostRecent.TabIndex = 24;
            this.rbtMostRecent.Text = "Most Recent";
            this.rbtMostRecent.UseVisualStyleBackColor = true;
            this.rbtMostRecent.CheckedChanged += new EventHandler(this.rbtMostRecent_CheckedChanged);
            // 
            // rbtExactDate
            // 
            this.rbtExactDate.AutoSize = true;
            this.rbtExactDate.Font = new Font("Arial", 10F);
            this.rbtExactDate.Location = new Point(3, 24);
            this.rbtExactDate.Name = "rbtExactDate";
            this.rbtExactDate.Size = new Size(94, 20);
            this.rbtExactDate.TabIndex = 23;
            this.rbtExactDate.Text = "Exact Date";
            this.rbtExactDate.UseVisualStyleBackColor = true;
            this.rbtExactDate.CheckedChanged += new EventHandler(this.rbtExactDate_CheckedChanged);
            // 
            // ctrlReleaseDate
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.rbtPriorTo);
            this.Controls.Add(this.rbtMostRecent);
            this.Controls.Add(this.rbtExactDate);
            this.Controls.Add(this.dtReleaseDate);
            this.Name = "ctrlReleaseDate";
            this.Size = new Size(188, 76);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
