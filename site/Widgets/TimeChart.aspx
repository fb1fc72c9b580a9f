<%@ Page Language="C#" AutoEventWireup="true" Inherits="Widgets_TimeChart" ResponseEncoding="utf-8" EnableViewState="false" EnableEventValidation="false" %>
<%@ Import Namespace="System.Linq" %>
<%@ Import Namespace="System.Text" %>
<% Response.CacheControl = "no-cache"; Response.AddHeader("Pragma", "no-cache"); Response.Expires = -1; %>
<script type="text/javascript" src="<%= LS.General.PathPrefix() %>js/jquery.ui.datepicker-variable.js.aspx?<%= HttpUtility.HtmlEncode(LS.General.GetWebversion(false)) %>"></script>
<style type="text/css">
    #tabledata tr:first-child 
    {
        font-weight: bold;   
    }
    #tabledata 
    {
        margin-bottom: 5px;   
    }
    #tabledata tr:nth-child(2n) 
    {
        background-color: #F6F6F6;
    }
    #tabledata tr:first-child 
    {
        background-color: #d5d5d5;   
    }
</style>
<script type="text/javascript"> 
    $(document).ready(function() {

    $('#WTitle<%= TabControlID %>', window.top.document).text("<%= LS.Tr.Do("Time Chart", LS.Tr.TranslationEncoding.JavaScriptEncode) %>");
        
        $("#widget<%= TabControlID %> .txtstartdate").datepicker({
            maxDate: 0,
            dateFormat: '<%= LS.User.Current().JDateFormat %>',
            onSelect: function(selected) {
                $("#enddate<%= TabControlID %>").datepicker("option", "minDate", selected);
            },
            firstDay: '<%= LS.User.Current().Firstdayofweek %>',
        });
        
        $("#widget<%= TabControlID %> .txtenddate").datepicker({
            maxDate: 0,
            dateFormat: '<%= LS.User.Current().JDateFormat %>',
            onSelect: function(selected) {
                $("#startdate<%= TabControlID %>").datepicker("option", "maxDate", selected);
            },
            firstDay: '<%= LS.User.Current().Firstdayofweek %>'
        });

        $('#widget<%= TabControlID %> label').removeAttr('for');
        $(document).on('click', '#widget<%= TabControlID %> label', function() {
            $(this).prev().trigger('click');
            $(this).prev().trigger('focus');
        });  
        
        <% if (timeRange != LS.Widgets.TimeChart.TimeRange.Custom) { %>
            $("#standardRangeSelect<%= TabControlID %>").val("<%= (int)timeRange %>");
            $("#startdate<%= TabControlID %>").prop("disabled",true);
            $("#enddate<%= TabControlID %>").prop("disabled",true);
            $("#standardRange<%= TabControlID %>").prop("checked",true);
        <% } else { %>
            $("#customRange<%= TabControlID %>").prop("checked",true);
            $("#standardRangeSelect<%= TabControlID %>").prop("disabled",true);
            <% if (startdate != DateTime.MinValue) { %>
               $("#startdate<%= TabControlID %>").val("<%= startdate.ToString(LS.User.Current().DateFormat) %>");   
            <% } %><% if (enddate != DateTime.MinValue) { %>
               $("#enddate<%= TabControlID %>").val("<%= enddate.ToString(LS.User.Current().DateFormat) %>");  
            <% } %><% } %>

        $(document).on('click','body', function() {
            $(".hasDatepicker").datepicker("hide");
        });

        $(document).on('click','.hasDatepicker, .ui-datepicker', function(event){
            event.stopPropagation();
        });     
        
        $(document).on("change","#customRange<%= TabControlID %>, #standardRange<%= TabControlID %>", function(parameters) {
            $("#startdate<%= TabControlID %>").prop("disabled",true);
            $("#enddate<%= TabControlID %>").prop("disabled",true);
            $("#standardRangeSelect<%= TabControlID %>").prop("disabled",true);
            if($(this).is(":checked")) {
                if($(this).attr("id")=="customRange<%= TabControlID %>") {
                    $("#startdate<%= TabControlID %>").prop("disabled",false);
                    $("#enddate<%= TabControlID %>").prop("disabled",false);
                }else if($(this).attr("id")=="standardRange<%= TabControlID %>") {
                    $("#standardRangeSelect<%= TabControlID %>").prop("disabled",false);
                }
            }
        });
    });
    
  <% if (string.IsNullOrEmpty(Error)) { %>
    $('#WTitle<%= TabControlID %>', window.top.document).text(" <%= LS.Tr.Do("TimeChart", LS.Tr.TranslationEncoding.JavaScriptEncode) %>: <%= HttpUtility.JavaScriptStringEncode(Title) %>");

        //CHECK height > window
        var winhei = $(window).height() - 70;
        if ($('#timeChart<%= TabControlID %>').height() >= winhei) $('#timeChart<%= TabControlID %>').height(winhei);

        var showlegend = "<%= HttpUtility.HtmlEncode(Legendposition) %>";

        $.jqplot.config.enablePlugins = true;
        $.jqplot.config.defaultColors = [];
        $.jqplot.config.defaultColors.push("#1d72aa");
        $.jqplot.config.defaultColors.push("#c44440");
        $.jqplot.config.defaultColors.push("#8cbb4e");
        $.jqplot.config.defaultColors.push("#795892");
        $.jqplot.config.defaultColors.push("#0099b2");
        $.jqplot.config.defaultColors.push("#f38533");
        $.jqplot.config.defaultColors.push("#8baad1");
        $.jqplot.config.defaultColors.push("#DD5454");
        $.jqplot.config.defaultColors.push("#5464DD");
        $.jqplot.config.defaultColors.push("#DDDD54");
        $.jqplot.config.defaultColors.push("#54DDAF");
        $.jqplot.config.defaultColors.push("#DD9B54");
        $.jqplot.config.defaultColors.push("#14B32B");
        $.jqplot.config.defaultColors.push("#B35C14");
        $.jqplot.config.defaultColors.push("#1A2299");
        $.jqplot.config.defaultColors.push("#12E2E6");
        $.jqplot.config.defaultColors.push("#E61244");
        $.jqplot.config.defaultColors.push("#9C9DF0");
        $.jqplot.config.defaultColors.push("#9CF0C0");
        $.jqplot.config.defaultColors.push("#DEF09C");
        $.jqplot.config.defaultColors.push("#DB9CF0");
        $.jqplot.config.defaultColors.push("#F0D09C");
        $.jqplot.config.defaultColors.push("#F09CAF");
        $.jqplot.config.defaultColors.push("#54DD69");
        $.jqplot.config.defaultColors.push("#DD54CB");
        $.jqplot.config.defaultColors.push("#7B54DD");

    <%
        //series values, one array per series with a value for each tick
        StringBuilder values = new StringBuilder();
        values.Append("[");
        if (Data.Values.Count != 0 && Data.Values.First().Keys.Count != 0) {
            foreach (string seriesName in Data.Values.First().Keys) {
                values.Append("[");
                foreach (string tick in Data.Keys) {
                    values.Append(Data[tick][seriesName].ToString().Replace(',', '.') + ",");
                }
                if (Data.Keys.Count != 0) {
                    values.Remove(values.Length - 1, 1);
                }
                values.Append("],");
            }
            if (Data.Values.First().Keys.Count != 0) {
                values.Remove(values.Length - 1, 1);
            }
        } else {
            values.Append("[null]");
        }
        values.Append("]");

        //series labels
        StringBuilder seriesLabels = new StringBuilder();
        if (Data.Values.Count != 0) {
            foreach (string label in Data.First().Value.Keys) {
                seriesLabels.Append("{label:'" + HttpUtility.JavaScriptStringEncode(label) + "'},");
            }
        } else {
            seriesLabels.Append("{label:'Average of Totals'},");
        }
        if (Data.Values.Count != 0 && Data.First().Value.Keys.Count != 0) {
            seriesLabels.Remove(seriesLabels.Length - 1, 1);
        }

        //ticks on the x axis
        StringBuilder ticks = new StringBuilder();
        ticks.Append("[");
        foreach (string tick in Data.Keys) {
            ticks.Append("'" + HttpUtility.JavaScriptStringEncode(tick) + "',");
        }
        if (Data.Keys.Count != 0) {
            ticks.Remove(ticks.Length - 1, 1);
        }
        ticks.Append("]");
    %>

    var ticks<%= TabControlID %> = <%= ticks.ToString() %>;
    $(document).ready(function () {
    var plot<%= TabControlID %> = $.jqplot('timeChart<%= TabControlID %>', <%= values.ToString() %>, {
            seriesDefaults: {
                shadow: false,
                rendererOptions: {
                    smooth: true,
                    animation: { show: true },
                    barPadding: 0,
                    barMargin: 2
                },
                pointLabels: { show: true }
                <%= Chartoptions %>
            },
            axes: {
            // Use a category axis on the x axis and use our custom ticks.
                xaxis: {
                    renderer: $.jqplot.CategoryAxisRenderer,
                    ticks: ticks<%= TabControlID %>
                },
                yaxis: {
                    min:0,
                    autoscale: true
                }
            },
            series:[
                <%= seriesLabels %>
            ],
            legend: {
                show: true,
                placement: 'insideGrid',
                show: <% if (Showlegend) { %>true<% } else { %>false<% } %>,
                location: showlegend 
            },
            grid: {
                borderWidth: 0,
                drawBorder: false,
                shadow: false,
                background: "#FFFFFF"
            },
            animate: !$.jqplot.use_excanvas,
            highlighter: {
                show: true,
                sizeAdjust: 7.5,
                tooltipAxes: 'y',
                tooltipSeparator: ', ',
                tooltipOffset: 2,
                tooltipLocation: "ne",
                bringSeriesToFront: false,
                showMarker: false,
                textColor: "#000000"
            },
            cursor: {
                show: false
            },
            axes: {
                xaxis: {
                    renderer: $.jqplot.CategoryAxisRenderer,
                    labelRenderer: $.jqplot.CanvasAxisLabelRenderer,
                    tickRenderer: <%= Data.Count == 1 ? "$.jqplot.CategoryAxisTickRenderer" : "$.jqplot.CanvasAxisTickRenderer" %>,
                    ticks: ticks<%= TabControlID %>,
                    tickOptions: {
                            angle: -60,
                            fontFamily: 'Courier New',
                            fontSize: '9pt'
                        }
                }
            }
        });   
            
        $("#widget<%= TabControlID %>").closest('.drbox').resize(function(event) {
            plot<%= TabControlID %>.replot({ resetAxes: true });
        });

        $("#timeChart<%= TabControlID %>").off("mousemove");
        $("#timeChart<%= TabControlID %>").on("mousemove", function(event) {
            window.mousex = event.clientX - $(this).offset().left + 10 + $(window).scrollLeft();
            ;
            window.mousey = event.clientY - $(this).offset().top - 20 + $(window).scrollTop();
            
            /* handle too big legend */
            var legendTable = $('#timeChart<%= TabControlID %>').find('table.jqplot-table-legend');    
            if(legendTable.height() + 30 > legendTable.parent().height()) {
                legendTable.css('display', 'block');
                legendTable.css('z-index', 5);
                legendTable.css('height', legendTable.parent().height() - 35 + 'px');
                legendTable.css('overflow-y', 'scroll');
                legendTable.css('top', '5px');
            }
        });

        $(".submit").off("click");
        $(".submit").on("click", function(event) {
            event.preventDefault();

            $(this).closest('form').submit();
        });
        
        /* handle too big legend (ie9... still propblem) */
        var legendTable = $('#timeChart<%= TabControlID %>').find('table.jqplot-table-legend');    
        if(legendTable.height() > legendTable.parent().height()) {
            legendTable.prepend('<thead><tr><th><\/th><\/tr><\/thead>');
            legendTable.css('display', 'block');
            legendTable.css('z-index', 5);
            legendTable.css('height', legendTable.parent().height() - 35 + 'px');
            legendTable.css('overflow-y', 'scroll');
            legendTable.css('top', '5px');
        }
    });
<% } %>

