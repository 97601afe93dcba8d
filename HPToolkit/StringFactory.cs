using System;
using System.Collections;
using System.Globalization;
using System.IO;
using System.Resources;
using System.Text;
using Com.HP.App.HPTools;
using Com.HP.App.HPTools.ValdeLor;

namespace Com.HP.App.HPToolkit
{
    /// <summary>
    /// Utility class to create strings from a given set of properties
    /// file
    /// </summary>
    public class StringFactory  
    {
        /// <summary>
        /// The resource manager used for strings
        /// </summary>
        private ResourceManager m_res;

        /// <summary>
        /// The resource manager used for device strings
        /// </summary>
        private ResourceManager m_DeviceRes;

        /// <summary>
        /// The device resource inheritance list
        /// </summary>
        private ArrayList m_DeviceInheritanceList;

        /// <summary>
        /// The device resource manager location
        /// </summary>
        private string m_DeviceLocation;

        /// <summary>
        /// The device resource name
        /// </summary>
        private string m_DeviceResName;

        /// <summary>
        /// The name of the properties file to use
        /// </summary>
        private string m_PropertiesFilename;     

        // Used to set text direction (RTL) on web page
        /// <summary>
        /// The text direction
        /// </summary>
        private string m_textDirection;
        /// <summary>
        /// The special case country
        /// </summary>
        private string m_specialCaseCountry;
        /// <summary>
        /// Set on every constructor path, including the error fallback, and used as the culture for
        /// every lookup, so it is never null after construction.
        /// </summary>
        private CultureInfo m_browserLocale;

        /// ..ctor
        public StringFactory( string propertiesFilename, 
                              string locales ) 
        {          
            // Get the Culture Info object from the "first" preferred Locale
            CultureInfo ci = RetrievePreferredCulture( locales );

            // If the package name is not retrieved to construct the properties filename,
            // use the default "GlobalStrings".
            if ( propertiesFilename == null )
            {
                // Used as the resource base name only when the caller passes null.
                propertiesFilename = 
                    new StringBuilder( "GlobalStrings.properties").ToString();
            }

            // If CultureInfo cannot be retrived, then assume en-us
            if ( ci == null ) 
            {
                // This check must stay before the first use of ci.Name below. A null locales list,
                // or one with no usable entry, ends up here.
                ci = new CultureInfo( "en-US" );
            }

            // Construct the new properties filename.
            m_PropertiesFilename = 
                new StringBuilder( propertiesFilename ).ToString();

            // ~~ Added for .NET Internationalization
            try
            {
                // Serbian cultures are kept as they are, so that .NET does not
                // fall back on another Serbian culture when the name is rebuilt
                // from the language and the region.
                if ( ci.Name.StartsWith( "sr" ) )
                {
                    m_browserLocale = ci;
                }
                else
                {
                    // Rebuilds a specific culture from its language and region, for example
                    // "en-GB" gives "en" + "-" + "GB". A neutral culture such as zh-CHT has no
                    // region, so RegionInfo throws and the catch falls back to en-US.
                    m_browserLocale = new CultureInfo( ci.TwoLetterISOLanguageName + "-" +
                        new RegionInfo( ci.LCID ).TwoLetterISORegionName );
                }
            }
            catch ( Exception e )
            {
                // Default to U.S. English
                m_browserLocale = new CultureInfo( "en-US" );
                // The failure is logged and construction continues with en-US.
                DebugOutput.WriteLine( "Error: " + e.Message, DebugOutput.ErrorsOnly );
            }

            // Special case for ZH-CHT and ZH-CHS, since the existing
            // implementation does not give us these locales.
            if ( ci.Name.Equals("zh-CHT") || ci.Name.Equals("zh-CHS") )
            {
                // Running after the try block, this replaces the en-US fallback that RegionInfo
                // produces for these neutral cultures.
                m_browserLocale = ci;
                if ( ci.Name.EndsWith("CHT") )
                {
                    // Lower case, unlike the upper-case codes Country returns from RegionInfo for
                    // other cultures.
                    m_specialCaseCountry = "tw";
                }
                else
                {
                    m_specialCaseCountry = "cn";
                }
            }

            // Set the resource manager.
            m_res = 
                ResourceManager.CreateFileBasedResourceManager(
                    propertiesFilename,  
                    Preferences.GetValue("RootDirectory") + "/resources" +
                                         Path.DirectorySeparatorChar + 
                                         "strings" +
                                         Path.DirectorySeparatorChar,
                                         null);

            // Set Device Fields
            m_DeviceLocation = null;
        }

