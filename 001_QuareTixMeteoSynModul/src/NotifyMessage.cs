/*
 * Holds one text given at construction; Content returns it, and it cannot change afterwards.
 */
namespace QuareTix.MeteoSynModul
{
    public class NotifyMessage
    {
        private readonly string _content;

        public NotifyMessage(string lastContent)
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
