/*
 * Builds an XML configuration report for an air comfort unit from an AirComfortInfo object and the
 * DeviceProtocol singleton, and saves it under the given file name with its extension changed to
 * .xml. BuildXML creates a configurationReport root and fills fixed sections in order: titles,
 * configuration, unitData, errorWarningCounters, temperatures, operatingTimes, parameters,
 * signallings and errorsLog. Most entries go through AddNodeItem, and log entries go through
 * ExportErrorLog and AddErrorLogItem. Serialize builds and saves in one step and records success
 * in _Serialized, which Close(true) and Dispose check so they skip saving after a successful save.
 * The item and reload members do nothing here.
 */
using System;
using System.Linq;
using System.Xml;
using System.IO;
using System.Globalization;

namespace NorvoLix
{
    public class AirComfortXMLReportBuilder : IReportBuilder
    {

        /// <summary>
        /// Source of the parameters, counters, temperatures, operating times and unit strings read
        /// by BuildXML.
        /// </summary>
        protected AirComfortInfo _Director;
        protected string _FileName;
        /// <summary>
        /// Set to true only after BuildXML().Save has returned. Close and Dispose read it to decide
        /// whether to save.
        /// </summary>
        protected bool _Serialized;
        /// <summary>
        /// Captured once at construction. BuildXML reads the firmware version and the error log
        /// from it, not from _Director.
        /// </summary>
        protected DeviceProtocol _DeviceProtocolIstance;

        public AirComfortXMLReportBuilder(string fileName, AirComfortInfo director)
        {
            _Serialized = false;
            // ChangeExtension replaces any existing extension, so "report.pdf" and "report" both
            // become "report.xml".
            _FileName = Path.ChangeExtension(fileName, ".xml");
            _Director = director;
            _DeviceProtocolIstance = DeviceProtocol.Istance;
        }

        /// <summary>
        /// Saves if no save has succeeded yet, so an error from building or saving is thrown out of
        /// Dispose.
        /// </summary>
        public void Dispose()
        {
            if (!_Serialized)
            {
                Serialize();
            }
        }

