namespace Zalnetor.Upgrader.Command
{
    /// <summary>One line of a command list: a name and its argument.</summary>
    public abstract class BaseCommand
    {
        public string Argument { get; set; }

        public abstract void Execute();
    }
}
