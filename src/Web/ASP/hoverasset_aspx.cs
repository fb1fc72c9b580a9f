/*
 * Writes the HTML fragment for a small info panel (the div with id hvr) about one asset, user,
 * contact, ticket, calendar event or step text, and picks the layout from the hover type the base
 * class holds. The constructor records the page path and, once per application domain, the files
 * the page depends on. FrameworkInitialize builds a control tree of two relation rows and installs
 * __Render__control1 as the page's render method. Because that delegate replaces automatic child
 * rendering, the relation rows appear only where __Render__control1 renders them by index: asset
 * relations inside the asset card, user relations inside the user card. The data comes from
 * base-class members such as ItemData, ev, MenuItems and the relation collections, which the
 * render code only reads.
 */
namespace ASP
{
    using ASP;
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Diagnostics;
    using System.IO;
    using System.Linq;
    using System.Runtime.CompilerServices;
    using System.Text.RegularExpressions;
    using System.Web;
    using System.Web.Profile;
    using System.Web.Security;
    using System.Web.SessionState;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;

    /// <summary>
    /// Page class that is also the HTTP handler for the hover markup. It adds the control tree and
    /// the render logic on top of hoverasset. It reads data members of that base class but assigns
    /// only assetrelationsdiv and userrelationsdiv.
    /// </summary>
    public class hoverasset_aspx : hoverasset, IHttpHandler
    {
        /// <summary>
        /// Static, so it is shared by every instance in the application domain. Only the first
        /// constructor call builds the dependency list; later instances skip that work.
        /// </summary>
        private static bool __initialized;
        /// <summary>
        /// Holds the wrapped dependency object for the page markup and its code file.
        /// FrameworkInitialize adds it to every request's page, so it must be filled before the
        /// first request renders, and the constructor fills it.
        /// </summary>
        private static object __fileDependencies;

        [DebuggerNonUserCode]
        public hoverasset_aspx()
        {
            // The app-relative path names this page to the framework. It is set on every instance,
            // unlike the static dependency list below.
            base.AppRelativeVirtualPath = "~/hoverasset.aspx";
            // Only the first instance enters this block. The flag is assigned last, after the
            // dependency object has been stored.
            if (!__initialized)
            {
                // Both the markup path and the code-behind path are passed, so the resulting
                // dependency object covers both files.
                string[] virtualPaths = new string[] { "~/hoverasset.aspx", "~/hoverasset.aspx.cs" };
                __fileDependencies = base.GetWrappedFileDependencies(virtualPaths);
                __initialized = true;
            }
        }

        /// <summary>
        /// Builds the left label cell of the asset relations row: a 74-pixel cell, aligned right
        /// and top, with a bold "Relations:" caption. It holds no per-request data, so it is the
        /// same for every asset.
        /// </summary>
        [DebuggerNonUserCode]
        private HtmlTableCell __BuildControl__control3()
        {
            HtmlTableCell child = new HtmlTableCell("td") {
                Width = "74",
                Align = "right",
                VAlign = "top"
            };
            // The caption is a literal control with the trailing &nbsp; as part of its text, so
            // the label keeps a gap before the data cell.
            child.Controls.Add(new LiteralControl("<strong>Relations:</strong>&nbsp;"));
            return child;
        }

        /// <summary>
        /// Builds the right cell of the asset relations row as an empty td. Its content comes only
        /// from __Render__control4, so the relation data is read when the cell renders, not when
        /// the tree is built.
        /// </summary>
        [DebuggerNonUserCode]
        private HtmlTableCell __BuildControl__control4()
        {
            HtmlTableCell child = new HtmlTableCell("td");
            // Once this delegate is installed, the framework calls __Render__control4 instead of
            // rendering child controls. The cell has no children, so everything inside it comes
            // from that method.
            child.SetRenderMethodDelegate(new RenderMethod(__Render__control4));
            return child;
        }

        /// <summary>
        /// Writes a scrollable table with one tr for each row of dsAssetRelations. Each row takes
        /// one of five layouts. A non-user row links to another asset. A user row links to an OU
        /// report, a group report or a local user page, or else shows a user link or the "Built-in
        /// Admin" label. With no rows, only the empty div and table are written.
        /// </summary>
        private void __Render__control4(HtmlTextWriter __w, Control parameterContainer)
        {
            // Assigned only in the local-user case, where it holds the domain and the name joined
            // by a backslash.
            string userName;
            // The div caps the list at 83 pixels and scrolls vertically while hiding horizontal
            // overflow, so a long relation list does not stretch the panel.
            __w.Write("\r\n                <div style=\"max-height: 83px; *height: 40px; overflow-y: auto; overflow-x: hidden;\">\r\n                    <table>\r\n                        ");
            foreach (DataRow row in this.dsAssetRelations.Rows)
            {
                // The row tooltip carries the relation comment. It is HTML-encoded because it sits
                // inside a quoted attribute.
                __w.Write("\r\n                            <tr title=\"");
                // HtmlEncode receives the raw cell object here. It encodes the object's string
                // form, so DBNull yields an empty tooltip.
                __w.Write(HttpUtility.HtmlEncode(row["Comments"]));
                __w.Write("\" ");
                // Greyed is compared as text, so only a value whose string form is exactly "1"
                // greys the row. DBNull converts to an empty string and leaves the row normal.
                if (row["Greyed"].ToString() == "1")
                {
                    __w.Write("class=\"greyRelation\"");
                }
                __w.Write(">\r\n                                <td><img alt=\"\" src=\"");
                // Every site-relative link and image in this class starts with
                // LS.General.PathPrefix(). Changing how that prefix is produced moves all of them
                // together.
                __w.Write(LS.General.PathPrefix());
                __w.Write("images/");
                // The first icon comes from the iconType column and goes through Server.UrlEncode
                // because it becomes part of the src path.
                __w.Write(base.Server.UrlEncode(row["iconType"].ToString()));
                __w.Write("\" align=\"absbottom\" width=\"16\" height=\"16\"/></td>\r\n                                <td style=\"white-space: nowrap;\">");
                // The relation type text stays on one line (the cell has white-space: nowrap), so
                // a long type name widens the table instead of wrapping.
                __w.Write(HttpUtility.HtmlEncode(row["Type"]));
                __w.Write("</td>\r\n                                \r\n                                ");
                // Rows whose isuser text is "1" take one of four user layouts. The branches are
                // tried in order, so a row with both Ou and AdObjectId set shows only the OU link.
                if (row["isuser"].ToString() == "1")
                {
                    // DBNull converts to an empty string, so IsNullOrEmpty on the ToString result
                    // treats a missing Ou the same as an empty one.
                    if (!string.IsNullOrEmpty(row["Ou"].ToString()))
                    {
                        __w.Write("\r\n                                        <td>\r\n                                            <img width=\"16\" height=\"16\" valign=\"top\" style=\"margin-top: 2px\" src=\"");
                        __w.Write(LS.General.PathPrefix());
                        // The OU link opens the web50findusersbyOU report. The OU goes in
                        // URL-encoded as both the title and the @OU value, and it is HTML-encoded
                        // for the tooltip and the visible text.
                        __w.Write("images/ou.gif\" />\r\n                                        </td>\r\n                                        <td>\r\n                                            <div class=\"relationSelectionLink\">\r\n                                                <a href=\"");
                        __w.Write(LS.General.PathPrefix());
                        __w.Write("Report/report.aspx?det=web50findusersbyOU&title=");
                        __w.Write(HttpUtility.UrlEncode(row["Ou"].ToString()));
                        __w.Write("&@OU=");
                        __w.Write(HttpUtility.UrlEncode(row["Ou"].ToString()));
                        __w.Write("\" title=\"");
                        __w.Write(HttpUtility.HtmlEncode(row["Ou"].ToString()));
                        __w.Write("\">");
                        __w.Write(HttpUtility.HtmlEncode(row["Ou"].ToString()));
                        __w.Write("</a>\r\n                                            </div>\r\n                                        </td>\r\n                                    ");
                    }
                    else if (!string.IsNullOrEmpty(row["AdObjectId"].ToString()))
                    {
                        // Reached only when Ou is empty and AdObjectId is set. The link opens the
                        // web50usersbyadgroup report, with the group name as the title and
                        // AdObjectId as @id.
                        __w.Write("\r\n                                        <td>\r\n                                            <img width=\"16\" height=\"16\" valign=\"top\" style=\"margin-top: 2px\" src=\"");
                        __w.Write(LS.General.PathPrefix());
                        __w.Write("images/user2.png\" />\r\n                                        </td>\r\n                                        <td>\r\n                                            <div class=\"relationSelectionLink\">\r\n                                                <a href=\"");
                        __w.Write(LS.General.PathPrefix());
                        __w.Write("Report/report.aspx?det=web50usersbyadgroup&title=");
                        __w.Write(HttpUtility.UrlEncode(row["AdGroupName"].ToString()));
                        __w.Write("&@id=");
                        __w.Write(HttpUtility.HtmlEncode(row["AdObjectId"]));
                        __w.Write("\" title=\"");
                        // The group name serves as the tooltip and the link text. The id is never
                        // shown, only passed to the report.
                        __w.Write(HttpUtility.HtmlEncode(row["AdGroupName"]));
                        __w.Write("\">");
                        __w.Write(HttpUtility.HtmlEncode(row["AdGroupName"]));
                        __w.Write("</a>\r\n                                            </div>\r\n                                        </td>\r\n                                    ");
                    }
                    else if (row["IsLocalUser"].ToString() == "1")
                    {
                        // Reached when the row has neither Ou nor AdObjectId and IsLocalUser is
                        // "1". It uses the single-user icon and links to the user page.
                        __w.Write("\r\n                                        <td>\r\n                                            <img width=\"16\" height=\"16\" valign=\"top\" style=\"margin-top: 2px\" src=\"");
                        __w.Write(LS.General.PathPrefix());
                        __w.Write("images/user.png\" />\r\n                                        </td>\r\n                                        <td>\r\n                                            <div class=\"relationSelectionLink\">\r\n                                                ");
                        // Concatenating DataRow values with a string calls ToString on each part,
                        // so DBNull parts become empty. A row with only uname "bob" gives "\bob".
                        userName = row["udom"] + @"\" + row["uname"];
                        __w.Write("\r\n                                                <a style=\"color: #0084B4;\" href=\"");
                        __w.Write(LS.General.PathPrefix());
                        __w.Write("user.aspx?username=");
                        // The user page link takes uname and udom as separate query values, joined
                        // by an encoded ampersand.
                        __w.Write(HttpUtility.HtmlEncode(row["uname"]));
                        __w.Write("&amp;userdomain=");
                        __w.Write(HttpUtility.HtmlEncode(row["udom"]));
                        __w.Write("\">");
                        // Names longer than 22 characters (0x16) are cut to their first 20
                        // characters plus "...". A 25-character name becomes 23 characters, while
                        // a 21- or 22-character name is shown whole.
                        __w.Write(HttpUtility.HtmlEncode((userName.Length > 0x16) ? (userName.Substring(0, 20) + "...") : userName));
                        __w.Write("</a>\r\n                                            </div>\r\n                                        </td>\r\n                                    ");
                    }
                    else
                    {
                        // Fallback user layout: a users.png icon, then either a link to the user
                        // page or the Built-in Admin label.
                        __w.Write("\r\n                                        <td><img alt=\"\" src=\"");
                        __w.Write(LS.General.PathPrefix());
                        __w.Write("images/users.png\" align=\"absbottom\" width=\"16\" height=\"16\"/></td>\r\n                                        <td>\r\n                                            ");
                        // Only the exact pair ".." and "Unauthenticated" counts as the built-in
                        // account. The test is false only when both parts match, so domain ".."
                        // with any other name still gets a link.
                        if ((row["udom"].ToString() != "..") || (row["uname"].ToString() != "Unauthenticated"))
                        {
                            __w.Write("\r\n                                                <a title=\"");
                            // The tooltip and the link text use the assetname column, while the
                            // query values come from uname and udom.
                            __w.Write(HttpUtility.HtmlEncode(row["assetname"]));
                            __w.Write("\" style=\"color: #0084B4;\" href=\"");
                            __w.Write(LS.General.PathPrefix());
                            __w.Write("user.aspx?username=");
                            // Here the query values go through Server.UrlEncode, so names with
                            // spaces or ampersands keep the URL intact.
                            __w.Write(base.Server.UrlEncode(row["uname"].ToString()));
                            __w.Write("&amp;userdomain=");
                            __w.Write(base.Server.UrlEncode(row["udom"].ToString()));
                            __w.Write("\">");
                            __w.Write(HttpUtility.HtmlEncode(row["assetname"].ToString()));
                            __w.Write("</a>\r\n                                            ");
                        }
                        else
                        {
                            __w.Write("\r\n                                                <span>Built-in Admin</span>\r\n                                            ");
                        }
                        __w.Write("\r\n                                        </td>\r\n                                    ");
                    }
                }
                else
                {
                    // Non-user relations use the icon column, not iconType as in the first cell,
                    // so the second image shows the related asset's own icon.
                    __w.Write("\r\n                                    <td><img alt=\"\" src=\"");
                    __w.Write(LS.General.PathPrefix());
                    __w.Write("images/");
                    __w.Write(HttpUtility.HtmlEncode(row["icon"]));
                    __w.Write("\" align=\"absbottom\" width=\"16\" height=\"16\"/></td>\r\n                                    <td>\r\n                                        <a title=\"");
                    __w.Write(HttpUtility.HtmlEncode(row["assetname"]));
                    __w.Write("\" href=\"");
                    __w.Write(LS.General.PathPrefix());
                    __w.Write("asset.aspx?assetid=");
                    // The asset link points to asset.aspx with otherassetid, which is the id of
                    // the related asset, not of the asset being hovered.
                    __w.Write(HttpUtility.HtmlEncode(row["otherassetid"]));
                    __w.Write("\">");
                    __w.Write(HttpUtility.HtmlEncode(row["assetname"]));
                    __w.Write("</a>\r\n                                    </td>\r\n                                ");
                }
                __w.Write("\r\n                            </tr>\r\n                        ");
            }
            __w.Write("\r\n                    </table>\r\n                </div>\r\n            ");
        }

        /// <summary>
        /// Fills the cell collection of the asset relations row in display order, label cell first
        /// and data cell second. Swapping the two Add calls would swap the columns.
        /// </summary>
        [DebuggerNonUserCode]
        private void __BuildControl__control2(HtmlTableCellCollection __ctrl)
        {
            HtmlTableCell child = this.__BuildControl__control3();
            __ctrl.Add(child);
            HtmlTableCell cell2 = this.__BuildControl__control4();
            __ctrl.Add(cell2);
        }

        /// <summary>
        /// Creates the asset relations row and stores it in the assetrelationsdiv field. Its ID
        /// makes it addressable as assetrelationsdiv in the page's control tree.
        /// </summary>
        [DebuggerNonUserCode]
        private HtmlTableRow __BuildControlassetrelationsdiv()
        {
            HtmlTableRow row = new HtmlTableRow();
            this.assetrelationsdiv = row;
            row.ID = "assetrelationsdiv";
            // The cells are added through the row's Cells collection, which accepts only
            // HtmlTableCell items, so both builders return cells rather than generic controls.
            this.__BuildControl__control2(row.Cells);
            return row;
        }

        /// <summary>
        /// Label cell of the user relations row. It matches __BuildControl__control3, so both
        /// relation rows line up under the same 74-pixel label column.
        /// </summary>
        [DebuggerNonUserCode]
        private HtmlTableCell __BuildControl__control6()
        {
            HtmlTableCell child = new HtmlTableCell("td") {
                Width = "74",
                Align = "right",
                VAlign = "top"
            };
            child.Controls.Add(new LiteralControl("<strong>Relations:</strong>&nbsp;"));
            return child;
        }

        /// <summary>
        /// Data cell of the user relations row. Its content comes only from __Render__control7
        /// through the render delegate.
        /// </summary>
        [DebuggerNonUserCode]
        private HtmlTableCell __BuildControl__control7()
        {
            HtmlTableCell child = new HtmlTableCell("td");
            child.SetRenderMethodDelegate(new RenderMethod(__Render__control7));
            return child;
        }

        /// <summary>
        /// Writes one tr for each item of AssetUserRelations, using the typed model instead of
        /// DataRow columns. Every relation gets the same four cells: relation type icon, relation
        /// type name, the related asset's type icon, and a link to that asset. There is no per-row
        /// branching as in __Render__control4.
        /// </summary>
        private void __Render__control7(HtmlTextWriter __w, Control parameterContainer)
        {
            // The height cap here is 80 pixels, 3 pixels less than the asset relations list.
            __w.Write("\r\n                    <div style=\"max-height: 80px; *height: 40px; overflow-y: auto; overflow-x: hidden;\">\r\n                        <table>\r\n                            ");
            foreach (LS.Models.AssetUserRelation relation in this.AssetUserRelations)
            {
                __w.Write("\r\n                                <tr title=\"");
                // The relation comment becomes the row tooltip, HTML-encoded for the quoted
                // attribute.
                __w.Write(HttpUtility.HtmlEncode(relation.Comments));
                __w.Write("\" ");
                // Greyed is a nullable bool. Null and false both leave the row normal; only true
                // adds greyRelation.
                if (relation.Greyed.HasValue && relation.Greyed.Value)
                {
                    __w.Write("class=\"greyRelation\"");
                }
                __w.Write(">\r\n                                    <td><img alt=\"\" src=\"");
                __w.Write(LS.General.PathPrefix());
                __w.Write("images/");
                // relation.Type must be non-null. Its RelationTypeIcon16 and Name fill the first
                // two cells.
                __w.Write(HttpUtility.HtmlEncode(relation.Type.RelationTypeIcon16));
                __w.Write("\" align=\"absbottom\" width=\"16\" height=\"16\"/></td>\r\n                                    <td style=\"white-space: nowrap;\">");
                __w.Write(HttpUtility.HtmlEncode(relation.Type.Name));
                __w.Write("</td>\r\n                                    <td><img alt=\"\" src=\"");
                __w.Write(LS.General.PathPrefix());
                __w.Write("images/");
                // The second icon comes from the related asset's type (AssetTypeIcon16), not from
                // the relation type.
                __w.Write(HttpUtility.HtmlEncode(relation.AssetTypeIcon16));
                __w.Write("\" align=\"absbottom\" width=\"16\" height=\"16\"/></td>\r\n                                    <td>\r\n                                        <a title=\"");
                __w.Write(HttpUtility.HtmlEncode(relation.AssetName));
                __w.Write("\" href=\"");
                __w.Write(LS.General.PathPrefix());
                __w.Write("asset.aspx?assetid=");
                // The cast to object selects the HtmlEncode(object) overload, which encodes the
                // id's string form.
                __w.Write(HttpUtility.HtmlEncode((object) relation.AssetId));
                __w.Write("\">");
                __w.Write(HttpUtility.HtmlEncode(relation.AssetName));
                __w.Write("</a>\r\n                                    </td>\r\n                                </tr>\r\n                            ");
            }
            __w.Write("\r\n                        </table>\r\n                    </div>\r\n                ");
        }

        /// <summary>
        /// Same two-cell layout as __BuildControl__control2, for the user relations row.
        /// </summary>
        [DebuggerNonUserCode]
        private void __BuildControl__control5(HtmlTableCellCollection __ctrl)
        {
            HtmlTableCell child = this.__BuildControl__control6();
            __ctrl.Add(child);
            HtmlTableCell cell2 = this.__BuildControl__control7();
            __ctrl.Add(cell2);
        }

        /// <summary>
        /// Creates the user relations row, stores it in userrelationsdiv and gives it the ID
        /// userrelationsdiv.
        /// </summary>
        [DebuggerNonUserCode]
        private HtmlTableRow __BuildControluserrelationsdiv()
        {
            HtmlTableRow row = new HtmlTableRow();
            this.userrelationsdiv = row;
            row.ID = "userrelationsdiv";
            this.__BuildControl__control5(row.Cells);
            return row;
        }

        /// <summary>
        /// Sets the response options, adds the two relation rows as the page's first and second
        /// child controls, then installs __Render__control1 as the page's render method.
        /// __Render__control1 reaches the rows by position, Controls[0] for assets and Controls[1]
        /// for users, so the two Add calls must stay in this order.
        /// </summary>
        [DebuggerNonUserCode]
        private void __BuildControlTree(hoverasset_aspx __ctrl)
        {
            // The response is declared as a UTF-8 HTML fragment.
            __ctrl.ContentType = "text/html";
            __ctrl.ResponseEncoding = "utf-8";
            // View state and event validation are both off, so the page keeps no state between
            // requests and writes no validation data.
            __ctrl.EnableViewState = false;
            __ctrl.EnableEventValidation = false;
            // InitializeCulture runs while the tree is built, before any rendering.
            this.InitializeCulture();
            HtmlTableRow row = this.__BuildControlassetrelationsdiv();
            __ctrl.Controls.Add(row);
            HtmlTableRow row2 = this.__BuildControluserrelationsdiv();
            __ctrl.Controls.Add(row2);
            // With this delegate in place, the page's child rows are not rendered automatically.
            // Only __Render__control1 decides whether and where they appear.
            __ctrl.SetRenderMethodDelegate(new RenderMethod(__Render__control1));
        }