        protected XmlDocument BuildXML()
        {
            // A stored 0 means Celsius, as the "[°C]" parameter entry below also shows. Any other
            // value is treated as Fahrenheit.
            int measureUnit = (_Director.Parameters["AIR_MEASUREUNIT"].Val == 0) ? 0 : 1;

            //Create an XML Declaration.
            XmlDocument doc = new XmlDocument();
            XmlNode root, node;
            // DocumentElement is still null here, and InsertBefore with a null reference node
            // appends, so the declaration becomes the first child ahead of the root.
            doc.InsertBefore(doc.CreateXmlDeclaration("1.0", null, null), doc.DocumentElement);
            root = doc.CreateNode(XmlNodeType.Element, "configurationReport", "");
            doc.AppendChild(root);

            // titles
            node = doc.CreateNode(XmlNodeType.Element, "titles", "");
            root.AppendChild(node);
            // Title items pass an empty value, so these elements carry only a caption attribute
            // and no text.
            AddNodeItem(ref node, "title", LocalizedStrings.Get("report_title"), "");
            AddNodeItem(ref node, "subTitle1", LocalizedStrings.Get("report_subTitle1"), "");
            AddNodeItem(ref node, "subTitle2", LocalizedStrings.Get("report_subTitle2"), "");
            AddNodeItem(ref node, "subTitle3", LocalizedStrings.Get("report_subTitle3"), "");
            AddNodeItem(ref node, "subTitle4", LocalizedStrings.Get("report_subTitle4"), "");
            AddNodeItem(ref node, "subTitle5", LocalizedStrings.Get("report_subTitle5"), "");
            AddNodeItem(ref node, "subTitle6", LocalizedStrings.Get("report_subTitle6"), "");
            AddNodeItem(ref node, "subTitle7", LocalizedStrings.Get("report_subTitle7"), "");
            AddNodeItem(ref node, "gridCaptionCode", LocalizedStrings.Get("mainForm_lblGridCode"), "");
            AddNodeItem(ref node, "gridCaptionDesc", LocalizedStrings.Get("mainForm_lblGridDescription"), "");
            AddNodeItem(ref node, "gridCaptionDate", LocalizedStrings.Get("mainForm_lblGridDate"), "");
            AddNodeItem(ref node, "gridCaptionTime", LocalizedStrings.Get("mainForm_lblGridTime"), "");

            // configuration
            XmlNode XmlCnfNode = doc.CreateNode(XmlNodeType.Element, "configuration", "");
            root.AppendChild(XmlCnfNode);
            // The caption is empty and the timestamp is the local time at build, in the current
            // culture's general date and long time format.
            AddNodeItem(ref XmlCnfNode, "reportDateTime", "", DateTime.Now.ToString("G"));
            AddNodeItem(ref XmlCnfNode, "downloadDateTime", LocalizedStrings.Get("mainForm_lblDownloadDateTime"), _Director.LastDownload.ToString("G"));

            AddNodeItem(ref XmlCnfNode, "firmwareVersion", LocalizedStrings.Get("mainForm_lblFirmwareVer"), _DeviceProtocolIstance.FirmwareVersion.ToString() );

            // Unit Data
            node = doc.CreateNode(XmlNodeType.Element, "unitData", "");
            root.AppendChild(node);
            // Null or empty customer, serial number and unit strings are written as "none" rather
            // than as an element with no text.
            AddNodeItem(ref node, "customer", LocalizedStrings.Get("mainForm_lblCustomerName"), (string.IsNullOrEmpty(_Director.Customer)) ? "none" : _Director.Customer);
            AddNodeItem(ref node, "serialNumber", LocalizedStrings.Get("mainForm_lblSerialNumber"), (string.IsNullOrEmpty(_Director.SerialNumber)) ? "none" : _Director.SerialNumber);
            AddNodeItem(ref node, "unit", LocalizedStrings.Get("mainForm_lblUnitName"), (string.IsNullOrEmpty(_Director.Unit)) ? "none" : _Director.Unit);
            // errorWarningCounters
            node = doc.CreateNode(XmlNodeType.Element, "errorWarningCounters", "");
            root.AppendChild(node);
            // Every counter and parameter key is read with the indexer; a missing key makes the
            // whole build fail, and Serialize passes the error on.
            AddNodeItem(ref node, "warningItem", LocalizedStrings.Get("mainForm_alarmA01"), _Director.ErrorWarningCounters["AIR_A01"].Val.ToString());
            AddNodeItem(ref node, "warningItem", LocalizedStrings.Get("mainForm_alarmA02"), _Director.ErrorWarningCounters["AIR_A02"].Val.ToString());
            AddNodeItem(ref node, "warningItem", LocalizedStrings.Get("mainForm_alarmA08"), _Director.ErrorWarningCounters["AIR_A08"].Val.ToString());
            AddNodeItem(ref node, "warningItem", LocalizedStrings.Get("mainForm_alarmA10"), _Director.ErrorWarningCounters["AIR_A10"].Val.ToString());
            AddNodeItem(ref node, "warningItem", LocalizedStrings.Get("mainForm_alarmA16"), _Director.ErrorWarningCounters["AIR_A16"].Val.ToString());
            AddNodeItem(ref node, "warningItem", LocalizedStrings.Get("mainForm_alarmA17"), _Director.ErrorWarningCounters["AIR_A17"].Val.ToString());
            AddNodeItem(ref node, "warningItem", LocalizedStrings.Get("mainForm_alarmA18"), _Director.ErrorWarningCounters["AIR_A18"].Val.ToString());
            AddNodeItem(ref node, "warningItem", LocalizedStrings.Get("mainForm_alarmA19"), _Director.ErrorWarningCounters["AIR_A19"].Val.ToString());
            AddNodeItem(ref node, "warningItem", LocalizedStrings.Get("mainForm_alarmA20"), _Director.ErrorWarningCounters["AIR_A20"].Val.ToString());

            // temperatures
            node = doc.CreateNode(XmlNodeType.Element, "temperatures", "");
            root.AppendChild(node);
            float maxExtTemp = 0;
            float minIntTemp = 0;
            // Raw temperatures are signed 16-bit tenths and divided by 10 below, so a stored 255
            // prints as "25.5" and 65484 as "-5.2".
            maxExtTemp = (short)_Director.Temperatures["AIR_EXTMAXTEMP"].Val;
            minIntTemp = (short)_Director.Temperatures["AIR_INTMINTEMP"].Val;
            if (measureUnit != 0)
            {
                // The conversion runs on the raw tenths, before the division by 10 below.
                maxExtTemp = Utilities.CelsiusToFahrenheit(maxExtTemp, 320f);
                minIntTemp = Utilities.CelsiusToFahrenheit(minIntTemp, 320f);
            }

            AddNodeItem(ref node, "temperatureItem", LocalizedStrings.Get("mainForm_lblMaxExtTemp"), (maxExtTemp / 10).ToString("0.0", CultureInfo.InvariantCulture));
            AddNodeItem(ref node, "temperatureItem", LocalizedStrings.Get("mainForm_lblIntMinTemp"), (minIntTemp / 10).ToString("0.0", CultureInfo.InvariantCulture));

            //operatingTimeItem
            node = doc.CreateNode(XmlNodeType.Element, "operatingTimes", "");
            root.AppendChild(node);
            // Both times are divided by 60 and printed with one decimal, so a stored 150 prints as
            // "2.5".
            float tOnCompressor = _Director.OperationTimes["AIR_COMPOPTIME"].Val;
            float tOnUnit = _Director.OperationTimes["AIR_IFANOPTIME"].Val;
            float tUtilization = 0;
            // check "unita in funzione";
            if (_Director.Parameters["AIR_REGMODE"].Val == 0)
            {
                // With AIR_REGMODE 0, the unit line shows AIR_IFANOPTIME and the compressor line
                // shows AIR_COMPOPTIME. In the other branch the two sources are swapped, and so is
                // the ratio.
                AddNodeItem(ref node, "operatingTimeItem", LocalizedStrings.Get("mainForm_lblUnitTime"), (tOnUnit / 60).ToString("0.0", CultureInfo.InvariantCulture));
                AddNodeItem(ref node, "operatingTimeItem", LocalizedStrings.Get("mainForm_lblCompressorTime"), (tOnCompressor / 60).ToString("0.0", CultureInfo.InvariantCulture));
                if (tOnUnit != 0)
                {
                    // Utilization as a percentage of the unit time. For example, compressor 300
                    // and unit 1200 give 300 / 12 = 25. A zero divisor leaves it at 0.
                    tUtilization = tOnCompressor / (tOnUnit / 100);
                }

            }
            else
            {
                AddNodeItem(ref node, "operatingTimeItem", LocalizedStrings.Get("mainForm_lblUnitTime"), (tOnCompressor / 60).ToString("0.0", CultureInfo.InvariantCulture));
                AddNodeItem(ref node, "operatingTimeItem", LocalizedStrings.Get("mainForm_lblCompressorTime"), (tOnUnit / 60).ToString("0.0", CultureInfo.InvariantCulture));
                if (tOnCompressor != 0)
                {
                    tUtilization = tOnUnit / (tOnCompressor / 100);
                }
            }
            // The quoted '%' is a literal, so the value is not scaled by 100: 25 prints as
            // "25.0%".
            AddNodeItem(ref node, "operatingTimeItem", LocalizedStrings.Get("mainForm_lblUtilization"), tUtilization.ToString("0.0'%'", CultureInfo.InvariantCulture));

            // parameters
            node = doc.CreateNode(XmlNodeType.Element, "parameters", "");
            root.AppendChild(node);

            float temperature = 0;
            // Setpoints are read as unsigned tenths, with no sign and no Fahrenheit conversion: a
            // stored 215 prints as "21.5".
            temperature = (ushort)_Director.Parameters["AIR_ST"].Val / 10.0f;
            AddNodeItem(ref node, "parameterItem", LocalizedStrings.Get("parametersForm_lblStDescription"), temperature.ToString("0.0", CultureInfo.InvariantCulture));
            temperature = (ushort)_Director.Parameters["AIR_H1"].Val / 10.0f;
            AddNodeItem(ref node, "parameterItem", LocalizedStrings.Get("parametersForm_lblH1Description"), temperature.ToString("0.0", CultureInfo.InvariantCulture));
            temperature = (ushort)_Director.Parameters["AIR_H2"].Val / 10.0f;
            AddNodeItem(ref node, "parameterItem", LocalizedStrings.Get("parametersForm_lblH2Description"), temperature.ToString("0.0", CultureInfo.InvariantCulture));
            AddNodeItem(ref node, "parameterItem", LocalizedStrings.Get("parametersForm_lblRegulationMode"), ((ushort)_Director.Parameters["AIR_REGMODE"].Val == 0) ? LocalizedStrings.Get("parametersForm_lblValve") : LocalizedStrings.Get("parametersForm_lblFan"));
            AddNodeItem(ref node, "parameterItem", LocalizedStrings.Get("parametersForm_lblCF"), ((ushort)_Director.Parameters["AIR_MEASUREUNIT"].Val == 0) ? "[°C]" : "[°F]");
            AddNodeItem(ref node, "parameterItem", LocalizedStrings.Get("parametersForm_lblAD"), _Director.Parameters["AIR_MSADDRESS"].Val.ToString());

            // Each option is pulled from AIR_OPTIONS and appended to a string key. Bit 0 is the
            // FANI feature, bit 1 LAN sync, bit 5 standby, and the high byte is the extended
            // option. For example, 0x0322 gives FaniFeatureItem0, LanSyncExtCap_Item1,
            // StandbyItem1 and ExtendedOptionsCap_Item3.
            AddNodeItem(ref node, "parameterItem", LocalizedStrings.Get("parametersForm_lblFANIFeature"), LocalizedStrings.Get("parametersForm_FaniFeatureItem" + (_Director.Parameters["AIR_OPTIONS"].Val & 0x0001).ToString()));
            AddNodeItem(ref node, "parameterItem", LocalizedStrings.Get("parametersForm_lblLANSync"), LocalizedStrings.Get("LanSyncExtCap_Item" + ((ushort)((_Director.Parameters["AIR_OPTIONS"].Val & 0x0002) >> 1)).ToString()));
            AddNodeItem(ref node, "parameterItem", LocalizedStrings.Get("parametersForm_lblStandBy"), LocalizedStrings.Get("parametersForm_StandbyItem" + ((ushort)((_Director.Parameters["AIR_OPTIONS"].Val & 0x0020) >> 5)).ToString()));
            AddNodeItem(ref node, "parameterItem", LocalizedStrings.Get("parametersForm_lblExtOption"), LocalizedStrings.Get("ExtendedOptionsCap_Item" + ((ushort)((_Director.Parameters["AIR_OPTIONS"].Val & 0xFF00) >> 8)).ToString()));

            // signallings
            node = doc.CreateNode(XmlNodeType.Element, "signallings", "");
            root.AppendChild(node);

            // se non si vogliono visualizzare tutti i codici di segnalazione confort
            int AdvSignMask = 0x0007;
            // A setting of 0 narrows the mask to the two low bits, so only captions 0 to 3 can be
            // chosen. Any other number keeps three bits, for captions 0 to 7. A value that
            // Convert.ToInt32 cannot parse makes the build throw.
            if (Convert.ToInt32(Configuration.GetGeneralKey("Options_DisableSystemCode")) == 0)
                AdvSignMask = 0x0003;

            // Here the caption is the fixed code label and the text is the localized caption. A
            // stored 6 selects caption2 under mask 0x0003 and caption6 under mask 0x0007.
            AddNodeItem(ref node, "signallingItem", "A1", LocalizedStrings.Get("parametersForm_signallingCaption" + (_Director.Parameters["AIR_S01"].Val & AdvSignMask).ToString()));
            AddNodeItem(ref node, "signallingItem", "A2", LocalizedStrings.Get("parametersForm_signallingCaption" + (_Director.Parameters["AIR_S02"].Val & AdvSignMask).ToString()));
            AddNodeItem(ref node, "signallingItem", "A8", LocalizedStrings.Get("parametersForm_signallingCaption" + (_Director.Parameters["AIR_S08"].Val & AdvSignMask).ToString()));
            AddNodeItem(ref node, "signallingItem", "A10", LocalizedStrings.Get("parametersForm_signallingCaption" + (_Director.Parameters["AIR_S10"].Val & AdvSignMask).ToString()));
            AddNodeItem(ref node, "signallingItem", "A16", LocalizedStrings.Get("parametersForm_signallingCaption" + (_Director.Parameters["AIR_S16"].Val & AdvSignMask).ToString()));
            AddNodeItem(ref node, "signallingItem", "A17", LocalizedStrings.Get("parametersForm_signallingCaption" + (_Director.Parameters["AIR_S17"].Val & AdvSignMask).ToString()));
            AddNodeItem(ref node, "signallingItem", "A18", LocalizedStrings.Get("parametersForm_signallingCaption" + (_Director.Parameters["AIR_S18"].Val & AdvSignMask).ToString()));
            AddNodeItem(ref node, "signallingItem", "A19", LocalizedStrings.Get("parametersForm_signallingCaption" + (_Director.Parameters["AIR_S19"].Val & AdvSignMask).ToString()));

            // errorsLog
            node = doc.CreateNode(XmlNodeType.Element, "errorsLog", "");
            root.AppendChild(node);
            ExportErrorLog(ref node, _DeviceProtocolIstance.ErrorWarningLog);

            return doc;
        }

