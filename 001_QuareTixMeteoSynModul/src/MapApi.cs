/*
 * Drives a browser map by sending named script commands with arguments over MessageBus<Script>,
 * logging each one. Fluent methods return this so calls chain. The current city set by SetCity is
 * shared state, and AddMarker sends its cached JSON. Creating an instance subscribes it to
 * MessageBus<MapApiLocation>: each message clears markers, adds a special marker per nearby
 * location, then centers on and marks the message's own location. A time gate throttles map
 * updates.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using log4net;

namespace QuareTix.MeteoSynModul
{
    public class MapApi  : IMapApi
    {
        ILocation _city;
        string _cityJson;        
        ILog _log = LogManager.GetLogger(typeof (MapApi));
        
        /// <summary>
        /// Throttle timestamp: an update is allowed once Now is more than one second past it.
        /// </summary>
        DateTime LastActualization = DateTime.Now;

        public MapApi()
        {
            MessageBus<MapApiLocation>.Instance.MessageReceiver += MarkLocation;
        }

        /// <summary>
        /// Moves the timestamp sec seconds ahead, so CheckIfMapUpdateIsPossible returns false until
        /// sec + 1 seconds have passed.
        /// </summary>
        public IMapApi MapUpdateIsNotPossibleFor(int sec)
        {
            LastActualization = DateTime.Now.AddSeconds(sec);
            return this;
        }

        /// <summary>
        /// Returns true at most once per second and restarts the gate when it does. For example,
        /// after MapUpdateIsNotPossibleFor(5) the next true comes after six seconds.
        /// </summary>
        public bool CheckIfMapUpdateIsPossible()
        {
            if (DateTime.Now.CompareTo(LastActualization.AddSeconds(1)) > 0)
            {
                LastActualization = DateTime.Now;
                return true;
            }
            return false;
        }

        public IMapApi RemoveAllMarker()
        {
            SendScript("removeMarker");
            return this;
        }

        /// <summary>
        /// Call after SetCity, since the JSON cached there is what gets sent.
        /// </summary>
        public IMapApi AddMarker()
        {
            SendScript("addMarker", _cityJson);
            return this;
        }

        public IMapApi BlockUpdate()
        {
            SendScript("BlockUpdate");
            return this;
        }

        public IMapApi UnBlockUpdate()
        {
            SendScript("EndUpdate");
            return this;
        }

        public IMapApi AddSpecialMarker()
        {
            // Serializes _city afresh instead of using the cache, and tags the marker
            // MarkerType.High.
            string cityJson = JsonConvert.SerializeObject(_city);
            SendScript("addSpecialMarker", cityJson, MarkerType.High);
            return this;
        }

        public IMapApi CenterMap()
        {
            // Does nothing until a city is set. Latitude is sent before longitude.
            if (_city != null)
            {
                SendScript("centerMap", _city.Lat, _city.Lon);
            }
            return this;
        }

        public IMapApi SetCity(ILocation city)
        {
            _city = city;
            _cityJson = JsonConvert.SerializeObject(_city);
            return this;
        }

         /// <summary>
         /// Adds a special marker for each city while summing coordinates, then leaves the mean as
         /// the current city. For example, cities at (46, 7) and (48, 9) leave (47, 8).
         /// </summary>
         public IMapApi SetMarkerFor(IList<ILocation> cities)
         {
             if(cities != null)
             {
                ILocation schwerpunktCity = new Location();
                foreach (ILocation city in cities)
                {
                    this.SetCity(city);
                    schwerpunktCity.Lon += city.Lon;
                    schwerpunktCity.Lat += city.Lat;
                    this.AddSpecialMarker();

                }

                schwerpunktCity.Lon /= cities.Count;
                schwerpunktCity.Lat /= cities.Count;

                this.SetCity(schwerpunktCity);
            }

             return this;
         }

         public IMapApi SetBounds(Bounding box)
         {
             // A null box sends nothing. The edges go south, west, north, east.
             if (box != null)
                 SendScript("setBounds", box.South, box.West, box.North, box.East);

             return this;
         }

        public IMapApi SetTextInPopup(string text)
        {
            SendScript("setNewMarkerContent", text);
            return this;
        }

        private void MarkLocation(object sender, MessageBusEventArgs<MapApiLocation> e)
        {
            // Order matters: SetMarkerFor changes the current city, so SetCity must come after it
            // for the center and the final marker to use the message's location.
            RemoveAllMarker()
                .SetMarkerFor(e.Message.nearest)
                 .SetCity(e.Message.location)
                 .CenterMap()
                 .AddMarker();
        }

        public void GetNearest(string location)
        {
            MapBrowserLocation city = new MapBrowserLocation(location);
        }

        public void Notify(string message)
        {
            DomainEvents.Raise(new Notice() {Message = message});
        }

        /// <summary>
        /// The log line uses each argument's ToString in the current culture, while the Script
        /// message carries the original objects.
        /// </summary>
        private void SendScript(string command, params Object[] args)
        {
            string argAll = "";
            foreach (var arg in args)
            {
                argAll += arg.ToString() + " , ";
            }
            _log.Info(command + "(" + argAll +")");
            MessageBus<Script>.Instance.SendMessage(this, new Script(command, args));
        }
    }
}
