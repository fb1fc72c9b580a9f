using System;
using System.Configuration;
using System.Data;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Web;

namespace LS.Controllers.Helpdesk
{
    /// <summary>
    /// The files of the helpdesk's notes, kept as the scanning service's mail receiver keeps a mail's attachments: each
    /// content once (nt_attachments, read as htblfiles), under a new name in the service's attachments folder, linked to
    /// the note of a ticket (nt_tickets_attachment, read as htblattachements). The folder is the appSetting
    /// AttachmentsFolder (relative to the site): the folder the service keeps its attachments in (and mails them from).
    /// </summary>
    public static class AttachmentController
    {
        /// <summary>The folder, as the service names it: with its trailing backslash.</summary>
        public static string Folder
        {
            get
            {
                string folder = Path.GetFullPath(Path.Combine(HttpRuntime.AppDomainAppPath, ConfigurationManager.AppSettings["AttachmentsFolder"] ?? "webconfigdns"));
                return folder.EndsWith(@"\") ? folder : folder + @"\";
            }
        }

        /// <summary>The stored file of a file's uid.</summary>
        public static string PathOf(string uid)
        {
            return Folder + Path.GetFileName(uid);
        }

        /// <summary>
        /// Stores a content once (as the mail receiver does: by its SHA-1, under a new Guid name) and gives its file id.
        /// </summary>
        public static int StoreFile(byte[] content)
        {
            string hash;
            using (var sha = SHA1.Create())
            {
                hash = string.Concat(sha.ComputeHash(content).Select(b => b.ToString("x2")));
            }
            object stored = DB.ExecuteScalar("SELECT attachid FROM nt_attachments WHERE HASH = @hash", DB.NewDBParameter("@hash", hash));
            if (stored != null && stored != DBNull.Value)
            {
                return Convert.ToInt32(stored);
            }
            string uid = Guid.NewGuid().ToString();
            Directory.CreateDirectory(Folder);
            File.WriteAllBytes(PathOf(uid), content);
            return Convert.ToInt32(DB.ExecuteScalar("INSERT INTO nt_attachments (DateModified, storedfile, HASH) VALUES (GETDATE(), @uid, @hash); SELECT CAST(SCOPE_IDENTITY() AS int)",
                DB.NewDBParameter("@uid", uid), DB.NewDBParameter("@hash", hash)));
        }

        /// <summary>Attaches a stored file under its name to a note of the ticket.</summary>
        public static void Attach(int ticketId, int noteId, int fileId, string fileName)
        {
            DB.ExecuteNonQuery("INSERT INTO nt_tickets_attachment (TicketID, AttachID, FileName, noteid) VALUES (@ticketid, @fileid, @filename, @noteid)",
                DB.NewDBParameter("@ticketid", ticketId), DB.NewDBParameter("@fileid", fileId), DB.NewDBParameter("@filename", fileName), DB.NewDBParameter("@noteid", noteId));
        }

        /// <summary>
        /// Attaches to the note the files a note form posts: its uploaded files, its template files
        /// (templateattachment1.., files of helpdesk/templatefiles) and the files dropped on its editor (inlineattachment1..
        /// as data URLs, with their names in inlineattachmentname1..).
        /// </summary>
        public static void AttachPosted(HttpRequest request, int ticketId, int noteId)
        {
            for (int i = 0; i < request.Files.Count; i++)
            {
                HttpPostedFile file = request.Files[i];
                if (file != null && file.ContentLength > 0 && !string.IsNullOrEmpty(file.FileName))
                {
                    var content = new byte[file.ContentLength];
                    file.InputStream.Read(content, 0, content.Length);
                    Attach(ticketId, noteId, StoreFile(content), Path.GetFileName(file.FileName));
                }
            }
            foreach (string key in request.Form.AllKeys.Where(k => k != null && k.StartsWith("templateattachment") && k != "templateattachments"))
            {
                string name = Path.GetFileName(request.Form[key] ?? "");
                string path = Path.Combine(Enums.FolderMethods.GetPath(Enums.LSFolder.HelpDesk_TemplateFiles), name);
                if (name != "" && File.Exists(path))
                {
                    Attach(ticketId, noteId, StoreFile(File.ReadAllBytes(path)), name.Substring(name.IndexOf('_') + 1));
                }
            }
            foreach (string key in request.Form.AllKeys.Where(k => k != null && k.StartsWith("inlineattachment") && !k.StartsWith("inlineattachmentname") && k != "inlineattachments"))
            {
                string data = request.Form[key] ?? "";
                int comma = data.IndexOf(";base64,", StringComparison.Ordinal);
                if (comma > 0)
                {
                    Attach(ticketId, noteId, StoreFile(Convert.FromBase64String(data.Substring(comma + 8))), Path.GetFileName(request.Form["inlineattachmentname" + key.Substring(16)] ?? key));
                }
            }
        }

        /// <summary>The attachment (filename, noteid, ticketid) of a file's uid on a note; null when there is none.</summary>
        public static DataRow Find(string uid, int noteId)
        {
            DataTable found = DB.ExecuteDataset(@"SELECT htblattachements.filename, htblattachements.noteid, htblattachements.ticketid FROM htblattachements
                INNER JOIN htblfiles ON htblfiles.fileid = htblattachements.fileid WHERE htblfiles.uid = @uid AND htblattachements.noteid = @noteid",
                DB.NewDBParameter("@uid", uid ?? ""), DB.NewDBParameter("@noteid", noteId));
            return found.Rows.Count == 0 ? null : found.Rows[0];
        }
    }
}
