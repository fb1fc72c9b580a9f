<%@ Page Language="C#" AutoEventWireup="true" ValidateRequest="false" Inherits="Scanning_ScanningMethods_ScanningServerActions" ResponseEncoding="utf-8" EnableViewState="false" EnableEventValidation="false" %><%@ Import Namespace="System.Data" %><%@ Import Namespace="LS.Enums" %><%@ Import Namespace="LS.Extensions" %><%
    Response.CacheControl = "no-cache";
    Response.AddHeader("Pragma", "no-cache");
    Response.Expires = -1;
    if (!IsPostBack && Action == "addscanningtext") { %><form class="frmConfigPopup" enctype="multipart/form-data" method="post" runat="server" id="frmUploadScanningText" name="frmUploadScanningText">
        <table>
            <tr>
                <td>Accepted file extensions: .csv and .txt</td>
            </tr>
        </table>
        <table width="100%">
             <tr>
                 <td>File location: </td>
                 <td style="text-align: right"><asp:FileUpload runat="server" ID="FileText" size="35" name="FileText" /></td>
           
             </tr>
        </table>
        
        <span style="color: red;"><%= Server.HtmlEncode(Request["error"]) %></span>
   
        <div style="visibility: hidden">
            <asp:Button class="btn" runat="server" ID="btnOK" Text="Upload"/>
        </div>

        <div style="visibility:hidden; text-align: center; vertical-align: central" id="loading" >
            <img src="<%:LS.General.PathPrefix()%>images/loading.gif" />
            <br class="clear"/>
            <span>Processing File ...</span>
        </div>
    </form>
  <%}
    if (!IsPostBack && Request["action"] == "frmaddexclusion") { %><form runat="server" id="Form4">
      
    <table>
        <tr>
            <td><label for="exclude">Computer Netbios Name :</label></td>
            <td><asp:TextBox runat="server" CssClass="required netbios" ID="exclude" name="exclude" style="width: 200px"/></td>
        </tr>
        <tr>
            <td><label for="comment">Comment :</label></td>
            <td><textarea id="comment" name="comment" rows="3" cols="17" style="width: 200px"></textarea></td>
        </tr>
        <tr>
            <td><label for="comment">Add to all scanservers</label></td>
            <td><input type="checkbox" name="isGlobal" value="true" checked></td>
        </tr>
    </table>

  </form>

  <%}
    else if (Request["action"] == "loadimportranges" && !IsPostBack) { %>
        <script type="text/javascript">
            $(document).ready(function () {
                document.getElementById('importForm').onsubmit = function () {
                    document.getElementById('importForm').target = 'upload_target'; //'upload_target' is the name of the iframe
                    $("#upload_target").load( function () { uploadDone(); });
                };
            });

            function uploadDone() {
                var ret = frames['upload_target'].document.getElementsByTagName("body")[0].innerHTML;
                if (ret != "") {
                    var r = $.parseJSON(ret); //Parse JSON
                    var succes = true;

                    if (!r.Error) {
                        ReloadScanningTargets();
                        CustomAlert("The csv file was successfully imported." + r.Emsg, "Import", "info");
                    } else {
                        succes = false;
                        CustomAlert("The csv could not be imported. </br> " + r.Emsg, "Import", "error");
                    }

                }
                if (succes) {
                    $("#DialogLoader").dialog('destroy');
                    $("#DialogLoader").remove();
                }
            }

        </script>
 
<form runat="server" method="post" enctype="multipart/form-data" id="importForm" target="upload_target">
       <div>
           <table>
               <tr>
                   <td style="padding-right:10px;"><label>Import File (CSV) </label></td>
                   <td><asp:FileUpload runat="server" ID="FileUpload" size="35" accept=".csv" /></td>
               </tr>
               <iframe id="upload_target" name="upload_target" style="width:0;height:0;border:0px solid #fff;"></iframe>
           </table>
       </div>  
   </form>   
  <%}
    else if (!IsPostBack && Request["action"] == "acteditexclusion") { %>
<script type="text/javascript">


    var prev;
    $(document).ready(function () {        
        $('#ExclusionTypesTable .selectp').selectpicker();
        sorttable.makeSortable($("#tbleventlogalert")[0]);

        $("#tbleventlogalert tr:not(:has(th))").click(function (sender) {

            //add class
            if (!$(this).hasClass("selected")) {
                $(this).addClass("selected");
                if (prev != undefined) prev.removeClass("selected");
                prev = $(this);
                $("#eventsourceEdit").val(this.title);
                $("#eventidEdit").val(this.id);

                $("#EventID").val(this.id);
                $("#Sourcename").val(this.title);
                $("#SourcenameID").val($("td:last-child", this).text());

                var src = "<%=LS.General.PathPrefix()%>Configuration/Emailalerts/Emailactions.aspx?action=geteventdetails";
                src += "&EventID=" + this.id;
                src += "&SourcenameID=" + $("td:last-child", this).text();

                $.get(src, function (data) {
                    $("#dialogpart").text(data);
                });
            }
        });

        //catch and redirect th clicks
        $("#sortevent").on("click", function (event) {
            event.preventDefault();
            $("#tbleventlogalert thead tr th:nth-child(2)").trigger("click");
        });
        $("#sorteventid").on("click", function (event) {
            event.preventDefault();
            $("#tbleventlogalert thead tr th:nth-child(3)").trigger("click");
        });
        $("#sorteventtotal").on("click", function (event) {
            event.preventDefault();
            $("#tbleventlogalert thead tr th:nth-child(4)").trigger("click");
        });
        $("#tbleventlogalert thead").hide();
    });

    $(document).off('change', '#AssetExclusionReason');
    $(document).on('change', '#AssetExclusionReason', function() {
        document.getElementById('comment').value = "";

        $("#AssetExclusionReasonCommentLabel").css("display", "none");

        if ($(this).val() == '-1') {
            $("#AssetExclusionReasonComment").css("display", "table-row");
        } else {
            $("#AssetExclusionReasonComment").css("display", "none");
        }
    });  

    $(document).off('change', '#ExclusionType');
    $(document).on('change', '#ExclusionType', function () { 
        $("#WindowsExclusions").css("display", "none");
        $("#excludewindows").val("");
        $("#DomainExclusions").css("display", "none");
        $("#TypeExclusions").hide();
        $("#IpAddressExclusions").css("display", "none");
        $("#eventignoreExclusions").css("display", "none");
        $("#dialogpart").css("display", "none");
        $("#AllScanningServers").css("display", "table-row");
        $("#editevents").css("display", "none");
        $(".verror").html("");
        $('#Sourcename').val('');
        $('#EventID').val('');
        $('#dialogpart').html('');
        $('#chooseScanningServers').show();
        $('#selectExclusionDetails').css('border-right', 'solid 1px #dddddd');
        $('#addScanningExclusionFrm #domainNameTxt').val('');
        $('#addScanningExclusionFrm #IPaddress').val('');
        $('#addScanningExclusionFrm #excludewindows').val(''); 

        $("#AssetExclusionReasons").css("display", "table-row");
        document.getElementById('AssetExclusionReason').selectedIndex = 0;
        $("#AssetExclusionReasonComment").css("display", "none");
        document.getElementById('comment').value = "";

        switch ($("#ExclusionType").val()) {
            case "1": // Windows Computer
                $("#WindowsExclusions").css("display", "table-row");
                break;
            case "2": // Workgroup or Domain
                $("#DomainExclusions").css("display", "table-row");
                break;
            case "3": // Asset Type
                $("#TypeExclusions").show();
                break;
            case "4": // IP Address or Range
                $("#IpAddressExclusions").css("display", "table-row");
                break;
            case "5": // Windows Event
                $('#chooseScanningServers').hide();
                $('#selectExclusionDetails').css('border-right', 'none');
                $("#eventignoreExclusions").css("display", "table-row");
                $("#dialogpart").css("display", "inline-block");
                $("#AllScanningServers").css("display", "none");
                $("#editevents").css("display", "inherit");
                setEventSelected($('#tbleventlogalert tbody tr:first-child'));
                $("#AssetExclusionReasons").css("display", "none");
                document.getElementById('AssetExclusionReason').selectedIndex = 0;
                $("#AssetExclusionReasonComment").css("display", "table-row");
                break;        
        }
     }); 

    $("#tblTypeExclusion :checkbox").click(function () {
        var allVals = "";
        $(this).parent().parent().css("background", "");
        $('#tblTypeExclusion :checked').each(function () {
            allVals = allVals + "," + $(this).val();
            $(this).parent().parent().css("background", "lightblue");
        });

        $("#excludedTypes").attr("value", allVals);

    });

    function setEventSelected(element) {
        if (prev != undefined) prev.removeClass("selected");
        prev = element;
        element.addClass("selected");

        $("#EventID").val(element.attr('id'));
        $("#Sourcename").val(element.attr('title'));

        var src = "<%=LS.General.PathPrefix()%>Configuration/Emailalerts/Emailactions.aspx?action=geteventdetails";
        src += "&EventID=" + element.attr('id');
        src += "&SourcenameID=" + element.find('td:nth-child(5)').text();

        $(".verror").html("");
        $('#Sourcename').removeClass('verror');
        $('#EventID').removeClass('verror');

        //add SourcenameID
        $.get(src, function (data) {
            $("#dialogpart").text(data);
        });
    }

    $(document).off('change', '#isGlobal');
    $(document).on('change', '#isGlobal', function () {
        if ($(this).prop('checked')) $('#chooseScanningServers input:not("#isGlobal")').prop('checked', true).parent().parent().css("background", "lightblue");
        else $('#chooseScanningServers input:not("#isGlobal")').prop('checked', false).parent().parent().css("background", "none");
    });
    $(document).off('change', '#chooseScanningServers input:not("#isGlobal")');
    $(document).on('change', '#chooseScanningServers input:not("#isGlobal")', function () {
        if ($(this).prop('checked')) $(this).parent().parent().css("background", "lightblue");
        else $(this).parent().parent().css("background", "none");

        if ($('#chooseScanningServers input:not("#isGlobal"):not(:checked)').length === 0) $('#isGlobal').prop('checked', true);
        else $('#isGlobal').prop('checked', false);
    }); 
</script>

 <style type="text/css">
     #dialogpart {
         background-color: white;

         padding: 5px;
         height: 70px;
         overflow-y: auto;
         width: 500px;
     }
     #lsteventlogalertslist {
         width: 500px;
         float: left;
         max-height: 150px;
     }
     #eventalertdetail {
         width: 100%;
         float: left;
         height: 60px;
     }
     #tbleventlogalert {
         padding: 0px;
         margin: 0px;
         table-layout: fixed;
         width: 492px;


     }#tbleventlogalert td
      {
             overflow: hidden;
             text-overflow: ellipsis;
             white-space: nowrap;

         }
         #tbleventlogalert th {
             text-align: right;
         }
         #tbleventlogalert td:nth-child(3),#tbleventlogalert td:nth-child(4) 
         {
             text-align: right;
         }
     #DialogLoader {
         padding: 0;
         overflow-x: hidden;
         overflow-y: hidden;
         border-bottom: 1px solid grey;
         display:none;
     }
     #tblheader span {
         cursor: pointer;
         -webkit-touch-callout: none;
         -webkit-user-select: none;
         -khtml-user-select: none;
         -moz-user-select: none;
         -ms-user-select: none;
         user-select: none;
     }
     #eventignoreExclusions{
         display:none;
     }
     #dialogpart {
         display: none;
     }
     #editevents{
         padding-top:10px;
         background-color: white;
         display:none;
         border-top: 1px solid grey;
     }
     #addscanningexclusionfrm label {
         margin-right: 5px;
     }
 </style>


  <form class="frmConfigPopup" runat="server" id="addscanningexclusionfrm" style="min-height: 175px;">
    <%
        var table = LS.DB.ExecuteDataset("SELECT Servername FROM tsysASServers ORDER BY Servername");
    %>    
    <table style="margin-top: 10px; margin-left: 10px; float: left; margin-right: 15px; padding-right: 10px; <% if (table.Rows.Count > 1) { %>border-right: solid 1px #dddddd;<% } %>" id="ExclusionTypesTable">
        <tr>
            <td style="vertical-align: top;"><label>Exclusion type</label></td>
            <td>
                <select name="ExclusionType" id="ExclusionType" style="width: 250px;" class="selectp">
                    <option value="3" data-content="<img width='16' height='16' align='absbottom' src='<%=LS.General.PathPrefix() %>images/mapping.png'>&nbsp;<span>Asset Type</span>">Asset Type</option>
                    <option value="4" data-content="<img width='16' height='16' align='absbottom' src='<%=LS.General.PathPrefix() %>images/network.gif'>&nbsp;<span>IP Address or Range</span>">IP Address or Range</option>
                    <option value="1" data-content="<img width='16' height='16' align='absbottom' src='<%=LS.General.PathPrefix() %>images/cok.png'>&nbsp;<span>Windows Computer</span>">Windows Computer</option>
                    <option value="5" data-content="<img width='16' height='16' align='absbottom' src='<%=LS.General.PathPrefix() %>images/event.png'>&nbsp;<span>Windows Event</span>">Windows Event</option>
                    <option value="2" data-content="<img width='16' height='16' align='absbottom' src='<%=LS.General.PathPrefix() %>images/domain.gif'>&nbsp;<span>Workgroup or Domain</span>">Workgroup or Domain</option> 
                </select>                
            </td>
        </tr>
            <tr><td></td></tr>
        
            <tr id="AssetExclusionReasons">
                <td><label for="AssetExclusionReason">Exclusion reason</label></td>
                <td>
                    <select name="AssetExclusionReason" id="AssetExclusionReason" style="width: 250px;" class="required assetexclusionreason" >
                        <option value="0" >(None selected)</option>
                        <%foreach (DataRow row in AssetExclusionReason.Rows)
                          {%>
                        <option value="<%=row["AssetExclusionReasonId"]%>" ><%=Server.HtmlEncode(row["AssetExclusionReasonText"].ToString()) %>
                        </option>
                        <%} %> 
                        <option value="-1">Other</option>
                    </select>   
                </td>
            </tr>
            <tr id="AssetExclusionReasonComment" style="display:none">
                <td valign="top"><label id="AssetExclusionReasonCommentLabel">Comment</label></td>
                <td><textarea id="comment" name="comment" rows="3" cols="17" style="width: 250px" class="nospecialsigns required"></textarea></td>
            </tr>

        <tr id="DomainExclusions" style="display:none">
            <td>Domain Name</td>
            <td colspan="4">
                <input type="text" class="netbios required" name="domainName" id="domainNameTxt" style="width: 250px"/>
            </td>
        </tr>
        

        <tr id="IpAddressExclusions" style="display:none">
            <td>Ip Address / Range <img align="absmiddle" class="infoImageBalloon" style="cursor: help;" src="<%=(LS.General.PathPrefix()) %>images/unknown16.png" width="16" height="16" rel="1&lt;b&gt;Possible input values are IP addresses &amp; IP ranges.&lt;/b&gt;&lt;br/&gt;&lt;b&gt;Example:&lt;/b&gt;&lt;br/&gt; 192.168.1.1-192.168.1.25&lt;br/&gt;192.168.1.30"/></td>
            <td colspan="4">
                <input type="text" name="IpAddress" id="IPaddress" style="width: 250px" class="required ipv4orrange" />
            </td>
        </tr>
        

        <tr id="WindowsExclusions" style="display:none">
            <td><label for="excludewindows">Computer Netbios Name </label></td>
            <td><asp:TextBox runat="server" CssClass="required targetadd netbios" ID="excludewindows" name="excludewindows" style="width: 250px"/></td>
        </tr>
        
        <tr id="TypeExclusions">
            <td style="vertical-align: top;"><label>Asset Types</label></td>
            <td style="vertical-align: top;">
                <div style="height: 210px; width:249px;overflow-y: scroll; border:1px solid #DFDFDF;">
                    <table id="tblTypeExclusion">
                        <%foreach (DataRow row in AssetTypes.Rows)
                          {
                              if (!row["AssetType"].ToString().Equals("-1"))
                              {
                        %>
                                <tr>
                                    <td style="background: #ffffff;">
                                        <label><input type="checkbox" class="chkbxTypeExclusion" value="<%:row["AssetType"] %>">
                                        <img alt="" width="16" height="16" align="absbottom" src="<%=LS.General.PathPrefix()%>images/<%=row["AssetTypeIcon16"]%>"/>&nbsp;<%:row["AssetTypename"]%></label>
                                    </td>
                                    <td><input type="hidden" id="excludedTypes" name="excludedTypes" value=""></td>
                                </tr>
                            <%} 
                      } %>
                    </table>
                </div>
            </td>
        </tr>
        <tr>
            <td colspan="2">
                
                  <div id="eventignoreExclusions">
      
                <div id="lsteventlogalertslist" style="position: relative;">
                  <div id="tblheader" style="border-bottom: 1px solid grey; background-color: white; text-align: right;width: 100%">
                    <span id="sortevent" style="width: 300px; float: left; text-align: left; padding-left: 30px;">Event</span>
                    <span id="sorteventid" style="width: 100px; height: 25px;padding-right: 30px;">EventID</span>
                    <span id="sorteventtotal" style="width: 100px; height: 25px; padding-right: 20px;">Total</span>
                </div>
                <div style="max-height: 166px; overflow-y: auto; width: 510px;">
                   <table class="selecttable sortable" id="tbleventlogalert">
                                      <colgroup>
                                    <col width="16"/>
                                    <col width="250"/>
                                    <col width="50"/>
                                    <col width="50"/>
                                    <col class="dummy" width="0"/>
                                </colgroup>
                       <thead>
 
                                <tr>
                                    <th></th>
                                    <th style="text-align: left;">Event</th>
                                    <th>EventID</th>
                                    <th>Total</th>
                                    <th class="dummy sorttable_nosort"></th>
                                </tr>

                        </thead>
                            <tbody>
                    
                <%
                    var events = LS.DB.ExecuteDataset("SELECT DISTINCT tblNtlogSource.SourcenameID, tblNtlogSource.Sourcename, tblNtlog.Eventcode,tblNtlog.Eventtype, COUNT(tblNtlog.EventlogID) AS total FROM tblNtlog INNER JOIN tblNtlogSource ON tblNtlog.SourcenameID = tblNtlogSource.SourcenameID GROUP BY tblNtlogSource.SourcenameID, tblNtlogSource.Sourcename,tblNtlog.Eventtype, tblNtlog.Eventcode ORDER BY total DESC");
                    foreach (DataRow row in events.Rows)
                    {
                %>
    
                    <tr title="<%:row["Sourcename"]%>" id="<%:row["Eventcode"] %>">
                        <td><img src="<%=LS.General.PathPrefix() %>images/<%=LS.General.getEventIcon(row["Eventtype"])%>" /></td>
                        <td><%:row["Sourcename"]%></td>
                        <td><%:row["Eventcode"]%></td>
                        <td style="text-align:right"><%:row["total"]%></td>
                        <td class="dummy"><%:row["SourcenameID"]%></td>
                    </tr>
    

  
                <%} %>
    

                     </tbody>     
                    </table>
                </div>
                </div>
                      </div>
                <br class="clear"/>
                <br/>   
                <div id="editevents">
                    <label for="sourceEdit"></label><input type="text" style="width:300px;margin-left:20px;" id="Sourcename" name="Sourcename" class="nospecialsigns required"/><input type="text" id="EventID" style="width:65px;margin-left:45px;" name="EventID" class="number required" maxlength="9"/>
                </div>
                <div id="dialogpart"></div>
            </td>
        </tr>
    </table>

    
    <%if (table.Rows.Count > 1) { %>
        <table style="float: left; margin-top: 10px; margin-right: 15px; border-collapse: collapse;" id="chooseScanningServers">
            <tr>
                <td style="vertical-align: top;"><label>Scanservers</label></td>
                <td style="vertical-align: top;">
                    <table>
                        <tr>
                            <td style="vertical-align: top;"><input type="checkbox" name="isGlobal" id="isGlobal" style="margin-top: 2px;"></td>
                            <td style="vertical-align: top;"><label for="isGlobal">All</label></td>
                        </tr>
                    </table>
                    <div style="max-height: 220px; overflow-y: auto; overflow-x: hidden; width: 210px; border:1px solid #DFDFDF;">
                        <table style="margin-left: 10px; border-collapse: collapse;">
                            <%foreach (DataRow row in table.Rows)
                              {%> 
                                <tr <%if (row["Servername"].ToString() == Request["Servername"].ToString()) { %>style="background: lightblue;"<%} %>>
                                    <td style="vertical-align: top;">
                                        <input type="checkbox" name="server<%:row["Servername"] %>" id="server<%:row["Servername"] %>" style="margin-top: 2px;" <%if (row["Servername"].ToString() == Request["Servername"].ToString()) { %>checked="checked"<%} %>/>
                                    </td>
                                    <td style="vertical-align: top;"><label for="server<%:row["Servername"] %>"><%:row["Servername"] %></label></td>
                                </tr>
                            <%
                              }%>
                        </table>
                    </div>
                </td>
            </tr>
        </table>
    <%} else { %>
        <input type="hidden" value="on" name="server<%:Request["Servername"] %>" id="server<%:Request["Servername"] %>"/>
    <%} %></form>

  <%}
    else if (!IsPostBack && Request["action"] == "actaddscanningtarget") { %>
<script type="text/javascript">

    var has64BitScanningService = <%: Newtonsoft.Json.JsonConvert.SerializeObject(CurrentScanServer != null && !CurrentScanServer.Is64bit) %>;
    var restrictFeatureAccess = <%: Newtonsoft.Json.JsonConvert.SerializeObject(!LsLicense.HasAccessToFeatures()) %>;

    $('.time').LSTimePicker();
    $('#scanningTargetsTable .selectp').selectpicker();

    $(document).on('click', '#chRecurring', function () {
        if ($(this).prop('checked')) {
            $(this).parent().parent().parent().parent().prev().find('.scheduleDay').each(function () {
                $(this).children().first().prop('checked', false);
                $(this).children().first().prop('disabled', true);
            });
        }
        else {
            $(this).parent().parent().parent().parent().prev().find('.scheduleDay').each(function () {
                $(this).children().first().prop('disabled', false);
            });
        }
    });

    $("#Scantype").off("change");
    $("#Scantype").on("change", function (event) {
        if (this.value == "2") {
            $("#Scantarget").addClass("adsi");
            $("#example1").text("OU=my organisational unit,dc=domain,dc=local");

        } else {
            $("#Scantarget").removeClass("adsi");
            $("#example1").text("mycomputer");
        }
    });

    $(document).off("keyup change", '.ResourceGroupValidation');
    $(document).on("keyup change", '.ResourceGroupValidation', function () {
        var currentTarget = $(this);
        var inputLength = currentTarget.val().length;
        $(".ui-dialog-buttonpane .verror").remove();

        if (inputLength >= 255) {
            $(".ui-dialog-buttonpane").prepend("<div style='float: left;' class='verror'><span class='rred'>The allowed max. length of the resource group name is 255 characters.<br /></span><br></div>");
        }
    });

    $(document).off("keyup change", '#description, #credname');
    $(document).on('keyup change', '#description, #credname', function () {
        var currentTarget = $(this);
        var targetName = currentTarget.attr('id');
        var inputLength = currentTarget.val().length;
        $(".ui-dialog-buttonpane .verror").remove();

        if ((targetName === "description" && inputLength >= 1000) || (targetName === "credname" && inputLength >= 100)) {
            var error = "";
            if (targetName === "description") error = "<div style='float: left;' class='verror'><span class='rred'>The allowed max. length of the description is 1000 characters.<br /></span><br></div>";
            else if (targetName === "credname") error = "<div style='float: left;' class='verror'><span class='rred'>The allowed max. length of the name is 100 characters.<br /></span><br></div>";
            $(".ui-dialog-buttonpane").prepend(error);
        }
    });

    $(document).off('change', '#ScanningTarget');
    $(document).on('change', '#ScanningTarget', function () {
        ResetAll();

        switch ($("#ScanningTarget").val()) {
            case "1":
                $(".assetCollection").css('display', 'none');
                $(".DomainAS, .DomainNetbios, .addbuttons, .ActiveScanning").show();
                $(".AddOUFilter, .AddSiteFilter, .balloonoufilter").show();
                $(".AdsiPath, .SiteAS").css('display', 'none');
                $('.DomainNetbios label').html('Domain (Netbios): ');
                break;
            case "2":
                $(".Workgroup").css('display', 'table-row');
                $(".assetCollection").css('display', 'none');
                break;
            case "3":
                recheckSchedule();
                $(".IPAddress, .Schedule, .Recurring,  #chRecurring").css('display', 'table-row');
                $(".assetCollection, #scanTime").css('display', 'none');
                $("#scanTime").css('display', 'table-cell');
                break;
            case "4":
                recheckSchedule();
                $(".assetGroup, .Schedule, .Recurring,  .assetCollection, #chRecurring").css('display', 'table-row');
                break;
            case "5":
                recheckSchedule();
                $(".assetType, .Schedule, .Recurring,  .assetCollection, #chRecurring").css('display', 'table-row');
                break;
            case "6":
                recheckSchedule();
                $(".assetReport, .Schedule, .Recurring,  .assetCollection, #chRecurring").css('display', 'table-row');
                break;
            case "7":
                $(".Target, .DomainNetbios, .Schedule").css('display', 'table-row');
                enableScheduleDay();
                $(".assetCollection").css('display', 'none');
                $('.DomainNetbios label').html('Domain/Workgroup (Netbios): ');
                break;
            case "8":
                $(".AdsiPath, .DomainNetbios, .Schedule").css('display', 'table-row');
                enableScheduleDay();
                $(".assetCollection").css('display', 'none');
                $('.DomainNetbios label').html('Domain (Netbios): ');
                break;
            case "9":
                $(".AdsiPath, .DomainNetbios, .Schedule").css('display', 'table-row');
                enableScheduleDay();
                $(".assetCollection").css('display', 'none');
                $('.DomainNetbios label').html('Domain (Netbios): ');
                break;
            case "10":
                $(".Target, .DomainNetbios, .Recurring").css('display', 'table-row');
                $(".assetCollection, #chRecurring").css('display', 'none');
                $('.DomainNetbios label').html('Domain/Workgroup (Netbios): ');
                break;
            case "11":
                $(".AdsiPath, .DomainNetbios, .Recurring").css('display', 'table-row');
                $(".assetCollection, #chRecurring").css('display', 'none');
                $('.DomainNetbios label').html('Domain (Netbios): ');
                break;
            case "12": /*AWS region*/
                recheckSchedule();
                $(".awsregions, .Schedule, .Recurring, #chRecurring").css('display', 'table-row');

                if (restrictFeatureAccess)
                {
                    $('.unlimitedassetswarning').removeClass('hide');
                }

                updateDefaultScheduleDaysToCreationDay();
                break;
            case "13": /*Office 365*/
                if (has64BitScanningService)
                {
                    $('.office365error').show();
                    $('.Description').hide();
                    $('.enabled').hide();
                    $('#dialogOK').hide();
                }
                else
                {
                    recheckSchedule();
                    $(".Schedule, .Recurring, #chRecurring").css('display', 'table-row');
                    $('.office365info').show();
                    $('#username').val('');
                    $('#password').val('');

                    if (restrictFeatureAccess)
                    {
                        $('.unlimitedassetswarning').removeClass('hide');
                    }
                }

                updateDefaultScheduleDaysToCreationDay();
                break;
            case "14": /*Azure*/
                recheckSchedule();
                $(".AddResourceGroupFilter, .balloonsubscriptionfilter").show();
                $(".azureSubscription, .azureResourceGroup, .Schedule, .Recurring, #chRecurring").css('display', 'table-row');

                if (restrictFeatureAccess)
                {
                    $('.unlimitedassetswarning').removeClass('hide');
                }

                updateDefaultScheduleDaysToCreationDay();
                break;
            case "15": /*Intune*/
                recheckSchedule();
                $('#username').val('');
                $('#password').val('');
                $(".Schedule, .Recurring, #chRecurring").css('display', 'table-row');
                $('.intuneinfo').show();

                if (restrictFeatureAccess)
                {
                    $('.unlimitedassetswarning').removeClass('hide');
                }

                updateDefaultScheduleDaysToCreationDay();
                break;
            case "16": /*ChromeOs*/
                recheckSchedule();
                $('#username').val('');
                $('#password').val('');
                $(".Schedule, .Recurring, #chRecurring").css('display', 'table-row');
                $('.chromeosinfo').show();

                if (restrictFeatureAccess)
                { 
                    $('.unlimitedassetswarning').removeClass('hide');
                } 
                break;
        case "17": /*AirWatch*/
            recheckSchedule();
            $('#username').val('');
            $('#password').val('');
            $(".Schedule, .Recurring, #chRecurring").css('display', 'table-row');
            $('.airwatchinfo').show();

            if (restrictFeatureAccess)
            {
                $('.unlimitedassetswarning').removeClass('hide');
            }
            break;
        case "18": /*SCCM*/
            recheckSchedule();
            $('#username').val('');
            $('#password').val('');
            $(".Schedule, .Recurring, #chRecurring").css('display', 'table-row');
            $('.sccminfo, .sccm').show();

            if (restrictFeatureAccess)
            { 
                $('.unlimitedassetswarning').removeClass('hide');
            } 
            break;
        }

        disableCheckbox();
    });

    function enableScheduleDay() {
        $('.scheduleDay')
            .each(function() {
                $(this).children().first().prop('disabled', false);
            });
        $("#chRecurring").hide();
    };

    function ResetAll() {
        $(".rred").empty();
        var textInputs = $("#scanningTargetsTable").find("input[type=text]");
        $.each(textInputs, function() {
            $(this).removeClass("verror");
            $(this).val($(this).attr("value")); //set back to default
        });
        textInputs = $("#scanningTargetsTable ").find("textarea");
        textInputs.val("");
        textInputs.removeClass("verror");
        $('.unlimitedassetswarning').attr('class', 'unlimitedassetswarning hide');
        $('.balloonoufilter, .assetCollection, .SiteAS, .Workgroup, .IPAddress, .assetType, .Schedule, .assetReport, .Recurring, .AdsiOrNetbios, .AdsiPath,  .DomainAS, .Target, .DomainNetbios, .ActiveScanning, .assetGroup, .AddOUFilter, .AddSiteFilter, #scanTime, .awsregions, .azureSubscription, .azureResourceGroup, .AddResourceGroupFilter, .balloonsubscriptionfilter, .office365info, .intuneinfo, .chromeosinfo, .office365error, .ResourceGroupFilter, .airwatchinfo, .sccminfo').hide();
        $('#dialogOK, .Description, .enabled').show();
        $('.OUFilter,.SiteFilter').remove();
        $('#password').val('');
    }

    function recheckSchedule() {
        if ($(".scheduleDay input:checkbox:checked").length > 0) {
            $('#chRecurring').prop('checked',false);
        }
        else if ($('#chRecurring').prop('checked') == true) {
            $(".scheduleDay input:checkbox").prop('disabled', true);
        }
    };

    $(".AddOUFilter").on('click', function (event) {
        event.preventDefault();
        $(this).closest('tr').after('<tr class="OUFilter"><td>OU Filter</td><td><input type="text" name="OUFilter" style="width: 230px;" class="OUFilter nospecialsigns"/><a href="#" class="deleteinputfieldrow">&nbsp;<img src="../../images/delete16.png"/></a></td></tr>');
    });

    $(".AddResourceGroupFilter").on('click', function (event) {
        event.preventDefault();
        $(this).closest('tr').after('<tr class="ResourceGroupFilter"><td>Resource Group Filter</td><td><input type="text" name="ResourceGroupFilter" style="width: 230px;" class="ResourceGroupFilter ResourceGroupValidation nospecialsigns"/><a href="#" class="deleteinputfieldrow">&nbsp;<img src="../../images/delete16.png"/></a></td></tr>');
    });

    $(".AddSiteFilter").on('click', function (event) {
        event.preventDefault();
        $(this).closest('tr').after('<tr class="OUFilter"><td>Site Filter</td><td><input type="text" name="SiteFilter" style="width: 230px;" class="SiteFilter nospecialsigns"/><a href="#" class="deleteinputfieldrow">&nbsp;<img src="../../images/delete16.png"/></a></td></tr>');
    });
    $(document).on('click', '.deleteinputfieldrow', function(event){
        event.preventDefault();
        $(this).closest('tr').remove();
    });

    function disableCheckbox() {
        if ($('#chPing').prop('checked') == true) {
            document.getElementById('savePingedId').disabled = true;
        }
        else
            document.getElementById('savePingedId').disabled = false;

        if ($('#savePingedId').prop('checked') == true) {
            document.getElementById('chPing').disabled = true;
        }
        else
            document.getElementById('chPing').disabled = false;

        if ($('#chWindows').prop('checked') == true) {
            document.getElementById('chNewWindowsOnly').disabled = true;
        }
        else
            document.getElementById('chNewWindowsOnly').disabled = false;

        if ($('#chNewWindowsOnly').prop('checked') == true) {
            document.getElementById('chWindows').disabled = true;
        }
        else
            document.getElementById('chWindows').disabled = false;
    }

    $(document).on('click', '#chPing', function(e) {
        disableCheckbox();
    });
    $(document).on('click', '#savePingedId', function(e) {
        disableCheckbox();
    });
    $(document).on('click', '#chWindows', function(e) {
        disableCheckbox();
    });
    $(document).on('click', '#chNewWindowsOnly', function(e) {
        disableCheckbox();
    });

    $(document).ready(function () {
        $("#<%=txtIpStart.ClientID%>, #<%=txtIpend.ClientID%>").keydown(function (event) {
            if (event.keyCode == 32) {
                event.preventDefault();
            }
        });

        $("#<%=txtIpStart.ClientID%>, #<%=txtIpend.ClientID%>").focusout(function (event) {
            var trimmedStartIp = $.trim($("#txtIpStart").val());
            var trimmedEndIp = $.trim($("#txtIpend").val());
            $("#txtIpStart").val(trimmedStartIp);
            $("#txtIpend").val(trimmedEndIp);
        });

        $('#ScanningTarget').trigger('change');

        $(".jsonKeyInfoIcon").tooltip({
            content: "<img src='<%=LS.General.PathPrefix()%>images/exampleJSONKey.png'/>"
        });
    });

    $(document).off('change', '.awsregionchk');
    $(document).on('change', '.awsregionchk', function() {
        if ($(this).attr('value') === '0') {
            if ($(this).prop('checked')) {
                $('.awsregionchk:not([value="0"])').prop('disabled', true).prop('checked', false);
                $('.awsregionchk:not([value="0"])').closest('tr').find('label').css('color', '#cccccc');
            } else {
                $('.awsregionchk').prop('disabled', false);
                $('.awsregionchk:not([value="0"])').closest('tr').find('label').css('color', 'inherit');
            }
        }

        var regions = '';
        $('.awsregionchk').each(function() {
            if ($(this).prop('checked')) {
                if (regions != '') regions += ',';
                regions += $(this).attr('value');
            }
        });

        $('#awsregions').val(regions);
    });

    $(document).off('change', '#togglepassword');
    $(document).on('change', '#togglepassword', function() {
        if ($(this).prop('checked')) {
            $('#password').attr('type', 'text');
        } else {
            $('#password').attr('type', 'password');
        }
    });

    $(document).off('keyup', '#addscanningtargetfrm #credname');
    $(document).on('keyup', '#addscanningtargetfrm #credname', function () {
        if ($(this).val() != '') $(this).removeClass('verror');
    });

    function updateDefaultScheduleDaysToCreationDay() {
        var databaseDateTime = '<%=DatabaseDateTime%>';
        var dayNumber = (new Date(databaseDateTime)).getDay();

        document.getElementById("chMon").checked = (dayNumber === 1);
        document.getElementById("chTue").checked = (dayNumber === 2);
        document.getElementById("chWed").checked = (dayNumber === 3);
        document.getElementById("chThu").checked = (dayNumber === 4);
        document.getElementById("chFri").checked = (dayNumber === 5);
        document.getElementById("chSat").checked = (dayNumber === 6);
        document.getElementById("chSun").checked = (dayNumber === 0);
    }
</script>
<style>
    .ui-tooltip{min-width: 440px;}
    .assetCollection, .SiteAS, .Workgroup, .IPAddress, .assetType, .Schedule, .assetReport, .Recurring, .AdsiOrNetbios, .AdsiPath, .Target, .assetGroup, .awsregions, .sccm  {
        display: none;
    }
    #chRecurring, #DNSCheck, #enabledcheck {
        margin-left:1px;
    }
    #DNSCheck, #enabledcheck {
        margin-left:7px;
    }
    .deleteinputfieldrow {
        text-decoration: none !important;
    }
    #addscanningtargetfrm  input[type='checkbox'] {
        margin-top: 2px;
    }
    #scanningTargetsTable .selectp + div {
        width: 250px;
    }
    #ExclusionTypesTable .selectp + div {
        width: 250px;
    }
    #addscanningtargetfrm label {
        white-space: nowrap;
    }
    #addScanningExclusionFrm label {
        white-space: nowrap;
    }
