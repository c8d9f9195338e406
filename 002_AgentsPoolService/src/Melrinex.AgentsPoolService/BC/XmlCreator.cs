/*
 * Converts settings groups to and from an XML string. The string has an AppSettings root with one
 * child element per group, named after the group, and each child holds Setting elements with Key
 * and Value attributes. CreateAppSetingXml writes that shape. GetAppSettingGroup reads it back as
 * groups, GetAppSettingByCategories flattens every group into one list, and GetAppSetting reads
 * only Setting elements directly under the root. The readers return an empty list for null or
 * empty input or a root not named AppSettings, and XDocument.Parse throws on malformed XML.
 */
using System.Collections.Generic;
using System.Xml.Linq;
using Melrinex.AgentsPoolService.VEM;

namespace Melrinex.AgentsPoolService.BC
{
    public static class XmlCreator
    {
        /// <summary>
        /// Group names become element names, so each must be a valid XML name, and XAttribute
        /// rejects a null Key or Value. Groups with an empty SettingList are skipped, so they do
        /// not survive a round trip.
        /// </summary>
        public static string CreateAppSetingXml(List<SettingGroupVem> keys)
        {
            var document = new XDocument();
            var rootElement = new XElement("AppSettings");
            foreach (var item in keys)
            {
                if (item.SettingList.Count == 0)
                {
                    continue;
                }
                else
                {
                    var appsettingsElement = new XElement(item.Name);

                    foreach (var setting in item.SettingList)
                    {
                        var settingElement = new XElement("Setting");
                        settingElement.Add(new XAttribute("Key", setting.Key));
                        settingElement.Add(new XAttribute("Value", setting.Value));
                        appsettingsElement.Add(settingElement);
                    }
                    rootElement.Add(appsettingsElement);
                }
            }
            document.Add(rootElement);
            return document.ToString();
        }

        /// <summary>
        /// Any child element of the root counts as a group, whatever its name. Only its Setting
        /// children are read, and a missing Key or Value attribute leaves that property unset while
        /// the setting is still added.
        /// </summary>
        public static List<SettingGroupVem> GetAppSettingGroup(string xml)
        {
            var settingVemList = new List<SettingGroupVem>();
            if (string.IsNullOrEmpty(xml))
                return settingVemList;

            var document = XDocument.Parse(xml);
            var rootElement = document.Element("AppSettings");
            if (rootElement != null)
            {
                var appsettingsElementList = rootElement.Elements();

                if (appsettingsElementList != null)
                {
                    foreach (var appsettingsElement in appsettingsElementList)
                    {
                        var settingGroupVem = new SettingGroupVem();
                        settingGroupVem.Name = appsettingsElement.Name.LocalName;

                        settingGroupVem.SettingList = new List<SettingVem>();
                        var settingElementList = appsettingsElement.Elements("Setting");


                        foreach (var settingElement in settingElementList)
                        {
                            var settingVem = new SettingVem();
                            var keyAttribute = settingElement.Attribute("Key");
                            if (keyAttribute != null)
                                settingVem.Key = keyAttribute.Value;
                            var valueAttribute = settingElement.Attribute("Value");
                            if (valueAttribute != null)
                                settingVem.Value = valueAttribute.Value;
                            settingGroupVem.SettingList.Add(settingVem);
                        }
                        settingVemList.Add(settingGroupVem);
                    }
                }
            }
            return settingVemList;
        }

        /// <summary>
        /// Reads only Setting elements that are direct children of AppSettings. CreateAppSetingXml
        /// nests every Setting inside a group element, so this yields an empty list for XML
        /// produced there.
        /// </summary>
        public static List<SettingVem> GetAppSetting(string xml)
        {
            var settingVemList = new List<SettingVem>();
            if (string.IsNullOrEmpty(xml))
                return settingVemList;

            var document = XDocument.Parse(xml);
            var rootElement = document.Element("AppSettings");
            if (rootElement != null)
            {
                var settingElementList = rootElement.Elements("Setting");
                foreach (var settingElement in settingElementList)
                {
                    var settingVem = new SettingVem();
                    var keyAttribute = settingElement.Attribute("Key");
                    if (keyAttribute != null)
                        settingVem.Key = keyAttribute.Value;
                    var valueAttribute = settingElement.Attribute("Value");
                    if (valueAttribute != null)
                        settingVem.Value = valueAttribute.Value;
                    settingVemList.Add(settingVem);
                }
            }

            return settingVemList;
        }
        /// <summary>
        /// Flattens in document order without merging. Groups A with key k1 and B with keys k1 and
        /// k2 give three entries, k1, k1, k2, and the group names are lost.
        /// </summary>
        public static List<SettingVem> GetAppSettingByCategories(string xml)
        {
            var settingVemList = new List<SettingVem>();
            if (string.IsNullOrEmpty(xml))
                return settingVemList;

            var document = XDocument.Parse(xml);
            var rootElement = document.Element("AppSettings");
            if (rootElement != null)
            {
                var appsettingsElementList = rootElement.Elements();
                if (appsettingsElementList != null)
                {
                    foreach (var appsettingsElement in appsettingsElementList)
                    {

                        var settingElementList = appsettingsElement.Elements("Setting");

                        foreach (var settingElement in settingElementList)
                        {
                            var settingVem = new SettingVem();
                            var keyAttribute = settingElement.Attribute("Key");
                            if (keyAttribute != null)
                                settingVem.Key = keyAttribute.Value;
                            var valueAttribute = settingElement.Attribute("Value");
                            if (valueAttribute != null)
                                settingVem.Value = valueAttribute.Value;
                            settingVemList.Add(settingVem);

                        }

                    }
                }
            }

            return settingVemList;
        }
    }
}
