/*
 * Runs the Facebook sign-in step of the add-child wizard inside an embedded Windows Forms browser.
 * On load the page builds an authorization URL whose permission list depends on the wizard's mode,
 * and points the browser at it. Each later navigation is checked for an OAuth result, which is
 * stored on the hosting AddChildWizard. In Normal mode a successful result moves on to the friends
 * page. In Full mode the page instead reads the account's id and name through the Graph API and
 * then sets the wizard's dialog result. All state is shared through the wizard, so the page must
 * be hosted directly by an AddChildWizard or the Parent casts throw.
 */
using System;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Navigation;
using System.Windows.Forms;
using Facebook;
using SimpleJson;

namespace SocialMonitor
{
    /// <summary>
    /// Interaction logic for AddChildFacebook.xaml
    /// </summary>
    public partial class AddChildFacebook : Page
    {
        const string authorizeURLFacebook = "https://graph.facebook.com/oauth/authorize";
        const string accessTokenURLFacebook = "https://graph.facebook.com/oauth/access_token";

        const string appId = "YOUR_FACEBOOK_APP_ID";
        const string appSecret = "YOUR_FACEBOOK_APP_SECRET";

        public AddChildFacebook()
        {
            InitializeComponent();
        }

        private string GetAuthURL()
        {
            AddChildWizard wizard = (AddChildWizard)this.Parent;

            // Scopes - https://developers.facebook.com/docs/authentication/permissions/
            string authScope = "";
            // Only Normal and Full set a scope; any other mode leaves authScope empty, and the URL
            // is sent with an empty scope parameter.
            switch (wizard.Mode)
            {
                case AuthMode.Normal:
                    authScope = "offline_access,user_about_me,read_friendlists";
                    break;

                case AuthMode.Full:
                    authScope = "offline_access,user_about_me,read_friendlists,user_activities,user_birthday,user_checkins,user_education_history,user_events,user_groups,user_hometown,user_interests,user_likes,user_location,user_notes,user_photo_video_tags,user_photos,user_relationships,user_relationship_details,user_religion_politics,user_status,user_videos,user_website,user_work_history,email,read_insights,read_mailbox,read_requests,read_stream,manage_pages";
                    break;
            }

            StringBuilder sb = new StringBuilder(authorizeURLFacebook);
            sb.AppendFormat("?client_id={0}&", appId);
            sb.AppendFormat("scope={0}&", authScope);
            // response_type=token makes the token come back inside the URL the browser is
            // redirected to, which is exactly what WebBrowser_Navigated parses.
            sb.Append("response_type=token&display=popup&type=user_agent&redirect_uri=http://www.facebook.com/connect/login_success.html");

            return sb.ToString();
        }

        private void WebBrowser_Navigated(object sender, System.Windows.Forms.WebBrowserNavigatedEventArgs e)
        {
            AddChildWizard wizard = (AddChildWizard)this.Parent;

            FacebookOAuthResult oauthResult;
            // TryParse fails for ordinary login pages, so each such navigation clears AuthResult
            // and only the final redirect leaves a result stored; a parsed but unsuccessful result
            // is kept on the wizard while the page stays where it is.
            if (FacebookOAuthResult.TryParse(e.Url, out oauthResult))
            {
                wizard.AuthResult = oauthResult;

                // We have confirmation - parse authorization result
                switch (wizard.Mode)
                {
                    case AuthMode.Normal:
                        if (oauthResult.IsSuccess)
                        {
                            // Authorization successful - continue to the next wizard page
                            AddChildFriends pageFriends = new AddChildFriends();
                            NavigationService.Navigate(pageFriends);
                        }
                        break;

                    case AuthMode.Full:
                        // RetrieveChildDetails reads wizard.AuthResult, so it has to run after the
                        // assignment above and before DialogResult is set, since setting
                        // DialogResult closes a window shown as a dialog.
                        if (oauthResult.IsSuccess)
                        {
                            // Retrieve child details using Graph API
                            RetrieveChildDetails();

                            // Authorization successful - return success flag to calling window
                            wizard.DialogResult = oauthResult.IsSuccess;
                        }
                        break;
                }
            }
            else
            {
                // Invalidate current result
                wizard.AuthResult = null;
            }

            
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            AddChildWizard wizard = (AddChildWizard)this.Parent;
            wizard.Title = "Step 2 of 3 - Authorize in Facebook";

            string authURL = GetAuthURL();
            // wfHost must hold a Windows Forms WebBrowser; otherwise the as-cast gives null and
            // Navigate throws.
            System.Windows.Forms.WebBrowser webBrowser = wfHost.Child as System.Windows.Forms.WebBrowser;
            webBrowser.Navigate(new Uri(authURL));
        }

        private void RetrieveChildDetails()
        {
            AddChildWizard wizard = (AddChildWizard)this.Parent;
            FacebookOAuthResult oauthResult = wizard.AuthResult;
            // Does nothing without a stored successful result; otherwise the id and name from the
            // /me response are copied onto the wizard.
            if ((oauthResult != null) && (oauthResult.IsSuccess))
            {
                var fb = new FacebookAPI(oauthResult.AccessToken);
                JsonObject jsonMe = fb.Get("/me");
                wizard.ChildID = jsonMe.GetStr("id");
                wizard.ChildName = jsonMe.GetStr("name");
            }
        }
    }
}
