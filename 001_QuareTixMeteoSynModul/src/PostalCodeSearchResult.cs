/*
 * Holds the postal codes deserialized from the service. location adapts only the first one into a
 * Location, creating a new adapter on each read, and returns null when the array is empty.
 */
namespace QuareTix.MeteoSynModul
{
    public class PostalCodeSearchResult
    {
        public PostalCodes[] postalCodes
        {
            get;
            set;
        }

        public Location location
        {
            get
            {
                if (postalCodes.Length > 0)
                {
                    return new PostalCodeToLocationAdapter(postalCodes[0]);
                }
                else
                {
                    return null;
                }
            }
        }
        }
}
