/*
 * Plays a browser against the running site. Get and Post send requests through one cookie-keeping
 * client and record the final URL, status and body. Fields reads the form on the current page as a
 * browser would submit it, and Post and Click build on it, so a post must follow a Get of the page
 * that holds the form. Relative paths resolve against the last page's URL. Scalar runs SQL
 * straight against the site's SQLite database for setup and checks.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Text.RegularExpressions;

// A browser's part against the running site (./start.sh): GET a page, post its form back with the
// hidden fields and the button or link that was clicked, keep cookies, follow redirects.
public class Site
{
    /// <summary>
    /// The port comes from VM_PORT and defaults to 8080.
    /// </summary>
    public static readonly string Root = "http://127.0.0.1:" + (Environment.GetEnvironmentVariable("VM_PORT") ?? "8080") + "/vm/";
    /// <summary>
    /// The cookie container keeps the session cookie between requests. The field is internal so
    /// tests can send multipart posts through the same session.
    /// </summary>
    internal readonly HttpClient http = new HttpClient(new HttpClientHandler { CookieContainer = new CookieContainer() });
    public string Body = "";
    public Uri Url;
    public HttpStatusCode Status;

    // Form values as name, value, name, value ...
    public static Dictionary<string, string> Form(params string[] kv)
    {
        var d = new Dictionary<string, string>();
        for (int i = 0; i < kv.Length; i += 2) d[kv[i]] = kv[i + 1];
        return d;
    }

    public static Site SignedIn(string user = "Administrator", string password = "admin")
    {
        Site s = new Site();
        s.Get("logging/Login.aspx");
        s.Post(new Dictionary<string, string> { { "Username", user }, { "Password", password } }, "LoginButton");
        // Resets Url to the site root, so later relative paths resolve from /vm/ rather than from
        // the page reached after login.
        s.Url = new Uri(Root);
        return s;
    }

    // Signed in as Administrator and working in the department category/department, which is
    // added first when it is missing (every module's records live in the department's table).
    public static Site InDepartment(string category, string department)
    {
        Site s = SignedIn();
        s.Get("Administration/department/add.aspx");
        s.Post(new Dictionary<string, string> { { "Category", category }, { "Department", department } }, "Submit");
        // Opening the banner with the category and department selects that department for this
        // session.
        s.Get(Root + "applications/InformationCenter/frame/banner.aspx?a=" + Uri.EscapeDataString(category) + "&b=" + Uri.EscapeDataString(department));
        s.Url = new Uri(Root);
        return s;
    }

    public string Get(string path)
    {
        // Url is null before the first request, so the root is used; an absolute path ignores the
        // base.
        return Send(new HttpRequestMessage(HttpMethod.Get, new Uri(Url ?? new Uri(Root), path)));
    }

    string Send(HttpRequestMessage request)
    {
        HttpResponseMessage r = http.SendAsync(request).Result;
        // HttpClient follows redirects, and RequestMessage is then the last request, so Url is the
        // page actually shown.
        Url = r.RequestMessage.RequestUri;
        Status = r.StatusCode;
        Body = r.Content.ReadAsStringAsync().Result;
        return Body;
    }

    public Dictionary<string, string> Fields()
    {
        Dictionary<string, string> d = new Dictionary<string, string>();
        foreach (Match m in Regex.Matches(Body, "<input[^>]*>"))
        {
            string tag = m.Value;
            string name = Attr(tag, "name"), type = (Attr(tag, "type") ?? "text").ToLower();
            // Buttons are left out, since only the clicked one is added by Post.
            if (name == null || type == "submit" || type == "button" || type == "image") continue;
            // Unchecked checkboxes and radios are not posted, as in a browser.
            if ((type == "checkbox" || type == "radio") && !tag.Contains("checked")) continue;
            // A checked checkbox without a value posts "on".
            d[name] = Attr(tag, "value") ?? (type == "checkbox" ? "on" : "");
        }
        foreach (Match m in Regex.Matches(Body, "<select[^>]*name=\"([^\"]*)\"[^>]*>(.*?)</select>", RegexOptions.Singleline))
        {
            // The selected option is only found when "selected" comes before value in the tag;
            // otherwise the first option is used.
            Match sel = Regex.Match(m.Groups[2].Value, "<option[^>]*selected[^>]*value=\"([^\"]*)\"");
            Match first = Regex.Match(m.Groups[2].Value, "<option[^>]*value=\"([^\"]*)\"");
            if (!first.Success) continue; // a list without items posts nothing
            d[WebUtility.HtmlDecode(m.Groups[1].Value)] = WebUtility.HtmlDecode(sel.Success ? sel.Groups[1].Value : first.Groups[1].Value);
        }
        foreach (Match m in Regex.Matches(Body, "<textarea[^>]*name=\"([^\"]*)\"[^>]*>(.*?)</textarea>", RegexOptions.Singleline))
            d[WebUtility.HtmlDecode(m.Groups[1].Value)] = WebUtility.HtmlDecode(m.Groups[2].Value);
        return d;
    }

    static string Attr(string tag, string name)
    {
        // The \b keeps the name from matching at the end of a longer word; only double-quoted
        // values are read.
        Match m = Regex.Match(tag, "\\b" + name + "=\"([^\"]*)\"");
        return m.Success ? WebUtility.HtmlDecode(m.Groups[1].Value) : null;
    }

    // Posts the form with these values changed; button is the name of the clicked submit button.
    public string Post(Dictionary<string, string> values, string button = null, string target = null, string argument = "")
    {
        // Starts from the current page's fields, so hidden state such as view state goes back with
        // the post.
        Dictionary<string, string> d = Fields();
        if (values != null) foreach (var kv in values) d[kv.Key] = kv.Value;
        // The clicked button is sent under its own name with that name as its value, so the server
        // sees which button was pressed.
        if (button != null) d[button] = button;
        // Sets the two fields __doPostBack fills in, for links and automatic postbacks.
        if (target != null) { d["__EVENTTARGET"] = target; d["__EVENTARGUMENT"] = argument; }
        Match action = Regex.Match(Body, "<form[^>]*action=\"([^\"]*)\"");
        // With no form action, the form posts back to the current URL.
        Uri url = new Uri(Url, action.Success ? WebUtility.HtmlDecode(action.Groups[1].Value) : "");
        return Send(new HttpRequestMessage(HttpMethod.Post, url) { Content = new FormUrlEncodedContent(d) });
    }

    // Clicks the link `label` in the grid row that has a cell `key`, as __doPostBack does.
    public string Click(string key, string label, Dictionary<string, string> values = null)
    {
        // The whole body is decoded first, so keys with & match and encoded quotes inside
        // __doPostBack calls become plain.
        string body = WebUtility.HtmlDecode(Body);
        foreach (Match row in Regex.Matches(body, "<tr.*?</tr>", RegexOptions.Singleline))
        {
            // The key must be the whole text of a bare <td> cell.
            if (!row.Value.Contains("<td>" + key + "</td>")) continue;
            foreach (Match a in Regex.Matches(row.Value, "__doPostBack\\('([^']*)','([^']*)'\\)\"[^>]*>([^<]*)<"))
                if (a.Groups[3].Value == label) return Post(values, null, a.Groups[1].Value, a.Groups[2].Value);
        }
        // The page text goes into the message, so a failing test shows what the row offered.
        throw new InvalidOperationException("No " + label + " in the row of " + key + ":\n" + Text);
    }

    public string Text
    {
        get
        {
            // Scripts and styles are removed, tags become spaces, and whitespace runs collapse to
            // one space, so checks compare words separated by single spaces.
            string b = Regex.Replace(Body, "<(script|style).*?</\\1>", "", RegexOptions.Singleline);
            b = Regex.Replace(b, "<[^>]+>", " ");
            return Regex.Replace(WebUtility.HtmlDecode(b), "\\s+", " ").Trim();
        }
    }

    public static object Scalar(string sql)
    {
        // The database path climbs four folders from the test binary, as SiteDir does in the
        // tests.
        using (var cnn = new Mono.Data.Sqlite.SqliteConnection("Data Source=" + AppDomain.CurrentDomain.BaseDirectory + "/../../../../run/vm.db"))
        {
            cnn.Open();
            // Returns the first column of the first row, or null when there are no rows; SQLite
            // integers come back as long, hence the 0L and 2L checks.
            using (var cmd = new Mono.Data.Sqlite.SqliteCommand(sql, cnn)) return cmd.ExecuteScalar();
        }
    }

    /// <summary>
    /// Appends the current tick count modulo 100000000, at most eight digits, directly after name.
    /// </summary>
    public static string Unique(string name) { return name + DateTime.Now.Ticks % 100000000; }
}
