// Stand-in for FacebookOAuthResult of the Facebook C# SDK, which NuGet does not serve here.
// Only the members that SocialMonitor calls.
using System;
using System.Collections.Generic;

namespace Facebook
{
    //
    // Result of an OAuth authorization, read from the address the browser is redirected to
    //
    public class FacebookOAuthResult
    {
        public bool IsSuccess { get; private set; }
        public string AccessToken { get; private set; }

        //
        // True when the fragment or query of the address carries access_token (success) or error
        // (failure); false on every other page
        //
        public static bool TryParse(Uri uri, out FacebookOAuthResult result)
        {
            Dictionary<string, string> values = new Dictionary<string, string>();
            foreach (string part in (uri.Query.TrimStart('?') + "&" + uri.Fragment.TrimStart('#')).Split('&'))
            {
                string[] pair = part.Split(new char[] { '=' }, 2);
                if (pair.Length == 2)
                    values[pair[0]] = Uri.UnescapeDataString(pair[1].Replace('+', ' '));
            }

            result = null;
            if (values.ContainsKey("access_token"))
                result = new FacebookOAuthResult() { IsSuccess = true, AccessToken = values["access_token"] };
            else if (values.ContainsKey("error"))
                result = new FacebookOAuthResult() { IsSuccess = false };

            return result != null;
        }
    }
}
