<%@ Application Codebehind="src/Global.asax.cs" Inherits="Site.WebApiApplication" Language="C#" %>
