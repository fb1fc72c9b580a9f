/*
 * Renders the news widget as one form whose markup comes from RenderWidgetForm rather than from
 * child controls. The form is created in FrameworkInitialize, before the base class's Page_Load
 * sets its action and fetches the feed. Render then sets cache headers, checks website access and
 * renders only that form. RenderWidgetForm writes fixed HTML, CSS and the start of a script, then
 * branches on the base class's Exception and items fields: an error message, or a client-side loop
 * that turns the feed JSON into table rows.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;

namespace ASP
{
    public class widgets_ralvorixnews_aspx : global::Controls_ralvorixnews
    {
        protected override void FrameworkInitialize()
        {
            base.FrameworkInitialize();
            ResponseEncoding = "utf-8";
            EnableViewState = false;
            EnableEventValidation = false;

            // WidgetForm is declared in the base class and its Page_Load sets WidgetForm.Action,
            // so the form has to exist by then or that line would dereference null.
            WidgetForm = new HtmlForm();
            WidgetForm.ID = "WidgetForm";
            // Posts from this form go to a window or frame named frmwidget instead of replacing
            // the page.
            WidgetForm.Target = "frmwidget";
            // With a render delegate the form writes whatever RenderWidgetForm produces, so all of
            // the widget's markup is built there.
            WidgetForm.SetRenderMethodDelegate(RenderWidgetForm);
            Controls.Add(WidgetForm);

            // Turns on ASP.NET request validation for the form, query string and cookie
            // collections, which is checked when those collections are read.
            Request.ValidateInput();
        }

        protected override void Render(HtmlTextWriter writer)
        {
            Response.CacheControl = "no-cache";
            Response.AddHeader("Pragma", "no-cache");
            Response.Expires = 3600;

            // Access is checked again at render time; the base Page_Load also calls this check
            // before the feed is fetched.
            LS.General.CheckWebsiteAccess();

            // Only the form is rendered, so any other controls in the collection produce no
            // output.
            WidgetForm.RenderControl(writer);
            writer.Write("\r\n");
        }

        private void RenderWidgetForm(HtmlTextWriter writer, Control container)
        {
            // TabControlID is appended to the RSSfeed id so several widget instances on one page
            // get distinct ids. Link titles are translated and attribute-encoded. The script tag
            // opened here stays open and is closed after the branch below, whichever branch runs.
            writer.Write(@"
    <div id=""dragbox-content"">
        <div id=""RSSfeed" + TabControlID + @"""></div>
        <table border=""0"" cellspacing=""2"" cellpadding=""4"">
              <tr>    <td width=""4"">&nbsp;</td>
                <td><a href=""http://www.ralvorix.com"" target=""_blank"" title=""" + LS.Tr.Do("Ralvorix Homepage", LS.Tr.TranslationEncoding.HtmlAttributeEncode) + @"""><img src=""" + LS.General.PathPrefix() + @"images/homepage.gif"" width=""16"" height=""16"" border=""0"" /></a></td>
                <td><a href=""http://www.ralvorix.com/download.aspx"" target=""_blank"" title=""" + LS.Tr.Do("Ralvorix Download", LS.Tr.TranslationEncoding.HtmlAttributeEncode) + @"""><img src=""" + LS.General.PathPrefix() + @"images/Download-icon.png"" width=""16"" height=""16"" border=""0"" /></a></td>
                <td><a href=""http://www.facebook.com/ralvorix.network.inventory"" target=""_blank"" title=""" + LS.Tr.Do("Visit Ralvorix on Facebook", LS.Tr.TranslationEncoding.HtmlAttributeEncode) + @"""><img src=""" + LS.General.PathPrefix() + @"images/facebook.png"" width=""16"" height=""16"" border=""0"" /></a></td>
                <td><a href=""https://twitter.com/Ralvorix"" target=""_blank"" title=""" + LS.Tr.Do("Follow Ralvorix on Twitter", LS.Tr.TranslationEncoding.HtmlAttributeEncode) + @"""><img src=""" + LS.General.PathPrefix() + @"images/twitter.png"" width=""16"" height=""16"" border=""0"" /></a></td>
              </tr>
        </table>
    </div>

    <style type=""text/css"">
        .secrsstable td{  
            overflow: hidden;
            padding: 2px 2px;
            text-overflow: ellipsis;
        }

        .secrsstable{
            table-layout:fixed;
            border-collapse: collapse;
        }

        .secrsstable>table{
            table-layout:fixed;
        }
        
        .secfeeddate {
            color: grey;
            font-size: 10px;
            float: right;
        }  
        
        .tableSetup {
            border: 0;
            width:100%;
            white-space: nowrap;
            display: block;
        }
    </style>

  <script type=""text/javascript"">

      var content = document.getElementById('dragbox-content');

      var itemsContainer = document.createElement('DIV');

      var table = document.createElement('table');
      $(table).addClass('secrsstable tableSetup');
      $(table).css({
          'cellspacing': '0',
          'cellpadding': '1',
      });

      ");

            // Exception is set by the base class's ShowWidget when fetching or parsing the feed
            // throws; items is then left unset. The message is HTML-encoded and put inside a
            // single-quoted JavaScript string passed to jQuery's append.
            if (Exception != null)
            {
                writer.Write(@"
        $(""#RSSfeed" + TabControlID + @""").append('<span style=""color:Red;"">" + LS.Tr.Do(Exception.Message, LS.Tr.TranslationEncoding.HtmlEncode) + @" <br/><br/>The error may be caused by one of the following:<br/>- No Internet access.<br/>- Internet access through a proxy server.<br/>- TLS 1.1 not enabled.</span>');
      ");
            }
            else
            {
                // The feed JSON is run through JavaScriptStringEncode so it can sit inside a
                // double-quoted JavaScript literal and then be parsed. Each item becomes a row
                // with an icon cell and a cell holding the link, a line break and the publish
                // date. The title is set as text, but the date is set as HTML. The table is
                // attached only after the loop, so an empty Items array adds an empty table.
                writer.Write(@"

          var feed = JSON.parse(""" + HttpUtility.JavaScriptStringEncode(items) + @""");

          for (var i = 0, t = feed.Items.length; i < t; ++i) {

              var item = feed.Items[i];
              divv = document.createElement(""div"");
              divv.textContent = item.Description;

              var tableRow = document.createElement('tr');
              $(tableRow).addClass('stippel');

              var tableDataIcon = document.createElement('td');
              $(tableDataIcon).css({
                  'width': '10px',
                  'vertical-align': 'top'
              });

              var iconSource = '" + LS.General.PathPrefix() + @"images/lsicon10.jpg';
              var dataImage = document.createElement('img');
              $(dataImage).attr('src', iconSource);
              $(dataImage).css({
                  'width': '10px',
                  'height': '10px',
                  'vspace': '4px'
              });

              var tableDataHyperlink = document.createElement('td');

              var hyperlink = document.createElement('a');
              $(hyperlink).attr('href', item.Url);
              $(hyperlink).text(item.Title);

              var span = document.createElement('span');
              $(span).addClass('sm1');
              $(span).html(item.PublishDate);

              var breakHtml = document.createElement('br');

              tableDataIcon.appendChild(dataImage);

              tableDataHyperlink.appendChild(hyperlink);
              tableDataHyperlink.appendChild(breakHtml);
              tableDataHyperlink.appendChild(span);

              tableRow.appendChild(tableDataIcon);
              tableRow.appendChild(tableDataHyperlink);

              table.appendChild(tableRow);

          }
          content.appendChild(table);
      ");
            }

            // Closes the script opened in the first write; both branches depend on it.
            writer.Write("\r\n\r\n\r\n  </script>  \r\n");
        }
    }
}