        /// <summary>
        /// Return CultureInfo
        /// </summary>
        public CultureInfo CurrentCulture
        {
            get 
            {
                return m_browserLocale;
            }
        }
        /// <summary>
        /// Returns the language property from the locale
        /// </summary>
        public virtual string Language 
        {
            get 
            {            
                // For example "fr" for fr-FR; zh-CHT and zh-CHS give "zh".
                return m_browserLocale.TwoLetterISOLanguageName;
            }
        }

        /// <summary>
        /// Returns the country property from the locale
        /// </summary>
        public virtual string Country 
        {
            get 
            {
                // Set only for zh-CHT and zh-CHS, whose neutral cultures cannot produce a
                // RegionInfo.
                if(m_specialCaseCountry != null)
                {
                    return m_specialCaseCountry;
                }
                // Upper case, for example "FR" for fr-FR.
                return new RegionInfo(m_browserLocale.LCID).TwoLetterISORegionName;
            }
        }

        /// <summary>
        /// Sets the device object
        /// </summary>
        public virtual HPDevice.ClientDevice StringFactoryDevice
        {
            set
            {
                // A null device is ignored and the previous device settings stay in effect.
                // Setting a location here is what turns on device lookups in GetString.
                if ( value != null )
                {
                    // Set Field
                    string fixedName = (string)value["FixedName"];

                    // Set Field
                    m_DeviceInheritanceList = value.InheritanceList;

                    // Set Field
                    m_DeviceResName = fixedName;

                    // Set Field
                    m_DeviceLocation = (string)value["ProductPath"] + 
                                        Path.DirectorySeparatorChar + 
                                        "resources" +
                                        Path.DirectorySeparatorChar + 
                                        "strings" +
                                        Path.DirectorySeparatorChar;

                    // Set the unique device resource manager
                    m_DeviceRes = 
                        ResourceManager.CreateFileBasedResourceManager(
                            m_DeviceResName, m_DeviceLocation, null );
                }
            }
        }

        /// <summary>
        /// Sets the device model property
        /// </summary>
        public virtual string StringFactoryDeviceModel
        {
            set
            {
                if ( value != null )
                {
                    // For a model "Model X 100" the resource base name becomes "Model_X_100",
                    // while the folder below keeps the spaces: ProductsDirectory\Model X
                    // 100\resources\strings\. The inheritance list is left as StringFactoryDevice
                    // set it.
                    string deviceResourceName = value.Replace( ' ', '_' );

                    // Set Fields
                    // If this is a file system path, the string has spaces replaced with underscores.
                    // Underscores must be added to this value when constructing the path
                    m_DeviceResName = deviceResourceName;
                    m_DeviceLocation = (string)Preferences.GetValue( "ProductsDirectory" ) + 
                                        Path.DirectorySeparatorChar + 
                                        value + 
                                        Path.DirectorySeparatorChar + 
                                        "resources" +
                                        Path.DirectorySeparatorChar + 
                                        "strings" +
                                        Path.DirectorySeparatorChar;
                    m_DeviceRes = 
                        ResourceManager.CreateFileBasedResourceManager(
                            m_DeviceResName, m_DeviceLocation, null );
                }
            }
        }

        /// <summary>
        /// Sets the TextDirection field
        /// </summary>
        public virtual string TextDirection
        {
            get
            {
                return m_textDirection;
            }
            set
            {
                m_textDirection = value;
            }
        }

        /// <summary>
        /// Retrieves the "first" preferred culture from the user's preferred locale list
        /// </summary>
        /// <param name="locales"></param>
        /// <returns></returns>
        protected CultureInfo RetrievePreferredCulture( string locales ) 
        {
            // Locales are in the form
            // fr-fr;q=1.0, fr;q=0.5, /sp;q=0.7, en-us;q=0.3
            // the first locale is not quality checked and is the
            // preferred language

            char[] separator = { ',' };
            // A null list gives no candidates, so the method returns null and the constructor
            // falls back to en-US.
            string[] localeArr = locales == null ? new string[0] : locales.Split( separator );

            CultureInfo cultureInfo = null;
            int counter = 0;
            // Entries are tried in written order and the first that yields a culture wins; q
            // values are ignored, so "*, de;q=0.1, fr;q=0.9" yields a German culture.
            while ( cultureInfo == null && counter < localeArr.Length ) 
            {
                try
                {
                    // RetrieveCulture sets TextDirection before building the culture, so a tag
                    // that fails still sets it. The last tag tried decides the direction; when
                    // none succeeds it comes from the last entry, not from the en-US fallback.
                    cultureInfo = RetrieveCulture( localeArr[counter].Trim() );
                }
                catch ( ArgumentException )
                {
                    // an unknown or wildcard tag: try the next locale
                }
                counter = counter + 1;
            }
            return cultureInfo;
        }

