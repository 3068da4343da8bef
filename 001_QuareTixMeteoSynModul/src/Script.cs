namespace QuareTix.MeteoSynModul
{
    /// <summary>
    /// A call of the map page's script: the function name and its arguments.
    /// </summary>
    public class Script
    {
        public Script(string command, object[] args)
        {
            Command = command;
            Args = args;
        }

        public string Command { get; private set; }

        public object[] Args { get; private set; }
    }
}
