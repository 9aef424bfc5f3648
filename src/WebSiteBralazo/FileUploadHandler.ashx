<%@ WebHandler Language="C#" CodeBehind="FileUploadHandler.ashx.cs" Class="WebSiteBralazo.FileUploadHandler" %>
