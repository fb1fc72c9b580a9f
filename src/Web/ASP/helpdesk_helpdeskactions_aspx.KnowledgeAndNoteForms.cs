/*
 * Builds three popup HtmlForms for the helpdesk actions page: one for picking a knowledge base
 * article, one for editing a note, and one for editing a ticket's client. Each build method
 * creates its form, stores it in the matching page field, sets post, multipart encoding and the
 * popup class, then registers a render delegate that writes the form's inner markup. The knowledge
 * form's render pass keeps only cached categories the user can access that contain articles. It
 * then writes one article list per kept category, with only the first list visible. The note form
 * writes the stored text and the request's id back into its fields.
 */
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using LS;
using LS.Controllers.Helpdesk;

namespace ASP
{
    public partial class helpdesk_helpdeskactions_aspx : global::helpdesk_HelpdeskActions, IHttpHandler
    {
        /// <summary>
        /// Storing the new form in selectknowledgefrm before returning lets other page code reach
        /// it through that field.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode]
        private HtmlForm __BuildControlselectknowledgefrm()
        {
            HtmlForm form = new HtmlForm();
            selectknowledgefrm = form;
            form.ID = "selectknowledgefrm";
            form.Method = "post";
            ((IAttributeAccessor)form).SetAttribute("class", "frmConfigPopup");
            form.Enctype = "multipart/form-data";
            ((IAttributeAccessor)form).SetAttribute("style", "width: 550px;");
            // The delegate supplies the form's whole inner markup from __Renderselectknowledgefrm.
            form.SetRenderMethodDelegate(new RenderMethod(__Renderselectknowledgefrm));
            return form;
        }

        /// <summary>
        /// Option values and the lists' data-catlistid attributes carry the same category keys,
        /// which ties each select option to one article list.
        /// </summary>
        private void __Renderselectknowledgefrm(HtmlTextWriter writer, Control parameterContainer)
        {
            writer.Write("\r\n<table>\r\n    ");

            // Collect all available categories
            List<int> availableCatIds = new List<int>();

            writer.Write("\r\n    <tr>\r\n        <td><label>");
            writer.Write(Tr.Do("Category", Tr.TranslationEncoding.Html, new object[0]));
            writer.Write(":</label></td>\r\n        <td>\r\n            <select id=\"selectkbcat\">\r\n                ");

            // Keep only the categories the user has access to and that contain articles
            var allCats = KBCategoryController.GetClonedCachedKbCategories();
            // Options are written in the dictionary's enumeration order, and availableCatIds
            // records keys in that same order, so the lists below follow the options.
            foreach (var cat in allCats)
            {
                if (cat.Value.UserAccess && cat.Value.ArticleCount > 0)
                {
                    availableCatIds.Add(cat.Key);
                    writer.Write("\r\n                    <option value=\"");
                    writer.Write(HttpUtility.HtmlEncode((object)cat.Key));
                    writer.Write("\">");
                    writer.Write(HttpUtility.HtmlEncode(cat.Value.Name));
                    writer.Write("</option>\r\n                ");
                }
            }

            writer.Write("\r\n\r\n            </select>\r\n        </td>\r\n    </tr>\r\n    <tr>\r\n        <td><label>");
            writer.Write(Tr.Do("Search", Tr.TranslationEncoding.Html, new object[0]));
            writer.Write(":</label></td>\r\n        <td><input id=\"kbfilter\" type=\"text\" style=\"width: 252px; margin-bottom: 7px; float: left;\" /></td>\r\n    </tr>\r\n</table>\r\n<br />\r\n<div style=\"max-height: 350px; overflow-x: hidden; overflow-y: auto;\" id=\"allcatslist\">\r\n    ");

            // Collect all articles
            var allArticles = KBArticleController.GetClonedCachedArticles();

            // If no category qualifies, the loop writes no list and the div stays empty;
            // availableCatIds[0] is only read inside the loop, so an empty list is never indexed.
            foreach (var catId in availableCatIds)
            {
                // Collect all the articles in the category
                var catArticles = allArticles.AsEnumerable().Where(row => row.Value.Category.KBCatergoryID == catId).ToDictionary(row => row.Key, row => row.Value);

                writer.Write("\r\n        <ul style=\"float: left; width: 90%; max-width: 500px; *width: 500px; ");
                // Only the first kept category's list stays visible; with kept ids [4, 7], the
                // list for 7 gets display: none.
                if (catId != availableCatIds[0])
                {
                    writer.Write("display: none;");
                }
                writer.Write("\" data-catlistid=\"");
                // catId is an int, so it is written without HTML encoding.
                writer.Write(catId);
                writer.Write("\">\r\n            ");

                foreach (var article in catArticles)
                {
                    writer.Write("\r\n                <li data-kbid=\"");
                    writer.Write(HttpUtility.HtmlEncode((object)article.Key));
                    writer.Write("\">");
                    writer.Write(HttpUtility.HtmlEncode(article.Value.Name));
                    writer.Write("</li>\r\n            ");
                }

                writer.Write("\r\n        </ul>\r\n    ");
            }

            // The hidden kbid starts at 0 and is posted with the form.
            writer.Write("\r\n</div>\r\n\r\n<input type=\"hidden\" name=\"kbid\" id=\"kbid\" value=\"0\" />\r\n");
        }

        [System.Diagnostics.DebuggerNonUserCode]
        private HtmlForm __BuildControleditnotefrm()
        {
            HtmlForm form = new HtmlForm();
            editnotefrm = form;
            form.ID = "editnotefrm";
            form.Method = "post";
            ((IAttributeAccessor)form).SetAttribute("class", "frmConfigPopup");
            form.Enctype = "multipart/form-data";
            form.SetRenderMethodDelegate(new RenderMethod(__Rendereditnotefrm));
            return form;
        }

        /// <summary>
        /// The textarea is prefilled with HTML-encoded strdata, and the request's id is echoed into
        /// a hidden field so the post carries it back.
        /// </summary>
        private void __Rendereditnotefrm(HtmlTextWriter writer, Control parameterContainer)
        {
            writer.Write("\r\n<table>\r\n    <tr>\r\n        <td valign=\"top\">\r\n            <label for=\"text\">\r\n                ");
            writer.Write(Tr.Do("Text", Tr.TranslationEncoding.Html, new object[0]));
            writer.Write(":</label>\r\n        </td>\r\n        <td>\r\n            <textarea id=\"text\" name=\"text\" cols=\"110\" rows=\"10\">");
            writer.Write(HttpUtility.HtmlEncode(strdata));
            writer.Write("</textarea>\r\n        </td>\r\n    </tr>\r\n</table>\r\n<input type=\"hidden\" id=\"id\" name=\"id\" value=\"");
            writer.Write(HttpUtility.HtmlEncode(Request["id"]));
            writer.Write("\" />\r\n");
        }

        /// <summary>
        /// Same build pattern as the other forms, but without the fixed width style.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode]
        private HtmlForm __BuildControlfrmedittickclient()
        {
            HtmlForm form = new HtmlForm();
            frmedittickclient = form;
            form.ID = "frmedittickclient";
            form.Method = "post";
            form.Enctype = "multipart/form-data";
            ((IAttributeAccessor)form).SetAttribute("class", "frmConfigPopup");
            form.SetRenderMethodDelegate(new RenderMethod(__Renderfrmedittickclient));
            return form;
        }
    }
}
