/*
 * A wizard step that asks whether to use a custom bundle script and, if so, whether it replaces or
 * is appended to the default one, storing the choice in an ExportData instance shared with the
 * caller. The constructor starts in the No state with the custom-script controls disabled and
 * shows the default script path. Every handler updates ExportData from the radio buttons and text
 * box and then calls EnableNextButton, so the wizard's Next button always reflects the current
 * choice.
 */
using System.Windows;
using System.Windows.Controls;
using System;
using System.Windows.Forms;
using DialogResult = System.Windows.Forms.DialogResult;

namespace Torritix.LORMETO.UI.Forms.Wizards.StepControls
{
   using RepositoryManager.Utilities;

   /// <summary>
   /// Interaction logic for ctrlExportBundleSelectCustomScript.xaml
   /// </summary>
   public partial class ctrlExportBundleSelectCustomScript
   {
      private IWizard m_parent;
      /// <summary>
      /// A single dialog instance is reused for every Browse click.
      /// </summary>
      private readonly OpenFileDialog _openFileDialog = new OpenFileDialog();
      private ExportData m_exportBundlesData;

      public ctrlExportBundleSelectCustomScript(IWizard parent, ref ExportData exportBundlesData)
      {
         InitializeComponent();
         // A null argument is replaced through the ref parameter, so the caller and this control
         // end up sharing the same ExportData.
         if (exportBundlesData == null)
         {
            exportBundlesData = new ExportData();
         }
         m_exportBundlesData = exportBundlesData;
         m_parent = parent;
         // Starting at No means EnableNextButton allows Next straight away.
         rdbtNo.IsChecked = true;
         EnableNextButton();
         groupBoxCustomScript.IsEnabled = false;
         buttonBrowse.IsEnabled = false;
         textBoxCustomScript.IsEnabled = false;
         textBoxDefaultScript.Text = LinuxIsoCreation.LinuxIsoCreator.DefaultBundleScriptPath;
         // Putting the caret at the end and scrolling keeps the tail of a long path visible.
         textBoxDefaultScript.SelectionStart = textBoxDefaultScript.Text.Length;
         textBoxDefaultScript.ScrollToEnd();
      }

      private void UserControl_Loaded(object sender, RoutedEventArgs e)
      {
         m_parent.SetTitle("Select custom Bundle Script");
         EnableNextButton();
      }

      private void buttonBrowse_Click(object sender, RoutedEventArgs e)
      {
         // OpenDialogBox returns null when the dialog is not confirmed with OK.
         textBoxCustomScript.Text = OpenDialogBox();
         // An empty script unchecks both mode buttons and stores null rather than an empty string.
         if (string.IsNullOrEmpty(m_exportBundlesData.CustomBundleScript))
         {
            rdbtReplaceScript.IsChecked = false;
            rdbtAppendScript.IsChecked = false;
            m_exportBundlesData.CustomBundleScript = null;
         }
         else
         {
            // If neither mode button is checked, the Append and Replace flags keep their previous
            // values.
            if (rdbtAppendScript.IsChecked == true)
            {
               m_exportBundlesData.AppendScript = true;
               m_exportBundlesData.ReplaceScript = false;
            }
            else if (rdbtReplaceScript.IsChecked == true)
            {
               m_exportBundlesData.AppendScript = false;
               m_exportBundlesData.ReplaceScript = true;
            }
            m_exportBundlesData.CustomBundleScript = textBoxCustomScript.Text.Trim();
            textBoxCustomScript.SelectionStart = textBoxCustomScript.Text.Length;
            textBoxCustomScript.ScrollToEnd();
         }
         EnableNextButton();
      }

      private void textBoxCustomScript_TextChanged(object sender, TextChangedEventArgs e)
      {
         // Trimming makes a whitespace-only entry count as empty, so "   " keeps Next disabled.
         m_exportBundlesData.CustomBundleScript = textBoxCustomScript.Text.Trim();
         EnableNextButton();
      }

      private void ScriptRbtClick(object sender, RoutedEventArgs e)
      {
         // Choosing either mode enables entry and copies the current text. Otherwise the script
         // and both flags are cleared.
         if (rdbtReplaceScript.IsChecked == true || rdbtAppendScript.IsChecked == true)
         {
            m_exportBundlesData.ReplaceScript = rdbtReplaceScript.IsChecked == true;
            m_exportBundlesData.AppendScript = rdbtAppendScript.IsChecked == true;
            m_exportBundlesData.CustomBundleScript = textBoxCustomScript.Text.Trim();
            textBoxCustomScript.IsEnabled = true;
            buttonBrowse.IsEnabled = true;
         }
         else
         {
            m_exportBundlesData.ReplaceScript = false;
            m_exportBundlesData.AppendScript = false;
            m_exportBundlesData.CustomBundleScript = null;
            textBoxCustomScript.IsEnabled = false;
            buttonBrowse.IsEnabled = false;
         }
         EnableNextButton();
      }

      /// <summary>
      /// Enables or disables the custom script options depending on the Yes/No choice
      /// </summary>
      /// <param name="sender"></param>
      /// <param name="e"></param>
      private void RbtClick(object sender, RoutedEventArgs e)
      {
         if (rdbtNo.IsChecked == true)
         {
            groupBoxCustomScript.IsEnabled = false;
            // Choosing No drops any custom script and both modes, so ExportData carries no
            // custom-script request.
            m_exportBundlesData.CustomBundleScript = null;

            rdbtReplaceScript.IsChecked = false;
            m_exportBundlesData.ReplaceScript = false;
            
            rdbtAppendScript.IsChecked = false;
            m_exportBundlesData.AppendScript = false;
         }
         if (rdbtYes.IsChecked == true)
         {
            groupBoxCustomScript.IsEnabled = true;
            // The handler ignores its arguments; it is called here to re-sync ExportData and the
            // text box and Browse button with the mode buttons.
            ScriptRbtClick(null, null);
         }
         EnableNextButton();
      }

      private void EnableNextButton()
      {
         // Next is allowed for No, or for a chosen mode with a non-empty script. For example, Yes
         // with Append and "" disables it, while Yes with Append and "a.sh" enables it.
         if (rdbtNo.IsChecked == true || (m_exportBundlesData.ReplaceScript && !String.IsNullOrEmpty(m_exportBundlesData.CustomBundleScript)) || (m_exportBundlesData.AppendScript && !String.IsNullOrEmpty(m_exportBundlesData.CustomBundleScript)))
         {
            m_parent.EnableNextButton(true);
         }
         else
         {
            m_parent.EnableNextButton(false);
         }
      }

      private string OpenDialogBox()
      {
         string filePath = _openFileDialog.ShowDialog() == DialogResult.OK
                              ? _openFileDialog.FileName
                              : null;

         return filePath;
      }
   }
}
