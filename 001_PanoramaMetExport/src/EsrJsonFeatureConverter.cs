using System;
using System.Collections.Generic;
using System.Globalization;
using MapExpress.CoreGIS.Geometries;
using MapExpress.CoreGIS.Geometries.Converters;
using MapExpress.CoreGIS.Geometries.Projections;
using MapExpress.OpenGIS.GeoAPI.Geometries;
using LitJson;
using taltaLor.Core.Util.Json;

namespace PanoramaMetExport
{
   public class EsrJsonFeatureConverter
   {
      private static string pointGeometryTemplate = "{{\"type\":\"Point\",\"coordinates\":[{0},{1}]}}";
      private static string geoJsonFeatureTemplate = "{{\"type\": \"Feature\",\"geometry\":{0},\"properties\":{1}}}";
      private static string geoJsonFeatureCollectionTemplate = "{{\"type\":\"FeatureCollection\",\"features\":[{0}]}}";

      private static readonly GeoJSONGeometryReader geoJSONGeometryReader=new GeoJSONGeometryReader();
      private static readonly GeoJSONGeometryWriter geoJSONGeometryWriter = new GeoJSONGeometryWriter();


      /// <summary>
      /// Конвертирует JSON ответ сервера Esri в формат GeoJSON
      /// </summary>
      /// <param name="esriJson"> Ответ сервера Esri </param>
      /// <returns> Объект GeoJSON </returns>
      public string ToGeoJSON(string esriJson)
      {
         if (string.IsNullOrEmpty(esriJson))
         {
            return string.Empty;
         }

         var geojsons = new List<string>();

         JsonData json = JsonMapper.ToObject(esriJson);
         if (json == null || json.Keys.Contains("error"))
         {
            return string.Empty;
         }
         

         bool features = json.Keys.Contains("features");

         int count = features?json["features"].Count:1;
         for (int i = 0; i < count; i++)
         {
            var attributesData = features ? json["features"][i]["attributes"] : json["feature"][0]["attributes"];
            string properties = ConvertEsriJsonAttributes(attributesData);

            string geometryEsriJson = features ? json["features"][i]["geometry"].ToJson():json["feature"][0]["geometry"].ToJson();
            IGeometry geometry = ConvertEsriJsonToGeometry(geometryEsriJson);
            if (geometry == null)
            {
               continue;
            }

            
            var geometryGeoJson = geometry is Point
                                ? string.Format(pointGeometryTemplate, ((Point)geometry).X.ToString().Replace(",", "."), ((Point)geometry).Y.ToString().Replace(",", "."))
                                : geoJSONGeometryWriter.Write(geometry);

            string geoJsonFeature = string.Format(geoJsonFeatureTemplate, geometryGeoJson, properties);
        
            geojsons.Add(geoJsonFeature);
         }

         switch (geojsons.Count)
         {
            case 0:
               return string.Empty;
            case 1:
               return geojsons[0];
            default:
               return string.Format(geoJsonFeatureCollectionTemplate, string.Join(",", geojsons));
         }
      }

      /// <summary>
      /// Конвертирует данные об объекте (атрибуты) из JSON формата Esri в формат GeoJSON
      /// </summary>
      /// <param name="attributes"> Атрибуты в формате Esri JSON </param>
      /// <returns> Атрибуты в формате GeoJSON </returns>
      /// <remarks> Double значения могут быть только с точкой, указывающей в качестве разделителя целой и дробной части числа </remarks>
      private string ConvertEsriJsonAttributes(JsonData attributes)
      {
         const string properties = "{{{0}}}";
         const string propertyTemplate = "\"{0}\":{1}";

         var values = new List<string>();

         foreach (var key in attributes.Keys)
         {
            // Валиден ли в данном контексте ключ
            var isValidKey = true;

            var value = attributes[key];
            if (value == null)
            {
               continue;
            }

            if (isValidKey)
            {
               bool isValidValue = true;
               var valueFormatted = string.Empty;

               if (isValidValue && value.IsString)
               {
                  // Экранируем обратную косую черту и переводы строк, заменяем кавычки на апострофы
                  valueFormatted = "\"" + value.ToString().Replace("\\", "\\\\").Replace("\r", "\\r").Replace("\n", "\\n").Replace("\t", "\\t").Replace("\"", "'") + "\"";
                  isValidValue = false;
               }

               // Тут нам нужно преобразовать числа к формату "1992.23" --> "1992.23"
               if (isValidValue && value.IsDouble)
               {
                  double valueDouble = double.Parse(value.ToString().Replace(",", "."), CultureInfo.InvariantCulture);
                  valueFormatted = valueDouble.ToString().Replace(",", ".");
                  isValidValue = false;
               }

               // Тут нам нужно преобразовать числа к формату "1992" --> "1992"
               if (isValidValue && value.IsInt)
               {
                  int valueInt = int.Parse(value.ToString());
                  valueFormatted = valueInt.ToString();
                  isValidValue = false;
               }

               // Преобразовать длинное число к формату "111177" --> "111177"
               if (isValidValue && value.IsLong)
               {
                  long valueLong = long.Parse(value.ToString());
                  valueFormatted = valueLong.ToString();
                  isValidValue = false;
               }

               // Наше что-то иное
               if (isValidValue && string.IsNullOrEmpty(valueFormatted))
               {
                  valueFormatted = "\"" + value + "\"";
               }

               values.Add(string.Format(propertyTemplate, key, valueFormatted));
            }
         }

         string valueString = string.Join(",", values);
         return string.Format(properties, valueString);
      }

      /// <summary>
      /// Конвертирует геометрию из формата Esri JSON в объект геометрии
      /// </summary>
      /// <param name="esriJson"> Геометрия в формате Esri JSON </param>
      /// <remarks> Отправляет геометрию в формате GeoJSON на анализ Geometries.Converters.GeoJSONGeometryReader </remarks>
      /// <returns> Геометрия </returns>
      private static IGeometry ConvertEsriJsonToGeometry(string esriJson)
      {
         string geoJson = esriJson;

         if(esriJson.Contains("\"x\"")&&esriJson.Contains("\"y\""))
         {
            var readerPnt = new JsonReader(esriJson);
            var jo = JsonMapper.ToObject(readerPnt);
            var x = jo["x"];
            var y = jo["y"];
            return new Point(null, Double.Parse(x.ToString().Replace(",", "."), CultureInfo.InvariantCulture), Double.Parse(y.ToString().Replace(",", "."), CultureInfo.InvariantCulture));

         }

         // Заменяем распознанные названия геометрии на геометрический тип, поддерживаемый анализатором GeoJSON
         geoJson = geoJson.Replace("rings", "Polygon");
         geoJson = geoJson.Replace("points", "Multipoint");
         geoJson = geoJson.Replace("paths", "MultiLineString");
         geoJson = geoJson.Replace("points", "MultyPoint");

         try
         {
            return geoJSONGeometryReader.Read(geoJson);
         }
         catch (Exception)
         {
            return null;
         }
      }
   }
}
