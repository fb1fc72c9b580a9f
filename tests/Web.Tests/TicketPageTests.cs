using System;
using System.Data.SqlClient;
using System.Linq;
using System.Net;
using System.Text.RegularExpressions;
using Xunit;

namespace Web.Tests
{
    /// <summary>
    /// The helpdesk ticket page's actions as its script (js/ticket.js.aspx) makes them, the new ticket form's further
    /// fields, and Import Tickets with the helpdesk users' transfer and merge, each read back where the pages read it: the
    /// ticket page, its poll (pollticket), its notes, its history (gettickethistory), the ticket list.
    /// </summary>
    [Collection("web console")]
    public class TicketPageTests
    {
        private const string Actions = "/helpdesk/HelpdeskActions.aspx?action=";
        private const string Boundary = "----ticketpage";
        private readonly WebConsole _console;
        private string _token;

        public TicketPageTests(WebConsole console)
        {
            _console = console;
        }

        [Fact]
        public void NotesAndFilesOfTheTicketPageAreEditedTimedResentAndRemoved()
        {
            string ticket = Import("tp-notes", "OLD_TICKET_ID,Subject,UserEmail,Note\r\n7001,Fan noise tp-notes,notes.user@example.test,It hums\r\n");
            string page = _console.Get("/helpdesk/Ticket.aspx?tid=" + ticket);
            Assert.Contains("id=\"frmmail\"", page);
            Assert.Contains("var historyType = {", page);

            // The note form with a file, as its script submits it; the note and its file come with the page's poll.
            Assert.Equal("{\"Error\":false", Multipart("/helpdesk/Ticket.aspx?tid=" + ticket, Part("txtmail", "<p>Replaced the fan.</p>") + Part("notetype", "1")
                + Part("notestatechange", "3") + Part("__RequestVerificationToken", Uri.UnescapeDataString(Token(page))) + File("MultiFile1", "fan.txt", "fan log")).Substring(0, 14));
            string poll = Poll(ticket);
            string note = Regex.Match(poll, "\"Lastnotes\":\\[\\[\"(\\d+)\",\"1\",\"<p>Replaced the fan.</p>\"").Groups[1].Value;
            Match file = Regex.Match(poll, "\"Lastfiles\":\\[\\[\"([^\"]+)\",\"fan.txt\",\"text16.png\",\"(\\d+)\",\"" + note + "\"");
            Assert.True(note != "" && file.Success, poll);
            Assert.Equal("fan log", _console.Get(Actions + "getattachement&fileuid=" + file.Groups[1].Value + "&nid=" + note));

            // Edit note: the new text on the notes page, the old one in its editing history.
            Assert.Contains("[[\"<p>Replaced the fan and the filter.</p>\"]]", Post(Actions + "editnote&id=" + note, "__VIEWSTATE=&id=" + note + "&text=%3Cp%3EReplaced+the+fan+and+the+filter.%3C%2Fp%3E"));
            Assert.Contains("Replaced the fan and the filter.", _console.Get("/helpdesk/TicketNotes.aspx?tid=" + ticket));
            Assert.Contains("<p>Replaced the fan.</p>", _console.Get(Actions + "editnotehistory&id=" + note + "&isLoad=true"));

            // Time worked on the note.
            Assert.Contains("1 hours 30 minutes", Post(Actions + "settimeworked&id=" + ticket + "&nid=" + note, "__VIEWSTATE=&days=0&hours=1&minutes=30"));
            poll = Poll(ticket);
            Assert.Contains("\"TimeWorked\":\"1\",\"NotesTimeWorked\":[\"" + note + "|", poll);

            // A note whose mail failed (the service's status 2) is offered for resending; tryresending queues it again.
            Execute("UPDATE Histories SET Status = 2 WHERE NoteID = " + note);
            Assert.Contains("\"Unsentnotes\":[\"" + note + "\"]", Poll(ticket));
            Post(Actions + "tryresending&nid=" + note, "");
            Assert.Contains("\"Unsentnotes\":[]", Poll(ticket));

            // The file removed from the ticket's notes.
            Post(Actions + "deleteattachment&attachmentid=" + file.Groups[2].Value + "&fileid=0", "");
            Assert.Contains("\"Lastfiles\":[]", Poll(ticket));

            string history = Post(Actions + "gettickethistory&tid=" + ticket, "");
            foreach (string type in new[] { "30", "22", "47", "49" })
            {
                Assert.Contains("[\"" + type + "\",\"Admin\"", history);
            }
            Assert.Contains("\"fan.txt\"", history);
        }

