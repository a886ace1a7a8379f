// Stand-in for the Aliyun OSS SDK's client (not served by NuGet here): only the members the upgrader
// calls. GetObject fetches Endpoint/BucketName/Key over HTTP and reports the bytes as they arrive.
using System;
using System.IO;
using System.Net;

namespace Aliyun.OSS
{
    public class OssClient
    {
        private readonly string endpoint;

        /// <summary>
        /// Only endpoint is kept; the credentials are ignored and requests go unsigned. This is
        /// unlike the Aliyun OSS client, which signs its requests with these keys.
        /// </summary>
        public OssClient(string endpoint, string accessKeyId, string accessKeySecret, string securityToken)
        {
            this.endpoint = endpoint;
        }

        public OssObject GetObject(GetObjectRequest request)
        {
            WebRequest web = WebRequest.Create(endpoint.TrimEnd('/') + "/" + request.BucketName + "/" + request.Key);
            MemoryStream content = new MemoryStream();
            using (WebResponse response = web.GetResponse())
            using (Stream stream = response.GetResponseStream())
            {
                byte[] buf = new byte[64 * 1024];
                int len;
                while ((len = stream.Read(buf, 0, buf.Length)) > 0)
                {
                    content.Write(buf, 0, len);
                    request.OnStreamTransferProgress(new StreamTransferProgressArgs { TransferredBytes = content.Length });
                }
            }
            content.Position = 0;
            return new OssObject { Content = content };
        }
    }

    public class GetObjectRequest
    {
        public GetObjectRequest(string bucketName, string key)
        {
            BucketName = bucketName;
            Key = key;
        }

        public string BucketName { get; private set; }
        public string Key { get; private set; }

        public event EventHandler<StreamTransferProgressArgs> StreamTransferProgress;

        internal void OnStreamTransferProgress(StreamTransferProgressArgs args)
        {
            StreamTransferProgress?.Invoke(this, args);
        }
    }

    public class OssObject
    {
        public Stream Content { get; internal set; }
    }

    public class StreamTransferProgressArgs : EventArgs
    {
        public long TransferredBytes { get; internal set; }
    }
}
