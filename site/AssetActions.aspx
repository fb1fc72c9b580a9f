<%@ Page ResponseEncoding="utf-8" Language="C#" AutoEventWireup="true" Inherits="AssetActions" EnableViewState="false" EnableEventValidation="false" %>
<% LS.General.CheckWebsiteAccess(); %><% if (!IsPostBack && Request["action"] == "addcomment")
   { %><form id="frmAddComment" runat="server" class="frmConfigPopup">
      <label>Comment:&nbsp;</label>
      <textarea name="txtcomment" cols="60" rows="6" id="txtComment" class="required"></textarea>
  </form>
<%} %><%-- Adding document --%><% if (!IsPostBack && Request["action"] == "addDoc"){%><form runat="server" id="adddocfrm" method="post" enctype="multipart/form-data" class="frmConfigPopup"> 
    <table cellpadding="2" style="font-family:Arial, Helvetica, sans-serif;font-size:12px">
        <tr>
            <td>File location:</td>
            <td><asp:FileUpload runat="server" ID="fileup"  style="width:250px;"/></td>
        </tr>
        <tr>
            <td><label>Display name:</label></td>
            <td><asp:TextBox runat="server" ID="txtdocname" CssClass="filename" style="width:250px;"/></td>
        </tr>
        <tr class="ui-state-error">      
            <td colspan="2">
               <%if (Request["error"] != "") {%> <span class="ui-state-error-text" style="color: red;"><%=Server.HtmlEncode(Request["error"]) %></span>  <%} %>  
            </td>
        </tr>
    </table>
    <div style="visibility: hidden">
    <asp:Button runat="server" ID="btnOK" Text="<%$Translate:upload%>"/>
    </div>
</form>

<div style="visibility:hidden; text-align: center; vertical-align: central" id="loading" >
    <img src="<%=LS.General.PathPrefix()%>images/loading.gif" />
    <br class="clear"/>
    <span>Uploading File to the webserver ...</span>
</div>
<%} %><%-- Add asset to asset group --%><%if (!IsPostBack && Request["action"] == "addtogroup") { %>
  
    <style type="text/css">

        addtogroupfrm.verror {
            margin-left: 10px;
        }
    
        select.verror {
            box-shadow: 0 0 1px 1px red;
        }

    </style>

    <script type="text/javascript">
        $(document).ready(function () {
            $('#addtogroupfrm').parent().parent().parent().find(".ui-dialog-buttonset button:first-child").addClass("ui-state-disabled");
            $('#addtogroupfrm').parent().parent().parent().find(".ui-dialog-buttonset button:first-child").prop("disabled", true);

            if ($("#AddToGroupSelect option").length == 0) {
                $("#AddToGroupSelect").hide();
            }

            $('#addAssetGroup').on('click', function (e) {
                e.preventDefault();
                StandardAppendDialog(this.href, "Add Assetgroup", function (data) {
                    var obj = jQuery.parseJSON(data);
                    if (!obj.Error) {
                        $('#AddToGroupSelect').append('<option selected="selected" value="' + obj.AddedRows[0][2] + '" title="' + obj.AddedRows[0][0] + '">' + obj.AddedRows[0][0] + '</option>');
                        var optionTop = $('#AddToGroupSelect').find('[value="' + obj.AddedRows[0][2] + '"]').offset().top;
                        var selectTop = $('#AddToGroupSelect').offset().top;
                        $('#AddToGroupSelect').scrollTop($('#AddToGroupSelect').scrollTop() + (optionTop - selectTop));
                        $("#AddToGroupSelect").show();
                        $('#addtogroupfrm').parent().parent().parent().find(".ui-dialog-buttonset button:first-child").removeClass("ui-state-disabled");
                        $('#addtogroupfrm').parent().parent().parent().find(".ui-dialog-buttonset button:first-child").prop("disabled", false);
                    } else {
                        $('#DialogLoaderAppend' + window.numberOfAppendDialogs).parents(".ui-dialog").first().find(".ui-dialog-buttonpane .verror").remove();
                        $('#DialogLoaderAppend' + window.numberOfAppendDialogs).parents(".ui-dialog").first().find(".ui-dialog-buttonpane").append("<div class='verror'><span class='rred'>Error while saving:<br /> " + obj.Emsg + "</span><br></div>");
                        return false;
                    }
                });
            });

            $(document).off('click', '#AddToGroupSelect');
            $(document).on('click', '#AddToGroupSelect', function () {
                if($("#AddToGroupSelect :selected").length > 0) {
                    $('#addtogroupfrm').parent().parent().parent().find(".ui-dialog-buttonset button:first-child").removeClass("ui-state-disabled");
                    $('#addtogroupfrm').parent().parent().parent().find(".ui-dialog-buttonset button:first-child").prop("disabled", false);
                }
                else {
                    $('#addtogroupfrm').parent().parent().parent().find(".ui-dialog-buttonset button:first-child").addClass("ui-state-disabled");
                    $('#addtogroupfrm').parent().parent().parent().find(".ui-dialog-buttonset button:first-child").prop("disabled", true);
                }
            });
        });
    </script>

    <form runat="server" id="addtogroupfrm" method="post" enctype="multipart/form-data" class="frmConfigPopup" style="max-width: 570px;">
        <% System.Data.DataTable AssetGroups = LS.DB.ExecuteDataset("SELECT AssetGroupID, AssetGroup FROM tblAssetGroups WHERE Builtin=0 AND Dynamic = 0 OR Dynamic IS NULL ORDER BY AssetGroup"); %>
        <select class="required" name="AddToGroupSelect" id="AddToGroupSelect" size="10" multiple="multiple" style="float: left; margin-right: 20px; max-height: 160px; margin-left: 10px;max-width: 550px;overflow: auto;width:auto;min-width:160px;">
            <% foreach(System.Data.DataRow assetGroup in AssetGroups.Rows) {%>
                <option value="<%=assetGroup["AssetGroupID"] %>" title="<%=Server.HtmlEncode(assetGroup["AssetGroup"].ToString())%>"><%=Server.HtmlEncode(assetGroup["AssetGroup"].ToString())%></option>
            <%} %>
        </select>
        <input id="ToAppend" type="hidden"/>
        <br class="clear"/>
        <a class="btn addnewgroup" id="addAssetGroup" href="<%=LS.General.PathPrefix()%>configuration/Assetgroups/AssetgroupsActions.aspx?action=frmAddGroup" style="float:left; margin-left: 10px; margin-top: 10px; margin-bottom: 10px;">
            <img width="10" height="10" style="padding-top:2px" src="<%=LS.General.PathPrefix()%>images/plus.png">
             Add new group
        </a>
    </form>
<%} %><%-- Edit comment --%><%if (!IsPostBack && Request["action"] == "editcomment") { %><form id="Form1" runat="server" class="frmConfigPopup">
      <label>Comment:&nbsp;</label>
      <textarea name="txtcomment" cols="60" rows="6" id="txtcomment"><%=comment %></textarea>
  </form>
<%} %><%-- QR codes --%><% if (!IsPostBack && Request["action"] == "qrcodes")
   { %>
   
   <link rel="stylesheet" media="screen" type="text/css" href="<%=LS.General.PathPrefix() %>css/colorpicker/colorpicker.css" />
   <script type="text/javascript" src="<%=LS.General.PathPrefix() %>js/colorpickerv2.js"></script>

   <script type="text/javascript">
       $(document).ready(function () {

           enableOptions();

           $('#colorSelect').ColorPicker({
               color: '#000000',
               onShow: function (colpkr) {
                   $(colpkr).show();
                   if (!$(colpkr).parent().hasClass('.ui-dialog')) $(colpkr).appendTo($('#DialogLoader').parent());
                   $(colpkr).css({ 'top': parseInt($('#colorSelect').position().top) + 65 + 'px', 'left': parseInt($('#colorSelect').position().left) + 7 + 'px' });
                   return false;
               },
               onHide: function (colpkr) {
                   $(colpkr).fadeOut(500);
                   return false;
               },
               onChange: function (hsb, hex) {
                   $('#colorSelect').css('backgroundColor', '#' + hex);
                   $('#colorSelect').css('color', '#' + hex);
                   $('#miniCode').css('backgroundColor', '#' + hex);
                   $('#color').val(hex);
               }
           });

           $(document).off('click', '#ToAppend');
           $(document).on('click', '#ToAppend', function () {
               StandardAppendDialog('<%=LS.General.PathPrefix()%>AssetActions.aspx?action=labeldocs&current=' + $('#ToAppend').val() + '&orientation=' + $('#orientation').val() + '&col=' + $('#color').val(), "Select Document Type", function (data) {
                   enableOptions(data);
                   $('#ToAppend').focus();
               });
           });

           $(document).off('change', '#orientation');
           $(document).on('change', '#orientation', function () {
               enableOptions();
           });

           $(document).off('click', '#textalign');
           $(document).on('click', '#textalign', function () {
               enableOptions();
           });

           $(document).off('change', '#url');
           $(document).on('change', '#url', function () {
               enableOptions();
           });

           $(document).off('change', '#titleposition');
           $(document).on('change', '#titleposition', function () {
               enableOptions();
           });

           function enableOptions(dat) {
               var doc = dat === undefined ? $('#ToAppend').val() : dat;
               switch (doc) {
                   case '2x2':
                   case '4x3':
                   case '5x4':
                       if ($('#orientation').val() == '2') disableCheckbox('textalign');
                       else enableCheckbox('textalign');
                       enableCheckbox('url');
                       break;
                   case '7x3':
                       if ($('#textalign').prop('checked')) disableCheckbox('url');
                       else enableCheckbox('url');
                       if ($('#orientation').val() == '1') disableCheckbox('textalign');
                       else enableCheckbox('textalign');
                       break;
                   case '8x3':
                   case '8x2':
                       disableCheckbox('textalign', 1);
                       enableCheckbox('url');
                       break;
                   default:
                       if ($('#orientation').val() == '1') disableCheckbox('textalign');
                       else enableCheckbox('textalign');
                       enableCheckbox('url');
                       break;
               }

               if ($('#textalign').prop('checked')) disableCheckbox('titleposition', 1);
               else enableCheckbox('titleposition');

               // will show how labels will look like
               $('#previewLabel').removeClass();
               if (doc == '2x2' || doc == '4x3' || doc == '5x4') {
                   if ($('#orientation').val() == 2) $('#previewLabel').addClass('lblNormal');
                   else $('#previewLabel').addClass('lblSideways');
               }
               else {
                   if ($('#orientation').val() == 2) $('#previewLabel').addClass('lblSideways');
                   else $('#previewLabel').addClass('lblNormal');
               }

               $('#miniCode').removeClass();
               if ($('#previewLabel').hasClass('lblNormal')) {
                   $('#miniCode').addClass('codeTop');
               }
               else {
                   if ($('#textalign').prop('checked')) $('#miniCode').addClass('codeLeft');
                   else $('#miniCode').addClass('codeCenter');
               }

               $('#miniTitle').removeClass();
               if ($('#previewLabel').hasClass('lblNormal')) {
                   if ($('#titleposition').prop('checked')) $('#miniTitle').addClass('miniTitleTop');
                   else $('#miniTitle').addClass('miniTitleBottom');

               }
               else {
                   if ($('#miniCode').hasClass('codeCenter')) {
                       if ($('#titleposition').prop('checked')) $('#miniTitle').addClass('miniTitleSideTop');
                       else $('#miniTitle').addClass('miniTitleSideBottom');
                   }
                   else $('#miniTitle').addClass('miniTitleRight');
               }

               $('#miniURL').removeClass();
               if ($('#url').prop('checked')) {
                   if ($('#previewLabel').hasClass('lblNormal')) {
                       if ($('#titleposition').prop('checked')) $('#miniURL').addClass('miniURLTop');
                       else $('#miniURL').addClass('miniURLBottom');

                   }
                   else {
                       if ($('#miniCode').hasClass('codeCenter')) {
                           if ($('#titleposition').prop('checked')) $('#miniURL').addClass('miniURLSideTop');
                           else $('#miniURL').addClass('miniURLSideBottom');
                       }
                       else $('#miniURL').addClass('miniURLRight');
                   }
               }
               else {
                   $('#miniURL').addClass('hide');
               }
           }

           // disables a checkbox, extra = should it be checked?
           function disableCheckbox(control, extra) {
               $('#' + control).parent().prev().children().addClass('grey');
               $('#' + control).attr('disabled', true);
               if (extra === undefined) $('#' + control).attr('checked', false);
               else $('#' + control).attr('checked', true);
           }

           // (re-)enable checkbox
           function enableCheckbox(control) {
               $('#' + control).parent().prev().children().removeClass('grey');
               $('#' + control).removeAttr('disabled');
           }

       });
   </script>
   
   <style type="text/css">
       .frmConfigPopup label {
           width: 110px;
       }
       #ToAppend:hover {
           background-color: lightblue;
           cursor: pointer;
       }
       .grey {
           color: grey;
       }
       .hide {
           display: none;
       }
       
       .lblSideways {
           width: 50px;
           height: 35px;
       }
       .lblNormal {
           width: 35px;
           height: 50px;
       }
       
       .codeCenter {
           left: 16px;
           top: 8px;
       }
       .codeLeft {
           left: 4px;
           top: 8px;
       }
       .codeTop {
           left: 8px;
           top: 8px;
       }
       
       .miniTitleRight {
           left: 33px;
           top: 12px;
       }
       .miniTitleTop {
           left: 13px;
           top: 3px;
       }
       .miniTitleSideTop {
           left: 22px;
           top: 3px;
       }
       .miniTitleBottom {
           left: 14px;
           top: 29px;
       }
       .miniTitleSideBottom {
           left: 22px;
           top: 29px;
       }
       
       .miniURLRight {
           left: 31px;
           top: 16px;
           *top: 1px;
       }
       .miniURLTop {
           left: 12px;
           top: 31px;
           *top: 14px;
       }
       .miniURLSideTop {
           left: 20px;
           top: 30px;
           *top: 14px;
       }
       .miniURLBottom {
           left: 12px;
           top: 32px;
           *top: 16px;
       }
       .miniURLSideBottom {
           left: 20px;
           top: 32px;
           *top: 16px;
       }
       
       .colorpicker {
           z-index: 10000;
           position: absolute;
           left: 100px;
           top: 100px;
       }
       #colorSelect:hover {
           cursor: pointer;
       }
   </style>

    <form id="getqrcodes" runat="server" method="post" enctype="multipart/form-data" class="frmConfigPopup" style="max-width: 280px;">
        <table cellpadding="2" style="font-family:Arial, Helvetica, sans-serif;font-size:12px">
            <tr>
                <td><label>Hostname:</label></td>
                <td>
                    <% string hostname = HttpContext.Current.Request.Url.Scheme + Uri.SchemeDelimiter + HttpContext.Current.Request.Url.Host + ":" + HttpContext.Current.Request.Url.Port + LS.General.PathPrefix();
                        if (LS.DB.ExecuteScalar("SELECT Qrcodehostname FROM TsysConfig WHERE Config='LSW' ").ToString() != "") hostname = LS.DB.ExecuteScalar("SELECT Qrcodehostname FROM TsysConfig WHERE Config='LSW' ").ToString(); %>
                    <input class="required" id="hostname" name="hostname" type="text" value="<%=HttpUtility.HtmlEncode(hostname) %>" style="width: 200px;"/>
                </td>
            </tr>
            <tr>
                <td><label>Save using:</label></td>
                <td>
                    <select id="typeselect" name="typeselect" style="width: 130px;">
                        <option value="1">Asset ID</option>
                        <option value="2">Asset Name</option>
                        <option value="3">Serial Number</option>
                    </select>
                </td>
            </tr>
            <tr>
                <td><label>Paper type:</label></td>
                <td>
                    <select id="papertype" name="papertype" style="width: 130px;">
                        <option value="1">A4 (Europe/Japan)</option>
                        <option value="2">Letter (America)</option>
                    </select>
                </td>
            </tr>
            <tr>
                <td><label>Page orientation:</label></td>
                <td>
                    <select id="orientation" name="orientation" style="width: 130px;">
                        <option value="1">Landscape</option>
                        <option value="2">Portrait</option>
                    </select>
                </td>
            </tr>
            <tr>
                <td><label>Document type:</label></td>
                <td>
                    <input class="required" readonly="readonly" id="ToAppend" name="ToAppend" type="text" value="5x3" style="width: 50px;"/>
                </td>
            </tr>
            <tr>
                <td><label for="textalign">Text next to code:</label></td>
                <td>
                    <input id="textalign" name="textalign" type="checkbox" checked="checked"/>
                </td>
            </tr>
            <tr>
                <td><label for="url">Show URL:</label></td>
                <td>
                    <input id="url" name="url" type="checkbox" checked="checked"/>
                </td>
            </tr>
            <tr>
                <td><label for="titleposition">Title on top of code:</label></td>
                <td>
                    <input id="titleposition" name="titleposition" type="checkbox"/>
                </td>
            </tr>
            <tr>
                <td><label>Color code:</label></td>
                <td>
                    <input type="text" id="colorSelect" style="width:20px; background-color: #000000"/>
                    <input type="hidden" id="color" name="color" value="000000"/>
                </td>
            </tr>
        </table>
    </form>
    
    <div id="previewLabel" class="lblSideways" style="border: solid 1px grey; position: absolute; bottom: 50px; left: 180px;">
        <img id="miniCode" src="<%=LS.General.PathPrefix()%>images/ralvorixQR.png" width="20" height="20" class="codeLeft" style="position: absolute; background-color: #000000;"/>
        <span id="miniTitle" class="miniTitleRight" style="border-top:solid 1px black; width: 7px; position: absolute;"></span>
        <span id="miniURL" class="miniURLRight" style="border-bottom:solid 1px blue; width: 12px; position: absolute;"></span>
    </div>
   <%} %><% if (!IsPostBack && Request["action"] == "labeldocs")
      { %>
      
      <style type="text/css">
          <%if(Request["orientation"] == "1"){ %>
              #exampleIMG {
              /* for firefox, safari, chrome, etc. */
              -webkit-transform: rotate(-90deg);
              -moz-transform: rotate(-90deg);
              /* for ie */
              filter: progid:DXImageTransform.Microsoft.BasicImage(rotation=3);
          }
          <%} %>
          </style>
      
      <script type="text/javascript">
          $(function () {
              $('#LabelDocSelect').find('option[value="<%=HttpUtility.JavaScriptStringEncode(Request["current"]) %>"]').attr('selected', 'selected');
              $('#exampleIMG').attr('src', '<%=LS.General.PathPrefix()%>' + 'images\/labeldocs\/' + $('#LabelDocSelect').find('option[value="<%=HttpUtility.JavaScriptStringEncode(Request["current"]) %>"]').val() + '.png');
              $('#assetsPerSheet').html(<%=HttpUtility.HtmlEncode((int.Parse(Request["current"].ToString().Substring(0, 1)) * int.Parse(Request["current"].ToString().Substring(2, 1)))) %>);
              $('#LabelDocSelect').focus();
              $(document).on('change', '#LabelDocSelect', function () {
                  $('#exampleIMG').attr('src', '<%=LS.General.PathPrefix()%>' + 'images\/labeldocs\/' + $('#LabelDocSelect').find(":selected").val() + '.png');
                  $('#assetsPerSheet').html($('#LabelDocSelect').find(":selected").val().substr(0, 1) * $('#LabelDocSelect').find(":selected").val().substr(2, 1));
              });
          });
      </script>

        <form runat="server" id="Form2" method="post" enctype="multipart/form-data" class="frmConfigPopup" style="max-width: 280px;">
            <% System.Data.DataTable LabelDocs = LS.DB.ExecuteDataset("SELECT type FROM tsysLabelDocs");%>
            <select class="required" name="LabelDocSelect" id="LabelDocSelect" size="10" style="float: left; margin-right: 20px; max-height: 160px; margin-left: 10px;">
                <%foreach(System.Data.DataRow labelDoc in LabelDocs.Rows) {%>
                <option value="<%=labelDoc["type"].ToString().Replace(" ", "")%>"><%=labelDoc["type"].ToString()%></option>
                <%} %>
            </select>
        </form>

        <img id="exampleIMG" alt="exampleIMG" style="margin-left: 30px; margin-top: 15px; *position: absolute; *top: 0px; *left: 190px;"/>
        <p id="assetsPerSheet" style="font-size: 24px; position: absolute; top: 110px; left: 335px;"></p>