        [Fact]
        public void TicketDataIsChangedDuplicatedMergedAndClosedFromTheTicketPage()
        {
            string ticket = Import("tp-data", "OLD_TICKET_ID,Subject,UserEmail,Note,CCUsers\r\n7101,Monitor flickers tp-data,data.first@example.test,Flickers,data.cc@example.test\r\n");
            Assert.Equal(200, (int)Status("/helpdesk/HelpdeskActions.aspx?action=savefrmticket&id=" + ticket + "&isLoad=true"));
            string first = User("data.first@example.test"), cc = User("data.cc@example.test");

            // Change user (the select user dialog, then changeuser), CC users removed and added, the user's data edited.
            Assert.Contains("[[\"" + cc + "\",\"data.cc@example.test\"", Post(Actions + "selectclient&tid=" + ticket + "&single=1", "__VIEWSTATE=&clientid=" + cc + "&adclientid=&ticketid=" + ticket));
            Post(Actions + "changeuser&tid=" + ticket + "&uid=" + cc, "");
            Post(Actions + "removeccclient&tid=" + ticket, "__VIEWSTATE=&clients=" + cc);
            Post(Actions + "addccclient&tid=" + ticket, "__VIEWSTATE=&clientid=" + first + "&adclientid=&ticketid=" + ticket);
            Post(Actions + "edittickclient&tid=" + ticket, "__VIEWSTATE=&tid=" + ticket + "&displayname=Dana+Cole&email=data.cc%40example.test&telephone=555-0142");
            string poll = Poll(ticket);
            Assert.Contains("\"CCusers\":[[\"" + first + "\",\"data.first@example.test\"", poll);
            Assert.Contains("\"ClientData\":[\"" + cc + "\",\"Dana Cole\",\"\",\"\",\"data.cc@example.test\",\"\",\"\",\"\",\"555-0142\"", poll);

            // Subject and description, with the old ones in the change history; the edit ticket dialog's priority and agent.
            Post(Actions + "editdescription&id=" + ticket, "__VIEWSTATE=&id=" + ticket + "&subject=Monitor+dark+tp-data&text=%3Cp%3EDark%3C%2Fp%3E");
            Post(Actions + "savefrmticket&id=" + ticket, "__VIEWSTATE=&tid=" + ticket + "&priority=1&agent=1");
            poll = Poll(ticket);
            Assert.Contains("\"Subject\":\"Monitor dark tp-data\",\"Description\":\"<p>Dark</p>\"", poll);
            Assert.Contains("\"TicketData\":[\"Admin\",\"1\",", poll);
            Assert.Contains("\"Low\"]", poll);
            Assert.Contains("Monitor flickers tp-data", _console.Get(Actions + "editdescriptionhistory&id=" + ticket + "&isLoad=true"));

            // An event of the ticket (as the service's mail rules add them) removed from it.
            Execute("INSERT INTO nt_tickets_events (Date, EndDate, Title, Description, TicketId, TypeId, AllDay, ShowToTeam) VALUES (GETDATE(), GETDATE(), 'Swap tp-data', '', " + ticket + ", 1, 0, 0)");
            string ev = Regex.Match(Poll(ticket), "\"Lastschedules\":\\[\\[\"(\\d+)\",\"Swap tp-data\"").Groups[1].Value;
            Assert.Contains("\"ID\":" + ev, Post(Actions + "removetask&schedid=" + ev, ""));
            Assert.Contains("\"Lastschedules\":[]", Poll(ticket));

            // Duplicate, merge the copy back, close.
            string copy = Regex.Match(Post(Actions + "duplicateticket&id=" + ticket, "__VIEWSTATE=&subject=Monitor+copy+tp-data&duplicatedescription=Copied&clientforcopydata=" + cc
                + "&agentforcopy=0&type=1&state=2&priority=2&team=1&followuptype=-3&custfol=7&dupattach=&dupccusers=" + first), "\"Emsg\":\"(\\d+)\"").Groups[1].Value;
            Assert.Contains("\"Subject\":\"Monitor copy tp-data\"", Poll(copy));
            Assert.Contains("\"Emsg\":\"" + ticket + "\"", Post("/helpdesk/HelpdeskActions2.aspx?action=merge&id=" + copy, "__VIEWSTATE=&mergeinto=" + ticket));
            Assert.Contains("Copied", _console.Get("/helpdesk/TicketNotes.aspx?tid=" + ticket));
            Post("/helpdesk/HelpdeskActions2.aspx?action=closeticket&id=" + ticket, "");
            Assert.Contains("tid=" + ticket + "\">#" + ticket + ": Monitor dark tp-data</a></td><td><span class=\"ticketstate\" style=\"color: #8cbb4e;\">Closed", _console.Get("/helpdesk/Tickets.aspx?srch=tp-data"));

            string history = Post(Actions + "gettickethistory&tid=" + ticket, "");
            Assert.Matches("\\[\"25\",\"Admin\",\"[^\"]*\",\"\",\"data.first@example.test\",\"\",\"[^\"]*\",\"\",\"\",\"data.cc@example.test\"", history);
            foreach (string type in new[] { "40", "41", "24", "46", "3", "5", "15", "38", "9", "1" })
            {
                Assert.Contains("[\"" + type + "\",\"Admin\"", history);
            }
        }

