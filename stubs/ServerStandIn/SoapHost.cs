// Stand-in for the accounting server's and the portable timesheet server's SOAP endpoints: the HTTP and SOAP part.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Xml;
using System.Xml.Linq;
using System.Xml.Serialization;

namespace ServerStandIn
{
    /// <summary>
    /// Serves document/literal SOAP 1.1 calls over HTTP. Each path maps to an endpoint object
    /// whose public methods carry the web method names and parameter names; ref and out
    /// parameters come back in the response after the return value.
    /// </summary>
    public class SoapHost
    {
        private const string SoapNs = "http://schemas.xmlsoap.org/soap/envelope/";
        private const string XsiNs = "http://www.w3.org/2001/XMLSchema-instance";

        private readonly HttpListener _listener = new HttpListener();
        private readonly Dictionary<string, object> _endpoints = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
        private readonly string _ns;
        private Thread _thread;

        public SoapHost(string ns)
        {
            _ns = ns;
        }

        public void Map(string path, object endpoint)
        {
            _endpoints[path.TrimEnd('/')] = endpoint;
        }

        public void Start(int port)
        {
            _listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
            _listener.Start();
            _thread = new Thread(Listen) { IsBackground = true };
            _thread.Start();
        }

        public void Stop()
        {
            _listener.Close();
        }

        private void Listen()
        {
            while (_listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = _listener.GetContext();
                }
                catch (Exception)
                {
                    return;
                }
                ThreadPool.QueueUserWorkItem(_ => Answer(context));
            }
        }

        private void Answer(HttpListenerContext context)
        {
            int status = 200;
            string body;
            try
            {
                object endpoint;
                if (!_endpoints.TryGetValue(context.Request.Url.AbsolutePath.TrimEnd('/'), out endpoint))
                {
                    throw new InvalidOperationException("No service at " + context.Request.Url.AbsolutePath);
                }
                XDocument request;
                using (var reader = new StreamReader(context.Request.InputStream, Encoding.UTF8))
                {
                    request = XDocument.Load(reader);
                }
                XElement call = request.Root.Element(XName.Get("Body", SoapNs)).Elements().First();
                body = Envelope(Dispatch(endpoint, call));
            }
            catch (Exception ex)
            {
                if (ex is TargetInvocationException && ex.InnerException != null)
                {
                    ex = ex.InnerException;
                }
                status = 500;
                body = Envelope(new XElement(XName.Get("Fault", SoapNs),
                                             new XElement("faultcode", "soap:Server"),
                                             new XElement("faultstring", ex.Message),
                                             new XElement("detail")));
            }
            try
            {
                byte[] bytes = Encoding.UTF8.GetBytes(body);
                context.Response.StatusCode = status;
                context.Response.ContentType = "text/xml; charset=utf-8";
                context.Response.ContentLength64 = bytes.Length;
                context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                context.Response.OutputStream.Close();
            }
            catch (Exception)
            {
                // The client went away.
            }
        }

        private static string Envelope(XElement content)
        {
            var doc = new XDocument(new XDeclaration("1.0", "utf-8", null),
                                    new XElement(XName.Get("Envelope", SoapNs),
                                                 new XAttribute(XNamespace.Xmlns + "soap", SoapNs),
                                                 new XAttribute(XNamespace.Xmlns + "xsi", XsiNs),
                                                 new XElement(XName.Get("Body", SoapNs), content)));
            using (var writer = new Utf8StringWriter())
            {
                doc.Save(writer, SaveOptions.DisableFormatting);
                return writer.ToString();
            }
        }

        private XElement Dispatch(object endpoint, XElement call)
        {
            string name = call.Name.LocalName;
            // The web method is picked by the local name of the Body's first child alone; this
            // stub never reads the SOAPAction HTTP header that the SOAP 1.1 HTTP binding requires
            // on each request, and it does not check the element's namespace.
            MethodInfo method = endpoint.GetType().GetMethod(name, BindingFlags.Public | BindingFlags.Instance);
            if (method == null)
            {
                throw new InvalidOperationException("Unknown method " + name);
            }
            ParameterInfo[] parameters = method.GetParameters();
            var args = new object[parameters.Length];
            for (int i = 0; i < parameters.Length; i++)
            {
                Type type = ValueType(parameters[i]);
                XElement element = call.Elements().FirstOrDefault(e => e.Name.LocalName == parameters[i].Name);
                args[i] = parameters[i].IsOut ? Default(type) : Read(element, type);
            }

            object result = method.Invoke(endpoint, args);

            var response = new XElement(XName.Get(name + "Response", _ns));
            if (method.ReturnType != typeof(void))
            {
                Write(response, name + "Result", result);
            }
            for (int i = 0; i < parameters.Length; i++)
            {
                if (parameters[i].ParameterType.IsByRef)
                {
                    Write(response, parameters[i].Name, args[i]);
                }
            }
            return response;
        }

        private static Type ValueType(ParameterInfo parameter)
        {
            Type type = parameter.ParameterType;
            return type.IsByRef ? type.GetElementType() : type;
        }

        private static object Default(Type type)
        {
            return type.IsValueType ? Activator.CreateInstance(type) : null;
        }

        private object Read(XElement element, Type type)
        {
            if (element == null || (string)element.Attribute(XName.Get("nil", XsiNs)) == "true")
            {
                return Default(type);
            }
            if (type == typeof(string)) return element.Value;
            if (type == typeof(int)) return XmlConvert.ToInt32(element.Value);
            if (type == typeof(bool)) return XmlConvert.ToBoolean(element.Value);
            if (type == typeof(DateTime)) return XmlConvert.ToDateTime(element.Value, XmlDateTimeSerializationMode.RoundtripKind);
            if (type == typeof(byte[])) return Convert.FromBase64String(element.Value);

            var serializer = new XmlSerializer(type, new XmlRootAttribute(element.Name.LocalName) { Namespace = element.Name.NamespaceName });
            using (XmlReader reader = element.CreateReader())
            {
                return serializer.Deserialize(reader);
            }
        }

        private void Write(XElement parent, string name, object value)
        {
            if (value == null)
            {
                return;
            }
            string text;
            // Only byte[], DateTime, bool and int are written as XML Schema text here; any other
            // value goes out as its ToString() text in a single element, whereas document/literal
            // SOAP would serialize an object's members as child elements.
            if (value is byte[]) text = Convert.ToBase64String((byte[])value);
            else if (value is DateTime) text = XmlConvert.ToString((DateTime)value, XmlDateTimeSerializationMode.RoundtripKind);
            else if (value is bool) text = XmlConvert.ToString((bool)value);
            else if (value is int) text = XmlConvert.ToString((int)value);
            else text = value.ToString();
            parent.Add(new XElement(XName.Get(name, _ns), text));
        }

        private class Utf8StringWriter : StringWriter
        {
            public override Encoding Encoding
            {
                get { return Encoding.UTF8; }
            }
        }
    }
}