<%} %><% if (!IsPostBack && Request["action"] == "qrcodesingle")
       { %>

<style type="text/css">
    .colorpicker {
        z-index: 10005;
    }
    #colorSelect:hover {
        cursor: pointer;
    }
</style>

<link rel="stylesheet" media="screen" type="text/css" href="<%=LS.General.PathPrefix() %>css/colorpicker/colorpicker.css" />
<script type="text/javascript" src="<%=LS.General.PathPrefix() %>js/colorpickerv2.js"></script>
<script type="text/javascript">
    $(document).ready(function () {
        $('#colorSelect').ColorPicker({
            color: '#000000',
            onShow: function (colpkr) {
                $(colpkr).show();
                if (!$(colpkr).parent().hasClass('.ui-dialog')) $(colpkr).appendTo($('#DialogLoader').parent());
                $(colpkr).css({ 'top': parseInt($('#colorSelect').position().top) + 65 + 'px', 'left': parseInt($('#colorSelect').position().left) + 7 + 'px' });
                return false;
            },
            onHide: function (colpkr) {
                $(colpkr).fadeOut(500);
                return false;
            },
            onChange: function (hsb, hex, rgb) {
                $('#colorSelect').css('backgroundColor', '#' + hex);
                $('#colorSelect').css('color', '#' + hex);
                $('#miniCode').css('backgroundColor', '#' + hex);
                $('#color').val(hex);
            }
        });
    });
