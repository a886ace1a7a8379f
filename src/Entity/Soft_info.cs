/*
 * The installed program's identity and version as kept in Soft_info.json. SoftCode, SoftVersion
 * and MachineCode go with every service request.
 */
namespace Zalnetor.Upgrader.Entity
{
    public class Soft_info
    {
        public string SoftName { get; set; }
        public string SoftCode { get; set; }
        public string SoftVersion { get; set; }
        public bool AutoUpdate { get; set; }
        public string MachineCode { get; set; }
    }
}
