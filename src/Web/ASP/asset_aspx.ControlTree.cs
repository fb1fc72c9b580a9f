using System;
using System.Data;
using System.Web;
using System.Web.UI;

namespace ASP
{
    /// <summary>
    /// The rest of the compiled ~/asset.aspx (asset_aspx.cs holds the head
    /// content): the control tree and the detail content. The tree's copy of the page's detail
    /// markup is lost; the detail lists the asset's fields the asset master loaded (DsAsset), one
    /// row per field that has a value.
    /// </summary>
    public partial class asset_aspx
    {
        private void @__RenderContent2(HtmlTextWriter @__w, Control parameterContainer)
        {
            DataTable asset = ((global::assetmaster)Master).DsAsset;
            @__w.Write("\r\n<table width=\"100%\" border=\"0\" cellpadding=\"2\" cellspacing=\"0\">\r\n");
            if (asset != null && asset.Rows.Count > 0)
            {
                int count = 1;
                foreach (DataColumn column in asset.Columns)
                {
                    object value = asset.Rows[0][column];
                    if (value == DBNull.Value || value.ToString() == "")
                    {
                        continue;
                    }
                    @__w.Write("<tr" + (count % 2 == 0 ? " class=\"ne\"" : "") + ">\r\n<td align=\"right\" valign=\"top\" class=\"stippel\" style=\"white-space: nowrap\"><b>");
                    @__w.Write(HttpUtility.HtmlEncode(LS.Strings.CamelCaseSplit(column.ColumnName)));
                    @__w.Write(":&nbsp;</b></td>\r\n<td valign=\"top\" class=\"stippel\" width=\"100%\">");
                    @__w.Write(HttpUtility.HtmlEncode(value is DateTime ? ((DateTime)value).ToString(LS.User.Current().DateTimeFormat) : value.ToString()));
                    @__w.Write("</td>\r\n</tr>\r\n");
                    count++;
                }
            }
            @__w.Write("</table>\r\n");
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlTree(asset_aspx @__ctrl)
        {
            @__ctrl.MasterPageFile = "~/asset.master";
            this.InitializeCulture();
            this.AddContentTemplate("assethead", new CompiledTemplateBuilder(new BuildTemplateMethod(this.@__BuildControlContent1)));
            this.AddContentTemplate("assetdetail", new CompiledTemplateBuilder(new BuildTemplateMethod(this.@__BuildControlContent2)));
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void FrameworkInitialize()
        {
            base.FrameworkInitialize();
            this.@__BuildControlTree(this);
            this.AddWrappedFileDependencies(global::ASP.asset_aspx.@__fileDependencies);
            this.Request.ValidateInput();
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override int GetTypeHashCode()
        {
            return 1234567890;
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override void ProcessRequest(HttpContext context)
        {
            base.ProcessRequest(context);
        }
    }
}