</script>

    <form id="getqrcodessingle" runat="server" method="post" enctype="multipart/form-data" class="frmConfigPopup" style="max-width: 280px;">
        <table cellpadding="2" style="font-family:Arial, Helvetica, sans-serif;font-size:12px">
            <tr>
                <td><label>Hostname:</label></td>
                <td>
                    <% string hostname = HttpContext.Current.Request.Url.Scheme + Uri.SchemeDelimiter + HttpContext.Current.Request.Url.Host + ":" + HttpContext.Current.Request.Url.Port + LS.General.PathPrefix();
                        if (LS.DB.ExecuteScalar("SELECT Qrcodehostname FROM TsysConfig WHERE Config='LSW' ").ToString() != "") hostname = LS.DB.ExecuteScalar("SELECT Qrcodehostname FROM TsysConfig WHERE Config='LSW' ").ToString(); %>
                    <input class="required" id="hostname" name="hostname" type="text" value="<%=HttpUtility.HtmlEncode(hostname)%>" style="width: 200px;"/>
                </td>
            </tr>
            <tr>
                <td><label>Save using:</label></td>
                <td>
                    <select id="typeselect" name="typeselect" style="width: 130px;">
                        <option value="1">Asset ID</option>
                        <option value="2">Asset Name</option>
                        <option value="3">Serial Number</option>
                    </select>
                </td>
            </tr>
            <tr>
                <td><label>Size code:</label></td>
                <td>
                    <select id="sizeselect" name="sizeselect" style="width: 75px;">
                        <% for (int i = 1; i < 23; i++)
                           { %>
                            <option value="<%=HttpUtility.HtmlEncode(i + 2) %>"><%=HttpUtility.HtmlEncode(i * 37 + 75) %></option>
                        <%} %>
                    </select>
                    &nbsp;px
                </td>
            </tr>
            <tr>
                <td>&nbsp;</td>
                <td><label><input type="checkbox" id="showname" name="showname"/>Show asset name</label></td>
            </tr>
            <tr>
                <td><label>Color code:</label></td>
                <td>
                    <input type="text" id="colorSelect" style="width:20px; background-color: #000000"/>
                    <input type="hidden" id="color" name="color" value="000000"/>
                </td>
            </tr>
        </table>
    </form>
