/*
 * Builds an XML configuration report from a StandardComfortInfo and the shared DeviceProtocol
 * instance, then writes it to disk. Serialize calls BuildXML, which creates a configurationReport
 * root and appends its sections in a fixed order. Most leaves are made by AddNodeItem as an
 * element with a caption attribute and a text value. Error log entries go through ExportErrorLog
 * and AddErrorLogItem and carry all their data as attributes. The _Serialized flag links Serialize
 * and Close, so Close(true) writes the file only if no Serialize call has succeeded yet; the
 * queue-style IReportBuilder members do nothing here.
 */
namespace NorvoLix
{
    using System;
    using System.Globalization;
    using System.Linq;
    using System.IO;
    using System.Xml;


    /// <summary>
    /// Class that generates XML report
    /// </summary>
    public class StandardComfortXMLReportBuilder : IReportBuilder
    {
        /// <summary>
        /// Source of the parameters, counters, temperatures, operating times and unit data that
        /// BuildXML reads each time it runs.
        /// </summary>
        protected StandardComfortInfo _Director;
        /// <summary>
        /// Output path; the constructor always gives it an .xml extension.
        /// </summary>
        protected string _FileName;
        /// <summary>
        /// True only after a Serialize call has saved the file; Close reads it to avoid writing
        /// twice.
        /// </summary>
        protected bool _Serialized;
        /// <summary>
        /// Captured once in the constructor; BuildXML reads the firmware version and the error log
        /// from it at build time, not at construction time.
        /// </summary>
        protected DeviceProtocol _DeviceProtocolIstance;


        /// <summary>
        /// Class constructor
        /// </summary>
        /// <param name="fileName">The complete name of file witch report</param>
        /// <param name="director">Storage device parameters and measurement</param>
        public StandardComfortXMLReportBuilder(string fileName, StandardComfortInfo director)
        {
            _Serialized = false;
            // The extension is replaced or added, so "report.pdf" becomes "report.xml" and
            // "report" also becomes "report.xml".
            _FileName = Path.ChangeExtension(fileName, ".xml");
            _Director = director;
            _DeviceProtocolIstance = DeviceProtocol.Istance;
        }

