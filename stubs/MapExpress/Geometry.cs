// Stand-in for the MapExpress GIS library: a geometry of a GeoJSON type with its nested coordinates.
using System.Collections.Generic;
using MapExpress.OpenGIS.GeoAPI.Geometries;

namespace MapExpress.CoreGIS.Geometries
{
   public class Geometry : IGeometry
   {
      public Geometry(string type, List<object> coordinates)
      {
         Type = type;
         Coordinates = coordinates;
      }

      /// <summary> GeoJSON type name, e.g. MultiPoint </summary>
      public string Type { get; private set; }

      /// <summary> Lists nested to the type's depth, with double values at the bottom </summary>
      public List<object> Coordinates { get; private set; }
   }
}
