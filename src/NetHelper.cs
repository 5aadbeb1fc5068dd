/*
 * Looks up protocol descriptions for network message numbers in an XML map. The map is loaded by
 * InitXMLProtocolMap, which must run first.
 */
using UnityEngine;
using System.Xml;
public static class NetHelper
{
    // XML网络协议文档对象
    private static XmlDocument _xmlMessageMap=null;
    public static void InitXMLProtocolMap()
    {
        _xmlMessageMap = new XmlDocument();
        _xmlMessageMap.LoadXml(Resources.Load<TextAsset>(Settings.CONFIG + "/Message").text);
    }

    public static XmlNode GetMessageXMLMap(ushort msgType)
    {
        return getAsXMLNode(msgType.ToString(), 0);
    }
    private static XmlNode getAsXMLNode(string msgType, int position)
    {
        // The match must be a Mapping element with this MsgType whose position among the Mapping
        // children is greater than the bound. A matched node with an "as" attribute is resolved
        // again with the number it names, and the bound is raised by one on each step. No match
        // gives null.
        XmlNode node = _xmlMessageMap.DocumentElement.SelectSingleNode("Mapping[@MsgType=" + msgType + " and position() > " + position + "]");
        if (node != null && node.Attributes["as"] != null)
        {
            node = getAsXMLNode(node.Attributes["as"].Value, position + 1);
        }
        return node;
    }
}