        /// <summary>
        /// Builds the xml.
        /// </summary>
        /// <returns>XmlDocument</returns>
        protected XmlDocument BuildXML()
        {
            // Any nonzero STD_MEASUREUNIT selects Fahrenheit; only zero means Celsius. The same
            // test decides the unit label in the parameters section.
            bool useFahrenheit = (_Director.Parameters["STD_MEASUREUNIT"].Val == 0 ? false : true);

            XmlDocument xmlDoc = new XmlDocument();

            // The sections below are appended in the order they appear in the file, so a consumer
            // reading by position sees titles first and errorsLog last.
            XmlNode rootNode = xmlDoc.CreateNode(XmlNodeType.Element, "configurationReport", "");
            xmlDoc.AppendChild(rootNode);

            XmlNode titlesNode = xmlDoc.CreateNode(XmlNodeType.Element, "titles", "");
            rootNode.AppendChild(titlesNode);
            // Title entries hold only localized captions; their text value is left empty.
            AddNodeItem(ref titlesNode, "title", LocalizedStrings.Get("report_title"), "");
            AddNodeItem(ref titlesNode, "subTitle1", LocalizedStrings.Get("report_subTitle1"), "");
            AddNodeItem(ref titlesNode, "subTitle2", LocalizedStrings.Get("report_subTitle2"), "");
            AddNodeItem(ref titlesNode, "subTitle3", LocalizedStrings.Get("report_subTitle3"), "");
            AddNodeItem(ref titlesNode, "subTitle4", LocalizedStrings.Get("report_subTitle4"), "");
            AddNodeItem(ref titlesNode, "subTitle5", LocalizedStrings.Get("report_subTitle5"), "");
            AddNodeItem(ref titlesNode, "subTitle6", LocalizedStrings.Get("report_subTitle6"), "");
            AddNodeItem(ref titlesNode, "subTitle7", LocalizedStrings.Get("report_subTitle7"), "");
            AddNodeItem(ref titlesNode, "gridCaptionCode", LocalizedStrings.Get("mainForm_lblGridCode"), "");
            AddNodeItem(ref titlesNode, "gridCaptionDesc", LocalizedStrings.Get("mainForm_lblGridDescription"), "");
            AddNodeItem(ref titlesNode, "gridCaptionDate", LocalizedStrings.Get("mainForm_lblGridDate"), "");
            AddNodeItem(ref titlesNode, "gridCaptionTime", LocalizedStrings.Get("mainForm_lblGridTime"), "");

            XmlNode configurationNode = xmlDoc.CreateNode(XmlNodeType.Element, "configuration", "");
            rootNode.AppendChild(configurationNode);

            // Formatted with "G" in the current culture, so the text depends on the user's
            // regional settings; the caption stays empty.
            AddNodeItem(ref configurationNode, "reportDateTime", "", DateTime.Now.ToString("G"));
            AddNodeItem(ref configurationNode, "downloadDateTime", LocalizedStrings.Get("mainForm_lblDownloadDateTime"), _Director.LastDownload.ToString("G"));
            AddNodeItem(ref configurationNode, "firmwareVersion", LocalizedStrings.Get("mainForm_lblFirmwareVer"), _DeviceProtocolIstance.FirmwareVersion.ToString());

            XmlNode unitNode = xmlDoc.CreateNode(XmlNodeType.Element, "unitData", "");
            rootNode.AppendChild(unitNode);

            // A null or empty customer, serial number or unit is written as the literal text
            // "none".
            AddNodeItem(ref unitNode, "customer", LocalizedStrings.Get("mainForm_lblCustomerName"), string.IsNullOrEmpty(_Director.Customer) ? "none" : _Director.Customer);
            AddNodeItem(ref unitNode, "serialNumber", LocalizedStrings.Get("mainForm_lblSerialNumber"), string.IsNullOrEmpty(_Director.SerialNumber) ? "none" : _Director.SerialNumber);
            AddNodeItem(ref unitNode, "unit", LocalizedStrings.Get("mainForm_lblUnitName"), string.IsNullOrEmpty(_Director.Unit) ? "none" : _Director.Unit);

            XmlNode errorWarningNode = xmlDoc.CreateNode(XmlNodeType.Element, "errorWarningCounters", "");
            rootNode.AppendChild(errorWarningNode);

            // Twenty entries, A01 to A20, all share the element name warningItem, so they are told
            // apart only by caption and position; the value is the raw counter.
            AddNodeItem(ref errorWarningNode, "warningItem", LocalizedStrings.Get("mainForm_alarmA01"), _Director.ErrorWarningCounters["STD_A01"].Val.ToString());
            AddNodeItem(ref errorWarningNode, "warningItem", LocalizedStrings.Get("mainForm_alarmA02"), _Director.ErrorWarningCounters["STD_A02"].Val.ToString());
            AddNodeItem(ref errorWarningNode, "warningItem", LocalizedStrings.Get("mainForm_alarmA03"), _Director.ErrorWarningCounters["STD_A03"].Val.ToString());
            AddNodeItem(ref errorWarningNode, "warningItem", LocalizedStrings.Get("mainForm_alarmA04"), _Director.ErrorWarningCounters["STD_A04"].Val.ToString());
            AddNodeItem(ref errorWarningNode, "warningItem", LocalizedStrings.Get("mainForm_alarmA05"), _Director.ErrorWarningCounters["STD_A05"].Val.ToString());
            AddNodeItem(ref errorWarningNode, "warningItem", LocalizedStrings.Get("mainForm_alarmA06"), _Director.ErrorWarningCounters["STD_A06"].Val.ToString());
            AddNodeItem(ref errorWarningNode, "warningItem", LocalizedStrings.Get("mainForm_alarmA07"), _Director.ErrorWarningCounters["STD_A07"].Val.ToString());
            AddNodeItem(ref errorWarningNode, "warningItem", LocalizedStrings.Get("mainForm_alarmA08"), _Director.ErrorWarningCounters["STD_A08"].Val.ToString());
            AddNodeItem(ref errorWarningNode, "warningItem", LocalizedStrings.Get("mainForm_alarmA09"), _Director.ErrorWarningCounters["STD_A09"].Val.ToString());
            AddNodeItem(ref errorWarningNode, "warningItem", LocalizedStrings.Get("mainForm_alarmA10"), _Director.ErrorWarningCounters["STD_A10"].Val.ToString());
            AddNodeItem(ref errorWarningNode, "warningItem", LocalizedStrings.Get("mainForm_alarmA11"), _Director.ErrorWarningCounters["STD_A11"].Val.ToString());
            AddNodeItem(ref errorWarningNode, "warningItem", LocalizedStrings.Get("mainForm_alarmA12"), _Director.ErrorWarningCounters["STD_A12"].Val.ToString());
            AddNodeItem(ref errorWarningNode, "warningItem", LocalizedStrings.Get("mainForm_alarmA13"), _Director.ErrorWarningCounters["STD_A13"].Val.ToString());
            AddNodeItem(ref errorWarningNode, "warningItem", LocalizedStrings.Get("mainForm_alarmA14"), _Director.ErrorWarningCounters["STD_A14"].Val.ToString());
            AddNodeItem(ref errorWarningNode, "warningItem", LocalizedStrings.Get("mainForm_alarmA15"), _Director.ErrorWarningCounters["STD_A15"].Val.ToString());
            AddNodeItem(ref errorWarningNode, "warningItem", LocalizedStrings.Get("mainForm_alarmA16"), _Director.ErrorWarningCounters["STD_A16"].Val.ToString());
            AddNodeItem(ref errorWarningNode, "warningItem", LocalizedStrings.Get("mainForm_alarmA17"), _Director.ErrorWarningCounters["STD_A17"].Val.ToString());
            AddNodeItem(ref errorWarningNode, "warningItem", LocalizedStrings.Get("mainForm_alarmA18"), _Director.ErrorWarningCounters["STD_A18"].Val.ToString());
            AddNodeItem(ref errorWarningNode, "warningItem", LocalizedStrings.Get("mainForm_alarmA19"), _Director.ErrorWarningCounters["STD_A19"].Val.ToString());
            AddNodeItem(ref errorWarningNode, "warningItem", LocalizedStrings.Get("mainForm_alarmA20"), _Director.ErrorWarningCounters["STD_A20"].Val.ToString());

            XmlNode temperaturesNode = xmlDoc.CreateNode(XmlNodeType.Element, "temperatures", "");
            rootNode.AppendChild(temperaturesNode);

            float maxExtTemp = 0;
            float minIntTemp = 0;

            // Temperatures are read as signed 16-bit values in tenths of a degree. They are
            // divided by 10 only when formatted.
            maxExtTemp = (short)_Director.Temperatures["STD_EXTMAXTEMP"].Val;
            // The short cast reads the low 16 bits as signed, so a raw 0xFFEC becomes -20 and is
            // later shown as -2.0.
            minIntTemp = (short)_Director.Temperatures["STD_INTMINTEMP"].Val;

            if (useFahrenheit)
            {
                // The offset is 320 rather than 32 because the values are still in tenths: a raw
                // 250 (25.0 °C) becomes 250 * 1.8 + 320 = 770, shown as 77.0.
                maxExtTemp = Utilities.CelsiusToFahrenheit(maxExtTemp, 320);
                minIntTemp = Utilities.CelsiusToFahrenheit(minIntTemp, 320);
            }

            // Invariant culture keeps a dot as the decimal separator whatever the user's locale
            // is.
            AddNodeItem(ref temperaturesNode, "temperatureItem", LocalizedStrings.Get("mainForm_lblMaxExtTemp"), (maxExtTemp / 10).ToString("0.0", CultureInfo.InvariantCulture));
            AddNodeItem(ref temperaturesNode, "temperatureItem", LocalizedStrings.Get("mainForm_lblIntMinTemp"), (minIntTemp / 10).ToString("0.0", CultureInfo.InvariantCulture));

            XmlNode operationTimesNode = xmlDoc.CreateNode(XmlNodeType.Element, "operatingTimes", "");
            rootNode.AppendChild(operationTimesNode);

            // Stored as float so the divisions below keep their fractions.
            float compressorTime = _Director.OperationTimes["STD_COMPOPTIME"].Val;
            float fanTime = _Director.OperationTimes["STD_IFANOPTIME"].Val;

            // Each time is divided by 60 before formatting, so a raw 90 is written as "1.5".
            AddNodeItem(ref operationTimesNode, "operatingTimeItem", LocalizedStrings.Get("mainForm_lblUnitTime"), (fanTime / 60).ToString("0.0", CultureInfo.InvariantCulture));
            AddNodeItem(ref operationTimesNode, "operatingTimeItem", LocalizedStrings.Get("mainForm_lblCompressorTime"), (compressorTime / 60).ToString("0.0", CultureInfo.InvariantCulture));
            // Float division by zero would not throw but would give Infinity or NaN, so a zero fan
            // time gets a fixed "0.0%" instead.
            if (fanTime != 0)
            {
                // Dividing by fanTime / 100 yields a percentage: compressor 30 and fan 120 give 30
                // / 1.2 = 25.0. The quoted '%' is a literal sign; an unquoted % in the format
                // would multiply the value by 100.
                AddNodeItem(ref operationTimesNode, "operatingTimeItem", LocalizedStrings.Get("mainForm_lblUtilization"), (compressorTime / (fanTime / 100)).ToString("0.0'%'", CultureInfo.InvariantCulture));
            }
            else
            {
                // Same text the formatted branch would give for a zero result, so the element
                // always exists with a consistent shape.
                AddNodeItem(ref operationTimesNode, "operatingTimeItem", LocalizedStrings.Get("mainForm_lblUtilization"), ("0.0%"));

            }

            XmlNode parametersNode = xmlDoc.CreateNode(XmlNodeType.Element, "parameters", "");
            rootNode.AppendChild(parametersNode);

            float P = 0;
            
            // Unlike the temperatures these are cast to ushort, so they are never negative; a raw
            // 215 is written as "21.5".
            P = (ushort)_Director.Parameters["STD_ST"].Val / 10.0f;
            AddNodeItem(ref parametersNode, "parameterItem", LocalizedStrings.Get("parametersForm_lblStDescription"), P.ToString("0.0", CultureInfo.InvariantCulture));
            P = (ushort)_Director.Parameters["STD_H1"].Val / 10.0f;
            AddNodeItem(ref parametersNode, "parameterItem", LocalizedStrings.Get("parametersForm_lblH1Description"), P.ToString("0.0", CultureInfo.InvariantCulture));
            P = (ushort)_Director.Parameters["STD_Fi"].Val / 10.0f;
            AddNodeItem(ref parametersNode, "parameterItem", LocalizedStrings.Get("parametersForm_lblFiDescription"), P.ToString("0.0", CultureInfo.InvariantCulture));
            P = (ushort)_Director.Parameters["STD_H2"].Val / 10.0f;
            AddNodeItem(ref parametersNode, "parameterItem", LocalizedStrings.Get("parametersForm_lblH2Description"), P.ToString("0.0", CultureInfo.InvariantCulture));
            // Written as a fixed unit label, not a localized string.
            AddNodeItem(ref parametersNode, "parameterItem", LocalizedStrings.Get("parametersForm_lblCF"), ((ushort)_Director.Parameters["STD_MEASUREUNIT"].Val == 0 ? "[°C]" : "[°F]"));
            AddNodeItem(ref parametersNode, "parameterItem", LocalizedStrings.Get("parametersForm_lblAD"), _Director.Parameters["STD_MSADDRESS"].Val.ToString());
            // STD_OPTIONS is a bit field whose extracted fields pick localized option texts by key
            // suffix. With 0x1221, bit 0 gives 1, so the key is parametersForm_FaniFeatureItem1.
            AddNodeItem(ref parametersNode, "parameterItem", LocalizedStrings.Get("parametersForm_lblFANIFeature"), LocalizedStrings.Get("parametersForm_FaniFeatureItem" + (_Director.Parameters["STD_OPTIONS"].Val & 0x0001).ToString()));
            // Bit 1 shifted down to 0 or 1; with 0x1221 this gives LanSyncExtCap_Item0.
            AddNodeItem(ref parametersNode, "parameterItem", LocalizedStrings.Get("parametersForm_lblLANSync"), LocalizedStrings.Get("LanSyncExtCap_Item" + ((ushort)((_Director.Parameters["STD_OPTIONS"].Val & 0x0002) >> 1)).ToString()));
            // Bit 5 (0x0020) gives the standby choice; with 0x1221 this gives
            // parametersForm_StandbyItem1.
            AddNodeItem(ref parametersNode, "parameterItem", LocalizedStrings.Get("parametersForm_lblStandBy"), LocalizedStrings.Get("parametersForm_StandbyItem" + ((ushort)((_Director.Parameters["STD_OPTIONS"].Val & 0x0020) >> 5)).ToString()));
            // The whole high byte is used and printed in decimal: with 0x1221, 0x1200 >> 8 is 18,
            // giving ExtendedOptionsCap_Item18.
            AddNodeItem(ref parametersNode, "parameterItem", LocalizedStrings.Get("parametersForm_lblExtOption"), LocalizedStrings.Get("ExtendedOptionsCap_Item" + ((ushort)((_Director.Parameters["STD_OPTIONS"].Val & 0xFF00) >> 8)).ToString()));
            // Bit 6 (0x0040) gives the alarm relay choice; with 0x1221 this gives 0.
            AddNodeItem(ref parametersNode, "parameterItem", LocalizedStrings.Get("parametersForm_lblAlarmRelay"), LocalizedStrings.Get("parametersForm_AlarmRelayItem" + ((ushort)((_Director.Parameters["STD_OPTIONS"].Val & 0x0040) >> 6)).ToString()));
            // The top four bits give the password offset choice; with 0x1221, 0x1000 >> 12 is 1.
            AddNodeItem(ref parametersNode, "parameterItem", LocalizedStrings.Get("parametersForm_lblPasswdOffset"), LocalizedStrings.Get("parametersForm_PasswdOffsetItem" + ((ushort)((_Director.Parameters["STD_OPTIONS"].Val & 0xF000) >> 12)).ToString()));

            XmlNode signallingsNode = xmlDoc.CreateNode(XmlNodeType.Element, "signallings", "");
            rootNode.AppendChild(signallingsNode);

            // The mask decides how many low bits of each signalling parameter choose its caption:
            // 7 keeps values 0 to 7, 3 keeps 0 to 3.
            int DiagCodeMask = 7;

            // Only a setting that converts to 0 narrows the mask to 3; any other number keeps 7.
            if (Convert.ToInt32(Configuration.GetGeneralKey("Options_DisableSystemCode")) == 0)
            {
                DiagCodeMask = 3;
            }

            // The short alarm code is the caption and the localized text is the value. A raw 6
            // gives signallingCaption6 with mask 7 and signallingCaption2 with mask 3.
            AddNodeItem(ref signallingsNode, "signallingItem", "A1", LocalizedStrings.Get("parametersForm_signallingCaption" + (_Director.Parameters["STD_S01"].Val & DiagCodeMask)));
            AddNodeItem(ref signallingsNode, "signallingItem", "A2", LocalizedStrings.Get("parametersForm_signallingCaption" + (_Director.Parameters["STD_S02"].Val & DiagCodeMask)));
            AddNodeItem(ref signallingsNode, "signallingItem", "A3", LocalizedStrings.Get("parametersForm_signallingCaption" + (_Director.Parameters["STD_S03"].Val & DiagCodeMask)));
            AddNodeItem(ref signallingsNode, "signallingItem", "A4", LocalizedStrings.Get("parametersForm_signallingCaption" + (_Director.Parameters["STD_S04"].Val & DiagCodeMask)));
            AddNodeItem(ref signallingsNode, "signallingItem", "A5", LocalizedStrings.Get("parametersForm_signallingCaption" + (_Director.Parameters["STD_S05"].Val & DiagCodeMask)));
            AddNodeItem(ref signallingsNode, "signallingItem", "A6", LocalizedStrings.Get("parametersForm_signallingCaption" + (_Director.Parameters["STD_S06"].Val & DiagCodeMask)));
            AddNodeItem(ref signallingsNode, "signallingItem", "A7", LocalizedStrings.Get("parametersForm_signallingCaption" + (_Director.Parameters["STD_S07"].Val & DiagCodeMask)));
            AddNodeItem(ref signallingsNode, "signallingItem", "A8", LocalizedStrings.Get("parametersForm_signallingCaption" + (_Director.Parameters["STD_S08"].Val & DiagCodeMask)));
            AddNodeItem(ref signallingsNode, "signallingItem", "A10", LocalizedStrings.Get("parametersForm_signallingCaption" + (_Director.Parameters["STD_S10"].Val & DiagCodeMask)));
            AddNodeItem(ref signallingsNode, "signallingItem", "A11", LocalizedStrings.Get("parametersForm_signallingCaption" + (_Director.Parameters["STD_S11"].Val & DiagCodeMask)));
            AddNodeItem(ref signallingsNode, "signallingItem", "A12", LocalizedStrings.Get("parametersForm_signallingCaption" + (_Director.Parameters["STD_S12"].Val & DiagCodeMask)));
            AddNodeItem(ref signallingsNode, "signallingItem", "A13", LocalizedStrings.Get("parametersForm_signallingCaption" + (_Director.Parameters["STD_S13"].Val & DiagCodeMask)));
            AddNodeItem(ref signallingsNode, "signallingItem", "A14", LocalizedStrings.Get("parametersForm_signallingCaption" + (_Director.Parameters["STD_S14"].Val & DiagCodeMask)));
            AddNodeItem(ref signallingsNode, "signallingItem", "A15", LocalizedStrings.Get("parametersForm_signallingCaption" + (_Director.Parameters["STD_S15"].Val & DiagCodeMask)));
            AddNodeItem(ref signallingsNode, "signallingItem", "A16", LocalizedStrings.Get("parametersForm_signallingCaption" + (_Director.Parameters["STD_S16"].Val & DiagCodeMask)));
            AddNodeItem(ref signallingsNode, "signallingItem", "A17", LocalizedStrings.Get("parametersForm_signallingCaption" + (_Director.Parameters["STD_S17"].Val & DiagCodeMask)));
            AddNodeItem(ref signallingsNode, "signallingItem", "A18", LocalizedStrings.Get("parametersForm_signallingCaption" + (_Director.Parameters["STD_S18"].Val & DiagCodeMask)));
            AddNodeItem(ref signallingsNode, "signallingItem", "A19", LocalizedStrings.Get("parametersForm_signallingCaption" + (_Director.Parameters["STD_S19"].Val & DiagCodeMask)));

            XmlNode errorsLogNode = xmlDoc.CreateNode(XmlNodeType.Element, "errorsLog", "");
            rootNode.AppendChild(errorsLogNode);

            // The log comes from the device protocol instance, not from _Director, so it reflects
            // whatever that instance holds when the report is built.
            ExportErrorLog(ref errorsLogNode, _DeviceProtocolIstance.ErrorWarningLog);

            return xmlDoc;
        }