        [Fact]
        public void TheTicketPageSharesTheListsActionsAndShowsThemInItsPollAndHistory()
        {
            string ticket = Regex.Match(Post(Actions + "savenewticket", "tsubject=Dock+tp-shared&ttype=1&tpriority=2&sourceselect=1&clientconcerning=0&agentassign=0&tdescription=x"),
                "\"Emsg\":\"(\\d+)\"").Groups[1].Value;
            // The ticket page's dialogs post their form and, under their button's name, the ticket as a JSON object.
            string one = Uri.EscapeDataString("{\"" + ticket + "\":\"\"}");

            // Follow-up: a number of days, then the custom one; the flag comes with the poll.
            Post(Actions + "addfollowup&id=" + ticket + "&length=7", "");
            Assert.Contains("\"Flag\":\"7|orange\"", Poll(ticket));
            Post(Actions + "addcustomfollowup&id=" + ticket, "__VIEWSTATE=&custfol=3&undefined=undefined&chksm=101010");
            Assert.Contains("\"Flag\":\"3|orange\"", Poll(ticket));

            // SLA: a custom one, its time altered, removed.
            Post(Actions + "customsla&id=" + ticket + "&one=1", "__VIEWSTATE=&slaname=Gold&hours=0&sladay1=0&slahour1=4&slaminute1=0&sladay2=2&slahour2=0&slaminute2=0&nowdate=on&chksm=101010&Ok=" + one);
            Assert.Contains("\"SLA\":\"Gold\"", Poll(ticket));
            Assert.Contains("id=\"sladay\"", Get(Actions + "changesla&id=" + ticket + "&one=1&isLoad=true"));
            Assert.Contains("\"Error\":false", Post(Actions + "changesla&id=" + ticket + "&one=1", "__VIEWSTATE=&sladay=1&slahour=2&slaminute=0&chksm=101010&Alter=" + one));
            Post(Actions + "removesla&id=" + ticket, "ticks=" + ticket);
            Assert.Contains("\"SLA\":\"\"", Poll(ticket));

            // Team, type and priority, each answered as the page shows it at once, and in the poll's ticket data.
            Assert.Contains("\"Error\":false", Post(Actions + "maychangeteam", "ids=" + ticket));
            Assert.Contains("[[\"Helpdesk\",\"#1d72aa\"]]", Post(Actions + "changeteams&tid=" + ticket, "__VIEWSTATE=&teamid=1&subscr=0&chksm=101010&Ok=" + one));
            Assert.Contains("\"TypeName\":\"Request\",\"TypeIcon\":\"request.png\"", Post(Actions + "changetypes&tid=" + ticket, "__VIEWSTATE=&adjustteam=on&recalculatesla=on&nowdate=on&typeid=2&chksm=101010&Alter=" + one));
            Assert.Contains("[[\"High\",\"#c44440\"]]", Post(Actions + "changepriorities&tid=" + ticket, "__VIEWSTATE=&recalculatesla=on&nowdate=on&priority=3&chksm=101010&Alter=" + one));
            Assert.Contains("\"Request\",\"request.png\",\"Helpdesk\",\"#1d72aa\",\"#c44440\",\"High\"]", Poll(ticket));

            // Subscriptions: oneself, another type by the dialog, altered on the subscribers tab, removed.
            Post(Actions + "subscribeself", "ticks=" + ticket);
            string subscriber = Regex.Match(Poll(ticket), "\"Subscribers\":\\[\\[\"(\\d+)\",\"1\",\"Admin\",").Groups[1].Value;
            Assert.NotEqual("", subscriber);
            Post(Actions + "addsubscription&type=2&id=" + ticket, "__VIEWSTATE=&agentid=1&undefined=undefined&chksm=101010");
            Assert.Contains("\"Subscribers\":[[\"" + subscriber + "\",\"2\",", Poll(ticket));
            Post(Actions + "altersubscription&id=" + subscriber + "&type=3", "");
            Assert.Contains("\"Subscribers\":[[\"" + subscriber + "\",\"3\",", Poll(ticket));
            Post(Actions + "altersubscription&id=" + subscriber + "&type=0", "");
            Assert.Contains("\"Subscribers\":[]", Poll(ticket));

            // The agent: picked up (checkticketagent, assignself), unassigned, assigned to me (assignone); personal.
            Assert.Contains("\"AddedRows\":[]", Post(Actions + "checkticketagent&id=" + ticket, ""));
            Assert.Equal("", Post(Actions + "assignself&id=" + ticket, ""));
            Assert.Contains("\"TicketData\":[\"Admin\",\"1\",", Poll(ticket));
            Post(Actions + "unassign&id=" + ticket, "");
            Assert.Contains("\"TicketData\":[\"\",\"\",", Poll(ticket));
            Assert.Equal("", Post(Actions + "assignone", "id=" + ticket));
            Post(Actions + "setpersonal&type=1", "ids=" + ticket);
            string poll = Poll(ticket);
            Assert.Contains("\"TicketData\":[\"Admin\",\"1\",", poll);
            Assert.Contains("\"Ispersonal\":\"1\"", poll);

            // The page opened about an asset offers to add it (#addtoassets); then it is one of the ticket's assets.
            _console.Request("/editasset.aspx?new=1", "__VIEWSTATE=&state=1&assettype=-1&assetname=tpshared-pc&domain=TPSHARED&ipaddress=10.41.0.2&tempid=-41", out _, out string saved);
            string asset = Regex.Match(saved ?? "", "AssetID=(\\d+)$").Groups[1].Value;
            string page = Get("/helpdesk/Ticket.aspx?tid=" + ticket + "&aid=" + asset);
            Assert.Contains("window.assetid = '" + asset + "';", page);
            Assert.Contains("id=\"addtoassets\" class=\"btn\" rel=\"" + asset + "\"", page);
            Assert.Contains("[[\"" + asset + "\",\"tpshared-pc\",", Post(Actions + "addassettoticket&tid=" + ticket + "&id=" + asset, ""));
            page = Get("/helpdesk/Ticket.aspx?tid=" + ticket + "&aid=" + asset);
            Assert.Contains(">tpshared-pc</a>", page);
            Assert.DoesNotContain("id=\"addtoassets\"", page);

            // Ignored (HelpdeskActions2) and back; the follow-up removed.
            Assert.Contains("\"Error\":false", Post("/helpdesk/HelpdeskActions2.aspx?action=declarespam&tid=" + ticket, ""));
            Assert.Contains("id=\"despamify\"", Get("/helpdesk/Ticket.aspx?tid=" + ticket));
            Post(Actions + "despamify&tid=" + ticket, "");
            Assert.DoesNotContain("id=\"despamify\"", Get("/helpdesk/Ticket.aspx?tid=" + ticket));
            Post(Actions + "addfollowup&id=" + ticket + "&length=-3", "");
            Assert.Contains("\"Flag\":\"\"", Poll(ticket));

            // Each change in the ticket's history, with what the history tab names: the follow-up's days and flag, the
            // subscriber and his type, the agent unassigned.
            string history = Post(Actions + "gettickethistory&tid=" + ticket, "");
            Assert.Matches("\\[\"10\",\"Admin\",\"[^\"]*\",\"\",\"orange\",\"\",\"\",\"1\",\"7\"", history);
            Assert.Matches("\\[\"32\",\"Admin\",\"[^\"]*\",\"Admin\",\"\",\"\",\"\",\"\",\"1\"", history);
            Assert.Matches("\\[\"33\",\"Admin\",\"[^\"]*\",\"Admin\",\"\",\"\",\"\",\"\",\"3\"", history);
            Assert.Matches("\\[\"35\",\"Admin\",\"[^\"]*\",\"Admin\"", history);
            Assert.Matches("\\[\"10\",\"Admin\",\"[^\"]*\",\"\",\"blue\",\"\",\"\",\"0\"", history);
            foreach (string type in new[] { "28", "27", "29", "4", "2", "3", "34", "5", "42", "7", "20", "21" })
            {
                Assert.Contains("[\"" + type + "\",\"Admin\"", history);
            }

            // Deleted: the poll sends the page away.
            Assert.Contains("\"Error\":false", Post(Actions + "deletetickets", "ids=" + ticket));
            Assert.Contains("\"Redirect\":true", Poll(ticket));
        }

