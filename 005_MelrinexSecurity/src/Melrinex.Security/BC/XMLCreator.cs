/*
 * Converts a list of AttackHitVem objects into an XML string and back. CreateAttackHitXML writes
 * one Hit element per object under an AttackHits root and a single Hits element, with the object's
 * fields as attributes. GetAttackHitList parses that shape and appends one new object per child of
 * Hits to a list the caller supplies. Text written by the first reads back through the second,
 * except that null strings come back as empty strings.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Xml.Linq;
using Melrinex.Security.VEM;
using System.Xml;
using System.IO;

namespace Melrinex.Security.BC
{
    public class XMLCreator
    {
        /// <summary>
        /// Quyidagi formatda ma'lumotlarni yaratib olaman
        /// <AttackHits>
        ///     <Hits>
        ///         <Hit Ip="" MachineUser="" DNSIp="" DNSMachineUser="" Date="" URL="" RequestedURL="" HitSource="" Method="">
        ///         </Hit>
        ///     </Hits>
        /// </AttackHits>
        /// </summary>
        public static string CreateAttackHitXML(List<AttackHitVem> attackHitVems)
        {
            // Hits is attached to the root only after the loop, so an empty list still gives an
            // AttackHits root holding an empty Hits element; a null list throws
            // NullReferenceException at the foreach.
            XDocument xDocument = new XDocument();
            XElement rootXmlElement = new XElement("AttackHits");
            XElement hitsXmlElement = new XElement("Hits");

            XElement hitXmlElement;
            foreach (AttackHitVem attackHitVem in attackHitVems)
            {
                hitXmlElement = new XElement("Hit");
                // XAttribute throws ArgumentNullException for a null value, so each null string is
                // replaced with string.Empty first; the replacement is written into the caller's
                // object and stays there after the method returns.
                if (attackHitVem.Ip == null) attackHitVem.Ip = string.Empty;
                hitXmlElement.Add(new XAttribute("Ip", attackHitVem.Ip));

                if (attackHitVem.ManchineUser == null) attackHitVem.ManchineUser = string.Empty;
                // The property ManchineUser maps to the attribute MachineUser, and the reader uses
                // the same pair, so both sides must change together.
                hitXmlElement.Add(new XAttribute("MachineUser", attackHitVem.ManchineUser));

                if (attackHitVem.DNSIp == null) attackHitVem.DNSIp = string.Empty;
                hitXmlElement.Add(new XAttribute("DNSIp", attackHitVem.DNSIp));

                if (attackHitVem.DNSManchineUser == null) attackHitVem.DNSManchineUser = string.Empty;
                hitXmlElement.Add(new XAttribute("DNSMachineUser", attackHitVem.DNSManchineUser));

                // Date gets no null substitution; XAttribute formats the value through XmlConvert,
                // so the text does not depend on the current culture.
                hitXmlElement.Add(new XAttribute("Date", attackHitVem.CreationDate));

                if (attackHitVem.URL == null) attackHitVem.URL = string.Empty;
                hitXmlElement.Add(new XAttribute("URL", attackHitVem.URL));

                if (attackHitVem.RequestedURL == null) attackHitVem.RequestedURL = string.Empty;
                hitXmlElement.Add(new XAttribute("RequestedURL", attackHitVem.RequestedURL));

                if (attackHitVem.HitSource == null) attackHitVem.HitSource = string.Empty;
                hitXmlElement.Add(new XAttribute("HitSource", attackHitVem.HitSource));

                if (attackHitVem.Method == null) attackHitVem.Method = string.Empty;
                hitXmlElement.Add(new XAttribute("Method", attackHitVem.Method));

                hitsXmlElement.Add(hitXmlElement);
            }

            rootXmlElement.Add(hitsXmlElement);
            xDocument.Add(rootXmlElement);

            return xDocument.ToString();
        }

        public static void GetAttackHitList(string xml, List<AttackHitVem> attackHitVems)
        {
            byte[] byteArray = Encoding.UTF8.GetBytes(xml);
            MemoryStream memoryStream = new MemoryStream(byteArray);

            // DtdProcessing.Ignore skips any DOCTYPE rather than throwing, and a null XmlResolver
            // stops external resources from being fetched; malformed XML still makes Load throw
            // XmlException.
            XmlReaderSettings readerSettings = new XmlReaderSettings { DtdProcessing = DtdProcessing.Ignore, XmlResolver = null };
            XDocument xDocument = XDocument.Load(XmlReader.Create(memoryStream, readerSettings));
            // Names are matched exactly and case-sensitively; with no AttackHits root or no Hits
            // element the method returns having added nothing, the same outcome as a document with
            // no hits.
            var rootXmlElement = xDocument.Element("AttackHits");
            if (rootXmlElement != null)
            {
                var hitsXmlElement = rootXmlElement.Element("Hits");
                if (hitsXmlElement != null)
                {
                    AttackHitVem attackHitVem;
                    XAttribute ipXmlAttr, machineUserXmlAttr,  dnsIpXmlAtr, dnsMachineUserXmlAtr, dateXmlAtr, urlXmlAtr, requestedUrlXmlAtr, hitSourceXmlAtr, methodXmlAtr;
                    // Every child element of Hits is read as a hit whatever its name; an absent
                    // attribute leaves that property at the value a new AttackHitVem starts with.
                    foreach (XElement hit in hitsXmlElement.Elements())
                    {
                        attackHitVem = new AttackHitVem();
                        ipXmlAttr = hit.Attribute("Ip");
                        if (ipXmlAttr != null) attackHitVem.Ip = ipXmlAttr.Value;
                        machineUserXmlAttr = hit.Attribute("MachineUser");
                        if (machineUserXmlAttr != null) attackHitVem.ManchineUser = machineUserXmlAttr.Value;
                        dnsIpXmlAtr = hit.Attribute("DNSIp");
                        if (dnsIpXmlAtr != null) attackHitVem.DNSIp = dnsIpXmlAtr.Value;
                        dnsMachineUserXmlAtr = hit.Attribute("DNSMachineUser");
                        if (dnsMachineUserXmlAtr != null) attackHitVem.DNSManchineUser = dnsMachineUserXmlAtr.Value;
                        dateXmlAtr = hit.Attribute("Date");
                        // Convert.ToDateTime parses with the current culture; an empty Date throws
                        // FormatException, and hits parsed before it stay in the list.
                        if (dateXmlAtr != null) attackHitVem.CreationDate = Convert.ToDateTime(dateXmlAtr.Value);
                        urlXmlAtr = hit.Attribute("URL");
                        if (urlXmlAtr != null) attackHitVem.URL = urlXmlAtr.Value;
                        requestedUrlXmlAtr = hit.Attribute("RequestedURL");
                        if (requestedUrlXmlAtr != null) attackHitVem.RequestedURL = requestedUrlXmlAtr.Value;
                        hitSourceXmlAtr = hit.Attribute("HitSource");
                        if (hitSourceXmlAtr != null) attackHitVem.HitSource = hitSourceXmlAtr.Value;
                        methodXmlAtr = hit.Attribute("Method");
                        if (methodXmlAtr != null) attackHitVem.Method = methodXmlAtr.Value;

                        // Hits are appended, so entries already in the caller's list are kept
                        // ahead of the parsed ones.
                        attackHitVems.Add(attackHitVem);
                    }
                }
            }
        }
    }
}
