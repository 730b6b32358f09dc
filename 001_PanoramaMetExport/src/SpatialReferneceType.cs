/*
 * Names two spatial reference types, stored as int values 0 and 1.
 */
namespace PanoramaMetExport {
	public enum SpatialReferneceType : int {
		WGS84=0,
		SphericalMercator =1
	}
}
