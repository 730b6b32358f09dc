/*
 * Checks that EsrJsonFeatureConverter turns the JSON answer of an Esri query into GeoJSON text.
 * Each test compares whole strings built by the helpers below, so a change in spacing or key order
 * breaks these tests. Depending on the input, the expected result is a FeatureCollection, a single
 * bare Feature, or an empty string.
 */
using PanoramaMetExport;
using Xunit;

namespace Tests
{
    public class EsrJsonFeatureConverterTests
    {
        private static string Convert(string esriJson)
        {
            return new EsrJsonFeatureConverter().ToGeoJSON(esriJson);
        }

        private static string Feature(string geometry, string properties = "{}")
        {
            // The space after the first colon is part of the expected text, so the converter must
            // write exactly this spacing.
            return "{\"type\": \"Feature\",\"geometry\":" + geometry + ",\"properties\":" + properties + "}";
        }

        private static string Collection(params string[] features)
        {
            return "{\"type\":\"FeatureCollection\",\"features\":[" + string.Join(",", features) + "]}";
        }

        private const string PointOneTwo = "{\"type\":\"Point\",\"coordinates\":[1,2]}";

        [Fact]
        public void PointFeaturesBecomeAFeatureCollectionWithTheirAttributes()
        {
            string esriJson = "{\"features\":["
                + "{\"attributes\":{\"name\":\"Say \\\"hi\\\"\",\"note\":\"Lenina 1, C:\\\\maps\\nline 2\",\"depth\":1.5,\"id\":7,\"big\":12345678901,\"none\":null,\"open\":true},\"geometry\":{\"x\":30.5,\"y\":60}},"
                + "{\"attributes\":{\"name\":\"b\"},\"geometry\":{\"x\":1,\"y\":2}}]}";

            // The expected attributes show the conversions: inner double quotes become single
            // quotes, backslash and newline escapes and the large integer pass through unchanged,
            // the null attribute is dropped, and true becomes the string True. The y value 60
            // stays without a decimal point.
            Assert.Equal(Collection(
                    Feature("{\"type\":\"Point\",\"coordinates\":[30.5,60]}", "{\"name\":\"Say 'hi'\",\"note\":\"Lenina 1, C:\\\\maps\\nline 2\",\"depth\":1.5,\"id\":7,\"big\":12345678901,\"open\":\"True\"}"),
                    Feature(PointOneTwo, "{\"name\":\"b\"}")),
                Convert(esriJson));
        }

        [Fact]
        public void ASingleFeatureComesBackBare()
        {
            // This answer uses the key feature rather than features, and the lone feature is
            // expected without a collection around it.
            Assert.Equal(Feature(PointOneTwo, "{\"id\":1}"), Convert("{\"feature\":[{\"attributes\":{\"id\":1},\"geometry\":{\"x\":1,\"y\":2}}]}"));
        }

        [Fact]
        public void RingsPathsAndPointsBecomePolygonMultiLineStringAndMultiPoint()
        {
            string esriJson = "{\"features\":["
                + "{\"attributes\":{},\"geometry\":{\"rings\":[[[0,0],[1,0],[1,1],[0,0]]],\"spatialReference\":{\"wkid\":4326}}},"
                + "{\"attributes\":{},\"geometry\":{\"paths\":[[[0,0],[2.5,1]],[[3,3],[4,4]]]}},"
                + "{\"attributes\":{},\"geometry\":{\"points\":[[1,2],[3.5,4]]}}]}";

            // rings become Polygon, paths become MultiLineString and points become MultiPoint, and
            // spatialReference does not appear in the output.
            Assert.Equal(Collection(
                    Feature("{\"type\":\"Polygon\",\"coordinates\":[[[0,0],[1,0],[1,1],[0,0]]]}"),
                    Feature("{\"type\":\"MultiLineString\",\"coordinates\":[[[0,0],[2.5,1]],[[3,3],[4,4]]]}"),
                    Feature("{\"type\":\"MultiPoint\",\"coordinates\":[[1,2],[3.5,4]]}")),
                Convert(esriJson));
        }

        [Fact]
        public void ErrorAndEmptyAnswersGiveEmpty()
        {
            // An Esri error object and an empty input both give an empty string rather than an
            // exception.
            Assert.Equal(string.Empty, Convert("{\"error\":{\"code\":400,\"message\":\"Invalid query\"}}"));
            Assert.Equal(string.Empty, Convert(string.Empty));
        }

        [Fact]
        public void FeaturesWithUnreadableGeometryAreLeftOut()
        {
            string esriJson = "{\"features\":["
                + "{\"attributes\":{},\"geometry\":{\"rings\":[[\"a\"]]}},"
                + "{\"attributes\":{},\"geometry\":{\"curves\":[]}},"
                + "{\"attributes\":{},\"geometry\":{\"x\":1,\"y\":2}}]}";

            // The ring with a non-numeric value and the unknown curves key are both dropped, and
            // the one Point left comes back bare, as in the single-feature case.
            Assert.Equal(Feature(PointOneTwo), Convert(esriJson));
            // These paths are nested one level too shallow to read, so no feature is left and the
            // result is empty.
            Assert.Equal(string.Empty, Convert("{\"features\":[{\"attributes\":{},\"geometry\":{\"paths\":[[1,2]]}}]}"));
        }
    }
}
