// Stand-in for the MapExpress GIS library: reads a geometry from a JSON object whose key names its type.
using System;
using System.Collections.Generic;
using LitJson;
using MapExpress.OpenGIS.GeoAPI.Geometries;

namespace MapExpress.CoreGIS.Geometries.Converters
{
   public class GeoJSONGeometryReader
   {
      private static readonly string[] types = { "MultiPoint", "MultiLineString", "Polygon" };

      /// <exception cref="FormatException"> No key names a geometry type, or its coordinates are not numeric arrays of the type's depth </exception>
      public IGeometry Read(string json)
      {
         JsonData data = JsonMapper.ToObject(json);
         foreach (string key in data.Keys)
         {
            string type = Array.Find(types, t => t.Equals(key, StringComparison.OrdinalIgnoreCase));
            if (type != null)
            {
               return new Geometry(type, (List<object>)ReadCoordinates(data[key], type == "MultiPoint" ? 2 : 3));
            }
         }
         throw new FormatException("No geometry type in " + json);
      }

      private static object ReadCoordinates(JsonData data, int depth)
      {
         if (data != null && depth == 0)
         {
            if (data.IsDouble) return (double)data;
            if (data.IsInt) return (double)(int)data;
            if (data.IsLong) return (double)(long)data;
         }
         if (data == null || depth == 0 || !data.IsArray)
         {
            throw new FormatException("Coordinates are not numeric arrays of the geometry's depth");
         }
         var list = new List<object>();
         for (int i = 0; i < data.Count; i++)
         {
            list.Add(ReadCoordinates(data[i], depth - 1));
         }
         return list;
      }
   }
}
