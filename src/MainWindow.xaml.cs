/*
 * Loads the settings and the linked children from XML at startup and adds children through the
 * wizard. On Check it fetches each child's feed with that child's stored token, runs every post
 * message through the StopWordsChecker, and lists the children and posts in the tree. The children
 * list is the shared state: it is rewritten to Children.xml after each add and after each check,
 * so tokens, errors and check times persist.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows;
using Facebook;
using SimpleJson;

namespace SocialMonitor
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        AppSettings settings;
        List<ChildDetails> children;
        string childrenPath;
        /// <summary>
        /// CheckText depends on Init having run with the loaded settings, which the constructor
        /// does.
        /// </summary>
        StopWordsChecker checker = new StopWordsChecker();

        public MainWindow()
        {
            InitializeComponent();

            // Settings and the linked children are kept as XML in the data directory. A missing
            // file gives the defaults.
            string dataDirectory = ToolsHelper.GetDataDirectory();
            // The as cast turns a result of any other type into null, so that case also falls back
            // to the defaults.
            settings = ToolsHelper.LoadFromXML(typeof(AppSettings), Path.Combine(dataDirectory, "Settings.xml")) as AppSettings ?? new AppSettings();
            childrenPath = Path.Combine(dataDirectory, "Children.xml");
            children = ToolsHelper.LoadFromXML(typeof(List<ChildDetails>), childrenPath) as List<ChildDetails> ?? new List<ChildDetails>();
            checker.Init(settings);
        }

        //
        // Link a child's account through the wizard
        //
        private void btnAddChild_Click(object sender, RoutedEventArgs e)
        {
            AddChildWizard wizard = new AddChildWizard();
            wizard.Owner = this;
            // ShowDialog returns a nullable bool; only the true set by Finish adds a child, and
            // closing the window adds nothing.
            if (wizard.ShowDialog() == true)
            {
                children.Add(new ChildDetails()
                {
                    ID = wizard.ChildID,
                    Name = wizard.ChildName,
                    Mode = wizard.Mode,
                    Token = wizard.AuthResult.AccessToken,
                });
                ToolsHelper.SaveToXML(typeof(List<ChildDetails>), children, childrenPath);
            }
        }

        //
        // Check each child's posts for inappropriate words
        //
        private void btnCheck_Click(object sender, RoutedEventArgs e)
        {
            // The tree is cleared first so that repeated checks do not duplicate rows.
            treeCtrl.Clear();
            foreach (ChildDetails child in children)
            {
                // posts stays null when the fetch throws; the child's row is still shown with the
                // error, and its posts are skipped.
                JsonArray posts = null;
                try
                {
                    var fb = new FacebookAPI(child.Token);
                    posts = (JsonArray)fb.Get("/" + child.ID + "/feed")["data"];
                    // A success clears any earlier error, and LastChecked moves only on success.
                    child.Errors = null;
                    child.LastChecked = DateTime.Now;
                }
                catch (Exception ex)
                {
                    child.Errors = ex.Message;
                }

                // The last argument is true exactly when Errors holds text, so a failed child is
                // flagged in its row.
                treeCtrl.AddItem(true, child.Name, child.Mode.ToString(), "https://www.facebook.com/" + child.ID, child.Errors, !string.IsNullOrEmpty(child.Errors));
                if (posts == null)
                    continue;

                // Posts without a message (e.g. a shared photo alone) have no text to check
                foreach (JsonObject post in posts)
                {
                    string message = post.GetStr("message");
                    if (string.IsNullOrEmpty(message))
                        continue;

                    string badWords;
                    bool isBad = checker.CheckText(message, out badWords);
                    // The bad words are passed only for a flagged post; otherwise null is passed.
                    treeCtrl.AddItem(false, message, post.GetStr("type"), post.GetStr("link"), isBad ? badWords : null, isBad);
                }
            }

            // Saving after the loop keeps each child's new error and LastChecked, even for
            // children whose fetch failed.
            ToolsHelper.SaveToXML(typeof(List<ChildDetails>), children, childrenPath);
        }
    }
}
