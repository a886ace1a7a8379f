/*
 * A single shared instance queries the upgrade service. getVersion has to run first, because the
 * download calls read LastVersionData. Every request adds soft_code, soft_version and machine_code
 * from Main.Soft_info, parses the UTF-8 JSON answer and turns an "error" member into ApiException.
 */
using System.Configuration;
using Newtonsoft.Json.Linq;
using Zalnetor.Upgrader.Common;
using Zalnetor.Upgrader.Core;
using Zalnetor.Upgrader.Entity;

namespace Zalnetor.Upgrader.Data
{
    /// <summary>Calls the upgrade service at appSettings ServiceUrl; every answer is JSON, an error one holds "error".</summary>
    public class DataHelper
    {
        public static readonly DataHelper Instance = new DataHelper();

        public Version_info LastVersionData { get; private set; }

        public void getVersion()
        {
            // If the request throws, the previous LastVersionData is kept.
            LastVersionData = request<Version_info>("version", "");
        }

        public void downloadStart()
        {
            // The answer is discarded; only a service error matters, and it is thrown as
            // ApiException.
            request<JObject>("download_start", "&new_version=" + Utils.UrlEncode(LastVersionData.Last_version));
        }

        public void downloadEnd()
        {
            request<JObject>("download_end", "&new_version=" + Utils.UrlEncode(LastVersionData.Last_version));
        }

        public Credentials downloadFile(long File_id)
        {
            return request<Credentials>("download_file", "&file_id=" + File_id);
        }

        private T request<T>(string action, string args)
        {
            string url = ConfigurationManager.AppSettings["ServiceUrl"] + action
                + "?soft_code=" + Utils.UrlEncode(Main.Soft_info.SoftCode)
                + "&soft_version=" + Utils.UrlEncode(Main.Soft_info.SoftVersion)
                + "&machine_code=" + Utils.UrlEncode(Main.Soft_info.MachineCode) + args;
            JObject answer = JObject.Parse(Utils.DownLoadHtml(url, "utf-8"));
            if (answer["error"] != null)
                throw new ApiException((string)answer["error"]);
            // The answer's remaining members are mapped onto T by name.
            return answer.ToObject<T>();
        }
    }
}
