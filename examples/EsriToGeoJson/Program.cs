using System;
using System.Net;
using System.Text;
using PanoramaMetExport;
using taltaLor.Core.Util;

namespace EsriToGeoJson
{
    /// <summary>
    /// Prints as GeoJSON the answer of the Esri map server query whose URL is the one argument.
    /// </summary>
    internal static class Program
    {
        private static int Main(string[] args)
        {
            if (args.Length != 1)
            {
                Console.Error.WriteLine("usage: EsriToGeoJson.exe <Esri query URL>");
                return 2;
            }
            HttpStatusCode status = HttpUtil.GetResponseStatus(args[0]);
            if (status != HttpStatusCode.OK)
            {
                Console.WriteLine(status);
                return 1;
            }
            string body = HttpUtil.GetText(args[0], Encoding.UTF8);
            Console.WriteLine(new EsrJsonFeatureConverter().ToGeoJSON(body));
            return 0;
        }
    }
}
