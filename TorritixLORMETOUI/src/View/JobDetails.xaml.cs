/*
 * Shows job details. The confirmation button opens a modal dialog hosting
 * FileCertificateAcceptance with the job's certificate text. When the dialog returns, its result
 * is copied into Cancelled, Status and StatusText for the caller to read, and the window hosting
 * this control is closed.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Torritix.LORMETO.UI.ViewModel;
using JobManager.Interfaces;

namespace Torritix.LORMETO.UI.View
{
    /// <summary>
    /// Interaction logic for JobDetails.xaml
    /// </summary>
    public partial class JobDetails : UserControl
    {

        public JobDetailsViewModel JobDetailsVM = new JobDetailsViewModel();

        public JobStatusField Status;
        public String StatusText = String.Empty;
        /// <summary>
        /// Starts true, so a caller that reads it without the button having been used sees a
        /// cancelled result.
        /// </summary>
        public bool Cancelled = true;

        public JobDetails()
        {
            InitializeComponent();
            this.DataContext = JobDetailsVM;
        }

        private void Confirmation_Button_Click(object sender, RoutedEventArgs e)
        {
            // pop up warning dialog
            ControlLibrary.Controls.Dialog.DialogBox cityWindow = new ControlLibrary.Controls.Dialog.DialogBox();
            cityWindow.Title = "Certificate Warnings";
            cityWindow.EnableDoNotShowThisAgain = false;
            cityWindow.IconType = ControlLibrary.Controls.Dialog.IconType.Warning;
            cityWindow.ResizeMode = ResizeMode.NoResize;
            cityWindow.HorizontalContentAlignment = HorizontalAlignment.Stretch;
            cityWindow.VerticalContentAlignment = VerticalAlignment.Stretch;

            FileCertificateAcceptance EULAWidget = new FileCertificateAcceptance(this.JobDetailsVM.Job_ID);
            cityWindow.MainContent = EULAWidget;
            // CertData is filled before ShowDialog so the text is there when the dialog appears.
            EULAWidget.FCViewModel.CertData = this.JobDetailsVM.CertText;
            cityWindow.ShowDialog();

            this.Cancelled = EULAWidget.Cancelled;
            // When the dialog was cancelled, Status and StatusText keep their earlier values.
            if (this.Cancelled != true)
            {
                // Acceptance true gives Success; false, which Reject sets after deleting the job
                // files, gives Failed.
                if (EULAWidget.FCViewModel.Acceptance == true)
                {
                    this.StatusText = "Completed successfully after accepting file certificate warnings.";
                    this.Status = JobStatusField.Success;
                }
                else
                {
                    this.StatusText = "Failed processing job after rejecting file certificate warnings.";
                    this.Status = JobStatusField.Failed;
                }
            }
            // find parent
            Window parent = Window.GetWindow(this);
            // The host window closes whatever the dialog outcome was.
            if (parent != null)
                parent.Close();
        }
    }
}
