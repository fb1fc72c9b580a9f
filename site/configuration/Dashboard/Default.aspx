<%@ Page Language="C#" MasterPageFile="~/configuration/Config.master" AutoEventWireup="true" Inherits="configuration_Dashboard_Default" Title="" ResponseEncoding="utf-8" EnableViewState="false" EnableEventValidation="false" %>

<asp:Content ID="Content1" ContentPlaceHolderID="HeadContent" Runat="Server">
    <%           
        Response.CacheControl = "no-cache";
        Response.AddHeader("Pragma", "no-cache");
        Response.Expires = -1;%>
<title>Report Options | Configuration</title>
<script type="text/javascript">
    
$(document).ready(function () {
      //set menu act
    $("#navigationLeft a#dashboardrep").addClass("active");

    window.tables = MakeConfigtablesArray('#dashboardtable', '<%=LS.General.PathPrefix()%>Configuration/Reports/Dashboardactions.aspx', '{"bDestroy": true}', '', function (data) {
        if (Object.prototype.toString.call(data).toLowerCase() !== '[object object]' && data !== undefined && data !== '') {
            if (data[0] == changeingimg != -1 && data.indexOf('||') > 0) {
                var items = data.split('||');
                $("#dashboardtable tbody tr:nth-child(" + (changeingimg + 1) + ") td:first-child").find('img').attr('src', '<%=LS.General.PathPrefix()%>images/' + items[2]);
            }
        }
    });

    //sortable
    var selector = "<% foreach (DataRow r in Pages.Rows) {%>#sort1_<%= r["PageID"] %>,#sort2_<%= r["PageID"] %>,#sort3_<%= r["PageID"] %>,<%;}%>";
    selector = selector.substr(0, selector.length - 1);

    $(".connectedSortable").sortable({
        //connectWith: ".connectedSortable",
                    placeholder: "ui-state-highlight",
                items: "li:not(.ui-state-disabled)",
                zIndex: 5,
                axis: "y",
                beforeStop: function (event, ui) {
                    savePriority($($(ui.item).parent()), false);
                    if(!($.browser.msie && $.browser.version <= 8)) $(ui.item).effect("highlight", 2000);
                }//animation
    }).disableSelection();

    function savePriority(element, reportAdded) {
        var order = element.sortable("serialize");
        var id = element.attr("id");
        //save to DB
        $.post("<%=LS.General.PathPrefix()%>Configuration/Reports/Dashboardactions.aspx?action=saveprior&reportadded="+reportAdded+"&id=" + id, order, 'json').fail(function (data) {
           // CustomAlert("save: " + order.toString());
        });
    }


     $(document).on("click",".addrep", function (event) {
        event.preventDefault();
        var id = $(this).parent().next().attr("id");

            StandardDialog("<%=LS.General.PathPrefix()%>Configuration/Reports/Dashboardactions.aspx?action=addreport&to=" + id,"Add report", function(data) {
                    data = jQuery.parseJSON(data);
                    $.each(data, function (key, value) {
                        var newLi = $("#dummyli").clone();
                        newLi.removeClass("ui-state-disabled");
                        newLi.removeClass("dummy");

                        newLi.attr("id", value[0] + "_" + value[0]); //set ID
                        newLi.find(".sorttext").html(value[1]); //set TEXT
                        newLi.find("input").attr("id",value[0]);
                        
                        $("#" + id).append(newLi); //Add new LI
                       // $(newLi).find("a").show(); //show links
                        $(".connectedSortable").sortable("refresh"); //REFRESH SORTABLE
                        if(!($.browser.msie && $.browser.version <= 8))  $(newLi).effect("highlight", 2000); //animation
                     
                        savePriority($("#" + id), true);
                    });
            });
     });
    
    $(document).on("click", ".removerep", function (event) {
        event.preventDefault();
        var from = this;
        var id = $(this).parent().attr("id");
        CustomConfirmdialog('Are you sure you want to remove this report from the dashboard page?', function (data) {
            if (data) {
                $.post("<%=LS.General.PathPrefix()%>configuration/Reports/Dashboardactions.aspx?action=removereport&id="+id, '', function(data) {
                    $(from).closest("li").remove();
                });
            }
            else return false;
        });
    });
        //Move Credential Up
    $(document).off("click",".up");
    $(document).on('click',".up", function (event) {
        event.preventDefault();
        var current = $(this).parent();
        if(current.prev().is("li")){
            current.prev().before(current); //Change Places
            savePriority($(current.parent()), false);
            if(!($.browser.msie && $.browser.version <= 8)) current.effect("highlight", 2000); //animation
        }
    });
    //Move Credential Down
    $(document).off("click",".down");
    $(document).on('click','.down', function(event) {
        event.preventDefault();
        var current = $(this).parent();
        //check if next isnot global 
        if (!current.next().hasClass("ui-state-disabled")) {
            current.next().after(current); //Change Places
            savePriority($(current.parent()), false);
            if(!($.browser.msie && $.browser.version <= 8)) current.effect("highlight", 2000); //animation
        }
    });
    
    //Show color checkbox
    $(document).off("change","input.showcolor");
    $(document).on("change","input.showcolor", function(event) {
        //event.preventDefault();
        var id = this.id;
        var value = this.checked;
        $.post("<%=LS.General.PathPrefix()%>configuration/Reports/Dashboardactions.aspx?action=showcolor&id="+id+"&value="+value);
    });

    $(document).off("click",".showdetails");
    $(document).on("click",".showdetails", function(event) {
        event.preventDefault();
        if($(this).hasClass("showdetailsP")) return false;
        
        if($(this).find("img").attr("src")=="<%=LS.General.PathPrefix()%>images/expand.gif") $(this).html("<img src=\"<%=LS.General.PathPrefix()%>images/collapse.gif\" width=\"9\" height=\"9\" style='padding-top:1px'/>&nbsp;Hide details");
        else $(this).html("<img src=\"<%=LS.General.PathPrefix()%>images/expand.gif\" width=\"9\" height=\"9\"  style=\"padding-top:1px\" />&nbsp;Show details");
        $(this).next("div.pagedetails").toggle();
    });


    $(document).on("click", ".showdetailsP",function(event) {
        event.preventDefault();
       
        $(this).parent().load(this.href);
    });



    
    $(document).on('change', '#refreshreports', function (event) {
        var value = $(this).val();
        if ($.isNumeric(value) && Math.floor(value).toString() === value) {
            $.post("<%=LS.General.PathPrefix()%>configuration/Reports/Dashboardactions.aspx?action=advancedreportoptions&refreshreports=" + value);
            $('#refreshreportsError').hide();
            $(this).removeClass('verror');
        }
        else {
            $('#refreshreportsError').show();
            $(this).addClass('verror');
        }
    });
    
    $(document).on('change', '#assetdash', function(event) {
        var value = 0;
        if($(this).prop("checked")) value = 1;
        $.post("<%=LS.General.PathPrefix()%>configuration/Reports/Dashboardactions.aspx?action=advancedreportoptions2&description="+$(this).attr('data-description')+"&assetdash="+value);
    });

    $(document).on('change', '#AlertReportRefresh', function (event) {
        var value = $(this).val();
        if ($.isNumeric(value) && Math.floor(value).toString() === value) {
            $.post("<%=LS.General.PathPrefix()%>configuration/Reports/Dashboardactions.aspx?action=advancedreportoptions3&alertreportrefresh=" + value);
            $('#AlertReportRefreshError').hide();
            $(this).removeClass('verror');
        }
        else {
            $('#AlertReportRefreshError').show();
            $(this).addClass('verror');
        }
    });

    $('#dashboardtable tbody tr:first-child .showdetails').trigger('click');

    var changeingimg = -1;
    $(document).on('click', '#dashboardtable td', function () {
        if ($(this).attr('axis') === 'image') changeingimg = $(this).parent().index();
        else changeingimg = -1;
    });
});

