/*
 * Answer of downloadFile: the endpoint, bucket and keys for fetching one upgrade file from object
 * storage.
 */
namespace Zalnetor.Upgrader.Entity
{
    public class Credentials
    {
        public string Endpoint { get; set; }
        public string AccessKeyId { get; set; }
        public string AccessKeySecret { get; set; }
        public string SecurityToken { get; set; }
        public string BucketName { get; set; }
    }
}
