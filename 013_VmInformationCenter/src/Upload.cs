using System;
using System.IO;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

namespace VmInformationCenter
{
public class Upload : common0
{

public void OnUpload(Object s, EventArgs e)
{
TextBox txt = (TextBox)FindControl("ServerFilename");
HtmlInputFile up = (HtmlInputFile)FindControl("TheFile");
Label msg= (Label)FindControl("Msg");

try
{
if(up.PostedFile != null)
{

// The file name comes from the text box, so the full path is checked against BaseDir below.
string FName = Request.ApplicationPath + "/upload/" + txt.Text;
// Create file name string based on output directory, root directory
// and file name
string FileName=Path.GetFullPath(MapPath(FName));
// BaseDir ends in exactly one separator, so the prefix test cannot match a sibling folder such as
// "upload2".
string BaseDir=Path.GetFullPath(MapPath(Request.ApplicationPath + "/upload/")).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
// Files that the server would run as code are not taken.
string[] ServerPages={".aspx",".asmx",".ashx",".asax",".ascx",".master",".axd",".svc",".rem",".soap",".config",".cshtml",".vbhtml"};

// The extension is lowercased first, so ".ASPX" is refused as well.
if(!FileName.StartsWith(BaseDir, StringComparison.OrdinalIgnoreCase) || Array.IndexOf(ServerPages, Path.GetExtension(FileName).ToLowerInvariant())>=0)
{
msg.Text = "Error";
return;
}

bool IsDirReady=false;

string DirPath=Path.GetDirectoryName(FileName);

if(Directory.Exists(DirPath))
{
IsDirReady=true;
}

else
{
Directory.CreateDirectory(DirPath);
if(Directory.Exists(DirPath)) IsDirReady=true;
}

if(IsDirReady)
{

// An existing file is never overwritten.
if(File.Exists(FileName)) {
msg.Text="The file is existed";
return;
}

// Attempts to save the file to the given destination
up.PostedFile.SaveAs(FileName);
msg.Text = "File uploaded successfully";
return;
}
}
}
catch (Exception) {}

// Any exception, a missing posted file or a folder that could not be made all end here.
msg.Text = "Error";

}

}
}
