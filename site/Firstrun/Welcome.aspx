<%@ Page EnableEventValidation="False" Debug="false" Language="C#"
    AutoEventWireup="false" Inherits="System.Web.UI.Page" %>
<%@Import Namespace="LS" %>

<div id="firstrunWelcome" class="firstrunTopic">
    <h3>Welcome to Lan<span style="color: #FF8A00;">sweeper</span>!</h3>
    <div id="firstrunWelcomeText">
        <p>
            Within 5 minutes, you'll be ready to scan the assets in your network. This wizard guides you through the process of unlocking your Ralvorix installation and setting up an initial scanning configuration.
        </p>
        <p>
            You can always change these settings at a later time or submit additional network segments for scanning.
        </p>
    </div>
</div>
