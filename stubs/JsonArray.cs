// Stand-in for JsonArray of SimpleJson, which NuGet does not serve here.
using System.Collections.Generic;

namespace SimpleJson
{
    //
    // JSON array
    //
    public class JsonArray : List<object>
    {
    }
}