        /// <summary>
        /// Takes locale of the form language-country;q=number and retreives
        /// the CultureInfo from the respective language-county portion
        /// </summary>
        /// <param name="locale"></param>
        /// <returns></returns>
        protected CultureInfo RetrieveCulture( string locale ) 
        {            
            char[] separator = { ';' };

            // For "fr-fr;q=1.0" this keeps "fr-fr"; an entry without ";" is used whole.
            string[] localeQ = locale.Split( separator );

            string lang = localeQ[0];

            //set the TextDirection attribute based on locale
            SetTextDirectionBasedOnLanguage( lang );     
            // Special case for ZH-CHT and ZH-CHS, since the existing
            // implementation does not give us these locales.
            CultureInfo cultureInfo;
            // Case-sensitive: only these exact spellings keep the neutral culture; any other form
            // goes through CreateSpecificCulture.
            if (lang.Equals("zh-CHT") || lang.Equals("zh-CHS"))
            {
                cultureInfo = new CultureInfo(lang);
            }
            else
            {
                // Turns a neutral tag into a specific culture, for example "fr" into fr-FR.
                // Unknown tags throw ArgumentException, which the caller catches.
                cultureInfo = CultureInfo.CreateSpecificCulture(lang);
            }
            return cultureInfo;
        }

        /// <summary>
        /// Sets the TextDirection property based on the entire locale
        /// </summary>
        /// <param name="lang"></param>
        protected void SetTextDirectionBasedOnLanguage( string lang ) 
        {
            // If the language is right to left than set the 
            // TextDirection to rtl otherwise ltr
            if ( lang.ToUpper().StartsWith( "AR" ) ||
                 lang.ToUpper().StartsWith( "HE" ) )
            {
                // Set attribute
                TextDirection = "rtl";
            }
            else
            {
                // Set attribute
                TextDirection = "ltr";
            }
        }

        /// <summary>
        /// Returns the string from the properties file corresponding to the property key and 
        /// replaces any parameter symbol with the supplied parameter.
        /// </summary>
        /// <param name="element"></param>
        /// <param name="parameter"></param>
        /// <returns></returns>
        public virtual string GetString(string element, string parameter) 
        {
            // Get the initial un-parameterized string.
            String s = GetString( element );

            // GetString(element) never returns null, so IndexOf always has a string. Only the
            // first "$" is replaced: "Page $ of $" with "3" gives "Page 3 of $". A null parameter
            // just removes the "$".
            int index = s.IndexOf( "$" );
            if ( index > -1 ) 
            {
                s = s.Substring( 0, index ) + 
                    parameter + s.Substring( index + 1 );
            }

            // Return new param string
            return s;
        }

        /// <summary>
        /// Returns the string from the properties file corresponding to the property key
        /// </summary>
        /// <param name="element"></param>
        /// <returns></returns>
        public virtual string GetString(string element) 
        {
            // Initialize to null
            String s = null;
            try 
            {
                // Device lookup runs only after StringFactoryDevice or StringFactoryDeviceModel
                // has set a location.
                if ( m_DeviceLocation != null )
                {
                    // get the desired string in the device specific properties file.
                    s = searchDeviceProperties( element );
                }

                // A device value, including the empty string returned for a line-break-only value,
                // ends the search, so the default file is consulted only when the device search
                // returns null.
                if ( s == null )
                {
                    //get the desired string from the default properties file.
                    s = m_res.GetString( element, m_browserLocale );
                }

                // A missing key yields a readable placeholder such as "Key Title not found."
                // rather than null, in the same form as the catch below.
                if ( s == null )
                {
                    return new StringBuilder( "Key " + element + " not found." ).ToString();
                }

                return s;

            } 
            catch( Exception e ) 
            {
                // Make logging call
                DebugOutput.WriteLine( e.Message, 3 );

                // Print Error Message
                return new StringBuilder( "Key " + element + " not found." ).ToString();  
            }
        }

