/*
 * Sends one HTTP request to a support web service and returns the response body as a string.
 * Callers set the endpoint, method, credentials, content type and content on the properties, then
 * call makeRequest; the constructor only presets an empty endpoint and POST. makeRequest always
 * builds a Basic Authorization header from userName and userPassword, and writes contentData as
 * the body (UTF-8) only for non-empty POSTs and PUTs. Any failure after the request is built
 * comes back as a JSON error string instead of an exception.
 */
using System;
using System.Net;
using System.IO;
using System.Text;

namespace RenbeLia.Models
{
    class WebSupportClient
    {
        public string endPoint { get; set; }
        public httpAction httpMethod { get; set; }
        public authenticationType authType { get; set; }
        public authenticationTechnique authTech { get; set; }
        public string userName { get; set; }
        public string userPassword { get; set; }
        public string apiKey { get; set; }
        public dataType postDataType { get; set; }
        public string contentType { get; set; }
        public string contentData { get; set; }

        public WebSupportClient()
        {
            endPoint = string.Empty;
            httpMethod = httpAction.POST;
        }

        public string makeRequest()
        {
            // These ServicePointManager settings are process-wide, so they also apply to every
            // later request made anywhere in the process.
            ServicePointManager.Expect100Continue = true;
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;
            string jsonData = string.Empty;
            HttpWebRequest httpWebReq = (HttpWebRequest)WebRequest.Create(endPoint);
            // The enum member's name is sent as the HTTP verb, so httpAction members must be
            // spelled exactly like HTTP methods.
            httpWebReq.Method = httpMethod.ToString();
            // Encoding.ASCII replaces characters outside ASCII with '?' before Base64 encoding, so
            // such characters do not reach the server as typed.
            string encoded = Convert.ToBase64String(Encoding.ASCII.GetBytes(userName + ":" + userPassword));
            httpWebReq.Headers.Add(@"Authorization", @"Basic " + encoded);
            httpWebReq.ContentType = this.contentType;
            // contentData must be set before the call, because its length is read here even for
            // requests without a body. A null value throws outside the try block, before anything
            // is sent. The length is the UTF-8 byte count the StreamWriter below writes.
            httpWebReq.ContentLength = Encoding.UTF8.GetByteCount(contentData);

            if ((httpWebReq.Method == "POST" || httpWebReq.Method == "PUT") && contentData != string.Empty)
            {
                using (var streamWriter = new StreamWriter(httpWebReq.GetRequestStream()))
                {
                    streamWriter.Write(contentData);
                    streamWriter.Close();
                }
            }

            HttpWebResponse httpWebRes = null;
            try
            {
                // GetResponse throws WebException for error status codes as well as network
                // failures, so both end up in the catch block below.
                httpWebRes = (HttpWebResponse)httpWebReq.GetResponse();
                using (Stream stream = httpWebRes.GetResponseStream())
                {
                    if (stream != null)
                    {
                        using (StreamReader streamReader = new StreamReader(stream))
                        {
                            jsonData = streamReader.ReadToEnd();
                        }
                    }
                }
            }
            catch(Exception ex)
            {
                // Failures come back as JSON with errorMessages and errors keys, so callers detect
                // them by parsing the returned text, not by catching an exception. An error
                // status's response is closed here, since httpWebRes stays null.
                (ex as WebException)?.Response?.Close();
                jsonData = "{\"errorMessages\":[" + Newtonsoft.Json.JsonConvert.ToString(ex.Message) + "],\"errors\":{}}";
            }
            finally
            {
                if (httpWebRes != null)
                {
                    httpWebRes.Dispose();
                }
            }
            return jsonData;
        }

    }
}
