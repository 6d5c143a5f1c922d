/*
 * Final page of the add-child wizard. It loads the friends of the account that signed in, using
 * the token from the wizard's AuthResult, which must be set before this page loads. On Finish it
 * copies the selected friend's id and name to the wizard and closes it with a true result.
 */
using System.Windows;
using System.Windows.Controls;
using Facebook;
using SimpleJson;

namespace SocialMonitor
{
    /// <summary>
    /// Interaction logic for AddChildFriends.xaml
    /// </summary>
    public partial class AddChildFriends : Page
    {
        public AddChildFriends()
        {
            InitializeComponent();
        }

        private void Page_Loaded(object sender, RoutedEventArgs e)
        {
            // The cast assumes AddChildWizard hosts this page directly; any other parent throws
            // here.
            AddChildWizard wizard = (AddChildWizard)this.Parent;
            wizard.Title = "Step 3 of 3 - Select your child";

            // The parent's friends, each a JsonObject with "id" and "name"
            var fb = new FacebookAPI(wizard.AuthResult.AccessToken);
            JsonObject jsonFriends = fb.Get("/me/friends");
            // The Graph response keeps its list under "data", and that list is bound as is.
            lbFriends.ItemsSource = (JsonArray)jsonFriends["data"];
        }

        private void btnFinish_Click(object sender, RoutedEventArgs e)
        {
            JsonObject friend = lbFriends.SelectedItem as JsonObject;
            // With nothing selected, Finish does nothing and the wizard stays open.
            if (friend != null)
            {
                AddChildWizard wizard = (AddChildWizard)this.Parent;
                wizard.ChildID = friend.GetStr("id");
                wizard.ChildName = friend.GetStr("name");
                // Setting DialogResult closes the dialog and makes ShowDialog return true, the
                // only case in which MainWindow saves the child.
                wizard.DialogResult = true;
            }
        }
    }
}
