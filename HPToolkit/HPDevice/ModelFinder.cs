using System;
using System.Collections.Specialized;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using Com.HP.App.HPTools.ValdeLor;

namespace Com.HP.App.HPToolkit.HPDevice
{
	/// <summary>
	/// A name/object collection that maps each driver to its model, as
	/// read from the DriverList.xml files below the products directory.
	/// It also keeps the model each model inherits from.
	/// </summary>
	public class ModelFinder : NameObjectCollectionBase
	{
		protected Type      _dynXmlType = null;
		protected string    _basePath   = null;
		protected string    _xmlFileName  = null;
        protected NameValueCollection _inheritedModels = null;

        /// <summary>
        /// The leading separator lets it be appended straight to a folder path, e.g.
        /// "C:\Products\M1" gives "C:\Products\M1\DriverList.xml".
        /// </summary>
        protected readonly string DriverListFile = "\\DriverList.xml";
		
		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="basePath">The path to the root of the devices directory.</param>
        public ModelFinder( string basePath )
		{
            _basePath = basePath;
            _inheritedModels = new NameValueCollection();

            // Loads everything now; a malformed file makes the constructor throw.
            LoadModelList( basePath );
		}

        /// <summary>
        /// Indexer
        /// </summary>
        public DriverListModel this[string key]
        {
            get
            {
                // Null for an unknown driver. Keys use the collection's default comparer, which
                // ignores case.
                return (DriverListModel)BaseGet( key );
            }
        }

        /// <summary>
        /// Traverses the directory structure trying to locate and laod the master driver list xml file
        /// </summary>
        /// <param name="basePath">The products root directory</param>
        protected void LoadModelList( string basePath )
        {
            DirectoryInfo dir = new DirectoryInfo( basePath );

            // A missing directory leaves the finder empty without error; a null path throws from
            // DirectoryInfo.
            if ( dir.Exists )
            {
                // Only the immediate subfolders are searched, not the base folder itself or deeper
                // levels.
                string[] dirs = Directory.GetDirectories( basePath );

                FileInfo fileInfo = null;

                foreach ( string modelDir in dirs )
                {
                    fileInfo = new FileInfo( modelDir + @DriverListFile );
                    
                    if ( fileInfo.Exists )
                    {
                        LoadDriverList( fileInfo );
                    }
                }
            }
        }

        /// <summary>
        /// This method hydrates the passed in xml file into an object
        /// and then passes it off to the AddDriverListToMasterList() method.
        /// </summary>
        /// <param name="driverListFile"></param>
        protected void LoadDriverList( FileInfo driverListFile )
        {
            using ( FileStream fileStream = new FileStream( driverListFile.FullName,
                        FileMode.Open, FileAccess.Read, FileShare.Read ) )
            {
                try
                {
                    //get the the type out so we can instantiate an object
                    System.Type  type = typeof( DriverList );
                    XmlSerializer serializer = new XmlSerializer( type );

                    XmlReaderSettings settings = new XmlReaderSettings();
                    // A file with a DOCTYPE fails to load instead of being processed.
                    settings.DtdProcessing = DtdProcessing.Prohibit;
                    settings.XmlResolver = null;

                    //return the newly instantiated driver list object
                    DriverList driverList;
                    using ( XmlReader reader = XmlReader.Create( fileStream, settings ) )
                    {
                        driverList = (DriverList)serializer.Deserialize( reader );
                    }

                    // Any failure is logged and rethrown, which stops the remaining files from
                    // loading.
                    AddDriverListToMasterList( driverList );
                }
                catch ( Exception e )
                {
                    DebugOutput.WriteLine("---> ModelFinder.LoadDriverList:  Error: " + e.Message, DebugOutput.ErrorsOnly);
                    throw e;
                }
            }
        }

        /// <summary>
        /// This method adds the given driverList object to the
        /// internal model list.
        /// </summary>
        /// <param name="driverList"></param>
        protected void AddDriverListToMasterList( DriverList driverList )
        {
            // Each file needs at least one Model, and each Model at least one Driver; otherwise
            // the array is null and the loop throws.
            DriverListModel[] models = driverList.Model;

            string inherits = null;

            foreach ( DriverListModel model in models )
            {
                // Store all potential model descendants.
                inherits = model.inherits;

                // A later file naming the same model replaces its parent.
                if ( inherits != null )
                    this._inheritedModels[model.name] = inherits;

                string[] drivers = model.Driver;

                foreach ( string driver in drivers ) 
                {
                    // BaseSet replaces an existing entry, so a driver listed under several models
                    // maps to the last one loaded, and folder order decides which.
                    this.BaseSet( driver, model );
                }
            }
        }

        /// <summary>
        /// Gets a model with its list of parents
        /// </summary>
        public NameValueCollection Parents 
        {
            get
            {
                // The live collection, not a copy; after ShutDown this returns null.
                return _inheritedModels;
            }
        }

        /// <summary>
        /// Clean up method
        /// </summary>
        public void ShutDown()
        {
            // Driver entries are not cleared, so the indexer keeps working after ShutDown.
            _dynXmlType = null;
            _basePath = null;
            _xmlFileName = null;

            if ( this._inheritedModels != null )
            {
                this._inheritedModels.Clear();
                this._inheritedModels = null;
            }
        }

	}
}
