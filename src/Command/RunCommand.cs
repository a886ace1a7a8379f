using System;
using System.Diagnostics;
using System.IO;

namespace Zalnetor.Upgrader.Command
{
    /// <summary>run FILE: starts a file of the program's folder.</summary>
    public class RunCommand : BaseCommand
    {
        public override void Execute()
        {
            Process.Start(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, Argument));
        }
    }
}