        /// <summary>
        /// method for add items to the XML document
        /// </summary>
        /// <param name="node">xml object wich item will added</param>
        /// <param name="itemName">item name</param>
        /// <param name="caption">item description</param>
        /// <param name="value">item value</param>
        protected void AddNodeItem(ref XmlNode node, string itemName, string caption, string value)
        {
            // The new element is created through the parent's OwnerDocument, so it belongs to the
            // same document and can be appended without import.
            XmlNode item = node.OwnerDocument.CreateNode(XmlNodeType.Element, itemName, "");
            node.AppendChild(item);
            XmlAttribute att = node.OwnerDocument.CreateAttribute("caption");
            att.Value = caption;
            item.Attributes.Append(att);
            // Setting InnerText escapes the value as text, so characters such as '<' in localized
            // strings do not break the XML.
            item.InnerText = value;
        }

        /// <summary>
        /// method for add items to the error log node
        /// </summary>
        /// <param name="node">xml object wich item will added</param>
        /// <param name="itemNumber">item number in queue</param>
        /// <param name="errorCode">error code</param>
        /// <param name="description">description message</param>
        /// <param name="date">data text</param>
        /// <param name="time">time text</param>
        protected void AddErrorLogItem(ref XmlNode node, int itemNumber, string errorCode, string description, string date, string time)
        {
            // Each entry stores all its data as attributes and has no text content, unlike the
            // entries from AddNodeItem.
            XmlNode item = node.OwnerDocument.CreateNode(XmlNodeType.Element, "errorsLogItem", "");
            node.AppendChild(item);

            XmlAttribute att = node.OwnerDocument.CreateAttribute("itemNumber");
            att.Value = itemNumber.ToString();
            item.Attributes.Append(att);

            att = node.OwnerDocument.CreateAttribute("errorCode");
            att.Value = errorCode;
            item.Attributes.Append(att);

            att = node.OwnerDocument.CreateAttribute("errorDescription");
            att.Value = description;
            item.Attributes.Append(att);

            att = node.OwnerDocument.CreateAttribute("errorDate");
            att.Value = date;
            item.Attributes.Append(att);

            att = node.OwnerDocument.CreateAttribute("errorTime");
            att.Value = time;
            item.Attributes.Append(att);
        }


