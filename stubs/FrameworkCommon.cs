// Stand-in for the GALREVAN.Framework.Common package: only the members this library uses.
using System.Text.RegularExpressions;

namespace GALREVAN.Framework.Common;

public static class Utils
{
    // Removes HTML tags; entities such as &#160; stay as they are.
    public static string StripHTML(string html) => Regex.Replace(html, "<[^>]*>", string.Empty);
}