        /// <summary>
        /// Adds one child element named itemName under node. The caption attribute is always
        /// written, even when empty. Text is set only when value has a non-whitespace character.
        /// </summary>
        protected void AddNodeItem(ref XmlNode node, string itemName, string caption, string value)
        {
            XmlNode itemNode;
            XmlAttribute attr; 

            itemNode = node.OwnerDocument.CreateNode(XmlNodeType.Element, itemName, "");
            node.AppendChild(itemNode);
            attr = node.OwnerDocument.CreateAttribute("caption");
            attr.Value = caption;
            itemNode.Attributes.Append(attr);
            if (!string.IsNullOrWhiteSpace(value))
                itemNode.InnerText = value;
        }

        /// <summary>
        /// Writes one errorsLogItem element with its data in five attributes and no text. The
        /// strings are stored exactly as passed.
        /// </summary>
        protected void AddErrorLogItem(ref XmlNode node, int itemNumber, string errorCode, string description, string date, string time)
        {
            XmlNode itemNode;
            XmlAttribute attr; 

            itemNode = node.OwnerDocument.CreateNode(XmlNodeType.Element, "errorsLogItem", "");
            node.AppendChild(itemNode);

            attr = node.OwnerDocument.CreateAttribute("itemNumber");
            attr.Value = itemNumber.ToString();
            itemNode.Attributes.Append(attr);

            attr = node.OwnerDocument.CreateAttribute("errorCode");
            attr.Value = errorCode;
            itemNode.Attributes.Append(attr);

            attr = node.OwnerDocument.CreateAttribute("errorDescription");
            attr.Value = description;
            itemNode.Attributes.Append(attr);

            attr = node.OwnerDocument.CreateAttribute("errorDate");
            attr.Value = date;
            itemNode.Attributes.Append(attr);

            attr = node.OwnerDocument.CreateAttribute("errorTime");
            attr.Value = time;
            itemNode.Attributes.Append(attr);
        }

