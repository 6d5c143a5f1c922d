/*
 * Provides shared static helpers built around a per-user data folder under the roaming application
 * data directory. GetDataDirectory creates that folder on demand, and LoadPicture and
 * DeleteFilesWithWildcards both work inside it. The XML helpers serialize and deserialize any type
 * and report failures through a message box instead of throwing. The list helpers convert between
 * string lists and newline-separated text.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Windows;
using System.Xml;
using System.Xml.Serialization;

namespace SocialMonitor
{
    //
    // Common tools
    //
    public static class ToolsHelper
    {
        //
        // Data Directory
        //
        public static string GetDataDirectory()
        {
            string sFolder = System.IO.Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData), "SocialMonitor");
            // CreateDirectory runs only when the folder is missing, so every caller receives a
            // path that already exists.
            if (!Directory.Exists(sFolder))
                Directory.CreateDirectory(sFolder);
            return sFolder;
        }

        //
        // Generic Serialization
        //
        public static bool SaveToXML(Type t, object obj, string path)
        {
            // Any failure is shown in a message box and returned as false, so callers have to
            // check the return value rather than catch exceptions.
            try
            {
                using (XmlTextWriter writer = new XmlTextWriter(path, System.Text.Encoding.UTF8))
                {
                    XmlSerializer serializer = new XmlSerializer(t);
                    serializer.Serialize(writer, obj);
                    return true;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("An error occured while saving to XML.\n\n" + ex.Message);
                return false;
            }
        }

        /// <summary>
        /// Returns null both when the file is missing and when reading fails, and otherwise an
        /// object the caller casts to t.
        /// </summary>
        public static object LoadFromXML(Type t, string path)
        {
            try
            {
                if (!File.Exists(path))
                    return null;
                using (XmlTextReader reader = new XmlTextReader(path))
                {
                    // With no resolver, external DTDs and entities referenced by the file are not
                    // fetched.
                    reader.XmlResolver = null;
                    XmlSerializer serializer = new XmlSerializer(t);
                    return serializer.Deserialize(reader);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("An error occured while loading from XML.\n\n" + ex.Message);
                return null;
            }
        }

        //
        // Convert List of strings to newline delimited string and vice versa
        // 
        public static string ListToString(List<string> list)
        {
            // A null list gives null rather than an empty string. Empty entries are dropped and
            // each kept entry ends with a newline, so ["a", "", "b"] becomes "a\r\nb\r\n".
            if (list != null)
            {
                StringBuilder sb = new StringBuilder();
                foreach (string s in list)
                    if (!string.IsNullOrEmpty(s))
                        sb.AppendLine(s);
                return sb.ToString();
            }
            return null;
        }

        //
        // Convert List of strings to newline delimited string and vice versa
        // 
        public static List<string> StringToList(string text)
        {
            if (text != null)
            {
                // CRLF is normalized to LF before splitting, and items are trimmed, with blanks
                // and exact case-sensitive duplicates removed. For example, "a\r\n b\n\na" gives
                // ["a", "b"], which reverses ListToString.
                string[] split = text.Replace("\r\n", "\n").Split('\n');
                List<string> list = new List<string>();
                foreach (string s in split)
                {
                    string strItem = s.Trim();
                    if (!string.IsNullOrEmpty(strItem) && !list.Exists(sa => sa == strItem))
                        list.Add(strItem);
                }
                return list;
            }

            return null;
        }

        //
        // Load picture to disk
        // 
        public static string LoadPicture(string strPictureUrl, string strFileName)
        {
            // The file is downloaded under a .tmp name because the real extension is known only
            // after reading Content-Type; File.Delete does not throw when the file is absent.
            string fn = strFileName + ".tmp";
            string strPath = GetDataDirectory() + @"\" + fn;
            File.Delete(strPath);
            string ext = "";

            using (WebClient client = new WebClient())
            {
                client.DownloadFile(strPictureUrl, strPath);

                // Only exact image/gif, image/png and image/jpeg values map to an extension; any
                // other or missing Content-Type throws, so the caller gets an exception instead of
                // a path.
                if (client.ResponseHeaders["Content-Type"] != null)
                {

                    switch (client.ResponseHeaders["Content-Type"])
                    {
                        case "image/gif":
                            ext = ".gif";
                            break;

                        case "image/png":
                            ext = ".png";
                            break;

                        case "image/jpeg":
                            ext = ".jpg";
                            break;

                        default:
                            throw new Exception("Unknown image type");
                    }
                }
                else
                    throw new Exception("Unknown image type");
            }

            // For example, with "abc" and image/png, "<data>\abc.tmp" becomes "<data>\abc.png".
            // Any existing target is deleted first because File.Move fails when the destination
            // exists.
            string strPathNew = Path.ChangeExtension(strPath, ext);
            fn = Path.ChangeExtension(fn, ext);
            File.Delete(strPathNew);
            File.Move(strPath, strPathNew);

            return strPathNew;
        }

        //
        // Delete files with wildcards
        // 
        public static void DeleteFilesWithWildcards(string strPattern)
        {
            // strPattern is matched inside the data directory. Any error ends the loop silently,
            // so files after the failing one are left in place.
            try
            {
                foreach (string file in Directory.GetFiles(ToolsHelper.GetDataDirectory(), strPattern))
                    File.Delete(file);
            }
            catch
            {

            }
        }
    }
}