</script>
<style type="text/css">

   .configtable tr td img{
       display: inline;
   } 
   .addrep
   {      
      
       position: static;
       margin: 0px;
       margin-left: 55px;
       
       
       
   }
   div.pagedetails 
   {
       display: none;
   }   
   ul.connectedSortable 
   {
       list-style: none;
        margin: 0; 
        padding: 0; 
          float: left;
           width: 530px;
          
   }
   .ui-state-highlight {
        height: 1.5em;
        width: 100%; 
        line-height: 1.2em;
        float: left;
   }
    .connectedSortable li:not(.dummy)
    {
        display: block;
        height: 18px;
        background-color: #ffffff;
        width: 530px;
       
        
    }   
   .connectedSortable li span {
        display: block;
        float: left;
        width: 350px;
       height: 18px;
        text-overflow:ellipsis; 
        overflow:hidden;
       cursor: move;
       margin: 0px;
       padding: 0px;     
   }
   .connectedSortable li a{
       display: block;
       float: left;
   }
   .connectedSortable li div{
       display: block;
       float: left;
       padding-right: 60px;
       width: 20px;
       height: 18px;
   }
   .grr {
       width: 335px;
       display: inline-block;
   }
   .lijntje {
       margin-bottom: 5px;
       margin-top: 5px;
       width: 100%;
       height: 30px;
       float: left;
      
       
   }
   .disabled {
       color: grey;
   }