        /// <summary>
        /// Writes the whole panel. It first sends no-cache headers. Unless type is None, it opens
        /// the hvr div and then either reports a missing item or picks one layout by type: Device,
        /// User, Contact, Ticket, Event or Steps; any other type only hides #load.
        /// parameterContainer is the page itself, which is how the relation rows are reached by
        /// index. Most values come from the first row of ItemData, and the many empty-string tests
        /// on ToString also catch DBNull.
        /// </summary>
        private void __Render__control1(HtmlTextWriter __w, Control parameterContainer)
        {
            // dotIndex holds the position LS.Strings.InStr returns for "." in fqdn, and the code
            // treats -1 as "no dot". menuColumn counts the cells in the current menu row.
            int dotIndex;
            int menuColumn;
            base.Response.CacheControl = "no-cache";
            base.Response.AddHeader("Pragma", "no-cache");
            base.Response.Expires = -1;
            // HoverType.None produces no panel at all, only the style rule at the end of the
            // method.
            if (base.type != LS.Enums.HoverType.None)
            {
                __w.Write("\r\n<div id=\"hvr\" style=\"background-color:#FFFFFF;\">\r\n");
                // The not-found message needs both sources empty: ItemData has no rows and there
                // is no event object.
                if ((this.ItemData.Rows.Count == 0) && (this.ev == null))
                {
                    __w.Write("\r\n    <table width=\"416\" border=\"0\" cellspacing=\"0\" cellpadding=\"0\">\r\n        <tr>\r\n        <td>\r\n            <div style=\"padding:30px\" class=\"rred\">This ");
                    // The item word comes from the nested conditional. Ticket gives "ticket",
                    // Device "asset", Event "event", and every other type, Contact and Steps
                    // included, "user".
                    __w.Write(HttpUtility.HtmlEncode((base.type == LS.Enums.HoverType.Ticket) ? "ticket" : ((base.type == LS.Enums.HoverType.Device) ? "asset" : ((base.type == LS.Enums.HoverType.Event) ? "event" : "user"))));
                    __w.Write(" does not exist or is deleted.</div>\r\n        </td>\r\n        </tr>\r\n    </table>\r\n");
                }
                else if (base.type == LS.Enums.HoverType.Device)
                {
                    // Device layout starts here. The edit link is written only for users holding
                    // EditAssets and is placed absolutely in the top-right corner of the panel.
                    if (LS.User.Current().IsInRole(LS.Enums.Permission.EditAssets))
                    {
                        // Assettype is compared here as the string "66" and elsewhere as the
                        // integer 0x42, which is also 66, so both forms test the same type. Type
                        // 66 opens Map.aspx for editing; every other type opens editasset.aspx.
                        if (this.ItemData.Rows[0]["Assettype"].ToString() == "66")
                        {
                            __w.Write("\r\n            <a style=\"position: absolute; right: 5px; top: 5px;\" href=\"");
                            __w.Write(LS.General.PathPrefix());
                            __w.Write("Map.aspx?assetid=");
                            // The comp request value is URL-encoded into the link without being
                            // parsed, unlike the picture check below.
                            __w.Write(HttpUtility.UrlEncode(base.Request["comp"]));
                            __w.Write("\">");
                            // The link text is the translated "edit" with its first letter
                            // capitalised.
                            __w.Write(LS.Strings.UCaseFirst(LS.Tr.Do("edit")));
                            __w.Write("</a> \r\n        ");
                        }
                        else
                        {
                            __w.Write("\r\n            <a style=\"position: absolute; right: 5px; top: 5px;\" href=\"");
                            __w.Write(LS.General.PathPrefix());
                            __w.Write("editasset.aspx?assetid=");
                            __w.Write(HttpUtility.UrlEncode(base.Request["comp"]));
                            __w.Write("\">");
                            __w.Write(LS.Strings.UCaseFirst(LS.Tr.Do("edit")));
                            __w.Write("</a> \r\n        ");
                        }
                    }
                    // Opens the header table: a 50-pixel area holding the picture or icon on the
                    // left and the name block on the right.
                    __w.Write("\r\n<table width=\"416\" border=\"0\" cellspacing=\"0\" cellpadding=\"2\">\r\n  <tr>\r\n    <td height=\"50\" valign=\"top\" class=\"stippel\"><table width=\"100%\" border=\"0\" cellpadding=\"0\" cellspacing=\"0\" >\r\n      <tr>\r\n        ");
                    // comp must parse as an int, because int.Parse throws on empty or non-numeric
                    // text and aborts the render. The path is mapped first and ".jpg" is appended
                    // to the mapped physical path, so comp "42" looks for a file named 42.jpg
                    // under assetpictures.
                    if (File.Exists(base.Server.MapPath("~/assetpictures/\\" + int.Parse(base.Request["comp"])) + ".jpg"))
                    {
                        __w.Write("\r\n            <td width=\"52\"><img src=\"");
                        __w.Write(LS.General.PathPrefix());
                        __w.Write("Thumbnail.aspx?assetid=");
                        // The try/catch guards only the encoding of comp. If it throws, the src
                        // ends with assetid= and no value.
                        try
                        {
                            __w.Write(HttpUtility.HtmlEncode(HttpUtility.UrlEncode(base.Request["comp"])));
                        }
                        catch
                        {
                        }
                        // A size of 100 is requested, matching the width and height written on the
                        // img tag.
                        __w.Write("&size=100");
                        // The image version comes from an application-wide dictionary keyed by
                        // asset id. It is added only when the dictionary exists and has an entry
                        // for this id; otherwise the URL carries no imageversion. The id is parsed
                        // from comp again for each lookup.
                        if ((base.Application["AssetThumbnailVersions"] != null) && ((Dictionary<int, int>) base.Application["AssetThumbnailVersions"]).ContainsKey(int.Parse(base.Request["comp"])))
                        {
                            base.Response.Write("&imageversion=" + ((Dictionary<int, int>) base.Application["AssetThumbnailVersions"])[int.Parse(base.Request["comp"])]);
                        }
                        __w.Write("\" alt=\"\"  hspace=\"6\" class=\"picbox\" width=\"100\" height=\"100\"/></td>\r\n        ");
                    }
                    else
                    {
                        // Without a picture file, a 50-pixel icon is shown instead.
                        __w.Write("\r\n        <td width=\"52\" ><img width=\"50\" height=\"50\" src=\"");
                        __w.Write(LS.General.PathPrefix());
                        __w.Write("images/");
                        // Assettype -1 uses a built-in computer icon: computerbiggr.png when state
                        // is not "1", otherwise computerbig.png when OS is known and
                        // computerbignok.png when OS is empty. Other types use their
                        // AssettypeIcon48 value. The (int) cast needs the column to hold an int;
                        // DBNull would throw.
                        if ((int) this.ItemData.Rows[0]["assettype"] == -1)
                        {
                            if (this.ItemData.Rows[0]["state"].ToString() != "1")
                            {
                                __w.Write("computerbiggr.png");
                            }
                            else
                            {
                                __w.Write((this.ItemData.Rows[0]["OS"].ToString() != "") ? "computerbig.png" : "computerbignok.png");
                            }
                        }
                        else
                        {
                            // Typed assets read their 48-pixel icon name from AssettypeIcon48,
                            // HTML-encoded into the src.
                            __w.Write(HttpUtility.HtmlEncode(this.ItemData.Rows[0]["AssettypeIcon48"].ToString()));
                        }
                        __w.Write("\" alt=\"\" hspace=\"14\" ");
                        // The vertical spacing is 3 pixels for typed icons and 2 pixels for the -1
                        // computer icons.
                        if ((int) this.ItemData.Rows[0]["assettype"] != -1)
                        {
                            __w.Write("vspace=\"3\"");
                        }
                        else
                        {
                            __w.Write("vspace=\"2\"");
                        }
                        __w.Write(" /></td>\r\n        ");
                    }
                    __w.Write("\r\n        <td><table border=\"0\" cellspacing=\"2\" cellpadding=\"0\">\r\n          <tr>\r\n            <td class=\"lijntje\"><span class=\"bigt\" >\r\n              ");
                    // With an fqdn, the text before dotIndex is shown large and the remainder that
                    // LS.Strings.Mid returns from dotIndex follows in small grey text. Without a
                    // dot the whole fqdn is shown. Without an fqdn, Assetname becomes the title.
                    if (this.ItemData.Rows[0]["fqdn"].ToString() != "")
                    {
                        dotIndex = LS.Strings.InStr(this.ItemData.Rows[0]["fqdn"].ToString(), ".");
                        if (dotIndex == -1)
                        {
                            __w.Write(HttpUtility.HtmlEncode(this.ItemData.Rows[0]["fqdn"].ToString()));
                            __w.Write("\r\n              ");
                        }
                        else
                        {
                            __w.Write(HttpUtility.HtmlEncode(LS.Strings.Left(this.ItemData.Rows[0]["fqdn"].ToString(), dotIndex)));
                            __w.Write("<font color=\"#999999\" size=\"1\">");
                            __w.Write(HttpUtility.HtmlEncode(LS.Strings.Mid(this.ItemData.Rows[0]["fqdn"].ToString(), dotIndex)));
                            __w.Write("</font>\r\n              ");
                        }
                    }
                    else
                    {
                        // The fallback title is Assetname, used when the fqdn column is empty or
                        // DBNull.
                        __w.Write(HttpUtility.HtmlEncode(this.ItemData.Rows[0]["Assetname"].ToString()));
                        __w.Write("\r\n              ");
                    }
                    __w.Write("\r\n              </span>\r\n             \r\n              ");
                    // Any state other than "1" is added in red using Statename, so "1" is the only
                    // state shown without a warning.
                    if (this.ItemData.Rows[0]["state"].ToString() != "1")
                    {
                        __w.Write("\r\n                    - <span style=\"color: red\">");
                        __w.Write(HttpUtility.HtmlEncode(this.ItemData.Rows[0]["Statename"].ToString()));
                        __w.Write("</span>\r\n              ");
                    }
                    // IsEnabled "0" adds a red notice; "1" or DBNull adds nothing.
                    if (this.ItemData.Rows[0]["IsEnabled"].ToString() == "0")
                    {
                        __w.Write("\r\n                    - <span style=\"color: red\">Disabled in AD</span>\r\n              ");
                    }
                    // The subtitle cell is held to 250 pixels and breaks long words, so long
                    // addresses or descriptions wrap inside the panel.
                    __w.Write("\r\n            </td>\r\n            </tr>\r\n          <tr>\r\n            <td valign=\"middle\" style=\"word-wrap:break-word; width: 250px; display: block;\">\r\n            ");
                    // The subtitle depends on the kind of asset: typed assets show their address
                    // details, and type -1 shows IP, domain and description.
                    if ((int) this.ItemData.Rows[0]["assettype"] != -1)
                    {
                        // 0x42 is 66. That type also shows the children count before its address,
                        // for example "12 assets in location".
                        if ((int) this.ItemData.Rows[0]["assettype"] == 0x42)
                        {
                            __w.Write(HttpUtility.HtmlEncode(this.children));
                            __w.Write("&nbsp; assets in location \r\n                   ");
                        }
                        // The IP is written even when empty; HtmlEncode of DBNull writes nothing.
                        __w.Write(HttpUtility.HtmlEncode(this.ItemData.Rows[0]["IP Address"]));
                        __w.Write("\r\n\r\n                  ");
                        // The MAC is added only when present, and the dash before it only when an
                        // IP was written, so an asset with only a MAC shows it without a leading
                        // dash.
                        if (this.ItemData.Rows[0]["mac"].ToString() != "")
                        {
                            if (this.ItemData.Rows[0]["IP Address"].ToString() != "")
                            {
                                __w.Write("\r\n                            -\r\n                        ");
                            }
                            __w.Write(HttpUtility.HtmlEncode(this.ItemData.Rows[0]["mac"]));
                            __w.Write("\r\n                    ");
                        }
                    }
                    else
                    {
                        // For type -1, IP and domain are always separated by " - ", even when one
                        // of them is empty. The description follows only when it is non-empty.
                        __w.Write(HttpUtility.HtmlEncode(this.ItemData.Rows[0]["IP Address"]));
                        __w.Write(" - ");
                        __w.Write(HttpUtility.HtmlEncode(this.ItemData.Rows[0]["Domain"].ToString()));
                        __w.Write("\r\n                  ");
                        if (this.ItemData.Rows[0]["Description"].ToString() != "")
                        {
                            __w.Write("\r\n                    - <span style=\"word-wrap:break-word; width: 250px;\">");
                            __w.Write(HttpUtility.HtmlEncode(this.ItemData.Rows[0]["Description"].ToString()));
                            __w.Write("</span>\r\n                  ");
                        }
                    }
                    // Closes the header and opens the details table, whose first row is Asset
                    // Type.
                    __w.Write("\r\n              </td>\r\n            </tr>\r\n        </table></td>\r\n        </tr>\r\n    </table></td>\r\n  </tr>\r\n  <tr>\r\n    <td valign=\"top\" class=\"stippel\"><div class=\"mcontentpc\">\r\n      <table width=\"100%\" border=\"0\" cellpadding=\"2\" cellspacing=\"0\" >\r\n\r\n        <tr>\r\n          <td width=\"74\" align=\"right\" valign=\"top\"><strong>Asset Type:</strong>&nbsp;</td>\r\n          <td class=\"stippel\"><img src=\"");
                    __w.Write(LS.General.PathPrefix());
                    __w.Write("images/");
                    // The 16-pixel type icon is URL-encoded into the src because it is a path
                    // segment.
                    __w.Write(base.Server.UrlEncode(this.ItemData.Rows[0]["AssettypeIcon16"].ToString()));
                    __w.Write("\" alt=\"\" width=\"16\" height=\"16\" align=\"absbottom\" /> <a href=\"");
                    __w.Write(LS.General.PathPrefix());
                    // The Asset Type link opens the Web50getdevicebytype report filtered by this
                    // type number and titled "All <type name> assets". The title is built from
                    // literal %20 pieces around the encoded name.
                    __w.Write("Report/report.aspx?det=Web50getdevicebytype&title=All%20");
                    __w.Write(base.Server.UrlEncode(this.ItemData.Rows[0]["assettypename"].ToString()));
                    __w.Write("%20assets&@devicetype=");
                    __w.Write(base.Server.UrlEncode(this.ItemData.Rows[0]["assettype"].ToString()));
                    __w.Write("\">");
                    __w.Write(HttpUtility.HtmlEncode(this.ItemData.Rows[0]["assettypename"].ToString()));
                    __w.Write("</a></td>\r\n        </tr>\r\n\r\n      ");
                    // The generic OS row needs a known OS, an empty OSRelease and a type other
                    // than 0x54 (84). An asset with OSRelease set gets the OSRelease row further
                    // down instead, so the two rows never both appear.
                    if (((this.ItemData.Rows[0]["OS"].ToString() != "") && (this.ItemData.Rows[0]["OSRelease"].ToString() == "")) && ((int) this.ItemData.Rows[0]["Assettype"] != 0x54))
                    {
                        __w.Write("\r\n        <tr>\r\n          <td width=\"74\" align=\"right\" valign=\"top\"><strong>OS:</strong>&nbsp;</td>\r\n          <td class=\"stippel\">\r\n              ");
                        // The icon depends on the OS text. If it contains "windows" in any case,
                        // it is ten16 when Sortorder is set, not 0x63 (99) and above 0x11 (17),
                        // and os otherwise; any other OS text gives osLinux. For example,
                        // Sortorder 20 gives ten16, and Sortorder 99 or 12 gives os. The
                        // empty-string test comes first, so the int casts never see DBNull.
                        string name = this.ItemData.Rows[0]["OS"].ToString().ToLowerInvariant().Contains("windows") ? ((this.ItemData.Rows[0]["Sortorder"].ToString() != "") && (((int) this.ItemData.Rows[0]["Sortorder"] != 0x63) && ((int) this.ItemData.Rows[0]["Sortorder"] > 0x11)) ? "ten16" : "os") : "osLinux";
                        __w.Write("\r\n              <img src=\"");
                        __w.Write(LS.General.PathPrefix());
                        __w.Write("images/");
                        // Only the base name is chosen above; ".png" is appended in the markup.
                        __w.Write(HttpUtility.HtmlEncode(name));
                        __w.Write(".png\" alt=\"\" width=\"16\" height=\"16\" align=\"absbottom\" />&nbsp;\r\n              <span>\r\n                  ");
                        // The OS text is cleaned by removing "(R)", "(TM)", the registered and
                        // trademark signs and "microsoft" through LS.Strings.Replace, then
                        // trimmed.
                        __w.Write(HttpUtility.HtmlEncode(LS.Strings.Trim(LS.Strings.Replace(LS.Strings.Replace(LS.Strings.Replace(LS.Strings.Replace(LS.Strings.Replace(this.ItemData.Rows[0]["OS"].ToString(), "(R)", ""), "(TM)", ""), "®", ""), "™", ""), "microsoft", ""))));
                        __w.Write("\r\n                  ");
                        // The first three characters of systemtype, lower-cased, decide the
                        // "(x64)" suffix. "X64-based PC" qualifies; "x86-based PC" does not.
                        if (LS.Strings.LCase(LS.Strings.Left(this.ItemData.Rows[0]["systemtype"].ToString(), 3)) == "x64")
                        {
                            __w.Write("\r\n                  (x64)\r\n                  ");
                        }
                        // The service pack is shown only when SP is neither "0" nor empty. SP "2"
                        // gives "SP2".
                        if ((this.ItemData.Rows[0]["SP"].ToString() != "0") && (this.ItemData.Rows[0]["SP"].ToString() != ""))
                        {
                            __w.Write("\r\n                    SP");
                            __w.Write(HttpUtility.HtmlEncode(this.ItemData.Rows[0]["SP"].ToString()));
                            __w.Write("\r\n                  ");
                        }
                        __w.Write("\r\n              </span>\r\n          </td>\r\n        </tr>\r\n    ");
                    }
                    // SystemVersion adds its own OS row with the type icon, independent of the OS
                    // rows around it.
                    if (this.ItemData.Rows[0]["SystemVersion"].ToString() != "")
                    {
                        __w.Write("\r\n        <tr>\r\n          <td width=\"74\" align=\"right\" valign=\"top\"><strong>OS:</strong>&nbsp;</td>\r\n          <td class=\"stippel\">\r\n              <img src=\"");
                        __w.Write(LS.General.PathPrefix());
                        __w.Write("images/");
                        __w.Write(base.Server.UrlEncode(this.ItemData.Rows[0]["AssettypeIcon16"].ToString()));
                        __w.Write("\" alt=\"\" width=\"16\" height=\"16\" align=\"absbottom\" />&nbsp;\r\n              <span>");
                        __w.Write(HttpUtility.HtmlEncode(this.ItemData.Rows[0]["SystemVersion"].ToString()));
                        __w.Write("</span>\r\n          </td>\r\n        </tr>\r\n    ");
                    }
                    // The Build and Version rows use the same Sortorder test as the ten16 icon
                    // choice: set, not 99, and above 17.
                    if (((this.ItemData.Rows[0]["Sortorder"].ToString() != "") && ((int) this.ItemData.Rows[0]["Sortorder"] != 0x63)) && ((int) this.ItemData.Rows[0]["Sortorder"] > 0x11))
                    {
                        // The Build row also needs OSName, because the report link passes OSName
                        // as @OS next to @build. The &amp; separators keep the href valid HTML,
                        // and the values are URL-encoded.
                        if ((this.ItemData.Rows[0]["Build"].ToString() != "") && (this.ItemData.Rows[0]["OSName"].ToString() != ""))
                        {
                            __w.Write("\r\n            <tr>\r\n                <td align=\"right\" valign=\"top\"><strong>Build:</strong>&nbsp;</td>\r\n                <td align=\"left\" class=\"stippel\">\r\n                    <img src=\"");
                            __w.Write(LS.General.PathPrefix());
                            __w.Write("images/ten16.png\" alt=\"\" width=\"16\" height=\"16\" align=\"absbottom\" />\r\n                    <a href=\"");
                            __w.Write(LS.General.PathPrefix());
                            // The report title is assembled as "<OSname> computers with build
                            // <Build>", with the literal spaces already written as %20.
                            __w.Write("Report/report.aspx?det=Web50GetOSBuild&amp;title=");
                            __w.Write(HttpUtility.UrlEncode(this.ItemData.Rows[0]["OSname"].ToString()));
                            __w.Write("%20computers%20with%20build%20");
                            __w.Write(HttpUtility.UrlEncode(this.ItemData.Rows[0]["Build"].ToString()));
                            __w.Write("&amp;@OS=");
                            __w.Write(HttpUtility.UrlEncode(this.ItemData.Rows[0]["OSName"].ToString()));
                            __w.Write("&amp;@build=");
                            __w.Write(HttpUtility.UrlEncode(this.ItemData.Rows[0]["Build"].ToString()));
                            __w.Write("\">\r\n                        ");
                            __w.Write(HttpUtility.HtmlEncode(this.ItemData.Rows[0]["Build"].ToString()));
                            __w.Write("\r\n                    </a>\r\n                </td>\r\n            </tr>\r\n        ");
                        }
                        // The Version row follows the same pattern with the Web50GetOSVersion
                        // report and @version. It does not check OSName, so @OS may be empty.
                        if (this.ItemData.Rows[0]["Version"].ToString() != "")
                        {
                            __w.Write("\r\n            <tr>\r\n                <td align=\"right\" valign=\"top\"><strong>Version:</strong>&nbsp;</td>\r\n                <td align=\"left\" class=\"stippel\">\r\n                    <img src=\"");
                            __w.Write(LS.General.PathPrefix());
                            __w.Write("images/ten16.png\" alt=\"\" width=\"16\" height=\"16\" align=\"absbottom\" />\r\n                    <a href=\"");
                            __w.Write(LS.General.PathPrefix());
                            __w.Write("Report/report.aspx?det=Web50GetOSVersion&amp;title=");
                            __w.Write(HttpUtility.UrlEncode(this.ItemData.Rows[0]["OSname"].ToString()));
                            __w.Write("%20computers%20with%20OS%20version%20");
                            __w.Write(HttpUtility.UrlEncode(this.ItemData.Rows[0]["Version"].ToString()));
                            __w.Write("&amp;@OS=");
                            __w.Write(HttpUtility.UrlEncode(this.ItemData.Rows[0]["OSName"].ToString()));
                            __w.Write("&amp;@version=");
                            __w.Write(HttpUtility.UrlEncode(this.ItemData.Rows[0]["Version"].ToString()));
                            __w.Write("\">\r\n                        ");
                            __w.Write(HttpUtility.HtmlEncode(this.ItemData.Rows[0]["Version"].ToString()));
                            __w.Write("\r\n                    </a>\r\n                </td>\r\n            </tr>\r\n        ");
                        }
                    }
                    // Shown exactly when the generic OS row above was skipped because OSRelease is
                    // non-empty.
                    if (this.ItemData.Rows[0]["OSRelease"].ToString() != "")
                    {
                        __w.Write("\r\n            <tr>\r\n              <td width=\"74\" align=\"right\" valign=\"top\"><strong>OS:</strong>&nbsp;</td>\r\n              <td class=\"stippel\">\r\n                  <img src=\"");
                        __w.Write(LS.General.PathPrefix());
                        __w.Write("images/");
                        __w.Write(base.Server.UrlEncode(this.ItemData.Rows[0]["AssettypeIcon16"].ToString()));
                        __w.Write("\" alt=\"\" width=\"16\" height=\"16\" align=\"absbottom\" />&nbsp;\r\n                  <span>");
                        __w.Write(HttpUtility.HtmlEncode(Regex.Replace(this.ItemData.Rows[0]["OSRelease"].ToString(), @"\\.", "")));
                        __w.Write("</span>\r\n              </td>\r\n            </tr>\r\n        ");
                    }
                    // Type 200 with a non-empty AndroidOsName gets its own mobile OS row.
                    if (((int) this.ItemData.Rows[0]["assettype"] == 200) && !string.IsNullOrEmpty(this.ItemData.Rows[0]["AndroidOsName"].ToString()))
                    {
                        __w.Write("\r\n              <tr>\r\n                  <td width=\"90\" align=\"right\" valign=\"top\" style=\"white-space: nowrap\"><strong>OS:</strong></td>\r\n                  ");
                        // Feature gating: with HasAccessToFeatures the row shows MobileOsImage and
                        // a report link. Without it, the cell links to an external information
                        // page carrying FeatureGatingQuerystring, labelled in orange "Information
                        // not scanned". The same switch recurs in the following mobile, pool, host
                        // and vcentername rows.
                        if (License.HasAccessToFeatures())
                        {
                            __w.Write("\r\n                      <td align=\"left\" class=\"stippel\">\r\n                          <img align=\"absbottom\" alt=\"\" height=\"16\" width=\"16\" src=\"");
                            __w.Write(LS.General.PathPrefix());
                            __w.Write("images/");
                            __w.Write(HttpUtility.HtmlEncode(this.MobileOsImage));
                            __w.Write("\"/>\r\n                          <a href=\"");
                            __w.Write(LS.General.PathPrefix());
                            // The report receives the OS name as @osname and reuses it in the
                            // URL-encoded title.
                            __w.Write("Report/report.aspx?det=Web50FindAndroidOsName&amp;@osname=");
                            __w.Write(HttpUtility.UrlEncode(this.ItemData.Rows[0]["AndroidOsName"].ToString()));
                            __w.Write("&amp;title=Os%20name%20report%20for%20");
                            __w.Write(HttpUtility.UrlEncode(this.ItemData.Rows[0]["AndroidOsName"].ToString()));
                            __w.Write("\">");
                            __w.Write(HttpUtility.HtmlEncode(this.ItemData.Rows[0]["AndroidOsName"].ToString()));
                            __w.Write("</a>\r\n                      </td>\r\n                  ");
                        }
                        else
                        {
                            __w.Write("\r\n                      <td>\r\n                          <a href=\"https://www.ralvorix.com/Vmware-Airwatch/?data=");
                            __w.Write(HttpUtility.HtmlEncode(this.FeatureGatingQuerystring));
                            __w.Write("\" target=\"_blank\"><b style=\"color: #FF8A00;\">Information not scanned</b></a>\r\n                      </td>\r\n                  ");
                        }
                        __w.Write("\t          \r\n              </tr>\r\n            ");
                    }
                    // Types 0xce (206), 0xcc (204) and 0x44 (68) share the IosName row. The same
                    // three values are tested again in the version branch below, so a change to
                    // one list must be made in both.
                    if ((((int) this.ItemData.Rows[0]["assettype"] == 0xce) || ((int) this.ItemData.Rows[0]["assettype"] == 0xcc)) || ((int) this.ItemData.Rows[0]["assettype"] == 0x44))
                    {
                        if (!string.IsNullOrEmpty(this.ItemData.Rows[0]["IosName"].ToString()))
                        {
                            __w.Write("\r\n                <tr>\r\n                    <td width=\"90\" align=\"right\" valign=\"top\" style=\"white-space: nowrap\"><strong>OS:</strong></td>\r\n                    ");
                            if (License.HasAccessToFeatures())
                            {
                                __w.Write("\r\n                        <td align=\"left\" class=\"stippel\">\r\n                            <img align=\"absbottom\" alt=\"\" height=\"16\" width=\"16\" src=\"");
                                __w.Write(LS.General.PathPrefix());
                                __w.Write("images/");
                                __w.Write(HttpUtility.HtmlEncode(this.MobileOsImage));
                                __w.Write("\"/>\r\n                            <a href=\"");
                                __w.Write(LS.General.PathPrefix());
                                // These types use the Web50FindIosName report, passing IosName as
                                // @osname and in the title.
                                __w.Write("Report/report.aspx?det=Web50FindIosName&amp;@osname=");
                                __w.Write(HttpUtility.UrlEncode(this.ItemData.Rows[0]["IosName"].ToString()));
                                __w.Write("&amp;title=Os%20name%20report%20for%20");
                                __w.Write(HttpUtility.UrlEncode(this.ItemData.Rows[0]["IosName"].ToString()));
                                __w.Write("\">");
                                __w.Write(HttpUtility.HtmlEncode(this.ItemData.Rows[0]["IosName"].ToString()));
                                __w.Write("</a>\r\n                        </td>\r\n                    ");
                            }
                            else
                            {
                                __w.Write("\r\n                        <td>\r\n                            <a href=\"https://www.ralvorix.com/Vmware-Airwatch/?data=");
                                __w.Write(HttpUtility.HtmlEncode(this.FeatureGatingQuerystring));
                                __w.Write("\" target=\"_blank\"><b style=\"color: #FF8A00;\">Information not scanned</b></a>\r\n                        </td>\r\n                    ");
                            }
                            __w.Write("\t          \r\n                </tr>\r\n            ");
                        }
                    }
                    // The version row depends only on MobileOsVersion being set, not on the type.
                    // The type only decides which report the link opens.
                    if (!string.IsNullOrEmpty(this.ItemData.Rows[0]["MobileOsVersion"].ToString()))
                    {
                        __w.Write("\r\n                <tr>\r\n                    <td width=\"90\" align=\"right\" valign=\"top\" style=\"white-space: nowrap\"><strong>OS version:</strong></td>\r\n                    ");
                        if (License.HasAccessToFeatures())
                        {
                            __w.Write("\r\n                        <td align=\"left\" class=\"stippel\"><img align=\"absbottom\" alt=\"\" height=\"16\" width=\"16\" src=\"");
                            __w.Write(LS.General.PathPrefix());
                            __w.Write("images/");
                            __w.Write(HttpUtility.HtmlEncode(this.MobileOsImage));
                            __w.Write("\"/>\r\n                            ");
                            // Type 200 links by AndroidOsName and version. Types 206, 204 and 68
                            // link by version and type and are titled with IosName. Type 0x5b (91)
                            // and type 0xc9 (201) use their own reports. Any other type shows the
                            // version as plain text.
                            if ((int) this.ItemData.Rows[0]["assettype"] == 200)
                            {
                                __w.Write("\r\n                                <a href=\"");
                                __w.Write(LS.General.PathPrefix());
                                __w.Write("Report/report.aspx?det=Web50FindAndroidOsVersion&amp;@osname=");
                                __w.Write(HttpUtility.UrlEncode(this.ItemData.Rows[0]["AndroidOsName"].ToString()));
                                __w.Write("&amp;@osversion=");
                                __w.Write(HttpUtility.UrlEncode(this.ItemData.Rows[0]["MobileOsVersion"].ToString()));
                                __w.Write("&amp;title=Os%20name%20report%20for%20");
                                __w.Write(HttpUtility.UrlEncode(this.ItemData.Rows[0]["AndroidOsName"].ToString()));
                                __w.Write("%20with%20version%20");
                                __w.Write(HttpUtility.UrlEncode(this.ItemData.Rows[0]["MobileOsVersion"].ToString()));
                                __w.Write("\">");
                                __w.Write(HttpUtility.HtmlEncode(this.ItemData.Rows[0]["MobileOsVersion"].ToString()));
                                __w.Write("</a>\r\n                            ");
                            }
                            else if ((((int) this.ItemData.Rows[0]["assettype"] == 0xce) || ((int) this.ItemData.Rows[0]["assettype"] == 0xcc)) || ((int) this.ItemData.Rows[0]["assettype"] == 0x44))
                            {
                                __w.Write("\r\n                                <a href=\"");
                                __w.Write(LS.General.PathPrefix());
                                // This report also takes @assettype, so one report covers all
                                // three type numbers of the previous branch.
                                __w.Write("Report/report.aspx?det=Web50FindIosVersion&amp;@osversion=");
                                __w.Write(HttpUtility.UrlEncode(this.ItemData.Rows[0]["MobileOsVersion"].ToString()));
                                __w.Write("&amp;@assettype=");
                                __w.Write(HttpUtility.UrlEncode(this.ItemData.Rows[0]["assettype"].ToString()));
                                __w.Write("&amp;title=Os%20name%20report%20for%20");
                                __w.Write(HttpUtility.UrlEncode(this.ItemData.Rows[0]["IosName"].ToString()));
                                __w.Write("%20with%20version%20");
                                __w.Write(HttpUtility.UrlEncode(this.ItemData.Rows[0]["MobileOsVersion"].ToString()));
                                __w.Write("\">");
                                __w.Write(HttpUtility.HtmlEncode(this.ItemData.Rows[0]["MobileOsVersion"].ToString()));
                                __w.Write("</a>\r\n                            ");
                            }
                            else if ((int) this.ItemData.Rows[0]["assettype"] == 0x5b)
                            {
                                __w.Write("\r\n                                <a href=\"");
                                __w.Write(LS.General.PathPrefix());
                                __w.Write("Report/report.aspx?det=Web50FindWindowsPhoneOSVersion&amp;@osversion=");
                                __w.Write(HttpUtility.UrlEncode(this.ItemData.Rows[0]["MobileOsVersion"].ToString()));
                                __w.Write("&amp;title=Windows%20Phone%20with%20version%20");
                                __w.Write(HttpUtility.UrlEncode(this.ItemData.Rows[0]["MobileOsVersion"].ToString()));
                                __w.Write("\">");
                                __w.Write(HttpUtility.HtmlEncode(this.ItemData.Rows[0]["MobileOsVersion"].ToString()));
                                __w.Write("</a>\r\n                            ");
                            }
                            else if ((int) this.ItemData.Rows[0]["assettype"] == 0xc9)
                            {
                                __w.Write("\r\n                                <a href=\"");
                                __w.Write(LS.General.PathPrefix());
                                __w.Write("Report/report.aspx?det=Web50FindCellPhoneOSVersion&amp;@osversion=");
                                __w.Write(HttpUtility.UrlEncode(this.ItemData.Rows[0]["MobileOsVersion"].ToString()));
                                __w.Write("&amp;title=Cell%20phone%20with%20version%20");
                                __w.Write(HttpUtility.UrlEncode(this.ItemData.Rows[0]["MobileOsVersion"].ToString()));
                                __w.Write("\">");
                                __w.Write(HttpUtility.HtmlEncode(this.ItemData.Rows[0]["MobileOsVersion"].ToString()));
                                __w.Write("</a>\r\n                            ");
                            }
                            else
                            {
                                // Types without a matching report still show their version,
                                // without a link.
                                __w.Write(HttpUtility.HtmlEncode(this.ItemData.Rows[0]["MobileOsVersion"].ToString()));
                                __w.Write("\r\n                            ");
                            }
                            __w.Write("\r\n                        </td>\r\n                    ");
                        }
                        else
                        {
                            __w.Write("\r\n                        <td><a href=\"https://www.ralvorix.com/Vmware-Airwatch/?data=");
                            __w.Write(HttpUtility.HtmlEncode(this.FeatureGatingQuerystring));
                            __w.Write("\" target=\"_blank\"><b style=\"color: #FF8A00;\">Information not scanned</b></a></td>\r\n                    ");
                        }
                        __w.Write("\t                          \r\n                </tr>\r\n            ");
                    }
                    // Pool row: with feature access it links to the pool asset through
                    // PoolAssetID; without access, the gating link takes its place.
                    if (this.ItemData.Rows[0]["PoolName"].ToString() != "")
                    {
                        __w.Write("\r\n            <tr>\r\n                <td width=\"74\" align=\"right\" valign=\"top\"><strong>Pool:</strong>&nbsp;</td>\r\n                <td class=\"stippel\">\r\n                    <img width=\"16\" height=\"16\" align=\"absbottom\" src=\"");
                        __w.Write(LS.General.PathPrefix());
                        __w.Write("images/XENServer_Pool16.png\" alt=\"\">&nbsp;\r\n                    ");
                        if (!License.HasAccessToFeatures())
                        {
                            __w.Write("\r\n                        <a href=\"https://ralvorix.com/VirtualEnvironments/?data=");
                            __w.Write(HttpUtility.HtmlEncode(this.FeatureGatingQuerystring));
                            __w.Write("\" target=\"_blank\"><b style=\"color: #FF8A00;\">Information not scanned</b></a>\r\n                    ");
                        }
                        else
                        {
                            __w.Write("\r\n                        <a href=\"");
                            __w.Write(LS.General.PathPrefix());
                            __w.Write("asset.aspx?AssetID=");
                            // The pool asset id is HTML-encoded into the href as the AssetID
                            // value.
                            __w.Write(HttpUtility.HtmlEncode(this.ItemData.Rows[0]["PoolAssetID"]));
                            __w.Write("\">");
                            __w.Write(HttpUtility.HtmlEncode(this.ItemData.Rows[0]["PoolName"].ToString()));
                            __w.Write("</a>\r\n                    ");
                        }
                        __w.Write("\r\n                </td>\r\n            </tr>\r\n        ");
                    }
                    // HostName row: same gating pattern, linking to the host asset through
                    // HostAssetID.
                    if (this.ItemData.Rows[0]["HostName"].ToString() != "")
                    {
                        __w.Write("\r\n          <tr>\r\n              <td width=\"74\" align=\"right\" valign=\"top\"><strong>XenServer:</strong>&nbsp;</td>\r\n              <td class=\"stippel\">\r\n                  <img width=\"16\" height=\"16\" align=\"absbottom\" src=\"");
                        __w.Write(LS.General.PathPrefix());
                        __w.Write("images/XENServer_Host16.png\" alt=\"\">&nbsp;\r\n                    ");
                        if (!License.HasAccessToFeatures())
                        {
                            __w.Write("\r\n                        <a href=\"https://ralvorix.com/VirtualEnvironments/?data=");
                            __w.Write(HttpUtility.HtmlEncode(this.FeatureGatingQuerystring));
                            __w.Write("\" target=\"_blank\"><b style=\"color: #FF8A00;\">Information not scanned</b></a>\r\n                    ");
                        }
                        else
                        {
                            __w.Write("\r\n                        <a href=\"");
                            __w.Write(LS.General.PathPrefix());
                            __w.Write("asset.aspx?AssetID=");
                            __w.Write(HttpUtility.HtmlEncode(this.ItemData.Rows[0]["HostAssetID"]));
                            __w.Write("\">");
                            __w.Write(HttpUtility.HtmlEncode(this.ItemData.Rows[0]["HostName"].ToString()));
                            __w.Write("</a>\r\n                    ");
                        }
                        __w.Write("\r\n              </td>\r\n          </tr>\r\n        ");
                    }
                    // HostId row: with access the id is shown as plain text, and without access
                    // the gating link appears. This row has no asset link.
                    if (this.ItemData.Rows[0]["HostId"].ToString() != "")
                    {
                        __w.Write("\r\n          <tr>\r\n              <td width=\"74\" align=\"right\" valign=\"top\"><strong>Host:</strong>&nbsp;</td>\r\n              <td class=\"stippel\">\r\n                  <img width=\"16\" height=\"16\" align=\"absbottom\" src=\"");
                        __w.Write(LS.General.PathPrefix());
                        __w.Write("images/Host1_16.png\" alt=\"\">&nbsp;\r\n                  ");
                        if (!License.HasAccessToFeatures())
                        {
                            __w.Write("\r\n                      <a href=\"https://ralvorix.com/cloud-scanning/?data=");
                            __w.Write(HttpUtility.HtmlEncode(this.FeatureGatingQuerystring));
                            __w.Write("\" target=\"_blank\"><b style=\"color: #FF8A00;\">Information not scanned</b></a>\r\n                  ");
                        }
                        else
                        {
                            __w.Write(HttpUtility.HtmlEncode(this.ItemData.Rows[0]["HostId"].ToString()));
                            __w.Write(" \r\n                  ");
                        }
                        __w.Write("\r\n              </td>\r\n          </tr>\r\n      ");
                    }
                    // The esxihostname row has no feature gate. Whenever the name is present, it
                    // links to esxihostassetid.
                    if (this.ItemData.Rows[0]["esxihostname"].ToString() != "")
                    {
                        __w.Write("\r\n          <tr>\r\n              <td width=\"74\" align=\"right\" valign=\"top\"><strong>ESXi server:</strong>&nbsp;</td>\r\n              <td class=\"stippel\">\r\n                  <img width=\"16\" height=\"16\" align=\"absbottom\" src=\"");
                        __w.Write(LS.General.PathPrefix());
                        __w.Write("images/vmware16.png\" alt=\"\">&nbsp;\r\n                        <a href=\"");
                        __w.Write(LS.General.PathPrefix());
                        __w.Write("asset.aspx?AssetID=");
                        __w.Write(HttpUtility.HtmlEncode(this.ItemData.Rows[0]["esxihostassetid"]));
                        __w.Write("\">");
                        __w.Write(HttpUtility.HtmlEncode(this.ItemData.Rows[0]["esxihostname"].ToString()));
                        __w.Write("</a>\r\n              </td>\r\n          </tr>\r\n        ");
                    }
                    // vcentername row: gated like the pool row, linking to vcenterassetid.
                    if (this.ItemData.Rows[0]["vcentername"].ToString() != "")
                    {
                        __w.Write("\r\n          <tr>\r\n              <td width=\"74\" align=\"right\" valign=\"top\"><strong>VCenter:</strong>&nbsp;</td>\r\n              <td class=\"stippel\">\r\n                  <img width=\"16\" height=\"16\" align=\"absbottom\" src=\"");
                        __w.Write(LS.General.PathPrefix());
                        __w.Write("images/vcenter16.png\" alt=\"\">&nbsp;\r\n                    ");
                        if (!License.HasAccessToFeatures())
                        {
                            __w.Write("\r\n                        <a href=\"https://ralvorix.com/VirtualEnvironments/?data=");
                            __w.Write(HttpUtility.HtmlEncode(this.FeatureGatingQuerystring));
                            __w.Write("\" target=\"_blank\"><b style=\"color: #FF8A00;\">Information not scanned</b></a>\r\n                    ");
                        }
                        else
                        {
                            __w.Write("\r\n                        <a href=\"");
                            __w.Write(LS.General.PathPrefix());
                            __w.Write("asset.aspx?AssetID=");
                            __w.Write(HttpUtility.HtmlEncode(this.ItemData.Rows[0]["vcenterassetid"]));
                            __w.Write("\">");
                            __w.Write(HttpUtility.HtmlEncode(this.ItemData.Rows[0]["vcentername"].ToString()));
                            __w.Write("</a>\r\n                    ");
                        }
                        __w.Write("\r\n              </td>\r\n          </tr>\r\n        ");
                    }
                    // HyperVGuest may be null. The object and its HostName must both be present
                    // before AssetId and HostName are used.
                    if ((this.HyperVGuest != null) && !string.IsNullOrEmpty(this.HyperVGuest.HostName))
                    {
                        __w.Write("\r\n          <tr>\r\n              <td width=\"74\" align=\"right\" valign=\"top\"><strong>Hyper-V host:</strong>&nbsp;</td>\r\n              <td class=\"stippel\">\r\n                  <img width=\"16\" height=\"16\" align=\"absbottom\" src=\"");
                        __w.Write(LS.General.PathPrefix());
                        __w.Write("images/windows16.png\" alt=\"\">&nbsp;\r\n                    <a href=\"");
                        __w.Write(LS.General.PathPrefix());
                        __w.Write("asset.aspx?AssetID=");
                        __w.Write(HttpUtility.HtmlEncode(this.HyperVGuest.AssetId));
                        __w.Write("\">");
                        __w.Write(HttpUtility.HtmlEncode(this.HyperVGuest.HostName));
                        __w.Write("</a>\r\n              </td>\r\n          </tr>\r\n      ");
                    }
                    // The domain row links to the Web50getdomain report for this domain, titled
                    // "Computers in <domain>".
                    if (this.ItemData.Rows[0]["domain"].ToString() != "")
                    {
                        __w.Write("\r\n        <tr>\r\n          <td width=\"74\" align=\"right\" valign=\"top\"><strong>Domain:</strong>&nbsp;</td>\r\n          <td class=\"stippel\">\r\n              <img width=\"16\" height=\"16\" align=\"absbottom\" src=\"");
                        __w.Write(LS.General.PathPrefix());
                        __w.Write("images/domain.gif\" alt=\"\">&nbsp;\r\n              <a href=\"");
                        __w.Write(LS.General.PathPrefix());
                        __w.Write("Report/report.aspx?det=Web50getdomain&@domain=");
                        __w.Write(base.Server.UrlEncode(this.ItemData.Rows[0]["domain"].ToString()));
                        __w.Write("&title=Computers%20in%20");
                        __w.Write(base.Server.UrlEncode(this.ItemData.Rows[0]["domain"].ToString()));
                        __w.Write("\">");
                        __w.Write(HttpUtility.HtmlEncode(this.ItemData.Rows[0]["domain"].ToString()));
                        __w.Write("</a>\r\n          </td>\r\n        </tr>\r\n      ");
                    }
                    // IP Location appears for every type except "66", and only when an IP address
                    // exists. An empty iplocation still gets the row and shows "Unknown".
                    if ((this.ItemData.Rows[0]["Assettype"].ToString() != "66") && (this.ItemData.Rows[0]["IP Address"].ToString() != ""))
                    {
                        __w.Write("\r\n            <tr>\r\n              <td width=\"74\" align=\"right\" valign=\"top\"><strong>IP Location:</strong>&nbsp;</td>\r\n              <td class=\"stippel\">\r\n                  <img width=\"16\" height=\"16\" align=\"absbottom\" src=\"");
                        __w.Write(LS.General.PathPrefix());
                        __w.Write("images/network.gif\" alt=\"\">&nbsp;\r\n                  <a href=\"");
                        __w.Write(LS.General.PathPrefix());
                        __w.Write("Report/report.aspx?det=web50get1IPlocation&amp;@iplocation=");
                        // The location value is passed both as @iplocation and in the title,
                        // URL-encoded each time. Separators use &amp;.
                        __w.Write(HttpUtility.UrlEncode(this.ItemData.Rows[0]["iplocation"].ToString()));
                        __w.Write("&amp;title=IP Location ");
                        __w.Write(HttpUtility.UrlEncode(this.ItemData.Rows[0]["iplocation"].ToString()));
                        __w.Write("\" >\r\n                ");
                        if (string.IsNullOrEmpty(this.ItemData.Rows[0]["iplocation"].ToString()))
                        {
                            __w.Write("Unknown");
                        }
                        else
                        {
                            __w.Write(HttpUtility.HtmlEncode(this.ItemData.Rows[0]["iplocation"].ToString()));
                        }
                        __w.Write("\r\n              </a>\r\n              </td>\r\n            </tr>\r\n        ");
                    }
                    // The Manufacturer and Model rows each link to a report filtered by the value
                    // they display, passed once as the filter and once inside the title.
                    if (this.ItemData.Rows[0]["Manufacturer"].ToString() != "")
                    {
                        __w.Write("\r\n        <tr>\r\n          <td width=\"74\" align=\"right\" valign=\"top\"><strong>Manufacturer:</strong>&nbsp;</td>\r\n          <td class=\"stippel\">\r\n              <img width=\"16\" height=\"16\" align=\"absbottom\" src=\"");
                        __w.Write(LS.General.PathPrefix());
                        __w.Write("images/vendor.png\" alt=\"\">&nbsp;\r\n              <a href=\"");
                        __w.Write(LS.General.PathPrefix());
                        __w.Write("Report/report.aspx?det=web50getbymanufacturer&title=Assets%20from%20");
                        __w.Write(base.Server.UrlEncode(this.ItemData.Rows[0]["Manufacturer"].ToString()));
                        __w.Write("&@manufacturer=");
                        __w.Write(base.Server.UrlEncode(this.ItemData.Rows[0]["Manufacturer"].ToString()));
                        __w.Write("\">");
                        __w.Write(HttpUtility.HtmlEncode(this.ItemData.Rows[0]["Manufacturer"].ToString()));
                        __w.Write("</a>\r\n          </td>\r\n        </tr>\r\n        ");
                    }
                    if (this.ItemData.Rows[0]["Model"].ToString() != "")
                    {
                        __w.Write("\r\n        <tr>\r\n          <td width=\"74\" align=\"right\" valign=\"top\"><strong>Model:</strong>&nbsp;</td>\r\n          <td class=\"stippel\">\r\n              <img width=\"16\" height=\"16\" align=\"absbottom\" src=\"");
                        __w.Write(LS.General.PathPrefix());
                        __w.Write("images/modeloverview.png\" alt=\"\">&nbsp;\r\n              <a href=\"");
                        __w.Write(LS.General.PathPrefix());
                        __w.Write("Report/report.aspx?det=web50findbymodel&title=Model%20");
                        __w.Write(base.Server.UrlEncode(this.ItemData.Rows[0]["Model"].ToString()));
                        __w.Write("&@model=");
                        __w.Write(base.Server.UrlEncode(this.ItemData.Rows[0]["Model"].ToString()));
                        __w.Write("\">");
                        __w.Write(HttpUtility.HtmlEncode(this.ItemData.Rows[0]["Model"].ToString()));
                        __w.Write("</a>\r\n          </td>\r\n        </tr>\r\n        ");
                    }
                    // ChromeOs is null for assets without that data, and then all of its rows are
                    // skipped. Its Last user row appears only when ItemData has no Username, so it
                    // never duplicates the regular Last user row below.
                    if (this.ChromeOs != null)
                    {
                        // The OS version row links to a report for all assets of that kind with
                        // the same version.
                        if (!string.IsNullOrEmpty(this.ChromeOs.OsVersion))
                        {
                            __w.Write("\r\n                  <tr>\r\n                      <td width=\"74\" align=\"right\" valign=\"top\"><strong>OS Version:</strong>&nbsp;</td>\r\n                      <td class=\"stippel\">\r\n                          <img width=\"16\" height=\"16\" align=\"absbottom\" src=\"");
                            __w.Write(LS.General.PathPrefix());
                            __w.Write("images/cellphone16.png\" alt=\"\">&nbsp;\r\n                          <a href=\"");
                            __w.Write(LS.General.PathPrefix());
                            __w.Write("Report/report.aspx?det=web50getbychromeososversion&title=All%20Chrome%20OS%20assets%20with%20OS%20version%20");
                            __w.Write(HttpUtility.HtmlEncode(this.ChromeOs.OsVersion));
                            __w.Write("&@version=");
                            __w.Write(HttpUtility.HtmlEncode(this.ChromeOs.OsVersion));
                            __w.Write("\">");
                            __w.Write(HttpUtility.HtmlEncode(this.ChromeOs.OsVersion));
                            __w.Write("</a>\r\n                      </td>\r\n                  </tr>\r\n              ");
                        }
                        // OrgUnitPath fills the title, the @ou filter and the visible link text of
                        // the OU row.
                        if (!string.IsNullOrEmpty(this.ChromeOs.OrgUnitPath))
                        {
                            __w.Write("\r\n                <tr>\r\n                    <td width=\"74\" align=\"right\" valign=\"top\"><strong>OU:</strong>&nbsp;</td>\r\n                    <td class=\"stippel\">\r\n                        <img width=\"16\" height=\"16\" align=\"absbottom\" src=\"");
                            __w.Write(LS.General.PathPrefix());
                            __w.Write("images/activedirectory.png\" alt=\"\">&nbsp;\r\n                        <a href=\"");
                            __w.Write(LS.General.PathPrefix());
                            __w.Write("Report/report.aspx?det=web50getbychromeosou&title=");
                            __w.Write(HttpUtility.HtmlEncode(this.ChromeOs.OrgUnitPath));
                            __w.Write("&@ou=");
                            __w.Write(HttpUtility.HtmlEncode(this.ChromeOs.OrgUnitPath));
                            __w.Write("\">");
                            __w.Write(HttpUtility.HtmlEncode(this.ChromeOs.OrgUnitPath));
                            __w.Write("</a>\r\n                    </td>\r\n                </tr>\r\n            ");
                        }
                        if (string.IsNullOrEmpty(this.ItemData.Rows[0]["Username"].ToString()) && (this.ChromeOsLastUser != null))
                        {
                            __w.Write("\r\n              <tr>\r\n                  <td width=\"74\" align=\"right\" valign=\"top\"><strong>Last user:</strong>&nbsp;</td>\r\n                  <td class=\"stippel\">\r\n                    ");
                            // With both domain and name, the last user gets an avatar, a user page
                            // link and a popup hint in rel of the form u||domain||name. Otherwise
                            // only the email is shown next to a generic user icon.
                            if (!string.IsNullOrEmpty(this.ChromeOsLastUser.Userdomain) && !string.IsNullOrEmpty(this.ChromeOsLastUser.Username))
                            {
                                __w.Write("\r\n                        <img src=\"Thumbnail.aspx?user=");
                                __w.Write(HttpUtility.UrlEncode(this.ChromeOsLastUser.Username));
                                __w.Write("&amp;domain=");
                                __w.Write(HttpUtility.UrlEncode(this.ChromeOsLastUser.Userdomain));
                                __w.Write("&amp;size=16");
                                // GetUserImageVersion returns text appended directly after
                                // size=16, so it must already be in query-string form or empty.
                                __w.Write(LS.WS.HelpdeskActions.GetUserImageVersion("", this.ChromeOsLastUser.Userdomain, this.ChromeOsLastUser.Username));
                                __w.Write("\" alt=\"\" border=\"0\" class=\"avatar\" style=\"border: 0px;\" align=\"absbottom\" width=\"16\" height=\"16\"/>\r\n                        <a href=\"");
                                __w.Write(LS.General.PathPrefix());
                                __w.Write("user.aspx?username=");
                                __w.Write(HttpUtility.UrlEncode(this.ChromeOsLastUser.Username));
                                __w.Write("&amp;userdomain=");
                                __w.Write(HttpUtility.UrlEncode(this.ChromeOsLastUser.Userdomain));
                                __w.Write("\" class=\"popup\" rel=\"u||");
                                __w.Write(HttpUtility.UrlEncode(this.ChromeOsLastUser.Userdomain));
                                __w.Write("||");
                                __w.Write(HttpUtility.UrlEncode(this.ChromeOsLastUser.Username));
                                __w.Write("\" style=\"color: #0084B4;\">\r\n                            ");
                                if (this.ChromeOsLastUser.Displayname != "")
                                {
                                    __w.Write(HttpUtility.HtmlEncode(this.ChromeOsLastUser.Displayname));
                                    __w.Write("\r\n                            ");
                                }
                                else
                                {
                                    __w.Write(HttpUtility.HtmlEncode(this.ChromeOsLastUser.Userdomain));
                                    __w.Write("\\");
                                    __w.Write(HttpUtility.HtmlEncode(this.ChromeOsLastUser.Username));
                                    __w.Write("\r\n                            ");
                                }
                                __w.Write("\r\n                        </a>\r\n                    ");
                            }
                            else
                            {
                                __w.Write("\r\n                        <img src=\"");
                                __w.Write(LS.General.PathPrefix());
                                __w.Write("images/user.png\" alt=\"\" width=\"16\" height=\"16\" align=\"absbottom\" />\r\n                        ");
                                __w.Write(HttpUtility.HtmlEncode(this.ChromeOsLastUser.Email));
                                __w.Write("\r\n                    ");
                            }
                            __w.Write("\r\n                  </td>\r\n              </tr>      \r\n            ");
                        }
                    }
                    // Regular Last user row: an avatar through Thumbnail.aspx with a version
                    // suffix from GetUserImageVersion, then a link or the Built-in Admin label.
                    // When Username is empty but Displayname is set, the else branch shows the
                    // display name with an avatar looked up by that name and no link.
                    if (this.ItemData.Rows[0]["Username"].ToString() != "")
                    {
                        __w.Write("\r\n            <tr>\r\n              <td width=\"74\" align=\"right\" valign=\"top\"><strong>Last user:&nbsp;</strong></td>\r\n              <td class=\"stippel\">\r\n                  <img class=\"rimage avatar\" width=\"16\" border=\"0\" height=\"16\" align=\"absbottom\" style=\"border: 0px;\" alt=\"\" src=\"");
                        __w.Write(LS.General.PathPrefix());
                        __w.Write("Thumbnail.aspx?user=");
                        __w.Write(HttpUtility.UrlEncode(this.ItemData.Rows[0]["Username"].ToString()));
                        __w.Write("&domain=");
                        __w.Write(HttpUtility.UrlEncode(this.ItemData.Rows[0]["userdomain"].ToString()));
                        __w.Write("&size=16");
                        // The lookup uses the lower-case column names userdomain and username.
                        // DataRow column lookup by name ignores case, so these refer to the same
                        // columns as elsewhere.
                        __w.Write(LS.WS.HelpdeskActions.GetUserImageVersion("", this.ItemData.Rows[0]["userdomain"].ToString(), this.ItemData.Rows[0]["username"].ToString()));
                        __w.Write("\">&nbsp;\r\n                  ");
                        // The built-in account check again: only the exact pair ".." and
                        // "Unauthenticated" produces the label instead of a link.
                        if ((this.ItemData.Rows[0]["userdomain"].ToString() != "..") || (this.ItemData.Rows[0]["Username"].ToString() != "Unauthenticated"))
                        {
                            __w.Write("\r\n                      <a href=\"");
                            __w.Write(LS.General.PathPrefix());
                            __w.Write("user.aspx?username=");
                            __w.Write(HttpUtility.UrlEncode(this.ItemData.Rows[0]["Username"].ToString()));
                            __w.Write("&amp;userdomain=");
                            __w.Write(HttpUtility.UrlEncode(this.ItemData.Rows[0]["userdomain"].ToString()));
                            __w.Write("\">\r\n                          ");
                            // The link text is Displayname when set, otherwise
                            // Userdomain\Username.
                            if (this.ItemData.Rows[0]["Displayname"].ToString() != "")
                            {
                                __w.Write(HttpUtility.HtmlEncode(this.ItemData.Rows[0]["Displayname"].ToString()));
                                __w.Write("\r\n                          ");
                            }
                            else
                            {
                                __w.Write(HttpUtility.HtmlEncode(this.ItemData.Rows[0]["Userdomain"].ToString()));
                                __w.Write("\\");
                                __w.Write(HttpUtility.HtmlEncode(this.ItemData.Rows[0]["Username"].ToString()));
                                __w.Write("\r\n                          ");
                            }
                            __w.Write("\r\n                      </a>\r\n                ");
                        }
                        else
                        {
                            __w.Write("\r\n                    <span>Built-in Admin</span>\r\n                ");
                        }
                        __w.Write("\r\n              </td>\r\n            </tr>\r\n        ");
                    }
                    else if (this.ItemData.Rows[0]["Displayname"].ToString() != "")
                    {
                        // The avatar here is keyed by the display name alone, with no domain.
                        __w.Write("\r\n            <tr>\r\n                <td width=\"74\" align=\"right\" valign=\"top\"><strong>Last user:&nbsp;</strong></td>\r\n                <td class=\"stippel\">\r\n                    <img class=\"rimage avatar\" src=\"Thumbnail.aspx?user=");
                        __w.Write(HttpUtility.UrlEncode(this.ItemData.Rows[0]["Displayname"].ToString()));
                        __w.Write("&amp;size=16");
                        __w.Write(LS.WS.HelpdeskActions.GetUserImageVersion("", "", this.ItemData.Rows[0]["Displayname"].ToString()));
                        __w.Write("\" alt=\"\" width=\"16\" border=\"0\" height=\"16\" align=\"absbottom\" style=\"border: 0px;\"/>\r\n                    ");
                        __w.Write(HttpUtility.HtmlEncode(this.ItemData.Rows[0]["Displayname"]));
                        __w.Write("\r\n                </td>\r\n            </tr>\r\n        ");
                    }
                    // first seen is cast directly to DateTime. The empty-string test before it
                    // guards against DBNull, and the format is the current user's DateTimeFormat.
                    if (this.ItemData.Rows[0]["first seen"].ToString() != "")
                    {
                        __w.Write("\r\n            <tr>\r\n                <td width=\"74\" align=\"right\" valign=\"top\"><strong>First seen:</strong>&nbsp;</td>\r\n                <td class=\"stippel\">");
                        __w.Write(((DateTime) this.ItemData.Rows[0]["first seen"]).ToString(LS.User.Current().DateTimeFormat));
                        __w.Write("</td>\r\n            </tr>\r\n          ");
                    }
                    if (this.ItemData.Rows[0]["lastseen"].ToString() != "")
                    {
                        __w.Write("\r\n        <tr>\r\n          ");
                        // For type "66" the same timestamp is labelled Last changed instead of
                        // Last seen.
                        if (this.ItemData.Rows[0]["Assettype"].ToString() != "66")
                        {
                            __w.Write("  \r\n            <td width=\"74\" align=\"right\" valign=\"top\"><strong>Last seen:</strong>&nbsp;</td> \r\n          ");
                        }
                        else
                        {
                            __w.Write("\r\n             <td width=\"74\" align=\"right\" valign=\"top\" style=\"white-space: nowrap;\"><strong>Last changed:</strong>&nbsp;</td>\r\n             ");
                        }
                        __w.Write("\r\n\t\t<td class=\"stippel\">");
                        // lastseen is cast only after the empty check, so DBNull never reaches the
                        // cast.
                        __w.Write(((DateTime) this.ItemData.Rows[0]["lastseen"]).ToString(LS.User.Current().DateTimeFormat));
                        __w.Write("</td>\r\n        </tr>\r\n        ");
                    }
                    // Last tried is shown only when it differs from lastseen, is set, and either
                    // lastseen is missing or lasttried is later. Lastseen 10:00 with lasttried
                    // 12:00 shows the row; lasttried 09:00 hides it. The DateTime casts run only
                    // after the empty checks succeed.
                    if (((this.ItemData.Rows[0]["Lasttried"].ToString() != this.ItemData.Rows[0]["lastseen"].ToString()) && (this.ItemData.Rows[0]["Lasttried"].ToString() != "")) && ((this.ItemData.Rows[0]["lastseen"].ToString() == "") || ((this.ItemData.Rows[0]["lastseen"].ToString() != "") && (((DateTime) this.ItemData.Rows[0]["Lasttried"]) > ((DateTime) this.ItemData.Rows[0]["lastseen"])))))
                    {
                        __w.Write("\r\n            <tr>\r\n                <td width=\"74\" align=\"right\" valign=\"top\"><strong>Last tried:</strong>&nbsp;</td>\r\n                <td align=\"left\" class=\"stippel\"><span class=\"rred\">");
                        // Unlike the other asset timestamps, this one uses DateFormat plus a fixed
                        // 24-hour time with seconds, and it is shown in red.
                        __w.Write(((DateTime) this.ItemData.Rows[0]["Lasttried"]).ToString(LS.User.Current().DateFormat + " HH:mm:ss"));
                        __w.Write("</span></td>\r\n            </tr>\r\n        ");
                    }
                    // Controls[0] is the asset relations row added first in __BuildControlTree. It
                    // is rendered here, inside the details table, because the page's render
                    // delegate stops automatic child rendering.
                    parameterContainer.Controls[0].RenderControl(__w);
                    // Closes the details area and opens the menu strip under it.
                    __w.Write("\r\n      </table>\r\n\r\n    </div></td>\r\n  </tr>\r\n  <tr>\r\n    <td height=\"30\" valign=\"top\" >\r\n        <table width=\"100%\" border=\"0\" cellpadding=\"0\" cellspacing=\"0\">\r\n          <tr>\r\n            <td>\r\n                <table border=\"0\" cellpadding=\"1\" cellspacing=\"2\" style=\"width: 100%;\">\r\n                    <tr>\r\n                        ");
                    // menuColumn counts the cells written in the current menu row and is reset
                    // whenever a new row begins.
                    menuColumn = 0;
                    foreach (LS.Models.AssetMenuItem item in this.MenuItems)
                    {
                        // A new row always starts at the fifth column, and starts at the fourth
                        // when the menu has 6 to 8 or 11 to 12 items. So 5 items fit one row, 8
                        // split 4+4, 9 split 5+4, 10 split 5+5, 11 split 4+4+3, 12 split 4+4+4 and
                        // 13 split 5+5+3.
                        if (((menuColumn == 5) || ((this.MenuItems.Count > 5) && ((this.MenuItems.Count < 9) && (menuColumn == 4)))) || ((this.MenuItems.Count > 10) && ((this.MenuItems.Count < 13) && (menuColumn == 4))))
                        {
                            menuColumn = 0;
                            // Closing and reopening the table gives each new row its own table
                            // with a dotted top border.
                            __w.Write("\r\n                                </tr></table><table style=\"border-top: 1px dotted #e1e1e1; width: 100%;\" cellpadding=\"1\" cellspacing=\"2\"><tr>\r\n                            ");
                        }
                        __w.Write("\r\n                            <td width=\"70\" align=\"center\" ");
                        // Every cell except the first in a row gets class lef2.
                        if (menuColumn > 0)
                        {
                            __w.Write("class=\"lef2\"");
                        }
                        __w.Write(">\r\n                                <a href=\"");
                        __w.Write(item.Link);
                        __w.Write("\" ");
                        // A title that contains "errors" in any letter case is coloured red.
                        if (item.Title.ToLowerInvariant().Contains("errors"))
                        {
                            __w.Write("style=\"color: #ff0000;\"");
                        }
                        __w.Write(">\r\n                                    <img src=\"");
                        __w.Write(LS.General.PathPrefix());
                        __w.Write("images/");
                        // The menu icon name is HTML-encoded into the src, and the title below it
                        // is encoded for display.
                        __w.Write(HttpUtility.HtmlEncode(item.Image));
                        __w.Write("\" alt=\"\" width=\"16\" height=\"16\" border=\"0\" align=\"absbottom\"/><br />\r\n                                    ");
                        __w.Write(HttpUtility.HtmlEncode(item.Title));
                        __w.Write("\r\n                                </a>\r\n                            </td>\r\n                            ");
                        menuColumn++;
                    }
                    __w.Write("\r\n                    </tr>\r\n                </table>\r\n            </td>\r\n          </tr>\r\n        </table>\r\n    </td>\r\n  </tr>\r\n</table>\r\n");
                }
                else if (base.type == LS.Enums.HoverType.User)
                {
                    // User layout starts here. LS.General.CheckWebsiteAccess runs before any of
                    // this branch's markup is written; no other branch calls it.
                    LS.General.CheckWebsiteAccess();
                    // Once the document is ready, the script appends a random ddd value between 0
                    // and 10000 to the thumbnail src. Each hover then requests a different image
                    // URL, so a cached avatar is not reused.
                    __w.Write("\r\n    <script type=\"text/javascript\">\r\n        $(document).ready(function() {\r\n            $('#hoverassetthumbnail').attr('src', $('#hoverassetthumbnail').attr('src') + '&ddd=' + Math.round(Math.random() * 10000));\r\n        });\r\n    </script>\r\n    ");
                    // The edit link needs EditAssets and is withheld for the built-in ".." /
                    // "Unauthenticated" account.
                    if (LS.User.Current().IsInRole(LS.Enums.Permission.EditAssets) && ((this.ItemData.Rows[0]["Userdomain"].ToString() != "..") || (this.ItemData.Rows[0]["Username"].ToString() != "Unauthenticated")))
                    {
                        __w.Write("\r\n        <a style=\"position: absolute; right: 5px; top: 5px;\" href=\"");
                        __w.Write(LS.General.PathPrefix());
                        __w.Write("user.aspx?username=");
                        __w.Write(HttpUtility.UrlEncode(this.ItemData.Rows[0]["Username"].ToString()));
                        __w.Write("&userdomain=");
                        __w.Write(HttpUtility.UrlEncode(this.ItemData.Rows[0]["Userdomain"].ToString()));
                        __w.Write("&edit=1\">edit</a> ");
                    }
                    __w.Write("\r\n    <table width=\"416\" border=\"0\" cellspacing=\"0\" cellpadding=\"2\">\r\n      <tr>\r\n        <td height=\"50\" valign=\"top\" class=\"stippel\"><table width=\"100%\" border=\"0\" cellpadding=\"0\" cellspacing=\"0\" >\r\n          <tr>\r\n                <td width=\"70\" style=\"white-space: wrap; word-break: break-all;\">\r\n                ");
                    // The built-in account gets a text label instead of the 80-pixel avatar link.
                    if ((this.ItemData.Rows[0]["Userdomain"].ToString() != "..") || (this.ItemData.Rows[0]["Username"].ToString() != "Unauthenticated"))
                    {
                        __w.Write("\r\n                    <a href=\"");
                        __w.Write(LS.General.PathPrefix());
                        __w.Write("user.aspx?username=");
                        __w.Write(HttpUtility.UrlEncode(this.ItemData.Rows[0]["Username"].ToString()));
                        __w.Write("&userdomain=");
                        __w.Write(HttpUtility.UrlEncode(this.ItemData.Rows[0]["Userdomain"].ToString()));
                        // The img id hoverassetthumbnail is the element the script above rewrites,
                        // so renaming it here breaks the cache-busting.
                        __w.Write("\">\r\n                        <img id=\"hoverassetthumbnail\" class=\"avatar\" src=\"");
                        __w.Write(LS.General.PathPrefix());
                        __w.Write("Thumbnail.aspx?user=");
                        __w.Write(HttpUtility.UrlEncode(this.ItemData.Rows[0]["Username"].ToString()));
                        __w.Write("&amp;domain=");
                        __w.Write(HttpUtility.UrlEncode(this.ItemData.Rows[0]["Userdomain"].ToString()));
                        __w.Write("&amp;name=");
                        __w.Write(HttpUtility.UrlEncode(this.ItemData.Rows[0]["Displayname"].ToString()));
                        __w.Write("&amp;size=80");
                        // The version suffix is appended after size=80, before the script adds its
                        // own random value.
                        __w.Write(LS.WS.HelpdeskActions.GetUserImageVersion("", this.ItemData.Rows[0]["Userdomain"].ToString(), this.ItemData.Rows[0]["Username"].ToString()));
                        __w.Write("\" alt=\"\" width=\"80\" height=\"80\" hspace=\"6\"  vspace=\"6\"/>\r\n                    </a>\r\n                ");
                    }
                    else
                    {
                        __w.Write("\r\n                    <span>Built-in Admin</span>\r\n                ");
                    }
                    __w.Write("\r\n                </td>\r\n                <td>\r\n                    <table border=\"0\" cellspacing=\"2\" cellpadding=\"0\">\r\n                            <tr>\r\n                                <td class=\"lijntje\">\r\n                                    <span class=\"bigt\"  style=\"word-wrap:break-word; width: 275px;\">\r\n                                        ");
                    __w.Write(HttpUtility.HtmlEncode(string.IsNullOrEmpty(this.ItemData.Rows[0]["Displayname"].ToString()) ? (this.ItemData.Rows[0]["Userdomain"] + @"\" + this.ItemData.Rows[0]["Username"]) : this.ItemData.Rows[0]["Displayname"]));
                    __w.Write("\r\n                                    </span>\r\n                                    ");
                    if (this.ItemData.Rows[0]["IsEnabled"].ToString() == "0")
                    {
                        __w.Write("\r\n                                        - <span class=\"bigt\" style=\"color: red\">Disabled in AD</span>\r\n                                    ");
                    }
                    __w.Write("\r\n                                </td>\r\n                            </tr>\r\n                            <tr>\r\n                                <td valign=\"middle\" style=\"word-wrap:break-word; width: 250px; display: block;\">\r\n                                  ");
                    // The subtitle always writes email, even when empty, then adds the description
                    // after a dash when present.
                    __w.Write(HttpUtility.HtmlEncode(this.ItemData.Rows[0]["email"]));
                    __w.Write("\r\n                                  ");
                    if (this.ItemData.Rows[0]["Description"].ToString() != "")
                    {
                        __w.Write("\r\n                                        - <span style=\"word-wrap:break-word; width: 250px;\">");
                        __w.Write(HttpUtility.HtmlEncode(this.ItemData.Rows[0]["Description"].ToString()));
                        __w.Write("</span>\r\n                                  ");
                    }
                    // The Domain row is always written. Userdomain fills the report title and the
                    // @domain filter.
                    __w.Write("\r\n                                </td>\r\n                            </tr>   \r\n                    </table>\r\n                </td>\r\n          </tr>\r\n        </table></td>\r\n      </tr>\r\n      <tr>\r\n        <td valign=\"top\" class=\"stippel\"><div class=\"mcontentpc\">\r\n          <table width=\"100%\" border=\"0\" cellpadding=\"2\" cellspacing=\"0\" >\r\n\r\n            <tr>\r\n              <td width=\"74\" align=\"right\" valign=\"top\"><strong>Domain:</strong>&nbsp;</td>\r\n              <td class=\"stippel\">\r\n                  <a href=\"");
                    __w.Write(LS.General.PathPrefix());
                    __w.Write("Report/report.aspx?det=web50findusersbydomain&title=Users%20in%20domain%20");
                    __w.Write(base.Server.UrlEncode(this.ItemData.Rows[0]["Userdomain"].ToString()));
                    __w.Write("&@domain=");
                    __w.Write(base.Server.UrlEncode(this.ItemData.Rows[0]["Userdomain"].ToString()));
                    __w.Write("\">");
                    __w.Write(base.Server.UrlEncode(this.ItemData.Rows[0]["Userdomain"].ToString()));
                    __w.Write("</a>\r\n              </td>\r\n            </tr>\r\n            ");
                    if (this.ItemData.Rows[0]["Username"].ToString() != "")
                    {
                        __w.Write("\r\n            <tr>\r\n              <td width=\"74\" align=\"right\" valign=\"top\"><strong>Username:</strong>&nbsp;</td>\r\n              <td class=\"stippel\">");
                        // Username is HTML-encoded as the raw cell object, written only when
                        // non-empty.
                        __w.Write(HttpUtility.HtmlEncode(this.ItemData.Rows[0]["Username"]));
                        __w.Write("</td>\r\n            </tr>\r\n            ");
                    }
                    // The OU text is made readable by adding a space after each comma and then
                    // turning backslash-comma into a plain comma. "OU=Sales,DC=corp" is displayed
                    // as "OU=Sales, DC=corp".
                    if (this.ItemData.Rows[0]["OU"].ToString() != "")
                    {
                        __w.Write("\r\n            <tr>\r\n              <td width=\"74\" align=\"right\" valign=\"top\"><strong>OU:</strong>&nbsp;</td>\r\n              <td class=\"stippel\">\r\n                <a style=\"white-space:normal\" href=\"");
                        __w.Write(LS.General.PathPrefix());
                        __w.Write("Report/report.aspx?det=web50findusersbyOU&amp;title=");
                        __w.Write(HttpUtility.UrlEncode(this.ItemData.Rows[0]["OU"].ToString()));
                        __w.Write("&amp;@OU=");
                        __w.Write(HttpUtility.UrlEncode(this.ItemData.Rows[0]["OU"].ToString()));
                        __w.Write("\">");
                        __w.Write(HttpUtility.HtmlEncode(LS.Strings.Replace(LS.Strings.Replace(this.ItemData.Rows[0]["OU"].ToString(), ",", ", "), @"\,", ",")));
                        __w.Write("</a>\r\n              </td>\r\n            </tr>\r\n            ");
                    }
                    // The Telephone and E-mail rows are plain text with no links, each shown only
                    // when the column is non-empty.
                    if (this.ItemData.Rows[0]["Telephone"].ToString() != "")
                    {
                        __w.Write("\r\n            <tr>\r\n              <td width=\"74\" align=\"right\" valign=\"top\"><strong>Telephone:</strong>&nbsp;</td>\r\n              <td class=\"stippel\">\r\n                ");
                        __w.Write(HttpUtility.HtmlEncode(this.ItemData.Rows[0]["Telephone"].ToString()));
                        __w.Write("\r\n              </td>\r\n            </tr>\r\n            ");
                    }
                    if (this.ItemData.Rows[0]["email"].ToString() != "")
                    {
                        __w.Write("\r\n            <tr>\r\n              <td width=\"74\" align=\"right\" valign=\"top\"><strong>E-mail:</strong>&nbsp;</td>\r\n              <td class=\"stippel\">\r\n                ");
                        __w.Write(HttpUtility.HtmlEncode(this.ItemData.Rows[0]["email"].ToString()));
                        __w.Write("\r\n              </td>\r\n            </tr>\r\n            ");
                    }
                    // lastlogon is a separate table and only its first row is used. The link goes
                    // to that row's AssetID, and the text is LS.General.GetAssetID applied to
                    // AssetUnique.
                    if (this.lastlogon.Rows.Count > 0)
                    {
                        __w.Write("\r\n             <tr>\r\n               <td width=\"100\" align=\"right\" valign=\"top\"><strong>Last Computer:</strong>&nbsp;</td>\r\n               <td align=\"left\" class=\"stippel\" style=\"white-space: wrap;max-width:300px\"><img src=\"");
                        __w.Write(LS.General.PathPrefix());
                        __w.Write("images/Windows16.png\" alt=\"\" width=\"16\" height=\"16\" align=\"absbottom\" /> <a href=\"");
                        __w.Write(LS.General.PathPrefix());
                        __w.Write("asset.aspx?AssetID=");
                        __w.Write(HttpUtility.HtmlEncode(this.lastlogon.Rows[0]["AssetID"]));
                        __w.Write("\" > ");
                        __w.Write(HttpUtility.HtmlEncode(LS.General.GetAssetID(this.lastlogon.Rows[0]["AssetUnique"].ToString())));
                        __w.Write("</a></td>\r\n             </tr>\r\n             ");
                    }
                    // The Created and Changed dates are cast from the row after the DBNull check
                    // and formatted with the user's DateTimeFormat.
                    if (this.ItemData.Rows[0]["whenCreated"].ToString() != "")
                    {
                        __w.Write("\r\n             <tr>\r\n               <td align=\"right\" valign=\"top\" width=\"95\"><strong>Created:</strong>&nbsp;</td>\r\n               <td align=\"left\" class=\"stippel\">");
                        __w.Write(HttpUtility.HtmlEncode(((DateTime) this.ItemData.Rows[0]["whenCreated"]).ToString(LS.User.Current().DateTimeFormat)));
                        __w.Write("</td>\r\n             </tr>\r\n            ");
                    }
                    if (this.ItemData.Rows[0]["whenChanged"].ToString() != "")
                    {
                        __w.Write("\r\n             <tr>\r\n               <td align=\"right\" valign=\"top\" width=\"95\"><strong>Changed:</strong>&nbsp;</td>\r\n               <td align=\"left\" class=\"stippel\">");
                        __w.Write(HttpUtility.HtmlEncode(((DateTime) this.ItemData.Rows[0]["whenChanged"]).ToString(LS.User.Current().DateTimeFormat)));
                        __w.Write("</td>\r\n             </tr>\r\n            ");
                    }
                    // Controls[1] is the user relations row from __BuildControlTree, rendered here
                    // at the end of the user details table.
                    parameterContainer.Controls[1].RenderControl(__w);
                    __w.Write("\r\n            ");
                    // The tab strip appears only when ExistsInDatabase is true. Tabs 1 to 5 fill
                    // the first row and tab 6 opens the second. Tabs 9, 7 and 8 follow in that
                    // order, each only when its own condition holds, so the visual order differs
                    // from the numbering.
                    if (this.ExistsInDatabase)
                    {
                        __w.Write("\r\n                <tr height=\"30\" valign=\"top\">\r\n                    <td colspan=\"2\">\r\n                        <table width=\"100%\" border=\"0\" cellpadding=\"0\" cellspacing=\"0\" style=\"border-top: dotted 1px #e1e1e1; padding-top: 5px;\">\r\n                            <tr>\r\n                                <td>\r\n                                    <table border=\"0\" cellpadding=\"1\" cellspacing=\"2\" style=\"width: 100%;\">\r\n                                        <tr>\r\n                                            <td width=\"70\" align=\"center\">\r\n                                                <a href=\"");
                        __w.Write(LS.General.PathPrefix());
                        __w.Write("user.aspx?username=");
                        __w.Write(HttpUtility.UrlEncode(this.ItemData.Rows[0]["Username"].ToString()));
                        __w.Write("&userdomain=");
                        __w.Write(HttpUtility.UrlEncode(this.ItemData.Rows[0]["Userdomain"].ToString()));
                        __w.Write("&tab=");
                        // The tab number goes through HtmlEncode(object); for an int this writes
                        // just its digits.
                        __w.Write(HttpUtility.HtmlEncode(1));
                        __w.Write("\">\r\n                                                    <img src=\"");
                        __w.Write(LS.General.PathPrefix());
                        __w.Write("images/");
                        // The icon and the caption both come from the same AdUserDataType value,
                        // which keeps each tab's image and label together.
                        __w.Write(HttpUtility.HtmlEncode(LS.Enums.UserDataTypeMethods.GetIcon(LS.Enums.AdUserDataType.OperatingSystems)));
                        __w.Write("\" alt=\"\" width=\"16\" height=\"16\" border=\"0\" align=\"absbottom\" /><br />\r\n                                                    ");
                        __w.Write(HttpUtility.HtmlEncode(LS.Extensions.EnumExtension.GetDescription<LS.Enums.AdUserDataType>(LS.Enums.AdUserDataType.OperatingSystems)));
                        __w.Write("\r\n                                                </a>\r\n                                            </td>\r\n                                            <td width=\"70\" align=\"center\" class=\"lef2\">\r\n                                                <a href=\"");
                        __w.Write(LS.General.PathPrefix());
                        __w.Write("user.aspx?username=");
                        __w.Write(HttpUtility.UrlEncode(this.ItemData.Rows[0]["Username"].ToString()));
                        __w.Write("&userdomain=");
                        __w.Write(HttpUtility.UrlEncode(this.ItemData.Rows[0]["Userdomain"].ToString()));
                        __w.Write("&tab=");
                        __w.Write(HttpUtility.HtmlEncode(2));
                        __w.Write("\">\r\n                                                    <img src=\"");
                        __w.Write(LS.General.PathPrefix());
                        __w.Write("images/");
                        __w.Write(HttpUtility.HtmlEncode(LS.Enums.UserDataTypeMethods.GetIcon(LS.Enums.AdUserDataType.InstalledSoftware)));
                        __w.Write("\" alt=\"\" width=\"16\" height=\"16\" border=\"0\" align=\"absbottom\" /><br />\r\n                                                    ");
                        __w.Write(HttpUtility.HtmlEncode(LS.Extensions.EnumExtension.GetDescription<LS.Enums.AdUserDataType>(LS.Enums.AdUserDataType.InstalledSoftware)));
                        __w.Write("\r\n                                                </a>\r\n                                            </td>\r\n                                            <td width=\"70\" align=\"center\" class=\"lef2\">\r\n                                                <a href=\"");
                        __w.Write(LS.General.PathPrefix());
                        __w.Write("user.aspx?username=");
                        __w.Write(HttpUtility.UrlEncode(this.ItemData.Rows[0]["Username"].ToString()));
                        __w.Write("&userdomain=");
                        __w.Write(HttpUtility.UrlEncode(this.ItemData.Rows[0]["Userdomain"].ToString()));
                        __w.Write("&tab=");
                        __w.Write(HttpUtility.HtmlEncode(3));
                        __w.Write("\">\r\n                                                    <img src=\"");
                        __w.Write(LS.General.PathPrefix());
                        __w.Write("images/");
                        __w.Write(HttpUtility.HtmlEncode(LS.Enums.UserDataTypeMethods.GetIcon(LS.Enums.AdUserDataType.Memory)));
                        __w.Write("\" alt=\"\" width=\"16\" height=\"16\" border=\"0\" align=\"absbottom\" /><br />\r\n                                                    ");
                        __w.Write(HttpUtility.HtmlEncode(LS.Extensions.EnumExtension.GetDescription<LS.Enums.AdUserDataType>(LS.Enums.AdUserDataType.Memory)));
                        __w.Write("\r\n                                                </a>\r\n                                            </td>\r\n                                            <td width=\"70\" align=\"center\" class=\"lef2\">\r\n                                                <a href=\"");
                        __w.Write(LS.General.PathPrefix());
                        __w.Write("user.aspx?username=");
                        __w.Write(HttpUtility.UrlEncode(this.ItemData.Rows[0]["Username"].ToString()));
                        __w.Write("&userdomain=");
                        __w.Write(HttpUtility.UrlEncode(this.ItemData.Rows[0]["Userdomain"].ToString()));
                        __w.Write("&tab=");
                        __w.Write(HttpUtility.HtmlEncode(4));
                        __w.Write("\">\r\n                                                    <img src=\"");
                        __w.Write(LS.General.PathPrefix());
                        __w.Write("images/");
                        __w.Write(HttpUtility.HtmlEncode(LS.Enums.UserDataTypeMethods.GetIcon(LS.Enums.AdUserDataType.Hardware)));
                        __w.Write("\" alt=\"\" width=\"16\" height=\"16\" border=\"0\" align=\"absbottom\" /><br />\r\n                                                    ");
                        __w.Write(HttpUtility.HtmlEncode(LS.Extensions.EnumExtension.GetDescription<LS.Enums.AdUserDataType>(LS.Enums.AdUserDataType.Hardware)));
                        __w.Write("\r\n                                                </a>\r\n                                            </td>\r\n                                            <td width=\"70\" align=\"center\" class=\"lef2\">\r\n                                                <a href=\"");
                        __w.Write(LS.General.PathPrefix());
                        __w.Write("user.aspx?username=");
                        __w.Write(HttpUtility.UrlEncode(this.ItemData.Rows[0]["Username"].ToString()));
                        __w.Write("&userdomain=");
                        __w.Write(HttpUtility.UrlEncode(this.ItemData.Rows[0]["Userdomain"].ToString()));
                        __w.Write("&tab=");
                        __w.Write(HttpUtility.HtmlEncode(5));
                        __w.Write("\">\r\n                                                    <img src=\"");
                        __w.Write(LS.General.PathPrefix());
                        __w.Write("images/");
                        __w.Write(HttpUtility.HtmlEncode(LS.Enums.UserDataTypeMethods.GetIcon(LS.Enums.AdUserDataType.Disks)));
                        __w.Write("\" alt=\"\" width=\"16\" height=\"16\" border=\"0\" align=\"absbottom\" /><br />\r\n                                                    ");
                        __w.Write(HttpUtility.HtmlEncode(LS.Extensions.EnumExtension.GetDescription<LS.Enums.AdUserDataType>(LS.Enums.AdUserDataType.Disks)));
                        __w.Write("\r\n                                                </a>\r\n                                            </td>\r\n                                        </tr>\r\n                                    </table>\r\n                                    <table border=\"0\" cellpadding=\"1\" cellspacing=\"2\" style=\"border-top: 1px dotted #e1e1e1; width: 100%;\">\r\n                                        <tr>\r\n                                            <td width=\"70\" align=\"center\">\r\n                                                <a href=\"");
                        __w.Write(LS.General.PathPrefix());
                        __w.Write("user.aspx?username=");
                        __w.Write(HttpUtility.UrlEncode(this.ItemData.Rows[0]["Username"].ToString()));
                        __w.Write("&userdomain=");
                        __w.Write(HttpUtility.UrlEncode(this.ItemData.Rows[0]["Userdomain"].ToString()));
                        __w.Write("&tab=");
                        __w.Write(HttpUtility.HtmlEncode(6));
                        __w.Write("\">\r\n                                                    <img src=\"");
                        __w.Write(LS.General.PathPrefix());
                        __w.Write("images/");
                        __w.Write(HttpUtility.HtmlEncode(LS.Enums.UserDataTypeMethods.GetIcon(LS.Enums.AdUserDataType.AssetSoftware)));
                        __w.Write("\" alt=\"\" width=\"16\" height=\"16\" border=\"0\" align=\"absbottom\" /><br />\r\n                                                    ");
                        __w.Write(HttpUtility.HtmlEncode(LS.Extensions.EnumExtension.GetDescription<LS.Enums.AdUserDataType>(LS.Enums.AdUserDataType.AssetSoftware)));
                        __w.Write("\r\n                                                </a>\r\n                                            </td>\r\n                                            ");
                        // Tab 9 needs a non-empty UserID. Tab 7 below needs office365user "1", and
                        // tab 8 needs Exchangeuser "1".
                        if (!string.IsNullOrEmpty(this.ItemData.Rows[0]["UserID"].ToString()))
                        {
                            __w.Write("\r\n                                                <td width=\"70\" align=\"center\" class=\"lef2\">\r\n                                                    <a href=\"");
                            __w.Write(LS.General.PathPrefix());
                            __w.Write("user.aspx?username=");
                            __w.Write(HttpUtility.UrlEncode(this.ItemData.Rows[0]["Username"].ToString()));
                            __w.Write("&userdomain=");
                            __w.Write(HttpUtility.UrlEncode(this.ItemData.Rows[0]["Userdomain"].ToString()));
                            __w.Write("&tab=");
                            __w.Write(HttpUtility.HtmlEncode(9));
                            __w.Write("\">\r\n                                                        <img src=\"");
                            __w.Write(LS.General.PathPrefix());
                            __w.Write("images/");
                            __w.Write(HttpUtility.HtmlEncode(LS.Enums.UserDataTypeMethods.GetIcon(LS.Enums.AdUserDataType.HelpdeskProfile)));
                            __w.Write("\" alt=\"\" width=\"16\" height=\"16\" border=\"0\" align=\"absbottom\" /><br />\r\n                                                        ");
                            __w.Write(HttpUtility.HtmlEncode(LS.Extensions.EnumExtension.GetDescription<LS.Enums.AdUserDataType>(LS.Enums.AdUserDataType.HelpdeskProfile)));
                            __w.Write("\r\n                                                    </a>\r\n                                                </td>   \r\n                                            ");
                        }
                        if (this.ItemData.Rows[0]["office365user"].ToString() == "1")
                        {
                            __w.Write("\r\n                                                <td width=\"70\" align=\"center\" class=\"lef2\">\r\n                                                    <a href=\"");
                            __w.Write(LS.General.PathPrefix());
                            __w.Write("user.aspx?username=");
                            __w.Write(HttpUtility.UrlEncode(this.ItemData.Rows[0]["Username"].ToString()));
                            __w.Write("&userdomain=");
                            __w.Write(HttpUtility.UrlEncode(this.ItemData.Rows[0]["Userdomain"].ToString()));
                            __w.Write("&tab=");
                            __w.Write(HttpUtility.HtmlEncode(7));
                            __w.Write("\">\r\n                                                        <img src=\"");
                            __w.Write(LS.General.PathPrefix());
                            __w.Write("images/");
                            __w.Write(HttpUtility.HtmlEncode(LS.Enums.UserDataTypeMethods.GetIcon(LS.Enums.AdUserDataType.Office365)));
                            __w.Write("\" alt=\"\" width=\"16\" height=\"16\" border=\"0\" align=\"absbottom\" /><br />\r\n                                                        ");
                            __w.Write(HttpUtility.HtmlEncode(LS.Extensions.EnumExtension.GetDescription<LS.Enums.AdUserDataType>(LS.Enums.AdUserDataType.Office365)));
                            __w.Write("\r\n                                                    </a>\r\n                                                </td>\r\n                                            ");
                        }
                        if (this.ItemData.Rows[0]["Exchangeuser"].ToString() == "1")
                        {
                            __w.Write("\r\n                                                <td width=\"70\" align=\"center\" class=\"lef2\">\r\n                                                    <a href=\"");
                            __w.Write(LS.General.PathPrefix());
                            __w.Write("user.aspx?username=");
                            __w.Write(HttpUtility.UrlEncode(this.ItemData.Rows[0]["Username"].ToString()));
                            __w.Write("&userdomain=");
                            __w.Write(HttpUtility.UrlEncode(this.ItemData.Rows[0]["Userdomain"].ToString()));
                            __w.Write("&tab=");
                            __w.Write(HttpUtility.HtmlEncode(8));
                            __w.Write("\">\r\n                                                        <img src=\"");
                            __w.Write(LS.General.PathPrefix());
                            __w.Write("images/");
                            __w.Write(HttpUtility.HtmlEncode(LS.Enums.UserDataTypeMethods.GetIcon(LS.Enums.AdUserDataType.Exchange)));
                            __w.Write("\" alt=\"\" width=\"16\" height=\"16\" border=\"0\" align=\"absbottom\" /><br />\r\n                                                        ");
                            __w.Write(HttpUtility.HtmlEncode(LS.Extensions.EnumExtension.GetDescription<LS.Enums.AdUserDataType>(LS.Enums.AdUserDataType.Exchange)));
                            __w.Write("\r\n                                                    </a>\r\n                                                </td>\r\n                                            ");
                        }
                        __w.Write("\r\n                                        </tr>\r\n                                    </table>\r\n                                </td>\r\n                            </tr>\r\n                        </table>\r\n                    </td>\r\n                </tr>\r\n            ");
                    }
                    __w.Write("\r\n          </table>\r\n        </div></td>\r\n      </tr>\r\n    </table>\r\n");
                }
                else if (base.type == LS.Enums.HoverType.Contact)
                {
                    // Contact layout. The same random-suffix script as in the user layout
                    // refreshes its avatar.
                    __w.Write("\r\n   <script type=\"text/javascript\">\r\n       $(document).ready(function () {\r\n           $('#hoverassetthumbnail').attr('src', $('#hoverassetthumbnail').attr('src') + '&ddd=' + Math.round(Math.random() * 10000));\r\n       });\r\n    </script>\r\n    ");
                    // Editing a contact needs both EditADUsers and EditAssets.
                    if (LS.User.Current().IsInRole(LS.Enums.Permission.EditADUsers) && LS.User.Current().IsInRole(LS.Enums.Permission.EditAssets))
                    {
                        __w.Write("\r\n        <a style=\"position: absolute; right: 5px; top: 5px;\" href=\"");
                        __w.Write(LS.General.PathPrefix());
                        __w.Write("hduser.aspx?uid=");
                        // The uid is comp without its first five characters, so comp must be at
                        // least five characters long or Substring throws. A 7-character comp
                        // yields its last two characters.
                        __w.Write(HttpUtility.HtmlEncode(base.Request["comp"].Substring(5)));
                        __w.Write("&edit=1\">edit</a>\r\n    ");
                    }
                    __w.Write("\r\n    <table width=\"416\" border=\"0\" cellspacing=\"0\" cellpadding=\"2\">\r\n      <tr>\r\n        <td height=\"50\" valign=\"top\" class=\"stippel\"><table width=\"100%\" border=\"0\" cellpadding=\"0\" cellspacing=\"0\" >\r\n          <tr>\r\n                <td width=\"70\">\r\n                    ");
                    // With both username and userdomain, the avatar request names the account and
                    // adds name, file and uid. Otherwise it falls back to the contact name as
                    // user, still passing uid and file.
                    if ((this.ItemData.Rows[0]["username"].ToString() != "") && (this.ItemData.Rows[0]["userdomain"].ToString() != ""))
                    {
                        __w.Write("\r\n                        <img id=\"hoverassetthumbnail\" class=\"avatar\" src=\"");
                        __w.Write(LS.General.PathPrefix());
                        __w.Write("Thumbnail.aspx?user=");
                        __w.Write(HttpUtility.UrlEncode(this.ItemData.Rows[0]["username"].ToString()));
                        __w.Write("&amp;domain=");
                        __w.Write(HttpUtility.UrlEncode(this.ItemData.Rows[0]["userdomain"].ToString()));
                        __w.Write("&amp;name=");
                        __w.Write(HttpUtility.UrlEncode(this.ItemData.Rows[0]["name"].ToString()));
                        __w.Write("&amp;size=80&amp;file=");
                        __w.Write(HttpUtility.UrlEncode(this.ItemData.Rows[0]["img"].ToString()));
                        __w.Write("&amp;uid=");
                        __w.Write(HttpUtility.HtmlEncode(this.ItemData.Rows[0]["userid"]));
                        __w.Write("\" alt=\"\" width=\"80\" height=\"80\" hspace=\"6\" vspace=\"6\"/>   \r\n                    ");
                    }
                    else
                    {
                        __w.Write("\r\n                        <img id=\"hoverassetthumbnail\" class=\"avatar\" src=\"");
                        __w.Write(LS.General.PathPrefix());
                        __w.Write("Thumbnail.aspx?user=");
                        __w.Write(HttpUtility.UrlEncode(this.ItemData.Rows[0]["name"].ToString()));
                        __w.Write("&amp;uid=");
                        __w.Write(HttpUtility.HtmlEncode(this.ItemData.Rows[0]["userid"]));
                        __w.Write("&amp;name=");
                        __w.Write(HttpUtility.UrlEncode(this.ItemData.Rows[0]["name"].ToString()));
                        __w.Write("&amp;file=");
                        __w.Write(HttpUtility.UrlEncode(this.ItemData.Rows[0]["img"].ToString()));
                        __w.Write("&amp;size=80\" alt=\"\" width=\"80\" height=\"80\" hspace=\"6\"  vspace=\"6\"/>\r\n                    ");
                    }
                    // The contact name is the panel title, limited to 275 pixels with word
                    // wrapping.
                    __w.Write("\r\n                </td>\r\n                <td>\r\n                    <table border=\"0\" cellspacing=\"2\" cellpadding=\"0\">\r\n                            <tr>\r\n                                <td class=\"lijntje\"><div class=\"bigt\" style=\"word-wrap:break-word; width: 275px;\">");
                    __w.Write(HttpUtility.HtmlEncode(this.ItemData.Rows[0]["name"].ToString()));
                    __w.Write("</div></td>\r\n                            </tr>\r\n                            <tr>\r\n                                <td valign=\"middle\" style=\"word-wrap:break-word; width: 250px; display: block;\">\r\n                                  ");
                    // A description set on a contact appears twice: under the name in the header
                    // and as its own labelled row below.
                    if (this.ItemData.Rows[0]["description"].ToString() != "")
                    {
                        __w.Write("\r\n                                    <span style=\"word-wrap:break-word; width: 250px;\">");
                        __w.Write(HttpUtility.HtmlEncode(this.ItemData.Rows[0]["Description"].ToString()));
                        __w.Write("</span>\r\n                                  ");
                    }
                    __w.Write("\r\n                                </td>\r\n                            </tr>   \r\n                    </table>\r\n                </td>\r\n            </tr>\r\n        </table></td>\r\n      </tr>\r\n      <tr>\r\n        <td valign=\"top\" class=\"stippel\"><div class=\"mcontentpc\">\r\n          <table width=\"100%\" border=\"0\" cellpadding=\"2\" cellspacing=\"0\" >\r\n\r\n            ");
                    // Each detail row is written only when its column is non-empty. Labels go
                    // through LS.Tr.Do for translation, and values are HTML-encoded.
                    if (this.ItemData.Rows[0]["description"].ToString() != "")
                    {
                        __w.Write("\r\n            <tr>\r\n                <td width=\"74\" align=\"right\" valign=\"top\"><strong>");
                        __w.Write(LS.Tr.Do("Description"));
                        __w.Write(":</strong></td>\r\n                <td class=\"stippel\">");
                        __w.Write(HttpUtility.HtmlEncode(this.ItemData.Rows[0]["description"]));
                        __w.Write("</td>\r\n            </tr>\r\n            ");
                    }
                    if (this.ItemData.Rows[0]["address"].ToString() != "")
                    {
                        __w.Write("\r\n            <tr>\r\n                <td width=\"74\" align=\"right\" valign=\"top\"><strong>");
                        __w.Write(LS.Tr.Do("Address"));
                        __w.Write(":</strong></td>\r\n                <td class=\"stippel\">");
                        __w.Write(HttpUtility.HtmlEncode(this.ItemData.Rows[0]["address"]));
                        __w.Write("</td>\r\n            </tr>\r\n            ");
                    }
                    if (this.ItemData.Rows[0]["telephone"].ToString() != "")
                    {
                        __w.Write("\r\n            <tr>\r\n                <td width=\"74\" align=\"right\" valign=\"top\"><strong>");
                        __w.Write(LS.Tr.Do("Telephone"));
                        __w.Write(":</strong></td>\r\n                <td class=\"stippel\">");
                        __w.Write(HttpUtility.HtmlEncode(this.ItemData.Rows[0]["telephone"]));
                        __w.Write("</td>\r\n            </tr>\r\n            ");
                    }
                    if (this.ItemData.Rows[0]["email"].ToString() != "")
                    {
                        __w.Write("\r\n            <tr>\r\n                <td width=\"74\" align=\"right\" valign=\"top\"><strong>");
                        __w.Write(LS.Tr.Do("E-mail"));
                        __w.Write(":</strong></td>\r\n                <td class=\"stippel\">");
                        __w.Write(HttpUtility.HtmlEncode(this.ItemData.Rows[0]["email"]));
                        __w.Write("</td>\r\n            </tr>\r\n            ");
                    }
                    if (this.ItemData.Rows[0]["mobile"].ToString() != "")
                    {
                        __w.Write("\r\n            <tr>\r\n                <td width=\"74\" align=\"right\" valign=\"top\"><strong>");
                        __w.Write(LS.Tr.Do("Mobile"));
                        __w.Write(":</strong></td>\r\n                <td class=\"stippel\">");
                        __w.Write(HttpUtility.HtmlEncode(this.ItemData.Rows[0]["mobile"]));
                        __w.Write("</td>\r\n            </tr>\r\n            ");
                    }
                    if (this.ItemData.Rows[0]["fax"].ToString() != "")
                    {
                        __w.Write("\r\n            <tr>\r\n                <td width=\"74\" align=\"right\" valign=\"top\"><strong>");
                        __w.Write(LS.Tr.Do("Fax"));
                        __w.Write(":</strong></td>\r\n                <td class=\"stippel\">");
                        __w.Write(HttpUtility.HtmlEncode(this.ItemData.Rows[0]["fax"]));
                        __w.Write("</td>\r\n            </tr>\r\n            ");
                    }
                    if (this.ItemData.Rows[0]["company"].ToString() != "")
                    {
                        __w.Write("\r\n            <tr>\r\n                <td width=\"74\" align=\"right\" valign=\"top\"><strong>");
                        __w.Write(LS.Tr.Do("Company"));
                        __w.Write(":</strong></td>\r\n                <td class=\"stippel\">");
                        __w.Write(HttpUtility.HtmlEncode(this.ItemData.Rows[0]["company"]));
                        __w.Write("</td>\r\n            </tr>\r\n            ");
                    }
                    if (this.ItemData.Rows[0]["info"].ToString() != "")
                    {
                        __w.Write("\r\n            <tr>\r\n                <td width=\"74\" align=\"right\" valign=\"top\"><strong>");
                        __w.Write(LS.Tr.Do("Info"));
                        __w.Write(":</strong></td>\r\n                <td class=\"stippel\">");
                        __w.Write(HttpUtility.HtmlEncode(this.ItemData.Rows[0]["info"]));
                        __w.Write("</td>\r\n            </tr>\r\n            ");
                    }
                    __w.Write("\r\n          </table>\r\n        </div></td>\r\n      </tr>\r\n    </table>\r\n");
                }
                else if (base.type == LS.Enums.HoverType.Ticket)
                {
                    // Ticket layout. The inline style floats the metro images as blocks and limits
                    // the ellipsis cells to 275 pixels. The script removes every image inside the
                    // element that follows each .lastnote element.
                    __w.Write("\r\n    <style type=\"text/css\">\r\n        .metroimgs p \r\n        {\r\n           float: left;\r\n           display: block;\r\n           white-space:pre;\r\n           margin: 0px;\r\n        }\r\n        .lastnote *\r\n        {\r\n            max-width: 160px;\r\n        }\r\n        .hovertickettblellipsis\r\n        {\r\n            width: 275px;\r\n            max-width: 275px;\r\n            overflow: hidden;\r\n            text-overflow: ellipsis;\r\n            white-space: nowrap;\r\n            word-break: break-all;\r\n            word-wrap: break-word;\r\n        }\r\n    </style>\r\n    <script>\r\n        $(document).ready(function () {\r\n            $('.lastnote').next().find('img').remove();\r\n        });\r\n    </script>\r\n    ");
                    // Edit link for agents holding EditTickets, and only when subtype is below 2.
                    if (LS.User.Current().IsAgent() && (LS.User.Current().IsInRole(LS.Enums.Permission.EditTickets) && this.subtype < 2))
                    {
                        __w.Write("\r\n        <a style=\"position: absolute; right: 5px; top: 5px;\" href=\"");
                        __w.Write(LS.General.PathPrefix());
                        __w.Write("helpdesk/Ticket.aspx?tid=");
                        // As for contacts, the ticket id is comp without its first five
                        // characters.
                        __w.Write(HttpUtility.HtmlEncode(base.Request["comp"].Substring(5)));
                        __w.Write("&edit=1\">");
                        __w.Write(LS.Tr.Do("edit"));
                        __w.Write("</a> \r\n    ");
                    }
                    __w.Write("\r\n    <table width=\"416\" border=\"0\" cellspacing=\"0\" cellpadding=\"2\" id=\"hovertickettbl\">\r\n      <tr>\r\n        <td height=\"50\" valign=\"top\" class=\"stippel\"><table width=\"100%\" border=\"0\" cellpadding=\"0\" cellspacing=\"0\" >\r\n          <tr>\r\n                ");
                    // showpriority adds a 6-pixel strip coloured with prioritycolor at the left
                    // edge.
                    if (this.showpriority)
                    {
                        __w.Write("\r\n                    <td style=\"width: 6px; background-color: ");
                        __w.Write(HttpUtility.HtmlEncode(this.ItemData.Rows[0]["prioritycolor"]));
                        __w.Write(";\"></td>\r\n                ");
                    }
                    // metroimgs needs at least four entries. Entry 0 is always written, and
                    // entries 1 to 3 count as absent when equal to "". The images tile as 2x2:
                    // entry 0 alone gets all corners rounded; with entries 0 and 1, entry 0 takes
                    // the left corners and entry 1 the right; with all four, each rounds only its
                    // outer corner.
                    __w.Write("\r\n                <td width=\"70\" valign=\"top\">\r\n                    <div style=\"margin-left: 5px; margin-top: 5px;\" class=\"metroimgs\">\r\n                        <p rel=\"1\" style=\"display:inline-block; padding-right: 1px; padding-bottom: 1px;width: 25px;\"><img style=\"margin: 0px; ");
                    __w.Write(this.metroimgs[1] == "" && this.metroimgs[2] == "" && this.metroimgs[3] == "" ? "border-radius: 3px;" : "border-top-left-radius: 3px;" + (this.metroimgs[1] == "" || this.metroimgs[2] == "" || this.metroimgs[3] == "" ? "border-bottom-left-radius: 3px;" : ""));
                    __w.Write("\" src=\"");
                    __w.Write(this.metroimgs[0]);
                    __w.Write("\" alt=\"\"  hspace=\"6\"/></p>\r\n                        ");
                    // Entry 1 always takes the top-right corner, and also the bottom-right when
                    // entries 2 and 3 are both absent.
                    if (this.metroimgs[1] != "")
                    {
                        __w.Write("<p rel=\"2\" style=\"display:inline-block; padding-bottom: 1px; width: 25px;\"><img style=\"margin: 0px; border-top-right-radius: 3px; ");
                        __w.Write(this.metroimgs[2] == "" && this.metroimgs[3] == "" ? "border-bottom-right-radius: 3px;" : "");
                        __w.Write("\" src=\"");
                        __w.Write(this.metroimgs[1]);
                        __w.Write("\" alt=\"\"  hspace=\"6\"/></p>");
                    }
                    // Entry 2's corner depends on its neighbours: bottom-left when entries 1 and 3
                    // exist, bottom-right when only entry 1 exists, top-right when entry 1 is
                    // absent.
                    if (this.metroimgs[2] != "")
                    {
                        __w.Write("<p rel=\"3\" style=\"display:inline-block; padding-right: 1px; padding-bottom: 1px; width: 25px;\"><img style=\"margin: 0px; ");
                        __w.Write(this.metroimgs[1] != "" && this.metroimgs[3] != "" ? "border-bottom-left-radius: 3px;" : this.metroimgs[1] != "" ? "border-bottom-right-radius: 3px" : "border-top-right-radius: 3px;");
                        __w.Write("\" src=\"");
                        __w.Write(this.metroimgs[2]);
                        __w.Write("\" alt=\"\"  hspace=\"6\"/></p>");
                    }
                    // Entry 3 always takes the bottom-right corner.
                    if (this.metroimgs[3] != "")
                    {
                        __w.Write("<p rel=\"4\" style=\"display:inline-block; width: 25px;\"><img style=\"margin: 0px; border-bottom-right-radius: 3px;\" src=\"");
                        __w.Write(this.metroimgs[3]);
                        __w.Write("\" alt=\"\"  hspace=\"6\"/></p>");
                    }
                    __w.Write("\r\n                        <div style=\"clear:both;\"></div>\r\n                    </div>\r\n                </td>\r\n                <td>\r\n                    <table border=\"0\" cellspacing=\"2\" cellpadding=\"0\" width=\"100%\" class=\"lijntje\">\r\n                        <tr>\r\n                            <td style=\"height: 20px; white-space: wrap; word-break: break-all;\" valign=\"top\">\r\n                                <span class=\"ticketstate\" style=\"");
                    // The state style and the state name both come from ticketstateid: the style
                    // through GetStateStyle and the translated name from the ticket state cache.
                    __w.Write(LS.WS.HelpdeskActions.GetStateStyle(this.ItemData.Rows[0]["ticketstateid"].ToString(), null));
                    __w.Write("; margin-bottom: 0px; float: left;\">");
                    __w.Write(HttpUtility.HtmlEncode(LS.Controllers.CacheController.GetItemFromCache(LS.Enums.CacheItem.TicketState, LS.Enums.TranslationAttribute.Name, this.ItemData.Rows[0]["ticketstateid"].ToString(), null)));
                    __w.Write("</span>\r\n                                <span style=\"margin-top: 2px; float: left; font-size: 14px; margin-bottom: 6px;\">#");
                    // The ticket number follows a literal "#".
                    __w.Write(HttpUtility.HtmlEncode(this.ItemData.Rows[0]["ticketid"]));
                    __w.Write("</span>\r\n                            </td>\r\n                        </tr>\r\n                        <tr>\r\n                            <td>\r\n                                <b style=\"font-size: 14px;\">");
                    __w.Write(HttpUtility.HtmlEncode(this.ItemData.Rows[0]["subject"].ToString()));
                    __w.Write("</b>\r\n                            </td>\r\n                        </tr>\r\n                    </table>\r\n                    <table border=\"0\" cellspacing=\"2\" cellpadding=\"0\" width=\"100%\">\r\n                        <tr>\r\n                            <td>\r\n                                <img alt=\"\" src=\"");
                    __w.Write(LS.General.PathPrefix());
                    __w.Write("helpdesk/icons/");
                    // The source icon is served from the helpdesk/icons folder, not from images.
                    __w.Write(HttpUtility.HtmlEncode(this.ItemData.Rows[0]["sourceicon"]));
                    __w.Write("\" align=\"absbottom\"/>&nbsp;");
                    // Ticket dates use the user's DateFormat with a fixed HH:mm time.
                    __w.Write(((DateTime) this.ItemData.Rows[0]["date"]).ToString(LS.User.Current().DateFormat + " HH:mm"));
                    __w.Write("\r\n                                ");
                    // ispersonal is cast straight to bool, so the column must hold a bool and not
                    // DBNull.
                    if ((bool) this.ItemData.Rows[0]["ispersonal"])
                    {
                        __w.Write("\r\n                                    &nbsp; - &nbsp;<img alt=\"\" src=\"");
                        __w.Write(LS.General.PathPrefix());
                        __w.Write("images/imessage-16.png\" align=\"absbottom\"/>&nbsp;<b style=\"color: #aa0000;\">personal</b>\r\n                                ");
                    }
                    __w.Write("\r\n                            </td>\r\n                        </tr>\r\n                    </table>\r\n                </td>\r\n            </tr>\r\n        </table></td>\r\n      </tr>\r\n      <tr>\r\n        <td valign=\"top\" class=\"stippel\"><div class=\"mcontentpc\">\r\n          <table width=\"100%\" border=\"0\" cellpadding=\"2\" cellspacing=\"0\">\r\n            ");
                    // Last updated is shown only when the created and updated times differ at
                    // minute resolution, because the formatted strings are compared. 10:00:05 and
                    // 10:00:50 count as equal.
                    DateTime time = (DateTime) this.ItemData.Rows[0]["date"];
                    if (time.ToString(LS.User.Current().DateFormat + " HH:mm") != ((DateTime) this.ItemData.Rows[0]["updated"]).ToString(LS.User.Current().DateFormat + " HH:mm"))
                    {
                        __w.Write("\r\n                <tr>\r\n                    <td width=\"80\" align=\"right\"><strong>");
                        __w.Write(LS.Tr.Do("Last updated"));
                        __w.Write(":</strong></td>\r\n                    <td class=\"stippel\">\r\n                        ");
                        __w.Write(HttpUtility.HtmlEncode(((DateTime) this.ItemData.Rows[0]["updated"]).ToString(LS.User.Current().DateFormat + " HH:mm")));
                        __w.Write("\r\n                    </td>\r\n                </tr>\r\n            ");
                    }
                    __w.Write("\r\n            <tr>\r\n                <td width=\"80\" align=\"right\"><strong>");
                    __w.Write(LS.Tr.Do("User"));
                    __w.Write(":</strong></td>\r\n                <td class=\"stippel\">\r\n                    <table>\r\n                        <tr>\r\n                            <td>\r\n                                ");
                    // The requester avatar uses the account when both fromusername and
                    // fromuserdomain are set; otherwise it uses the display name and fromuserid.
                    if ((this.ItemData.Rows[0]["fromusername"].ToString() != "") && (this.ItemData.Rows[0]["fromuserdomain"].ToString() != ""))
                    {
                        __w.Write("\r\n                                    <img class=\"avatar\" src=\"");
                        __w.Write(LS.General.PathPrefix());
                        __w.Write("thumbnail.aspx?user=");
                        __w.Write(HttpUtility.UrlEncode(this.ItemData.Rows[0]["fromusername"].ToString()));
                        __w.Write("&domain=");
                        __w.Write(HttpUtility.UrlEncode(this.ItemData.Rows[0]["fromuserdomain"].ToString()));
                        __w.Write("&size=20&name=");
                        __w.Write(HttpUtility.UrlEncode(this.ItemData.Rows[0]["fromname"].ToString()));
                        __w.Write("\" alt=\"\" width=\"20\" height=\"20\" style=\"float: left;\"/>\r\n                                ");
                    }
                    else
                    {
                        __w.Write("\r\n                                    <img class=\"avatar\" src=\"");
                        __w.Write(LS.General.PathPrefix());
                        __w.Write("thumbnail.aspx?user=");
                        __w.Write(HttpUtility.UrlEncode(this.ItemData.Rows[0]["fromname"].ToString()));
                        __w.Write("&size=20&uid=");
                        __w.Write(HttpUtility.UrlEncode(this.ItemData.Rows[0]["fromuserid"].ToString()));
                        __w.Write("&name=");
                        __w.Write(HttpUtility.UrlEncode(this.ItemData.Rows[0]["fromname"].ToString()));
                        __w.Write("\" alt=\"\" width=\"20\" height=\"20\" style=\"float: left;\"/>\r\n                                ");
                    }
                    __w.Write("\r\n                            </td>\r\n                            <td class=\"hovertickettblellipsis\" title=\"");
                    __w.Write(HttpUtility.HtmlEncode(this.ItemData.Rows[0]["fromname"]));
                    __w.Write("\">\r\n                                ");
                    // Link choice for the requester: with EditADUsers and a full account other
                    // than the built-in pair, a user page link; with EditADUsers otherwise, an
                    // hduser.aspx link by fromuserid; without the permission, plain text.
                    if ((LS.User.Current().IsInRole(LS.Enums.Permission.EditADUsers) && (this.ItemData.Rows[0]["fromuserdomain"].ToString() != "")) && (this.ItemData.Rows[0]["fromusername"].ToString() != "") && ((this.ItemData.Rows[0]["fromuserdomain"].ToString() != "..") || (this.ItemData.Rows[0]["fromusername"].ToString() != "Unauthenticated")))
                    {
                        __w.Write("\r\n                                    <a href=\"");
                        __w.Write(LS.General.PathPrefix());
                        __w.Write("user.aspx?username=");
                        __w.Write(HttpUtility.UrlEncode(this.ItemData.Rows[0]["fromusername"].ToString()));
                        __w.Write("&userdomain=");
                        __w.Write(HttpUtility.UrlEncode(this.ItemData.Rows[0]["fromuserdomain"].ToString()));
                        __w.Write("\">");
                        __w.Write(HttpUtility.HtmlEncode(this.ItemData.Rows[0]["fromname"].ToString()));
                        __w.Write("</a>\r\n                                ");
                    }
                    else if (LS.User.Current().IsInRole(LS.Enums.Permission.EditADUsers))
                    {
                        __w.Write("\r\n                                    <a href=\"");
                        __w.Write(LS.General.PathPrefix());
                        __w.Write("hduser.aspx?uid=");
                        __w.Write(HttpUtility.UrlEncode(this.ItemData.Rows[0]["fromuserid"].ToString()));
                        // The rel value hdu||<id> accompanies the helpdesk user link.
                        __w.Write("\" rel=\"hdu||");
                        __w.Write(HttpUtility.UrlEncode(this.ItemData.Rows[0]["fromuserid"].ToString()));
                        __w.Write("\">");
                        __w.Write(HttpUtility.HtmlEncode(this.ItemData.Rows[0]["fromname"]));
                        __w.Write("</a>\r\n                                ");
                    }
                    else
                    {
                        __w.Write(HttpUtility.HtmlEncode(this.ItemData.Rows[0]["fromname"]));
                        __w.Write("\r\n                                ");
                    }
                    __w.Write("\r\n                            </td>\r\n                        </tr>\r\n                    </table>\r\n                </td>\r\n            </tr>\r\n            <tr>\r\n                <td width=\"80\" align=\"right\"><strong>");
                    __w.Write(LS.Tr.Do("Agent"));
                    __w.Write(":</strong></td>\r\n                <td class=\"stippel\">\r\n                    ");
                    // When agentname is empty, the cell shows the translated "Unassigned".
                    if (this.ItemData.Rows[0]["agentname"].ToString() != "")
                    {
                        __w.Write("\r\n                        <table>\r\n                            <tr>\r\n                                <td>\r\n                                    ");
                        // The agent avatar follows the requester rule: the account when both parts
                        // are set, else the name with agentuserid.
                        if ((this.ItemData.Rows[0]["agentusername"].ToString() != "") && (this.ItemData.Rows[0]["agentuserdomain"].ToString() != ""))
                        {
                            __w.Write("\r\n                                        <img class=\"avatar\" src=\"");
                            __w.Write(LS.General.PathPrefix());
                            __w.Write("thumbnail.aspx?user=");
                            __w.Write(HttpUtility.UrlEncode(this.ItemData.Rows[0]["agentusername"].ToString()));
                            __w.Write("&domain=");
                            __w.Write(HttpUtility.UrlEncode(this.ItemData.Rows[0]["agentuserdomain"].ToString()));
                            __w.Write("&size=20&name=");
                            __w.Write(HttpUtility.UrlEncode(this.ItemData.Rows[0]["agentname"].ToString()));
                            __w.Write("\" alt=\"\" width=\"20\" height=\"20\" style=\"float: left;\"/>\r\n                                    ");
                        }
                        else
                        {
                            __w.Write("\r\n                                        <img class=\"avatar\" src=\"");
                            __w.Write(LS.General.PathPrefix());
                            __w.Write("thumbnail.aspx?user=");
                            __w.Write(HttpUtility.UrlEncode(this.ItemData.Rows[0]["agentname"].ToString()));
                            __w.Write("&size=20&uid=");
                            __w.Write(HttpUtility.UrlEncode(this.ItemData.Rows[0]["agentuserid"].ToString()));
                            __w.Write("&name=");
                            __w.Write(HttpUtility.UrlEncode(this.ItemData.Rows[0]["agentname"].ToString()));
                            __w.Write("\" alt=\"\" width=\"20\" height=\"20\" style=\"float: left;\"/>\r\n                                    ");
                        }
                        __w.Write("\r\n                                </td>\r\n                                <td class=\"hovertickettblellipsis\" title=\"");
                        __w.Write(HttpUtility.HtmlEncode(this.ItemData.Rows[0]["agentname"]));
                        __w.Write("\">\r\n                                    ");
                        // The agent gets the same link rule as the requester, except that there is
                        // no hduser.aspx fallback: without a full account the name is plain text.
                        if ((LS.User.Current().IsInRole(LS.Enums.Permission.EditADUsers) && (this.ItemData.Rows[0]["agentuserdomain"].ToString() != "")) && (this.ItemData.Rows[0]["agentusername"].ToString() != "") && ((this.ItemData.Rows[0]["agentuserdomain"].ToString() != "..") || (this.ItemData.Rows[0]["agentusername"].ToString() != "Unauthenticated")))
                        {
                            __w.Write("\r\n                                        <a href=\"");
                            __w.Write(LS.General.PathPrefix());
                            __w.Write("user.aspx?username=");
                            __w.Write(HttpUtility.UrlEncode(this.ItemData.Rows[0]["agentusername"].ToString()));
                            __w.Write("&userdomain=");
                            __w.Write(HttpUtility.UrlEncode(this.ItemData.Rows[0]["agentuserdomain"].ToString()));
                            __w.Write("\">");
                            __w.Write(HttpUtility.HtmlEncode(this.ItemData.Rows[0]["agentname"].ToString()));
                            __w.Write("</a>\r\n                                    ");
                        }
                        else
                        {
                            __w.Write(HttpUtility.HtmlEncode(this.ItemData.Rows[0]["agentname"]));
                            __w.Write("\r\n                                    ");
                        }
                        __w.Write("\r\n                                </td>\r\n                            </tr>\r\n                        </table>\r\n                    ");
                    }
                    else
                    {
                        __w.Write(LS.Tr.Do("Unassigned"));
                        __w.Write("\r\n                    ");
                    }
                    __w.Write("\r\n                </td>\r\n            </tr>\r\n            <tr>\r\n                <td width=\"80\" align=\"right\"><strong>");
                    __w.Write(LS.Tr.Do("Type"));
                    __w.Write(":</strong></td>\r\n                <td class=\"stippel\">\r\n                    <span style=\"color: ");
                    // The colour, icon and name of the type are three separate cache lookups keyed
                    // by tickettypeid.
                    __w.Write(HttpUtility.HtmlEncode(LS.Controllers.CacheController.GetItemFromCache(LS.Enums.CacheItem.TicketType, LS.Enums.TranslationAttribute.Color, this.ItemData.Rows[0]["tickettypeid"].ToString(), null)));
                    __w.Write("; font-weight: bold;\"><img alt=\"\" src=\"");
                    __w.Write(LS.General.PathPrefix());
                    __w.Write("helpdesk/icons/");
                    __w.Write(HttpUtility.HtmlEncode(LS.Controllers.CacheController.GetItemFromCache(LS.Enums.CacheItem.TicketType, LS.Enums.TranslationAttribute.Icon, this.ItemData.Rows[0]["tickettypeid"].ToString(), null)));
                    __w.Write("\" align=\"absbottom\" width=\"16\" height=\"16\"/>&nbsp;");
                    __w.Write(HttpUtility.HtmlEncode(LS.Controllers.CacheController.GetItemFromCache(LS.Enums.CacheItem.TicketType, LS.Enums.TranslationAttribute.Name, this.ItemData.Rows[0]["tickettypeid"].ToString(), null)));
                    __w.Write("</span>\r\n                </td>\r\n            </tr>\r\n            ");
                    // The Team row appears only when the cache returns a non-empty team name for
                    // teamid. The text colour comes from the teamcolor column.
                    if (LS.Controllers.CacheController.GetItemFromCache(LS.Enums.CacheItem.TicketTeam, LS.Enums.TranslationAttribute.Name, this.ItemData.Rows[0]["teamid"].ToString(), null) != "")
                    {
                        __w.Write("\r\n                <tr>\r\n                    <td width=\"80\" align=\"right\"><strong>");
                        __w.Write(LS.Tr.Do("Team"));
                        __w.Write(":</strong></td>\r\n                    <td class=\"stippel\">\r\n                        <img align=\"absbottom\" src=\"");
                        __w.Write(LS.General.PathPrefix());
                        __w.Write("images/group.png\" width=\"16\" height=\"16\" />\r\n                        <span style=\"color: ");
                        __w.Write(HttpUtility.HtmlEncode(this.ItemData.Rows[0]["teamcolor"]));
                        __w.Write(";\">");
                        __w.Write(HttpUtility.HtmlEncode(LS.Controllers.CacheController.GetItemFromCache(LS.Enums.CacheItem.TicketTeam, LS.Enums.TranslationAttribute.Name, this.ItemData.Rows[0]["teamid"].ToString(), null)));
                        __w.Write("</span>\r\n                    </td>\r\n                </tr>\r\n            ");
                    }
                    // The SLA row needs an slaname and a ticketstateid other than "1".
                    if ((this.ItemData.Rows[0]["slaname"].ToString() != "") && (this.ItemData.Rows[0]["ticketstateid"].ToString() != "1"))
                    {
                        __w.Write("\r\n                <tr>\r\n                    <td width=\"80\" align=\"right\"><strong>");
                        __w.Write(LS.Tr.Do("SLA"));
                        __w.Write(":</strong></td>\r\n                    <td class=\"stippel\">\r\n                        ");
                        // slatime is read as an offset from 1900-01-01 00:00. Subtracting that
                        // base gives a TimeSpan whose sign the next lines inspect.
                        TimeSpan span = (DateTime) this.ItemData.Rows[0]["slatime"] - DateTime.Parse("1900-01-01 00:00:00.000");
                        // Multiplying each component by sign makes the displayed days, hours and
                        // minutes non-negative. A span of -1h 30m has Hours -1 and Minutes -30 and
                        // is shown as "- 0d 1h 30m".
                        int sign = (span.Ticks < 0L) ? -1 : 1;
                        // Red when the span is negative, or when under 31 minutes (0x1f) remain.
                        // 20 minutes left is red; 45 minutes or 1 hour is black.
                        string slaColor = ((((span.Days * sign) == 0) && ((span.Hours * sign) == 0)) && ((span.Minutes * sign) < 0x1f)) || (sign == -1) ? "#ff0000" : "#000000";
                        __w.Write("\r\n                        <span title=\"");
                        // slatype "0" selects the initial-response title and the clock_green icon;
                        // any other value selects the resolve-time title and the alarm clock icon.
                        __w.Write((this.ItemData.Rows[0]["slatype"].ToString() == "0") ? LS.Tr.Do("Initial response time") : LS.Tr.Do("Resolve time"));
                        __w.Write("\" style=\"color: ");
                        __w.Write(slaColor);
                        __w.Write(";\"><img style=\"margin-right: 5px;\" align=\"absbottom\" alt=\"\" src=\"");
                        __w.Write(LS.General.PathPrefix());
                        __w.Write("images/");
                        __w.Write((this.ItemData.Rows[0]["slatype"].ToString() == "0") ? "clock_green" : "alarm-clock-select-remain");
                        __w.Write(".png\" width=\"16\" height=\"16\"/><b style=\"margin-right: 2px;\">");
                        // The text always lists all three parts, so 20 minutes is shown as "0d 0h
                        // 20m".
                        __w.Write(((sign == -1 ? "- " : "") + (span.Days * sign) + "d " + (span.Hours * sign) + "h " + (span.Minutes * sign)) + "m");
                        __w.Write("</b><b style=\"font-weight: normal; font-size: 10px;\">(");
                        __w.Write(HttpUtility.HtmlEncode(this.ItemData.Rows[0]["slaname"]));
                        __w.Write(")</b></span>\r\n                    </td>\r\n                </tr>\r\n            ");
                    }
                    // flagged is parsed from its string form, so it must read "True" or "False" in
                    // any case. An empty DBNull string makes bool.Parse throw.
                    if (bool.Parse(this.ItemData.Rows[0]["flagged"].ToString()))
                    {
                        __w.Write("\r\n                <tr>\r\n                    <td width=\"80\" align=\"right\"><strong>");
                        __w.Write(LS.Tr.Do("Follow up"));
                        __w.Write(":</strong></td>\r\n                    <td class=\"stippel\">\r\n                        <img alt=\"\" src=\"");
                        __w.Write(LS.General.PathPrefix());
                        __w.Write("images/flag_");
                        // The flag colour name becomes part of the icon file name,
                        // flag_<colour>.png.
                        __w.Write(HttpUtility.HtmlEncode(this.ItemData.Rows[0]["flagcolor"]));
                        __w.Write(".png\" align=\"absbottom\" width=\"16\" height=\"16\"/>\r\n                        ");
                        // Blue flags show no day count. Other colours show fld: a negative value
                        // in red, "0" as the translated "today", any other value as "<fld> days",
                        // for example "-2 days" in red. fld must parse as an int.
                        if (this.ItemData.Rows[0]["flagcolor"].ToString() != "blue")
                        {
                            __w.Write("\r\n                            <span><strong ");
                            if (int.Parse(this.ItemData.Rows[0]["fld"].ToString()) < 0)
                            {
                                __w.Write("style=\"color: #ff0000;\"");
                            }
                            __w.Write(">\r\n                                ");
                            if (this.ItemData.Rows[0]["fld"].ToString() == "0")
                            {
                                __w.Write(LS.Tr.Do("today"));
                            }
                            else
                            {
                                __w.Write(this.ItemData.Rows[0]["fld"]);
                                __w.Write("&nbsp;");
                                __w.Write(LS.Tr.Do("days"));
                            }
                            __w.Write("\r\n                            </strong></span>\r\n                        ");
                        }
                        __w.Write("\r\n                    </td>\r\n                </tr>\r\n            ");
                    }
                    // CC users come from LS.WS.HelpdeskActions.GetTicketCCusers during rendering,
                    // with false as the second argument. The ticketid cell must hold an int for
                    // the cast. The row is written only when at least one user is returned.
                    List<LS.Models.Helpdesk.Client> ccUsers = LS.WS.HelpdeskActions.GetTicketCCusers((int) this.ItemData.Rows[0]["ticketid"], false);
                    if (ccUsers.Count > 0)
                    {
                        __w.Write("\r\n                <tr>\r\n                <td width=\"74\" align=\"right\" valign=\"top\"><strong>");
                        __w.Write(LS.Tr.Do("CC users"));
                        __w.Write(":</strong>&nbsp;</td>\r\n                <td>\r\n                    <div style=\"max-height: 80px; *height: 40px; overflow-y: auto; overflow-x: hidden;\">\r\n                        <table>\r\n                            ");
                        // Each CC user is a name next to a generic user icon, inside the same
                        // 80-pixel scrolling list used for relations.
                        foreach (LS.Models.Helpdesk.Client client in ccUsers)
                        {
                            __w.Write("\r\n                                <tr>\r\n                                    <td>\r\n                                        <table>\r\n                                            <tr>\r\n                                                <td valign=\"top\"><img align=\"absbottom\" alt=\"\" src=\"");
                            __w.Write(LS.General.PathPrefix());
                            __w.Write("images/user.png\" width=\"16\" height=\"16\"/></td>\r\n                                                <td><b>");
                            __w.Write(HttpUtility.HtmlEncode(client.Name));
                            __w.Write("</b></td>\r\n                                            </tr>\r\n                                        </table>\r\n                                    </td>\r\n                                </tr>\r\n                            ");
                        }
                        __w.Write("\r\n                        </table>\r\n                    </div>\r\n                </td>\r\n            </tr>\r\n            ");
                    }
                    // Subscribers appear under the same subtype-below-2 rule as the edit link, and
                    // only when the subscribers table has rows.
                    if ((this.subtype < 2) && (this.subscribers.Rows.Count > 0))
                    {
                        __w.Write("\r\n            <tr>\r\n                <td width=\"74\" align=\"right\" valign=\"top\"><strong>");
                        __w.Write(LS.Strings.UCaseFirst(LS.Tr.Do("Subscribers")));
                        __w.Write(":</strong>&nbsp;</td>\r\n                <td>\r\n                    <div style=\"max-height: 80px; *height: 40px; overflow-y: auto; overflow-x: hidden;\">\r\n                        <table>\r\n                            ");
                        foreach (DataRow row in this.subscribers.Rows)
                        {
                            __w.Write("\r\n                                <tr>\r\n                                    <td>\r\n                                        ");
                            // The icon depends on the subscriber type: "2" gives note.gif, "3"
                            // gives eye.png, and anything else keeps agent.png.
                            string icon = "agent.png";
                            string subscriberType;
                            if ((subscriberType = row["type"].ToString()) != null)
                            {
                                if (subscriberType == "2")
                                {
                                    icon = "note.gif";
                                }
                                else if (subscriberType == "3")
                                {
                                    icon = "eye.png";
                                }
                            }
                            __w.Write("\r\n                                           <table>\r\n                                                <tr>\r\n                                                    <td valign=\"top\"><img align=\"absbottom\" alt=\"\" src=\"");
                            __w.Write(LS.General.PathPrefix());
                            __w.Write("images/");
                            __w.Write(base.Server.UrlEncode(icon));
                            __w.Write("\" width=\"16\" height=\"16\"/></td>\r\n                                                    <td><b>");
                            __w.Write(HttpUtility.HtmlEncode(row["name"]));
                            __w.Write("</b></td>\r\n                                                </tr>\r\n                                           </table>\r\n                                    </td>\r\n                                </tr>\r\n                            ");
                        }
                        __w.Write("\r\n                        </table>\r\n                    </div>\r\n                </td>\r\n            </tr>\r\n            ");
                    }
                    __w.Write("\r\n          </table>\r\n        </div></td>\r\n      </tr>\r\n      ");
                    // The counters row opens when any of notes, agentnotes, children or tasks is
                    // positive. Notes are shown to everyone; the other three only to agents. Each
                    // cell gets the lef2 separator when an earlier counter is positive.
                    if (((this.notes > 0) || (this.agentnotes > 0)) || ((this.children > 0) || (this.tasks > 0)))
                    {
                        __w.Write("\r\n      <tr>\r\n        <td height=\"30\" valign=\"top\" ><table width=\"100%\" border=\"0\" cellpadding=\"0\" cellspacing=\"0\">\r\n          <tr>\r\n            <td ><table border=\"0\" cellpadding=\"0\" cellspacing=\"2\">\r\n                <tr>\r\n                    ");
                        if (this.notes > 0)
                        {
                            __w.Write("\r\n                        <td width=\"100\" align=\"center\">\r\n                            <img src=\"");
                            __w.Write(LS.General.PathPrefix());
                            __w.Write("images/note3.png\" alt=\"\" width=\"16\" height=\"16\" border=\"0\" align=\"absbottom\"/><br/>");
                            __w.Write(LS.Tr.Do("Notes"));
                            __w.Write(" (");
                            __w.Write(HttpUtility.HtmlEncode(this.notes));
                            __w.Write(")\r\n                        </td>\r\n                    ");
                        }
                        if (LS.User.Current().IsAgent() && (this.agentnotes > 0))
                        {
                            __w.Write("\r\n                        <td width=\"100\" align=\"center\" class=\"");
                            // The separator here depends only on notes, the single counter written
                            // before this cell.
                            __w.Write((this.notes > 0) ? "lef2" : "");
                            __w.Write("\">\r\n                            <img src=\"");
                            __w.Write(LS.General.PathPrefix());
                            __w.Write("images/note.gif\" alt=\"\" width=\"16\" height=\"16\" border=\"0\" align=\"absbottom\"/><br/>");
                            __w.Write(LS.Tr.Do("Agent notes"));
                            __w.Write(" (");
                            __w.Write(HttpUtility.HtmlEncode(this.agentnotes));
                            __w.Write(")\r\n                        </td>\r\n                    ");
                        }
                        if (LS.User.Current().IsAgent() && (this.children > 0))
                        {
                            __w.Write("\r\n                        <td width=\"100\" align=\"center\" class=\"");
                            // The Assets cell takes a separator when notes or agentnotes is
                            // positive.
                            __w.Write(((this.notes > 0) || (this.agentnotes > 0)) ? "lef2" : "");
                            __w.Write("\">\r\n                            <img src=\"");
                            __w.Write(LS.General.PathPrefix());
                            __w.Write("images/block.png\" alt=\"\" width=\"16\" height=\"16\" border=\"0\" align=\"absbottom\"/><br/>");
                            __w.Write(LS.Tr.Do("Assets"));
                            __w.Write(" (");
                            __w.Write(HttpUtility.HtmlEncode(this.children));
                            __w.Write(")\r\n                        </td>\r\n                    ");
                        }
                        if (LS.User.Current().IsAgent() && (this.tasks > 0))
                        {
                            __w.Write("\r\n                        <td width=\"100\" align=\"center\" class=\"");
                            // The Events cell takes a separator when any of the three earlier
                            // counters is positive.
                            __w.Write(((this.notes > 0) || (this.agentnotes > 0)) || (this.children > 0) ? "lef2" : "");
                            __w.Write("\">\r\n                            <img src=\"");
                            __w.Write(LS.General.PathPrefix());
                            __w.Write("images/date.png\" alt=\"\" width=\"16\" height=\"16\" border=\"0\" align=\"absbottom\"/><br/>");
                            __w.Write(LS.Tr.Do("Events"));
                            __w.Write(" (");
                            __w.Write(HttpUtility.HtmlEncode(this.tasks));
                            __w.Write(")\r\n                        </td>\r\n                    ");
                        }
                        __w.Write("                    \r\n                </tr>\r\n            </table></td>\r\n          </tr>\r\n        </table></td>\r\n        <td></td>\r\n      </tr>\r\n    ");
                    }
                    __w.Write("\r\n    </table>\r\n");
                }
                else if (base.type == LS.Enums.HoverType.Event)
                {
                    // Event layout. The edit link depends on EventController.IsEventEditable(ev).
                    if (LS.Controllers.Helpdesk.EventController.IsEventEditable(this.ev))
                    {
                        __w.Write("\r\n        <a style=\"position: absolute; right: 5px; top: 5px;\" href=\"");
                        __w.Write(LS.General.PathPrefix());
                        __w.Write("Calendar/Default.aspx?eid=");
                        // The eid is comp without its first five characters, URL-encoded.
                        __w.Write(base.Server.UrlEncode(base.Request["comp"].Substring(5)));
                        __w.Write("&edit=1\">");
                        __w.Write(LS.Tr.Do("edit"));
                        __w.Write("</a> \r\n    ");
                    }
                    __w.Write("\r\n    <table width=\"416\" border=\"0\" cellspacing=\"0\" cellpadding=\"2\">\r\n        <tr>\r\n            <td height=\"64\" valign=\"top\" class=\"stippel\">\r\n                <table width=\"100%\" border=\"0\" cellpadding=\"0\" cellspacing=\"0\" >\r\n                    <tr>\r\n                        <td width=\"64\" ><img width=\"64\" height=\"64\" src=\"");
                    __w.Write(LS.General.PathPrefix());
                    __w.Write("images/schedule.png\" /></td>\r\n                        <td>\r\n                            <table border=\"0\" cellspacing=\"2\" cellpadding=\"0\">\r\n                                <tr>\r\n                                    <td class=\"lijntje\" style=\"word-break: break-word; word-wrap: break-word; max-width: 320px;\">\r\n                                        <span class=\"bigt\">");
                    // The event title is the panel heading, limited to 320 pixels with word
                    // breaking.
                    __w.Write(HttpUtility.HtmlEncode(this.ev.Title));
                    __w.Write("</span>\r\n                                    </td>\r\n                                </tr>\r\n                                ");
                    // Repeating events show their Summary under the title and a Stops repeating
                    // row further down.
                    if (this.ev.IsRepeating)
                    {
                        __w.Write("\r\n                                    <tr>\r\n                                        <td style=\"word-break: break-word; word-wrap: break-word;max-width: 335px;\">\r\n                                            <span>\r\n                                                <img alt=\"\" src=\"");
                        __w.Write(LS.General.PathPrefix());
                        __w.Write("images/126.png\"/>&nbsp;");
                        __w.Write(HttpUtility.HtmlEncode(this.ev.Summary));
                        __w.Write("\r\n                                            </span>\r\n                                        </td>\r\n                                    </tr>\r\n                                 ");
                    }
                    __w.Write("\r\n                            </table>\r\n                        </td>\r\n                    </tr>\r\n                </table>\r\n            </td>\r\n        </tr>\r\n        <tr>\r\n            <td valign=\"top\" class=\"stippel\">\r\n                <div class=\"mcontentpc\">\r\n                    <table width=\"100%\" border=\"0\" cellpadding=\"2\" cellspacing=\"0\" >\r\n                        <tr>\r\n                            <td align=\"right\" valign=\"top\"><strong>");
                    __w.Write(LS.Tr.Do("Type"));
                    __w.Write(":</strong>&nbsp;</td>\r\n                            <td class=\"stippel\" style=\"word-break: break-word; word-wrap: break-word;max-width: 335px;\"><span style=\"color: ");
                    // The type colour from the event type styles the type name.
                    __w.Write(HttpUtility.HtmlEncode(this.ev.EventType.Color));
                    __w.Write(";\">");
                    __w.Write(HttpUtility.HtmlEncode(this.ev.EventType.Name));
                    __w.Write("</span></td>\r\n                        </tr>\r\n                        <tr>\r\n                            <td align=\"right\" valign=\"top\"><strong>");
                    __w.Write(LS.Tr.Do("Agents"));
                    __w.Write(":</strong>&nbsp;</td>\r\n                            <td class=\"stippel\" style=\"word-break: break-word; word-wrap: break-word;max-width: 335px;\">");
                    // Agent names are joined with ", " in the order ev.Agents enumerates them.
                    // Each entry must have Agent and Client set.
                    __w.Write(HttpUtility.HtmlEncode(string.Join(", ", this.ev.Agents.Select<KeyValuePair<int, LS.Models.Helpdesk.EventAgent>, string>(delegate (KeyValuePair<int, LS.Models.Helpdesk.EventAgent> agent) {
                        return agent.Value.Agent.Client.Name;
                    }).ToList<string>())));
                    __w.Write("</td>\r\n                        </tr>\r\n                        <tr>\r\n                            <td width=\"74\" align=\"right\" valign=\"top\"><strong>");
                    __w.Write(LS.Tr.Do("Start"));
                    __w.Write(":</strong>&nbsp;</td>\r\n                            <td class=\"stippel\" style=\"word-break: break-word; word-wrap: break-word;max-width: 335px;\">\r\n                                ");
                    // Start and End use the user's ShortDateTimeFormat, unlike the ticket dates.
                    __w.Write(this.ev.Start.ToString(LS.User.Current().ShortDateTimeFormat));
                    __w.Write("\r\n                            </td>\r\n                        </tr>\r\n                        <tr>\r\n                            <td width=\"74\" align=\"right\" valign=\"top\"><strong>");
                    __w.Write(LS.Tr.Do("End"));
                    __w.Write(":</strong>&nbsp;</td>\r\n                            <td class=\"stippel\" style=\"word-break: break-word; word-wrap: break-word;max-width: 335px;\">\r\n                                ");
                    __w.Write(this.ev.End.ToString(LS.User.Current().ShortDateTimeFormat));
                    __w.Write("\r\n                            </td>\r\n                        </tr>\r\n                        ");
                    if (this.ev.IsRepeating)
                    {
                        __w.Write("\r\n                            <tr>\r\n                                <td width=\"120\" align=\"right\" valign=\"top\"><strong>");
                        __w.Write(LS.Strings.UCaseFirst(LS.Tr.Do("Stops repeating")));
                        __w.Write(":</strong>&nbsp;</td>\r\n                                <td class=\"stippel\" style=\"word-break: break-word; word-wrap: break-word;max-width: 335px;\">\r\n                                    ");
                        // EndType 1 shows Never. 2 shows the occurrence count with the end date in
                        // brackets. 3 shows the end date alone. Any other value leaves the cell
                        // empty.
                        switch (this.ev.EndType)
                        {
                            case 1:
                                __w.Write(LS.Strings.UCaseFirst(LS.Tr.Do("Never")));
                                break;

                            case 2:
                                __w.Write(LS.Strings.UCaseFirst(LS.Tr.Do("After")));
                                __w.Write(" ");
                                __w.Write(HttpUtility.HtmlEncode(this.ev.Occurences));
                                __w.Write(" ");
                                __w.Write(LS.Tr.Do("occurrences"));
                                __w.Write(" (");
                                __w.Write(this.ev.RepeatEndDate.ToString(LS.User.Current().DateFormat));
                                __w.Write(")");
                                break;

                            case 3:
                                __w.Write(this.ev.RepeatEndDate.ToString(LS.User.Current().DateFormat));
                                break;
                        }
                        __w.Write("\r\n                                </td>\r\n                            </tr>\r\n                        ");
                    }
                    // IsNullOrWhiteSpace also skips descriptions made only of spaces or line
                    // breaks.
                    if (!string.IsNullOrWhiteSpace(this.ev.Description))
                    {
                        __w.Write("\r\n                            <tr>\r\n                                <td width=\"74\" align=\"right\" valign=\"top\"><strong>");
                        __w.Write(LS.Tr.Do("Description"));
                        __w.Write(":</strong>&nbsp;</td>\r\n                                <td class=\"stippel\" style=\"word-break: break-word; word-wrap: break-word;max-width: 335px;\">\r\n                                    ");
                        __w.Write(HttpUtility.HtmlEncode(this.ev.Description));
                        __w.Write("\r\n                                </td>\r\n                            </tr>\r\n                        ");
                    }
                    if (this.ev.Ticket != null)
                    {
                        __w.Write("\r\n                            <tr>\r\n                                <td width=\"74\" align=\"right\" valign=\"top\"><strong>");
                        __w.Write(LS.Tr.Do("Ticket"));
                        __w.Write(":</strong>&nbsp;</td>\r\n                                <td class=\"stippel\" style=\"word-break: break-word; word-wrap: break-word;max-width: 335px;\">\r\n                                    ");
                        // Users with access to the ticket get a link with an hdi||id rel hint and
                        // the subject. Others see only the ticket number.
                        if ((this.ev.Ticket != null) && LS.Controllers.Helpdesk.TicketController.HasTicketAccess(this.ev.Ticket.TicketID))
                        {
                            __w.Write("\r\n                                           <a  href=\"");
                            __w.Write(LS.General.PathPrefix());
                            __w.Write("helpdesk/Ticket.aspx?tid=");
                            __w.Write(HttpUtility.HtmlEncode(this.ev.Ticket.TicketID));
                            __w.Write("\" style=\"white-space: normal; color: #0084B4;\" rel=\"hdi||");
                            __w.Write(HttpUtility.HtmlEncode(this.ev.Ticket.TicketID));
                            __w.Write("\">#");
                            __w.Write(HttpUtility.HtmlEncode(this.ev.Ticket.TicketID));
                            __w.Write("&nbsp;");
                            __w.Write(HttpUtility.HtmlEncode(this.ev.Ticket.Subject));
                            __w.Write("</a>\r\n                                    ");
                        }
                        else if (this.ev.Ticket != null)
                        {
                            __w.Write("\r\n                                           <span>#");
                            __w.Write(HttpUtility.HtmlEncode(this.ev.Ticket.TicketID));
                            __w.Write("</span>\r\n                                ");
                        }
                        __w.Write("\r\n                            </td>\r\n                        </tr>\r\n                        ");
                    }
                    __w.Write("\r\n                    </table>\r\n                </div>\r\n            </td>\r\n        </tr>\r\n    </table>\r\n    ");
                }
                else if (base.type == LS.Enums.HoverType.Steps)
                {
                    // Steps layout: a single 396-pixel cell holding the first column of the first
                    // ItemData row.
                    __w.Write("\r\n        <table width=\"396\" border=\"0\" cellspacing=\"0\" cellpadding=\"2\" style=\"margin-left: 10px; margin-bottom:10px\">\r\n            <tr>\r\n                <td  valign=\"middle\">                  \r\n                    ");
                    __w.Write(this.ItemData.Rows[0][0]);
                    __w.Write("\r\n                </td>\r\n            </tr>\r\n        </table>\r\n   ");
                }
                else
                {
                    // Hover types with no layout of their own write only the style rule that hides
                    // #load, inside the hvr div.
                    __w.Write("\r\n\r\n    <style type=\"text/css\">\r\n        #load {\r\n            display: none !important;\r\n        }\r\n    </style>\r\n    ");
                }
                // Closes the hvr div opened for every type other than None.
                __w.Write("\r\n</div>\r\n");
            }
            else
            {
                // For HoverType.None the response holds only this style rule, which hides #load.
                __w.Write("\r\n<style type=\"text/css\">\r\n    #load {\r\n        display: none !important;\r\n    }\r\n</style>\r\n");
            }
        }

        /// <summary>
        /// Builds the page for each request in a fixed order: base setup, then the control tree and
        /// render delegate, then the shared file dependencies, and last ValidateInput. After
        /// ValidateInput, later reads of request collections, such as Request["comp"] during
        /// rendering, go through request validation.
        /// </summary>
        [DebuggerNonUserCode]
        protected override void FrameworkInitialize()
        {
            base.FrameworkInitialize();
            this.__BuildControlTree(this);
            base.AddWrappedFileDependencies(__fileDependencies);
            base.Request.ValidateInput();
        }

        /// <summary>
        /// Returns a fixed value that identifies this page type to the framework.
        /// </summary>
        [DebuggerNonUserCode]
        public override int GetTypeHashCode()
        {
            return -2004189291;
        }

        /// <summary>
        /// Hands the request to the base page, whose lifecycle calls FrameworkInitialize and ends
        /// in __Render__control1.
        /// </summary>
        [DebuggerNonUserCode]
        public override void ProcessRequest(HttpContext context)
        {
            base.ProcessRequest(context);
        }
    }
}