</script>

<div class="dragbox-content" id="widget<%= TabControlID %>" style="padding: 20px;">
  <form id="WidgetForm" runat="server" class="frmwidget" target="frmwidget">
    <div class="editpanel" style="display: none">
      <table width="100%">
        <tr>
          <td width="68"><%= LS.Tr.Do("Chart", LS.Tr.TranslationEncoding.HtmlEncode) %>:</td>
          <td>
              <asp:RadioButtonList ID="charttype" runat="server" RepeatDirection="Horizontal" Width="250px" RepeatColumns="2" />
            </td>
        </tr>
        <tr>
          <td><%= LS.Tr.Do("Report", LS.Tr.TranslationEncoding.HtmlEncode) %>:</td>
          <td><asp:DropDownList ID="report" runat="server" style="width: 260px" /></td>
        </tr>
        <tr><td></td><td><asp:CheckBox ID="chkAverages" runat="server" CssClass="chkOption" name="option" /></td></tr>
        <tr><td></td><td><asp:CheckBox ID="chkTotals" runat="server" CssClass="chkOption" name="option" /></td></tr>
        <tr>
            <td></td>
          <td><asp:CheckBox ID="chkShowlegend" runat="server" />
          <asp:DropDownList ID="drplegendposition" runat="server" style="width:165px" />
          </td>
        </tr>
        <tr><td style="white-space: nowrap"><%= LS.Tr.Do("Time Range", LS.Tr.TranslationEncoding.HtmlEncode) %>:</td></tr>
        <tr>
            <td></td>
            <td colspan="2">
                <input type="radio" name="rangeType" id="standardRange<%= TabControlID %>" value="standard" style="margin-left: 0px"/>
                <select style="width: 237px; margin-left: -1px;" id="standardRangeSelect<%= TabControlID %>" name="standardTimeRange">
                    <option value="1"><%= LS.Tr.Do("Last 24 Hours", LS.Tr.TranslationEncoding.HtmlEncode) %></option>   
                    <option value="2"><%= LS.Tr.Do("Today", LS.Tr.TranslationEncoding.HtmlEncode) %></option> 
                    <option value="3"><%= LS.Tr.Do("Yesterday", LS.Tr.TranslationEncoding.HtmlEncode) %></option>   
                    <option value="4"><%= LS.Tr.Do("This Week", LS.Tr.TranslationEncoding.HtmlEncode) %></option> 
                    <option value="5"><%= LS.Tr.Do("Last 7 Days", LS.Tr.TranslationEncoding.HtmlEncode) %></option>    
                    <option value="6"><%= LS.Tr.Do("This Month", LS.Tr.TranslationEncoding.HtmlEncode) %></option>    
                    <option value="7"><%= LS.Tr.Do("Last 30 Days", LS.Tr.TranslationEncoding.HtmlEncode) %></option>    
                    <option value="8"><%= LS.Tr.Do("This Year", LS.Tr.TranslationEncoding.HtmlEncode) %></option>    
                    <option value="9"><%= LS.Tr.Do("Last 12 Months", LS.Tr.TranslationEncoding.HtmlEncode) %></option>   
                    <option value="10"><%= LS.Tr.Do("Previous Year", LS.Tr.TranslationEncoding.HtmlEncode) %></option>   
                    <option value="11"><%= LS.Tr.Do("Last 5 years", LS.Tr.TranslationEncoding.HtmlEncode) %></option>     
                </select>
            </td>
        </tr>
        <tr>
            <td></td>
            <td colspan="2">
                <input type="radio" name="rangeType" id="customRange<%= TabControlID %>" value="custom" style="margin-left: 0px"/>
                <input class="txtstartdate" id="startdate<%= TabControlID %>" style="width:112px" name="startdate"/>-<input class="txtenddate" id="enddate<%= TabControlID %>" style="width:112px"  name="enddate"/>
            </td>
        </tr>
        <tr>
          <td><%= LS.Tr.Do("Height", LS.Tr.TranslationEncoding.HtmlEncode) %>:</td>
          <td><asp:TextBox ID="txtheight" runat="server" Width="100%" style="width:40px;" />&nbsp;(<%= LS.Tr.Do("auto/px", LS.Tr.TranslationEncoding.HtmlEncode) %>)</td>
        </tr>
        <tr><td></td><td><asp:Button ID="save" runat="server" CssClass="widgetssavebutton" /></td></tr>
      </table>
      </div>
      
  </form>

  <% if (!string.IsNullOrEmpty(Error)) { %>
  <span class="rred"><%= Error %></span>
  <% } else { %>
    <div id="timeChart<%= TabControlID %>" style="width:100%; height:<%= Height %>px; min-height: 200px;"> </div>   
  <% } %>
  </div>
