<%@ Page Language="C#" AutoEventWireup="true" Inherits="WebrolesChanges" EnableViewState="false" EnableEventValidation="false" ValidateRequest="true" %>

<p>
    Welcome to Ralvorix 6.0!
</p>
<p>
    You'll notice we've made some changes to website permissions. 
    A single field, located <a href="<%= LS.General.PathPrefix() %>configuration/WebUsers/" target="_blank">here</a>, now controls basic access to the Ralvorix web console. 
    In addition, <a href="<%= LS.General.PathPrefix() %>configuration/HelpdeskUsers/" target="_blank">this page</a> allows you to define custom sets of console permissions, so-called "roles", and assign users to them. 
    Permissions from previous Ralvorix releases are still available. We've added many new ones as well, to accommodate the new help desk features.
</p>