        /// <summary>
        /// Emits one errorsLogItem per log entry, numbered from 1 in log order, with a code, a
        /// localized description and a date and time column.
        /// </summary>
        protected void ExportErrorLog(ref XmlNode node,ComfortErrorWarningLog log)
        {
            bool resolutionEvent = false;

            for (int i = 0; i < log.Count; i++)
            {
                uint code = log[i].SystemCode;

                // decodifica alarm code
                string errCode;
                string errDesc;
                // Codes 0 to 21 become "A" plus two digits, so 7 gives "A07" and the key
                // mainForm_alarmA07. Larger codes are shown as "***" with the wrong-event text.
                if (code > 21)
                {
                    errCode = "***";
                    errDesc = LocalizedStrings.Get("mainForm_lblWrongEvent");
                }
                else
                {
                    errCode = "A" + code.ToString("00");
                    errDesc = LocalizedStrings.Get("mainForm_alarm" + errCode);
                }


                // a seguito di un evento di reset dell'orario, tutti i log successivi sono inconsistenti
                string errD;
                string errT;
                // The first entry always shows its EventTime. For each later entry the previous
                // entry's code decides: after code 20 or any code above 21, the time is starred
                // out and resolutionEvent is set.
                if (i > 0)
                {
                    if (log[i - 1].SystemCode == 20 || log[i - 1].SystemCode > 21)
                    {
                        errD = "********";
                        errT = "**:**";
                        resolutionEvent = true;
                    }
                    // gestione evento risoluzione
                    else
                    {
                        // resolutionEvent is never cleared inside the loop, so once set, every
                        // later entry shows either stars or its Interval. With an integer
                        // Interval, 3000 shows as "2" days and "120" minutes (3000 / 1440 and 3000
                        // % 1440).
                        if (resolutionEvent)
                        {
                            errD = (log[i].Interval / 1440).ToString() + " " + LocalizedStrings.Get("mainForm_lblDays");
                            errT = (log[i].Interval % 1440).ToString() + " " + LocalizedStrings.Get("mainForm_lblMinutes");
                        }
                        else
                        {
                            // "d" and "t" are the current culture's short date and short time
                            // patterns.
                            errD = log[i].EventTime.ToString("d");
                            errT = log[i].EventTime.ToString("t");
                        }
                    }
                }
                else
                {
                    errD = log[i].EventTime.ToString("d");
                    errT = log[i].EventTime.ToString("t");
                }

                AddErrorLogItem(ref node,i+1, errCode,errDesc, errD, errT);

            }
        }

