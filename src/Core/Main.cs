/*
 * Reads Soft_info.json from the program folder on the first use of Main and keeps it in the
 * shared, replaceable Soft_info. Update_Soft_info writes the current object back, indented.
 */
using System;
using System.IO;
using Newtonsoft.Json;
using Zalnetor.Upgrader.Entity;

namespace Zalnetor.Upgrader.Core
{
    public static class Main
    {
        private static readonly string SoftInfoPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Soft_info.json");

        public static Soft_info Soft_info = JsonConvert.DeserializeObject<Soft_info>(File.ReadAllText(SoftInfoPath));

        public static void Update_Soft_info()
        {
            File.WriteAllText(SoftInfoPath, JsonConvert.SerializeObject(Soft_info, Formatting.Indented));
        }
    }
}