        [Fact]
        public void NewTicketKeepsPersonalCcUsersSubscribersCustomFieldsAndFiles()
        {
            Import("tp-new", "OLD_TICKET_ID,Subject,UserEmail,Note\r\n7201,Setup tp-new,new.cc@example.test,For the CC user\r\n");
            string cc = User("new.cc@example.test");
            string field = Regex.Match(_console.Get(Actions + "addcustom&tid=0&isLoad=true"), "data-aid=\"(\\d+)\">\\s*OLD_TICKET_ID").Groups[1].Value;
            Assert.NotEqual("", field);

            // The dialogs' OKs answer as the form's script reads them.
            Assert.Contains("[[\"" + cc + "\",\"new.cc@example.test\",\"\",\"new.cc@example.test\",\"\"]]", Post(Actions + "selectclient&excluded=", "__VIEWSTATE=&clientid=" + cc + "&adclientid="));
            Assert.Contains("[[\"1\",\"Admin\",\"Unauthenticated\",\"..\",\"3\",\"0\"]]", Post(Actions + "selectsubscriber", "__VIEWSTATE=&agentid=1&subscr=3"));
            Assert.Contains("[[\"1\",\"Admin\",\"Unauthenticated\",\"..\",\"0\"]]", Post(Actions + "assignnewticket", "__VIEWSTATE=&agentid=1&subscr=0&subscr2=1"));

            _console.Request("/editasset.aspx?new=1", "__VIEWSTATE=&state=1&assettype=-1&assetname=tpnew-pc&domain=TPNEW&ipaddress=10.34.0.1&tempid=-34", out _, out string saved);
            string asset = Regex.Match(saved ?? "", "AssetID=(\\d+)$").Groups[1].Value;
            Assert.Contains("[[\"" + asset + "\",\"TPNEW\",\"10.34.0.1\",", Get(Actions + "getassets&tid=0&length=100&page=1&s=tpnew"));
            Assert.Contains("[[\"" + asset + "\",\"tpnew-pc\",", Post(Actions + "addassetnewticket&tid=0&cid=0", "__VIEWSTATE=&agentid=%5B%22" + asset + "%22%5D"));

            string form = _console.Get("/helpdesk/NewTicket.aspx");
            string reply = Multipart(Actions + "savenewticket", Part("tsubject", "Scanner jams tp-new") + Part("ttype", "1") + Part("tpriority", "2") + Part("sourceselect", "1")
                + Part("clientconcerning", "0") + Part("agentassign", "0") + Part("tdescription", "<p>Paper jam</p>") + Part("assetsconcerning", asset) + Part("setpersonal", "on") + Part("ccclients", cc)
                + Part("subscribers", "1|3") + Part("customfields", field) + Part("c_" + field, "4711") + Part("inlineattachments", "1")
                + Part("inlineattachment1", "data:text/plain;base64,ZHJvcHBlZA==") + Part("inlineattachmentname1", "dropped.txt") + Part("templateattachments", "0")
                + Part("__RequestVerificationToken", Uri.UnescapeDataString(Token(form))) + File("file", "scan.txt", "scan log"));
            string ticket = Regex.Match(reply, "\"Emsg\":\"(\\d+)\"").Groups[1].Value;
            Assert.True(ticket != "", reply);

            string page = _console.Get("/helpdesk/Ticket.aspx?tid=" + ticket);
            Assert.Contains("<div data-uid=\"" + cc + "\">", page);
            Assert.Contains("<tr><td><b>OLD_TICKET_ID:</b></td><td>4711</td></tr>", page);
            Match file = Regex.Match(page, "fileuid=([^&]+)&amp;nid=(\\d+)\"><img [^>]*/>&nbsp;scan.txt</a>");
            Assert.True(file.Success, page);
            Assert.Equal("scan log", _console.Get(Actions + "getattachement&fileuid=" + file.Groups[1].Value + "&nid=" + file.Groups[2].Value));
            Assert.Contains("&nbsp;dropped.txt</a>", page);
            string poll = Poll(ticket);
            Assert.Contains("\"Subscribers\":[[\"", poll);
            Assert.Contains("\",\"3\",\"Admin\",\"Unauthenticated\",\"..\",\"0\"]]", poll);
            Assert.Contains("\"Ispersonal\":\"1\"", poll);

            // The asset removed from the ticket on its page.
            Assert.Contains(">tpnew-pc</a>", page);
            Post(Actions + "delasset&tid=" + ticket + "&assetid=" + asset, "");
            Assert.DoesNotContain(">tpnew-pc</a>", _console.Get("/helpdesk/Ticket.aspx?tid=" + ticket));
            Assert.Contains("[\"14\",\"Admin\",\"", Post(Actions + "gettickethistory&tid=" + ticket, ""));
        }

