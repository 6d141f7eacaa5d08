<%@ Application Codebehind="Global.asax.cs" Inherits="WebRole1.Global" Language="C#" %>
