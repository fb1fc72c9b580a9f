<%@ Page Title="" Language="C#" MasterPageFile="~/configuration/Config.master" AutoEventWireup="true"
    Inherits="configuration_WebUsers_Default" EnableEventValidation="false" EnableViewState="false"
    ResponseEncoding="utf-8" %>

<asp:Content ID="Content2" ContentPlaceHolderID="HeadContent" runat="Server">
    <link rel="stylesheet" media="screen" type="text/css" href="<%=LS.General.PathPrefix() %>css/colorpicker/colorpicker.css" />
    <script type="text/javascript" src="<%=LS.General.PathPrefix() %>js/colorpickerv2.js"></script>
    <title>Website Access | Configuration</title>
    <style type="text/css">
    #customlayouttbl td
    {
        border:1px solid #B6B6B6;
        font-size:12px;
        padding:4px 7px;
        text-align:left;
    }
    
    #customlayouttbl td td
    {
        border: none !important;
        padding: 0px;
    }
    
    #customlayouttbl td 
    {
        font-weight: bold;   
    }
    
    .colorSelect 
    {
        cursor: pointer;   
        width: 23px
    }
    #headerbgexample, #footerbgexample, #loginmessagediv {
        min-width: 100px;
    }
    .bootstrap-select.btn-group .btn .filter-option {
        line-height: 16px;
    }
  </style>
    <script type="text/javascript">
             window.tables = new Array();
             $(document).ready(function () {

                 //set menu act
                 $("#navigationLeft a#webaccess").addClass("active");
                 //Config tables

                 $("#tsysWebroles tr td:not(.lock, .dummy)").editable("WebUserActions.aspx",
            {

                height: "16px",
                "submitdata": function (value, settings) {




                    //get action
                    var act = $(this).closest("table").attr("id");




                    return GetSubmitJSONrowUn(this, act); //get and return jsonRow data
                },
                onerror: function (settings, original, xhr) { CustomAlert(xhr.responseText, "Error", "error"); },
                "select": true,
                "tooltip": "Click to edit",
                "onsubmit": function (settings, original) {

                    $(this).children().first().attr("class", $(this).parent().attr("class"));
                    $(this).children().first().addClass("nospecialsigns"); //auto add specialsign checking

                    //Validate !!!
                    $(this).validate();
                    var isValid = $(this).valid();
                    if (!isValid) return false;

                    var val = $(".netbios", this).attr("value") || "";
                    if ($(".netbios", this).hasClass("windowslogin")) val = val.substr(1, val.length);
                    if (val.indexOf(".") != -1) {

                        settings.onblur = "ignore"; //LOST FOCUS FIX
                        var v = confirm("A netbiosname normally doesn't contains a '.',\n\r are you sure this is correct?");
                        if (!v) isValid = false;
                    }
                    return (isValid);
                },
                "callback": function (data) {
                    HighlightObject(this); //animate
                },
                data: function (data) {
                    return data;
                },
                intercept: function (jsondata) {
                    var obj = jQuery.parseJSON(jsondata);


                    if (!obj.Error) {
                        var v = obj.AddedRows[0][0];
                        return (v);

                    } else {


                        CustomAlert(obj.Emsg, "Error", "error");
                        return (obj.AddedRows[0][0]);
                    }
                }

            });

                 $('.colorSelect').each(function () {
                     var dit = $(this);
                     initiateColorpicker(dit, function (colpkr) {
                         $.post('<%=LS.General.PathPrefix() %>configuration/WebUsers/WebUserActions.aspx?action=loginlayout', { name: dit.attr('id'), value: rgb2hex(dit.css('backgroundColor')) }, function (data) {
                                data = JSON.parse(data);
                                if (data.Error) CustomAlert(data.Emsg, 'Error', 'error');
                                else showCustomLayout(data.AddedRows[0]);
                            });
                      });
                 });

                 $('#banner').selectpicker(
                 {
                     showIcon: true
                 });

                 $('#loginmessage').cleditor({
                     width: '420px',
                     height: '200px',
                     controls:
                         "bold italic underline strikethrough subscript superscript font removeformat | undo redo | " +
                             "link unlink | cut copy paste pastetext | source"
             });
                 $("#loginmessage").cleditor().change(function () { changeLoginLayout($("#loginmessage")); });

                 $('#loginmessageposition').selectpicker({ width: '120px', showIcon: true });
             });




                 /* This function find closest table row and returns JSON data (td.title:value) */
                 function GetSubmitJSONrowUn(from, action) {


                     //get table Json
                     var row = "";
                     $(from).closest("tr").map(function () {
                         return $(this).find('td').map(function () {
                             var title = $(this).attr("axis");


                             var v = $(this).html().replace(/\\/g, "\\\\"); // replace escape char !!!
                             v = v.replace(/"/g, '\\"'); // replace " char !!!

                             if ((title != undefined && title != "") && $(this).has('form').length == 0 && $(this).index() != $(from).index()) { //IE7 title BUG ""

                                 row += '"' + $.trim(title) + '":"' + $.trim(v) + '",'; //FIX ",,"
                                 return '"' + $.trim(title) + '":"' + $.trim(v) + '",';
                             }
                         }).get();
                     }).get();
                     //Add original value=>PK issues
                     var orv = $.trim(from.revert).replace(/\\/g, "\\\\");
                     orv = orv.replace(/"/g, '\\"'); // replace " char !!!
                     row += '"originalvalue":"' + orv + '",';

                     //addrowid
                     var rowid = $(from).closest("tr").attr("id");
                     if (rowid != undefined) row += '"row_id":"' + rowid + '",';


                     //if is checkbox or select ADD value
                     if ($(from).is("input:checkbox")) {
                         var value = $(from).prop("checked") ? 1 : 0;
                         row += '"' + $(from).prop("title") + '":"' + value + '",';
                     } else if ($(from).is("select")) {
                         var value = $(from).val();
                         row += '"' + $(from).prop("title") + '":"' + value + '",';
                     }

                     row += '"action":"' + $.trim(action) + '"}'; //Add action
                     var ret = "{" + row;



                     ret = $.parseJSON(ret);

                     return ret;
                 }
                 
                $(document).on('change', '#enableHttps', function (e) {
                    var value = $(this).is(":checked");
                    
                    $("#httpsPort").prop("disabled",!value);
                    $.post("<%=LS.General.PathPrefix() %>configuration/WebUsers/WebUserActions.aspx?action=toggleHttps&value="+value);
                });
            
                 $(document).on('change', '#adminlogin', function () {
                     var element = $(this);
                     $.post('<%=LS.General.PathPrefix() %>configuration/WebUsers/WebUserActions.aspx?action=customlogin', { adm: (element.attr('id') == 'customlogin' && element.prop('checked') ? '1' : ($('#adminlogin').prop('checked') ? '1' : '0')) }, function (data) {
                        data = JSON.parse(data);
                        if(data.Error) {
                            CustomAlert(data.Emsg === 'ex1' ? 'You can\'t turn this off while being logged in as Built-in admin.' : (data.Emsg === 'ex3' ? 'No other users seem to have website configuration permissions.' : data.Emsg), 'Error', 'error');
                            element.prop('checked', true);
                        }
                        if(data.Emsg === 'ex2') CustomAlert('No other users seem to have website configuration permissions. Make sure you either add this role to a user <br/> or have got Windows groups or users configured for a role with this permission.', 'Info', 'info');
                     });
                 });

                $(document).on('change', '#showbanner', function () { bannerChange($(this)); });
                $(document).on('change', '#banner', function () { bannerChange($(this)); });
                function bannerChange(element) {
                    $.post('<%=LS.General.PathPrefix() %>configuration/WebUsers/WebUserActions.aspx?action=setbanner', { showbanner: ($('#showbanner').prop('checked') ? '1' : '0'), banner: $('#banner').val() }, function (data) {
                        data = JSON.parse(data);
                        if (data.Error) CustomAlert(data.Emsg, 'Error', 'error');
                    });
                }
                $(document).on('click', '#showbannerexample', function (e) {
                    e.preventDefault();
                    if($('#banner').val() != '') $.get('<%=LS.General.PathPrefix() %>customdata/' + $('#banner').val(), function (data) {
                        CustomConfirmdialog(data, function (conf) {
                        }, '2');
                    }).fail(function() {
                        CustomAlert('File not found.', 'Error', 'error');
                    });
                    else CustomAlert('No filename filled in.', 'Error', 'error');
                });
                $(document).on('focusout', '#customlayouttbl input[type="text"], #customlayouttbl textarea', function (e) {
                    if ($(this).attr('id') === 'loginheaderheight' || $(this).attr('id') === 'loginfooterheight') {
                        $(this).val(parseInt($(this).val()));
                        if ($(this).val() === 'NaN') $(this).val('35');
                    }
                    changeLoginLayout($(this));

                });
                $(document).on('change', '#customlayouttbl select', function (e) {
                    changeLoginLayout($(this));
                });
                $(document).on('change', '#customlayouttbl input[type="checkbox"]', function (e) {
                    changeLoginLayout($(this), $(this).prop('checked') ? 1 : 0);
                });
                function changeLoginLayout(element, val) {
                    if (!element.hasClass('colorSelect')) {
                        if (parseInt($('#loginheaderheight').val()) > 75 || parseInt($('#loginheaderheight').val()) < 16) $('#loginheaderheightwarning').show();
                        else $('#loginheaderheightwarning').hide();
                        if (parseInt($('#loginfooterheight').val()) > 75 || parseInt($('#loginfooterheight').val()) < 16) $('#loginfooterheightwarning').show();
                        else $('#loginfooterheightwarning').hide();
                        $.post('<%=LS.General.PathPrefix() %>configuration/WebUsers/WebUserActions.aspx?action=loginlayout', { name: element.attr('id'), value: (val === undefined ? element.val().trim() : val.trim()) }, function (data) {
                            data = JSON.parse(data);
                            if (data.Error) CustomAlert(data.Emsg, 'Error', 'error');
                            else {
                                element.val(element.val().trim());
                                showCustomLayout(data.AddedRows[0]);
                            }
                        });
                    }
                }
                $(document).on('keyup', '#customlayouttbl input', function (e) {
                    if (e.which === 13) $(this).blur();
                });
                function showCustomLayout(row) {
                    $('#headerbgexample').parent().html('<div id="headerbgexample" style="width: 350px; height: ' + row[1] + 'px; margin-top: 5px; background: ' + (row[2] != '' ? ('url(<%=LS.General.PathPrefix() %>customdata/' + row[2] + ') repeat') : row[3]) + ';"><img id="loginlogoexample" height="' + row[1] + '" alt="" src="<%=LS.General.PathPrefix() %>customdata/' + row[0] + '"/></div>');
                    $('#footerbgexample').parent().html('<div id="footerbgexample" style="padding: 0px 5px; font-weight: normal; line-height: ' + row[6] + 'px; height: ' + row[6] + 'px; margin-top: 5px; background: ' + (row[7] != '' ? ('url(<%=LS.General.PathPrefix() %>customdata/' + row[7] + ') repeat') : row[8]) + '; color: ' + row[5] + ';">' + row[4] + '</div>');
                    $('#loginmessagediv').css({ 'color': row[10], 'max-height':'135px', 'max-width':'250px', 'overflow':'auto' }).html(row[9]);
                    if (row[12] === '0') $('#headerbgexample').hide();
                    else $('#headerbgexample').show();
                    if (row[13] === '0') $('#footerbgexample').hide();
                    else $('#footerbgexample').show();
                    if(row[11] === '0') $('#loginmessagediv').hide();
                    else $('#loginmessagediv').show();
                    if ($('#loginmessageposition').val() === '2') $('#loginmessagediv').css({ 'bottom': '15px', 'top': 'auto' });
                    else $('#loginmessagediv').css({ 'bottom':'auto', 'top':'15px' });
                }

                $(document).on('change', '#enableHttps', function (e) {
                    var value = $(this).is(":checked");
                    
                    $("#httpsPort").prop("disabled",!value);
                    $.post("<%=LS.General.PathPrefix() %>configuration/WebUsers/WebUserActions.aspx?action=toggleHttps&value="+value);
                });

                $(document).on('change', '#httpsPort', function (e) {
                    var value = $(this).val();
                    $.post("<%=LS.General.PathPrefix() %>configuration/WebUsers/WebUserActions.aspx?action=changeHttpsPort&value="+value);
                });
                
                $(document).on('click', '#clearwebsiteaccess', function(e) {
                    e.preventDefault();
                    CustomConfirmdialog('Are you sure you want to give everyone access to the Ralvorix website?', function (data) {
                        if (data) {
                            $.post('<%=LS.General.PathPrefix() %>configuration/WebUsers/WebUserActions.aspx?action=clearwebsiteaccess', function(data) {
                                data = JSON.parse(data);
                                if(data.Error) CustomAlert(data.Emsg, 'Error', 'error');
                            });
                            $('#clearwebsiteaccess').hide();
                            $('#accessuserslist li').remove();
                            $('#webaccesseveryone').show();
                        }
                        else return false;
                    });
                });

                $(document).on('click', '#editwebsiteaccess', function(e) {
                    e.preventDefault();
                    StandardDialog('<%=LS.General.PathPrefix() %>configuration/WebUsers/WebUserActions.aspx?action=changewebsiteaccess', 'Change Website Access', function (data) {
                        data = JSON.parse(data);
                        if (data.Error)  CustomAlert(data.Emsg, 'Error', 'error');
                        else {
                            $('#accessuserslist li').remove();
                            if(data.AddedRows.length > 0) {
                                for(var i = 0; i < data.AddedRows.length; i++) {
                                    $('#accessuserslist').append('<li title="' + data.AddedRows[i][0] + '">' + data.AddedRows[i][0] + '</li>');
                                }
                                $('#clearwebsiteaccess').show();
                                $('#webaccesseveryone').hide();
                            }
                            else {
                                $('#clearwebsiteaccess').hide();
                                $('#accessuserslist li').remove();
                                $('#webaccesseveryone').show();
                            }
                        }
                    }); 
                });
  </script>
</asp:Content>
<asp:Content ID="Content1" ContentPlaceHolderID="MainContent" runat="Server">
  <div class="configbartop">WebServer Security</div>
  <table border="0" cellspacing="4" cellpadding="4" id="serverinfotbl">
    <tr>
      <td valign="top" style="width:110px;"><strong>WebServer:</strong></td>
      <td class="stippel"> <%if(LS.Strings.InStr(System.Environment.CommandLine.ToLowerInvariant(), "iisexpress.config") != -1) { %>IIS Express<%} else {%><%=HttpUtility.HtmlEncode(Request.ServerVariables["SERVER_SOFTWARE"])%><%} %></td>
    </tr>
    <tr>
      <td valign="top"><strong>Authentication:</strong></td>
      <td class="stippel"><% if (Request.IsAuthenticated) { %><table border="0" cellspacing="0" cellpadding="2">
        <tr>
          <td><input type="radio" name="radio" id="radio" value="radio" disabled="disabled"/></td>
          <td>Ask  for windows username and password</td>
        </tr>
        <tr>
          <td><input name="radio" type="radio" id="radio2" value="radio" checked="checked" /></td>
          <td><strong>Integrated  windows authentication</strong></td>
        </tr>
      </table><% } else { %><table border="0" cellspacing="0" cellpadding="2">
        <tr>
          <td><input name="radio" type="radio" id="radio" value="radio" checked="checked" /></td>
          <td><strong>Ask  for Windows username and password</strong></td>
        </tr>
        <tr>
          <td><input type="radio" name="radio" id="radio2" value="radio" disabled="disabled"/></td>
          <td>Integrated  windows authentication <img src="../../images/lightbulb.png" width="16" height="16" align="absbottom" style="margin-top: 5px;"/>
  <% if(LS.Strings.InStr(System.Environment.CommandLine.ToLowerInvariant(), "iisexpress.config") != -1)  { %>
   <a href="http://www.support-site.example/kb/30/How-to-enable-authentication-for-IIS-Express..html" target="_blank">Learn how to enable integrated authentication for IIS Express.</a>
   <% } else  if(LS.Strings.InStr(Request.ServerVariables["SERVER_SOFTWARE"].ToLowerInvariant(), "microsoft-iis") != -1)  { %>
           <a href="http://www.support-site.example/kb/31/How-to-enable-authentication-for-IIS..html" target="_blank">Learn how to enable integrated authentication for 
           <%=HttpUtility.HtmlEncode(Request.ServerVariables["SERVER_SOFTWARE"])%></a>
          <% } else { %>
          <a href="http://www.support-site.example/kb/32/How-to-enable-authentication-for-Ultidev..html" target="_blank">Learn how to enable integrated authentication for Ultidev Webserver</a>
          <% } %></td>
        </tr>
      </table
      ><% } %>
 </td>
    </tr>
    <% if (!Request.IsAuthenticated){ %><tr>
      <td valign="top"><strong>Built-in admin:</strong></td>
      <td class="stippel"><table cellpadding="2" cellspacing="0">
        <tr>
          <td valign="top"><input type="checkbox" data-description="Allow built-in admin" id="adminlogin" name="adminlogin" <%=(Boolean.Parse(config.Rows[0]["adminlogin"].ToString()) ? "checked=\"checked\"" : "")%>/></td>
          <td><label for="adminlogin">Allow built-in admin  (login: admin, password: admin)</label><span style="color:red"><br />
Warning: when this option is enabled, everyone will be able to log in with the default admin credentials.</span></td>
        </tr>
      </table></td>
    </tr><% }
        if(LS.Strings.InStr(System.Environment.CommandLine.ToLowerInvariant(), "iisexpress.config") != -1){ %>
    <tr>
      <td valign="top" ><strong>
        Https:
      </strong></td>
      <td class="stippel"><table border="0" cellspacing="0" cellpadding="2">
      
        <tr>
          <td><input type="checkbox" id="enableHttps" name="enableHttps" <%=(Boolean.Parse(config.Rows[0]["ForceHttps"].ToString()) ? "checked" : "")%> /></td>
          <td>Force https when configured<img alt="" src="<%=LS.General.PathPrefix()%>images/lightbulb.png" width="16" height="16" align="absbottom" style='margin-left: 10px'/> <span style="color:#3300FF">Restart your webserver to make this go in effect.</span></td>
        </tr>
      </table></td>
    </tr>
    <%} %>
    <tr>
      <td valign="top" ><strong>Website access:</strong></td>
      <td class="stippel"><table border="0" cellspacing="2" cellpadding="2">
        <tr>
          <td>
                <% string[] users = WebsiteAccess.Trim().Split(new [] { ',' }, StringSplitOptions.RemoveEmptyEntries); %>
                <span id="webaccesseveryone" style="color: #009900; width: 500px; float: left; <% if(users.Length > 0) {%>display: none;<% } %>">Access to everyone</span>
                <ul style="list-style: none; padding: 0px; margin: 0px; float: left; width: 500px; max-height: 350px; overflow-x: hidden; overflow-y: auto;" id="accessuserslist">
                    <%
                        foreach(string user in users)
                        { %>
                        <li title="<%=HttpUtility.HtmlEncode(user)%>"><%=HttpUtility.HtmlEncode(user)%></li>
                    <%  } %>
                </ul>
                <a href="" class="btn" style="float: left; margin-left: 10px;" id="editwebsiteaccess"><img width="14" height="14" src="<%=LS.General.PathPrefix() %>images/page_white_world.png">&nbsp;Edit</a>
                <a href="" class="btn" style="float: left; margin-left: 10px; <% if(users.Length == 0) { %>display: none;<% } %>" id="clearwebsiteaccess"><img width="14" height="14" src="<%=LS.General.PathPrefix() %>images/red_cross.png">&nbsp;Clear all</a>
          </td>
        </tr>
        <tr>
          <td><span style="color:#3300FF">By default <strong>all Windows accounts can access the console with minimal permissions</strong>, i.e. as a helpdesk user.<br />
Specify <strong>Windows user groups</strong> to limit website access.</span></td>
        </tr>
      </table></td>
    </tr>
    <tr>
      <td valign="top" ><strong>Reset settings:</strong></td>
      <td ><img src="<%=LS.General.PathPrefix() %>images/lightbulb.png" width="16" height="16" align="absbottom" /> <span style="color:#3300FF">If you lock yourself out of the website configuration, run &quot;ResetWebUserRoles.exe&quot; located in &quot;Ralvorix\Tools\&quot; folder to reset the website security.</span> <br />
        <br class="clear"/>
      <img src="<%=LS.General.PathPrefix() %>images/resetSecuritySettings.png" width="350"/></td>
    </tr>
  </table> 
  <% if (!System.Web.HttpContext.Current.User.Identity.IsAuthenticated){ %>
  <div class="configbar">Custom login page layout</div>
        <img alt="" src="<%=LS.General.PathPrefix() %>images/lightbulb.png" width="16" height="16" align="absbottom" /> <span style="color:#3300FF">Images are located, and can be put in <b>Program Files (x86)\Lansweeper\Website\customdata</b>.</span><br/><br/>
        <table id="customlayouttbl" style="border:1px solid #B6B6B6; box-shadow:#888888 0 1px 2px; border-collapse:collapse;">
            <tr>
                <td valign="top" style="border-bottom: none;"><label>Header</label></td>
                <td valign="top" style="border-bottom-color: rgb(255, 255, 255); border-right-color: rgb(255, 255, 255);">&nbsp;</td>
                <td valign="top" style="border-bottom-color: rgb(255, 255, 255);">
                    <table>
                        <tr>
                            <td><input type="checkbox" data-description="Show header" id="showloginheader" name="showloginheader" <%=((bool)customlayout["showloginheader"] ? "checked=\"checked\"" : "")%> style="margin-left: 0px;"/></td>
                            <td><label for="showloginheader">Show header</label></td>
                        </tr>
                    </table>
                </td>
                <td valign="top" rowspan="6" style="min-width: 350px;"><div id="headerbgexample" style="<%=(!(bool)customlayout["showloginheader"] ? "display: none; " : "")%>width: 350px; height: <%=HttpUtility.HtmlEncode(customlayout["loginheaderheight"]) %>px; margin-top: 5px; background: <%if(customlayout["loginheaderimg"].ToString() != "") { %> url(<%=LS.General.PathPrefix() %>customdata/<%=Uri.EscapeDataString(customlayout["loginheaderimg"].ToString()).Replace("%2F", "/")%>) repeat<%} else {%><%=HttpUtility.HtmlEncode(customlayout["loginheadercolor"]) %><%} %>;"><img id="loginlogoexample" height="<%=HttpUtility.HtmlEncode(customlayout["loginheaderheight"]) %>" alt="" src="<%=LS.General.PathPrefix() %>customdata/<%=HttpUtility.HtmlEncode(customlayout["logo"]) %>"/></div></td>
            </tr>
            <tr>
                <td style="border-bottom: none;border-top: none;"></td>
                <td valign="top" style="border-bottom: none;border-right:none;"><label>Logo</label></td>
                <td valign="top" style="border-bottom: none;border-left:none;"><input style="width: 424px;" class="stylish" type="text" id="loginlogo" name="loginlogo" value="<%=HttpUtility.HtmlEncode(customlayout["logo"]) %>"/></td>
            </tr>
            <tr>
                <td style="border-bottom: none;border-top: none;"></td>
                <td style="border-bottom: none;border-top: none;border-right:none;"><label for="loginheaderheight">Height (px)</label></td>
                <td style="border-bottom: none;border-top: none;border-left:none;">
                    <input style="width: 120px; float: left;" class="stylish" type="text" id="loginheaderheight" name="loginheaderheight" value="<%=HttpUtility.HtmlEncode(customlayout["loginheaderheight"]) %>" />
                    <span style="margin-left: 5px; display: none; float: left; margin-top: 5px;" id="loginheaderheightwarning" class="error">Value has to be between 16 and 75.</span>
                </td>
            </tr>
            <tr>
                <td style="border-bottom: none;border-top: none;"></td>
                <td style="border-bottom: none;border-top: none;border-right:none;"><label for="loginheaderimg">Image</label></td>
                <td style="border-bottom: none;border-top: none;border-left:none;"><input style="width: 424px;" class="stylish" type="text" id="loginheaderimg" name="loginheaderimg" value="<%=HttpUtility.HtmlEncode(customlayout["loginheaderimg"]) %>"/></td>
            </tr>
            <tr>
                <td style="border-bottom: none;border-top: none;"></td>
                <td style="border-bottom: none;border-top: none;border-right:none;"><label style="font-style: italic">or</label></td>
                <td style="border-bottom: none;border-top: none;border-left:none;"></td>
            </tr>
            <tr>
                <td style="border-bottom: none;border-top: none;"></td>
                <td style="border-bottom: none;border-top: none;border-right:none;"><label for="loginheadercolor">Color</label></td>
                <td style="border-top: none;border-left:none;"><input style="background-color: <%=HttpUtility.HtmlEncode(customlayout["loginheadercolor"]) %>" class=" stylish colorSelect" type="text" id="loginheadercolor" name="loginheadercolor" /></td>
            </tr>
            <tr>
                <td valign="top" style="border-bottom: none;"><label>Footer</label></td>
                <td valign="top" style="border-bottom-color: rgb(255, 255, 255); border-right-color: rgb(255, 255, 255);">&nbsp;</td>
                <td valign="top" style="border-bottom-color: rgb(255, 255, 255);">
                    <table>
                        <tr>
                            <td><input type="checkbox" data-description="Show footer" id="showloginfooter" name="showloginfooter" <%=((bool)customlayout["showloginfooter"] ? "checked=\"checked\"" : "")%> style="margin-left: 0px;"/></td>
                            <td><label for="showloginfooter">Show footer</label></td>
                        </tr>
                    </table>
                </td>
                <td valign="top" rowspan="7"><div id="footerbgexample" style="<%if(!(bool)customlayout["showloginfooter"]) { %>display: none;<%} %>padding: 0px 5px; font-weight: normal; line-height: <%=HttpUtility.HtmlEncode(customlayout["loginfooterheight"]) %>px; height: <%=HttpUtility.HtmlEncode(customlayout["loginfooterheight"]) %>px; margin-top: 5px; background: <%if(customlayout["loginfooterimg"].ToString() != "") {%>url(<%=LS.General.PathPrefix() %>customdata/<%=Uri.EscapeDataString(customlayout["loginfooterimg"].ToString()).Replace("%2F", "/")%>) repeat<%} else {%><%=HttpUtility.HtmlEncode(customlayout["loginfootercolor"]) %><%} %>; color: <%=HttpUtility.HtmlEncode(customlayout["loginfootertextcolor"]) %>;"><%=HttpUtility.HtmlEncode(customlayout["loginfootertext"]) %></div></td>
            </tr>
            <tr>
                <td style="border-bottom: none;border-top: none;"></td>
                <td style="border-bottom: none;border-right:none;"><label for="loginfootertext">Text</label></td>
                <td style="border-bottom: none;border-left:none;"><input style="width: 424px;" class="stylish" type="text" id="loginfootertext" name="loginfootertext" value="<%=HttpUtility.HtmlEncode(customlayout["loginfootertext"]) %>"/></td>
            </tr>
            <tr>
                <td style="border-bottom: none;border-top: none;"></td>
                <td style="border-bottom: none;border-top: none;border-right:none;"><label for="loginfootertextcolor">Text color</label></td>
                <td style="border-bottom: none;border-top: none;border-left:none;"><input style="background-color: <%=HttpUtility.HtmlEncode(customlayout["loginfootertextcolor"]) %>;" class="stylish colorSelect" type="text" id="loginfootertextcolor" name="loginfootertextcolor" /></td>
            </tr>
            <tr>
                <td style="border-bottom: none;border-top: none;"></td>
                <td style="border-bottom: none;border-top: none;border-right:none;"><label for="loginfooterheight">Height (px)</label></td>
                <td style="border-bottom: none;border-top: none;border-left:none;">
                    <input style="width: 120px; float: left;" class="stylish" type="text" id="loginfooterheight" name="loginfooterheight" value="<%=HttpUtility.HtmlEncode(customlayout["loginfooterheight"]) %>" />
                    <span style="margin-left: 5px; display: none; float: left; margin-top: 5px;" id="loginfooterheightwarning" class="error">Value has to be between 16 and 75.</span>
                </td>
            </tr>
            <tr>
                <td style="border-bottom: none;border-top: none;"></td>
                <td style="border-bottom: none;border-top: none;border-right:none;"><label for="loginfooterimg">Image</label></td>
                <td style="border-bottom: none;border-top: none;border-left:none;"><input style="width: 424px;" class="stylish" type="text" id="loginfooterimg" name="loginfooterimg" value="<%=HttpUtility.HtmlEncode(customlayout["loginfooterimg"]) %>"/></td>
            </tr>
            <tr>
                <td style="border-bottom: none;border-top: none;"></td>
                <td style="border-bottom: none;border-top: none;border-right:none;"><label style="font-style: italic">or</label></td>
                <td style="border-bottom: none;border-top: none;border-left:none;"></td>
            </tr>
            <tr>
                <td style="border-top: none;"></td>
                <td style="border-top: none;border-right:none;"><label for="loginfootercolor">Color</label></td>
                <td style="border-top: none;border-left:none;"><input style="background-color: <%=HttpUtility.HtmlEncode(customlayout["loginfootercolor"]) %>" class="colorSelect stylish" type="text" id="loginfootercolor" name="loginfootercolor" /></td>
            </tr>
            <tr>
                <td style="border-bottom: none;" valign="top"><label>Message</label></td><td valign="top" style="border-bottom-color: rgb(255, 255, 255); border-right-color: rgb(255, 255, 255);">&nbsp;</td>
                <td valign="top" style="border-bottom-color: rgb(255, 255, 255);">
                    <table>
                        <tr>
                            <td><input type="checkbox" data-description="Show message" id="showloginmessage" name="showloginmessage" <%=((bool)customlayout["showloginmessage"] ? "checked=\"checked\"" : "")%> style="margin-left: 0px;"/></td>
                            <td><label for="showloginmessage">Show message</label></td>
                        </tr>
                    </table>
                </td>
                <td rowspan="4" valign="top" style="background-color: #6D6D6D; position: relative;">
                    <div id="loginmessagediv" style="<%if(!(bool)customlayout["showloginmessage"]) { %>display: none; <%} %>font-weight: normal; padding: 15px; max-width: 500px; color: <%=HttpUtility.HtmlEncode(customlayout["loginmessagecolor"]) %>; background-color: #fff; border: 1px solid #555; box-shadow: #333333 0px 2px 7px; border-radius: 3px; text-align: center; position: absolute; right: 45px;<%=(customlayout["loginmessageposition"].ToString() == "2" ? "bottom: 15px;" : "top: 15px;") %>">
                        <%=customlayout["loginmessage"] %>
                    </div>
                </td>
            </tr>
            <tr>
                <td style="border-bottom: none;border-top: none;"></td>
                <td style="border-bottom: none;border-right:none;" valign="top"><label for="loginmessage">Text</label></td>
                <td style="border-bottom: none;border-left:none;"><textarea style="width: 279px;" class="stylish" id="loginmessage" name="loginmessage" rows="5" cols="46"><%=HttpUtility.HtmlEncode(customlayout["loginmessage"]) %></textarea></td>
            </tr>
            <tr>
                <td style="border-bottom: none;border-top: none;"></td>
                <td style="border-bottom: none;border-top: none;border-right:none;"><label for="loginmessagecolor">Text color</label></td>
                <td style="border-bottom: none;border-top: none;border-left:none;"><input style="background-color: <%=HttpUtility.HtmlEncode(customlayout["loginmessagecolor"]) %>" class="stylish colorSelect" type="text" id="loginmessagecolor" name="loginmessagecolor"/></td>
            </tr>
            <tr>
                <td style="border-top: none;"></td>
                <td style="border-top: none;border-right:none;"><label for="loginmessageposition">Position</label></td>
                <td style="border-top: none;border-left:none;">
                    <select id="loginmessageposition" name="loginmessageposition" style="width: 424px;" class="stylish">
                        <option value="1" <%if(customlayout["loginmessageposition"].ToString() == "1") { %>selected="selected"<%} %> data-content="<img width='16' height='16' align='absbottom' src='<%=LS.General.PathPrefix() %>images/document-hf-select.png'>&nbsp;Top">Top</option>
                        <option value="2" <%if(customlayout["loginmessageposition"].ToString() == "2") { %>selected="selected"<%} %> data-content="<img width='16' height='16' align='absbottom' src='<%=LS.General.PathPrefix() %>images/document-hf-select-footer.png'>&nbsp;Bottom">Bottom</option>
                    </select>
                </td>
            </tr>
        </table>
    <% } %>
  
  <br class="clear"/>
  <div class="configbar">Login popup message</div>
    <img src="<%=LS.General.PathPrefix() %>images/lightbulb.png" width="16" height="16" align="absbottom" /> <span style="color:#3300FF">The login popup message should be put in <b>Program Files (x86)\Lansweeper\Website\customdata</b>.</span><br/><br/>
    <table>
        <tr>
            <td><input type="checkbox" data-description="Show this page when a user enters the website" id="showbanner" name="showbanner" <%=(Boolean.Parse(config.Rows[0]["showbanner"].ToString()) ? "checked=\"checked\"" : "")%>/></td>
            <td><label for="showbanner">Show this page when a user enters the website:</label></td>
            <td>
                <%
                    {
                    System.Collections.Generic.IEnumerable<string> s= from string si in System.IO.Directory.GetFiles(System.Web.HttpContext.Current.Server.MapPath("~/")+"customdata", "*.*") where si.EndsWith(".aspx") || si.EndsWith(".html") select si;
                %>
                <select id="banner" name="banner">
                    <option value="">None selected...</option>
                    <%foreach(string si in s)
                     { 
                         if(si != "")
                         {
                            var splitted1 = si.Split('\\');
                            var v1 = splitted1[si.Split('\\').Length - 1];%>
                        <option value="<%=HttpUtility.HtmlEncode(v1) %>" <%if(v1 == config.Rows[0]["banner"].ToString()) {%>selected="selected"<%} %>><%=HttpUtility.HtmlEncode(v1) %></option>
                    <%   }
                     } %>
                </select>
            </td>
        </tr>
    </table>
    <br class="clear"/>
    <a href="#" id="showbannerexample" class="btn">Preview message</a>
    <br class="clear"/> <br/>
  <div class="configbar">Current Logged on Users</div>

    <table id="loggedonusers" cellspacing="0" cellpadding="0" class="configtable">
    <thead>
        <tr>
            <th class="dummy"></th>
            <th>&nbsp;</th>
            <th>Displayname</th>
            <th>IP Address</th>
            <th>User role permissions</th>
        </tr>
    </thead>
        <tbody>
            <%foreach(KeyValuePair<string, LS.Models.WebUser> d in sessions)
            {

                string tooltip = "Windows groups: \n";
                foreach (string group in d.Value.WindowsGroups)
                {
                    tooltip += "\t" + group + "\n";
                }
                    
            %>
                <tr>
                    <td class="dummy"></td>
                    <td class="lock"><img src="<%=LS.General.PathPrefix()%>images/user-white.png" width="16" height="16"  title="<%=HttpUtility.HtmlEncode(tooltip) %>"/></td>
                    <td class="lock">
                        <% if(!(d.Value.UserDomain == "..") || !(d.Value.UserName == "Unauthenticated")) {%>
                            <a href="<%=LS.General.PathPrefix()%>User.aspx?username=<%=HttpUtility.UrlEncode(d.Value.UserName)%>&userdomain=<%=HttpUtility.UrlEncode(d.Value.UserDomain)%>" class="popup" rel="u||<%=HttpUtility.UrlEncode(d.Value.UserDomain)%>||<%=HttpUtility.UrlEncode(d.Value.UserName)%>" style="color: #0084B4;" title="<%=HttpUtility.HtmlEncode(tooltip) %>"><%=HttpUtility.HtmlEncode(d.Value.Displayname)%></a>
                        <% } else { %>
                            <span>Built-in Admin</span>
                        <% } %>
                    </td>
                    <td class="lock"><%=HttpUtility.HtmlEncode(d.Value.IP)%></td>
                    <% System.Text.StringBuilder activeRoles = new System.Text.StringBuilder();
						foreach(LS.Enums.Permission p in d.Value.WebRoles)
						{
							activeRoles.Append(LS.Models.WebUser.GetPermissionDescription(p) + ", ");
						}
                        %>
                    
                    <td class="lock" style="max-width: 1000px; overflow: hidden; text-overflow: ellipsis" title="<%=activeRoles.ToString().TrimEnd(new char[] {' ', ',' })%>">
                        <%=HttpUtility.HtmlEncode(activeRoles.ToString().TrimEnd(new char[] {' ', ',' }))%>
                    </td>
                   
                </tr>
            <%} %>
        </tbody>
    </table>
    <%} %>
</asp:Content>