        [Fact]
        public void ImportedTicketsAreListedWithTheirNotesAndTheirUsersAreTransferredAndMerged()
        {
            string result = Upload("OLD_TICKET_ID,Date,Subject,Type,State,Priority,UserDomain,Username,UserEmail,Note,NoteType,CCUsers,Attachments\r\n"
                + "8001,01/12/2026 09:30,Laptop broken tp-import,Incident,Open,High,,,imp.anna@example.test,Screen is dark,,imp.carl@example.test,\r\n"
                + "8001,02/12/2026 10:00,,,,,,,imp.anna@example.test,Still dark,Public,,\r\n"
                + "8001,02/12/2026 11:00,,,,,,,imp.anna@example.test,Ordered a screen,Internal,,\r\n"
                + "8002,03/12/2026 11:15,VPN fails tp-import,Request,Pending,Low,IMPORT,bert,,No tunnel,,,\r\n"
                + "8003,03/12/2026 12:00,Unknown type tp-import,Gadget,,,,,imp.anna@example.test,x,,,\r\n");
            Assert.Equal("{\"error\":true,\"message\":\"Some rows could not be imported\",\"success\":2,\"failure\":1,\"rowerrors\":[{\"rowNumber\":6,\"message\":\"Unknown type: Gadget\"}]}", result);

            string list = _console.Get("/helpdesk/Tickets.aspx?srch=tp-import");
            string laptop = Regex.Match(list, "tid=(\\d+)\">#\\d+: Laptop broken tp-import</a></td><td><span class=\"ticketstate\" style=\"color: #c44440;\">Open").Groups[1].Value;
            string vpn = Regex.Match(list, "tid=(\\d+)\">#\\d+: VPN fails tp-import</a></td><td><span class=\"ticketstate\" style=\"color: #f38533;\">Pending").Groups[1].Value;
            Assert.True(laptop != "" && vpn != "", list);
            Assert.DoesNotContain("Unknown type tp-import", list);
            string notes = _console.Get("/helpdesk/TicketNotes.aspx?tid=" + laptop);
            Assert.Contains("Still dark", notes);
            Assert.Contains("Ordered a screen", notes);
            string poll = Poll(laptop);
            Assert.Contains("\"Description\":\"Screen is dark\"", poll);
            Assert.Contains("<tr><td><b>OLD_TICKET_ID:</b></td><td>8001</td></tr>", poll);
            Assert.Contains("\"CCusers\":[[\"" + User("imp.carl@example.test") + "\",\"imp.carl@example.test\"", poll);
            Assert.Contains("\"ClientData\":[\"" + User("imp.anna@example.test") + "\",\"imp.anna@example.test\"", poll);

            // "Transfer to this user": anna's ticket and notes are carl's now. "Merge with Active Directory or workgroup
            // user": carl, no directory user, goes into IMPORT\bert, who takes his tickets.
            string anna = User("imp.anna@example.test"), carl = User("imp.carl@example.test");
            string bert = Regex.Match(Get(Actions + "getclients&length=100&page=1&hdusersonly=1&domonly=1&excluded=&s=bert"), "\\[\"(\\d+)\",\"\",\"bert\",\"IMPORT\",\"bert\"").Groups[1].Value;
            Assert.NotEqual("", bert);
            Post(Actions + "transferfromuser&single=1&id=" + carl, "__VIEWSTATE=&clientid=" + anna + "&adclientid=&ticketid=");
            Assert.Contains("\"ClientData\":[\"" + carl + "\",\"imp.carl@example.test\"", Poll(laptop));
            Post(Actions + "mergewithaduser&single=1&id=" + carl, "__VIEWSTATE=&clientid=" + bert + "&adclientid=&ticketid=");
            string hduser = _console.Get("/hduser.aspx?uid=" + bert);
            Assert.Contains("Laptop broken tp-import", hduser);
            Assert.Contains("VPN fails tp-import", hduser);
            Assert.DoesNotContain("\"" + carl + "\"", Get(Actions + "getclients&length=100&page=1&hdusersonly=1&domonly=0&excluded=&s=imp."));
            Assert.Contains("[\"45\",\"Admin\",", Post(Actions + "gettickethistory&tid=" + laptop, ""));
        }

