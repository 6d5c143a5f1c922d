using System.Collections.Generic;

namespace SocialMonitor
{
    //
    // AppSettings Class - User settings, saved and loaded as XML through ToolsHelper
    //
    public class AppSettings
    {
        public bool CheckInappropriateContent { get; set; } = true;
        public List<string> StopWords { get; set; } = new List<string>();
    }
}
