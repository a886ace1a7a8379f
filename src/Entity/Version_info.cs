/*
 * Answer of the version call: the newest version, its description, command texts for before and
 * after, the files to fetch and a notify URL.
 */
using System.Collections.Generic;

namespace Zalnetor.Upgrader.Entity
{
    public class Version_info
    {
        public string Last_version { get; set; }
        public string Last_version_description { get; set; }
        public string Before_commands { get; set; }
        public string After_commands { get; set; }
        public List<Oss_file_info> Upgrade_files { get; set; }
        public string Notify_url { get; set; }
    }
}