        /// <summary>Imports a CSV (as Import Tickets posts it) and gives the id of the ticket whose subject holds the mark.</summary>
        private string Import(string mark, string csv)
        {
            Assert.Contains("\"error\":false", Upload(csv));
            return Regex.Match(_console.Get("/helpdesk/Tickets.aspx?srch=" + mark), "tid=(\\d+)\">#").Groups[1].Value;
        }

        private string Upload(string csv)
        {
            string token = Uri.UnescapeDataString(Token(_console.Get("/helpdesk/NewTicket.aspx")));
            return Multipart(Actions + "importtickets", Part("__RequestVerificationToken", token) + File("importFile", "tickets.csv", csv));
        }

        /// <summary>The helpdesk user of an e-mail address, as the user dialog's list (getclients) gives it.</summary>
        private string User(string email)
        {
            return Regex.Match(Get(Actions + "getclients&length=100&page=1&hdusersonly=1&domonly=0&excluded=&s=" + Uri.EscapeDataString(email)), "\\[\"(\\d+)\",\"\",\"[^\"]*\",\"[^\"]*\",\"[^\"]*\",\"" + Regex.Escape(email) + "\"").Groups[1].Value;
        }

        private string Poll(string ticket)
        {
            return Get(Actions + "pollticket&tid=" + ticket + "&lastnoteid=0&lastfileid=0&lastscheduleid=0&editmode=0&addingnote=0&isinternal=false");
        }

