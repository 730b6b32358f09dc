// Stand-in for the MapExpress GIS library: what the GeoJSON reader returns and the writer takes.
namespace MapExpress.OpenGIS.GeoAPI.Geometries
{
   public interface IGeometry
   {
   }
}
