/*
 * Sends terminal data, wrapped in a CDATA section, to the terminals web service. It derives from
 * WBSClient directly, so unlike the ERM-style calls it sends no MAC address. It builds its own
 * parameter list from configuration: environment, subcompany, subjects, architecture id, measuring
 * unit and application name, followed by the data.
 */
using System;
using System.Xml;
using BravoNor;
using ZTTransactions.HRPortal.WBSHRClient;
using ZTUtilities.VersioningControl;
using ZTUtilities.WebServiceHandling;
using ZTUtilities.Utility;
using ZTUtilities.Logging;
using System.Collections.Generic;

namespace ZTTransactions.HRPortal.WBSHandlingWrapper
{
    internal class WBSTerminals : WBSClient
    {
        private const string WBS_CLIENT_ERM_TOTEM = "ERMTotem";

        public WBSTerminals()
            : base(ParseUri.GetHRPortalRootUri(), "usws_fwbterminals", WBS_CLIENT_ERM_TOTEM)
        {
        }

        public ZTWBSResponse<object> RunWBSTerminals(XmlCDataSection data)
        {
            string addressArch = Configuration.GetValue(SectionDef.HRMASTERDB, ParamDef.IDSYSTEM);
            string measuringUnit = Configuration.GetValue(SectionDef.HRPortal, ParamDef.WS_TerminalUnitMedida);
            string idSubComp = Configuration.GetValue(SectionDef.HRPortal, ParamDef.WS_subcompañia);
            string idSubjects = Configuration.GetValue(SectionDef.HRPortal, ParamDef.WS_sujetos);

            // The architecture id is passed through ZTStringFiller with the system character count
            // from QTACHRSYST before it is sent.
            addressArch = ZTStringFiller.FillData(addressArch, Configuration.GetValueAsInt(SectionDef.HRMASTERDB, ParamDef.QTACHRSYST), forceMaxLength: false);

            ZTWBSResponse<string> result = RunWbs(SPContext.HRTerminals_SPContext,
                SPContext.HRTerminals_SPContext.Environment, //environment: TOTEM, TOTEM_T, TEST
                idSubComp,              //idSubcompañia: del WS
                idSubjects,             //sujetos: del WS
                addressArch,             //archivoArquitectura
                measuringUnit,          //unidadMedida
                AssemblyInformation.MainApplicationName,
                data                    //envio datos terminal a HRPortal
            );

            // Transport or service errors return before any parsing.
            if (result.Status > 0)
            {
                return new ZTWBSResponse<object>(result.Status, result.ErrorCode, result.Message);
            }

            string summary;
            List<string> rows;
            bool parseResult = ParseTotemStyleResponseMessage(result.DataContent, out summary, out rows);
            // Logged before the parse check, with the whole reply as the message, so failed parses
            // are also logged at Info level.
            LogWriter.WriteLogEntryServletRequest(LogLevel.Info, result.DataContent, result.DataContent, _wbsUrl, _wbsBeginMethod.GetParameters(), _logWbsParams.ToArray());
            if (!parseResult)
            {
                return new ZTWBSResponse<object>(StatusValues.ParseError, 0, summary);
            }

            // On success only the summary is returned; the parsed rows are discarded.
            return new ZTWBSResponse<object>(0, 0, summary);
        }
    }
}