        private string Get(string path)
        {
            return _console.Get(path);
        }

        private HttpStatusCode Status(string path)
        {
            _console.Request(path, null, out HttpStatusCode status, out _);
            return status;
        }

        private string Post(string path, string form)
        {
            _token = _token ?? Token(_console.Get("/helpdesk/NewTicket.aspx"));
            string body = _console.Request(path, form + "&__RequestVerificationToken=" + _token, out HttpStatusCode status, out _);
            Assert.True(status == HttpStatusCode.OK, path + " answered " + status + ": " + body);
            return body;
        }

        private string Multipart(string path, string parts)
        {
            string body = _console.Request(path, parts + "--" + Boundary + "--\r\n", out HttpStatusCode status, out _, "multipart/form-data; boundary=" + Boundary);
            Assert.True(status == HttpStatusCode.OK, path + " answered " + status + ": " + body);
            return body;
        }

        private static string Part(string name, string value)
        {
            return "--" + Boundary + "\r\nContent-Disposition: form-data; name=\"" + name + "\"\r\n\r\n" + value + "\r\n";
        }

        private static string File(string name, string fileName, string content)
        {
            return "--" + Boundary + "\r\nContent-Disposition: form-data; name=\"" + name + "\"; filename=\"" + fileName + "\"\r\nContent-Type: text/plain\r\n\r\n" + content + "\r\n";
        }

        private static string Token(string page)
        {
            return Uri.EscapeDataString(Regex.Match(page, "name=\"__RequestVerificationToken\" value=\"([^\"]*)\"").Groups[1].Value);
        }

        private void Execute(string sql)
        {
            using (var connection = new SqlConnection($"Data Source=127.0.0.1,{_console.SqlPort};Initial Catalog=ralvorix;User ID=sa;Password=x"))
            {
                connection.Open();
                new SqlCommand(sql, connection).ExecuteNonQuery();
            }
        }
    }
}
