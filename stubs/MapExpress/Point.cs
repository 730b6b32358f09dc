// Stand-in for the MapExpress GIS library: a point in a coordinate system.
using MapExpress.CoreGIS.Geometries.Projections;
using MapExpress.OpenGIS.GeoAPI.Geometries;

namespace MapExpress.CoreGIS.Geometries
{
   public class Point : IGeometry
   {
      /// <param name="coordinateSystem"> Not kept by this stand-in, as no caller reads it back </param>
      public Point(CoordinateSystem coordinateSystem, double x, double y)
      {
         X = x;
         Y = y;
      }

      public double X { get; private set; }
      public double Y { get; private set; }
   }
}
