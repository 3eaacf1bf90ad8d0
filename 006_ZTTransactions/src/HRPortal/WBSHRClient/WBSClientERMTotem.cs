using CommonUtilities.BSP;
using CommonUtilities.ExtensionMethods;
using BravoNor;
using ZTUtilities.WebServiceHandling;
using System.Collections.Generic;
using System;
using ZTUtilities.Utility;
using ZTUtilities.Logging;

namespace ZTTransactions.HRPortal.WBSHRClient
{
    /// <summary>
    /// Clase auxiliar que se osuará para aquellos web services que se comunican con la API de Totem usando el esquema de ERM.
    /// Por el momento, es suficiente con dos métodos. Uno que interpreta los datos que se le pase, y otro que puede enviar datos a un web service
    /// usando este esquema de correspondencia de parámetros.
    /// </summary>
    internal class WBSClientERMTotem : WBSClient
    {
        private const string WBS_CLIENT_ERM_TOTEM = "ERMTotem";

        public WBSClientERMTotem(string serviceName)
            : base(ParseUri.GetHRPortalRootUri(), serviceName, WBS_CLIENT_ERM_TOTEM)
        {
        }

        /// <summary>
        /// Every ERM call starts with the MAC address and the architecture file. Service-specific
        /// arguments follow them, so each of those sits two positions further on.
        /// </summary>
        protected ZTWBSResponse<List<string>> RunERMWbs(params object[] wbsSpecificParameters)
        {
            string macAddress = BspId.GetMacAddress();
            string addressArch = Configuration.GetValue(SectionDef.HRMASTERDB, ParamDef.IDSYSTEM);

            List<object> parameters = new List<object>();
            parameters.Add(macAddress);                     //variable 0 y 1 ERM5 (Terminal y Subterminales)
            parameters.Add(addressArch);                    //variable 2 ERM5 Terminal (Archivo Arquitectura)
            parameters.AddRange(wbsSpecificParameters);

            ZTWBSResponse<string> result = this.RunWbs(SPContext.HRTerminals_SPContext, parameters.ToArray());

            if (result.Status > 0)
            {
                return new ZTWBSResponse<List<string>>(result.Status, result.ErrorCode, result.Message);
            }

            // Failures while parsing or logging come back as a response built from the exception
            // instead of propagating.
            try
            {
                string summary;
                List<string> rows;
                bool parseResult = ParseTotemStyleResponseMessage(result.DataContent, out summary, out rows);
                if (!parseResult)
                {
                    LogWriter.WriteLogEntryServletRequest(LogLevel.Error, summary, result.DataContent, _wbsUrl, _wbsBeginMethod.GetParameters(), _logWbsParams.ToArray());
                    return new ZTWBSResponse<List<string>>(StatusValues.ParseError, 0, summary);
                }

                LogLevel logLevel = (LogLevel)Configuration.GetValueAsEnum(SectionDef.Logging, ParamDef.Level, typeof(LogLevel));
                // The whole response is logged only when the online requirement is skipped and the
                // log level is Debug. Otherwise only its first line is logged.
                bool debugOutputLevel = _skipOnlineRequirement && logLevel == LogLevel.Debug;
                string resultMessage = debugOutputLevel ? result.DataContent : result.DataContent.FirstSubstringTo('\n');

                LogWriter.WriteLogEntryServletRequest(LogLevel.Info, resultMessage, result.DataContent, _wbsUrl, _wbsBeginMethod.GetParameters(), _logWbsParams.ToArray());

                return new ZTWBSResponse<List<string>>(StatusValues.OK, 0, summary, rows);
            }
            catch (Exception ex)
            {
                return new ZTWBSResponse<List<string>>(ex);
            }
        }
    }
}
