using System.IO;
using System.Net;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using JalvaTor.Framework.events;
using JalvaTor.Framework.exception;
using JalvaTor.Framework.model;

namespace JalvaTor.Framework.manager
{
    /// <summary>
    /// One request to the central database. The client certificate goes only over https.
    /// </summary>
    public class Step
    {
        protected Arm arm;
        protected X509Certificate2 x509;
        /// <summary>Timeout of a request in milliseconds.</summary>
        protected int timeOut = 60000;

        public event BeforeStepExecuteEventHandler BeforeStepExecute;
        public event AfterStepExecuteEventHandler AfterStepExecute;

        public Step(Arm arm, X509Certificate2 x509)
        {
            this.arm = arm;
            this.x509 = x509;
        }

        /// <summary>
        /// GET (postData null) or form POST of the step; the body of a 200 answer, read whole,
        /// goes to AfterStepExecute. No connection or an HTTP error status throws WebException,
        /// another 2xx status AppSyncException.
        /// </summary>
        protected void Send(UrlConstructor urlConstructor, string stepSuffix, string query, byte[] postData, int timeout)
        {
            string url = urlConstructor.Construct(stepSuffix);
            if (string.IsNullOrEmpty(url))
            {
                throw new AppSyncException("error_sync_##_bad" + stepSuffix + "url");
            }
            if (!string.IsNullOrEmpty(query))
            {
                url += "&" + query;
            }
            if (BeforeStepExecute != null)
            {
                BeforeStepExecute(this, new ConnectionEventArgs(url));
            }

            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
            request.Proxy = null;
            request.Timeout = timeout;
            if (urlConstructor.Cdbproto.Equals("https") && x509 != null)
            {
                request.ClientCertificates.Add(x509);
            }
            if (postData == null)
            {
                request.Method = "GET";
            }
            else
            {
                request.Method = "POST";
                request.ServicePoint.Expect100Continue = false;
                request.ContentType = "application/x-www-form-urlencoded";
                request.ContentLength = postData.Length;
                using (Stream stream = request.GetRequestStream())
                {
                    stream.Write(postData, 0, postData.Length);
                }
            }

            MemoryStream content = new MemoryStream();
            using (HttpWebResponse response = (HttpWebResponse)request.GetResponse())
            {
                if (response.StatusCode != HttpStatusCode.OK)
                {
                    throw new AppSyncException("error_sync_##_badresponse");
                }
                using (Stream stream = response.GetResponseStream())
                {
                    stream.CopyTo(content);
                }
            }
            content.Position = 0;
            if (AfterStepExecute != null)
            {
                AfterStepExecute(this, new ContentEventArgs(content));
            }
        }
    }

    /// <summary>
    /// Posts a certificate package to "save" as the form field certBody.
    /// </summary>
    public class SaveStep : Step
    {
        private const string stepSuffix = "save";

        public SaveStep(Arm arm, X509Certificate2 x509) : base(arm, x509)
        {
        }

        public void Execute(UrlConstructor urlConstructor, string postData)
        {
            byte[] body = Encoding.UTF8.GetBytes("certBody=" + WebUtility.UrlEncode(postData));
            Send(urlConstructor, stepSuffix, null, body, timeOut * 2);
        }
    }

    /// <summary>
    /// GET of a step with optional extra query parameters.
    /// </summary>
    internal class GetStep : Step
    {
        public GetStep(Arm arm, X509Certificate2 x509) : base(arm, x509)
        {
        }

        public void Execute(UrlConstructor urlConstructor, string stepSuffix, string query)
        {
            Send(urlConstructor, stepSuffix, query, null, timeOut);
        }
    }
}