</style>
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="MainContent" Runat="Server">
    
<div class="configbartop">Dashboard Reports</div>
<div class="content">
    
    
<a href="<%=LS.General.PathPrefix()%>configuration/Reports/Dashboardactions.aspx?action=addpage" rel="dashboardtable" title="Add new page" class="btn AddForm"><img src="<%=LS.General.PathPrefix()%>images/plus.png" width="10" height="10" style="padding-top:2px"/>&nbsp;Add New Page</a> <br /><br />
<table id="dashboardtable" class="configtable"  style="width: 760px;">
    <thead>
    <tr>
        <th width="12"></th>
        <th class="dummy"></th>
        <th>Name</th>
     
        <th>Image</th>
        <th width="530">Reports</th>
        <th width="12"></th>
    </tr>
    </thead>
    <tbody>
<%  foreach (DataRow r in Pages.Rows)
    {
%>
    <tr>
        <td valign="top"><img src="<%=LS.General.PathPrefix()%>images/<%=r["image"]%>"/></td>
        <td valign="top" class="dummy" axis="PageID"><%=r["PageID"]%></td>
        <td valign="top" class="<% if ((int)r["PageID"] < 8) { %>lock disabled <% } %>" axis="Pagename"  ><%: r["Pagename"] %></td>
        <td valign="top" class="<% if ((int)r["PageID"] < 8) { %>lock disabled <% } %>" axis="image"   ><%: r["image"] %></td>
        <td valign="top">
            <a href="#" class="showdetails"><img src="<%=LS.General.PathPrefix()%>images/expand.gif" width="9" height="9" style="padding-top:1px"/>&nbsp;Show details</a>
            <div class="pagedetails">
          
            <div class="lijntje">
                <span class="grr"> High priority </span>
                <span>Color</span>
                <a href="#" class="addrep btn"><img src="<%=LS.General.PathPrefix()%>images/plus.png" width="10" height="10" style="padding-top:2px"/>&nbsp;Add report</a>
            </div>
              <ul id="sort1_<%=r["PageID"] %>" class="connectedSortable">
            <% foreach (DataRow p in Reportpages.AsEnumerable().Where(id => id["PageID"].ToString() == r["PageID"].ToString() && id["Priority"].ToString() == "1").OrderBy(o=>o["Sortorder"]))
               {%>
                <li id="<%=p["HomepageID"]%>_<%=p["HomepageID"]%>">
                    <span class="sorttext"><%: p["Reporttitle"] %></span>
                    <div><input id="<%=p["HomepageID"]%>" title="showcolor" class="showcolor" <% if((bool)p["Showcolor"]) {Response.Write(" checked=\"checked\" ");} %> type="checkbox"/></div>
                    <a href="#" class="down"><img src="<%=LS.General.PathPrefix()%>img/ContextMenu/arrow_down.png" /></a>
                    <a href="#" class="up"><img src="<%=LS.General.PathPrefix()%>img/ContextMenu/arrow_up.png" /></a>
                    <a href="#" class="removerep"><img src="../../images/delete16.png" /></a>
                </li>
            <%}%>
                <li id="dummyli" class="dummy ui-state-disabled">
                    <span class="sorttext"></span>
                    <div><input id="" class="showcolor" checked="checked" type="checkbox"/></div>
                    <a href="#" class="down"><img src="<%=LS.General.PathPrefix()%>img/ContextMenu/arrow_down.png" /></a>
                    <a href="#" class="up"><img src="<%=LS.General.PathPrefix()%>img/ContextMenu/arrow_up.png" /></a>
                    <a href="#" class="removerep"><img src="<%=LS.General.PathPrefix()%>images/delete16.png" /></a>
                </li>

            </ul>
            

           
            <div class="lijntje">
                <span class="grr"> Important </span>
                <span>Color</span>
                <a href="#" class="addrep btn"><img src="<%=LS.General.PathPrefix()%>images/plus.png" width="10" height="10" style="padding-top:2px"/>&nbsp;Add report</a>
            </div>
               <ul id="sort2_<%=r["PageID"] %>" class="connectedSortable">
            <% foreach (DataRow p in Reportpages.AsEnumerable().Where(id => id["PageID"].ToString() == r["PageID"].ToString() && id["Priority"].ToString() == "2").OrderBy(o => o["Sortorder"]))
               {%>
                <li id="<%=p["HomepageID"]%>_<%=p["HomepageID"]%>">
                    <span class="sorttext"><%: p["Reporttitle"] %></span>
                     <div><input id="<%=p["HomepageID"]%>" class="showcolor" <% if((bool)p["Showcolor"]) {Response.Write(" checked=\"checked\" ");} %> type="checkbox"/></div>
                    <a href="#" class="down"><img src="<%=LS.General.PathPrefix()%>img/ContextMenu/arrow_down.png" /></a>
                    <a href="#" class="up"><img src="<%=LS.General.PathPrefix()%>img/ContextMenu/arrow_up.png" /></a>
                    <a href="#" class="removerep"><img src="<%=LS.General.PathPrefix()%>images/delete16.png" /></a>
                </li>
            <%}%>

            </ul>
          
            <div class="lijntje">
                <span class="grr"> Informational </span>
                <span>Color</span>
                <a href="#" class="addrep btn"><img src="<%=LS.General.PathPrefix()%>images/plus.png" width="10" height="10" style="padding-top:2px"/>&nbsp;Add report</a>
            </div>
              <ul id="sort3_<%=r["PageID"] %>" class="connectedSortable">
            <% foreach (DataRow p in Reportpages.AsEnumerable().Where(id => id["PageID"].ToString() == r["PageID"].ToString() && id["Priority"].ToString() == "3").OrderBy(o => o["Sortorder"]))
               {%>
                <li id="<%=p["HomepageID"]%>_<%=p["HomepageID"]%>">
                    <span class="sorttext"><%: p["Reporttitle"] %></span>
                    <div><input id="<%=p["HomepageID"]%>" class="showcolor" <% if((bool)p["Showcolor"]) {Response.Write(" checked=\"checked\" ");} %> type="checkbox"/></div>
                    <a href="#" class="down"><img src="<%=LS.General.PathPrefix()%>img/ContextMenu/arrow_down.png" /></a>
                    <a href="#" class="up"><img src="<%=LS.General.PathPrefix()%>img/ContextMenu/arrow_up.png" /></a>
                    <a href="#" class="removerep"><img src="<%=LS.General.PathPrefix()%>images/delete16.png" /></a>
                </li>
            <%}%>

            </ul>
            </div>
        </td>
        <td valign="top" style="text-align: center;" class="lock">
            <%if (int.Parse(r["PageID"].ToString()) > 7)
  { %>
            <a href="#" rel="deltsyspages" class="table-action-deletelink"><img src="<%=LS.General.PathPrefix()%>images/delete16.png" /></a>
            <%} %>
        </td>
    </tr>  
  
<%} %>

