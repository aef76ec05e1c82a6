<%@ Page Language="C#" %>
<html><head><title>Information Center</title></head>
<frameset rows="40,*">
  <frame name="header" src="frame/header.aspx" />
  <frameset cols="240,*">
    <frameset rows="50%,*">
      <frame name="contents" src="frame/contents.aspx" />
      <frame name="treemenu" src="about:blank" />
    </frameset>
    <frameset rows="30,*">
      <frame name="banner" src="frame/banner.aspx" />
      <frame name="main" src="about:blank" />
    </frameset>
  </frameset>
</frameset></html>
