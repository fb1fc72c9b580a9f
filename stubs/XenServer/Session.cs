// Stands in for XenAPI.Session of the XenServer SDK for .NET (not served). It speaks XenAPI's XML-RPC
// over HTTPS to the host and port the caller names: session.login_with_password, session.logout and
// the <class>.get_record / get_all_records calls of the object classes. When no host answers, the
// call fails with the WebException the SDK's transport gives.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Xml.Linq;

namespace XenAPI
{
    public class Session
    {
        private readonly string url;

        public Session(string hostname, int port)
        {
            url = new UriBuilder(Uri.UriSchemeHttps, hostname, port).Uri.ToString();
        }

        /// <summary>
        /// The session reference the host gave at login; null before.
        /// </summary>
        public string opaque_ref { get; private set; }

        public void login_with_password(string username, string password, API_Version version)
        {
            opaque_ref = (string)Call("session.login_with_password", username, password, XmlRpc.ApiVersionString(version), "PrineMex");
        }

        public void logout()
        {
            if (opaque_ref != null)
            {
                Call("session.logout", opaque_ref);
                opaque_ref = null;
            }
        }

        /// <summary>
        /// Sends one XML-RPC call and returns the Value of a "Success" reply; a "Failure" reply throws
        /// <see cref="Failure"/> with the host's error description.
        /// </summary>
        internal object Call(string method, params object[] parameters)
        {
            var request = (HttpWebRequest)WebRequest.Create(url);
            request.Method = "POST";
            request.ContentType = "text/xml";
            var body = Encoding.UTF8.GetBytes(XmlRpc.Request(method, parameters).ToString(SaveOptions.DisableFormatting));
            request.ContentLength = body.Length;
            using (var stream = request.GetRequestStream())
            {
                stream.Write(body, 0, body.Length);
            }

            XDocument reply;
            using (var response = request.GetResponse())
            using (var reader = new StreamReader(response.GetResponseStream(), Encoding.UTF8))
            {
                reply = XDocument.Parse(reader.ReadToEnd());
            }

            return XmlRpc.ResultValue(reply);
        }

        internal Dictionary<XenRef<T>, T> GetAllRecords<T>(string apiClass) where T : XenObject<T>, new()
        {
            var records = (Dictionary<string, object>)Call(apiClass + ".get_all_records", opaque_ref);
            var result = new Dictionary<XenRef<T>, T>();
            foreach (var record in records)
            {
                var value = XmlRpc.ToRecord<T>((Dictionary<string, object>)record.Value);
                value.opaque_ref = record.Key;
                result.Add(new XenRef<T>(record.Key), value);
            }

            return result;
        }

        internal T GetRecord<T>(string apiClass, string reference) where T : XenObject<T>, new()
        {
            var value = XmlRpc.ToRecord<T>((Dictionary<string, object>)Call(apiClass + ".get_record", opaque_ref, reference));
            value.opaque_ref = reference;
            return value;
        }
    }
}
