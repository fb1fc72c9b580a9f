// Stands in for VMware.Vim.VimClientImpl of the vSphere .NET SDK (not served). It talks SOAP to the
// vSphere web service at the URL the caller gives (RetrieveServiceContent, Login, Logout, and a
// container view read through the property collector for FindEntityViews) and fills the view classes
// from the replies. When no vCenter/ESXi answers, Connect fails with the WebException of the transport,
// as the SDK does.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Xml.Linq;

namespace VMware.Vim
{
    public class VimClientImpl : VimClient
    {
        private readonly CookieContainer cookies = new CookieContainer();
        private string serviceUrl;

        public ServiceContent ServiceContent { get; private set; }

        public ServiceContent Connect(string serviceUrl)
        {
            this.serviceUrl = serviceUrl;
            var reply = Invoke("RetrieveServiceContent", VimXml.This("ServiceInstance", "ServiceInstance"));
            ServiceContent = (ServiceContent)VimXml.ToObject(reply, typeof(ServiceContent));
            return ServiceContent;
        }

        public UserSession Login(string username, string password)
        {
            var reply = Invoke("Login", VimXml.This(ServiceContent.SessionManager),
                VimXml.Element("userName", username), VimXml.Element("password", password));
            return (UserSession)VimXml.ToObject(reply, typeof(UserSession));
        }

        public void Disconnect()
        {
            if (ServiceContent?.SessionManager != null)
            {
                Invoke("Logout", VimXml.This(ServiceContent.SessionManager));
            }
        }

        /// <summary>
        /// All objects of the view type below beginEntity (the root folder when null), with all their
        /// properties. The filter and property list are not applied: every object is returned whole.
        /// </summary>
        public IList<EntityViewBase> FindEntityViews(Type viewType, ManagedObjectReference beginEntity, NameValueCollection filter, string[] properties)
        {
            var container = beginEntity ?? ServiceContent.RootFolder;
            var view = (ManagedObjectReference)VimXml.ToObject(Invoke("CreateContainerView", VimXml.This(ServiceContent.ViewManager),
                VimXml.Reference("container", container), VimXml.Element("type", viewType.Name), VimXml.Element("recursive", "true")), typeof(ManagedObjectReference));

            var result = new List<EntityViewBase>();
            try
            {
                var reply = Invoke("RetrievePropertiesEx", VimXml.This(ServiceContent.PropertyCollector), VimXml.ContainerViewSpec(view, viewType.Name), new XElement(VimXml.Vim + "options"));
                while (reply != null)
                {
                    foreach (var content in reply.Elements(VimXml.Vim + "objects"))
                    {
                        result.Add(VimXml.ToView(content, viewType));
                    }

                    var token = reply.Element(VimXml.Vim + "token")?.Value;
                    reply = token == null
                        ? null
                        : Invoke("ContinueRetrievePropertiesEx", VimXml.This(ServiceContent.PropertyCollector), VimXml.Element("token", token));
                }
            }
            finally
            {
                Invoke("DestroyView", VimXml.This(view));
            }

            return result;
        }

        /// <summary>
        /// Sends one SOAP request and returns its returnval element (null when the method returns
        /// nothing); a SOAP fault throws <see cref="VimException"/>.
        /// </summary>
        private XElement Invoke(string method, params XElement[] arguments)
        {
            var request = (HttpWebRequest)WebRequest.Create(serviceUrl);
            request.Method = "POST";
            request.ContentType = "text/xml; charset=utf-8";
            request.Headers.Add("SOAPAction", "urn:vim25/6.0");
            request.CookieContainer = cookies;
            var body = Encoding.UTF8.GetBytes(VimXml.Envelope(method, arguments).ToString(SaveOptions.DisableFormatting));
            request.ContentLength = body.Length;
            using (var stream = request.GetRequestStream())
            {
                stream.Write(body, 0, body.Length);
            }

            string text;
            try
            {
                using (var response = request.GetResponse())
                using (var reader = new StreamReader(response.GetResponseStream(), Encoding.UTF8))
                {
                    text = reader.ReadToEnd();
                }
            }
            catch (WebException ex) when (ex.Response != null && ((HttpWebResponse)ex.Response).StatusCode == HttpStatusCode.InternalServerError)
            {
                using (var reader = new StreamReader(ex.Response.GetResponseStream(), Encoding.UTF8))
                {
                    text = reader.ReadToEnd();
                }
            }

            var document = XDocument.Parse(text);
            var fault = document.Descendants(VimXml.Soap + "Fault").FirstOrDefault();
            if (fault != null)
            {
                throw new VimException(fault.Element("faultstring")?.Value ?? method + " failed");
            }

            return document.Descendants(VimXml.Vim + "returnval").FirstOrDefault();
        }
    }
}