</style>

    <form class="frmConfigPopup" runat="server" id="addscanningtargetfrm" style="max-height: 550px; min-width: 500px;">
        <table id="scanningTargetsTable" style="width:470px;">
            <tr>
                <td style="width:162px;">
                    <span style="margin-bottom: 10px;">Scanning Type:
                        <img class="unlimitedassetswarning hide" alt="" src="<%=LS.General.PathPrefix() %>images/Warning16.png" width="16" height="16" align="right"/>
                    </span>
                </td>
                <td>
                    <select name="ScanningTarget" id="ScanningTarget" style="width: 250px;" class="selectp">
                        <option value="8" data-content="<img width='16' height='16' align='absbottom' src='<%=LS.General.PathPrefix() %>images/ou.gif'>&nbsp;<span>Active Directory Computer Path</span>">Active Directory Computer Path</option>
                        <option value="1" data-content="<img width='16' height='16' align='absbottom' src='<%=LS.General.PathPrefix() %>images/domain.gif'>&nbsp;<span>Active Directory Domain</span>">Active Directory Domain</option>
                        <option value="11" data-content="<img width='16' height='16' align='absbottom' src='<%=LS.General.PathPrefix() %>images/event.png'>&nbsp;<span>Active Directory Path (Eventlog only)</span>">Active Directory Path (Eventlog only)</option>
                        <option value="9" data-content="<img width='16' height='16' align='absbottom' src='<%=LS.General.PathPrefix() %>images/user.png'>&nbsp;<span>Active Directory User/Group Path</span>">Active Directory User/Group Path</option>
                        <option value="17" data-content="<img width='16' height='16' align='absbottom' src='<%=LS.General.PathPrefix() %>images/AirWatch16.png'>&nbsp;<span>AirWatch</span>">AirWatch</option>
                        <option value="4" data-content="<img width='16' height='16' align='absbottom' src='<%=LS.General.PathPrefix() %>images/tag_green.png'>&nbsp;<span>Asset Group</span>">Asset Group</option>
                        <option value="5" data-content="<img width='16' height='16' align='absbottom' src='<%=LS.General.PathPrefix() %>images/mapping.png'>&nbsp;<span>Asset Type</span>">Asset Type</option>
                        <%if (!ServerHasAllAwsRegions)
                        {%>
                            <option value="12" data-content="<img width='16' height='16' align='absbottom' src='<%=LS.General.PathPrefix() %>images/aws16.png'>&nbsp;<span>AWS Region</span>">AWS Region</option>
                        <%}%>
                        <option value="14" data-content="<img width='16' height='16' align='absbottom' src='<%=LS.General.PathPrefix() %>images/azure16.png'>&nbsp;<span>Azure</span>">Azure</option>
                        <option value="16" data-content="<img width='16' height='16' align='absbottom' src='<%=LS.General.PathPrefix() %>images/ChromeOs16.png'>&nbsp;<span>Chrome OS</span>">Chrome OS</option>
                        <option value="15" data-content="<img width='16' height='16' align='absbottom' src='<%=LS.General.PathPrefix() %>images/intune16.png'>&nbsp;<span>Intune</span>">Intune</option>
                        <option value="3" data-content="<img width='16' height='16' align='absbottom' src='<%=LS.General.PathPrefix() %>images/network.gif'>&nbsp;<span>IP Range</span>">IP Range</option>
                        <option value="13" data-content="<img width='16' height='16' align='absbottom' src='<%=LS.General.PathPrefix() %>images/office365_16.png'>&nbsp;<span>Office 365</span>">Office 365</option>
                        <option value="6" data-content="<img width='16' height='16' align='absbottom' src='<%=LS.General.PathPrefix() %>images/report.png'>&nbsp;<span>Report</span>">Report</option>
                        <option value="18" data-content="<img width='16' height='16' align='absbottom' src='<%=LS.General.PathPrefix() %>images/sccm16.png'>&nbsp;<span>SCCM</span>">SCCM</option>
                        <option value="7" data-content="<img width='16' height='16' align='absbottom' src='<%=LS.General.PathPrefix() %>images/cok.png'>&nbsp;<span>Windows Computer</span>">Windows Computer</option>
                        <option value="10" data-content="<img width='16' height='16' align='absbottom' src='<%=LS.General.PathPrefix() %>images/event.png'>&nbsp;<span>Windows Computer (Eventlog only)</span>">Windows Computer (Eventlog only)</option>
                        <option value="2" data-content="<img width='16' height='16' align='absbottom' src='<%=LS.General.PathPrefix() %>images/workgroup.png'>&nbsp;<span>Workgroup</span>">Workgroup</option>
                    </select>
                    &nbsp;<img align="absbottom" class="ActiveScanning infoImageBalloon balloonoufilter" style="cursor: help; margin-bottom: 6px;margin-top:5px;" src="/images/unknown16.png" width="12" height="12" rel="LRalvorix will contact your domain controllers every X number of minutes for a list of newly logged on computers and scan those computers if they haven't been scanned in the last X number of hours/days. <br/>Previously scanned computers that do not report to a domain controller again will also be rescanned every X number of hours/days.<br/><br/>This scanning type will not scan Active Directory users or groups.">
                </td>
            </tr>
            <tr><td> &nbsp;</td><td></td></tr>
            
                <!-- LAN-1897 -->
                <tr class="office365error">
                    <td colspan="2">
                        <img src="<%=LS.General.PathPrefix()%>images/Error32.png" alt="error"/>
                        <span>Office 365 scanning only works when your scanning server is installed on a 64-bit operating system.</span>
                    </td>
                </tr>

                <tr class="ActiveScanning"><td> &nbsp;</td><td></td></tr>
                <tr class="Target azureSubscription">
                    <td class="Target"><label>Target: </label></td>
                    <td class="azureSubscription"><label>Subscription ID: </label></td>
                    <td><asp:TextBox runat="server" CssClass="required" ID="Target" style="width: 250px;" /></td>
                </tr>
                <tr class="DomainAS">
                    <td><label>Domain DNS name: </label></td>
                    <td><asp:TextBox runat="server" CssClass="required dns" ID="DomDNS" style="width: 250px;" /></td>
                </tr>
                <tr class="AdsiPath">
                    <td><label >Adsi Path: </label></td>
                    <td><asp:TextBox runat="server" CssClass="required adsi" ID="Adsi" style="width: 250px;" />&nbsp;&nbsp;<img align="absmiddle" class="infoImageBalloon" style="cursor: help;" src="/images/unknown16.png" width="12" height="12" rel="<<strong>Example:</strong> OU=my organisational unit,dc=domain,dc=local"><br class="clear" /></td>
                </tr>
                <tr class="DomainNetbios">
                    <td><label>Domain (Netbios): </label></td>
                    <td><asp:TextBox runat="server" CssClass="required netbios" ID="DomNetbios" style="width: 250px;" /></td>
                </tr>
                <tr class="Workgroup">
                    <td><label >Workgroup: </label></td>
                    <td><asp:TextBox runat="server" CssClass="required" ID="WorkgroupTxt" style="width: 250px;" /></td>
                </tr>
               <tr class="assetGroup">
                    <td><label>Asset Group: &nbsp;&nbsp;<img align="absmiddle" class="infoImageBalloon" style="cursor: help;" src="/images/unknown16.png" width="12" height="12" rel="PPlease keep in mind that only assets that <br/>are already in the group will be scanned "></label></td>
                    <td>
                        <select id="assetGroupSelect" name="assetGroupSelect" style="width: 250px;" class="selectp">
                            <%foreach (DataRow row in assetGroups.Rows)
                           { %>
                                   <option value="<%: row["AssetGroupID"] %>"><%:row["AssetGroup"] %></option>
                               <%} %>
                        </select>
                    </td>
                </tr>
                <tr class="assetType">
                    <td><label>Asset Type: &nbsp;&nbsp;<img align="absmiddle" class="infoImageBalloon" style="cursor: help;" src="/images/unknown16.png" width="12" height="12" rel="PPlease keep in mind that assets will only be scanned if they have this type at the moment this scan is started"></label></td>
                    <td><select id="assetType" name="assetType" style="width: 250px;" class="selectp">
                        <%foreach (DataRow row in AssetTypes.Rows)
                        { %>
                               <option value="<%: row["AssetType"] %>" data-content="<img width='16' height='16' align='absbottom' src='<%=LS.General.PathPrefix() %>images/<%:row["Icon"]%>'>&nbsp;<span><%: row["AssetTypename"] %></span>"><%:row["AssetTypename"] %></option>
                        <%} %>
                        </select>
                    </td>
                </tr>
                <tr class="assetReport">
                    <td><label>Report: &nbsp;&nbsp;<img align="absmiddle" class="infoImageBalloon" style="cursor: help;" src="/images/unknown16.png" width="12" height="12" rel="PPlease keep in mind that assets will only be <br/>scanned if they are already in this report"></label></td>
                    <td>
                        <select id="report" name="report" style="width: 250px;" class="selectp">
                            <%foreach (DataRow row in Reports.Rows)
                              { %>
                                   <option value="<%: row["Reportquery"] %>"><%:row["ReportName"] %></option>
                            <%} %>
                        </select>
                    </td>
                </tr>
                <tr class="awsregions">
                    <td valign="top">AWS Region:</td>
                    <td valign="top">
                        <table>
                            <%if (AwsRegions.Count == 0)
                              {%>
                                <tr><td>All regions have been added.</td></tr>
                            <%}
                              foreach (LS.Models.AWS.AwsRegion region in AwsRegions)
                                {%>
                            <tr>
                                <td>
                                    <input type="checkbox" value="<%:region.RegionId %>" class="awsregionchk" id="awsregionchk<%:region.RegionId %>"/>
                                </td>
                                <td>
                                    <label for="awsregionchk<%:region.RegionId %>">
                                        <img width="16" height=16 align=absbottom src="<%=LS.General.PathPrefix() %>images/<%:region.Icon %>">&nbsp;
                                        <%=Server.HtmlEncode(region.Name) %>
                                    </label>
                                </td>
                            </tr>
                        <%} %>
                    </table>
                    <input type="hidden" value="" id="awsregions" name="awsregions"/>
                </td>
            </tr>
            <tr class="office365info intuneinfo chromeosinfo airwatchinfo sccminfo">
                <td><label>Target (credential):</label></td>
            </tr>
            <tr class="office365info intuneinfo chromeosinfo airwatchinfo sccminfo">
                <td>
                    <label for="credname" style="margin-left: 15px;">Name:</label>
                </td>
                <td>
                    <input type="text" id="credname" name="credname" style="width: 250px;" class="required" maxlength="100"/>
                </td>
            </tr>
            <tr class="office365info intuneinfo chromeosinfo airwatchinfo sccminfo">
                <td>
                    <label for="username" style="margin-left: 15px;">Username:</label>
                </td>
                <td>
                    <input type="text" id="username" name="username" style="width: 250px;" class="required"/>
                </td>
            </tr>
            <tr class="office365info intuneinfo airwatchinfo sccminfo">
                <td>
                    <label for="password" style="margin-left: 15px;">Password:</label>
                </td>
                <td>
                    <input type="password" id="password" name="password" style="width: 250px;" class="required"/>
                </td>
            </tr>
            <tr class="office365info intuneinfo airwatchinfo sccminfo">
                <td></td>
                <td>
                    <input type="checkbox" class="togglepassword" id="togglepassword"/>
                    <label for="togglepassword">Show password</label>
                </td>
            </tr>
            <tr class="intuneinfo">
                <td>
                    <label for="applicationId" style="margin-left: 15px;">Application ID:</label>
                </td>
                <td>
                    <input type="text" id="applicationId" name="applicationId" style="width: 250px;" class="required"/>
                </td>
            </tr>
            <tr class="chromeosinfo">
                <td style="vertical-align: top">
                     <label for="jsonkey" style="margin-left: 15px;">JSON Key:</label>
                </td>
                <td>
                    <textarea name="jsonKey" id="jsonKey" class="required json" rows="13" style="width: 250px"> </textarea>
                    <img class="jsonKeyInfoIcon" width="16" height="16" title="" src="<%=LS.General.PathPrefix() %>images/unknown16.png" style="cursor: help; vertical-align: top;" alt="">
                </td>
            </tr>
            <tr class="airwatchinfo">
                <td><label for="apiurlvalue" style="margin-left: 15px;">Server URL:</label></td>
                <td><input type="text" name="apiurl" id="apiurl" class="url required" autocomplete="off" placeholder="https://" style="width: 250px;"/></td>
            </tr>
            <tr class="airwatchinfo">
                <td style="vertical-align: top;"><label for="apiurlvalue" style="margin-left: 15px;">API Key:</label></td>
                <td><textarea name="apikey" id="apikey" class="required" rows="13" style="width: 250px"> </textarea></td>
            </tr>
            <tr class="sccm sccminfo">
                <td><label style="margin-left: 15px;" >SCCM Server: </label></td>
                <td><asp:TextBox runat="server" CssClass="required" ID="SccmServer" style="width: 250px;" />&nbsp;&nbsp;<img align="absmiddle" class="infoImageBalloon" style="cursor: help;" src="/images/unknown16.png" width="12" height="12" rel="<FQDN, Computer Name or IP address"><br class="clear" /></td>
            </tr>
            <tr style="position:relative;"><td>&nbsp;</td><td><div style="position: absolute; left:23px;margin-bottom:10px; margin-top: -15px;" id="scanTime"></div></td></tr>
            <tr class="IPAddress">
                <td><label>IP Start: </label></td>
                <td><asp:TextBox runat="server" ID="txtIpStart" style="width: 250px;" class="required ipv4 startip" /></td>
            </tr>    
            <tr class="IPAddress">
                <td><label>IP End: </label></td>
                <td><asp:TextBox runat="server" ID="txtIpend" style="width: 250px;" class="required ipv4 endip"/></td>
            </tr>
            <tr class="IPAddress">
                <td><label>Ping Time-out: </label></td>
                <td><asp:TextBox runat="server" CssClass="required digits" ID="txtPingTimeout" Text="2" style="width:36px;" MaxLength="2" /><label style="padding: 3px;"> seconds</label></td>
            </tr>
            <tr class="IPAddress"><td>&nbsp;</td><td>&nbsp;</td></tr>
            <tr class="IPAddress">
                <td>&nbsp;</td>
                <td><asp:CheckBox runat="server" ID="chPing" Text="Don't ping" /></td>
            </tr>
            <tr class="IPAddress">
                <td width="90">&nbsp;</td>
                <td><asp:CheckBox runat="server" ID="savePingedId" Text="Save pinged IP" Checked="true"/></td>
            </tr>
            <tr class="IPAddress">
                <td width="90">&nbsp;</td>
                <td><asp:CheckBox runat="server" ID="chWindows" Text="Ignore Windows" /></td>
            </tr>
            <tr class="IPAddress">
                <td width="90">&nbsp;</td>
                <td><asp:CheckBox runat="server" ID="chNewWindowsOnly" Text="Scan New Windows Only" /></td>
            </tr>
            <tr class="IPAddress">
                <td width="90">&nbsp;</td>
                <td><asp:CheckBox runat="server" ID="chNoSSH" Text="No SSH" /></td>
            </tr>
                <tr class="Description">
                    <td style="vertical-align: top">Description:</td>
                    <td><textarea id="description" name="Description" style="width: 250px;height: 100px;" class="nospecialsigns" maxlength="1000"></textarea></td>
                </tr>
            
                <tr class="IPAddress"><td>&nbsp;</td><td>&nbsp;</td></tr>
                <tr class="IPAddress">
                    <td><label style="width:90px;">SSH port: </label></td>
                    <td><asp:TextBox runat="server" CssClass="required digits" ID="SSHPort" Text="22"  style="width:30px;" /></td>
                </tr>
                <tr class="IPAddress">
                    <td><label style="width:90px;">SIP port: </label></td>
                    <td><asp:TextBox runat="server" CssClass="required digits" ID="SIPPort" Text="5060"  style="width:60px;" /></td>
                </tr>
                <tr class="addbuttons"><td><a title="OU filter" class="btn AddForm AddOUFilter"><img src="../../images/plus.png" width="10" height="10" style="padding-top:2px">&nbsp;Add OU Filter</a>&nbsp;<img align="absbottom" class="infoImageBalloon balloonoufilter"  style="cursor: help; margin-bottom: 5px;" src="/images/unknown16.png" width="12" height="12" rel="IIf you add OU filters, Ralvorix will only scan the specified OUs and any sub-OUs contained within. <br/> Format example: OU=windows,OU=vista,DC=ralvorix,DC=local"></td></tr>
                <tr><td><a title="Site filter" class="btn AddForm AddSiteFilter"><img src="../../images/plus.png" width="10" height="10" style="padding-top:2px">&nbsp;Add Site Filter</a></td></tr>
            
                <tr class="azureResourceGroup">
                    <td style="white-space: nowrap">
                        <a title="Resource group filter" class="btn AddForm AddResourceGroupFilter">
                            <img src="../../images/plus.png" width="10" height="10" style="padding-top:2px">&nbsp;Add Resource Group Filter
                        </a>&nbsp;<img align="absbottom" class="infoImageBalloon balloonsubscriptionfilter"  style="cursor: help; margin-bottom: 5px;" src="/images/unknown16.png" width="12" height="12" rel="IIf you add resource group name filters, Ralvorix will only scan the specified resource groups and its resources.">
                    </td>
                </tr>
            
                <tr class="azureResourceGroup"><td><div style="margin-bottom: 5px"></div></td></tr>
                <tr class="dummy" axis="resourcegroupvalues"><td><input type="text" name="resourcegroups"/></td></tr>
                <tr class="dummy" axis="ouvalues"><td><input type="text" name="ous" /></td></tr>
                <tr class="dummy" axis="sitevalues"><td><input type="text" name="sites" /></td></tr>
            </table>
    
            <table border="0" cellspacing="0" cellpadding="0" class="Schedule">
            <tr><td><strong>Schedule:</strong></td></tr>
                <tr><td>&nbsp;</td></tr>
                <tr>
                    <td class="scheduleDay" width="100"><asp:CheckBox runat="server" ID="chMon" Text="Monday" Checked="True" /></td>
                    <td> <input type="text" id="txtMon" name="txtMon" class="time" value="12:00" style="width: 60px;"/>
                    </td>
                </tr>
                <tr>
                    <td class="scheduleDay"><asp:CheckBox runat="server" ID="chTue" Text="Tuesday" Checked="True" /></td>
                    <td> <input type="text" id="txtTue" name="txtTue" class="time" value="12:00" style="width: 60px;"/>
                    </td>
                </tr>
                <tr>
                    <td class="scheduleDay"><asp:CheckBox runat="server" ID="chWed" Text="Wednesday" Checked="True" /></td>
                    <td><input type="text" id="txtWed" name="txtWed" class="time" value="12:00" style="width: 60px;"/></td>
                </tr>
                <tr>
                    <td class="scheduleDay"><asp:CheckBox runat="server" ID="chThu" Text="Thursday" Checked="True" /></td>
                    <td><input type="text" id="txtThu" name="txtThu" class="time" value="12:00" style="width: 60px;"/></td>
                </tr>
                <tr>
                    <td class="scheduleDay"><asp:CheckBox runat="server" ID="chFri" Text="Friday" Checked="True" /></td>
                    <td><input type="text" id="txtFri" name="txtFri" class="time" value="12:00" style="width: 60px;"/></td>
                </tr>
                <tr>
                    <td class="scheduleDay"><asp:CheckBox runat="server" ID="chSat" Text="Saturday" Checked="True" /></td>
                    <td><input type="text" id="txtSat" name="txtSat" class="time" value="12:00" style="width: 60px;"/></td>
                </tr>
                <tr>
                    <td class="scheduleDay"><asp:CheckBox runat="server" ID="chSun" Text="Sunday" Checked="True" /></td>
                    <td><input type="text" id="txtSun" name="txtSun" class="time" value="12:00" style="width: 60px;"/></td>
                </tr>
            </table>

            <table style=" margin-top: 5px;" class="Recurring">
                <tr>
                    <td style="width: 300px;">
                        <input type="checkbox" id="chRecurring" name="chRecurring"/>
                        <label for="chRecurring">Recurring every </label>
                        <input type="text" id="txtRecurr" runat="server" name="txtRecurr" class="number" min="1" value="1" style="margin-left: 10px; width: 35px;" autocomplete="off"/>
                        <select style="float: left; width: 77px; margin-left: 10px;" id="minhourip" name="minhourip">
                            <option value="Minutes">Minutes</option>
                            <option value="Hour">Hour</option>
                        </select>
                    </td>
                </tr>
            </table>

            <table style="margin-left: -6px; margin-top: 5px;" class="checkboxedend">
            
                <tr class="assetCollection">
                    <td><asp:CheckBox runat="server" ID="DNSCheck" name="chDNSg" Text="Use DNS name" Checked="false" /></td>
                    <td>&nbsp;</td>
                </tr>
                <tr class="enabled">
                    <td><asp:CheckBox runat="server" ID="enabledcheck" Checked="True" Text="Enable"/></td>
                    <td>&nbsp;</td>
                </tr>
            </table>

            <table class="unlimitedassetswarning hide" style="width: 100%; margin-bottom: 5px;">
                <tr>
                    <td>
                        <% Server.Execute(LS.General.PathPrefix() + "FeatureError.aspx?feature=" + (int)LS.Enums.Feature.Limited); %>
                    </td>
                </tr>
            </table>
    </form>
