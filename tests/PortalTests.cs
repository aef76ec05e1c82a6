using System.Collections.Generic;
using Xunit;

// 013_VmInformationCenter: the portal and the pages reached from it.
public class PortalTests
{
    [Fact]
    public void DepartmentChoiceSetsTheIdentityOrSignsOut()
    {
        Site s = Site.SignedIn();
        s.Get("applications/InformationCenter/frame/contents.aspx");
        Assert.Contains("todo('Office','General')", s.Body);
        s.Get("banner.aspx?a=Office&b=General");
        Assert.Contains("var Logout=0;var Post=1;var Type=0;", s.Body);
        Site.Scalar("insert into [Office General](Title, Keyword, Information, [DateTime]) values ('t', 'Plans Roads', '<root></root>', '2024-01-01')");
        s.Get("treemenu.aspx");
        Assert.Contains("=insFld(E00, gFld('Roads','javascript:open_dir(\"Plans Roads\")'))", s.Body);

        string name = Site.Unique("reader");
        Site.Scalar("insert into VM_User(Username, [Password], [Read], [Post], [Modify], [Super], [Group]) values ('" + name + "', 'pw', 'Office/Other', '-', '-', '-', '')");
        Site r = Site.SignedIn(name, "pw");
        r.Get("applications/InformationCenter/frame/contents.aspx");
        Assert.DoesNotContain("todo('", r.Body);
        r.Get("banner.aspx?a=Office&b=General");
        Assert.Contains("Logout=1", r.Body);
    }
}
