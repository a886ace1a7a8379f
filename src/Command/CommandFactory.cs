/*
 * Turns a multi-line command list into KillCommand and RunCommand objects in list order, with
 * Argument set so each is ready for Execute. Names match without regard to case.
 */
using System;
using System.Collections.Generic;

namespace Zalnetor.Upgrader.Command
{
    public static class CommandFactory
    {
        private static log4net.ILog logger = log4net.LogManager.GetLogger(typeof(CommandFactory));

        /// <summary>One command a line, "name argument"; blank lines and unknown names are skipped.</summary>
        public static List<BaseCommand> CreateCommands(string cmdList)
        {
            List<BaseCommand> commands = new List<BaseCommand>();
            // Splitting on both CR and LF with RemoveEmptyEntries drops the empty piece between
            // them, so "a\r\nb" gives two lines, not three.
            foreach (string line in cmdList.Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries))
            {
                // The line is split only at its first space, so "run my app.exe" gives the name
                // "run" and the argument "my app.exe". A whitespace-only line trims to "" and
                // leaves an empty name.
                string[] parts = line.Trim().Split(new[] { ' ' }, 2);
                BaseCommand command;
                switch (parts[0].ToLowerInvariant())
                {
                    case "kill": command = new KillCommand(); break;
                    case "run": command = new RunCommand(); break;
                    default:
                        // An empty name is skipped silently; only a non-empty unknown name is
                        // logged. In both cases continue skips the Argument and Add steps.
                        if (parts[0].Length > 0) logger.Warn("未知命令：" + line);
                        continue;
                }
                // A name with no argument gets "" rather than null.
                command.Argument = parts.Length > 1 ? parts[1].Trim() : "";
                commands.Add(command);
            }
            return commands;
        }
    }
}
