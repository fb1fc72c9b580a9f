using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

using LS.Enums;
public class widgets_eventsummary : Controls_eventsummary
{
    protected override void FrameworkInitialize()
    {
        base.FrameworkInitialize();
        ResponseEncoding = "utf-8";
        EnableViewState = false;
        EnableEventValidation = false;
        InitializeCulture();

        WidgetForm = new HtmlForm();
        WidgetForm.ID = "WidgetForm";
        WidgetForm.Target = "frmwidget";

        txtdomain = new TextBox();
        txtdomain.ApplyStyleSheetSkin(this);
        txtdomain.ID = "txtdomain";
        txtdomain.Width = Unit.Pixel(160);

        domainrole = new DropDownList();
        domainrole.ApplyStyleSheetSkin(this);
        domainrole.Attributes["title"] = "Domainrole";
        domainrole.ID = "domainrole";
        domainrole.Width = Unit.Pixel(160);

        days = new TextBox();
        days.ApplyStyleSheetSkin(this);
        days.Width = Unit.Pixel(40);
        days.ID = "days";
        days.CssClass = "digits required";

        save = new Button();
        save.ApplyStyleSheetSkin(this);
        save.CssClass = "widgetssavebutton";
        save.ID = "save";

        WidgetForm.Controls.Add(new LiteralControl("\r\n\r\n    <div class=\"editpanel\" style=\"display: none\">\r\n        \r\n        <table width=\"100%\" cellpadding=\"2\">\r\n            <tr>\r\n                <td>Domain: </td>\r\n                <td>"));
        WidgetForm.Controls.Add(txtdomain);
        WidgetForm.Controls.Add(new LiteralControl("</td>\r\n            </tr>\r\n            <tr>\r\n                <td width=\"80\">Domain role: </td>\r\n              <td>"));
        WidgetForm.Controls.Add(domainrole);
        WidgetForm.Controls.Add(new LiteralControl("</td>\r\n         </tr>\r\n            <tr>\r\n                <td>Last X days: </td>\r\n                <td>"));
        WidgetForm.Controls.Add(days);
        WidgetForm.Controls.Add(new LiteralControl("</td>\r\n            </tr>\r\n            <tr>\r\n              <td>&nbsp;</td>\r\n              <td>"));
        WidgetForm.Controls.Add(save);
        WidgetForm.Controls.Add(new LiteralControl("</td>\r\n            </tr>\r\n        </table>\r\n       <div class='verror' style='float:left;width: 100%'></div>\r\n    </div>\r\n\r\n    "));

        Controls.Add(WidgetForm);
    }

