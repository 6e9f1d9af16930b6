/*
 * Reads and writes a version list as XML: a root element holding File elements, each with FileName
 * and Num attributes. The two readers build a FileName-to-Num dictionary from either a loaded
 * document or a path. SaveVersionNumFile writes a dictionary back in the same shape under a
 * VersionNum root, so its output can be read by either reader.
 */
using System.Collections.Generic;
using System.IO;
using System.Xml;

public class ToolsMD5
{

    public ToolsMD5()
    {
    }

    /// <summary>
    ///  读取版本号文件，返回一个字典型的集合，集合的键值类型都为string，Key为文件名，Value为版本号
    /// </summary>
    /// <param name="XmlDoc"></param>
    /// <returns></returns>
    public static Dictionary<string, string> ReadVersionNumFile(XmlDocument XmlDoc)
    {
        // Child nodes that are not elements, such as comments or text, are skipped. On a duplicate
        // FileName the first entry wins. A missing attribute reads as an empty string.
        Dictionary<string, string> dic = new Dictionary<string, string>();
        //获得Xml文档元素
        XmlElement xmlE = XmlDoc.DocumentElement;
        //循环遍历元素
        foreach (XmlNode xmlNode in xmlE.ChildNodes)
        {
            //如果类型不是XmlElement就忽略它，进行下一次循环
            if (!(xmlNode is XmlElement))
                continue;
            string fileName = (xmlNode as XmlElement).GetAttribute("FileName");
            string num = (xmlNode as XmlElement).GetAttribute("Num");
            if (!dic.ContainsKey(fileName))
                dic.Add(fileName, num);
        }
        //释放内存
        xmlE = null;
        // Clearing these locals does not affect the caller's document.
        XmlDoc = null;
        return dic;
    }

    /// <summary>
    ///  读取版本号文件，返回一个字典型的集合，集合的键值类型都为string，Key为文件名，Value为版本号
    /// </summary>
    /// <param name="fileName"></param>
    /// <returns></returns>
    public static Dictionary<string, string> ReadVersionNumFile(string fileName)
    {

        Dictionary<string, string> dic = new Dictionary<string, string>();

        // A missing file yields an empty dictionary rather than an exception.
        if(!File.Exists(fileName))
            return dic;

        XmlDocument XmlDoc = new XmlDocument();
        // With no resolver, loading fetches no external DTDs or entities.
        XmlDoc.XmlResolver = null;
        //加载数据文档
        XmlDoc.Load(fileName);
        //获得Xml文档元素
        XmlElement xmlE = XmlDoc.DocumentElement;
        //循环遍历元素
        foreach (XmlNode xmlNode in xmlE.ChildNodes)
        {
            //如果类型不是XmlElement就忽略它，进行下一次循环
            if (!(xmlNode is XmlElement))
                continue;
            string lFileName = (xmlNode as XmlElement).GetAttribute("FileName");
            string num = (xmlNode as XmlElement).GetAttribute("Num");
            if (!dic.ContainsKey(lFileName))
                dic.Add(lFileName, num);
        }
        //释放内存
        xmlE = null;
        XmlDoc = null;
        return dic;
    }

    /// <summary>
    /// The root name is not checked by the readers; they only need File children carrying both
    /// attributes. Dictionary order decides the element order.
    /// </summary>
    static public void SaveVersionNumFile(Dictionary<string, string> data, string savePath)
    {
        XmlDocument XmlDoc = new XmlDocument();
        XmlElement xe1 = XmlDoc.CreateElement("VersionNum");
        XmlDoc.AppendChild(xe1);

        foreach (KeyValuePair<string, string> kV in data)
        {
            XmlElement file1 = XmlDoc.CreateElement("File");
            xe1.AppendChild(file1);
            file1.SetAttribute("FileName", kV.Key);
            file1.SetAttribute("Num", kV.Value);
        }

        XmlDoc.Save(savePath);

        //释放资源
        xe1.RemoveAll();
        XmlDoc.RemoveAll();
        xe1 = null;
        XmlDoc = null;
    }
}
