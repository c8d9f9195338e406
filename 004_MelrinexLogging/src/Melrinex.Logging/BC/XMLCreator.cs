/*
 * Parses an XML string of comments into the CommentList of an ObjectLogVem: each child element of
 * the first node becomes one dictionary of its attribute names and values, keyed by the date in
 * its Date attribute.
 */
using System;
using System.Collections.Generic;
using System.Xml;

namespace Melrinex.Logging.BC
{
    public class XMLCreator
    {

        public static void GetXmlData(string xml, Melrinex.Logging.VEM.ObjectLogVem objectLogVem)
        {
            // Null or empty input leaves CommentList as it was.
            if (string.IsNullOrEmpty(xml)) return;
            XmlDocument xmlDoc = new XmlDocument();
            // With no resolver the parser does not fetch external resources such as DTDs or
            // entities referenced by the text.
            xmlDoc.XmlResolver = null;
            xmlDoc.LoadXml(xml);
            // Any comments already on the object are replaced, not merged.
            objectLogVem.CommentList = new Dictionary<DateTime, Dictionary<string, string>>();
            XmlNode xmlNode = xmlDoc.FirstChild;
            foreach (XmlElement xmlChildNode in xmlNode.ChildNodes)
            {
                // An element without a Date attribute is keyed by the current time.
                DateTime date = DateTime.Now;
                Dictionary<string, string> commentsDic = new Dictionary<string, string>();
                XmlAttributeCollection attrCol = xmlChildNode.Attributes;
                foreach (XmlAttribute xmlAttribute in attrCol)
                {
                    commentsDic.Add(xmlAttribute.LocalName, xmlAttribute.Value);

                    if (xmlAttribute.LocalName == "Date")
                        date = Convert.ToDateTime(xmlAttribute.Value);
                }
                DateTime commentDate = date;
                // Equal dates are made unique by adding one tick at a time, so two comments at
                // time t get keys t and t plus one tick.
                while (objectLogVem.CommentList.ContainsKey(commentDate))
                    commentDate = commentDate.AddTicks(1);
                objectLogVem.CommentList.Add(commentDate, commentsDic);
            }
        }
    }
}