<tr class="dummy">
       <td></td>
        <td axis="PageID" class="dummy"></td>
        <td axis="Pagename"></td>
        <td axis="image"></td>
        <td></td>
        <td><a href="#" rel="deltsyspages" class="table-action-deletelink"><img src="<%=LS.General.PathPrefix()%>images/delete16.png" /></a></td>

</tr>
  
    </tbody>    

</table>

</div>
    
<br class="clear"/>

<div class="configbar">Advanced Report Settings</div>

<div class="content">
    
    <table>
        <tr>
            <td>
                <label for="AlertReportRefresh">Refresh report totals in the Alert Reports widget every </label>
            </td>
            <td>
                <input type="text" class="stylish"  id="AlertReportRefresh" value="<%=Advancedsettings.Rows[0]["AlertReportRefresh"]%>" style="width:40px;"/>
            </td>
            <td>
                <label for="AlertReportRefresh"> minutes.</label>
            </td>
            <td>
                &nbsp;<img class="infoImageBalloon" style="cursor: help;" src="<%=LS.General.PathPrefix()%>images/unknown16.png" width="16" height="16" align="absbottom" rel="1Controls the refresh rate of the Alert Reports widget. A value of -1 will disable automatic refresh."/>
            </td>
            <td>
                <label class="verror" style="display: none;" id="AlertReportRefreshError">Please enter a valid number.</label>
            </td>
        </tr>
    </table>

    <table>
        <tr>
            <td>
                <label for="refreshreports">Refresh report totals in the Reports menu every </label>
            </td>
            <td>
                <input type="text" class="stylish"  id="refreshreports" value="<%=Advancedsettings.Rows[0]["Reportrefresh"]%>" style="width:40px;"/>
            </td>
            <td>
                <label for="refreshreports"> minutes.</label>
            </td>
            <td>
                &nbsp;<img class="infoImageBalloon" style="cursor: help;" src="<%=LS.General.PathPrefix()%>images/unknown16.png" width="16" height="16" align="absbottom" rel="1Controls the refresh rate of the View All Reports page and the totals you see when hovering over Reports. A value of -1 will disable automatic refresh. <br/><br/>Increasing the refresh time can improve performance."/>
            </td>
            <td>
                <label class="verror" style="display: none;" id="refreshreportsError">Please enter a valid number.</label>
            </td>
        </tr>
    </table>
    
    <table>
        <tr>
            <td>
                <input type="checkbox" data-description="Calculate Dashboard Compliance on Computer asset pages" name="checkbox" id="assetdash" <%=(bool)Advancedsettings.Rows[0]["assetdashboard"]?" checked=\"checked\"":""%> style="margin-left: 0px;"/>
            </td>
            <td>
                <label for="assetdash">Calculate Dashboard Compliance on Computer asset pages.</label>
            </td>
            <td>
                &nbsp;<img class="infoImageBalloon" style="cursor: help;" src="<%=LS.General.PathPrefix()%>images/unknown16.png" width="16" height="16" align="absbottom" rel="1Disabling Dashboard Compliance can improve the performance of your asset detail pages."/>
            </td>
        </tr>
    </table>
</div>
<br class="clear"/>







</asp:Content>
