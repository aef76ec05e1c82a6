/*
 * Drives the information-centre pages of a running site through Site and checks what each page
 * shows. Where a page writes data, it also checks the rows read back with Site.Scalar or the files
 * under the site folder. Most tests work in a department opened by Tools(), which signs in as
 * Administrator and adds the department when it is missing. Put writes fixture files below SiteDir
 * so that pages reading the disk can find them. Titles and paths come from Site.Unique, so reruns
 * against the same database do not collide.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using Xunit;

// 013_VmInformationCenter: file links, dated list, import, upload, personal settings, product list,
// and IXRANEX's own pages as the portal uses them.
public class PortalToolsTests
{
    /// <summary>
    /// IC is an absolute URL, so each Get(IC + ...) ignores the page the Site is currently on.
    /// </summary>
    static readonly string IC = Site.Root + "applications/InformationCenter/";
    /// <summary>
    /// Climbs four folders from the test binary to the site folder; Site.Scalar climbs the same way
    /// to reach run/vm.db.
    /// </summary>
    static readonly string SiteDir = AppDomain.CurrentDomain.BaseDirectory + "/../../../../site/";

    /// <summary>
    /// Each call signs in afresh and returns the same Tools/Files department, whose table is [Tools
    /// Files].
    /// </summary>
    static Site Tools() { return Site.InDepartment("Tools", "Files"); }

    /// <summary>
    /// Creates any missing folders first, so nested fixture paths work on a first run; an existing
    /// file is overwritten.
    /// </summary>
    static void Put(string file, string text)
    {
        Directory.CreateDirectory(Path.GetDirectoryName(SiteDir + file));
        File.WriteAllText(SiteDir + file, text);
    }

    [Fact]
    public void FileLinkStreamsOnlyTheFileInsideTheApplication()
    {
        Site s = Tools();
        string title = Site.Unique("link");
        Put("upload/t/" + title + ".txt", "file body");
        s.Get(IC + "link/main.add.aspx");
        // The link stores the file's path relative to the site folder, the same path Put wrote the
        // file to.
        s.Post(Site.Form("Title", title, "Path", "upload/t/" + title + ".txt", "Type", "text/plain"), "Add");
        Assert.Contains("Successfully added.", s.Text);
        // The new row is found by PID 52 and its unique title, and the ID goes into the query
        // strings unchanged.
        object id = Site.Scalar("select ID from [Tools Files] where PID=52 and Title='" + title + "'");
        s.Get(IC + "link/main.aspx?ID=" + id);
        Assert.Equal("file body", s.Body);
        s.Get(IC + "link/main.modify.aspx?ID=" + id);
        // Only Path is replaced, because every other field is reposted from the page. After Path
        // points outside the application, the link must show a message instead of the file.
        s.Post(Site.Form("Path", "../../etc/passwd"), "Modify");
        s.Get(IC + "link/main.aspx?ID=" + id);
        Assert.Contains("cannot be shown", s.Body);
    }

    [Fact]
    public void DatedListFiltersByPeriodAndKeyword()
    {
        Site s = Tools();
        string old = Site.Unique("old"), kw = Site.Unique("Kw");
        // Inserted directly with an old timestamp and a unique keyword, so All finds exactly this
        // row and Today finds none.
        Site.Scalar("insert into [Tools Files](Title, Keyword, Information, [DateTime], PID) values ('" + old + "', '" + kw + "', '<root></root>', '2001-02-03 10:00:00', 0)");
        s.Get(IC + "detail/all.aspx");
        s.Post(Site.Form("Keyword", kw), "All");
        Assert.Contains("1 records from", s.Text);
        Assert.Contains(old, s.Text);
        // A null value set reposts the form as it stands, so the keyword stays and only the period
        // button changes.
        s.Post(null, "Today");
        Assert.Contains("0 records from", s.Text);
    }

    [Fact]
    public void ImportPagesCarryTheOptionValuesTheirCodeCompares()
    {
        Site s = Tools();
        string dir = Site.Unique("upload/imp"), a = Site.Unique("alpha"), b = Site.Unique("Beta");
        Put(dir + "/" + a + ".txt", "alpha text");
        Put(dir + "/index.lst", a + ".txt;" + b);
        s.Get(IC + "import/import.aspx");
        // GetFiles lists the files in dir that match the pattern, here only a's file.
        s.Post(Site.Form("Dir", dir, "Pattern", a + ".*"), "GetFiles");
        s.Post(null, "Import");
        // The second import of the same file is saved under the title with " (2)" added, because
        // the title already exists.
        s.Post(Site.Form("ImportOption", "New version"), "Import");
        Assert.Equal("alpha text", Site.Scalar("select Information from [Tools Files] where Title='" + a + " (2)'"));
        s.Get(IC + "import/import2.aspx");
        // The index file lists names separated by semicolons; its second name has no file on disk.
        s.Post(Site.Form("Indexfile", dir + "/index.lst"), "GetFiles");
        // Each import page is posted with the exact option string that page compares. After two
        // imports, two rows start with b's title.
        s.Post(Site.Form("ImportOption", "New Virsion"), "Import");
        s.Post(Site.Form("ImportOption", "New Virsion"), "Import");
        Assert.Equal(2L, Site.Scalar("select count(*) from [Tools Files] where Title like '" + b + "%'"));
    }

    [Fact]
    public void UploadSavesBelowTheUploadFolderOnlyOnce()
    {
        Site s = Tools();
        s.Get(IC + "import/upload.aspx");
        string name = Site.Unique("up/sub/f") + ".txt";
        // Site posts no files: send the form as multipart through its signed-in client.
        HttpClient http = s.http;
        Func<string, string> upload = target =>
        {
            var form = new MultipartFormDataContent();
            // Each call reads the fields from the page loaded by the Get above; the raw client
            // never changes s.Body, so every upload starts from the same form.
            var fields = s.Fields();
            fields["ServerFilename"] = target;
            fields["Submit"] = "Upload";
            foreach (var kv in fields) form.Add(new StringContent(kv.Value), kv.Key);
            // The bytes 65 and 66 are ASCII "AB", which the check below reads back from the saved
            // file.
            form.Add(new ByteArrayContent(new byte[] { 65, 66 }), "TheFile", "x.txt");
            return http.PostAsync(s.Url, form).Result.Content.ReadAsStringAsync().Result;
        };
        Assert.Contains("File uploaded successfully", upload(name));
        Assert.Equal("AB", File.ReadAllText(SiteDir + "upload/" + name));
        // A second upload to the same name is refused; a target that climbs out of the upload
        // folder, or one ending in .aspx, reports Error.
        Assert.Contains("The file is existed", upload(name));
        Assert.Contains(">Error<", upload("../" + name));
        Assert.Contains(">Error<", upload(Site.Unique("up/page") + ".aspx"));
    }

    [Fact]
    public void PersonalOptionsLinksAndNoteAreKeptPerUser()
    {
        string name = Site.Unique("opt");
        // A fresh user with empty Options, so any setting read back afterwards can only come from
        // this test.
        Site.Scalar("insert into VM_User(Username, [Password], [Read], [Post], [Modify], [Super], [Group], Options) values ('" + name + "', 'pw', '*', '*', '*', '-', '', '')");
        Site s = Site.SignedIn(name, "pw");
        s.Get(IC + "user/options.aspx");
        s.Post(Site.Form("GridPageSize", "15", "Columns", "2"), "Submit");
        s.Get(IC + "user/options.aspx");
        Assert.Equal("15", s.Fields()["GridPageSize"]);
        s.Get(IC + "user/link_edit.aspx?COL=1");
        // The link editor takes "label;url". Reloading the editor and submitting it unchanged must
        // keep the entry as it is.
        s.Post(Site.Form("ed", "R&D;http://example.com/"), "Submit");
        s.Get(IC + "user/link_edit.aspx?COL=1");
        s.Post(null, "Submit");
        s.Get(IC + "user/link.aspx");
        Assert.Contains("link_edit.aspx?COL=1", s.Body);
        // The ampersand in the label comes out encoded in the rendered link.
        Assert.Contains("<a href=http://example.com/>R&amp;D</a>", s.Body);
        s.Get(IC + "user/note.aspx?No=3");
        // A note holding & and < must survive a save, a reload and an unchanged resubmit, and come
        // back as typed.
        s.Post(Site.Form("ed", "call back & <ask>"), "Submit");
        s.Get(IC + "user/note.aspx?No=3");
        s.Post(null, "Submit");
        s.Get(IC + "user/note.aspx?No=3");
        Assert.Equal("call back & <ask>", s.Fields()["ed"].Trim());
    }

    [Fact]
    public void ProductListShowsEachModuleUnregisteredWithoutKey()
    {
        // With no registration key stored, the product list reports each module as Unregistered.
        Site s = Site.SignedIn();
        s.Get(IC + "system/ProductList.aspx");
        Assert.Contains("Computer ID", s.Text);
        Assert.Contains("VM Information Centre Basic Unregistered", s.Text);
        Assert.Contains("Taxable Income Bookkeeping Unregistered", s.Text);
    }

    [Fact]
    public void ListRowBusinessDetailsAndDiscussionBox()
    {
        Site s = Tools();
        string dir = Site.Unique("Dir");
        s.Get(IC + "system/CategoryList.aspx");
        // Each line of the category list becomes an option in the link add page's list.
        s.Post(Site.Form("Information", "Plans\n" + dir), "Modify");
        s.Get(IC + "link/main.add.aspx");
        Assert.Contains("<option value=\"" + dir + "\">", s.Body);
        Site guest = Site.SignedIn("guest", "guest");
        guest.Get(IC + "frame/banner.aspx?a=Tools&b=Files");
        // The relative path resolves against the banner URL, so it reaches
        // system/CategoryList.aspx while the department chosen by the banner is set for guest.
        guest.Get("../system/CategoryList.aspx");
        Assert.Contains("readonly", guest.Body);

        // The ampersand checks that the business name round-trips through saving and reloading.
        string name = Site.Unique("Acme & Sons ");
        s.Get(IC + "system/system_information.aspx");
        s.Post(Site.Form("BusinessName", name, "Email", "a@b.example"), "Submit");
        s.Get(IC + "system/system_information.aspx");
        Assert.Equal(name, s.Fields()["BusinessName"]);

        string msg = Site.Unique("Please add a folder ");
        s.Get(IC + "system/control_panel.aspx");
        s.Post(Site.Form("DiscussionMsg", msg), "SubmitDiscussion");
        Assert.Contains("Successfully submitted.", s.Text);
        bool mailed = false;
        // The submitted message is written as a mail file under run/mail; the test passes if any
        // file there contains its unique text.
        foreach (string f in Directory.GetFiles(SiteDir + "../run/mail")) mailed |= File.ReadAllText(f).Contains(msg);
        Assert.True(mailed);
    }
}
