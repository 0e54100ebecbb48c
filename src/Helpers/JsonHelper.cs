/*
 * Serializes any object to a JSON string with Json.NET's default settings.
 */
using Newtonsoft.Json;

namespace Lanravia
{
    public static class JsonHelper
    {
        public static string ToJsonString(object value)
        {
            return JsonConvert.SerializeObject(value);
        }
    }
}
