/*
 * Holds the client's settings as static fields shared by the whole process and moves them to and
 * from an XML file in the current user's documents folder. LoadFromFile first makes sure the four
 * per-port arrays exist, then reads each recognised child of the root element into the matching
 * fields. WrtieToFile rebuilds the same element and attribute layout from the current values, so
 * what it saves is what LoadFromFile parses. Both find the file through the SHGetFolderPath
 * wrappers. The Save methods and LoadDefaultValues let other code replace the arrays directly.
 * Every port array is indexed 0 to MAXVPORTS-1 for ports 1 to 5.
 */
using System;
using System.Text;
using System.Xml;
using System.Runtime.InteropServices;
using System.IO;

using Brimeto.GpsDataFeedServiceClient.Util;
using System.Windows.Forms;

namespace Brimeto.GpsDataFeedServiceClient
{
   
    class ConfigSettings
    {

        /// <summary>
        /// Numbering starts at 1, so iLM4500 is 2; the XML file stores the member name, not the
        /// number.
        /// </summary>
        public enum DeviceTypes{iLM3100=1,iLM4500};
        /// <summary>
        /// Stays at this default when the file has no DeviceType element or names a device other
        /// than the two members.
        /// </summary>
        public static DeviceTypes DeviceType      = DeviceTypes.iLM3100;

        /// <summary>
        /// Form1 opens its client pipe connection with this name.
        /// </summary>
        public static String PIPE_NAME = @"BrimetoPipe";
        public static String CONFIG_FILE_NAME = @"GpsDataFeedServiceClientConf.xml";

        #region NMEA

    
        /// <summary>
        /// Four parallel arrays where index i describes port i+1. They stay null until
        /// LoadFromFile, LoadDefaultValues or a Save method sets them, and Form1 reads every index,
        /// so each must hold MAXVPORTS entries.
        /// </summary>
        public static String[] VPortNames  = null;
        public static int[]    VPortBaudRates = null;
        public static bool[]   VPortEnabled = null;
        public static int[] VPortParity = null;
        public const int MAXVPORTS = 5;


        #endregion



        #region logging

        /// <summary>
        /// Set from the Logging element and toggled at run time from Form1's menu; Form1 checks it
        /// before each debug log of pipe replies.
        /// </summary>
        public static bool LoggingEnabled = false;
        public static String LoggingFileName = "";
        #endregion

        #region DIALOG

        public const String COMPANY_CAPTION = "Brimeto®";

        #endregion

        #region NMEA Rate
        /// <summary>
        /// Form1 counts this in one-second loop passes, and it is used as a divisor and a modulus,
        /// so it must not be zero.
        /// </summary>
        public static int NMEA_RATE = 2; // this is in seconds
        /// <summary>
        /// Integer division, computed once at type initialisation: 60 / 2 = 30. LoadFromFile
        /// recomputes it when the rate changes; a rate of 7 gives 8, and any rate above 60 gives 0.
        /// </summary>
        public static int MODEM_STATUS_REQUEST_MUTIPLE = 60 / ConfigSettings.NMEA_RATE; // this is in seconds
        #endregion

        #region NMEA Sentences

        /// <summary>
        /// Each flag decides whether Form1 writes that sentence type to every enabled port.
        /// </summary>
        public static bool RMCEnabled = true;
        public static bool GGAEnabled = true;
        public static bool GSAEnabled = true;
        public static bool GSVEnabled = true;
        #endregion

        #region GetConfigFileWithPath


        /// <summary>
        /// The caller supplies the output buffer, which the two wrappers below allocate with room
        /// for 260 characters.
        /// </summary>
        [DllImport("shell32.dll")]
        private static extern int SHGetFolderPath(IntPtr hwndOwner, int nFolder, 
                                                  IntPtr hToken, uint dwFlags,
                                                  [Out] StringBuilder pszPath);