        /// <summary>
        /// This method looks for a string in a device-specific file.  If this device 
        /// has a list of ancestors, it will look through these devices if more than
        /// one ancestor is found.
        /// </summary>
        /// <param name="element"></param>
        /// <returns></returns>
        public virtual string searchDeviceProperties( String element )
        {
            // Initialize to null;
            String s = null;
            try
            {
                // Failures reading the device file are swallowed here so the inheritance list is
                // still searched.
                try
                {
                    // get the desired string in the device specific properties file.
                    s = m_DeviceRes.GetString( element, m_browserLocale );
                }
                catch ( Exception exception )
                {
                    string error = exception.Message;
                }

                // If string is not found in the device-specific file, then start
                // to cycle through the inheritance list
                if ( s == null )
                {  
                    // If list is not null, ancestors exist.
                    if ( m_DeviceInheritanceList != null )
                    {
                        // Look through the inherited resource files
                        return searchInheritedDevices( element );
                    }
                    else
                    {
                        // Return null
                        return null;
                    }
                }
                else if ( s.Equals("\r") || 
                          s.Equals("\n") || 
                          s.Equals("\r\n") )
                {
                    // A value holding only a line break is returned as an empty string, which
                    // GetString treats as found, so the default file is not consulted for it.
                    return String.Empty;
                }
                else
                {
                    // Return
                    return s;
                }
            }
            catch ( Exception exception )
            {
                // Make logging call
                DebugOutput.WriteLine( exception.Message, 3 );

                // Null makes GetString fall back to the default properties file.
                return null;
            }
        }

        /// <summary>
        /// Looks for a string in the resource files of the devices this
        /// device inherits from.
        /// </summary>
        /// <param name="element"></param>
        /// <returns></returns>
        public virtual string searchInheritedDevices( string element )
        {       
            // Initialize
            ResourceManager inheritedResource = null;

            // Initialize
            String s = null;

            // Entries are searched in list order starting at index 1, so entry 0 is never looked
            // up here, and the first ancestor holding the key wins. A fresh ResourceManager is
            // built per ancestor on every call, and an error for one ancestor is swallowed so the
            // next is tried. As in the model setter, the base name uses underscores while the
            // folder keeps the spaces.
            try
            {
                // Ancestor string
                string ancestorModel = null;

                // Ancestor file system string
                string deviceModel = null;

                // Looks for the string in the same place it would be found
                // in .\HPToolkit\platform\products 
                string deviceLocation = null;

                // Cycle through the ancestry list.
                for ( int i = 1; i < m_DeviceInheritanceList.Count; i++ )
                {
                    // Get ancestor from list
                    ancestorModel = (string)m_DeviceInheritanceList[i];

                    // Get the model string
                    deviceModel = ancestorModel.Replace( ' ', '_' );

                    // Set the resource file name field
                    string deviceResourceName = deviceModel;

                    // Construct the ancestor device location field
                    deviceLocation = (string)Preferences.GetValue( "ProductsDirectory" ) + 
                        Path.DirectorySeparatorChar + 
                        ancestorModel + 
                        Path.DirectorySeparatorChar + 
                        "resources" +
                        Path.DirectorySeparatorChar + 
                        "strings" +
                        Path.DirectorySeparatorChar;

                    // Begin to search for the model
                    try
                    {
                        // Recreate the resource from file
                        inheritedResource = 
                            ResourceManager.CreateFileBasedResourceManager(
                            deviceResourceName, deviceLocation, null );

                        // Get the ancestor string
                        s = inheritedResource.GetString( 
                            element, m_browserLocale );

                        // If string found, return
                        if ( s != null )
                        {
                            // Check for string
                            if ( s.Equals("\r") || 
                                 s.Equals("\n") || 
                                 s.Equals("\r\n") )
                            {
                                // Return String.Empty
                                return String.Empty;
                            }
                            else
                            {
                                // Return string value
                                return s;
                            }
                        }
                    }
                    catch ( Exception exception )
                    {
                        // Set error
                        string error = exception.Message;
                    }
                }

                // Not found: null, so that the default properties file is searched
                return null;
            }
            catch ( Exception exception )
            {
                // Make logging call
                DebugOutput.WriteLine( exception.Message, 3 );

                // Print Error Message
                return null;
            }
        }
    }
}
