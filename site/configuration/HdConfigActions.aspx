<%@ Page Language="C#" ResponseEncoding="utf-8" EnableViewState="false" EnableEventValidation="false" ValidateRequest="false" %>
<%@ Import Namespace="System.Collections.Generic" %>
<%@ Import Namespace="System.Linq" %>
<%@ Import Namespace="LS" %>
<%@ Import Namespace="LS.Controllers" %>
<%@ Import Namespace="LS.Enums" %>
<%@ Import Namespace="LS.Models" %>
<%@ Import Namespace="LS.WS.Exclude" %><%
    // The "Alter language data" dialog of the configuration tables (action: the link's class altertextlanguages or
    // alteritemlanguages; type and id: the item). A knowledge base article (type kb) is edited in the form of
    // Knowledgebase/KnowledgebasePageActions.aspx?action=editkblang: title lang{n} and text lang{n}x per enabled
    // language, English (1) in htblknowledgebase and the others in htblknowledgebaseLang. The answer's row is the
    // article's English title and, for the options page's last columns, who altered it and when ("|||" between).
    // The other types keep no translations in the database.
    LS.User.Current().CheckRoleRedirect(Permission.Helpdesk);
    int id;
    bool article = Request["type"] == "kb" && int.TryParse(Request["id"], out id);
    if (Request.HttpMethod != "POST")
    {
        if (article)
        {
            Server.Execute(General.PathPrefix() + "Knowledgebase/KnowledgebasePageActions.aspx?action=editkblang&type=kb&id=" + Request["id"]);
        }
        else
        { %><form id="altertextlanguagesfrm" method="post" class="frmConfigPopup"><p><%= Tr.Do("No translations are stored for this item.") %></p></form><%
        }
        return;
    }
    var result = new JsReturnObject();
    if (!article)
    {
        result.Error = true;
        result.Emsg = Tr.Do("No translations are stored for this item.");
        Response.Write(result.GetJson());
        return;
    }
    id = int.Parse(Request["id"]);
    User user = LS.User.Current();
    var languages = ((Dictionary<int, LanguageModel>)CacheController.GetFromCache(CacheItem.Languages)).Where(l => l.Value.Enabled).Select(l => l.Key);
    foreach (int language in languages)
    {
        string name = Request.Form["lang" + language], message = Request.Form["lang" + language + "x"];
        if (name == null && message == null)
        {
            continue;
        }
        if (language == 1)
        {
            DB.ExecuteNonQuery("UPDATE htblknowledgebase SET name = @name, message = @message, alteredby = @userid, altered = GETDATE() WHERE kbid = @id",
                DB.NewDBParameter("@name", name ?? ""), DB.NewDBParameter("@message", message ?? ""), DB.NewDBParameter("@userid", user.UserId), DB.NewDBParameter("@id", id));
            continue;
        }
        DB.ExecuteNonQuery("DELETE FROM htblknowledgebaseLang WHERE kbid = @id AND [language] = @language", DB.NewDBParameter("@id", id.ToString()), DB.NewDBParameter("@language", language));
        DB.ExecuteNonQuery("INSERT INTO htblknowledgebaseLang ([language], name, message, kbid) VALUES (@language, @name, @message, @id)",
            DB.NewDBParameter("@language", language), DB.NewDBParameter("@name", name ?? ""), DB.NewDBParameter("@message", message ?? ""), DB.NewDBParameter("@id", id.ToString()));
    }
    DB.ExecuteNonQuery("UPDATE htblknowledgebase SET alteredby = @userid, altered = GETDATE() WHERE kbid = @id", DB.NewDBParameter("@userid", user.UserId), DB.NewDBParameter("@id", id));
    CacheController.SetCacheItem(CacheItem.KbArticles, null);
    object title = DB.ExecuteScalar("SELECT name FROM htblknowledgebase WHERE kbid = @id", DB.NewDBParameter("@id", id));
    result.AddedRows.Add(new[] { HttpUtility.HtmlEncode(title), "", HttpUtility.HtmlEncode(user.Displayname) + "|||" + DateTime.Now.ToString(user.DateTimeFormat) });
    Response.Write(result.GetJson());
%>
