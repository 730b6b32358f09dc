// Stand-in for the MapExpress GIS library: the coordinate system of a geometry, which its callers leave null.
namespace MapExpress.CoreGIS.Geometries.Projections
{
   public class CoordinateSystem
   {
   }
}