        /// <summary>
        /// Method for export the error log.
        /// </summary>
        /// <param name="node">xml object wich item will added</param>
        /// <param name="log">reference to the error log to export</param>
        protected void ExportErrorLog(ref XmlNode node, ComfortErrorWarningLog log)
        {
            // Once set it stays set for every later entry, switching them from calendar timestamps
            // to interval text.
            bool TimeOverFlow = false;
            uint errNum;
            string errorCode;
            string description;
            string date;
            string time;

            for (int i = 0; i < log.Count; i++)
            {
                // SystemCode selects both the displayed code and, through the previous entry, how
                // the next entry's time is shown.
                errNum = log[i].SystemCode;

                // Codes above 21 are shown as "***" with a generic localized description instead
                // of an alarm text.
                if (errNum > 21)
                {
                    errorCode = "***";
                    description = LocalizedStrings.Get("mainForm_lblWrongEvent");
                }
                else
                {
                    // Two-digit padding matches the alarm keys: code 7 gives "A07" and the key
                    // mainForm_alarmA07; code 0 gives "A00".
                    errorCode = "A" + (errNum).ToString("00");
                    description = LocalizedStrings.Get("mainForm_alarm" + errorCode);
                }

                // The first entry has no predecessor, so it always uses its own event time.
                if (i > 0)
                {
                    // The test is on the previous entry: after an entry with code 0x14 (20) or
                    // above 0x15 (21), the next entry gets asterisk placeholders and all later
                    // entries use the interval form.
                    if (log[i - 1].SystemCode == 0x14 || log[i - 1].SystemCode > 0x15)
                    {
                        date = "********";
                        time = "**:**";
                        TimeOverFlow = true;
                    }
                    else if (TimeOverFlow)
                    {
                        // Interval is split by 1440 into a day part and a remainder; for an
                        // integer Interval of 3000, the texts are 2 days and 120 minutes.
                        date = (log[i].Interval / 1440).ToString() + " " + LocalizedStrings.Get("mainForm_lblDays");
                        time = (log[i].Interval % 1440).ToString() + " " + LocalizedStrings.Get("mainForm_lblMinutes");
                    }
                    else
                    {
                        // "d" and "t" are the short date and short time patterns of the current
                        // culture.
                        date = log[i].EventTime.ToString("d");
                        time = log[i].EventTime.ToString("t");
                    }
                }
                else
                {
                    date = log[i].EventTime.ToString("d");
                    time = log[i].EventTime.ToString("t");
                }

                // Entry numbers start at 1, not at the zero-based loop index.
                this.AddErrorLogItem(ref node, i + 1, errorCode, description, date, time);
            }
        }