        /*
         * SHGetFolderPath 
         *  Special folder fixed value.
         *  See ShlObj.h
         *  
         */
        public enum SpecialFolderType :int
        {
            /// <summary>
            /// Values passed as the nFolder argument of SHGetFolderPath; only Personal is used in
            /// this file.
            /// </summary>
            AdministrativeTools=0x0030,
            ApplicationData =0x001a,
            CommonAppData=0x0023,
            CommonDocuments=0x002e,
            Cookies=0x0021,
            CreateFlag=0x00008000,
            Histroy=0x0022,
            InternetCache=0x0020,
            LocalApplicationData=0x001c,
            MyPictures=0x0027,
            Personal=0x0005,
            ProgramFiles=0x0026,
            CommonProgramFiles=0x002b,
            System=0x0025,
            Windows=0x0024,




        }

        /*
        * for example, this function return the string following
        * <My Documents>\Brimeto\GpsDataFeedService\GpsDataFeedServiceClientConf.xml
        */
        public static String GetConfigFileNameWithPath()
        {
            // 260 characters is the MAX_PATH length the Windows call expects for its output
            // buffer.
            StringBuilder configfile = new StringBuilder(260);
            
            // No window, no user token and flag 0 ask for the current user's documents folder as
            // it is now.
            SHGetFolderPath(IntPtr.Zero,(int)SpecialFolderType.Personal, 
                                        IntPtr.Zero, 0, configfile);
             // The returned folder path has no trailing backslash, so the separator is added here.
             configfile.Append(@"\Brimeto\GpsDataFeedService\");
             configfile.Append(CONFIG_FILE_NAME);

             return configfile.ToString();
            
        }
        /*
       * for example, this function return the string following
       * <My Documents>\Brimeto\GpsDataFeedService
       
       */
        public static String GetConfigFilePath()
        {
            // Same lookup without the file name; WrtieToFile passes this to
            // Directory.CreateDirectory before saving.
            StringBuilder configfile = new StringBuilder(260);

            SHGetFolderPath(IntPtr.Zero, (int)SpecialFolderType.Personal,
                                        IntPtr.Zero, 0, configfile);
            configfile.Append(@"\Brimeto\GpsDataFeedService");
           

            return configfile.ToString();

        }





        #endregion


        #region helper functions
        /// <summary>
        /// Fills only the port names and does nothing if a names array already exists; the baud
        /// rate, enabled and parity arrays are untouched.
        /// </summary>
        public static void LoadDefaultValues()
        {

            if (VPortNames == null)
            {
                VPortNames = new String[MAXVPORTS];
                VPortNames[0] = @"VCOM1";
                VPortNames[1] = @"VCOM2";
                VPortNames[2] = @"VCOM3";
                VPortNames[3] = @"VCOM4";
                VPortNames[4] = @"VCOM5";
            }
        }

        /// <summary>
        /// Stores the caller's array reference itself, so later changes to that array show here; it
        /// should hold MAXVPORTS entries.
        /// </summary>
        public static void SaveVportNames(String[] _portNames)
        {
            VPortNames = _portNames;
        }

        public static void SaveVportEnabled(bool[] _portEnabled)
        {
            VPortEnabled = _portEnabled;
        }

        public static void SaveBaudRates(int[] _baudRates)
        {
            VPortBaudRates = _baudRates;
        }
        public static void SaveParity(int[] _parity)
        {
            VPortParity = _parity;
        }


       
        
        /// <summary>
        /// Reads the config file into the static fields. Elements that are absent keep their
        /// current values, so calling this over existing state only overwrites what the file lists.
        /// </summary>
        public static void LoadFromFile()
        {
            // Allocating before the file is opened means a missing or broken file still leaves
            // MAXVPORTS-long arrays: names null, numbers 0, flags false.
            if (VPortNames == null)
            {
                VPortNames = new String[MAXVPORTS];
                
            }
            if (VPortBaudRates == null)
            {
                VPortBaudRates = new int[MAXVPORTS];
            }
            if (VPortEnabled == null)
            {
                VPortEnabled = new bool[MAXVPORTS];
            }
            if (VPortParity == null)
            {
                VPortParity = new int[MAXVPORTS];
            }

            try
            {
                XmlDocument xmlDoc = new XmlDocument();
                // With no resolver, external DTDs and entities referenced by the file are not
                // fetched while loading.
                xmlDoc.XmlResolver = null;
                // FileMode.Open throws FileNotFoundException, an IOException, when the file is
                // missing; the catch below logs it and the defaults stay.
                using (FileStream fs = new FileStream(GetConfigFileNameWithPath(), FileMode.Open))
                {
                    xmlDoc.Load(fs);
                }

                // Only direct children of the root are read, in any order; a repeated element
                // overwrites what an earlier one set.
                XmlNodeList nodeList  = xmlDoc.DocumentElement.ChildNodes;
                foreach (XmlNode node in nodeList)
                {
                    XmlElement element = node as XmlElement;
                    // Comments and whitespace text nodes are not elements and are skipped.
                    if (element == null)
                    {
                        continue;
                    }
                    if (element.Name == "VPORT1")
                    {
                        ConfigVPortFromXml(element, 1);
                    }
                    else if (element.Name == @"VPORT2")
                    {
                        ConfigVPortFromXml(element, 2);
                    }
                    else if (element.Name == @"VPORT3")
                    {
                        ConfigVPortFromXml(element, 3);
                    }
                    else if (element.Name == @"VPORT4")
                    {
                        ConfigVPortFromXml(element, 4);
                    }
                    else if (element.Name == @"VPORT5")
                    {
                        ConfigVPortFromXml(element, 5);
                    }
                    else if (element.Name == @"NMEASettings")
                    {
                        // A missing attribute makes the indexer return null, so .Value throws
                        // NullReferenceException, and a non-numeric value makes Int32.Parse throw
                        // FormatException; neither is caught here.
                        String val = element.Attributes["sampleRate"].Value;
                        int sampleRate = Int32.Parse(val);

                        NMEA_RATE = sampleRate;
                        // Kept in step with the new rate; for example a sampleRate of 5 gives 60 /
                        // 5 = 12.
                        MODEM_STATUS_REQUEST_MUTIPLE = 60/ConfigSettings.NMEA_RATE;

                        val = element.Attributes["RMCEnabled"].Value;
                        // Case and surrounding spaces are ignored, so " true " counts, while "1"
                        // or "yes" counts as false.
                        if (val.Trim().ToUpper().Equals("TRUE"))
                        {
                            RMCEnabled = true;
                        }
                        else
                        {
                            RMCEnabled = false;
                        }

                        val = element.Attributes["GGAEnabled"].Value;
                        if (val.Trim().ToUpper().Equals("TRUE"))
                        {
                            GGAEnabled = true;
                        }
                        else
                        {
                            GGAEnabled = false;
                        }

                        val = element.Attributes["GSAEnabled"].Value;
                        if (val.Trim().ToUpper().Equals("TRUE"))
                        {
                            GSAEnabled = true;
                        }
                        else
                        {
                            GSAEnabled = false;
                        }

                        val = element.Attributes["GSVEnabled"].Value;
                        if (val.Trim().ToUpper().Equals("TRUE"))
                        {
                            GSVEnabled = true;
                        }
                        else
                        {
                            GSVEnabled = false;
                        }
                    }

                    else if (element.Name == @"Logging")
                    {
                        String val = element.Attributes["Enabled"].Value;
                       
                        if (val.Trim().ToUpper().Equals("TRUE"))
                        {
                            ConfigSettings.LoggingEnabled = true;
                        }
                        else
                        {
                            ConfigSettings.LoggingEnabled = false;
                        }

                        ConfigSettings.LoggingFileName = element.Attributes["FileName"].Value;

                    }
                    else if (element.Name == @"DeviceType")
                    {
                        String val = element.Attributes["name"].Value;
                        // Exact, case-sensitive comparison; any other name leaves DeviceType
                        // unchanged.
                        if( val == "iLM3100" )
                        {
                            ConfigSettings.DeviceType = ConfigSettings.DeviceTypes.iLM3100;
                        }

                        if (val == "iLM4500")
                        {
                            ConfigSettings.DeviceType = ConfigSettings.DeviceTypes.iLM4500;
                        }

                    }


                }
            }
            catch (XmlException xe)
            {
                // Only XML and IO errors are caught; fields already set before the failure keep
                // their new values.
                Log.ErrorS("ConfigSettings.LoadFromFile",xe );
            }
            catch (IOException ie)
            {
                Log.ErrorS("ConfigSettings.LoadFromFile", ie);
            }
        }

        // Writes the config file that LoadFromFile reads.
        public static void WrtieToFile()
        { 
            // Needs all four port arrays non-null with MAXVPORTS entries, which LoadFromFile
            // guarantees.
            XmlDocument xmlDoc = new XmlDocument();
            xmlDoc.AppendChild(xmlDoc.CreateXmlDeclaration("1.0", "utf-8", null));
            XmlElement root = (XmlElement)xmlDoc.AppendChild(xmlDoc.CreateElement("GpsDataFeedServiceClientConf"));
            for (int i = 0; i < MAXVPORTS; i++)
            {
                // bool.ToString writes "True" or "False", which the case-insensitive TRUE check in
                // LoadFromFile reads back correctly.
                AddXmlElement(root, "VPORT" + (i + 1), "name", VPortNames[i], "enabled", VPortEnabled[i].ToString(),
                              "baudRate", VPortBaudRates[i].ToString(), "parity", VPortParity[i].ToString());
            }
            AddXmlElement(root, "NMEASettings", "sampleRate", NMEA_RATE.ToString(), "RMCEnabled", RMCEnabled.ToString(),
                          "GGAEnabled", GGAEnabled.ToString(), "GSAEnabled", GSAEnabled.ToString(), "GSVEnabled", GSVEnabled.ToString());
            AddXmlElement(root, "Logging", "Enabled", LoggingEnabled.ToString(), "FileName", LoggingFileName);
            // Writes the member name, such as "iLM4500", which LoadFromFile matches exactly.
            AddXmlElement(root, "DeviceType", "name", DeviceType.ToString());

            // Creates the folder on first save and does nothing if it already exists, so Save does
            // not fail for a missing directory.
            Directory.CreateDirectory(GetConfigFilePath());
            xmlDoc.Save(GetConfigFileNameWithPath());
        }

        /// <summary>
        /// Attributes come as alternating name and value strings; an odd count throws
        /// IndexOutOfRangeException on the last name.
        /// </summary>
        private static void AddXmlElement(XmlElement _parent, String _name, params String[] _attributes)
        {
            XmlElement element = _parent.OwnerDocument.CreateElement(_name);
            for (int i = 0; i < _attributes.Length; i += 2)
            {
                element.SetAttribute(_attributes[i], _attributes[i + 1]);
            }
            _parent.AppendChild(element);
        }

        private static void ConfigVPortFromXml(XmlElement _element, int _portNum)
        {

            // Port numbers are 1-based, so VPORT1 fills index 0 and only 1 to 5 are valid.
            int idx            = _portNum - 1;
            VPortNames[idx] = _element.Attributes["name"].Value;

            String val = _element.Attributes["enabled"].Value;
            if (val.Trim().ToUpper().Equals("TRUE"))
            {
                VPortEnabled[idx] = true;
            }
            else
            {
                VPortEnabled[idx] = false;
            }

            val                  = _element.Attributes["baudRate"].Value;
            int baudRate         = Int32.Parse(val);
            VPortBaudRates[idx]  = baudRate;

            val                  = _element.Attributes["parity"].Value;
            int parity           = Int32.Parse(val);

            VPortParity[idx]     = parity;

        
        }


        #endregion

    }
}