<%}
    else if (!IsPostBack && Request["action"] == "actEditScanTarget") { %>
        <script type="text/javascript">

            $(document).ready(function () {
                $('.time').LSTimePicker();
                $('.time').timepicker('disable');
                $('#acteditscantargetFrm .selectp').selectpicker();

                setTimeout(function () {
                    $('.time').timepicker('enable');

                    var scanningTargetType = <%= int.Parse(Request["type"]) %>;
                    if (scanningTargetType == 4 || scanningTargetType == 5 || scanningTargetType == 6 || scanningTargetType == 15) $('textarea[name="Description"]').focus();
                    else $('#acteditscantargetFrm input').first().focus();
                }, 1);


                $(document).off('click', '#chRecurring');
                $(document).on('click', '#chRecurring', function () {
                    if ($(this).prop('checked')) {
                        $(this).parent().parent().parent().parent().prev().find('.scheduleDay').each(function () {
                            $(this).children().first().prop('checked', false);
                            $(this).children().first().prop('disabled', true);
                        });
                    }
                    else {
                        $(this).parent().parent().parent().parent().prev().find('.scheduleDay').each(function () {
                            $(this).children().first().prop('disabled', false);
                        });
                    }

                });

                $(document).off("keyup change", '.ResourceGroupValidation');
                $(document).on("keyup change", '.ResourceGroupValidation', function () {
                    var currentTarget = $(this);
                    var inputLength = currentTarget.val().length;
                    $(".ui-dialog-buttonpane .verror").remove();

                    if (inputLength >= 255) {
                        $(".ui-dialog-buttonpane").prepend("<div style='float: left;' class='verror'><span class='rred'>The allowed max. length of the resource group name is 255 characters.<br /></span><br></div>");
                    }
                });

                $(document).off("keyup change", '#description');
                $(document).on('keyup change', '#description', function() {
                    var currentTarget = $(this);
                    var inputLength = currentTarget.val().length;
                    $(".ui-dialog-buttonpane .verror").remove();

                    if (inputLength >= 1000) {
                        $(".ui-dialog-buttonpane").prepend("<div style='float: left;' class='verror'><span class='rred'>The allowed max. length of the description is 1000 characters.<br /></span><br></div>");
                    }
                });

                switch (<%= int.Parse(Request["type"]) %>) {
                    case 1:
                        HideAll();
                        $(".ActiveScanning, .DomainNetbios, .DomainAS").css('display', 'table-row');
                        $(".assetCollection").css('display', 'none');
                        $("#hiddenTarget").val("1");
                        break;
                    case 2:
                        HideAll();
                        $(".Workgroup").css('display', 'table-row');
                        $(".assetCollection").css('display', 'none');
                        $("#hiddenTarget").val("2");
                        break;
                    case 3:
                        HideAll();
                        $(".IPAddress, .Schedule, .Recurring").css('display', 'table-row');
                        $(".assetCollection").css('display', 'none');
                        $("#hiddenTarget").val("3");
                        $.post("<%=LS.General.PathPrefix()%>Scanning/ScanningMethods/ScanningServerActions.aspx", { action: "getscantime", ipstart: $('#IpstartEdit').val(), ipend: $('#IpendEdit').val(), timeout: $('#PingTimeoutEdit').val(), servername: "<%= HttpUtility.JavaScriptStringEncode(Request["Servername"]) %>"}, function (data) {
                            var dataarr = data.split(',');
                            if (dataarr[1] == "#FF0000") {
                                confirmmessage.confirm = "The estimated time frame to scan this ip range is: "+ dataarr[0] + " Are you sure you want to add this range?";
                            }else{
                                confirmmessage.confirm = undefined;
                            }
                            $("#scanTimeEdit").html("Estimated scan time: " + dataarr[0]);
                            $("#scanTimeEdit").css('color' , dataarr[1]);
                        });
                        break;
                    case 4:
                        HideAll();
                        $(".assetGroup, .Schedule, .Recurring, .assetCollection").css('display', 'table-row');
                        $("#hiddenTarget").val("4");
                        break;
                    case 5:
                        HideAll();
                        $(".assetType, .Schedule, .Recurring").css('display', 'table-row');
                        $("#hiddenTarget").val("5");
                        break;
                    case 6:
                        HideAll();
                        $(".assetReport, .Schedule, .Recurring").css('display', 'table-row');
                        $("#hiddenTarget").val("6");
                        break;
                    case 7:
                        HideAll();
                        $(".Target, .DomainNetbios, .Schedule").css('display', 'table-row');
                        $(".assetCollection").css('display', 'none');
                        $("#hiddenTarget").val("7");
                        break;
                    case 8:
                        HideAll();
                        $(".AdsiPath, .DomainNetbios, .Schedule").css('display', 'table-row');
                        $(".assetCollection").css('display', 'none');
                        $("#hiddenTarget").val("8");
                        break;
                    case 9:
                        HideAll();
                        $(".AdsiPath, .DomainNetbios, .Schedule").css('display', 'table-row');
                        $(".assetCollection").css('display', 'none');
                        $("#hiddenTarget").val("9");
                        break;
                    case 10:
                        HideAll();
                        $(".Target, .DomainNetbios, .Recurring").css('display', 'table-row');
                        $(".assetCollection").css('display', 'none');
                        $("#hiddenTarget").val("10");
                        break;
                    case 11:
                        HideAll();
                        $(".AdsiPath, .DomainNetbios, .Recurring").css('display', 'table-row');
                        $(".assetCollection").css('display', 'none');
                        $("#hiddenTarget").val("11");
                        break;
                    case 12:
                        HideAll();
                        $(".Recurring, .Schedule").css('display', 'table-row');
                        $(".assetCollection").css('display', 'none');
                        $("#hiddenTarget").val("12");
                    <%if (!LsLicense.HasAccessToFeatures()) { %>
                        $('.unlimitedassetswarning').removeClass('hide');
                    <%} %>
                        break;
                    case 13:
                        HideAll();
                        $(".Recurring, .Schedule").css('display', 'table-row');
                        $(".assetCollection").css('display', 'none');
                        $("#hiddenTarget").val("13");
                    <%if (!LsLicense.HasAccessToFeatures()) { %>
                        $('.unlimitedassetswarning').removeClass('hide');
                    <%} %>
                        break;
                    case 14:
                        HideAll();
                        $(".Recurring, .Schedule, .azureSubscription").css('display', 'table-row');
                        $(".assetCollection").css('display', 'none');
                        $("#hiddenTarget").val("14");
                    <%if (!LsLicense.HasAccessToFeatures()) { %>
                        $('.unlimitedassetswarning').removeClass('hide');
                    <%} %>
                        break;
                    case 15:
                        HideAll();
                        $(".Recurring, .Schedule").css('display', 'table-row');
                        $(".assetCollection").css('display', 'none');
                        $("#hiddenTarget").val("15");
                    <%if (!LsLicense.HasAccessToFeatures()) { %>
                        $('.unlimitedassetswarning').removeClass('hide');
                    <%} %>
                        break;
                    case 16:
                        HideAll();
                        $(".Recurring, .Schedule").css('display', 'table-row');
                        $(".assetCollection").css('display', 'none');
                        $("#hiddenTarget").val("16");
                    <%if (!LsLicense.HasAccessToFeatures()) { %>
                        $('.unlimitedassetswarning').removeClass('hide');
                    <%} %>
                        break;
                case 17:
                    HideAll();
                    $(".Recurring, .Schedule").css('display', 'table-row');
                    $(".assetCollection").css('display', 'none');
                    $("#hiddenTarget").val("17");
                    <%if (!LsLicense.HasAccessToFeatures()) { %>
                        $('.unlimitedassetswarning').removeClass('hide');
                    <%} %>
                        break;
                case 18:
                    HideAll();
                    $(".Recurring, .Schedule").css('display', 'table-row');
                    $(".assetCollection").css('display', 'none');
                    $("#hiddenTarget").val("18");
                    <%if (!LsLicense.HasAccessToFeatures()) { %>
                    $('.unlimitedassetswarning').removeClass('hide');
                    <%} %>
                    break;
                }

                disableEditCheckbox();
            });

            function HideAll() {
                $('.assetGroup, .SiteAS, .Workgroup, .IPAddress, .assetType, .Schedule, .assetReport, .Recurring, .AdsiOrNetbios, .AdsiPath,  .DomainAS, .Target, .DomainNetbios, .ActiveScanning, .azureSubscription').css('display', 'none');
                $('.unlimitedassetswarning').attr('class', 'unlimitedassetswarning hide');
            }

            $(".AddOUFilter").on('click', function (event) {
                event.preventDefault();
                $(this).closest('tr').after('<tr><td>OU Filter:</td><td><input type="text" name="OUFilter" style="width: 230px;" class="OUFilter nospecialsigns"/><a href="#" class="deleteinputfieldrow">&nbsp;<img src="../../images/delete16.png"/></a></td></tr>');
            });

            $(".AddResourceGroupFilter").on('click', function (event) {
                event.preventDefault();
                $(this).closest('tr').after('<tr><td>Resource Group Filter:</td><td><input type="text" name="ResourceGroupFilter" style="width: 230px;" class="ResourceGroupFilter ResourceGroupValidation nospecialsigns"/><a href="#" class="deleteinputfieldrow">&nbsp;<img src="../../images/delete16.png"/></a></td></tr>');
            });

            $(".AddSiteFilter").on('click', function (event) {
                event.preventDefault();
                $(this).closest('tr').after('<tr><td>Site Filter:</td><td><input type="text" name="SiteFilter" style="width: 230px;" class="SiteFilter nospecialsigns"/><a href="#" class="deleteinputfieldrow">&nbsp;<img src="../../images/delete16.png"/></a></td></tr>');
            });

            $(document).on('click', '.deleteinputfieldrow', function(event){
                event.preventDefault();
                $(this).closest('tr').remove();
            });

            function disableEditCheckbox() {
                if ($('#chPingId').prop('checked') == true) {
                    document.getElementById('chSavePingedId').disabled = true;
                }
                else
                    document.getElementById('chSavePingedId').disabled = false;

                if ($('#chSavePingedId').prop('checked') == true) {
                    document.getElementById('chPingId').disabled = true;
                }
                else
                    document.getElementById('chPingId').disabled = false;

                if ($('#chWindowsId').prop('checked') == true) {
                    document.getElementById('chNewWindowsOnlyId').disabled = true;
                }
                else
                    document.getElementById('chNewWindowsOnlyId').disabled = false;

                if ($('#chNewWindowsOnlyId').prop('checked') == true) {
                    document.getElementById('chWindowsId').disabled = true;
                }
                else
                    document.getElementById('chWindowsId').disabled = false;
            }

            $(document).on('click', '#chPingId', function(e) {
                disableEditCheckbox();
            });
            $(document).on('click', '#chSavePingedId', function(e) {
                disableEditCheckbox();
            });
            $(document).on('click', '#chWindowsId', function(e) {
                disableEditCheckbox();
            });
            $(document).on('click', '#chNewWindowsOnlyId', function(e) {
                disableEditCheckbox();
            });

            $(document).ready(function () {
                $("#IpstartEdit, #IpendEdit").keydown(function (event) {
                    if (event.keyCode == 32) {
                        event.preventDefault();
                    }
                });

                $("#IpstartEdit, #IpendEdit").focusout(function (event) {
                    if ($("#IpstartEdit").val() != '' && $("#IpendEdit").val() != '') {
                        var trimmedStartIp = $.trim($("#IpstartEdit").val());
                        var trimmedEndIp = $.trim($("#IpendEdit").val());
                        $("#IpstartEdit").val(trimmedStartIp);
                        $("#IpendEdit").val(trimmedEndIp);
                    }
                });
            });

        </script>

        <style>
            .DomainNetbios, .DomainAS, .ActiveScanning, .assetGroup, .SiteAS, .Workgroup, .IPAddress, .assetType, .Schedule, .assetReport, .Recurring, .AdsiOrNetbios, .AdsiPath, .Target  {
                display: none;
            }
            .deleteinputfieldrow {
                text-decoration: none !important;
            }
            #scanTimeEdit{
                position: absolute; left:23px;margin-bottom:10px; margin-top: -15px;
            }
            @-moz-document url-prefix() {
                #scanTimeEdit {
                    position: absolute;
                    left:0px;
                    margin-bottom:10px;
                    margin-top: -15px;
                }
            }
            #acteditscantargetFrm input[type='checkbox'] {
                margin-top: 2px;
            }
            #acteditscantargetFrm .selectp + div {
                width: 250px;
            }
        </style>

    <form runat="server" id="acteditscantargetFrm" class="frmConfigPopup">
        <table style="width:500px">
            <tr>
                <td style="width:162px;">
                    <span style="margin-bottom: 10px;">Scanning Type:
                        <img class="unlimitedassetswarning hide" alt="" src="<%=LS.General.PathPrefix() %>images/Warning16.png" width="16" height="16" align="right"/>
                    </span>
                </td>
                <td>
                    <div id="EditType" style="float:left;">
                        <% LS.Enums.ScanningTargetType ScanningTargetType = (LS.Enums.ScanningTargetType)int.Parse(Request["type"]); %>
                        <img alt="" width="16" height="16" src="<%=LS.General.PathPrefix() %>images/<%:ScanningTargetType.GetIcon()%>" align="absbottom"/>
                        <span><%:ScanningTargetType.GetDescription()%></span>
                    </div>
                    <input type="hidden" id="hiddenTarget" name="ScanningTarget" value="1" />
                    &nbsp;<img align="absbottom" class="ActiveScanning infoImageBalloon balloonoufilter"  style="cursor: help; margin-bottom: 6px;float:left;margin-left:10px;" src="/images/unknown16.png" width="12" height="12" rel="LRalvorix will contact your domain controllers every X number of minutes for a list of newly logged on computers and scan those computers if they haven't been scanned in the last X number of hours/days. <br/>Previously scanned computers that do not report to a domain controller again will also be rescanned every X number of hours/days.<br/><br/>This scanning type will not scan Active Directory users or groups.">
                </td>
            </tr>
            <tr><td> &nbsp;</td><td></td></tr>
            <tr class="ActiveScanning">
            <tr class="ActiveScanning"><td> &nbsp;</td><td></td></tr>
            <tr class="Target azureSubscription">
                <td class="Target"><label>Target: </label></td>
                <td class="azureSubscription"><label>Subscription ID: </label></td>
               <%if (Request["type"] == "7" || Request["type"] == "10") {%><td>
                   <input type="text" class="required" name="target" style="width: 250px;" value="<%: CurrentInformation["Scantarget"] %>"  />
                    <%if (Request["type"] == "7") {%>
                        <input type="hidden" name="UniqueInformation" value="<%: CurrentInformation["ScheduleID"]  %>" />
                    <%} %>
                </td>
                <%} %><%if (Request["type"] == "14") {%><td>
                    <input type="text" class="required" name="target" id="editAzureTarget" style="width: 250px;" value="<%: CurrentInformation["Name"] %>"  />
                </td>
                <%} %>

            </tr>
            <tr class="DomainAS">
                <td><label>Domain DNS name: </label></td>
                <%if (Request["type"] == "1") {%>
                <td><input type="text" class="required dns" name="DomDNS" style="width: 250px;" value="<%: CurrentInformation["Domainname"] %>"/></td>
                <input type="hidden" name="UniqueInformation" value="<%: CurrentInformation["Domainname"] %>(<%: CurrentInformation["Netbiosname"].ToString().ToUpper() %>)" />
                <%}%>
            </tr>
            <tr class="AdsiPath">
                <td><label >Adsi Path: </label></td>
                <td>
                    <input type="text" class="required adsi" name="adsi" style="width: 250px;" value="<%if (Request["type"] == "8" || Request["type"] == "9" || Request["type"] == "11") {%><%: CurrentInformation["Scantarget"]%><%} %>" />&nbsp;&nbsp;<img align="absmiddle" class="infoImageBalloon" style="cursor: help; padding-bottom: 4px;" src="/images/unknown16.png" width="16" height="16" rel="<<strong>Example:</strong> OU=my organisational unit,dc=domain,dc=local"><br class="clear" />
                <%if (Request["type"] == "8") {%>
                        <input type="hidden" name="UniqueInformation" value="<%: CurrentInformation["ScheduleID"]  %>" />
                    <%} %>
                </td>
            </tr>
            
            <tr class="DomainNetbios">
                <td><label>Domain<%if (int.Parse(Request["type"])==7 || int.Parse(Request["type"]) == 10) {%>/Workgroup<%} %> (Netbios): </label></td>
                <td>
                    <input type="text" class="required netbios" name="Netbiosdomain" style="width: 250px;" value="<%if (Request["type"] == "8" || Request["type"] == "7" || Request["type"] == "9" || Request["type"] == "10" || Request["type"] == "11") {%><%: CurrentInformation["Netbiosdomain"] %><%} else if (Request["type"] == "1") {%><%: CurrentInformation["Netbiosname"]%><%} %>"/>
                    <%if (Request["type"] == "10" || Request["type"] == "11") {%>
                    <input type="hidden" name="UniqueInformation" value="<%: CurrentInformation["ScheduleID"]  %>" />
                    <%} %>
                </td>

            </tr>
            <tr class="Workgroup">
                <td><label >Workgroup: </label></td>
                <%if (Request["type"] == "2") {%>
                <td><input type="text" name="workgroup" class="required" style="width: 230px;" value="<%: CurrentInformation["Workgroup"] %>" /> <input type="hidden" name="UniqueInformation" value="<%: CurrentInformation["Workgroup"] %>" /></td>
                <%} %>
            </tr>
            <tr class="assetGroup">
                <td><label>Asset Group:  <img align="absmiddle" class="infoImageBalloon" style="cursor: help;" src="/images/unknown16.png" width="12" height="12" rel="PPlease keep in mind that only assets that <br/>are already in the group will be scanned "></label></td>
                <%if (Request["type"] == "4") {%>
                <td>
                    <select id="assetGroupSelect" name="assetGroupSelect" style="width: 250px;" class="selectp">
                        <%foreach (DataRow row in assetGroups.Rows)
                          {
                              if (CurrentInformation["AssetGroupID"].ToString() == row["AssetGroupID"].ToString())
                              {%>
                            <option value="<%: row["AssetGroupID"] %>"  selected ><%:row["AssetGroup"] %></option>
                        <%} else { %>
                               <option value="<%: row["AssetGroupID"] %>"   ><%:row["AssetGroup"] %></option>
                        <%}
                          }%>   
                    </select>
                    <input type="hidden" name="UniqueInformation" value="<%: CurrentInformation["AssetGroupScanID"]  %>" />
                </td>
                <%} %>
            </tr>
            <tr class="assetType">
                <td><label>Asset Type:  <img align="absmiddle" class="infoImageBalloon" style="cursor: help;" src="/images/unknown16.png" width="12" height="12" rel="PPlease keep in mind that assets will only be scanned if they have this type at the moment this scan is started"></label></td>
                <%if (Request["type"] == "5") {%>
                <td>
                    
                    <select id="assetType" name="assetType"  style="width: 250px;"class="selectp">
                    <%foreach (DataRow row in AssetTypes.Rows)
                    { %>
                        <option value="<%: row["AssetType"] %>" <%if (CurrentInformation["AssetType"].ToString() == row["AssetType"].ToString()) { %>selected="selected"<%} %> data-content="<img width='16' height='16' align='absbottom' src='<%=LS.General.PathPrefix() %>images/<%:row["Icon"]%>'>&nbsp;<span><%: row["AssetTypename"] %></span>"><%:row["AssetTypename"] %></option>
                    <%} %>
                    </select>
                    <input type="hidden" name="UniqueInformation" value="<%: CurrentInformation["AssetGroupScanID"]  %>" />
                </td>
                <%} %>
            </tr>
            <tr class="assetReport">
                <td><label>Report: <img align="absmiddle" class="infoImageBalloon" style="cursor: help;" src="/images/unknown16.png" width="12" height="12" rel="PPlease keep in mind that assets will only be <br/>scanned if they are already in this report"></label></td>
                <%if (Request["type"] == "6") {%>
                <td>
                    <select id="report" name="report"  style="width: 250px;"class="selectp">
                        <%foreach (DataRow row in Reports.Rows)
                          {
                              if (CurrentInformation["Report"].ToString() == row["Reportquery"].ToString()) { %>
                               <option value="<%: row["Reportquery"] %>" selected><%:row["ReportName"] %></option>
                        <%} else { %>
                               <option value="<%: row["Reportquery"] %>"><%:row["ReportName"] %></option>
                        <%}
                          } %>
                    </select>
                    <input type="hidden" name="UniqueInformation" value="<%: CurrentInformation["AssetGroupScanID"]  %>" />
                </td>
                <%} %>
            </tr>
            <%if (Request["type"] == "12") {%>
                <tr class="awsregions">
                    <td>AWS Region:</td>
                    <td>
                        <select id="awsregions" name="awsregions" style="width: 250px;" class="selectp">
                            <%foreach (LS.Models.AWS.AwsRegion region in AwsRegions)
                              {%>
                                <option value="<%:region.RegionId %>" data-content="<img width='16' height='16' align='absbottom' src='<%=LS.General.PathPrefix() %>images/<%:region.Icon %>'>&nbsp;<span><%: region.Name %></span>" <%if (CurrentInformation["RegionId"].ToString() == region.RegionId.ToString()) { %>selected="selected"<%} %>><%=Server.HtmlEncode(region.Name) %></option>
                            <%} %>
                        </select>
                    </td>
                </tr>
            <%}
              if (Request["type"] == "13") {%>
                <tr>
                    <td>Target (credential):</td>
                    <td>
                        <img alt="" width="16" height="16" src="<%=LS.General.PathPrefix() %>images/<%:LS.Enums.CredentialType.Office365.GetIcon()%>" align="absbottom"/>
                        <%: CurrentInformation["Credname"] %>
                        <a href="<%=LS.General.PathPrefix() %>Scanning/Credentials/" target="_blank">edit</a>
                    </td>
                </tr>
            <%}
              if (Request["type"] == "15") {%>
                <tr>
                    <td>Target (credential):</td>
                    <td>
                        <img alt="" width="16" height="16" src="<%=LS.General.PathPrefix() %>images/<%:LS.Enums.CredentialType.Intune.GetIcon()%>" align="absbottom"/>
                        <%: CurrentInformation["Credname"] %>
                        <a href="<%=LS.General.PathPrefix() %>Scanning/Credentials/" target="_blank">edit</a>
                    </td>
                </tr>
            <%}
              if (Request["type"] == "16") { %>
                <tr>
                    <td>Target (credential):</td>
                    <td>
                        <img alt="" width="16" height="16" src="<%=LS.General.PathPrefix() %>images/<%:LS.Enums.CredentialType.ChromeOs.GetIcon()%>" align="absbottom"/>
                        <%: CurrentInformation["Credname"] %>
                        <a href="<%=LS.General.PathPrefix() %>Scanning/Credentials/" target="_blank">edit</a>
                    </td>
                </tr>
            <%}
              if (Request["type"] == "17") { %>
                <tr>
                    <td>Target (credential):</td>
                    <td>
                        <img alt="" width="16" height="16" src="<%=LS.General.PathPrefix() %>images/<%:LS.Enums.CredentialType.AirWatch.GetIcon()%>" align="absbottom"/>
                        <%: CurrentInformation["Credname"] %>
                        <a href="<%=LS.General.PathPrefix() %>Scanning/Credentials/" target="_blank">edit</a>
                    </td>
                </tr>
            <%}
              if (Request["type"] == "18") {%>
            <tr>
                <td>Target (credential):</td>
                <td>
                    <img alt="" width="16" height="16" src="<%=LS.General.PathPrefix() %>images/<%:LS.Enums.CredentialType.Sccm.GetIcon()%>" align="absbottom"/>
                    <%: CurrentInformation["Credname"] %>
                    <a href="<%=LS.General.PathPrefix() %>Scanning/Credentials/" target="_blank">edit</a>
                </td>
            </tr>
            <tr class="sccm">
                <td><label >SCCM Server: </label></td>
                <td>
                    <input type="text" class="required sccm" name="sccmserver" style="width: 250px;" value="<%: CurrentInformation["Name"] %>" />&nbsp;&nbsp;<img align="absmiddle" class="infoImageBalloon" style="cursor: help; padding-bottom: 4px;" src="/images/unknown16.png" width="16" height="16" rel="<FQDN, Computer Name or IP address"><br class="clear" />
                </td>
            </tr>
        <%}%>
            <tr style="position:relative;"><td>&nbsp;</td><td><div style="" id="scanTimeEdit"></div></td></tr>
            <tr class="IPAddress">
                <td><label>IP Start: </label></td>
                <%if (Request["type"] == "3")
                  { %>
                <td><input type="text" name="IpStart" id="IpstartEdit"  style="width: 250px;" class="required ipv4 startip" value="<%:(CurrentInformation["IpStart"].ToString().Trim()) %>"  /></td>
                <input type="hidden" name="UniqueInformation" value="<%: CurrentInformation["IpStart"] %>-<%: CurrentInformation["IpEnd"] %>" style="width: 230px;"/>
                <%} %>
            </tr>    
            <tr class="IPAddress">
                <td><label>IP End: </label></td>
                <td><input type="text" id="IpendEdit" name="Ipend" style="width: 250px;" class="required ipv4 endip" value="<%if (Request["type"] == "3") { %><%:CurrentInformation["IpEnd"] %><%} %>"/></td>
            </tr>
            <tr class="IPAddress">
                <td><label>Ping Time-out: </label></td>
                <td><input type="text" class="required digits" name="PingTimeout" id="PingTimeoutEdit" value="<%if (Request["type"] == "3") { %><%: CurrentInformation["PingTimeout"] %><%} %>" style="width:55px;" MaxLength="5" /><label style="padding: 3px;">seconds</label></td>
            </tr>
            <tr class="Description">
                <td style="vertical-align: top">Description: </td>
                <td><textarea id="description" name="Description" style="width: 250px;height: 100px;" class="nospecialsigns" maxlength="1000"><%: CurrentInformation["Description"] %></textarea></td>
            </tr>
            <tr class="IPAddress"><td>&nbsp;</td><td>&nbsp;</td></tr>
            <tr class="IPAddress">
                <td>&nbsp;</td>
                <td><input type="checkbox" name="chPing" id="chPingId" <%if (Request["type"] == "3" && CurrentInformation["DontPing"].ToString() == "True") {%> checked="checked" <%} %> />
                    <label for="dntpingchk">Don't ping</label>
                </td>
            </tr>
            <tr class="IPAddress">
                <td width="90">&nbsp;</td>
                <td><input type="checkbox" name="savePingedId" id="chSavePingedId" 
                    <%if (Request["type"] == "3" && CurrentInformation["SavePingedIP"].ToString() == "True") {%> 
                                checked="checked"
                          <%} %>/>
                    <label for="SavePing">Save pinged IP</label>
                </td>
            </tr>
            <tr class="IPAddress">
                <td width="90">&nbsp;</td>
                <td><input type="checkbox" name="chWindows" id="chWindowsId" " <%if (Request["type"] == "3" && CurrentInformation["IPIgnoreWindows"].ToString() == "True") {%> checked="checked" <%} %>/>
                    <label for="IgnWindows">Ignore Windows</label>
                </td>
            </tr>
            <tr class="IPAddress">
                <td width="90">&nbsp;</td>
                <td><input type="checkbox" name="chNewWindowsOnly" id="chNewWindowsOnlyId" <%if (Request["type"] == "3" && CurrentInformation["IPIgnoreKnownWindows"].ToString() == "True") {%> checked="checked" <%} %>/>
                    <label for="NewWindows">Scan New Windows Only</label>
                </td>
            </tr>
            <tr class="IPAddress">
                <td width="90">&nbsp;</td>
                <td><input type="checkbox" name="chNoSSH"  <%if (Request["type"] == "3" && CurrentInformation["NoSSH"].ToString() == "True") {%> checked="checked" <%} %> />
                    <label for="noSSH"> No SSH</label>
                </td>
            </tr>
            <tr class="IPAddress"><td>&nbsp;</td><td>&nbsp;</td></tr>
            <tr class="IPAddress">
                <td><label style="width:90px;">SSH port: </label></td>
                <td><input type="text"  class="required digits" name="SSHport" value="<%if (Request["type"] == "3") {%><%: CurrentInformation["SSHport"] %><%} %>"  style="width:30px;" /></td>
            </tr>
            <tr class="IPAddress">
                <td><label style="width:90px;">SIP port: </label></td>
                <td><input type="text"  class="required digits" name="SIPport" value="<%if (Request["type"] == "3") {%><%: CurrentInformation["SIPport"] %><%} %>"  style="width:60px;" /></td>
            </tr>
            <%if (Request["type"] == "1") { %>
                <tr><td><a title="OU filter" class="btn AddForm AddOUFilter"><img src="../../images/plus.png" width="10" height="10" style="padding-top:2px">&nbsp;Add OU Filter</a>&nbsp;<img align="absbottom" class="infoImageBalloon balloonoufilter"  style="cursor: help; margin-bottom: 8px;" src="/images/unknown16.png" width="12" height="12" rel="IIf you add OU filters, Ralvorix will only scan the specified OUs and any sub-OUs contained.<br/> Format example: OU=vista,OU=windows,DC=ralvorix,DC=local"></td></tr>
            
                <%foreach (DataRow row in OUFilters.Rows)
                  {%>
                    <tr ><td>OU Filter</td><td><input type="text" name="OUFilter" style="width: 230px;" class="OUFilter nospecialsigns" value="<%:row["OU"] %>"/>&nbsp;<a href="#" class="deleteinputfieldrow"><img src="../../images/delete16.png"/></a></td></tr>
                <%} %>

                <tr><td><a title="Site filter" class="btn AddForm AddSiteFilter"><img src="../../images/plus.png" width="10" height="10" style="padding-top:2px">&nbsp;Add Site Filter</a></td></tr>
            
                <%foreach (DataRow row in SiteFilters.Rows)
                  {%>
                    <tr><td>Site Filter</td><td><input type="text" name="SiteFilter" style="width: 230px;" class="SiteFilter nospecialsigns" value="<%:row["Sitename"] %>"/> <a href="#" class="deleteinputfieldrow">&nbsp;<img src="../../images/delete16.png"/></a></td></tr>
                <%}%>

                <tr class="dummy" axis="ouvalues"><td><input type="text" name="ous" /></td></tr>
                <tr class="dummy" axis="sitevalues"><td><input type="text" name="sites" /></td></tr>
            <%}
              if (Request["Type"] == "14") { %>
                <tr class="azureResourceGroup">
                    <td style="white-space: nowrap">
                        <a title="Resource group filter" class="btn AddForm AddResourceGroupFilter"><img src="../../images/plus.png" width="10" height="10" style="padding-top:2px">&nbsp;Add Resource Group Filter</a>&nbsp;<img align="absbottom" class="infoImageBalloon balloonsubscriptionfilter"  style="cursor: help; margin-bottom: 8px;" src="/images/unknown16.png" width="12" height="12" rel="IIf you add resource group name filters, Ralvorix will only scan the specified resource groups and its resources.">
                    </td>
                </tr>
                
                <%foreach (string filterval in ResourceGroupFilter.Filters)
                  {%>
                    <tr>
                        <td>Resource Group Filter</td>
                        <td><input type="text" name="ResourceGroupFilter" style="width: 230px;" class="ResourceGroupFilter nospecialsigns" value="<%:filterval %>"/>&nbsp;<a href="#" class="deleteinputfieldrow"><img src="../../images/delete16.png"/></a></td>
                    </tr>
                <%} %>
            
                <tr class="dummy" axis="resourcegroupvalues"><td><input type="text" name="resourcegroups"/></td></tr>
                <tr><td><div style="margin-bottom: 5px"></div></td></tr>
            <%} %>
        </table>
    
        <table border="0" cellspacing="0" cellpadding="0" class="Schedule">
        <tr><td><strong>Schedule:</strong></td></tr>
            <tr><td>&nbsp;</td></tr>
            <tr>
                <td class="scheduleDay" width="100"><input id="chMon" type="checkbox" <%if (CurrentInformation.Table.Columns.Contains("Recurring") && CurrentInformation["Recurring"].ToString() == "True") { %>disabled="disabled"<%} %> name="chMon" <%if (IsShowScheduleAll && CurrentInformation["Day1"].ToString() == "True") { %> checked="checked" <%} %>/>
                    <label for="chMon">Monday</label>
                </td>
                <td> <input type="text" style="width: 60px;" id="txtMon" name="txtMon" class="time" value="<%if (IsShowScheduleAll) {%><%:DateTime.Parse(CurrentInformation["Day1Time"].ToString()).ToString("HH:mm")%><%}%>"  />
                </td>
            </tr>
            <tr>
                <td class="scheduleDay" width="100"><input id="chTue" type="checkbox" <%if (CurrentInformation.Table.Columns.Contains("Recurring") && CurrentInformation["Recurring"].ToString() == "True") { %>disabled="disabled"<%} %> name="chTue" <%if (IsShowScheduleAll && CurrentInformation["Day2"].ToString() == "True") { %> checked="checked" <%} %>/>
                    <label for="chTue">Tuesday</label>
                </td>
                <td> <input type="text" style="width: 60px;" id="txtTue" name="txtTue" class="time" value="<%if (IsShowScheduleAll) {%><%:DateTime.Parse(CurrentInformation["Day2Time"].ToString()).ToString("HH:mm") %><%} %>" />
                </td>
            </tr>
            <tr>
                <td class="scheduleDay" width="100"><input id="chWed" type="checkbox" <%if (CurrentInformation.Table.Columns.Contains("Recurring") && CurrentInformation["Recurring"].ToString() == "True") { %>disabled="disabled"<%} %> name="chWed" <%if (IsShowScheduleAll && CurrentInformation["Day3"].ToString() == "True") { %> checked="checked" <%} %>/>
                    <label for="chWed">Wednesday</label>
                </td>
                <td><input type="text" style="width: 60px;" id="txtWed" name="txtWed" class="time" value="<%if (IsShowScheduleAll) {%><%:DateTime.Parse(CurrentInformation["Day3Time"].ToString()).ToString("HH:mm") %><%} %>" /></td>
            </tr>
            <tr>
                <td class="scheduleDay" width="100"><input id="chThu" type="checkbox" <%if (CurrentInformation.Table.Columns.Contains("Recurring") && CurrentInformation["Recurring"].ToString() == "True") { %>disabled="disabled"<%} %> name="chThu" <%if (IsShowScheduleAll && CurrentInformation["Day4"].ToString() == "True") { %> checked="checked" <%} %>/>
                    <label for="chThu">Thursday</label>
                </td>
                <td><input type="text" style="width: 60px;" id="txtThu" name="txtThu" class="time" value="<%if (IsShowScheduleAll) {%><%:DateTime.Parse(CurrentInformation["Day4Time"].ToString()).ToString("HH:mm") %><%} %>" /></td>
            </tr>
            <tr>
                <td class="scheduleDay" width="100"><input id="chFri" type="checkbox" <%if (CurrentInformation.Table.Columns.Contains("Recurring") && CurrentInformation["Recurring"].ToString() == "True") { %>disabled="disabled"<%} %> name="chFri" <%if (IsShowScheduleAll && CurrentInformation["Day5"].ToString() == "True") { %> checked="checked" <%} %>/>
                    <label for="chFri">Friday</label>
                </td>
                <td><input type="text" style="width: 60px;" id="txtFri" name="txtFri" class="time" value="<%if (IsShowScheduleAll) {%><%:DateTime.Parse(CurrentInformation["Day5Time"].ToString()).ToString("HH:mm") %><%} %>" /></td>
            </tr>
            <tr>
                <td class="scheduleDay" width="100"><input id="chSat" type="checkbox" <%if (CurrentInformation.Table.Columns.Contains("Recurring") && CurrentInformation["Recurring"].ToString() == "True") { %>disabled="disabled"<%} %> name="chSat" <%if (IsShowScheduleAll && CurrentInformation["Day6"].ToString() == "True") { %> checked="checked" <%} %>/>
                    <label for="chSat">Saturday</label>
                </td>
                <td><input type="text" style="width: 60px;" id="txtSat" name="txtSat" class="time" value="<%if (IsShowScheduleAll) {%><%:DateTime.Parse(CurrentInformation["Day6Time"].ToString()).ToString("HH:mm") %><%} %>" /></td>
            </tr>
            <tr>
                <td class="scheduleDay" width="100"><input id="chSun" type="checkbox" <%if (CurrentInformation.Table.Columns.Contains("Recurring") && CurrentInformation["Recurring"].ToString() == "True") { %>disabled="disabled"<%} %> name="chSun" <%if (IsShowScheduleAll && CurrentInformation["Day7"].ToString() == "True") { %> checked="checked" <%} %>/>
                    <label for="chSun">Sunday</label>
                </td>
                <td><input type="text" style="width: 60px;" id="txtSun" name="txtSun" class="time" value="<%if (IsShowScheduleAll) {%><%:DateTime.Parse(CurrentInformation["Day7Time"].ToString()).ToString("HH:mm") %><%} %>" /></td>
            </tr>
        </table>
        
        <table style=" margin-top: 5px;" class="Recurring">
            <tr>
                <td style="width: 300px;">
                    <%if (Request["type"] != "10" && Request["type"] != "11") { %> 
                        <input type="checkbox" id="chRecurring" name="chRecurring" style="margin-left: 1px;"  <%if (IsShowScheduleRecurring && CurrentInformation["Recurring"].ToString() == "True") { %> checked="checked" <%} %>/>
                    <%} %>
                    <label for="chRecurring">Recurring every</label>
                    <input type="text" name="txtRecurr" class="number" min="1" value="<% if (IsShowScheduleRecurring) { %><%: CurrentInformation["WaitTime"] %><%} else if (Request["type"] == "10" || Request["type"] == "11") {  %><%: CurrentInformation["EveryXValue"] %><%} %>" style="float:left;margin-left: 10px; width: 35px;" autocomplete="off"/>
                    <select style=" width: 77px; margin-left: 10px;" name="minhourip">
                        <option value="Minutes" <%if (IsShowScheduleRecurring) { if (LS.Utils.FixDbNull<bool>(CurrentInformation["Minutes"])) { %> selected="selected" <%}} else if (Request["type"] == "10" || Request["type"] == "11") {if (CurrentInformation["EveryX"].ToString() == "M") { %> selected="selected" <%} }  %>>Minutes</option>
                        <option value="Hour" <%if (IsShowScheduleRecurring) { if (!LS.Utils.FixDbNull<bool>(CurrentInformation["Minutes"])) { %> selected="selected" <%}} else if (Request["type"] == "10" || Request["type"] == "11") {if (CurrentInformation["EveryX"].ToString() == "H") { %> selected="selected" <%} }  %>>Hours</option>
                    </select>
                </td>
            </tr>
        </table>


        <table style="margin-left: -3px; margin-top: 5px;" class="checkboxedend">
            <tr class="assetCollection">
                <td><input type="checkbox"  name="chDNSg"  <%if (Request["type"] == "4" || Request["type"] == "5" || Request["type"] == "6") { %><% if (CurrentInformation["DNS"].ToString() == "True") { %> checked="checked" <%} %><%} %>/>
                    <label>Use DNS name</label>
                </td>
                <td>&nbsp;</td>
            </tr>
            <tr class="enabled">
                <td><input type="checkbox" id="enabled" name="enabled" <%if (CurrentInformation["Enabled"].ToString() == "True") { %> checked="checked" <%} %> />
                    <label for="enabled">Enable</label>
                </td>
                <td>&nbsp;</td>
            </tr>
        </table>

        <table class="unlimitedassetswarning hide">
            <tr>
                <td colspan="3">
                    <% Server.Execute(LS.General.PathPrefix() + "FeatureError.aspx?feature=" + (int)LS.Enums.Feature.Limited); %>
                </td>
            </tr>
        </table>
    </form>

    