    protected override void Render(HtmlTextWriter writer)
    {
        Response.CacheControl = "no-cache";
        Response.AddHeader("Pragma", "no-cache");
        Response.Expires = -1;

        base.Render(writer);

            Response.Write(@"  
    <script type=""text/javascript"">
        $('#WTitle");
            Response.Write(TabControlID);
            Response.Write(@"', window.top.document).text("" Event Summary "+Server.HtmlEncode(LS.Strings.Trim(displaydomainrole + " " + domain) + " ("+dayss+ " days)")+@""");
    </script>
");

        if (result.Rows.Count != 0)
        {
            Response.Write(@"
    
      <script type=""text/javascript"">

          $(document).ready(function() {
  

        

          $.jqplot.config.defaultColors.unshift(""#8baad1"");
          $.jqplot.config.defaultColors.unshift(""#f38533"");
          $.jqplot.config.defaultColors.unshift(""#0099b2"");
          $.jqplot.config.defaultColors.unshift(""#795892"");
          $.jqplot.config.defaultColors.unshift(""#795892"");
          $.jqplot.config.defaultColors.unshift(""#8cbb4e"");
          $.jqplot.config.defaultColors.unshift(""#c44440"");
          $.jqplot.config.defaultColors.unshift(""#1d72aa"");
      

          var data = [
              ");
              int _counter = 0;
              int _count = result.Rows.Count;
              foreach (DataRow _data in result.Rows)
              {

                  Response.Write(@"
            [""" + HttpUtility.HtmlEncode(_data["Sourcename"]) + @""", " + HttpUtility.HtmlEncode(_data["Total"]) + @"]");
                  if(++_counter < _count)
                  {Response.Write(",");}
              }
              Response.Write(@"
            ];




            var plot"+TabControlID+@" = jQuery.jqplot('echart"+TabControlID+@"', [data],
                {
                    gridPadding: {top:0, right:5, bottom:0, left:-15} ,
                    grid:{  borderWidth: 0,
                        drawBorder: false,shadow:false,background:""#FFFFFF""
      
                    },
                    seriesDefaults: {
         
                        renderer: jQuery.jqplot.PieRenderer,
                        rendererOptions: {

                            showDataLabels: true,
                            diameter: '100%',
                            shadow:false
                        }
                    },
                    legend: { show: false },
                    animate: !$.jqplot.use_excanvas,
                    highlighter: {
                        show: true,
                        sizeAdjust: 7.5,
                        tooltipAxes: 'both',
                        tooltipSeparator: ', ' ,
                        tooltipOffset:2,
                        tooltipLocation: ""ne"",
                        bringSeriesToFront: false
                    },
                    cursor: {
                        show: false
                    }
                }
            );
        
            $(""#echart" + TabControlID + @""").on(""mousemove"", function(event) {
                window.mousex = event.clientX - $(this).offset().left+10 + $(window).scrollLeft();;
                window.mousey = event.clientY - $(this).offset().top-20+ $(window).scrollTop();
            });


     
            $(""#echart" + TabControlID + @""").closest('.drbox').resize(function(event) {
         
                plot" + TabControlID + @".replot( { resetAxes: true } );
            });
    //LEGEND COLORS
            var series = plot"+TabControlID+@".series;
            $(""#eventsummary"+TabControlID+@" table tr"").each(function(t, object) {

                $(""td:first div"",object).css(""background-color"", series[0].seriesColors[t]);
     
            });
       });
      </script>
 
    <style type=""text/css"">
        
        .legend {
            width: 10px;
            height: 10px;
            border: 1px solid black;
            
        }
        #eventsummary"+TabControlID+@" table
        {
            margin: 0 auto;
            
        }
         #eventsummary"+TabControlID+@" table tr td
        {
             padding: 2px;
             text-align: left;
        }
        #eventsummary"+TabControlID+@" {
            text-align: center;
        }
        
        
    </style>

    <div id=""echart"+TabControlID+ @""" style=""width: 100%; float: left; min-width: 260px;min-height: 200px;""></div>
        <div id=""eventsummary"+TabControlID+@""" style="" float: left; width: 100%;"">
        <table cellspacing=""0"" cellpadding=""0"" border=""0"" >
           <tbody>
           "); foreach (DataRow _dr in result.Rows)
                  {Response.Write(@"
       
            <tr>
                <td><div class=""legend""></div></td>
                <td width=""6""><img src=""images/" + HttpUtility.HtmlEncode(LS.General.getEventIcon(_dr["Eventtype"])) + @""" /></td>
                <td>
				"); switch (thedomainrole)
                  {
                      case 2:
                          Response.Write(@"<a style=""text-overflow: ellipsis; overflow: hidden; white-space: normal;"" href=""" + LS.General.PathPrefix() + @"Report/report.aspx?det=Web50geteventsummaryServ&title=Event Summary&@lastdays=" + dayss + @"&@sourcenameid=" + HttpUtility.HtmlEncode(_dr["SourcenameID"]) + @""">" + HttpUtility.HtmlEncode(_dr["Sourcename"]) + @"</a>");
                          break;
                      case 3:
                          Response.Write(@"<a style=""text-overflow: ellipsis; overflow: hidden; white-space: normal;"" href=""" + LS.General.PathPrefix() + @"Report/report.aspx?det=Web50geteventsummaryWork&title=Event Summary&@lastdays=" + dayss + @"&@sourcenameid=" + HttpUtility.HtmlEncode(_dr["SourcenameID"]) + @""">" + HttpUtility.HtmlEncode(_dr["Sourcename"]) + @"</a>");
                          break;
                          case 0:
                  Response.Write(@"<a style=""text-overflow: ellipsis; overflow: hidden; white-space: normal;"" href=""" + LS.General.PathPrefix() + @"Report/report.aspx?det=Web50geteventsummaryAll&title=Event Summary&@lastdays=" + dayss + @"&@sourcenameid=" + HttpUtility.HtmlEncode(_dr["SourcenameID"]) + @""">" + HttpUtility.HtmlEncode(_dr["Sourcename"]) + @"</a>");
                       break;
                  }Response.Write(@"
                  </td>
                  <td align=""right"" style=""text-align:right"">" + HttpUtility.HtmlEncode(_dr["Total"])+ @"</td>
                </tr>
           "); }Response.Write(@"              
              </tbody></table>  
    </div>


"); }
        else if (this.State == null)
        {
           
            Response.Write(@"
  <div class=""Widget_noresults"">
        <p></p>
    </div>

");

        }           
                else
        {

            Response.Write(@"
    <div class=""Widget_noresults"">
        <p>No events found!!!</p>
    </div>
");
        }
    }
}
