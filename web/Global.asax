<%@ Application Language="C#" %>
<script runat="server">
	void Application_Start(object sender, EventArgs e)
	{
		Application["VmInformationCenterDB"]=System.Configuration.ConfigurationManager.AppSettings["VmInformationCenterDB"];
		Application["VmDBType"]=int.Parse(System.Configuration.ConfigurationManager.AppSettings["VmDBType"]);
		new VmIOServices.IOServices(this, Application["VmInformationCenterDB"]);
	}
</script>
