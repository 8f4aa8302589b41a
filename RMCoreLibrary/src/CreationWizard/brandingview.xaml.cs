/*
 * Code-behind for a branding user control. Assigning BrandingVM also sets it as the DataContext.
 */
using System.Windows;
using System.Windows.Controls;

using RMCoreLibrary.CreationWizard.ViewModels;

namespace RMCoreLibrary.CreationWizard
{
  /// <summary>
  /// Interaction logic for BrandingView.xaml
  /// </summary>
  public partial class BrandingView : UserControl
  {
    private BrandingViewModel brandingViewModel = new BrandingViewModel();

    public BrandingView()
    {
      InitializeComponent();
    }

    public BrandingViewModel BrandingVM
    {
      get { return brandingViewModel; }
      set
      {
        brandingViewModel = value;
        this.DataContext = brandingViewModel;
      }
    }

    /// <summary>
    /// Load runs on whichever view model is assigned when the control raises Loaded.
    /// </summary>
    void UserControl_Loaded(object sender, RoutedEventArgs e)
    {
      brandingViewModel.Load();
    }
  }
}
