/*
 * Data object for one country entry of a JSON country-info response, holding the name, two-letter
 * code, capital and the four bounding box edges. The JsonProperty attributes map the JSON field
 * names onto these properties during Newtonsoft.Json deserialization.
 */
using System;
using Newtonsoft.Json;
using Rhino.Commons;

namespace QuareTix.MeteoSynModul
{
  public class CountryBoundingBox {

    private String _name;
    private Double _west; 
    private Double _north; 
    private Double _east; 
    private Double _south; 
    private String _iso2;
    private String _capital;

    /// <summary>
    /// The PropertyName values must match the JSON keys exactly; renaming a C# property is
    /// harmless, but changing a PropertyName stops that field from being filled.
    /// </summary>
    [JsonProperty(PropertyName="countryName")]
    public String Name {
      get { return _name; }
      set { _name = value; }
    }
		
    [JsonProperty(PropertyName="bBoxWest")]
    public Double West {
      get { return _west; }
      set { _west = value; }
    }

    [JsonProperty(PropertyName="bBoxNorth")]
    public Double North {
      get { return _north; }
      set { _north = value; }
    }

    [JsonProperty(PropertyName="bBoxEast")]
    public Double East {
      get { return _east; }
      set { _east = value; }
    }

    [JsonProperty(PropertyName="bBoxSouth")]
    public Double South {
      get { return _south; }
      set { _south = value; }
    }

    [JsonProperty(PropertyName="countryCode")]
    public String Iso2 {
      get { return _iso2; }
      set { _iso2 = value; }
    }

    [JsonProperty(PropertyName="capital")]
    public String Capital {
      get { return _capital; }
      set { _capital = value; }
    }
  }
}
