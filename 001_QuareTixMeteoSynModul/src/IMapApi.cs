/*
 * Map-control contract whose methods, all but CheckIfMapUpdateIsPossible, return IMapApi so calls
 * can chain; they cover markers, bounds, centring, popup text and blocking or unblocking updates.
 */
using System.Collections.Generic;

namespace QuareTix.MeteoSynModul
{
    public interface IMapApi
    {
        bool CheckIfMapUpdateIsPossible();
        IMapApi MapUpdateIsNotPossibleFor(int sec);
        IMapApi RemoveAllMarker();
        IMapApi AddMarker();
        IMapApi BlockUpdate();
        IMapApi UnBlockUpdate();
        IMapApi AddSpecialMarker();
        IMapApi CenterMap();
        IMapApi SetCity(ILocation city);
        IMapApi SetMarkerFor(IList<ILocation> cities);
        IMapApi SetBounds(Bounding box);
        IMapApi SetTextInPopup(string text);
    }
}
