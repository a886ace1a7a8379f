using System.Diagnostics;

namespace Zalnetor.Upgrader.Command
{
    /// <summary>kill NAME: ends every running process of that name.</summary>
    public class KillCommand : BaseCommand
    {
        public override void Execute()
        {
            foreach (Process process in Process.GetProcessesByName(Argument))
            {
                process.Kill();
                process.WaitForExit();
            }
        }
    }
}
