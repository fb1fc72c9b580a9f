<%@ Page Language="C#" AutoEventWireup="true" Inherits="MainMaster_WarningsFeaturesInfo" %>
<% if (LS.User.Current().IsInRole(LS.Enums.Permission.Configuration) && (!Licence.HasAccessToFeatures() || Above95Percent) || (LS.User.Current().IsBrowserDeprecated || ShowNewFeatures)) { %>
<div style="display: inline-block; margin-top: 8px; margin-right: 10px; width: 20px;" id="licensewarnings">
    <a href="#" style="color: #ffffff; padding-top: 2px;"><img src="<%= LS.General.PathPrefix() %>images/Warning16.png" align="absbottom" alt="" width="16" height="16"/><span></span></a>
    <div style="<% if (NewFeaturesShown || NewFeatures.Count == 0) { %>display: none;<% } %>min-width: 380px; border-radius:5px" id="licensewarningsdiv">
        <p class="rightmenuitemarrow" style="background-image: url(<%= LS.General.PathPrefix() %>images/tarrow.png); width: 16px; height: 16px; display: block; position: fixed; top:28px; *top: 55px; right: 257px; padding: 0px; margin: 0px; border: none;"></p>
        <%
            int rowIndex = 0;
            int iconSize = 32;
        %>
        <div style="max-height: 600px; overflow-y: auto; overflow-x: hidden;">
            <% if (ShowNewFeatures) { %>
                <article id="menuFeatureInfos">
                    <table style="border-collapse: collapse; width: 100%;">
                        <tbody>
                            <% for (int i = 0; i < NewFeatures.Count; i++) {
                                   if (Licence.HasAccessToFeatures() || !NewFeatures[i].IsGated) {
                                       if (i == 0 || NewFeatures[i].Version != LS.User.Current().NewFeatures[i - 1].Version) { %>
                                        <tr>
                                            <td colspan="3">
                                                <p style="float: left; border: none;">New <%: NewFeatures[i].Version %> Features:</p>
                                            </td>
                                        </tr>
                                    <% } %>
                                    <tr>
                                        <td>
                                            <img alt="" src="<%= LS.General.PathPrefix() %>images/<%: NewFeatures[i].Icon %>" width="<%: iconSize %>" height="<%: iconSize %>"/>
                                        </td>
                                        <td>
                                            <dl>
                                                <dd>
                                                    <strong><%: NewFeatures[i].Name %></strong>
                                                </dd>
                                                <dd>
                                                    <a href="<%: NewFeatures[i].Link %>?data=<%: FeatureWarningQuerystring %>" target="_blank"><b>More info</b></a>
                                                </dd>
                                            </dl>
                                        </td>
                                        <td style="width: 64px; vertical-align: middle;" class="stoppropagation">
                                            <div class="closeFeatureInfo" data-featureid="<%: NewFeatures[i].FeatureId %>">
                                                <img alt="" src="<%= LS.General.PathPrefix() %>images/closesmall.png" width="10" height="10" align="absmiddle">&nbsp;Dismiss
                                            </div>
                                        </td>
                                    </tr>
                                <% }
                               } %>
                        </tbody>
                    </table>
                </article>
            <% } %>
            <% if (LS.User.Current().IsBrowserDeprecated || LS.User.Current().IsInRole(LS.Enums.Permission.Configuration) && (!Licence.HasAccessToFeatures() || Above95Percent)) { %>
                <article>
                    <table style="border-collapse: collapse; width: 100%;">
                        <tbody>
                            <tr>
                                <td id="gatingWarningHeader" colspan="3" <% if (ShowNewFeatures) { %>style="border-top: solid 3px lightgrey;"<% } %>>
                                    <p style="float: left; border: none;">Warnings:</p>
                                </td>
                            </tr>
                            <% if (Above95Percent) { %>
                                <tr <% if (rowIndex % 2 == 0) { %>style="background-color: #f6f6f6;"<% } %>>
                                    <td>
                                        <img alt="" src="<%= LS.General.PathPrefix() %>images/Warning32.png" width="<%: iconSize %>" height="<%: iconSize %>"/>
                                    </td>
                                    <td colspan="2">
                                        <dl>
                                            <dd>
                                                You've reached <b><%: PercentageInUse %>&#37;</b> of your asset limit.
                                            </dd>
                                            <dd>
                                                <a href="https://licensing.example/upgradelicense/limitnear/?data=<%: FeatureWarningQuerystring %>" target="_blank"><b>Upgrade Your License</b></a>
                                            </dd>
                                        </dl>
                                    </td>
                                </tr>
                                <% rowIndex++;
                               } %>
                            <% foreach (string[] gatedFeature in GatedFeatures) { %>
                                <tr style="<% if (rowIndex % 2 == 0) { %>background-color: #f6f6f6;<% } %>">
                                    <td>
                                        <img alt="" src="<%= LS.General.PathPrefix() %>images/<%: gatedFeature[0] %>" width="<%: iconSize %>" height="<%: iconSize %>"/>
                                    </td>
                                    <td>
                                        <dl>
                                            <dd>
                                                <%: gatedFeature[1] %> Disabled.
                                            </dd>
                                        </dl>
                                    </td>
                                    <td>
                                        <dl>
                                            <dd>
                                                <a href="https://licensing.example/<%: gatedFeature[2] %>/?data=<%: FeatureWarningQuerystring %>" target="_blank"><b>Enable</b></a>&nbsp;&nbsp;
                                            </dd>
                                        </dl>
                                    </td>
                                </tr>
                                <% rowIndex++;
                               } %>
                            <% if (LS.User.Current().IsBrowserDeprecated) { %>
                                <tr <% if (rowIndex % 2 == 0) { %>style="background-color: #f6f6f6;"<% } %>>
                                    <td>
                                        <img alt="" src="<%= LS.General.PathPrefix() %>images/Unsupported.png" width="<%: iconSize %>" height="<%: iconSize %>"/>
                                    </td>
                                    <td>
                                        <div style="margin: 5px 0px 5px 5px;">Your web browser is unsupported.<br/>Use one of these browsers instead to enjoy Ralvorix at its full potential: <br/><b>Internet Explorer 11</b>, <b>Firefox</b> or <b>Chrome</b>.</div>
                                    </td>
                                </tr>
                            <% } %>
                        </tbody>
                    </table>
                </article>
            <% } %>
        </div>
    </div>
</div>
<% } %>
