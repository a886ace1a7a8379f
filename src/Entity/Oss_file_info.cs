/*
 * One upgrade file of a version: its service id, storage key, name and byte length.
 */
namespace Zalnetor.Upgrader.Entity
{
    public class Oss_file_info
    {
        public long File_id { get; set; }
        public string key { get; set; }
        public string name { get; set; }
        public long length { get; set; }
    }
}
