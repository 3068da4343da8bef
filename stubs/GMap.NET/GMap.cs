// Stand-in for GMap.NET (a map renderer, not served by any registry here): a plain control with
// the members that the module's map view uses. It keeps position, zoom, overlays and markers,
// draws the markers as points on an empty plate carree, and has no tile server or geocoder.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using GMap.NET.MapProviders;
using GMap.NET.WindowsForms;

namespace GMap.NET
{
    public enum MouseWheelZoomType { MousePositionAndCenter, MousePositionWithoutCenter, ViewCenter }

    public enum GeoCoderStatusCode { Unknow, G_GEO_SUCCESS, G_GEO_UNKNOWN_ADDRESS }

    public struct PointLatLng
    {
        public PointLatLng(double lat, double lng) : this()
        {
            Lat = lat;
            Lng = lng;
        }

        public double Lat { get; set; }
        public double Lng { get; set; }
    }

    public struct SizeLatLng
    {
        public double HeightLat { get; set; }
        public double WidthLng { get; set; }
    }

    public struct RectLatLng
    {
        public PointLatLng LocationTopLeft { get; set; }
        public SizeLatLng Size { get; set; }
    }
}

namespace GMap.NET.MapProviders
{
    public class GMapProvider
    {
        public GMapProvider(string name)
        {
            Name = name;
        }

        public string Name { get; private set; }
    }

    public static class GMapProviders
    {
        public static readonly GMapProvider BingMap = new GMapProvider("BingMap");
    }
}

namespace GMap.NET.WindowsForms
{
    public delegate void MarkerClick(GMapMarker item, MouseEventArgs e);

    public abstract class GMapMarker
    {
        protected GMapMarker(PointLatLng position)
        {
            Position = position;
        }

        public PointLatLng Position { get; set; }
        public string ToolTipText { get; set; }
        internal abstract Color Color { get; }
    }

    public class GMapOverlay
    {
        private readonly List<GMapMarker> _markers = new List<GMapMarker>();

        public GMapOverlay(GMapControl control, string id)
        {
            Control = control;
            Id = id;
        }

        public GMapControl Control { get; private set; }
        public string Id { get; private set; }

        public List<GMapMarker> Markers
        {
            get { return _markers; }
        }
    }

    public class GMapControl : UserControl
    {
        private const int MarkerRadius = 4;
        private readonly List<GMapOverlay> _overlays = new List<GMapOverlay>();
        private double _zoom;

        public event MarkerClick OnMarkerClick;

        public GMapControl()
        {
            DoubleBuffered = true;
            BackColor = Color.AliceBlue;
        }

        /// <summary>
        /// The provider is only stored: no tiles are loaded or drawn, unlike GMap.NET, which
        /// fetches map tiles from it.
        /// </summary>
        public GMapProvider MapProvider { get; set; }
        public int MinZoom { get; set; }
        public int MaxZoom { get; set; }
        public bool MarkersEnabled { get; set; }
        public bool CanDragMap { get; set; }
        public float Bearing { get; set; }
        public bool GrayScaleMode { get; set; }
        public int LevelsKeepInMemmory { get; set; }
        public MouseWheelZoomType MouseWheelZoomType { get; set; }
        public bool NegativeMode { get; set; }
        public bool PolygonsEnabled { get; set; }
        public int RetryLoadTile { get; set; }
        public bool RoutesEnabled { get; set; }
        public bool ShowTileGridLines { get; set; }

        public List<GMapOverlay> Overlays
        {
            get { return _overlays; }
        }

        private PointLatLng _position;

        public PointLatLng Position
        {
            get { return _position; }
            set
            {
                _position = value;
                Invalidate();
            }
        }

        /// <summary>Kept between MinZoom and MaxZoom.</summary>
        public double Zoom
        {
            get { return _zoom; }
            set
            {
                _zoom = Math.Max(MinZoom, Math.Min(MaxZoom, value));
                Invalidate();
            }
        }

        /// <summary>There is no geocoder here: the position stays and the keywords are not found.</summary>
        public GeoCoderStatusCode SetCurrentPositionByKeywords(string keys)
        {
            return GeoCoderStatusCode.G_GEO_UNKNOWN_ADDRESS;
        }

        /// <summary>Centres on the rectangle and takes the largest zoom at which it fits.</summary>
        public bool SetZoomToFitRect(RectLatLng rect)
        {
            PointLatLng topLeft = rect.LocationTopLeft;
            // The position and the pixels per degree grow linearly with latitude here, while
            // GMap.NET projects with the provider's Mercator projection, so zoom levels and the
            // way a rectangle fits differ from the real control.
            Position = new PointLatLng(topLeft.Lat - rect.Size.HeightLat / 2, topLeft.Lng + rect.Size.WidthLng / 2);
            int zoom = MaxZoom;
            while (zoom > MinZoom && (rect.Size.WidthLng * PixelsPerDegree(zoom) > Width || rect.Size.HeightLat * PixelsPerDegree(zoom) > Height))
            {
                zoom--;
            }
            Zoom = zoom;
            return true;
        }

        /// <summary>A world 256 pixels wide at zoom 0, twice as wide at each level.</summary>
        private static double PixelsPerDegree(double zoom)
        {
            return 256 * Math.Pow(2, zoom) / 360;
        }

        private Point ToScreen(PointLatLng point)
        {
            double scale = PixelsPerDegree(Zoom);
            return new Point((int)(Width / 2 + (point.Lng - Position.Lng) * scale),
                (int)(Height / 2 - (point.Lat - Position.Lat) * scale));
        }

        private IEnumerable<GMapMarker> Markers()
        {
            return MarkersEnabled ? _overlays.SelectMany(o => o.Markers) : Enumerable.Empty<GMapMarker>();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            foreach (GMapMarker marker in Markers())
            {
                Point at = ToScreen(marker.Position);
                using (var brush = new SolidBrush(marker.Color))
                {
                    // Markers are drawn as filled dots of the marker's colour, while GMap.NET
                    // draws its marker images.
                    e.Graphics.FillEllipse(brush, at.X - MarkerRadius, at.Y - MarkerRadius, 2 * MarkerRadius, 2 * MarkerRadius);
                }
            }
        }

        protected override void OnMouseClick(MouseEventArgs e)
        {
            base.OnMouseClick(e);
            GMapMarker hit = Markers().LastOrDefault(m =>
            {
                Point at = ToScreen(m.Position);
                return Math.Abs(at.X - e.X) <= MarkerRadius && Math.Abs(at.Y - e.Y) <= MarkerRadius;
            });
            if (hit != null && OnMarkerClick != null)
            {
                OnMarkerClick(hit, e);
            }
        }
    }
}

namespace GMap.NET.WindowsForms.Markers
{
    public class GMapMarkerGoogleGreen : GMapMarker
    {
        public GMapMarkerGoogleGreen(PointLatLng position) : base(position)
        {
        }

        internal override Color Color
        {
            get { return Color.Green; }
        }
    }
}