<%} %><%-- Asset fields change --%><% if (!IsPostBack && Request["action"] == "assetfieldschange")
   { %>
    <style type="text/css">
        #customfieldtr .removeCustomField 
        {
            display: none;
        }
        #DialogLoader
        {
            overflow-x: hidden;
        }
    </style>

<script type="text/javascript">
    $(document).ready(function () {

        var confbtn = $('#DialogLoader').next().find('.ui-dialog-buttonset button:first-child');
        var newbtn = confbtn.clone();
        newbtn.attr('id', 'newdialogconfbtn');
        confbtn.css('display', 'none');
        $('#DialogLoader').next().find('.ui-dialog-buttonset').prepend(newbtn);

        $(document).off('click', '#newdialogconfbtn');
        $(document).on('click', '#newdialogconfbtn', function(e) {
            e.preventDefault();
            var formdata = $('#DialogLoader form').serializeArray();
            formdata.push({ name: "assets", value: JSON.stringify(JSON.parse(decodeURIComponent($('#hiddendata').val()))) });
            $.post('<%=LS.General.PathPrefix()%>AssetActions.aspx?action=testfieldschange', formdata, function(data) {
                var dat = JSON.parse(data);
                if(dat.Error) {
                    if(dat.Emsg.indexOf('Continue anyway?') > -1) {
                        CustomConfirmdialog(dat.Emsg, function (cont) {
                            if (cont) {
                                $('#DialogLoader').next().find('.ui-dialog-buttonset button').prop('disabled', true);
                                confbtn.trigger('click');
                            }
                            else return false;
                        });
                    }
                    else CustomAlert(dat.Emsg, "Error", "error");
                }
                else confbtn.trigger('click');
            }).fail(function (xhr, status, error) {
                CustomAlert(xhr.responseText, "error", "error");
            });
        });
        
        var nrfields = 1;
        
        $('.fieldSelect').unbind('change');
        $('.fieldSelect').bind('change', selectField);
        
        var customFieldTeller = 0;
        var fieldValues = {};
        <% foreach(System.Data.DataRow customField in CustomFieldValues.Rows) {%>
        fieldValues['<%=HttpUtility.HtmlEncode(customField["Customname"])%>'] = '<%=HttpUtility.HtmlEncode(customField["Values"]) %>' ;
        <%} %>

        $('#addCustomField').click(function (e) {
            e.preventDefault();
            if(nrfields < '<%=HttpUtility.HtmlEncode(CustomFieldValues.Rows.Count)%>') {
                addField();
            }
        });

        $(document).on('click', '.removeCustomField', function (e) {
            e.preventDefault();
            $(this).parent().parent().remove();
            var dialogtop = $('#DialogLoader').parent().css('top').replace('px', '');
            $('#DialogLoader').parent().css('top', dialogtop - (0-14) + 'px');
            nrfields--;
        });
        
        function addField() {
            $('#customFieldsTable').append('<tr>' + $('#customfieldtr').html() + '</tr>');
            $('#customFieldsTable tr:last-child .fieldFillIn').html('');
            $('#customFieldsTable tr:last-child .fieldSelect').val('-1');
            $('#customFieldsTable tr:last-child .fieldSelect').bind('change', selectField);
            nrfields++;
            var dialogtop = $('#DialogLoader').parent().css('top').replace('px', '');
            if(dialogtop > 45) {
                $('#DialogLoader').parent().css('top', dialogtop - 14 + 'px');
            }
        }
        
        function selectField() {
            $(this).parent().find('.fieldFillIn').html('');
            if ($(this).val() != '-1') {
                if($('#customFieldsTable').find('#xx' + $(this).val()).length != 0) {
                    $(this).val('-1');
                    $(this).parent().find('.fieldFillIn').html('');
                    CustomAlert('This asset field is already used!', '', 'error');
                }
                else if ($(this).parent().find('.fieldFillIn').html() == '' || $(this).find(":selected").data('type') != $(this).parent().find('.fieldFillIn input').data('type')) {
                    customFieldTeller++;
                    $(this).parent().find('.fieldFillIn').html('');
                    var typeHtml = '';
                    switch ($(this).find(":selected").data('type')) {
                    case 0:
                        typeHtml = '<input class="maxlength255" data-type="' + $(this).find(":selected").data('type') + '" name="xx' + $(this).val() + '" type="text" id="xx' + $(this).val() + '" style="width:178px;"/>';
                        break;
                    case 1:
                        typeHtml = '<textarea data-type="' + $(this).find(":selected").data('type') + '" name="xx' + $(this).val() + '" multiple="true" maxlength="255" rows="5" type="text" id="xx' + $(this).val() + '" style="width:174px;" placeholder="Max 255 characters"></textarea>';
                        break;
                    case 2:
                        typeHtml = '<input class="customdate" type="text" name="xx' + $(this).val() + '" id="xx' + $(this).val() + '" style="width:80px;"/>' +
                            '<label style="width: 85px; color:red;" class="hide">Invalid Date.</label>';
                        break;
                    case 3:
                        typeHtml = '<input type="checkbox" style="margin-left: 1px;" name="xx' + $(this).val() + '" id="xx' + $(this).val() + '"/>';
                        break;
                    case 4:
                        typeHtml = '<select id="xx' + $(this).val() + '" name="xx' + $(this).val() + '" style="width:180px;"><option value="-1">None selected...</option>';
                        var values = fieldValues[$(this).val()].split(',');
                        for (var i = 0; i < values.length; i++) {
                            typeHtml += '<option value="' + values[i] + '">' + values[i] + '</option>';
                        }
                        typeHtml += '</select>';
                        break;
                    case 5:
                        typeHtml = '<div style="width: 180px; position: relative;">';
                        var values = fieldValues[$(this).val()].split(',');
                        for (var i = 0; i < values.length; i++) {
                            typeHtml += '<label style="width: 180px;" for="xx' + ($(this).val() + 'r' + i) + '"><input type="radio" style="margin-left: 1px; float: left;" name="xx' + $(this).val() + '" value="' + values[i] + '" id="xx' + ($(this).val() + 'r' + i) + '"/>' + values[i] + '</label>';
                        }
                        typeHtml += '</div>';
                        break;
                    case 7:
                        typeHtml = '<input class="number" name="xx' + $(this).val() + '" type="text" id="xx' + $(this).val() + '" style="width:80px;"/><%=HttpUtility.HtmlEncode(HttpContext.Current.Server.HtmlEncode(System.Globalization.CultureInfo.CurrentCulture.NumberFormat.CurrencySymbol)) %>';
                        break;
                    case 8:
                        typeHtml = '<input class="number" name="xx' + $(this).val() + '" type="text" id="xx' + $(this).val() + '" style="width:80px;"/>';
                            break;
                    case 9:
                        typeHtml = '<input type="time" name="xx' + $(this).val() + '" type="text" id="xx' + $(this).val() + '" style="width:80px;"/>';
                        break;
                    case 'state':
                        typeHtml = '<select id="xx' + $(this).val() + '" name="xx' + $(this).val() + '" style="width:180px;">';
                        <% System.Data.DataTable states = LS.DB.ExecuteDataset("SELECT State, Statename FROM tblState ORDER BY Statename ASC");%>
                        <% foreach(System.Data.DataRow state in states.Rows) {%>
                        typeHtml += '<option value="<%=HttpUtility.HtmlEncode(state["State"])%>"><%=HttpUtility.HtmlEncode(state["Statename"])%></option>';
                        <%} %>
                        typeHtml += '</select>';
                        break;
                    default:
                        typeHtml = '<input class="customLink" type="text" style="color:#0084B4; width:178px;" name="xx' + $(this).val() +'"id="xx' + $(this).val() + '" style="width:175px;"/>';
                        break;
                    }
                    $(this).parent().find('.fieldFillIn').append(typeHtml);
                    
                    if ($(this).find(":selected").data('type') == 2) $('#xx' + $(this).val()).datepicker({ dateFormat: '<%=LS.User.Current().JDateFormat%>', firstDay: '<%=LS.User.Current().Firstdayofweek%>' });
                }
            }
        };
    });
</script>

    <form runat="server" id="frmAssetfieldschange" method="post" enctype="multipart/form-data" class="frmConfigPopup" style="width: 420px;">
        <table cellpadding="2" style="font-family:Arial, Helvetica, sans-serif;font-size:12px" id="customFieldsTable">
            <tr id="customfieldtr">
                <td class="customfieldtd" style="position: relative;">
                    <select class="fieldSelect" name="fieldSelect" style="width: 150px; float: left;">
                        <option value="-1">No field selected...</option>
                        <% foreach(System.Data.DataRow CustomField in CustomFieldValues.Rows) { %>
                            <option data-custom="1" data-type="<%=HttpUtility.HtmlEncode(CustomField["Type"]) %>" data-info="<%=HttpUtility.HtmlEncode(CustomField["Info"]) %>" value="<%=HttpUtility.HtmlEncode(CustomField["Customname"]) %>"><%=HttpUtility.HtmlEncode(CustomField["Displayname"]) %></option>
                        <%} %>
                    </select>
                    <div class="fieldFillIn" style="float: left; margin-left: 5px;"></div>
                    <a style="position: absolute; left: 380px;" href="#" class="removeCustomField btn" title="remove field"><img src="<%=LS.General.PathPrefix() %>images/minus.png" alt="remove field"/></a>
                </td>
            </tr>
        </table>
    </form>

    <div style="margin-top: 10px; margin-bottom: 5px;">
        <a style="margin-left: 3px; margin-top: -4px;" href="#" id="addCustomField" class="btn" title="add field"><img src="<%=LS.General.PathPrefix() %>images/plus.png" alt="add field"/></a>
    </div>
<%} %><%-- Select asset --%><%if (!IsPostBack && Request["action"] == "selectasset") { %>
   
    <script type="text/javascript">
        var scrollleft = 0;
        var scrollleftappend;
        var headerlengths = [20,16,50,60,175,150,250,95,95,95,50];
        
        function setAddingAssets() {
            var arr = "";
            $("#assetsnotingroup tbody tr:visible input.chkadd:checked").each(function (index, obj) {
                arr += ($(obj).closest("tr")[0].id + ",");
            });
            arr = arr.substring(0, arr.length - 1);
            $("input#addingassets").val(arr);

            if(arr === "") {
                $('#assetsnotingrouppopup').parent().parent().find(".ui-dialog-buttonset button:first-child").addClass("ui-state-disabled");
                $('#assetsnotingrouppopup').parent().parent().find(".ui-dialog-buttonset button:first-child").prop("disabled", true);
            } else {
                $('#assetsnotingrouppopup').parent().parent().find(".ui-dialog-buttonset button:first-child").removeClass("ui-state-disabled");
                $('#assetsnotingrouppopup').parent().parent().find(".ui-dialog-buttonset button:first-child").prop("disabled", false);
            }
        }
        
        $(document).ready(function () {

            $('#assetsnotingrouppopup').parent().parent().find(".ui-dialog-buttonset button:first-child").addClass("ui-state-disabled");
            $('#assetsnotingrouppopup').parent().parent().find(".ui-dialog-buttonset button:first-child").prop("disabled", true);

            getassetsnotingroup(true);
            //check -> add to form
            $(document).off("change", "input.chkadd, #assetsnotingroup input#selectAllInGroup");
            $(document).on("change", "input.chkadd, #assetsnotingroup input#selectAllInGroup", function (parameters) {
                setAddingAssets();
            });
            
            //checkall
            $(document).off("change", "#assetsnotingroup input#selectAllInGroup");
            $(document).on("change", "#assetsnotingroup input#selectAllInGroup", function (event) {
                if (this.checked) {
                    $("#assetsnotingroup tbody tr:visible input.chkadd").prop("checked", true);
                }
                else $("#assetsnotingroup tbody tr:visible input.chkadd").prop("checked", false);

                setAddingAssets();
            });
            //filter keyup
            //search
            $(document).off("keyup", "#assetsnotingroup thead input.filtercol");
            $(document).on("keyup", "#assetsnotingroup thead input.filtercol", function (event) {
                clearTimeout(window.timeout);
                window.timeout = setTimeout(function () {
                    $("#assetsnotingrouptitle #curpagenot").text("1"); //reset page
                    getassetsnotingroup();
                }, 500);

            });
            //assettype select
            $(document).off("change", "#assetsnotingroup thead select.filtercol");
            $(document).on("change", "#assetsnotingroup thead select.filtercol", function (event) {
                $("#assetsnotingrouptitle #curpagenot").text("1"); //reset page
                getassetsnotingroup();
            });
            $("#pagesizenot").off("change");
            $("#pagesizenot").on("change", function (event) {
                $("#assetsnotingrouptitle #curpagenot").text("1"); //reset page
                getassetsnotingroup();
            });
            //paging
            $("#nextpnot").off("click");
            $("#nextpnot").on("click", function (event) {
                event.preventDefault();
                if ($(this).hasClass("disabled")) return;
                $("#prevpnot").removeClass("disabled");
                var p = parseInt($("#assetsnotingrouptitle #curpagenot").text());
                $("#assetsnotingrouptitle #curpagenot").text(++p);
                getassetsnotingroup();
            });
            $("#prevpnot").off("click");
            $("#prevpnot").on("click", function (event) {
                event.preventDefault();
                var p = parseInt($("#assetsnotingrouptitle #curpagenot").text());
                if (p == 1) return;
                $("#assetsnotingrouptitle #curpagenot").text(--p);
                if (p == 1) $("#prevpnot").addClass("disabled");
                getassetsnotingroup();
            });

            //orderby
            $(document).off("click", "#assetsnotingroup thead tr:nth-child(1) th:not(:first-child,:nth-child(2))");
            $(document).on("click", "#assetsnotingroup thead tr:nth-child(1) th:not(:first-child,:nth-child(2))", function (event) {
                var th = $(this);
                if (th.hasClass("sorting_desc")) {
                    $("#assetsnotingroup th").removeClass("sorting_desc");
                    $("#assetsnotingroup th").removeClass("sorting_asc");
                    th.addClass("sorting_asc");
                } else {
                    $("#assetsnotingroup th").removeClass("sorting_desc");
                    $("#assetsnotingroup th").removeClass("sorting_asc");
                    th.addClass("sorting_desc");
                }
                $("#assetsnotingrouptitle #curpagenot").text("1"); //reset page
                getassetsnotingroup();

            });

            CreateFixedheadnot();
            
            if ($.browser.msie && $.browser.version <= 8) $('#assetsnotingroup thead tr:nth-child(1) th:nth-child(3)').click();
        });

        function getassetsnotingroup(firstrun) {
            scrollleft = $('#DialogLoader').scrollLeft();
            scrollleftappend = $('#DialogLoaderAppend' + window.numberOfAppendDialogs).scrollLeft();
            ShowLoadingx();
            var top = parseInt($("#pagesizenot").val());
            var p = parseInt($("#curpagenot").text());
            var url = '<%=LS.General.PathPrefix() %>AssetActions.aspx?action=getassets&type=<%=HttpUtility.HtmlEncode(Request["type"]) %>&typeexclusion=<%=HttpUtility.HtmlEncode(Request["typeexclusion"])%>';

            var sea = false;
      
            url += ("&top=" + top);
            url += ("&page="+p);
            //add search
            $("#assetsnotingroup thead .filtercol").each(function (key, obj) {
                url += ("&s" + key + "=" + obj.value);
                if(obj.value != "") sea = true;
            
            });
            //add orderby
            if (firstrun && $.browser.msie && $.browser.version <= 8) url += "&dir=desc";
            else {
                var orderby = $("#assetsnotingroup thead th.sorting_desc").index();
                if (orderby == -1) {
                    orderby = $("#assetsnotingroup thead th.sorting_asc").index();
                }
                else url += "&dir=desc";
            }
            
            url += ("&orderby=" + orderby);

            $.ajaxSetup(({ cache: false }));
            $.getJSON(url, function (data) {
            

                var buffer = "";
                $.each(data.AddedRows, function (key, row) {
                    buffer += "<tr id=" + row[0] + "><td><input type='checkbox' class='chkadd' ></td><td><img src='<%=LS.General.PathPrefix() %>images/" + row[1] + "' width='16' height='16' alt='' /></td><td>" + row[2] + "</td><td>" + row[3] + "</td><td>" + row[4] + "</td><td>" + row[5] + "</td><td>" + row[6] + "</td><td>" + row[7] + "</td><td>" + row[8] + "</td><td>" + row[9] + "</td><td>" + row[10] + "</td></tr>";
                });
                $("#assetsnotingroup tbody tr").remove();
                $("#assetsnotingroup tbody").append(buffer);

                //calc totals
                var nrassets = parseInt(data.Emsg);
                var pInt = ((parseInt(p) - 1) * top) + 1;
                top *= parseInt(p);
                if (nrassets < top) top = nrassets;
                $("#assetsnotingroup_total").text("("+pInt + "-" + top + "/" + nrassets +")");

                //disable next page
                if (top == nrassets) $("#nextpnot").addClass("disabled");
                else $("#nextpnot").removeClass("disabled");

                $('#curpagenottotal').text(Math.ceil(nrassets / parseInt($('#pagesizenot').val())));

                adjustheadernot();
                $('#DialogLoaderAppend' + window.numberOfAppendDialogs).scrollLeft(scrollleftappend);
                $('#DialogLoader').scrollLeft(scrollleft);
                HideLoadingx();
            });

            $('#assetsnotingrouppopup').parent().parent().find(".ui-dialog-buttonset button:first-child").addClass("ui-state-disabled");
            $('#assetsnotingrouppopup').parent().parent().find(".ui-dialog-buttonset button:first-child").prop("disabled", true);
        }
    

        function CreateFixedheadnot() {

            var head = $("#assetsnotingroup thead").clone();
            var table = "<table id='assetsnotingroupfixedhead' style='table-layout: fixed;' ></table>";
            table = $(table).append(head);

            $("#ui-dialog-title-DialogLoaderAppend").after($("#assetsnotingroup_total"));       //#ui-dialog-title-DialogLoaderAppend no longer existing?
              

            $("#DialogLoaderAppend" + window.numberOfAppendDialogs).before("<div id='dialogbef' style='float:left;width:100%;float:left;background-color: white; border-bottom: 1px solid #B6B6B6;' />");
            $("#dialogbef").append($("#assetsnotingrouptitle"));
            $("#dialogbef").append(table);
           

            //reroute clicks and vals

            $(document).off("click","#assetsnotingroupfixedhead thead tr:first th");
            $(document).on("click","#assetsnotingroupfixedhead thead tr:first th",function (event) {
                var index = $(this).index()+1;
                $("#assetsnotingroup thead tr:first th:nth-child(" + index + ")").trigger("click");
                //sorting icon
                var th = $(this);
                if (th.hasClass("sorting_desc")) {
                    $("#assetsnotingroupfixedhead th").removeClass("sorting_desc");
                    $("#assetsnotingroupfixedhead th").removeClass("sorting_asc");
                    th.addClass("sorting_asc");
                } else {
                    $("#assetsnotingroupfixedhead th").removeClass("sorting_desc");
                    $("#assetsnotingroupfixedhead th").removeClass("sorting_asc");
                    th.addClass("sorting_desc");
                }
            });


            //search
            $(document).off("keyup","#assetsnotingroupfixedhead thead input.filtercol");
            $(document).on("keyup", "#assetsnotingroupfixedhead thead input.filtercol",function (event) {

                //copy val
                $("#assetsnotingroup thead tr:nth-child(2) th:nth-child(" + ($(this).parent().index()+1) + ") input.filtercol").val(this.value);

                //trigger
                $("#assetsnotingroup thead input.filtercol").trigger("keyup");
            });
            $(document).off("change","#assetsnotingroupfixedhead thead select.filtercol");
            $(document).on("change","#assetsnotingroupfixedhead thead select.filtercol", function (event) {
                //copy val
                $("#assetsnotingroup thead th:nth-child(" + ($(this).parent().index() + 1) + ") select.filtercol").val($(this).val());
                
                //trigger
                $("#assetsnotingroup thead th:nth-child(" + ($(this).parent().index() + 1) + ") select.filtercol").trigger("change");
            });
            //chackall
            $(document).off("change","#assetsnotingroupfixedhead thead input#selectAllInGroup");
            $(document).on("change","#assetsnotingroupfixedhead thead input#selectAllInGroup" ,function (event) {

                if ($(this).prop("checked")) $("#assetsnotingroup thead input#selectAllInGroup").prop("checked", true);
                else $("#assetsnotingroup thead input#selectAllInGroup").prop("checked", false);
                $("#assetsnotingroup thead input#selectAllInGroup").trigger("change");

            });
            


            $("#assetsnotingroup thead").hide();


            //Scroll -> also scroll head ...
            $("#DialogLoaderAppend" + window.numberOfAppendDialogs).scroll(function () {
                //if left/right
                $('#assetsnotingroupfixedhead').css({ 'margin-left': 13 - $(this).scrollLeft() });
            });
        }
        function adjustheadernot() { 
            $('#assetsnotingroup tr:first-child td').each(function () {
                if($(this).width() < headerlengths[$(this).index()]) $('#assetsnotingroup tr td:nth-child(' + ($(this).index() + 1) + ')').css({ 'min-width': headerlengths[$(this).index()] + 'px', 'width': 'expression(this.width < ' + headerlengths[$(this).index()] + '?' + headerlengths[$(this).index()] + ': true)' });
                else headerlengths[$(this).index()] = $(this).width();
            });
            
            $("#assetsnotingroupfixedhead thead tr:first th").each(function (key, obj) {
                var w = $("#assetsnotingroup tbody tr:first td:nth-child(" + (key+1) + ")").width();
                $(this).css("width", w + "px");
            });

            $("#assetsnotingroupfixedhead").width($("#assetsnotingroup").width());
        }
        
        
        $(document).on('change, click', '.chkadd', function(e) {
            if($(this).prop('checked')) {
                <% if(Request["multiple"] != "1"){ %>
                $('.chkadd').prop('checked', false);
                $('.chkadd').parent().parent().removeClass('selectedrow');
                <%} %>
                    
                $(this).prop('checked', true);
                $(this).parent().parent().addClass('selectedrow');
            }
            else {
                $(this).prop('checked', false);
                $(this).parent().parent().removeClass('selectedrow');
            }
            setAddingAssets();
        });
        
        function ShowLoadingx() {
            $("#loadingDialogx").show();
            $("#loadingDialogx2").show();
        }
        function HideLoadingx() {
            $("#loadingDialogx").hide();
            $("#loadingDialogx2").hide();
        }

        $(document).on('click', '#assetsnotingroup tr td', function() {
            if($(this).find('input').length == 0) {
                $(this).parent().find('input').trigger('click');
            }
        });
    </script>
<style type="text/css">
    #dialogbef {
        overflow: hidden;
    }
    /#assetsnotingroupfixedhead th
    {
        overflow: hidden;
    }
    #assetsnotingroupfixedhead {
        
        cursor: pointer;
       
        margin-left: 1em;
        text-align: left;
    } 
    #dialogbef {
        background: url("<%=LS.General.PathPrefix() %>images/table_header_gradient_1.png") repeat scroll 0 0 transparent;
        
    }
    
    #assetsnotingrouptitle {
        background-image: url("<%=LS.General.PathPrefix() %>images/topbar.png");
        background-repeat: repeat-x;
   
        font-weight: bold; 
        text-align: left;
        white-space: nowrap;
        float: left;
        height: 37px;
        width: 100%;
        
    }
    #assetsnotingrouptitle div {
        float: right;   
        
    }
    
    .ui-widget-content a 
    {
        color: #0084B4;
        text-decoration: none;
   
    }
    
    a.disabled {
        cursor: default;
        color: grey;
    }
    #assetsnotingroup td {
        white-space: nowrap;
    }
    #assetsnotingroup tr td:nth-child(3) { min-width: 50px; width: expression(this.width < 50 ? 50: true);}
    #assetsnotingroup tr td:nth-child(4) { min-width: 60px; width: expression(this.width < 60 ? 60: true);}
    #assetsnotingroup tr td:nth-child(5) { min-width: 175px; width: expression(this.width < 175 ? 175: true);}
    #assetsnotingroup tr td:nth-child(6) { min-width: 150px; width: expression(this.width < 150 ? 150: true);}
    #assetsnotingroup tr td:nth-child(7) { min-width: 250px; width: expression(this.width < 250 ? 250: true);}
    #assetsnotingroup tr td:nth-child(8) { min-width: 95px; width: expression(this.width < 95 ? 95: true);}
    #assetsnotingroup tr td:nth-child(9) { min-width: 95px; width: expression(this.width < 95 ? 95: true);}
    #assetsnotingroup tr td:nth-child(10) { min-width: 95px; width: expression(this.width < 95 ? 95: true);}
    #assetsnotingroup tr td:nth-child(11) { min-width: 50px; width: expression(this.width < 50 ? 50: true);}
    #assetsnotingroup {
        empty-cells: show;
        width: 100%;
    }
    #assetsnotingrouppopup {
        height: 900px;
        width: 900px;
    }
    #assetsnotingroup_total {
        float: left;
    }
    .filtercol 
    {
        background: url("<%=LS.General.PathPrefix()%>images/search.png") no-repeat scroll right center #FFFFFF;
        border: 1px solid #CCCCCC;
        font-size: 10px;
        width: 100%;  
    }
       
    .sorting_asc {
        background: url("<%=LS.General.PathPrefix()%>images/sort_desc.png") no-repeat scroll right center transparent;
    }
    .sorting_desc {
        background: url("<%=LS.General.PathPrefix()%>images/sort_asc.png") no-repeat scroll right center transparent;
    }