<%}
    else if (!IsPostBack && (Request["action"] == "AddPreferredDomainController" || Request["action"] == "EditPreferredDomainController")) { %><form runat="server">
    <%
        bool preferredDomainController = Request["action"] == "EditPreferredDomainController";
    %>
    <input type="hidden" name="servername" value="<%: Request["Servername"] %>"/>
    <input type="hidden" name="id" value="<%if (preferredDomainController) { Response.Write(CurrentDomainController["DomainControllerDns"]); } else { Response.Write(0); }%>"/>
        <table>
            <tr>
                <td>Domain Controller DNS name</td>
                <td style="padding-left: 10px"><input type="text" name="dns" style="width: 200px;" class="stylish required" value="<% if (preferredDomainController) { Response.Write(CurrentDomainController["DomainControllerDns"]); } %>"/></td>
            </tr>
            <tr>
                <td>Domain Netbios</td>
                <td style="padding-left: 10px"><input type="text" name="netbios" style="width: 200px;" class="stylish required netbios" value="<% if (preferredDomainController) { Response.Write(CurrentDomainController["DomainNetbios"]); } %>"/></td>
            </tr>
        </table>
    </form>
<%}
    else if (!IsPostBack && Request["action"] == "changeExclusionServers") { %>
    <style type="text/css">
        #editExclusionfrm tr {
            border-bottom: solid 1px #cccccc;
        }
        #editExclusionfrm label {
            float: left;
            width: 200px;
        }
    </style>
    <script type="text/javascript">
        $(document).off('change', '#isGlobal');
        $(document).on('change', '#isGlobal', function () {
            if ($(this).prop('checked')) $('#chooseScanningServers input:not("#isGlobal")').prop('checked', true).parent().parent().css("background", "lightblue");
            else $('#chooseScanningServers input:not("#isGlobal")').prop('checked', false).parent().parent().css("background", "none");
        });
        $(document).off('change', '#chooseScanningServers input:not("#isGlobal")');
        $(document).on('change', '#chooseScanningServers input:not("#isGlobal")', function () {
            if ($(this).prop('checked')) {
                $(this).parent().parent().css("background", "lightblue");                
            } else {
                $(this).parent().parent().css("background", "none");
            }

            if ($('#chooseScanningServers input:not("#isGlobal"):not(:checked)').length === 0) $('#isGlobal').prop('checked', true);
            else $('#isGlobal').prop('checked', false);
        });

        $(document).off('change', '.assetexclusionreason_multipleservers');
        $(document).on('change', '.assetexclusionreason_multipleservers', function () {
            var id = $(this).attr('id');
            var e = $(this).get(0);
            var value = e.options[e.selectedIndex].value;
            var servername = id.substring(20);
            var comment = document.getElementById("comment" + servername);

            if (value != '-1') {
                comment.style.display = 'none';
                comment.value = "";
            } else {
                comment.style.display = 'table-row';
            }            
        });

    </script>
    <form runat="server" id="editExclusionfrm">
        <%
            DataTable table = LS.DB.ExecuteDataset("SELECT Servername FROM tsysASServers ORDER BY Servername");
       
            DataTable exclusions = new DataTable();

            LS.Enums.ExclusionType ExclusionType = (LS.Enums.ExclusionType)int.Parse(Request["type"]);
            switch (ExclusionType)
            {
                case LS.Enums.ExclusionType.Windows:
                    exclusions = LS.DB.ExecuteDataset("SELECT ServerName, AssetExclusionReasonId, Comment FROM TsysDonotscan WHERE AssetName = @assetname", LS.DB.NewDBParameter("@assetname", Request["target"]));
                    break;
                case LS.Enums.ExclusionType.DomainOrWorkgroup:
                    exclusions = LS.DB.ExecuteDataset("SELECT ServerName, AssetExclusionReasonId, Comment FROM tsysDomainExclude WHERE DomainName = @domainname", LS.DB.NewDBParameter("@domainname", Request["target"]));
                    break;
                case LS.Enums.ExclusionType.AssetType:
                    string type = LS.DB.ExecuteScalar("select AssetType from tsysAssetTypes where AssetTypename = @assettypename", LS.DB.NewDBParameter("@assettypename", Request["target"])).ToString();
                    exclusions = LS.DB.ExecuteDataset("SELECT ServerName, AssetExclusionReasonId, Comment FROM tsysAssetTypeExclude WHERE AssetType = @assettype", LS.DB.NewDBParameter("@assettype", type));
                    break;
                case LS.Enums.ExclusionType.IpRange:
                    exclusions = LS.DB.ExecuteDataset("SELECT ServerName, AssetExclusionReasonId, Comment FROM tsysIPExclude WHERE IPAddress = @ipaddress", LS.DB.NewDBParameter("@ipaddress", Request["target"]));
                    break;
            }

            var commentsDictionary = exclusions.AsEnumerable().ToDictionary(row => row.Field<string>(0), row => row.Field<string>(2));
            var reasonIdDictionary = exclusions.AsEnumerable().ToDictionary(row => row.Field<string>(0), row => row.Field<Nullable<int>>(1));            
        %>
        <table style="float: left; margin-top: 10px; margin-right: 15px; " id="chooseScanningServers">
            <tr>
                <td style="vertical-align: top;">
                    <table style="margin-right: 20px; border-collapse: collapse; width: 725px;">
                        <tr>
                            <td>&nbsp;</td>
                            <td style="width: 200px;"><b>Scanserver</b></td> 
                            <td><b>Exclusion reason / Comments</b></td>
                        </tr>
                    </table>
                    <table>
                        <tr>
                            <td style="vertical-align: top;"><input type="checkbox" name="isGlobal" id="isGlobal" style="margin-top: 2px;" <% if (exclusions.Rows.Count == table.Rows.Count) {%>checked="checked"<%} %>></td>
                            <td style="vertical-align: top;"><label for="isGlobal">All</label></td>
                        </tr>
                    </table>
                    <div style="max-height: 370px; overflow-y: auto; overflow-x: hidden; max-width: 725px; border:1px solid #DFDFDF;">
                        <table style="margin-right: 20px; border-collapse: collapse;">
                            <%foreach (DataRow row in table.Rows)
                              {%>
                                <tr <%if (commentsDictionary.ContainsKey(row["Servername"].ToString()) || reasonIdDictionary.ContainsKey(row["Servername"].ToString())) { %>style="background: lightblue;"<%} %>>
                                    <td>
                                        <input type="checkbox" name="server<%:row["Servername"] %>" id="server<%:row["Servername"] %>" style="margin-top: 2px;" <% if (commentsDictionary.ContainsKey(row["Servername"].ToString())) { %>checked="checked"<%} %>/>
                                    </td>
                                    <td><label for="server<%:row["Servername"] %>"><%:row["Servername"] %></label></td>
                                    <td>
                                            <%int? reasonId = reasonIdDictionary.ContainsKey(row["Servername"].ToString()) ? reasonIdDictionary[row["Servername"].ToString()] : 0;%>
                                            <select name="AssetExclusionReason<%:row["Servername"] %>" 
                                                    id="AssetExclusionReason<%:row["Servername"] %>" 
                                                    style="width: 500px;"
                                                    class="assetexclusionreason_multipleservers"
                                                    >
                                                 <option value="0" <%if (reasonId.HasValue && reasonId.Value == reasonId.GetValueOrDefault() && reasonId.HasValue) { %>selected<%} %> >(None selected)</option>
                                                    <%foreach (DataRow assetExclusionReasonRow in AssetExclusionReason.Rows)
                                                      {
                                                          int id = Convert.ToInt32(assetExclusionReasonRow["AssetExclusionReasonId"]);%>
                                                        <option value="<%=id%>" 
                                                            <%if (reasonId.HasValue && id == reasonId.GetValueOrDefault() && reasonId.HasValue) { %>selected<%} %> >
                                                            <%=Server.HtmlEncode(assetExclusionReasonRow["AssetExclusionReasonText"].ToString()) %>
                                                     </option>
                                                 <%} %> 
                                                 <option value="-1" <%if (!reasonId.HasValue) { %>selected<%} %> >Other</option>
                                             </select>
                                            
                                            <textarea id="comment<%:row["Servername"] %>" name="comment<%:row["Servername"] %>" rows="3" cols="17"  style="width: 500px <% if (reasonId.HasValue) { %>; display:none  <%}%>"  class="nospecialsigns"><%=commentsDictionary.ContainsKey(row["Servername"].ToString()) ? commentsDictionary[row["Servername"].ToString()] : "" %></textarea>                                            
                                    </td>
                                </tr>
                            <%
                              }%>
                        </table>
                    </div>
                </td>
            </tr>
        </table>
    </form>
