<%@ Page Language="C#" AutoEventWireup="true" Inherits="Assets.AssetSections.Assets_AssetSections_AwsEc2VPC" %>
<%
    var subnetURL = LS.General.PathPrefix() + "Asset/Aws/SummarySections/awsconfig.aspx?AssetID=" + Request["AssetId"] + "&subdet=";
    Server.Execute(subnetURL + "AWSSubnets");
    Server.Execute(subnetURL + "AWSVPCSecurityGroups");
    Server.Execute(subnetURL + "AWSInstances");
%>
