/*
 * Hosts the add-child pages. Each page writes its answer into these properties, and MainWindow
 * reads them once ShowDialog returns true.
 */
using System.Windows.Navigation;
using Facebook;

namespace SocialMonitor
{
    /// <summary>
    /// Interaction logic for AddChildWizard.xaml
    /// </summary>
    public partial class AddChildWizard : NavigationWindow
    {
        public AuthMode Mode { get; set; }
        public FacebookOAuthResult AuthResult { get; set; }
        public string ChildID { get; set; }
        public string ChildName { get; set; }

        public AddChildWizard()
        {
            InitializeComponent();
        }
    }
}
