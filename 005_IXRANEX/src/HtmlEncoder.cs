using System.IO;
using System.Web.Util;

namespace IXRANEX
{
    /// <summary>
    /// HTML encoding as the suite was written for it: an apostrophe stays as it is, so that SQL
    /// literals encoded together with their quotes stay valid. web.config names it in httpRuntime.
    /// </summary>
    public class HtmlEncoder : HttpEncoder
    {
        protected override void HtmlEncode(string value, TextWriter output)
        {
            StringWriter encoded = new StringWriter();
            base.HtmlEncode(value, encoded);
            output.Write(encoded.ToString().Replace("&#39;", "'"));
        }
    }
}