<%}
    else if (!IsPostBack && Request["action"] == "delExclude") { %><form runat="server" id="delExcludefrm">
        <%
            DataTable serverTable = LS.DB.ExecuteDataset("SELECT Servername FROM tsysASServers ORDER BY Servername");
            if (serverTable.Rows.Count == 1) { %>
            Are you sure you want to delete this scanning exclusion?    
        <%}
        else if (Request["type"] == "5") { %>
                Are you sure you want to delete this scanning exclusion for all scanservers?    
            <%}
            else
            {
                int exclusionCount = 0;
                switch (Request["type"])
                {
                    case "1":
                        exclusionCount = LS.DB.ExecuteDataset("SELECT ServerName, Comment FROM TsysDonotscan WHERE AssetName = @assetname", LS.DB.NewDBParameter("@assetname", Request["target"])).Rows.Count;
                        break;
                    case "2":
                        exclusionCount = LS.DB.ExecuteDataset("SELECT ServerName, Comment FROM tsysDomainExclude WHERE DomainName = @domainname", LS.DB.NewDBParameter("@domainname", Request["target"])).Rows.Count;
                        break;
                    case "3":
                        string type = LS.DB.ExecuteScalar("SELECT AssetType FROM tsysAssetTypes WHERE AssetTypename = @assettypename", LS.DB.NewDBParameter("@assettypename", Request["target"])).ToString();
                        exclusionCount = LS.DB.ExecuteDataset("SELECT ServerName, Comment FROM tsysAssetTypeExclude WHERE AssetType = @assettype", LS.DB.NewDBParameter("@assettype", type)).Rows.Count;
                        break;
                    case "4":
                        exclusionCount = LS.DB.ExecuteDataset("SELECT ServerName, Comment FROM tsysIPExclude WHERE IPAddress = @ipaddress", LS.DB.NewDBParameter("@ipaddress", Request["target"])).Rows.Count;
                        break;
                }
                if (exclusionCount > 1)
                { %>
                    Do you want to delete this scanning exclusion for all scanservers or just <%: Request["Servername"] %>?
                    <table>
                        <tr>
                            <td><input type="radio" id="delExcludeOption1" name="excludeOption" value="all"/></td>
                            <td><label for="delExcludeOption1">All scanservers</label></td>
                        </tr>
                        <tr>
                            <td><input type="radio" id="delExcludeOption2" name="excludeOption" value="" checked="checked"/></td>
                            <td><label for="delExcludeOption2"><%: Request["Servername"] %> only</label></td>
                        </tr>
                    </table>
                <% }
                else
                { %>
                    Are you sure you want to delete this scanning exclusion?
                <%}
            } %>
    </form>
<%} %>
