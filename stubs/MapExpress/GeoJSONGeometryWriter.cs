// Stand-in for the MapExpress GIS library: writes a geometry as GeoJSON geometry text.
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using MapExpress.OpenGIS.GeoAPI.Geometries;

namespace MapExpress.CoreGIS.Geometries.Converters
{
   public class GeoJSONGeometryWriter
   {
      public string Write(IGeometry geometry)
      {
         var g = (Geometry)geometry;
         return "{\"type\":\"" + g.Type + "\",\"coordinates\":" + WriteCoordinates(g.Coordinates) + "}";
      }

      private static string WriteCoordinates(object coordinates)
      {
         var list = coordinates as List<object>;
         return list == null
                   ? ((double)coordinates).ToString("R", CultureInfo.InvariantCulture)
                   : "[" + string.Join(",", list.Select(WriteCoordinates)) + "]";
      }
   }
}
