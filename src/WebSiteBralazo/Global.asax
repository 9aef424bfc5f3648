<%@ Application Codebehind="Global.asax.cs" Inherits="WebSiteBralazo.Global" Language="C#" %>
