// Stand-in for JsonObject of SimpleJson, which NuGet does not serve here.
// Only the members that SocialMonitor calls.
using System;
using System.Collections.Generic;

namespace SimpleJson
{
    //
    // JSON object: name to value
    //
    public class JsonObject : Dictionary<string, object>
    {
        //
        // The value as a string, null when absent
        //
        public string GetStr(string name)
        {
            object value;
            if (TryGetValue(name, out value) && value != null)
                return Convert.ToString(value);
            return null;
        }
    }
}