        #region IReportBuilder Members

        /// <summary>
        /// Add an item to the report (not used)
        /// </summary>
        /// <param name="item">reference to the object to add</param>
        public virtual void AddItem(ref MeasurementItem item)
        {

            // Does nothing, so items passed here never reach the report; its content comes only
            // from _Director and the device protocol.
            return;
        }

        /// <summary>
        /// Gets the next item. (not used)
        /// </summary>
        /// <returns></returns>
        public virtual MeasurementItem GetNextItem()
        {
            // Always returns null.
            return null;
        }

        /// <summary>
        /// Puts the objects in the queue onto the report. (see also Close).
        /// </summary>
        public virtual void Serialize()
        {
            // Any failure while building or saving is passed on. _Serialized is then false, so a
            // later Close(true) tries again.
            try
            {
                // The document is rebuilt from current data on every call, so a second Serialize
                // overwrites the file with fresh values.
                BuildXML().Save(_FileName);
                _Serialized = true;
            }
            catch
            {
                _Serialized = false;
                throw;
            }
        }

        /// <summary>
        /// Closes the queue and serializes all items onto the report.
        /// </summary>
        public virtual void Close(bool serializeOnClose = false)
        {
            // Both operands are evaluated with the non-short-circuit &, but neither has side
            // effects. Close() with the default false never writes the file.
            if (!_Serialized & serializeOnClose)
            {
                Serialize();
            }
        }

        /// <summary>
        /// Resets the queue to the initial state (Empty). (not used)
        /// </summary>
        /// <returns></returns>
        public virtual bool Reload(ref uint parameter, ref string customer, ref string serialNumber, ref string unit)
        {
            // Always returns false and leaves the ref arguments unchanged.
            return false;
        }

        #endregion
    }
}
