<%@ Page Language="C#" AutoEventWireup="true" Inherits="Assets.AssetSections.Assets_AssetSections_AwsEc2Instance" %>
<%
    var subnetURL = LS.General.PathPrefix() + "Asset/Aws/SummarySections/awsconfig.aspx?AssetID=" + Request["AssetId"] + "&subdet=";
    Server.Execute(subnetURL + "AWSInterfaces");
    Server.Execute(subnetURL + "AWSVolumes");
    Server.Execute(subnetURL + "AWSSecurityGroups");
%>
