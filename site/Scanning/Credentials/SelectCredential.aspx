<%@ Page Language="C#" AutoEventWireup="true" Inherits="Configuration_Credentials_SelectCredential" ResponseEncoding="utf-8" EnableViewState="false" EnableEventValidation="false" %>
<%@ Import Namespace="System.Data" %>
<%@ Import Namespace="LS" %>
<%@ Import Namespace="LS.Enums" %>


<% 
    Response.CacheControl = "no-cache";
    Response.AddHeader("Pragma", "no-cache");
    Response.Expires = -1;

  if(!IsPostBack){ %>
 <script type="text/javascript">
     $(".ui-dialog-buttonset").children().first().addClass("ui-state-disabled");
     $(".ui-dialog-buttonset").children().first("button").prop("disabled", true);

    <%if (Request["mtype"] == "windows") { %> 
        $('#DialogLoader').parent().find(".ui-dialog-buttonset").children().first().find(".ui-button-text").html("Change");
    <%}else{ %>
        $('#DialogLoader').parent().find(".ui-dialog-buttonset").children().first().find(".ui-button-text").html("Add");
    <%} %>

     makeSelectable();
    
     function recountCredentials(isNew) {
         if (isNew && !$("#iprangetd").hasClass("hide") && !$('#iprangeselect').length > 0) {
             $(".popupselect li").removeClass("selected");
         }
          
         var selectedrows = new Array();
         $(".popupselect li.selected").each(function(key, value) {
             selectedrows.push($(this).prop("id"));
         });
         $("#selected").prop("value", JSON.stringify(selectedrows)); //add to form
         <% if( Request["mtype"] != "windows"){ %> $('#DialogLoader').parent().find(".ui-dialog-buttonset").children().first().find(".ui-button-text").html("Add (" + selectedrows.length + ")"); <%} %>
         
         if (selectedrows.length > 0  ) {
          
             $('#DialogLoader').parent().find(".ui-dialog-buttonset").children().first().removeClass("ui-state-disabled");
             $('#DialogLoader').parent().find(".ui-dialog-buttonset").children().first("button").prop("disabled", false);
         }
         else {
             $('#DialogLoader').parent().find(".ui-dialog-buttonset").children().first().addClass("ui-state-disabled");
             $('#DialogLoader').parent().find(".ui-dialog-buttonset").children().first("button").prop("disabled", true);
         }
     } 
     
     $(".loadnewcred").off("click");
     $(".loadnewcred").on("click", function (event) {
        event.preventDefault();
        StandardAppendDialog(this.href, "Add Credential", function (data) {
            data = JSON.parse(data);
            if (data.Error) { 
                        $(".ui-button").removeClass("ui-button-disabled");
                        $(".ui-button").removeClass("ui-state-disabled");
                        $(".ui-button").removeAttr("disabled");
                        $(".ui-dialog-buttonpane .verror").remove();
                        $(".ui-dialog-buttonpane").prepend("<div style='float: left;' class='verror'><span class='rred'>Error while saving:<br /> " + data.Emsg + "</span><br></div>");
                        return false;
            }
            $(".ui-dialog-buttonpane .verror").remove();

            var classToAdd;
            switch (data.AddedRows[0][1]) {
                case 'Windows':
                    classToAdd = 'windowscredential';

                    if( $('#iprangetd').length  && !$('#iprangetd').hasClass("hide") )            
                    {
                        if( $('#iprangeselect').length )            
                        {
                            classToAdd = 'windowscredential';
                        } else { 
                            classToAdd = 'windowscredential notclickable';
                        } 
                    } 
                    break;
                case 'AWS': 
                    if( $('#awsregionselect').length )            
                    {
                        classToAdd = 'awscredential';
                    } else { 
                        classToAdd = 'awscredential notclickable';
                    }   
                    break;
                case 'Azure':
                    classToAdd = 'azurecredential';
                    break;
                default:
                    classToAdd = '';
                    break;
            }

            var newItem = $('<li style="padding-bottom:2px;padding-top:2px; height: 100%;"><img alt="" align="absbottom"/>&nbsp;<span></span></li>');
            newItem.attr('id', data.AddedRows[0][0]).attr('class', classToAdd);
            newItem.find('img').attr('src', '<%=LS.General.PathPrefix() %>images/' + data.AddedRows[0][4]);
            newItem.find('span').text(data.AddedRows[0][2]);
            $('#popupcont .popupselect').append(newItem);
            $('#nocredentialsyet').hide();

            $('#popupcont .popupselect li#' + data.AddedRows[0][0]).addClass("selected");
            if ($.browser.msie && parseInt($.browser.version, 10) == 7) {
                $('#popupcont .popupselect li#' + data.AddedRows[0][0]).css({ 'background-color': '#3399ff', 'color': '#ffffff' });
            }

            makeSelectable();
            recountCredentials(false);
            RefreshCredentials(false);
            $('#mtype').trigger('change');
        });
     });

     $(document).on('change', '#mtype', function () {
         $('.popupselect li').show();
         $('#awsregiontd').addClass('hide');
         $('#office365td').addClass('hide');
         $('#intunetd').addClass('hide');
         $('#azuretd').addClass('hide');

         var currentMappingType = $(this).val();
         $("#nocredentialsyet a").attr("href", "<%=LS.General.PathPrefix()%>Scanning/Credentials/credentialsactions.aspx?action=addcred&to=<%=Server.HtmlEncode(Request["type"]) %>&toid=<%=Server.HtmlEncode(Request["id"]) %>&mtype=" + currentMappingType);

         switch (currentMappingType) {
             case 'dom':
                 $('.lbln').html('Domain or Workgroup:');
                 $('#newID').attr('class', 'required netbios');
                 $('#newID').parent().removeClass('hide');
                 $('#iprangetd').addClass('hide');
                 $('.popupselect li.windowscredential').removeClass('notclickable');
                 makeSelectable();
                 $('.popupselect li').not('.windowscredential').hide(); 
                 break;
             case 'windows':
                 $('.lbln').html('"Domain\\Computername":');
                 $('#newID').attr('class', 'required netbios uniquewindows');
                 $('#newID').parent().removeClass('hide');
                 $('#iprangetd').addClass('hide');
                 $('.popupselect li.windowscredential').removeClass('notclickable');
                 makeSelectable();
                 $('.popupselect li').not('.windowscredential').hide();
                 break;
             case 'ip':
                 $('.lbln').html('IP Address:');
                 $('#newID').attr('class', 'required ipv4');
                 $('#newID').parent().removeClass('hide');
                 $('#iprangetd').addClass('hide');
                 $('.popupselect li.windowscredential').removeClass('notclickable');
                 makeSelectable();
                 $('.popupselect li.awscredential').hide();
                 $('.popupselect li.office365credential').hide();
                 $('.popupselect li.azurecredential').hide();
                 $('.popupselect li.intunecredential').hide();
                 $('.popupselect li.chromeoscredential').hide();
                 $('.popupselect li.airwatchcredential').hide();
                 break;
             case 'aws':
                 ResetNewId();
                 $('.lbln').html('Region:');
                 $('.popupselect li').not('.awscredential').hide();
                 $('#awsregiontd').removeClass('hide');
                 break;
             case 'office365':
                 ResetNewId();
                 $('.lbln').html('Scanserver:');
                 $('.popupselect li').not('.office365credential').hide();
                 $('#office365td').removeClass('hide');
                 break;
             case 'azure':
                 ResetNewId();
                 $('.lbln').html('Subscription ID:');
                 $('.popupselect li').not('.azurecredential').hide();
                 $('#azuretd').removeClass('hide');
                 break;
             case 'intune':
                 ResetNewId();
                 $('.lbln').html('Username:');
                 $('.popupselect li').not('.intunecredential').hide();
                 $('#intunetd').removeClass('hide');
                 break;
             default: 
                 $('.lbln').html('IP Range:');
                 $('#newID').attr('class', '');
                 $('#newID').parent().attr('class', 'hide');
                 $('#newID').val($('#iprangeselect').val());
                 $('#iprangetext').val($('#iprangeselect option:selected').text());
                 $('#iprangetd').removeClass('hide');
                 $('.popupselect li.awscredential').hide();
                 $('.popupselect li.office365credential').hide();
                 $('.popupselect li.azurecredential').hide();
                 $('.popupselect li.intunecredential').hide();
                 $('.popupselect li.chromeoscredential').hide();
                 $('.popupselect li.airwatchcredential').hide();
                 if (!$('#iprangeselect').length) {
                     $('.popupselect li.windowscredential').addClass(' notclickable');
                    makeSelectable();
                 }
                 break;
         }

         $('#newID').val('');
         $(".popupselect li").removeClass('selected');
         if ($.browser.msie && parseInt($.browser.version, 10) == 7) {
            $(".popupselect li").css({ 'background-color': '#ffffff', 'color': '#000000' });
         }

         if($('.popupselect li[style*="display: none"]').length == $('.popupselect li').length) $('#nocredentialsyet').show();
         else $('#nocredentialsyet').hide();

         recountCredentials(true);
     });

     function ResetNewId() {
         $('#iprangetd').addClass('hide');
         $('#newID').attr('class', '');
         $('#newID').parent().attr('class', 'hide');
         $('.popupselect li').removeClass('hide');
     }

     $(document).on('change', '#iprangeselect', function () {
         $('#newID').val($('#iprangeselect').val());
         $('#iprangetext').val($('#iprangeselect option:selected').text());
     });

    <%if (Request["new"] == "1") { %>
        $(document).ready(function(e) {
            $('.popupselect li').not('.windowscredential').hide();
        });
    <%}
    if (Request["mtype"] == "windows" || Request["mtype"] == "dom") { %>
         $(document).ready(function(e) {
             $('.popupselect li').not('.windowscredential').hide();
         });
     <%} else if (Request["mtype"] == "azure") { %>
         $(document).ready(function(e) {
             $('.popupselect li').not('.azurecredential').hide();
         });
     <%} else if (Request["mtype"] == "aws") { %>
         $(document).ready(function(e) {
             $('.popupselect li').not('.awscredential').hide();
         });
     <%} %>

    $(document).ready(function() {
        <% if (Request["mtype"] == "windows" || Request["mtype"] == "azure" || Request["mtype"] == "aws") {
               if (Request["currentCred"] != null && Request["currentCred"] != "" ) { %>
            $(".popupselect li[id='<%=HttpUtility.JavaScriptStringEncode(Request["currentCred"]) %>']").trigger('click');
        <%     }
           }%>

        $('#Form1 .selectp').selectpicker({ width: '220px', dropupAuto: false });
        $('#mtype').trigger('change');
     });
     
    jQuery.expr[':'].Contains = function (a, i, m) {
        return (a.textContent || a.innerText || "").toUpperCase().indexOf(m[3].toUpperCase()) >= 0;
    };
    
    function makeSelectable() {
        $(".popupselect li:not(.notclickable)").off("click");
        $(".popupselect li:not(.notclickable)").on("click", function (event) {
            event.preventDefault();
            <% if(Request["new"] == "1") { %>
                if ($('#mtype').val() == 'windows') {
                    $(".popupselect li").removeClass("selected");
                    if ($.browser.msie && parseInt($.browser.version, 10) == 7) {
                        $(".popupselect li").css({ 'background-color': '#ffffff', 'color': '#000000' });
                    }
                }
            <%} else  if(Request["mtype"] == "windows"){%>
                $(".popupselect li").removeClass("selected");
                if ($.browser.msie && parseInt($.browser.version, 10) == 7) {
                    $(".popupselect li").css({ 'background-color': '#ffffff', 'color': '#000000' });
                }
            <%} %>

            if ($(this).hasClass("selected")) {
                $(this).removeClass("selected"); 
                if ($.browser.msie && parseInt($.browser.version, 10) == 7) {
                    $(this).css({ 'background-color': '#ffffff', 'color': '#000000' });
                }
            }
            else {
                $(this).addClass("selected");
                if ($.browser.msie && parseInt($.browser.version, 10) == 7) {
                    $(this).css({ 'background-color': '#3399ff', 'color': '#ffffff' });
                }
            }

            recountCredentials(false);
        });
     }

  </script>
  <style type="text/css">
      #popupcont .selected {
          color: HighlightText;         
          background: Highlight;
      }   
      
      .popupselect li:hover:not(.selected):not(.notclickable) {
          color: #FF6600;         
      }      
      #DialogLoader {
          overflow-x: hidden;           
      }
      .popupselect {
        width: 405px;
        list-style: none;
        padding: 0px;
        margin: 0px;
        cursor: pointer;
        -webkit-touch-callout: none;
        -webkit-user-select: none;
        -khtml-user-select: none;
        -moz-user-select: none;
        -ms-user-select: none;
        user-select: none;
      }
      
      .popupselect li
      {
        padding-left: 5px;
        display: block;
        float: left;
        width: 400px;
        height: 18px;
        text-overflow:ellipsis; 
        overflow:hidden;
        color: black;
      }
      .notclickable {
        padding-left: 5px;
        display: block;
        float: left;
        width: 400px;
        height: 18px;
        text-overflow:ellipsis; 
        overflow:hidden;
        color: black;
        cursor: default !important;
      }
      .notclickable span {
          opacity:0.5;   
      }

      .clickable{
        pointer-events:all !important; 
        opacity:1;   
      }
      

      #DialogLoader {
          padding: 0px;
      }
      #popupcont {
          min-height: 200px;          
      }
      .hide 
      {
        display: none;   
      } 
        #Form1 input
        {
        width: 220px;   
        }

        #Form1 #popupcont {
            display: inline-block;
        }
