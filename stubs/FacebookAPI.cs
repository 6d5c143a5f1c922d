// Stand-in for FacebookAPI of the Facebook C# SDK, which NuGet does not serve here.
// Only the members that SocialMonitor calls.
using System.Collections;
using System.Collections.Generic;
using System.Net;
using System.Text;
using System.Web.Script.Serialization;
using SimpleJson;

namespace Facebook
{
    //
    // Graph API client
    //
    public class FacebookAPI
    {
        const string graphURLFacebook = "https://graph.facebook.com";

        string accessToken;

        public FacebookAPI(string accessToken)
        {
            this.accessToken = accessToken;
        }

        //
        // GET a Graph path, e.g. "/me", and parse its JSON body
        //
        public JsonObject Get(string relativePath)
        {
            using (WebClient client = new WebClient())
            {
                client.Encoding = Encoding.UTF8;
                string json = client.DownloadString(graphURLFacebook + relativePath + "?access_token=" + WebUtility.UrlEncode(accessToken));
                return (JsonObject)ToJson(new JavaScriptSerializer().DeserializeObject(json));
            }
        }

        //
        // Turn the serializer's dictionaries and arrays into JsonObject and JsonArray
        //
        private static object ToJson(object value)
        {
            IDictionary<string, object> dict = value as IDictionary<string, object>;
            if (dict != null)
            {
                JsonObject obj = new JsonObject();
                foreach (KeyValuePair<string, object> pair in dict)
                    obj[pair.Key] = ToJson(pair.Value);
                return obj;
            }

            IList list = value as IList;
            if (list != null)
            {
                JsonArray array = new JsonArray();
                foreach (object item in list)
                    array.Add(ToJson(item));
                return array;
            }

            return value;
        }
    }
}
