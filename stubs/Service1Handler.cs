// Stand-in for WCF's ASP.NET compatibility mode, which Mono's WCF host lacks (its operations get no
// HttpContext.Current or session): answers the SOAP 1.1 GetFiles call.
using System.Linq;
using System.Web;
using System.Web.SessionState;
using System.Xml.Linq;
namespace SilverlightApplication2.Web
{
    public class Service1Handler : IHttpHandler, IRequiresSessionState
    {
        static readonly XNamespace soap = "http://schemas.xmlsoap.org/soap/envelope/";
        static readonly XNamespace arrays = "http://schemas.microsoft.com/2003/10/Serialization/Arrays";

        public bool IsReusable { get { return true; } }

        public void ProcessRequest(HttpContext context)
        {
            // Takes the operation from the body whatever the SOAPAction header says, unlike a WCF
            // endpoint, which dispatches by action.
            XElement call = XDocument.Load(context.Request.InputStream).Root.Element(soap + "Body").Element("GetFiles");
            string[] lines = new Service1().GetFiles((string)call.Element("path"), (string)call.Element("pattern"));
            context.Response.ContentType = "text/xml; charset=utf-8";
            new XDocument(new XElement(soap + "Envelope", new XAttribute(XNamespace.Xmlns + "s", soap),
                new XElement(soap + "Body", new XElement("GetFilesResponse",
                    new XElement("GetFilesResult", new XAttribute(XNamespace.Xmlns + "a", arrays),
                        lines.Select(line => new XElement(arrays + "string", line)))))))
                .Save(context.Response.OutputStream);
        }
    }
}