</style>
  <div id="loader" style="margin:4px">
  <form id="Form1" runat="server">
        <input type="hidden" name="selected" id="selected"/>
        <table>
        <%if (Request["new"] == "1") {%>
            <%if (Request["type"] == "mapping") {  %>
                <tr>
                    <td>
                        <div style="width: 160px;">
                            <label for="mtype">Mapping type:</label>
                        </div>
                    </td>
                    <td>
                        <select id="mtype" name="mtype" class="selectp">
                            <option value="aws" data-content="<img width='16' height='16' align='absbottom' src='<%=LS.General.PathPrefix() %>images/cloud_aws16.png'>&nbsp;<span>AWS Region</span>">AWS Region</option>
                            <option value="azure" data-content="<img width='16' height='16' align='absbottom' src='<%=LS.General.PathPrefix() %>images/azure16.png'>&nbsp;<span>Azure</span>">Azure</option>
                            <option value="ip" data-content="<img width='16' height='16' align='absbottom' src='<%=LS.General.PathPrefix() %>images/network.png'>&nbsp;<span>IP Address</span>">IP Address</option>
                            <option value="ipr" data-content="<img width='16' height='16' align='absbottom' src='<%=LS.General.PathPrefix() %>images/network.gif'>&nbsp;<span>IP Range</span>">IP Range</option>
                            <option value="windows" data-content="<img width='16' height='16' align='absbottom' src='<%=LS.General.PathPrefix() %>images/evsuccess.png'>&nbsp;<span>Windows Computer</span>">Windows Computer</option>
                            <option value="dom" data-content="<img width='16' height='16' align='absbottom' src='<%=LS.General.PathPrefix() %>images/domain.gif'>&nbsp;<span>Workgroup or Domain</span>">Workgroup or Domain</option>
                        </select> 
                    </td>
                </tr>
            <%} %>
          
          <tr>
              <td>
                  <%if (Request["type"] == "Windows" || Request["type"] == "mapping") { %>
                        <label class="lbln" style="width: 140px;">Domain or Workgroup:</label>
                  <% }else if (Request.QueryString["type"] == "uniquewin") { %>

 
                        <label class="lbln" style="width: 140px;">"Domain\Computername":</label>
                  <%}else{ %>
                        <label class="lbln" style="width: 140px;">IP Address:</label>
                  <%} %>
              </td>
              <td>
                <input type="text" id="newID" class="required <%if (Request["type"] == "Windows" || Request["type"] == "mapping") { %>netbios<%}else if (Request.QueryString["type"] == "uniquewin") {%> uniquewindows netbios <%}else{ %>ipv4<%} %>" name="newID"/>
              </td>
              <td class="hide" id="iprangetd">
                <%if (IpRanges.Rows.Count > 0) { %>
                      <select id="iprangeselect" name="iprangeselect" class="selectp">
                          <% foreach (DataRow dr in IpRanges.Rows) { %>
                              <option value="<%=HttpUtility.HtmlEncode(dr["IprangeID"])%>"><%=HttpUtility.HtmlEncode(dr["Ipstart"])%> - <%=HttpUtility.HtmlEncode(dr["Ipend"])%>&nbsp;<%=Server.HtmlEncode(ScanServers.Rows.Count > 1 ? ("("+dr["Servername"]+")"): "")%></option>
                          <% } %>
                      </select>
                    <%}else{%>
                        No IP Ranges have been submitted for scanning. <br/>Click <a href='\Scanning/ScanningMethods'>here</a>  to add some to your scanning targets.                    
                    <%} %>    
              </td>
              <td class="hide" id="awsregiontd">
                  <%if (AwsScanningRegions.Count > 0) { %>
                      <select id="awsregionselect" name="awsregionselect" class="selectp">
                          <% foreach (var scanningRegion in AwsScanningRegions) %>
                          <% { %>
                              <% var awsRegion = AwsRegions.Find(x => x.RegionId == scanningRegion.RegionId); %>
                              <% var region = awsRegion.Name + (ScanServers.Rows.Count > 1 ? " (" + scanningRegion.Servername + ")" : ""); %>
                              <option value="<%=HttpUtility.HtmlEncode(scanningRegion.ScanningRegionId)%>" data-content="<img width='16' height='16' align='absbottom' src='<%=LS.General.PathPrefix() %>images/<%=Server.HtmlEncode(awsRegion.Icon)%>'>&nbsp;<span><%=Server.HtmlEncode(region)%></span>"><%=Server.HtmlEncode(region)%></option>    
                              
                          <% } %>
                      </select>
                  <%}else{%>
                      No AWS Regions have been submitted for scanning. <br/>Click <a href='\Scanning/ScanningMethods'>here</a>  to add some to your scanning targets.                    
                  <%} %>                                       
              </td>
              <td class="hide" id="office365td">
                  <%if (Office365ScanningTargets.Count > 0) { %>
                      <select id="office365select" name="office365select" class="selectp">
                          <% foreach (var scanningTarget in Office365ScanningTargets) %>
                          <% { %>
                              <option value="<%=HttpUtility.HtmlEncode(scanningTarget.ScanningTargetId)%>"><%=Server.HtmlEncode(scanningTarget.Servername)%></option>    
                          <% } %>
                      </select>
                  <%}else{%>
                      No Office 365's have been submitted for scanning. <br/>Click <a href='\Scanning/ScanningMethods'>here</a>  to add some to your scanning targets.                    
                  <%} %>                  
              <td class="hide" id="azuretd">
                  <%if (AzureScanningTargets.Count > 0) { %>
                        <select id="azureselect" name="azureselect" class="selectp">
                          <% foreach (var scanningTarget in AzureScanningTargets) %>
                          <% { %>
                              <option value="<%=HttpUtility.HtmlEncode(scanningTarget.ScanningTargetId)%>"><%=Server.HtmlEncode(scanningTarget.Name)%></option>    
                          <% } %>
                        </select>
                      <%}else{%>
                        No Azure's have been submitted for scanning. <br/>Click <a href='\Scanning/ScanningMethods'>here</a>  to add some to your scanning targets.                    
                      <%} %>
              </td>
              <td class="hide" id="intunetd">
                  <%if (IntuneScanningTargets.Count > 0) { %>
                      <select id="intuneselect" name="intuneselect" class="selectp">
                          <% foreach (var scanningTarget in IntuneScanningTargets) %>
                          <% { %>
                              <option value="<%=HttpUtility.HtmlEncode(scanningTarget.Id)%>"><%=Server.HtmlEncode(scanningTarget.Servername)%></option>    
                          <% } %>
                      </select>
                  <%}else{%>
                      No Intune's have been submitted for scanning. <br/>Click <a href='\Scanning/ScanningMethods'>here</a>  to add some to your scanning targets.                    
                  <%} %>                                  
              </td>
          </tr>
      </table>
      <input type="hidden" id="iprangetext" name="iprangetext"/>
        <br />
      <%} %>

    <div style="margin-top:4px;margin-bottom:4px;border-top:1px solid #999;width:100%;"></div>
          <div id="popupcont" >
            <ul class="popupselect">    
              <% foreach (DataRow dr in Result.Rows) { %>
                <%License license=(License) LS.Controllers.CacheController.GetFromCache(CacheItem.License);
                CredentialType type = (CredentialType)dr["Credtype"];%>
                       <li id="<%=dr["CredID"]%>" style="padding-bottom:2px;padding-top:2px; height: 100%;" class="
                               <%if (type.Equals(CredentialType.Windows)){ %> windowscredential <%} 
                            else if(!license.HasAccessToFeatures()){
                                if (type.Equals(CredentialType.CommLinux) || type.Equals(CredentialType.CommUnix) || type.Equals(CredentialType.EC2) 
                                    || type.Equals(CredentialType.Office365) || type.Equals(CredentialType.Azure)){ %> notclickable <%}
                            } if (type.Equals(CredentialType.EC2)){ %> awscredential <% if(AwsScanningRegions.Count == 0){%> notclickable <%}
                            } if (type.Equals(CredentialType.Office365)){ %> office365credential <% if(Office365ScanningTargets.Count == 0){%> notclickable <%}
                            } if (type.Equals(CredentialType.Azure)){ %> azurecredential <% if(AzureScanningTargets.Count == 0){%> notclickable <%}
                            } if (type.Equals(CredentialType.Intune)){ %> intunecredential <% if(IntuneScanningTargets.Count == 0){%> notclickable <%}
                            } if (type.Equals(CredentialType.AirWatch)){ %> airwatchcredential <% if(AirWatchScanningTargets.Count == 0){%> notclickable <%}
                            } if (type.Equals(CredentialType.ChromeOS)){ %>chromeoscredential <% if(ChromeOsScanningTargets.Count == 0){%> notclickable <%}
                        }%> 
                        ">
                           <img alt="" src="<%=LS.General.PathPrefix() %>images/<%=LS.Enums.CredentialTypeMethods.GetIcon((LS.Enums.CredentialType)dr["Credtype"])%>" align="absbottom"/>&nbsp;
                           <span><%=HttpUtility.HtmlEncode(dr["Credname"])%></span>
                   
                           <%if(!license.HasAccessToFeatures()){
                               if (type.Equals(CredentialType.CommLinux) || type.Equals(CredentialType.CommUnix) || type.Equals(CredentialType.EC2) 
                                   || type.Equals(CredentialType.Office365) || type.Equals(CredentialType.Azure) || type.Equals(CredentialType.VCenter)) {%>
                        
                           <div class="clickable" style="display:inline;">
                               <img alt="" src="<%=LS.General.PathPrefix() %>images/Warning16.png" width="16" height="16"  align="absbottom" />
                               <% int featureid = type.Equals(CredentialType.EC2) || type.Equals(CredentialType.Azure) ? (int)LS.Enums.RequestFeatureType.EC2Scanning
                                       : type.Equals(CredentialType.Office365) ? (int)LS.Enums.RequestFeatureType.Office365Scanning : type.Equals(CredentialType.Intune) ? (int)LS.Enums.RequestFeatureType.IntuneScanning : type.Equals(CredentialType.VCenter) ? (int)LS.Enums.RequestFeatureType.VCenterScanning
                                       : (int)LS.Enums.RequestFeatureType.AdvancedScanning; %>
                               <%Server.Execute(LS.General.PathPrefix() + "FeatureError.aspx?feature=" + featureid); %>                         
                            </div>
                           <%}}%>
                       </li>
              <%}%>
            </ul>
            <div id="nocredentialsyet" <%if (Result.Rows.Count != 0){%>style="display: none;"<%} %>>
                <p>No Credentials available. Please add a new credential.</p>
                <a href="<%=LS.General.PathPrefix() %>Scanning/Credentials/credentialsactions.aspx?action=addcred&to=<%=Server.HtmlEncode(Request["type"]) %>&toid=<%=Server.HtmlEncode(Request["id"]) %>&mtype=<%=Server.HtmlEncode(Request["mtype"]) %>" class="btn loadnewcred"><img src="<%=LS.General.PathPrefix() %>images/plus.png" width="10" height="10" style="padding-top:2px"/>&nbsp;Add new credential</a>
            </div>
          </div>
    </form>
    </div>  
<%}%>
