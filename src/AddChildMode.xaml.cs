/*
 * First wizard page. It titles the wizard, and on Next it stores the chosen AuthMode on the wizard
 * and moves to the sign-in page.
 */
using System.Windows;
using System.Windows.Controls;

namespace SocialMonitor
{
    /// <summary>
    /// Interaction logic for AddChildMode.xaml
    /// </summary>
    public partial class AddChildMode : Page
    {
        public AddChildMode()
        {
            InitializeComponent();
        }

        private void Page_Loaded(object sender, RoutedEventArgs e)
        {
            AddChildWizard wizard = (AddChildWizard)this.Parent;
            wizard.Title = "Step 1 of 3 - Choose who signs in";
        }

        private void btnNext_Click(object sender, RoutedEventArgs e)
        {
            AddChildWizard wizard = (AddChildWizard)this.Parent;
            // IsChecked is a nullable bool, so an unchecked or indeterminate button both give
            // Normal.
            wizard.Mode = (rbFull.IsChecked == true) ? AuthMode.Full : AuthMode.Normal;
            NavigationService.Navigate(new AddChildFacebook());
        }
    }
}
