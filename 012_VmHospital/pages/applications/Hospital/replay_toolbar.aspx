<%@ Page Language="C#" Inherits="VmHospital.replay_toolbar" %>
<html><head><title>Replay</title><%= License %><%= js %></head><body><form runat="server">
<input type="hidden" id="LeftT" runat="server" /><input type="hidden" id="TB" runat="server" />
<input type="hidden" id="PatientName" runat="server" /><input type="hidden" id="PatientID" runat="server" />
<input type="hidden" id="StartTime" runat="server" /><input type="hidden" id="EndTime" runat="server" /><input type="hidden" id="Bed" runat="server" />
<input type="hidden" id="HV1" value="0" runat="server" /><input type="hidden" id="HV2" value="0" runat="server" /><input type="hidden" id="HV3" value="4" runat="server" />
<input type="submit" value="Show" />
</form></body></html>
