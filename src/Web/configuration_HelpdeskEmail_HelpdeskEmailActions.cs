using System;
using System.Web;
using System.Collections.Generic;
using System.Linq;
using System.Web.UI;
using RalvorixTempDataManager;
using System.Data.SqlClient;
using System.Data;
using System.Configuration;
using System.Web.UI.WebControls;
using System.Text.RegularExpressions;

public partial class configuration_HelpdeskEmail_HelpdeskEmailActions : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack && Request["action"] == "addemailaccount")
        {
            using (SqlConnection cn = new SqlConnection(RalvorixTempDataManager.Data.ConnectionString))
            {
                string query = "SELECT username, name FROM Staff WHERE disabled = 0 AND username != 'configuration'";
                using (SqlCommand cmd = new SqlCommand(query, cn))
                {
                    SqlDataAdapter da = new SqlDataAdapter(cmd);
                    DataTable dt = new DataTable();
                    cn.Open();
                    try
                    {
                        da.Fill(dt);
                        rptAgents.DataSource = dt;
                        rptAgents.DataBind();

                        query = @"SELECT t.id, t.name
                                    FROM Teams t";

                        cmd.CommandText = query;
                        dt.Clear();
                        da.Fill(dt);
                        rptTeams.DataSource = dt;
                        rptTeams.DataBind();
                    }
                    catch (Exception ex) { GenericHelper.ExceptionHandler.LogException(ex); }
                }
            }
        }

        if (!IsPostBack && Request["action"] == "editemailaccount")
        {
            using (SqlConnection cn = new SqlConnection(RalvorixTempDataManager.Data.ConnectionString))
            {
                string query = @"SELECT lga.id, lga.serveraddress, lga.username, lga.mailinprotocol, lga.spamThreshold, 
                    lga.port, lga.ssl, lga.incomingmail, hma.username defusername, he.SMTPserver, he.username SMTPusername, 
                    lga.outgoingmail, lga.useinsteadhelpdeskemail, he.port SMTPport, he.ssl ssl2, he.SMTPauthentication, 
                    lga.[password], he.[password] SMTPpassword, he.emailfrom, he.displayname, he.replyto, he.qmail, 
                    lga.runaction, lga.deleteaftersetting, he.SMTPauthentication, lga.ccagent, lga.ccsender, lga.defaultteamid, 
                    (SELECT COUNT(lgaa.id) FROM RalvorixGatewayAccountsAliases lgaa where lgaa.accountid = lga.id) aliasteller,
                    lga.markreadrule, lga.incomingAllMail, lga.incomingCcMail, lga.incomingBccMail, lga.incomingUnknown
                    FROM RalvorixGatewayAccounts lga
                    LEFT JOIN helpdeskemailaccounts he ON lga.helpdeskemailid = he.id AND he.hackaccountid = lga.id
                    LEFT JOIN HelpdeskMailAccounts hma ON lga.helpdeskid = hma.id AND hma.hackaccountid = lga.id
                    WHERE lga.id = 10000000 + @id";
                using (SqlCommand cmd = new SqlCommand(query, cn))
                {
                    cmd.Parameters.AddWithValue("@id", Request["id"]);
                    SqlDataAdapter da = new SqlDataAdapter(cmd);
                    DataTable dt = new DataTable();
                    cn.Open();
                    try
                    {
                        da.Fill(dt);
                        if (dt.Rows.Count > 0)
                        {
                            string aliasCount = dt.Rows[0]["aliasteller"].ToString();
                            string mailInProtocol = dt.Rows[0]["mailinprotocol"].ToString();
                            hdnEmailAccountId.Value = dt.Rows[0]["id"].ToString();
                            if (Convert.ToBoolean(dt.Rows[0]["runaction"]))
                            {
                                if (Convert.ToInt32(dt.Rows[0]["deleteaftersetting"]) > 0)
                                    runactionspan.InnerHtml = "Run action on incoming email (<span style='color: red'>Incoming emails are forced to be deleted after " + Convert.ToInt32(dt.Rows[0]["deleteaftersetting"]) + " days, emails needed for tasks and follow-ups remain in the mailbox afterwards</span>)";
                                else
                                    runactionspan.InnerHtml = "Run action on incoming email";
                            }
                            else
                            {
                                runactionspan.InnerHtml = "Run action on incoming email";
                            }
                            switch (Convert.ToInt32(dt.Rows[0]["deleteaftersetting"]))
                            {
                                case 0:
                                    nodelete.Checked = true;
                                    break;
                                default:
                                    deleteafter.Checked = true;
                                    emailsremaining.Value = dt.Rows[0]["deleteaftersetting"].ToString();
                                    break;
                            }

                            if (Convert.ToInt32(dt.Rows[0]["defaultteamid"]) == 0)
                            {
                                emailactcreatealert.Visible = true;
                                emailactcreateaddress.Visible = false;
                            }
                            else
                            {
                                updateurl.Value = LS.General.PathPrefix() + "helpdesk/processors/ralvorixgateway.asmx?method=helpdeskemail&password=" + ConfigurationManager.AppSettings["hdp.ps"];
                                email.Value = dt.Rows[0]["emailfrom"].ToString();
                                emailactcreatealert.Visible = false;
                                emailactcreateaddress.Visible = true;
                            }

                            protocol.Value = dt.Rows[0]["mailinprotocol"].ToString();

                            if (protocol.Value == "3")
                            {
                                seconds.Value = LS.General.ExchangeInterval.ToString();
                                if (seconds.Value.Equals("0"))
                                    securityRow3.Style.Add("display", "none");
                            }

                            lblFilename.Text = dt.Rows[0]["emailfrom"].ToString();
                            emailaccountname.Value = dt.Rows[0]["emailfrom"].ToString();
                            mailserver.Text = dt.Rows[0]["serveraddress"].ToString();
                            serverport.Text = dt.Rows[0]["port"].ToString();
                            if (dt.Rows[0]["ssl"].ToString() == "2") ssl.Checked = true;
                            mailbox.Value = dt.Rows[0]["username"].ToString();
                            incomingmail.Checked = Convert.ToBoolean(dt.Rows[0]["incomingmail"]);
                            if (incomingmail.Checked)
                            {
                                noincomingmailsettings.Style.Add("display", "none");
                            }
                            nooutgoingmail.Checked = !Convert.ToBoolean(dt.Rows[0]["outgoingmail"]);
                            if (nooutgoingmail.Checked)
                            {
                                nooutgoingmailsettings.Style.Add("display", "none");
                            }
                            hackid.Value = "10000000";
                            if (dt.Rows[0]["id"].ToString() != "10000000") hackid.Value = dt.Rows[0]["id"].ToString();
                            outgoingid.Value = hackid.Value;
                            outgoingemail.Checked = Convert.ToBoolean(dt.Rows[0]["useinsteadhelpdeskemail"]);
                            if (outgoingemail.Checked)
                            {
                                outgoingemailsettings.Style.Add("display", "none");
                                query = @"SELECT he.SMTPserver, he.port SMTPport, he.ssl ssl2, he.SMTPauthentication, he.emailfrom,
                                          he.SMTPusername, he.[password] SMTPpassword, he.displayname, he.qmail, he.SMTPauthentication,
                                          he.replyto
                                          FROM HelpdeskEmail he
                                          JOIN helpdeskemailaccounts hea ON he.id = hea.helpdeskemailid AND hea.hackaccountid = @id";
                                using (SqlCommand cmd2 = new SqlCommand(query, cn))
                                {
                                    cmd2.Parameters.AddWithValue("@id", hackid.Value);
                                    SqlDataAdapter da2 = new SqlDataAdapter(cmd2);
                                    DataTable dt2 = new DataTable();
                                    try
                                    {
                                        da2.Fill(dt2);
                                        if (dt2.Rows.Count > 0)
                                        {
                                            SMTPserver.Text = dt2.Rows[0]["SMTPserver"].ToString();
                                            if (dt2.Rows[0]["SMTPauthentication"].ToString() == "2") SMTPauthentication.Checked = true;
                                            SMTPusername.Value = dt2.Rows[0]["SMTPusername"].ToString();
                                            emailfrom.Value = dt2.Rows[0]["emailfrom"].ToString();
                                            if (emailfrom.Value == "") emailfrom.Value = dt.Rows[0]["username"].ToString();
                                            displayname.Text = dt2.Rows[0]["displayname"].ToString();
                                            SMTPport.Text = dt2.Rows[0]["SMTPport"].ToString();
                                            if (dt2.Rows[0]["ssl2"].ToString() == "2") ssl2.Checked = true;
                                            qmail.Value = dt2.Rows[0]["qmail"].ToString();
                                            if (qmail.Value == "") qmail.Value = dt.Rows[0]["serveraddress"].ToString();
                                            replyto.Value = dt2.Rows[0]["replyto"].ToString();
                                        }
                                    }
                                    catch (Exception err) { }
                                }
                            }
                            else
                            {
                                SMTPserver.Text = dt.Rows[0]["SMTPserver"].ToString();
                                if (dt.Rows[0]["SMTPauthentication"].ToString() == "2") SMTPauthentication.Checked = true;
                                SMTPusername.Value = dt.Rows[0]["SMTPusername"].ToString();
                                if (dt.Rows[0]["emailfrom"].ToString() != "")
                                {
                                    emailfrom.Value = dt.Rows[0]["emailfrom"].ToString();
                                }
                                else
                                {
                                    emailfrom.Value = dt.Rows[0]["username"].ToString();
                                }
                                displayname.Text = dt.Rows[0]["displayname"].ToString();
                                SMTPport.Text = dt.Rows[0]["SMTPport"].ToString();
                                if (dt.Rows[0]["ssl2"].ToString() == "2") ssl2.Checked = true;
                                qmail.Value = dt.Rows[0]["qmail"].ToString();
                                if (dt.Rows[0]["qmail"].ToString() == "") qmail.Value = dt.Rows[0]["serveraddress"].ToString();
                                replyto.Value = dt.Rows[0]["replyto"].ToString();
                            }
                            password.Text = dt.Rows[0]["password"].ToString();
                            SMTPpassword.Value = dt.Rows[0]["SMTPpassword"].ToString();
                            if (password.Text.Trim() == "") password.Text = "*****";
                            if (SMTPpassword.Value.Trim() == "") SMTPpassword.Value = "*****";
                            incomingAllMail.Checked = Convert.ToBoolean(dt.Rows[0]["incomingAllMail"]);
                            incomingCcMail.Checked = Convert.ToBoolean(dt.Rows[0]["incomingCcMail"]);
                            incomingBccMail.Checked = Convert.ToBoolean(dt.Rows[0]["incomingBccMail"]);
                            incomingUnknown.Checked = Convert.ToBoolean(dt.Rows[0]["incomingUnknown"]);

                            query = "SELECT markreadrule FROM HelpdeskMarkReadRule WHERE lgaid = @id ORDER BY markreadrank";
                            cmd.CommandText = query;
                            dt.Clear();
                            da.Fill(dt);
                            ruleranks.Value = "";
                            readrules.Value = "";
                            for(int i = 0; dt.Rows.Count > i; i++)
                            {
                                var tmp = new 
                                {
                                    rule = new Regex(dt.Rows[i]["markreadrule"].ToString()).ToString()
                                };

                                ruleranks.Value += (ruleranks.Value == "" ? "" : ",") + (i + 1);
                                readrules.Value += (readrules.Value == "" ? "" : "|&|") + new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(tmp);
                            }

                            query = "SELECT lgaa.id, lgaa.displayname, lgaa.emailaddress FROM RalvorixGatewayAccountsAliases lgaa WHERE lgaa.accountid = 10000000 + @id";
                            cmd.CommandText = query;
                            dt.Clear();
                            da.Fill(dt);
                            aliasesrpt.DataSource = dt;
                            aliasesrpt.DataBind();

                            aliasteller.Value = aliasCount;

                            if (mailInProtocol != "1") extraconfig.Style.Add("display", "block");
                        }
                        else
                        {
                            outgoingconfigornot.Visible = true;
                        }
                    }
                    catch (Exception err) { outgoingconfigornot.Visible = true; }

                    query = "SELECT username, name FROM Staff WHERE disabled = 0 AND username != 'configuration'";
                    cmd.CommandText = query;
                    DataTable dt7 = new DataTable();
                    da.Fill(dt7);
                    rptAgents.DataSource = dt7;
                    rptAgents.DataBind();

                    query = @"SELECT t.id, t.name
                                    FROM Teams t";

                    cmd.CommandText = query;
                    dt.Clear();
                    da.Fill(dt);
                    rptTeams.DataSource = dt;
                    rptTeams.DataBind();

                    query = "SELECT id, name FROM tickettype ORDER BY type";
                    cmd.CommandText = query;
                    dt.Clear();
                    da.Fill(dt);
                    ticketTypes.DataValueField = "id";
                    ticketTypes.DataTextField = "name";
                    ticketTypes.DataSource = dt;
                    ticketTypes.DataBind();

                    teams.Value = "";

                    query = @"	SELECT * FROM (SELECT t.id, t.name, CAST(1 AS BIT) isMember
									FROM Teams t
								WHERE t.id IN (SELECT tm.teamid
									FROM TeamMembers tm
										JOIN Team t2 ON tm.teamid = t2.id
											JOIN RalvorixGatewayAccounts lga ON lga.id = 10000000 + @id AND lga.defaultteamid = t2.id)
							UNION
							SELECT t.id, t.name, CAST(0 AS BIT) isMember
									FROM Teams t
								WHERE t.id NOT IN (SELECT tm.teamid
									FROM TeamMembers tm
										JOIN Team t2 ON tm.teamid = t2.id
											JOIN RalvorixGatewayAccounts lga ON lga.id = 10000000 + @id AND lga.defaultteamid = t2.id)) teams";

                    cmd.CommandText = query;
                    dt.Clear();
                    da.Fill(dt);
                    rptCreateTeams.DataSource = dt;
                    rptCreateTeams.DataBind();
                    teams.Value = string.Join(",", dt.Rows.OfType<DataRow>().Where(w => (bool)w["isMember"]).Select(s => s["id"].ToString()).ToArray());

                    query = @"SELECT s.username
                                    FROM Staff s
                                    JOIN RalvorixGatewayAccounts lga ON s.username NOT IN (SELECT lgad.username FROM RalvorixGatewayAccountsDeletion lgad WHERE lgad.lgaid = @id) 
                                        AND (ISNULL(lga.defaultteamid, 0) = 0 OR s.username IN (SELECT first.username FROM (SELECT s2.username
                                            FROM Staff s2
                                            JOIN TeamMembers tm ON s2.username = tm.username
                                            JOIN RalvorixGatewayAccounts lga2 ON (s.isadmin = 1 OR tm.teamid = lga2.defaultteamid) AND lga2.id = @id) first))
                                WHERE s.username = @myid";
                    cmd.CommandText = query;
                    cmd.Parameters.AddWithValue("@myid", LS.General.UserName);
                    dt.Clear();
                    da.Fill(dt);
                    if (dt.Rows.Count == 0)
                    {
                        securityMsg.InnerHtml = "This account is set to automatically answer your tickets. You won't be able to edit this account after it has been saved. It is advised to change this setting if you are going to make any changes after saving.";
                        securityMsg.Visible = true;
                    }
                }
            }
        }

        if (Request["action"] == "addtemplate" && !IsPostBack)
        {
            if (Request["what"] == "ar") standardtemplates.Style.Add("display", "block");

            using (SqlConnection cn = new SqlConnection(RalvorixTempDataManager.Data.ConnectionString))
            {
                string query = "";
                if (Request["what"] == "ars") query = "SELECT id, name, autoclosestates FROM TicketState WHERE builtin = 1 ORDER BY ind";
                else query = "SELECT id, name, autoreplystates FROM TicketState WHERE builtin = 0 ORDER BY ind";
                using (SqlCommand cmd = new SqlCommand(query, cn))
                {
                    SqlDataAdapter da = new SqlDataAdapter(cmd);
                    DataTable dt = new DataTable();
                    cn.Open();
                    try
                    {
                        da.Fill(dt);
                    }
                    catch (Exception err) { GenericHelper.ExceptionHandler.LogException(err); }
                }
            }
        }

        if (Request["action"] == "changetemplatetext" && !IsPostBack)
        {
            if (Request["what"] == "ar") standardtemplates.Style.Add("display", "block");

            using (SqlConnection cn = new SqlConnection(RalvorixTempDataManager.Data.ConnectionString))
            {
                string query = "";
                if (Request["what"] == "ars") query = "SELECT id, name, autoclosetypes FROM tickettype WHERE builtin = 1 ORDER BY type";
                else query = "SELECT id, name, autoreplytypes FROM tickettype WHERE builtin = 0 ORDER BY type";
                using (SqlCommand cmd = new SqlCommand(query, cn))
                {
                    SqlDataAdapter da = new SqlDataAdapter(cmd);
                    DataTable dt = new DataTable();
                    cn.Open();
                    try
                    {
                        da.Fill(dt);
                    }
                    catch (Exception err) { }
                }
            }
        }

        if (Request["action"] == "changetemplatetextin" && !IsPostBack)
        {
            using (SqlConnection cn = new SqlConnection(RalvorixTempDataManager.Data.ConnectionString))
            {
                string typeid = "";
                string stateid = "";
                string priorityid = "";
                string query = @"SELECT art.templetext, tt.name ttype, tt.id ttypeid, hts.name state, hts.id stateid, hp.id priority, hp.name priorityname, hp.colour, art.subject, art.frommailbox
                                FROM autoreplytemplates art
                                JOIN tickettype tt ON art.ttypeid = tt.id
                                JOIN helpticketstates hts ON art.ticketstateid = hts.id
                                JOIN helpticketpriorities hp ON art.helpticketpriorityid = hp.id
                                WHERE art.id = @id";
                using (SqlCommand cmd = new SqlCommand(query, cn))
                {
                    cmd.Parameters.AddWithValue("@id", Request["id"]);
                    SqlDataAdapter da = new SqlDataAdapter(cmd);
                    DataTable dt = new DataTable();
                    cn.Open();
                    try
                    {
                        da.Fill(dt);
                        if (dt.Rows.Count > 0)
                        {
                            if (LS.Settings.HelpdeskConfig.MultiSelectMode)
                            {
                                templatemultieditconfig.Visible = true;
                                state.Visible = false;
                                ttype.Visible = false;
                            }
                            else
                            {
                                templatemultieditconfig.Visible = false;
                                state.Visible = true;
                                ttype.Visible = true;
                            }

                            templatetext.Text = dt.Rows[0]["templetext"].ToString();
                            subject.Text = dt.Rows[0]["subject"].ToString();
                            frommailbox.Text = dt.Rows[0]["frommailbox"].ToString();
                            typeid = dt.Rows[0]["ttypeid"].ToString();
                            stateid = dt.Rows[0]["stateid"].ToString();
                            priorityid = dt.Rows[0]["priority"].ToString();

                            query = @"SELECT tt.id, tt.name, tt.colour, (SELECT COUNT(id) FROM AutoReplyTemplates ar WHERE ar.id != @id AND ar.ttypeid = tt.id AND ar.ticketstateid = @ticketstateid AND ar.helpticketpriorityid = @priorityid) templates FROM tickettype tt";
                            if (Request["what"] == "ar") query += " WHERE tt.builtin = 0 ORDER BY templates ASC, tt.name";
                            else if (Request["what"] == "arsp") query += " WHERE tt.builtin = 1 AND tt.id > 6 ORDER BY templates ASC, tt.name";
                            else query += " ORDER BY templates ASC, tt.name";
                            cmd.CommandText = query;
                            cmd.Parameters.AddWithValue("@ticketstateid", dt.Rows[0]["stateid"].ToString());
                            cmd.Parameters.AddWithValue("@priorityid", dt.Rows[0]["priority"].ToString());
                            dt.Clear();
                            da.Fill(dt);
                            int nrOfTemplatesForInTicketType = 0;
                            shownTypes.Value = "";
                            allTypes.Value = "";
                            foreach(DataRow dr in dt.Rows)
                            {
                                allTypes.Value += (allTypes.Value == "" ? "" : ",") + dr["id"];
                                if (!(Convert.ToInt32(dr["templates"]) > 0 && dr["id"].ToString() != typeid))
                                {
                                    shownTypes.Value += (shownTypes.Value == "" ? "" : ",") + dr["id"];
                                }
                                if (Convert.ToInt32(dr["templates"]) > 0 && Convert.ToInt32(dr["id"]) <= 6 && Request["what"] == "ar")
                                {
                                    nrOfTemplatesForInTicketType++;
                                }
                            }
                            if(nrOfTemplatesForInTicketType >= 6)
                            {
                                noMoreTypeNewIncomingTicketSelectable.Visible = true;
                                notypesincorrect.Visible = true;
                                notypes.Visible = false;
                            }
                            else
                            {
                                noMoreTypeNewIncomingTicketSelectable.Visible = false;
                                notypesincorrect.Visible = false;
                                notypes.Visible = true;
                            }

                            dt = queryAutoReplyStates(cn, da, cmd);
                            shownStates.Value = "";
                            foreach (DataRow dr in dt.Rows)
                            {
                                shownStates.Value += (shownStates.Value == "" ? "" : ",") + dr["id"];
                            }

                            query = @"SELECT id, name, colour FROM HelpTicketPriorities ORDER BY rank";
                            cmd.CommandText = query;
                            cmd.CommandText = query;
                            dt.Clear();
                            da.Fill(dt);

                            var selectedPrio = dt.AsEnumerable().FirstOrDefault(w => Convert.ToInt32(w["id"]) == Convert.ToInt32(priorityid));
                            if(selectedPrio != null)
                            {
                                priorityname.Value = selectedPrio["name"].ToString();
                                colour.Value = selectedPrio["colour"].ToString();
                            }
                            shownPriorities.Value = "";
                            allPriorities.Value = "";
                            foreach(DataRow dr in dt.Rows)
                            {
                                allPriorities.Value += (allPriorities.Value == "" ? "" : ",") + dr["id"];
                                shownPriorities.Value += (shownPriorities.Value == "" ? "" : ",") + dr["id"];
                            }
                        }
                    }
                    catch (Exception err) { GenericHelper.ExceptionHandler.LogException(err); }
                }
            }
        }

        if (!IsPostBack && Request["action"] == "addrule")
        {
            using (SqlConnection cn = new SqlConnection(RalvorixTempDataManager.Data.ConnectionString))
            {
                string query = @"SELECT lga.id, lga.emailfrom, (SELECT COUNT(lgaa.id) FROM RalvorixGatewayAccountsAliases lgaa where lgaa.accountid = lga.id) aliasteller,
                            lga.emailsubjectfrom, lga.emailtextfrom,
                            lga.emailsubjectfromprepend, lga.emailsubjectfromappend,
                            lga.emailsubjectto, lga.emailtextto,
                            lga.emailsubjecttoprepend, lga.emailsubjecttoappend,
                            CAST(0 AS BIT) caseInsensitive
                            FROM RalvorixGatewayAccounts lga WHERE id > 10000000";
                using (SqlCommand cmd = new SqlCommand(query, cn))
                {
                    SqlDataAdapter da = new SqlDataAdapter(cmd);
                    DataTable dt = new DataTable();
                    cn.Open();
                    try
                    {
                        da.Fill(dt);
                        emailaccount.DataValueField = "id";
                        emailaccount.DataTextField = "emailfrom";
                        emailaccount.DataSource = dt;
                        emailaccount.DataBind();
#if !DEBUG
                        caseInsensitive.Visible = false;
#else
                        caseInsensitive.Visible = true;
#endif
                        query = "SELECT id, name FROM tickettype ORDER BY type";
                        cmd.CommandText = query;
                        dt.Clear();
                        da.Fill(dt);
                        ticketTypes.DataValueField = "id";
                        ticketTypes.DataTextField = "name";
                        ticketTypes.DataSource = dt;
                        ticketTypes.DataBind();

                        query = "SELECT id, name FROM HelpTicket_Status ORDER BY ind";
                        cmd.CommandText = query;
                        dt.Clear();
                        da.Fill(dt);
                        reqstate.DataValueField = "id";
                        reqstate.DataTextField = "name";
                        reqstate.DataSource = dt;
                        reqstate.DataBind();

                        query = "SELECT username, name FROM Staff WHERE disabled = 0 AND username != 'configuration'";
                        cmd.CommandText = query;
                        DataTable dtAgents = new DataTable();
                        da.Fill(dtAgents);
                        rptAgents.DataSource = dtAgents;
                        rptAgents.DataBind();

                        query = @"SELECT t.id, t.name
                                    FROM Teams t";

                        cmd.CommandText = query;
                        dt.Clear();
                        da.Fill(dt);
                        rptTeams.DataSource = dt;
                        rptTeams.DataBind();

                        int nrOfActActions = 0;
                        if (Helpdesk.GetAvailableActions().Count < 8) actiontypedummy.Items.Remove(actiontypedummy.Items.FindByValue("8"));
                        else
                        {
                            nrOfActActions++;
                        }
                        if (Helpdesk.GetAvailableActions().Count < 10) actiontypedummy.Items.Remove(actiontypedummy.Items.FindByValue("7"));
                        else nrOfActActions++;
                        if (Helpdesk.GetAvailableActions().Count < 11) actiontypedummy.Items.Remove(actiontypedummy.Items.FindByValue("6"));
                        else nrOfActActions++;

                        if (nrOfActActions <= 2) actiontr.Attributes["class"] = actiontr.Attributes["class"] + " lastrow";

                    }
                    catch (Exception err) { }
                }
            }
        }

        if (!IsPostBack && Request["action"] == "editrule")
        {
            using (SqlConnection cn = new SqlConnection(RalvorixTempDataManager.Data.ConnectionString))
            {
                string query = @"SELECT eh.*, lga.emailfrom, (SELECT COUNT(lgaa.id) FROM RalvorixGatewayAccountsAliases lgaa where lgaa.accountid = lga.id) aliasteller
                                FROM emailhandling eh
                                JOIN RalvorixGatewayAccounts lga ON eh.lgaid = lga.id
                                WHERE eh.id = @id";
                using (SqlCommand cmd = new SqlCommand(query, cn))
                {
                    cmd.Parameters.AddWithValue("@id", Request["id"]);
                    SqlDataAdapter da = new SqlDataAdapter(cmd);
                    DataTable dt = new DataTable();
                    cn.Open();
                    try
                    {
                        da.Fill(dt);
                        if (dt.Rows.Count > 0)
                        {
                            emailaccounttext.Text = dt.Rows[0]["emailfrom"].ToString();
                            lgaid.Value = dt.Rows[0]["lgaid"].ToString();

                            query = "SELECT id, name FROM tickettype ORDER BY type";
                            cmd.CommandText = query;
                            dt.Clear();
                            da.Fill(dt);
                            ticketTypes.DataValueField = "id";
                            ticketTypes.DataTextField = "name";
                            ticketTypes.DataSource = dt;
                            ticketTypes.DataBind();

                            query = "SELECT id, name FROM HelpTicket_Status ORDER BY ind";
                            cmd.CommandText = query;
                            dt.Clear();
                            da.Fill(dt);
                            reqstate.DataValueField = "id";
                            reqstate.DataTextField = "name";
                            reqstate.DataSource = dt;
                            reqstate.DataBind();

                            query = "SELECT id, displayname FROM RalvorixGatewayAccountsAliases WHERE accountid = @accid ORDER BY displayname";
                            cmd.CommandText = query;
                            cmd.Parameters.AddWithValue("@accid", lgaid.Value);
                            dt.Clear();
                            da.Fill(dt);
                            reqalias.DataValueField = "id";
                            reqalias.DataTextField = "displayname";
                            reqalias.DataSource = dt;
                            reqalias.DataBind();

                            query = @"SELECT ea.id, ea.conditiontype, ea.condition, ea.conditiontext, ea.caseInsensitive
                                        FROM emailhandlingconditions ea
                                        WHERE ea.emailhandlingid = @id
                                        ORDER BY ea.id";
                            cmd.CommandText = query;
                            cmd.Parameters["@id"].Value = Request["id"];
                            dt.Clear();
                            da.Fill(dt);
                            if (dt.Rows.Count == 0)
                            {
                                errorconfig.Visible = true;
                            }

                            rptConditions.DataSource = dt;
                            rptConditions.DataBind();

                            rptExtraConditions.DataSource = rptConditions.DataSource;
                            rptExtraConditions.DataBind();

                            query = "SELECT username, name FROM Staff WHERE disabled = 0 AND username != 'configuration'";
                            cmd.CommandText = query;
                            DataTable dtAgents = new DataTable();
                            da.Fill(dtAgents);
                            rptAgents.DataSource = dtAgents;
                            rptAgents.DataBind();

                            query = @"SELECT t.id, t.name
                                    FROM Teams t";

                            cmd.CommandText = query;
                            dt.Clear();
                            da.Fill(dt);
                            rptTeams.DataSource = dt;
                            rptTeams.DataBind();

                            int nrOfActActions = 0;
                            if (Helpdesk.GetAvailableActions().Count < 8) actiontypedummy.Items.Remove(actiontypedummy.Items.FindByValue("8"));
                            else
                            {
                                nrOfActActions++;
                            }
                            if (Helpdesk.GetAvailableActions().Count < 10) actiontypedummy.Items.Remove(actiontypedummy.Items.FindByValue("7"));
                            else nrOfActActions++;
                            if (Helpdesk.GetAvailableActions().Count < 11) actiontypedummy.Items.Remove(actiontypedummy.Items.FindByValue("6"));
                            else nrOfActActions++;

                            if (nrOfActActions <= 2) actiontr.Attributes["class"] = actiontr.Attributes["class"] + " lastrow";
                        }
                        else ruletexts.InnerHtml += "<li>" + LS.Language.dictionary.Rule_not_found_ + "</li>";
                    }
                    catch (Exception err) { }
                }
            }
        }

        if (!IsPostBack && Request["action"] == "addautomaticclose")
        {
            using (SqlConnection cn = new SqlConnection(RalvorixTempDataManager.Data.ConnectionString))
            {
                string query = "SELECT name FROM emailninetynine WHERE id = 1";
                using(SqlCommand cmd = new SqlCommand(query, cn))
                {
                    SqlDataAdapter da = new SqlDataAdapter(cmd);
                    DataTable dt = new DataTable();
                    cn.Open();
                    try
                    {
                        da.Fill(dt);
                    }
                    catch(Exception err) { }
                }
            }
        }

        if (!IsPostBack && Request["action"] == "alterautoclosetypes")
        {
            using (SqlConnection cn = new SqlConnection(RalvorixTempDataManager.Data.ConnectionString))
            {
                string query = @"SELECT en.*, ((SELECT COUNT(id) FROM tickettype WHERE (','+(CASE WHEN autoclosetypes = '-1' THEN '' ELSE autoclosetypes END)+',') LIKE '%,-1,%')
                                + (SELECT COUNT(id) FROM HelpTicket_Status WHERE (','+(CASE WHEN autoclosestates = '-1' THEN '' ELSE autoclosestates END)+',') LIKE '%,-1,%')) missingtypes,
                                ((SELECT COUNT(id) FROM tickettype WHERE (','+(CASE WHEN autoclosetypes = '-1' THEN '' ELSE autoclosetypes END)+',') LIKE '%,-1,%')
                                + (SELECT COUNT(id) FROM HelpTicket_Status WHERE (','+(CASE WHEN autoclosestates = '-1' THEN '' ELSE autoclosestates END)+',') LIKE '%,-1,%')) storedtypes
                                FROM emailninetynine en WHERE id = 1";
                using (SqlCommand cmd = new SqlCommand(query, cn))
                {
                    SqlDataAdapter da = new SqlDataAdapter(cmd);
                    DataTable dt = new DataTable();
                    cn.Open();
                    try
                    {
                        da.Fill(dt);
                        shownstates.Value = dt.Rows[0]["autoclosestates"].ToString();
                        showntypes.Value = dt.Rows[0]["autoclosetypes"].ToString();

                        if (Convert.ToInt32(dt.Rows[0]["missingtypes"]) > Convert.ToInt32(dt.Rows[0]["storedtypes"]))
                        {
                            specificnewtickettypesli.Style.Add("display", "block");
                        }

                        if (Convert.ToInt32(dt.Rows[0]["missingtypes"]) > Convert.ToInt32(dt.Rows[0]["storedtypes"]))
                        {
                            specificnewticketstatesli.Style.Add("display", "block");
                        }

                        errormsg.Visible = false;
                    }
                    catch (Exception err) { ex1.InnerText = err.Message; }
                }
            }
        }
    }
}
