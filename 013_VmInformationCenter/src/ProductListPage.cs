/*
 * Fills a two-column Name/Value grid: one "Computer ID" row taken from m_code after disk_net runs,
 * then one licence row per module. Each module row comes from company_nm applied to that module's
 * file in the application's bin folder. TableFrame gives the empty table and Page_Load fills and
 * binds it.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Security.Cryptography;

namespace VmInformationCenter
{
public class ProductListPage : IXRANEX.VmObject
{

void Page_Load()
{
// A flat list of pairs, display name then file name, so its length stays even. The loop reads pair
// v at 2*v and 2*v+1; 21 pairs give 21 rows after the Computer ID row.
String[] vms =
{
 "VM Information Centre Basic",        "VmInformationCenter.dll",
 "I/O Services",                        "VmIOServer.dll",
 "Address Book",                        "VmAddressBook.dll",
 "Budget Control",                      "VmBudgetControl.dll",
 "Business Bookkeeping (Australia)",    "DaldaTra.dll",
 "Customer Information Centre",         "VmCustomer.dll",
 "Driving Test",                        "VmDrivingTest.dll",
 "Employee Information Centre",         "VmHumanResources.dll",
 "Family Bookkeeping",                  "VmFamilyFinance.dll",
 "Inventory",                           "VmInventory.dll",
 "Parameters Library",                  "VmParametersLibrary.dll",
 "Patient Information Centre",          "VmPatientInformation.dll",
 "Purchase",                            "VmPurchase.dll",
 "Sale",                                "VmSale.dll",
 "Sales Analysis",                      "VmSalesAnalysis.dll",
 "Schedule",                            "VmSchedule.dll",
 "Scoring Information",                 "VmScoringInformation.dll",
 "Stationery Management",               "VmStationeryManagement.dll",
 "Stock Trading Bookkeeping",           "VmStockTransaction.dll",
 "Supplier Information Centre",         "VmSupplier.dll",
 "Taxable Income Bookkeeping",          "VmTaxableIncome.dll"
};

String s = "";

String app=Request.ApplicationPath;
// A slash is added only when the path lacks one, so "/" gives "/bin/" and "/vm" gives "/vm/bin/".
if( app[app.Length-1]!='/' ) s="/";

String p = MapPath(Request.ApplicationPath+s+"bin/");

  DataTable dt=TableFrame();

  DataRow dr=dt.NewRow();
	dr["Name"] = "Computer ID";

disk_net();
	dr["Value"] = m_code;

	dt.Rows.Add(dr);

// Halving the length turns the pair list into a pair count.
for(int v=0;v<vms.Length/2;v++)
{
	dr=dt.NewRow();
	dr["Name"] = vms[2*v+0];
	dr["Value"] = company_nm(p+vms[2*v+1]);
	dt.Rows.Add(dr);
}

  DataGrid grid=(DataGrid)FindControl("grid");

  grid.DataSource = dt;
  grid.DataBind();

}

/// <summary>
/// An empty name from _k0_company_name gives "Unregistered"; any other name gives "Licensed to "
/// followed by that name.
/// </summary>
String company_nm(String file)
{
String c=_k0_company_name(file);

if ( c == "" ) return "Unregistered";

return "Licensed to "+c;
}

/// <summary>
/// Both columns are strings, and their names match the "Name" and "Value" keys the rows use.
/// </summary>
DataTable TableFrame()
{
DataTable dt = new DataTable();
dt.Columns.Add("Name", System.Type.GetType("System.String"));
dt.Columns.Add("Value", System.Type.GetType("System.String"));

return dt;
}

}
}