        #region Public

        /// <summary>
        /// AddItem does nothing, and GetNextItem always returns null. Measurement items are not
        /// part of this report.
        /// </summary>
        public virtual void AddItem(ref MeasurementItem item)
        {
        }

        public virtual MeasurementItem GetNextItem()
        {
            return null;
        }

        /// <summary>
        /// Any failure while building or saving is passed on and leaves _Serialized false, so a
        /// later Close(true) or Dispose tries again.
        /// </summary>
        public virtual void Serialize()
        {
            try
            {
                // Save writes to _FileName and replaces a file already there. The flag is set only
                // if both the build and the save return.
                BuildXML().Save(_FileName);
                _Serialized = true;
            }
            catch
            {
                _Serialized = false;
                throw;
            }
        }

        public virtual void Close(bool serializeOnClose = false)
        {
            // The non-short-circuit & still yields true only when no save has succeeded and saving
            // was requested, so Close() with the default never writes.
            if (!_Serialized & serializeOnClose)
            {
                Serialize();
            }
        }

        /// <summary>
        /// Always returns false and leaves every ref argument unchanged.
        /// </summary>
        public virtual bool Reload(ref uint parameter, ref string customer, ref string serialNumber, ref string unit)
        {
            return false;
        }

        #endregion


    }
}
