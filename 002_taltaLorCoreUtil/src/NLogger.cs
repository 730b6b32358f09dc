/*
 * Hands out log4net loggers named by type, and configures log4net once before the first logger is
 * returned.
 */
using System;

namespace taltaLor.Core.Util
{
    public class NLogger{
        static bool isConfigurated = false;
        public static log4net.ILog GetLogger(Type classType)
        {
            if(!isConfigurated){
                // With no arguments, this reads the application's configuration file.
                log4net.Config.XmlConfigurator.Configure();
                isConfigurated = true;
            }
            return log4net.LogManager.GetLogger(classType);
        }

        public static log4net.ILog GetLogger<T>()
        {
            // Passes the type argument on to the Type overload.
            return GetLogger(typeof(T));
        }
    }
}
