using System;
using System.Collections;
using System.Reflection;
using System.Xml;
using System.IO;
using SidekickPC.Localization;

namespace Sytavio.RENBETIX.Sidekick.SidekickPC
{
    /// <summary>
    /// Static alias lookup; every call reloads the XML file and replaces the shared document and
    /// result list, so concurrent callers overwrite each other's state.
    /// </summary>
    public static class ServiceDataAlias
    {
        #region Private Data 

        private const string SERVICE_DATA_ALIASES_XMLNAME = "ServiceDataAliases.xml";
        #endregion

        #region private member

        /// <summary>
        /// Loaded alias xml document
        /// </summary>
        private static XmlDocument xDoc { get; set; }

        /// <summary>
        /// Inizialize the xml file
        /// </summary>
        /// <returns></returns>
        private static XmlDocument getXMLAliasFile()
        {
            // The XML file is looked up next to the executing assembly, not in the current working
            // directory.
            string path = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            string fileName = Path.Combine(path, SERVICE_DATA_ALIASES_XMLNAME);

            xDoc = new XmlDocument();
            xDoc.Load(fileName);

            return xDoc;
        }

        /// <summary>
        /// List of platform alias
        /// </summary>
        private static ArrayList aliasesList { get; set; }

        #endregion

        #region public member

        /// <summary>
        /// This method return an arraylist of string that represents the list of platform aliases for the platforms passed
        /// If no aliases are set the method will return the empty arraylist
        /// </summary>
        /// <param name="platformList">List of platform ids</param>
        /// <returns></returns>
        public static ArrayList get(ArrayList platformList)
        {
            string aliasId = "";
            string id;
            XmlNode xNode;

            try
            {
                // Loading happens inside the try so a missing or malformed file is also reported
                // as a SideKickException.
                getXMLAliasFile();

                aliasesList = new ArrayList();

                foreach (var item in platformList)
                {
                    id = (string)item;
                    // The id is placed straight into the XPath literal, so an id containing a
                    // single quote makes the expression invalid and ends up as a
                    // SideKickException.
                    xNode = xDoc.SelectSingleNode("/ServiceDataList/ServiceData[@ID='" + id + "']");

                    if (xNode != null)
                    {
                        foreach (XmlNode x in xNode.ChildNodes)
                        {
                            // Every child of a ServiceData node must carry an ID attribute; a
                            // child without one throws and the whole lookup fails.
                            aliasId = x.Attributes["ID"].Value;

                            //Check if alias is not an production platform or already inserted in the used platform list
                            if (aliasesList.IndexOf(aliasId) < 0 && platformList.IndexOf(aliasId) < 0)
                            {
                                aliasesList.Add(aliasId);
                            }

                        }
                    }
                }

            }
            catch (Exception ex)
            {
                string msg = Program.Diagnostic.GetErrorMessage(string.Empty, ex);
                // Any failure, including a non-string item in platformList, is rewrapped so
                // callers only need to handle SideKickException.
                throw new cDiagnostic.SideKickException(msg);
            }

            // Ids with no ServiceData node add nothing; an empty input list or no matches returns
            // an empty list, never null.
            return aliasesList;

        }

        #endregion

    }
}
