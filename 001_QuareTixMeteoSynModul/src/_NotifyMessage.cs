namespace QuareTix.MeteoSynModul
{
    /// <summary>
    /// Immutable holder: the content is fixed at construction.
    /// </summary>
    public class _NotifyMessage
    {
        private readonly string _content;

        public _NotifyMessage(string lastContent)
        {
            _content = lastContent;
        }

        public string Content
        {
            get
            {
                return _content;
            }
        }
    }
}
