/*
 * Provides one shared instance that reads the site and client titles from an XML configuration
 * file once and caches them. getCommonsSingleton creates that instance lazily under a lock, and
 * LoadingConfigTitles fills a static configs object on its first call and returns the same object
 * afterwards. FormatNodeValue turns a missing XPath text node into an empty string, so absent
 * elements yield empty titles.
 */
using Model;
using System;
using System.IO;
using System.Xml;

namespace Common
{
    public class CommonsSingleton
    {
        private static CommonsSingleton commonsSingleton;
        private static object _lock = new object();
        /// <summary>
        /// Static, so it is shared by all instances; once assigned, LoadingConfigTitles returns it
        /// without reading the file again.
        /// </summary>
        private static configs _configs;
        public CommonsSingleton()
        { }

        public static CommonsSingleton getCommonsSingleton()
        {
            // The outer check skips the lock once the instance exists; the inner check stops a
            // thread that waited on the lock from creating a second instance.
            if (null == commonsSingleton)
            {
                lock (_lock)
                {
                    if (null == commonsSingleton)
                    {
                        commonsSingleton = new CommonsSingleton();
                    }
                }
            }
            return commonsSingleton;
        }

        public configs LoadingConfigTitles()
        {
            if (null == _configs)
            {
                FileStream fs = null;
                StreamReader sr = null;
                // Assigned before reading, so if the file is missing, empty or fails to parse, an
                // object without titles from this call is cached and returned on every later call.
                _configs = new configs();
                try
                {
                    // PubConstant.Path is joined by plain concatenation, so it needs a trailing
                    // separator for the combined path to be correct.
                    string path = PubConstant.Path + "clientsite\\clientsite\\configs.xml";
                    string content = string.Empty;
                    if (File.Exists(path))
                    {
                        // FileShare.ReadWrite lets the file open even while another process has it
                        // open for writing.
                        fs = new FileStream(path, System.IO.FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
                        sr = new StreamReader(fs);
                        content = sr.ReadToEnd();
                        sr.Close();
                        fs.Close();
                    }
                    if (!string.IsNullOrEmpty(content))
                    {
                        XmlDocument xmlDoc = new XmlDocument();
                        // With a null resolver, external resources such as DTDs that the XML
                        // references are not fetched.
                        xmlDoc.XmlResolver = null;
                        xmlDoc.LoadXml(content);
                        // text() picks the element's text child; an empty or absent element gives
                        // null, which FormatNodeValue maps to an empty string.
                        _configs.sitetitle = FormatNodeValue(xmlDoc.SelectSingleNode("/configs/sysconfig/sitetitle/text()"));
                        _configs.clienttitle = FormatNodeValue(xmlDoc.SelectSingleNode("/configs/sysconfig/clienttitle/text()"));
                    }
                }
                catch (Exception ex)
                {
                    LogsHelper.Error("CommonsSingleton # LoadingConfigTitles # {0} " + ex.Message);
                    LogsHelper.Error("CommonsSingleton # LoadingConfigTitles # {0} " + ex.Source);
                    LogsHelper.Error("CommonsSingleton # LoadingConfigTitles # {0} " + ex.ToString());
                    LogsHelper.Error(ex);
                }
                finally
                {
                    // Each close has its own try, so a failure closing the reader still lets the
                    // file stream be closed; on success both were already closed, and closing
                    // again does nothing.
                    try
                    {
                        if (sr != null)
                        {
                            sr.Close();
                        }
                    }
                    catch (Exception ex)
                    {
                        LogsHelper.Error("CommonsSingleton # LoadingConfigTitles # 关闭文件流异常 # {0} " + ex.Message);
                        LogsHelper.Error("CommonsSingleton # LoadingConfigTitles # 关闭文件流异常 # {0} " + ex.Source);
                        LogsHelper.Error("CommonsSingleton # LoadingConfigTitles # 关闭文件流异常 # {0} " + ex.ToString());
                        LogsHelper.Error(ex);
                    }

                    try
                    {
                        if (fs != null)
                        {
                            fs.Close();
                        }
                    }
                    catch (Exception ex)
                    {
                        LogsHelper.Error("CommonsSingleton # LoadingConfigTitles # 关闭文件流异常 # {0} " + ex.Message);
                        LogsHelper.Error("CommonsSingleton # LoadingConfigTitles # 关闭文件流异常 # {0} " + ex.Source);
                        LogsHelper.Error("CommonsSingleton # LoadingConfigTitles # 关闭文件流异常 # {0} " + ex.ToString());
                        LogsHelper.Error(ex);
                    }
                }
            }
            return _configs;
        }
        /// <summary>
        /// For a text node, Value is its text.
        /// </summary>
        public static string FormatNodeValue(XmlNode xmlNode)
        {
            if (xmlNode == null)
            {
                return string.Empty;
            }
            else
            {
                return xmlNode.Value;
            }
        }

    }
}
