/*
 * A message type with no data; only its type is meaningful.
 */
namespace QuareTix.MeteoSynModul
{
    public class HideViewsMessage
    {
        public HideViewsMessage()
        {
        }
    }
}