</style>

    <div id='loadingDialogx' class='ui-widget-overlay' style='position:fixed;text-align: center; width: 100%; height: 100%; z-index: 1001;'></div>
<div id='loadingDialogx2' style='padding: 5px;border: 1px solid black; background-color: white;color: black; font-size: 20px;position:fixed;top:50%;left:40%; z-index: 1009;'><img style='float:left;margin-right:5px;' src='<%=LS.General.PathPrefix() %>images/loading.gif' /><div style='float:left;'>Processing ...</div></div>

    <form runat="server" id="Form3">
        <input type="hidden" runat="server" id="addingassets" name="addingassets"/>
    </form>

    <div id="assetsnotingrouppopup">
             <div id="assetsnotingrouptitle" style="width: 100%; height: 22px; float:left; border-bottom: 1px solid #b6b6b6;padding-top: 5px;">
                <span id="assetsnotingroup_total" style="margin-left: 5px;">(1-100/494)</span>
                <div style="margin-right: 5px;">
                    <span>Display: </span>
                    <select id="pagesizenot" class="stylish" style="margin-top: -4px;"><option value="100">100</option><option value="500">500</option><option value="1000">1000</option><option value="5000">5000</option></select>
                </div>
                <div style="text-align: center; float:left; margin-left:30%;">
                    <a class="disabled prevbtn" id="prevpnot" href="#" style="margin-top: -3px;"><img width="12" height="12" align="middle" style=" margin-left: -1px; margin-right: 5px;" src="<%=LS.General.PathPrefix() %>css\images\back_enabled.png">&nbsp;Previous</a>
                    <span> - </span>
                    <span style="margin-left: 5px;" id="curpagenot">1</span>
                    <span>/</span>
                    <span style="margin-right: 5px;" id="curpagenottotal">1</span>
                    <span> - </span>
                    <a id="nextpnot" class="nextbtn" href="#" style="margin-top: -3px;">Next&nbsp;<img width="12" height="12" align="middle" style="margin-right: -1px; margin-left: 5px;" src="<%=LS.General.PathPrefix() %>css\images\forward_enabled.png"></a>
                </div>
            </div>

             <table id="assetsnotingroup" style="float: left; " >
                <thead>
                    <tr>
                        <th></th>
                        <th></th>
                        <th>Asset</th>
                        <th>Domain</th>
                        <th>AssetType</th>
                        <th>State</th>
                        <th>OU</th>
                        <th>Ipaddress</th>
                        <th>Model</th>
                        <th>Manufacturer</th>
                        <th>OS</th>
                    </tr> 
                    <tr>
                        <%if (Request["multiple"] == "1"){%><th><input type="checkbox" class="headerCheckbox" id="selectAllInGroup"></th> <%} else {%><th>&nbsp;</th><%} %>
                        <th></th>
                        <th><input type="text" class="filtercol stylish"/></th>
                        <th><input type="text" class="filtercol stylish"/></th>
                        <th><select class="filtercol stylish">
                            <option value="">All</option>
                            <%System.Data.DataTable TypeContent = LS.DB.ExecuteDataset("SELECT AssetTypename FROM tsysAssetTypes " + (string.IsNullOrEmpty(Request["typeexclusion"]) ? "" : "WHERE AssetType <> @typeExclusion") + " ORDER BY AssetTypename ASC", LS.DB.NewDBParameter("@typeExclusion", Request["typeexclusion"] ?? "-2")); %>
                            <%foreach (System.Data.DataRow dr in TypeContent.Rows)
                              { %>
                                <option value="<%=HttpUtility.HtmlEncode(dr["AssetTypename"]) %>"><%=HttpUtility.HtmlEncode(dr["AssetTypename"]) %></option>
                            <%} %>
                            </select>
                        </th>
                        <th><select class="filtercol stylish">
                            <%System.Data.DataTable StateContent = LS.DB.ExecuteDataset("SELECT State, Statename FROM tblstate ORDER BY Statename ASC"); %>
                            <option value="" >All</option>
                            <%foreach (System.Data.DataRow dr in StateContent.Rows)
                              { %>
                                <option value="<%=HttpUtility.HtmlEncode(dr["State"]) %>" <%if (dr["State"].ToString()== "1"){ %>selected="selected"<%} %>><%=HttpUtility.HtmlEncode(dr["Statename"]) %></option>
                            <%} %>
                            </select>
                        </th>
                        <th><input type="text" class="filtercol stylish"/></th>
                        <th><input type="text" class="filtercol stylish"/></th>
                        <th><input type="text" class="filtercol stylish"/></th>
                        <th><input type="text" class="filtercol stylish"/></th>
                        <th><input type="text" class="filtercol stylish"/></th>
                    </tr>
                </thead>
                <tbody>

                </tbody>
             </table>

    </div>

  <%} %><%-- Select users --%><% if (!IsPostBack && Request["action"] == "selectuser")
   { %>
   
        <style type="text/css">
            .appendDialog
            {
                padding: 0 !important;
            }
            
             #selectuserfrm a.nextbtn, #selectuserfrm a.prevbtn {
                 color: #0084B4;
                 font-weight: bold;
             }
            
            #selectuserfrm a.disabled 
            {
                color: grey;
                cursor: default;
                   
            }
            
            #selectuserfrm a.disabled:hover 
            {
                color: #555;  
            }

            #selectFromAllUsers {
                padding: 20px;
                padding-top: 10px;
            }

            #loadingHider {
                position: absolute;
                top: 0px;
                left: 0px;
                height: 486px;
                width: 416px;
            } 

            #loadingHider div:first-child {
                position: absolute;
                top: 0px;
                left: 0px;
                height: 486px;
                width: 416px;
                background-color: #aaaaaa;
                opacity: 0.6;
                filter: alpha(opacity=60);
            }

            #loadingHider div:nth-child(2) {
                width: 360px;
                height: 47px;
                background-color: #FFFFFF;
                border: 1px solid #000000;
                position: absolute;
                top: 230px;
                left: 28px;
                text-align: center;
                z-index: 1005;
            }
        
            #loadingHider div span
            {
                top: 16px;
                left: 163px;  
                position: absolute;
            }
        </style>
   
        <script type="text/javascript">

            var busy = false;

            $(document).ready(function () {

                if ($('#selectuserfrm').parent().attr('id') != 'DialogLoaderAppend' + window.numberOfAppendDialogs) $('#DialogLoader' + window.numberOfAppendDialogs).parent().append('<div id="loadingHider"><span>Loading ...</span></div>');
                else $('#DialogLoaderAppend' + window.numberOfAppendDialogs).parent().append('<div id="loadingHider"><div></div><div><span>Loading ...</span></div></div>');

                showUsers(1);

                $('#usertxt').focus();
            });

            function disableAll() {
                $('#usertxt').attr('disabled', 'disabled');
                $('#userPageSelect').attr('disabled', 'disabled');
                $('button').attr('disabled', 'disabled');
                $('#displayUsersSelect').attr('disabled', 'disabled');
                $("#loadingHider").show();
            }

            function enableAll() {
                $("#loadingHider").hide();
                $('#displayUsersSelect').removeAttr('disabled');
                $('#usertxt').removeAttr('disabled');
                $('#userPageSelect').removeAttr('disabled');
                $('button').removeAttr('disabled');
                $('#usertxt').focus();
            }

            $(document).on('keyup', '#usertxt', function (e) {
                clearTimeout(window.timeout);
                window.timeout = setTimeout(function () {
                    switch ($('#selectuserfrm #SelectServerTab .selectedtab').attr('id')) {
                        case 'userstab':
                            showUsers();
                            break;
                        case 'oustab':
                            showOus();
                            break;
                        case 'adgroupsstab':
                            showAdGroups();
                            break;
                        case 'localuserstab':
                            showLocalUsers();
                            break;
                    }
                }, 1000);
            });

            $(document).on('click', '.changeuserpage', function (e) {
                e.preventDefault();
                if (!$(this).hasClass('disabled')) {
                    switch ($('#selectuserfrm #SelectServerTab .selectedtab').attr('id')) {
                        case 'userstab':
                            showUsers($(this).attr('href'));
                            break;
                        case 'oustab':
                            showOus($(this).attr('href'));
                            break;
                        case 'adgroupsstab':
                            showAdGroups($(this).attr('href'));
                            break;
                        case 'localuserstab':
                            showLocalUsers($(this).attr('href'));
                            break;
                    }
                }
            });

            $(document).on('change', '#displayUsersSelect', function () {
                switch ($('#selectuserfrm #SelectServerTab .selectedtab').attr('id')) {
                    case 'userstab':
                        showUsers();
                        break;
                    case 'oustab':
                        showOus();
                        break;
                    case 'adgroupsstab':
                        showAdGroups();
                        break;
                    case 'localuserstab':
                        showLocalUsers();
                        break;
                }
            });

            $(document).on('change', '#domselect', function () {
                switch ($('#selectuserfrm #SelectServerTab .selectedtab').attr('id')) {
                    case 'userstab':
                        showUsers();
                        break;
                    case 'oustab':
                        showOus();
                        break;
                    case 'adgroupsstab':
                        showAdGroups();
                        break;
                }
            });

            function showUsers(page) {
                if (!busy) {
                    busy = true;
                    disableAll();
                    $('#userSelect').html('');
                    if (page === undefined) page = 1;
                    $.get('<%=LS.General.PathPrefix() %>AssetActions.aspx?action=showusers&username=' + $("#usertxt").val().toLowerCase() + '&page=' + page + '&display=' + $('#displayUsersSelect').val() + '&dom=' + $('#domselect').val() + '&type=<%=HttpUtility.HtmlEncode(Request["type"])%>', function (data) {
                        $('#userPageSelect').html('');
                        var dat = JSON.parse(data);
                        var amount = Math.ceil(parseInt(dat[0]) / $('#displayUsersSelect').val());
                        for (var i = 0; i < amount; i++) {
                            $('#userPageSelect').append('<option value="' + (i + 1) + '">' + (i + 1) + '</option>');
                        }
                        if (page != undefined) $('#userPageSelect').val(page);
                        for (var i = dat.length - 1; i > 0; i--) {
                            var adStatusText = '';
                            var disabledStyle = '';
                            if (dat[i][4].toLowerCase() === "false") {
                                adStatusText = ' *';
                                disabledStyle = 'style="color:red"';
                            }
                            $('#userSelect').append('<option ' + disabledStyle + ' title="' + dat[i][3] + '" value="' + dat[i][0] + '|||' + dat[i][2] + '|||||">' + dat[i][1] + ' - (' + dat[i][2] + '\\' + dat[i][0] + ')' + adStatusText + '</option>');
                        }
                        $('#userSelect option').each(function () {
                            $(this).attr('value', $(this).attr('value').replace(/\^/g, "&#94;"));
                        });

                        $('#totalusers').html('(' + ((parseInt(page) - 1) * $('#displayUsersSelect').val() + 1) + '-' + ((parseInt(page) - 1) * $('#displayUsersSelect').val() + (dat.length - 1)) + '/' + dat[0] + ')');

                        $('#userPages').html(('<a id="prevusers" class="changeuserpage prevbtn ' + (parseInt(page) === 1 ? 'disabled' : '') + '" href="' + (parseInt(page) - 1) + '"><img width="12" height="12" align="middle" style=" margin-left: -1px; margin-right: 5px;" src="<%=LS.General.PathPrefix()%>css/images/back_enabled.png">&nbsp;Previous</a>') + ' - <b style="margin-left: 5px; margin-right: 5px;">' + parseInt(page) + '/' + amount + '</b> - ' + ('<a id="nextusers" class="changeuserpage nextbtn ' + (parseInt(page) < amount ? '' : 'disabled') + '" href=" ' + (parseInt(page) + 1) + '"><span>Next</span>&nbsp;<img width="12" height="12" align="middle" style="margin-right: -1px; margin-left: 5px;" src="<%=LS.General.PathPrefix()%>css/images/forward_enabled.png"></a>'));

                        enableAll();
                        busy = false;
                    });
                }
            }

            function showOus(page) {
                if (!busy) {
                    busy = true;
                    disableAll();
                    $('#ouSelect').html('');
                    if (page === undefined) page = 1;
                    $.get('<%=LS.General.PathPrefix() %>AssetActions.aspx?action=getous&ou=' + $("#usertxt").val().toLowerCase() + '&page=' + page + '&display=' + $('#displayUsersSelect').val() + '&userdomain=' + $('#domselect').val(), function (data) {
                        $('#userPageSelect').html('');
                        var dat = JSON.parse(data);
                        var amount = Math.ceil(parseInt(dat[0]) / $('#displayUsersSelect').val());
                        for (var i = 0; i < amount; i++) {
                            $('#userPageSelect').append('<option value="' + (i + 1) + '">' + (i + 1) + '</option>');
                        }
                        if (page != undefined) $('#userPageSelect').val(page);
                        for (var i = 1; i < dat.length; i++) {
                            $('#ouSelect').append('<option title="' + dat[i] + '" value="' + dat[i] + '">' + dat[i] + '</option>');
                        }
                        $('#ouSelect option').each(function () {
                            $(this).attr('value', $(this).attr('value').replace(/\^/g, "&#94;"));
                        });

                        $('#totalusers').html('(' + ((parseInt(page) - 1) * $('#displayUsersSelect').val() + 1) + '-' + ((parseInt(page) - 1) * $('#displayUsersSelect').val() + (dat.length - 1)) + '/' + dat[0] + ')');

                        $('#userPages').html(('<a id="prevusers" class="changeuserpage prevbtn ' + (parseInt(page) === 1 ? 'disabled' : '') + '" href="' + (parseInt(page) - 1) + '"><img width="12" height="12" align="middle" style=" margin-left: -1px; margin-right: 5px;" src="<%=LS.General.PathPrefix()%>css/images/back_enabled.png">&nbsp;Previous</a>') + ' - <b style="margin-left: 5px; margin-right: 5px;">' + parseInt(page) + '/' + amount + '</b> - ' + ('<a id="nextusers" class="changeuserpage nextbtn ' + (parseInt(page) < amount ? '' : 'disabled') + '" href=" ' + (parseInt(page) + 1) + '"><span>Next</span>&nbsp;<img width="12" height="12" align="middle" style="margin-right: -1px; margin-left: 5px;" src="<%=LS.General.PathPrefix()%>css/images/forward_enabled.png"></a>'));

                        enableAll();
                        busy = false;
                    });
                }
            }

            function showAdGroups(page) {
                if (!busy) {
                    busy = true;
                    disableAll();
                    $('#adgroupSelect').html('');
                    if (page === undefined) page = 1;
                    $.get('<%=LS.General.PathPrefix() %>AssetActions.aspx?action=getadgroups&ou=' + $("#usertxt").val().toLowerCase() + '&page=' + page + '&display=' + $('#displayUsersSelect').val() + '&userdomain=' + $('#domselect').val(), function (data) {
                        $('#userPageSelect').html('');
                        var dat = JSON.parse(data);
                        var amount = Math.ceil(parseInt(dat[0]) / $('#displayUsersSelect').val());
                        for (var i = 0; i < amount; i++) {
                            $('#userPageSelect').append('<option value="' + (i + 1) + '">' + (i + 1) + '</option>');
                        }
                        if (page != undefined) $('#userPageSelect').val(page);
                        for (var i = 1; i < dat.length; i++) {
                            $('#adgroupSelect').append('<option title="' + dat[i][1] + '" value="' + dat[i][0] + '#' + dat[i][1] + '">' + dat[i][1] + '</option>');
                        }

                        $('#adgroupSelect option').each(function () {
                            $(this).attr('value', $(this).attr('value').replace(/\^/g, "&#94;"));
                        });

                        $('#totalusers').html('(' + ((parseInt(page) - 1) * $('#displayUsersSelect').val() + 1) + '-' + ((parseInt(page) - 1) * $('#displayUsersSelect').val() + (dat.length - 1)) + '/' + dat[0] + ')');

                        $('#userPages').html(('<a id="prevusers" class="changeuserpage prevbtn ' + (parseInt(page) === 1 ? 'disabled' : '') + '" href="' + (parseInt(page) - 1) + '"><img width="12" height="12" align="middle" style=" margin-left: -1px; margin-right: 5px;" src="<%=LS.General.PathPrefix()%>css/images/back_enabled.png">&nbsp;Previous</a>') + ' - <b style="margin-left: 5px; margin-right: 5px;">' + parseInt(page) + '/' + amount + '</b> - ' + ('<a id="nextusers" class="changeuserpage nextbtn ' + (parseInt(page) < amount ? '' : 'disabled') + '" href=" ' + (parseInt(page) + 1) + '"><span>Next</span>&nbsp;<img width="12" height="12" align="middle" style="margin-right: -1px; margin-left: 5px;" src="<%=LS.General.PathPrefix()%>css/images/forward_enabled.png"></a>'));

                        enableAll();
                        busy = false;
                    });
                }
            }

            function showLocalUsers(page) {
                if (!busy) {
                    busy = true;
                    disableAll();
                    $('#localusersSelect').html('');
                    if (page === undefined) page = 1;
                    $.get('<%=LS.General.PathPrefix() %>AssetActions.aspx?action=getlocalusers&username=' + $("#usertxt").val().toLowerCase() + '&page=' + page + '&display=' + $('#displayUsersSelect').val(), function (data) {
                        $('#userPageSelect').html('');
                        var dat = JSON.parse(data);
                        var amount = Math.ceil(parseInt(dat[0]) / $('#displayUsersSelect').val());
                        for (var i = 0; i < amount; i++) {
                            $('#userPageSelect').append('<option value="' + (i + 1) + '">' + (i + 1) + '</option>');
                        }
                        if (page != undefined) $('#userPageSelect').val(page);
                        for (var i = 1; i < dat.length; i++) {
                            $('#localusersSelect').append('<option title="' + dat[i][0] + '\\' + dat[i][1] + '" value="' +dat[i][0] + '\\' + dat[i][1] + '">' + dat[i][0] + '\\' + dat[i][1] + '</option>');
                        }

                        $('#localusersSelect option').each(function () {
                            $(this).attr('value', $(this).attr('value').replace(/\^/g, "&#94;"));
                        });

                        $('#totalusers').html('(' + ((parseInt(page) - 1) * $('#displayUsersSelect').val() + 1) + '-' + ((parseInt(page) - 1) * $('#displayUsersSelect').val() + (dat.length - 1)) + '/' + dat[0] + ')');

                        $('#userPages').html(('<a id="prevusers" class="changeuserpage prevbtn ' + (parseInt(page) === 1 ? 'disabled' : '') + '" href="' + (parseInt(page) - 1) + '"><img width="12" height="12" align="middle" style=" margin-left: -1px; margin-right: 5px;" src="<%=LS.General.PathPrefix()%>css/images/back_enabled.png">&nbsp;Previous</a>') + ' - <b style="margin-left: 5px; margin-right: 5px;">' + parseInt(page) + '/' + amount + '</b> - ' + ('<a id="nextusers" class="changeuserpage nextbtn ' + (parseInt(page) < amount ? '' : 'disabled') + '" href=" ' + (parseInt(page) + 1) + '"><span>Next</span>&nbsp;<img width="12" height="12" align="middle" style="margin-right: -1px; margin-left: 5px;" src="<%=LS.General.PathPrefix()%>css/images/forward_enabled.png"></a>'));

                        enableAll();
                        busy = false;
                    });
                }
            }

            $(document).on('click', '#selectuserfrm #SelectServerTab .selectedtab', function (e) {
                e.preventDefault();
            });

            $(document).on('click', '#selectuserfrm #SelectServerTab .unselectedtab', function (e) {
                e.preventDefault();

                var selectedTab = $('#selectuserfrm #SelectServerTab .selectedtab');
                
                selectedTab.find('div:first-child img').css('border-bottom', '1px solid #cccccc').attr('src', '<%=LS.General.PathPrefix()%>images/tabl.png');
                selectedTab.find('div:nth-child(2)').css({ 'background-image': 'url(<%=LS.General.PathPrefix()%>images/tabback.png)', 'border-bottom': '1px solid #cccccc' });
                selectedTab.find('div:nth-child(3) img').css('border-bottom', '1px solid #cccccc').attr('src', '<%=LS.General.PathPrefix()%>images/tabr.png');
                selectedTab.attr('class', 'unselectedtab');

                $(this).find('div:first-child img').css('border-bottom', '1px solid #ffffff').attr('src', '<%=LS.General.PathPrefix()%>images/tablw.png');
                $(this).find('div:nth-child(2)').css({ 'background-image': 'url(<%=LS.General.PathPrefix()%>images/tabbackw.png)', 'border-bottom': '1px solid #ffffff' });
                $(this).find('div:nth-child(3) img').css('border-bottom', '1px solid #ffffff').attr('src', '<%=LS.General.PathPrefix()%>images/tabrw.png');
                $(this).attr('class', 'selectedtab');

                $('#selectuserfrm #usertxt').val('');

                switch ($(this).attr('id')) {
                    case 'userstab':
                        $('#ouSelect').hide();
                        $('#adgroupSelect').hide();
                        $('#localusersSelect').hide();
                        $('#userSelect').show();
                        $('#selectUsersTitle').html('All Users ');
                        $('#domSelectDiv').show();
                        $('#selectuserfrm #selectedType').val('1');
                        $('#ADLegend').show();
                        showUsers(1);
                        break;
                    case 'oustab':
                        $('#userSelect').hide();
                        $('#adgroupSelect').hide();
                        $('#localusersSelect').hide();
                        $('#ouSelect').show();
                        $('#selectUsersTitle').html('All OUs ');
                        $('#domSelectDiv').show();
                        $('#selectuserfrm #selectedType').val('2');
                        $('#ADLegend').hide();
                        showOus(1);
                        break;
                    case 'adgroupsstab':
                        $('#ouSelect').hide();
                        $('#userSelect').hide();
                        $('#localusersSelect').hide();
                        $('#adgroupSelect').show();
                        $('#selectUsersTitle').html('All AD groups ');
                        $('#domSelectDiv').show();
                        $('#selectuserfrm #selectedType').val('3');
                        $('#ADLegend').hide();
                        showAdGroups(1);
                        break;
                    case 'localuserstab':
                        $('#ouSelect').hide();
                        $('#userSelect').hide();
                        $('#adgroupSelect').hide();
                        $('#localusersSelect').show();
                        $('#selectUsersTitle').html('All local users ');
                        $('#domSelectDiv').hide();
                        $('#selectuserfrm #selectedType').val('4');
                        $('#ADLegend').hide();
                        showLocalUsers(1);
                        break;
                }
            });
        </script>
    <form id="selectuserfrm" runat="server" method="post" enctype="multipart/form-data" class="frmConfigPopup" style="max-width: 400px; position: relative;">
        <%  LS.Controllers.ActiveDirectoryController ADC = new LS.Controllers.ActiveDirectoryController(new LS.DAL.ActiveDirectoryRepository());
            System.Collections.Generic.List<string> domains = ADC.GetAllUserdomains();
            if (Request["relations"] == "1") { %>
            <div class="scanningblock" style="width:100%; padding: 0px; margin-top: 10px;">
                <div id="SelectServerTab" style="margin-top: 0px;width:100%">
                    <div class="menubar" style="position: relative; height: 30px;">
                        <div id="menuheader">
                            <div>
                                <div id="selectserverd" style="float: left;">
                                    <div style="width: 2px; float: left;">
                                    </div>
                                    <div style="float: left; margin-bottom: 2px;" id="userstab" class="selectedtab">
                                        <div style="float: left; margin-left: 4px;">
                                            <img src="<%=LS.General.PathPrefix()%>images/tablw.png" style="border-bottom: 1px solid #FFFFFF;" height="21" width="3">

                                        </div>
                                        <div style="float: left; height: 18px; background-image: url(<%=LS.General.PathPrefix()%>images/tabbackw.png); border-bottom: 1px solid #FFFFFF; padding: 3px 5px 0px 5px;">
                                            <a href="#"><img alt="" src="<%=LS.General.PathPrefix()%>images/users.png" width="16" height="16" align="absbottom"/>&nbsp;AD users</a>
                                        </div>
                                        <div style="float: left;">
                                            <img src="<%=LS.General.PathPrefix()%>images/tabrw.png" style="border-bottom: 1px solid #FFFFFF;">
                                        </div>
                                    </div>
                                    <div style="float: left; margin-bottom: 2px;" id="oustab" class="unselectedtab">
                                        <div style="float: left; margin-left: 4px;">
                                            <img src="<%=LS.General.PathPrefix()%>images/tabl.png" style="border-bottom: 1px solid #cccccc;" height="21" width="3">
                                        </div>
                                        <div style="float: left; height: 18px; background-image: url(<%=LS.General.PathPrefix()%>images/tabback.png); border-bottom: 1px solid #cccccc; padding: 3px 5px 0px 5px;">
                                            <a href="#"><img alt="" src="<%=LS.General.PathPrefix()%>images/ou.gif" width="16" height="16" align="absbottom"/>&nbsp;OUs</a>
                                        </div>
                                        <div style="float: left;">
                                            <img src="<%=LS.General.PathPrefix()%>images/tabr.png" style="border-bottom: 1px solid #cccccc;">
                                        </div>
                                    </div>
                                    <div style="float: left; margin-bottom: 2px;" id="adgroupsstab" class="unselectedtab">
                                        <div style="float: left; margin-left: 4px;">
                                            <img src="<%=LS.General.PathPrefix()%>images/tabl.png" style="border-bottom: 1px solid #cccccc;" height="21" width="3">
                                        </div>
                                        <div style="float: left; height: 18px; background-image: url(<%=LS.General.PathPrefix()%>images/tabback.png); border-bottom: 1px solid #cccccc; padding: 3px 5px 0px 5px;">
                                            <a href="#"><img alt="" src="<%=LS.General.PathPrefix()%>images/user2.png" width="16" height="16" align="absbottom"/>&nbsp;AD groups</a>
                                        </div>
                                        <div style="float: left;">
                                            <img src="<%=LS.General.PathPrefix()%>images/tabr.png" style="border-bottom: 1px solid #cccccc;">
                                        </div>
                                    </div>
                                    <div style="float: left; margin-bottom: 2px;" id="localuserstab" class="unselectedtab">
                                        <div style="float: left; margin-left: 4px;">
                                            <img src="<%=LS.General.PathPrefix()%>images/tabl.png" style="border-bottom: 1px solid #cccccc;" height="21" width="3">
                                        </div>
                                        <div style="float: left; height: 18px; background-image: url(<%=LS.General.PathPrefix()%>images/tabback.png); border-bottom: 1px solid #cccccc; padding: 3px 5px 0px 5px;">
                                            <a href="#"><img alt="" src="<%=LS.General.PathPrefix()%>images/user.png" width="16" height="16" align="absbottom"/>&nbsp;Local users</a>
                                        </div>
                                        <div style="float: left;">
                                            <img src="<%=LS.General.PathPrefix()%>images/tabr.png" style="border-bottom: 1px solid #cccccc;">
                                        </div>
                                    </div>
                                </div>
                            </div>
                            <div class="clearall">
                            </div>
                        </div>
                    </div>
                </div>
            </div>
            <br class="clear"/>
            <br />
        <%} %>
        <div id="selectFromAllUsers">
            <div style="width: 210px; float: left;">
                <span id="selectUsersTitle">All Users </span>
                <span id="totalusers"></span>
            </div>
            <div>
                <label style="float:none">Display:</label>
                <select class="required stylish" name="displayUsersSelect" id="displayUsersSelect" style="margin-right: 0px; margin-left: 5px; width: 65px; position: relative;float:none">
                    <option value="250">250</option>
                    <option value="500">500</option>
                    <option value="1000">1000</option>
                    <option value="2500">2500</option>
                    <option value="5000">5000</option>
                </select>
            </div>
            <div id="userPages" style="height: 20px; margin-bottom: 15px; width: 100%;">
                previous - 1 - next page
            </div>
            <div id="domSelectDiv">
                <label for="domselect" style="float:none">User domain: </label>
                <select id="domselect" class="stylish" style="margin-left: 5px;width: 245px;float:none">
                    <% foreach (string domain in domains) { %>
                            <option value="<%=HttpUtility.HtmlEncode(domain) %>"><%=HttpUtility.HtmlEncode(domain) %></option>
                    <%} %>
                </select>
            </div>
            <input id="usertxt" type="text" style="max-height: 160px;width: 332px; margin-top: 5px;" placeholder="Search..."/>
            <select class="required stylish" name="userSelect" id="userSelect" size="15" style="height: 200px;width: 332px; position: relative;" <%if (Request["multiple"] == "1") {%>multiple = "multiple"<%} %>></select>
            <select class="required stylish" name="ouSelect" id="ouSelect" size="15" style="height: 200px;width: 332px; position: relative; display: none;" <%if (Request["multiple"] == "1") {%>multiple = "multiple"<%} %>></select>
            <select class="required stylish" name="adgroupSelect" id="adgroupSelect" size="15" style="height: 200px;width: 332px; position: relative; display: none;" <%if (Request["multiple"] == "1") {%>multiple = "multiple"<%} %>></select>
            <select class="required stylish" name="localusersSelect" id="localusersSelect" size="15" style="height: 200px;width: 332px; position: relative; display: none;" <%if (Request["multiple"] == "1") {%>multiple = "multiple"<%} %>></select>
            <br class="clear"/>
        </div>
        <label id="ADLegend" style="margin-left: 25px; position: relative; top: -10px ">* User is disabled in AD.</label>
        <input type="hidden" id="selectedType" name="selectedType" value="1"/>
    </form>
  <%} %><%-- Add relation --%><% if (!IsPostBack && Request["action"] == "addrelation")
   { %>

<script type="text/javascript">
    $(document).ready(function () {
        $('#frmAddRelation').parent().parent().find('.ui-dialog-buttonset button:first-child').button('disable');
    });

    $(".datepicker").datepicker({ dateFormat: '<%=LS.User.Current().JDateFormat%>', firstDay: '<%=LS.User.Current().Firstdayofweek%>' });
    $(".datepicker").datepicker('disable');
    setTimeout(function() { $(".datepicker").datepicker('enable'); }, 100);
</script>

        <form runat="server" id="frmAddRelation" method="post" enctype="multipart/form-data" class="frmConfigPopup" style="max-width: 350px; position: relative;">
            <table cellpadding="2" style="font-family:Arial, Helvetica, sans-serif;font-size:12px">
                <tr>
                    <td><label style="white-space: nowrap;">Relation type:</label></td>
                    <td>
                    <% List<LS.Models.AssetRelationType> RelationTypes = new LS.Controllers.AssetRelationController(new LS.DAL.AssetRelationRepository()).GetAssetRelationTypes(LS.Enums.RelationType.User); %>
                        <select id="typeSelect" name="typeSelect">
                        <%foreach(LS.Models.AssetRelationType dr in RelationTypes) { %>
                            <option value="<%=HttpUtility.HtmlEncode(dr.RelationTypeId) %>"><%=HttpUtility.HtmlEncode(dr.Name) %></option>  
                        <%} %>
                        </select>
                    </td>
                </tr>
                <tr>
                    <td><label for="startdate">Start Date:</label></td>
                    <td>
                        <input id="startdate" class="datepicker required" type="text" value="<%=HttpUtility.HtmlEncode(DateTime.Now.ToString(LS.User.Current().DateFormat)) %>" name="startdate">
                    </td>
                </tr>
                <tr>
                    <td><label for="startdate">End Date:</label></td>
                    <td>
                        <input id="enddate" class="datepicker" type="text" name="enddate">
                    </td>
                </tr>
                <tr>
                    <td><label style="white-space: nowrap;">Asset / User:</label></td>
                    <td id="selectedForRelation" style="white-space: nowrap;">
                        <a href="#" id="selectAssetForRelation" class="btn"><img width="10" height="10" src="<%=LS.General.PathPrefix() %>images/block.png" alt=""/>&nbsp;Select Asset</a>
                    </td>
                </tr>
                <tr>
                    <td>&nbsp;</td>
                    <td><a href="#" id="selectUserForRelation" class="btn"><img width="10" height="10"src="<%=LS.General.PathPrefix() %>images/user.png" alt=""/>&nbsp;Select User, OU or AD group</a></td>
                </tr>
                <tr>
                    <td>&nbsp;</td>
                    <td><a href="#" id="selectMostLoggedOn" class="btn"><img width="10" height="10"src="<%=LS.General.PathPrefix() %>images/usersm.png" alt=""/>&nbsp;Top Console User</a></td>
                </tr>
                <tr>
                    <td valign="top"><label>Comments:</label></td>
                    <td>
                        <textarea id="comments" name="comments" rows="5" cols="30"></textarea>
                    </td>
                </tr>
            </table>
            <input type="hidden" id="assetOrUser" name="assetOrUser"/>
            <input type="hidden" id="assetOrUserData" name="assetOrUserData"/>
            <input type="hidden" id="assetUserRelationType" name="assetUserRelationType"/>
        </form>
<%} %><%-- Image upload --%><% if (!IsPostBack && Request["action"] == "imgupload")
   { %><form runat="server" id="frmUploadImg" method="post" name="frmUploadImg" class="frmConfigPopup" enctype="multipart/form-data" style="height: 100px;">
        <table style="font-family:Arial, Helvetica, sans-serif;font-size: 12px;">
            <tr>
                <td>Accepted file extensions: .jpg, .png, .gif and .bmp</td>
            </tr>
        </table>
        <table width="100%" style="font-family:Arial, Helvetica, sans-serif;font-size: 12px;">
             <tr>
                 <td>File location: </td>
                 <td style="text-align: right"><asp:FileUpload runat="server" ID="FileText" size="35" accept=".jpg, .gif, .bmp, .png"/></td>
           
             </tr>
        </table>
        
        <span style="color: red;"><%=Server.HtmlEncode(Request["error"])%></span>
   
        <div style="visibility: hidden">
            <asp:Button runat="server" ID="btnOKimg" Text="<%$Translate:upload%>" class="btn"/>
        </div>

        <div style="visibility:hidden; text-align: center; vertical-align: central" id="loading" >
            <img src="<%=LS.General.PathPrefix() %>images/loading.gif" />
            <br class="clear"/>
            <span style="font-family:Arial, Helvetica, sans-serif;font-size: 12px;">Processing File ...</span>
        </div>
    </form>
<%} %><%-- Add to location --%><% if (!IsPostBack && Request["action"] == "addtolocation")
   { %>
    <script type="text/javascript">
        <% if (new LS.Controllers.AssetRelationController(new LS.DAL.AssetRelationRepository()).HasLocation(int.Parse(Request["assetid"])))
           { %>
            $(document).ready(function () {
                CustomAlert('This asset has already been added to a location.', 'Error', 'error');
                $("#DialogLoader").dialog('close');
                $("#DialogLoader").remove();
            });
        <% } %>
    </script>
    <form runat="server" id="frmaddtolocation" method="post" name="frmaddtolocation" class="frmConfigPopup" enctype="multipart/form-data">
        <table width="100%" id="selectmap">
            <tr>
                <td>
                    <select id="locationSelect" name="locationSelect">
                        <% System.Data.DataTable locations = LS.DB.ExecuteDataset("SELECT AssetID, Assetname FROM tblAssets WHERE Assettype=66 AND AssetID <> @thisid ORDER BY Assetname ASC", LS.DB.NewDBParameter("@thisid", Request["assetid"]));
                          foreach (System.Data.DataRow dr in locations.Rows) { %>
                                    <option value="<%=HttpUtility.HtmlEncode(dr["AssetID"]) %>"><%=HttpUtility.HtmlEncode(dr["Assetname"]) %></option>
                            <%} %>
                    </select>
                    &nbsp;
                    <a id="newloc" href="<%=LS.General.PathPrefix()%>Map.aspx?new=1&aid=<%=HttpUtility.HtmlEncode(Request["assetid"]) %>" class="btn" style="margin-top: -2px;"><img alt="" src="<%=LS.General.PathPrefix() %>images/addloc.png" align="absbottom"/>&nbsp;Add to a new location</a>
                </td>
            </tr>
        </table>
    </form>
<%} %><%-- Mass editing --%><%if (!IsPostBack && Request["action"] == "masseditinfo"){ %>
    <style type="text/css">
        #masseditinfoform img 
        {
            box-shadow: 2px 2px 2px #ccc;   
        }
    </style>
    <script type="text/javascript">
        $(document).ready(function () {
            $('#masseditinfoform').parent().next().find('.ui-dialog-buttonset button:nth-child(2)').remove();
        });
    </script>
    <form id="masseditinfoform" runat="server" method="post" name="frmaddtolocation" class="frmConfigPopup" enctype="multipart/form-data">
        <p>
            This page can be used to edit the data of all your assets quickly and easily, just like an excel document.
        </p>
        <p style="margin-bottom: 5px;"><img width="298" height="165" alt="" src="<%=LS.General.PathPrefix()%>images/masseditinfo1.png"/></p>
        <p>
            Simply click on a field, marked with a blue triangle, and a box appears allowing you to change the data.
        </p>
        <p style="margin-bottom: 5px;"><img width="304" height="166" alt="" src="<%=LS.General.PathPrefix()%>images/masseditinfo2.png"/></p>
        <p>
            In case of custom fields it is even possible to select between given options using comboboxes, dropdowns, radiobutton lists, ...
        </p>
        <p style="margin-bottom: 5px;"><img width="246" height="156" alt="" src="<%=LS.General.PathPrefix()%>images/masseditinfo3.png"/></p>
        <br class="clear"/>
        <label style="margin-bottom: 5px;"><input type="checkbox" id="seenit" name="seenit"/>&nbsp;Do not show this in the future.</label>
    </form>
<%} %>
