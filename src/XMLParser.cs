/*
 * Loads an XML file once and keeps its NMEACommand and OSPCommand elements, from which each getter
 * builds parallel name and data arrays where names[i] pairs with data[i]. A getter succeeds only
 * when every element in its list qualifies; otherwise it returns false and leaves both arrays
 * null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;

namespace NMEA
{
    class XMLParser
    {
        private XmlDocument xmlNMEA;
        private XmlNodeList commandListNMEA;
        private XmlNodeList commandListOSP;

        public XMLParser(string xmlFilePath)
        {
            xmlNMEA = new XmlDocument();
            // Load throws if the file cannot be read or is not well-formed XML, so no parser
            // exists without a loaded document.
            xmlNMEA.Load(xmlFilePath);

            commandListNMEA = ListNodes(xmlNMEA, "NMEACommand");
            commandListOSP = ListNodes(xmlNMEA, "OSPCommand");
        }

        private static XmlNodeList ListNodes(XmlDocument doc, string xmlTag)
        {
            return doc.GetElementsByTagName(xmlTag);
        }

        public bool GetNMEACommandNodes(out string[] names, out string[] data)
        {
            var namesTmp = new List<string>();
            var dataTmp = new List<string>();
            var success = false;
            names = null;
            data = null;

            foreach (XmlNode n in commandListNMEA)
            {
                // An element qualifies only with both name and data attributes present and data
                // accepted by IsNMEACommandDataValid.
                if (n.Attributes.Count >= 2 &&
                    n.Attributes["name"] != null &&
                    n.Attributes["data"] != null &&
                    NmeaParser.Nmea.NmeaMessage.IsNMEACommandDataValid(n.Attributes["data"].Value))
                {
                    namesTmp.Add(n.Attributes["name"].Value);
                    dataTmp.Add(n.Attributes["data"].Value);
                }
            }

            // All-or-nothing: with three NMEACommand elements and one lacking data, 2 is not 3, so
            // the result is false. An empty list gives 0 == 0, so true with empty arrays.
            if (commandListNMEA.Count == namesTmp.Count)
            {
                names = namesTmp.ToArray();
                data = dataTmp.ToArray();
                success = true;
            }

            return success;
        }

        public bool GetOspCommandNodes(out string[] names, out string[] data)
        {
            var namesTmp = new List<string>();
            var dataTmp = new List<string>();
            var success = false;
            names = null;
            data = null;

            foreach (XmlNode n in commandListOSP)
            {
                // Unlike the NMEA getter, the data value is not validated here, only the presence
                // of both attributes.
                if (n.Attributes.Count >= 2 && n.Attributes["name"] != null && n.Attributes["data"] != null)
                {
                    namesTmp.Add(n.Attributes["name"].Value);
                    dataTmp.Add(n.Attributes["data"].Value);
                }
            }

            if (commandListOSP.Count == namesTmp.Count)
            {
                names = namesTmp.ToArray();
                data = dataTmp.ToArray();
                success = true;
            }

            return success;
        }


    }
}
