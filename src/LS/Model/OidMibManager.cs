using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Web;
using LS.Controllers;
using LS.Models.Oid;
using LS.Models.WidgetBuilder;

namespace LS.Model
{
    /// <summary>
    /// MIB files and the OID tree: reads the object definitions of an uploaded MIB into a tree,
    /// and gives the MIB search API's address and key (appSettings "MibApiUrl", "MibApiKey").
    /// </summary>
    public class OidMibManager
    {
        private static readonly string[] Extensions = { ".mib", ".my", ".txt", ".sming", ".smiv1", ".smiv2" };

        // name OBJECT-TYPE ... ::= { parent 1 }, name OBJECT IDENTIFIER ::= { parent 1 },
        // MODULE-IDENTITY, NOTIFICATION-TYPE and OBJECT-IDENTITY alike.
        private static readonly Regex Definition = new Regex(
            @"^\s*([a-zA-Z][\w-]*)\s+(?:OBJECT\s+IDENTIFIER|OBJECT-TYPE|MODULE-IDENTITY|OBJECT-IDENTITY|NOTIFICATION-TYPE|OBJECT-GROUP|NOTIFICATION-GROUP)\b.*?::=\s*\{\s*([a-zA-Z][\w-]*)\s+(\d+)\s*\}",
            RegexOptions.Multiline | RegexOptions.Singleline);

        public string GetApiKey()
        {
            return ConfigurationManager.AppSettings["MibApiKey"] ?? "";
        }

        public string GetApiUrl()
        {
            return ConfigurationManager.AppSettings["MibApiUrl"] ?? "";
        }

        /// <summary>
        /// The object tree of a MIB file: one root per object whose parent the file does not
        /// define. False with a message when the file is not a MIB or defines nothing.
        /// </summary>
        public static bool ProcessMibFile(HttpPostedFile file, out List<DisplayPrintItem> mibNodes, out string error)
        {
            mibNodes = null;
            error = null;
            if (!Extensions.Contains(Path.GetExtension(file.FileName ?? "").ToLowerInvariant()))
            {
                error = "Please select a valid file with the correct file extension: .mib, .my, .txt, .sming, .smiv1 or .smiv2";
                return false;
            }
            string text;
            using (var reader = new StreamReader(file.InputStream))
            {
                text = Regex.Replace(reader.ReadToEnd(), @"--[^\r\n]*", "");
            }
            var nodes = new Dictionary<string, DisplayPrintItem>();
            var parents = new List<KeyValuePair<string, string>>();
            foreach (Match match in Definition.Matches(text))
            {
                string name = match.Groups[1].Value;
                if (!nodes.ContainsKey(name))
                {
                    nodes[name] = new DisplayPrintItem { Name = name, Value = match.Groups[3].Value };
                    parents.Add(new KeyValuePair<string, string>(name, match.Groups[2].Value));
                }
            }
            if (nodes.Count == 0)
            {
                error = "The file defines no MIB objects.";
                return false;
            }
            var roots = new Dictionary<string, DisplayPrintItem>();
            foreach (KeyValuePair<string, string> link in parents)
            {
                DisplayPrintItem parent;
                if (!nodes.TryGetValue(link.Value, out parent))
                {
                    if (!roots.TryGetValue(link.Value, out parent))
                    {
                        parent = new DisplayPrintItem { Name = link.Value };
                        roots[link.Value] = parent;
                    }
                }
                parent.Childnodes.Add(nodes[link.Key]);
            }
            mibNodes = roots.Values.ToList();
            return true;
        }

        /// <summary>
        /// The node of an OID with, as children, the OIDs set up on targets that lie below it.
        /// </summary>
        public static DisplayPrintItem CreateMibTreeNode(OidObject oid)
        {
            var node = new DisplayPrintItem { Name = oid == null ? "" : oid.Name ?? "", Value = oid == null ? null : oid.Oid };
            if (oid == null || string.IsNullOrEmpty(oid.Oid))
            {
                return node;
            }
            string prefix = oid.Oid.TrimEnd('.') + ".";
            foreach (OidObject child in new OIDController().GetAllOIDObjects().Where(o => o.Oid != null && o.Oid.StartsWith(prefix, StringComparison.Ordinal)))
            {
                node.Childnodes.Add(new DisplayPrintItem { Name = child.Names.FirstOrDefault() ?? child.Oid, Value = child.Oid });
            }
            return node;
        }
    }
}
