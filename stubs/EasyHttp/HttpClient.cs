// Stand-in for the EasyHttp package, which no package registry here serves: a small working
// replacement with only the members that Cyvalix.WmsWeigh calls. It sends real HTTP with HttpWebRequest.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using Newtonsoft.Json;

namespace EasyHttp.Http
{
    public class HttpRequest
    {
        internal readonly Dictionary<string, string> ExtraHeaders = new Dictionary<string, string>();

        public string Accept { get; set; }

        public void AddExtraHeader(string name, string value)
        {
            ExtraHeaders[name] = value ?? "";
        }
    }

    public class HttpResponse
    {
        /// <summary>The body as text, also when the status is an error.</summary>
        public string RawText { get; internal set; }
    }

    public class HttpClient
    {
        public HttpRequest Request { get; } = new HttpRequest();

        public HttpResponse Get(string uri)
        {
            return Send("GET", uri, null, null);
        }

        /// <summary>
        /// "application/json" sends data as JSON, "application/x-www-form-urlencoded" sends the
        /// entries of a dictionary as key=value pairs.
        /// </summary>
        public HttpResponse Post(string uri, object data, string contentType)
        {
            string body;
            if (contentType == "application/x-www-form-urlencoded")
            {
                var form = (IDictionary)data;
                body = string.Join("&", form.Keys.Cast<object>().Select(key =>
                    Uri.EscapeDataString(Convert.ToString(key, CultureInfo.InvariantCulture)) + "=" +
                    Uri.EscapeDataString(Convert.ToString(form[key], CultureInfo.InvariantCulture))));
            }
            else
                body = JsonConvert.SerializeObject(data);
            return Send("POST", uri, body, contentType);
        }

        private HttpResponse Send(string method, string uri, string body, string contentType)
        {
            var request = (HttpWebRequest)WebRequest.Create(uri);
            request.Method = method;
            request.Accept = Request.Accept;
            foreach (var header in Request.ExtraHeaders)
                request.Headers[header.Key] = header.Value;
            if (body != null)
            {
                request.ContentType = contentType + "; charset=utf-8";
                var bytes = Encoding.UTF8.GetBytes(body);
                using (var stream = request.GetRequestStream())
                    stream.Write(bytes, 0, bytes.Length);
            }
            HttpWebResponse response;
            try
            {
                response = (HttpWebResponse)request.GetResponse();
            }
            catch (WebException e) when (e.Response != null)
            {
                response = (HttpWebResponse)e.Response;
            }
            using (response)
            using (var reader = new StreamReader(response.GetResponseStream(), Encoding.UTF8))
                return new HttpResponse { RawText = reader.ReadToEnd() };
        }
    }
}
