<%@ Page Language="C#" Inherits="VmAdministration.Logout" %>
<html><head><title>Sign out</title></head><body><p>Signed out. <a href="../index.htm">Back</a></p></body></html>
