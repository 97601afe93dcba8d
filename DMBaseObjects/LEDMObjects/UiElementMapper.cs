/*
 * Gives UI mapper subclasses one shared XmlObjectManager, a set of enums for device UI values, and
 * helpers that work with key=value string maps. LoadStringMap reads such a map from an embedded
 * resource of a named assembly. The result can be passed to GetMappedString,
 * GetReverseMappedString or either GetMappedEnumerationList overload, which turn enum names into
 * display entries or back. GetEnumeration parses a name into an enum value. The only state is the
 * manager reference, set once by the constructor and read through ObjectManager.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.IO;
using System.Collections.Specialized;

namespace Com.HP.App.HPToolkit.HPXML.LEDMObjects
{
    public abstract class UiElementMapper
    {

        /// <summary>
        /// Written only by the constructor and exposed read-only through ObjectManager, so every
        /// call from a subclass sees the same manager.
        /// </summary>
        private XmlObjectManager _xmlObjManager;


        #region Enumeration Types

        /// <summary>
        /// Like most enums here, this one puts notSet at 0, so a default or uninitialised field of
        /// this type reads as notSet.
        /// </summary>
        public enum UiAccessOption
        {
            notSet = 0,
            readWrite = 1,
            readOnly = 2,
            writeOnly = 3,
            disabled = 4,
        }

        public enum UiAlertDetailsUserAction
        {
            notSet = 0,
            pressOK = 1,
            powerCycle = 2,
        }

        public enum UiConsumableLabelCodes
        {
            notSet = 0,
            black = 1,
            cyan = 2,
            magenta = 3,
            yellow = 4,
        }
	

        public enum UiConsumableStateAction
        {
            notSet = 0,
            none = 1,
            continueRegular = 2,
            continueInBlack = 3,
            stop = 4,
        }

        public enum UiConsumablesAuthorizationState
        {
            notSet = 0,
            defectiveMemory = 1,
            geniuneHPUnsupported = 2,
            misinstalled = 3,
            missing = 4,
            missingMemory = 5,
            used = 6,
            ok = 7,
            unknown = 8,
            unsupported = 9,
        }
	

        public enum UiConsumablesBrandOptions
        {
            notSet = 0,
            HP = 1,
            clone = 2,
            unknown = 3,
        }

        public enum UiConsumablesMeasuredQuantityState
        {
            notSet = 0,
            ok = 1,
            low = 2,
            veryLow = 3,
            outRegular = 4,
            outOverrideActive = 5,
        }
	

        /// <summary>
        /// No values are given, so they count up from light5 = 0 to dark5 = 10, with normal = 5.
        /// There is no notSet member, so a default value is light5.
        /// </summary>
        public enum UiContrast
        {
            light5,
            light4,
            light3,
            light2,
            light1,
            normal,
            dark1,
            dark2,
            dark3,
            dark4,
            dark5,
        }

        public enum UiDoorCoverLocation
        {
            notSet = 0,
            frontDoor = 1,
            cover = 2,
            rearDoor = 3,
            lowerRightDoor = 4,
            upperRightDoor = 5,
        }

        /// <summary>
        /// There is no notSet member, so a default value of this type is address1 (0).
        /// </summary>
        public enum UiEmailAddressIds
        {
            address1 = 0,
            address2 = 1,
        }
	

        /// <summary>
        /// Starts at paperOut = 0 with no notSet member, so a default value reads as paperOut.
        /// </summary>
        public enum UiEmailAlertList
        {
            paperOut = 0,
            cartridgeLow = 1,
            nonHpSupplyDetected = 2,
            unauthorizedSupply = 3,
            replaceCartridge = 4,
            imageDrumLow = 5,
            replaceImageDrum = 6,
            doorOpen = 7,
            paperJam = 8,
            mispick = 9,
            manualFeedMode = 10,
            insufficientMemory = 11,
            unexpectedPaperSize = 12,
        }
	
	
	/// <summary>
	/// Only Fusing is given a value; the rest follow implicitly as Transfer = 1, DuplexTranfer = 2,
	/// Toner = 3 and Discharge = 4.
	/// </summary>
	public enum UiExtendedPrintModeTypes
	{
		Fusing		= 0,
		Transfer	,
		DuplexTranfer,
		Toner		,
		Discharge	,
	}

        /// <summary>
        /// A default value of this type is BootpManualDefault (0).
        /// </summary>
        public enum UiHostNamePriority
        {
            BootpManualDefault = 0,
            Dhcpv4 = 1,
            Dhcpv6 = 2,
        }

        public enum UiIPConfigurationMethods
        {
            notSet = 0,
            MANUAL = 1,
            DHCP = 2,
            BOOTP = 3,
            AUTO = 4,
            NOTCONFIGURED = 5,
            DEFAULT = 6,
        }

        public enum UiInputBin
        {
            notSet = 0,
            adf = 1,
            flatbed = 2,
            tray1 = 3,
            tray2 = 4,
            tray3 = 5,
            manualFeed = 6,
            multiPurposeTray = 7,
        }

        public enum UiJamClearAccessLocation
        {
            notSet = 0,
            frontDoor = 1,
            cover = 2,
            rearDoor = 3,
            lowerRightDoor = 4,
            upperRightDoor = 5,
            tray1 = 6,
            tray2 = 7,
            tray3 = 8,
            tray1AndRearDoor = 9,
        }

        public enum UiJamLocation
        {
            notSet = 0,
            outputBin = 1,
            tray1 = 2,
            tray2 = 3,
            tray3 = 4,
            cartridgeArea = 5,
            printPaperPath = 6,
            unknownJamLocation = 7,
        }

        public enum UiMediaSize
        {
            notSet = 0,
            any = 1,
            custom = 2,
            na_letter_85x11in = 3,
            na_legal_85x14in = 4,
            na_executive_725x105in = 5,
            na_foolscap_85x13in = 6,
            na_ledger_11x17in = 7,
            na_tabloidextra_12x18in = 8,
            na_index4x6_4x6in = 9,
            na_index5x8_5x8in = 10,
            iso_a3_297x420mm = 11,
            iso_a4_210x297mm = 12,
            iso_a5_148x210mm = 13,
            iso_a6_105x148mm = 14,
            iso_ra3_305x430mm = 15,
            iso_sra3_320x450mm = 16,
            jis_b4_257x364mm = 17,
            jis_b5_182x257mm = 18,
            om_smallphoto_100x150mm = 19,
            prc_8k_270x390mm = 20,
            prc_16k_195x270mm = 21,
            prc_8k_260x368mm = 22,
            prc_16k_184x260mm = 23,
            prc_8k_273x394mm = 24,
            prc_16k_197x273mm = 25,
            jpn_hagaki_100x148mm = 26,
            jpn_oufuku_148x200mm = 27,
            na_number10_4125x95in = 28,
            na_monarch_3875x75in = 29,
            iso_b5_176x250mm = 30,
            iso_c5_162x229mm = 31,
            iso_dl_110x220mm = 32,
        }

        public enum UiMediaType
        {
            notSet = 0,
            plain = 1,
            HPLaserJet90gsm = 2,
            HPColorLaser105gsm = 3,
            HPMatte120gsm = 4,
            HPMatte160gsm = 5,
            HPMatteCover200gsm = 6,
            HPGlossy120gsm = 7,
            HPGlossy130gsm = 8,
            HPGlossy160gsm = 9,
            HPTrifoldBrochureGlossy = 10,
            HPGlossPhoto220gsm = 11,
            light = 12,
            midweight = 13,
            heavy = 14,
            extraHeavy = 15,
            cardstock = 16,
            heavyGlossy = 17,
            extraHeavyGloss = 18,
            cardGlossy = 19,
            transparencyColorLaser = 20,
            labels = 21,
            stationeryletterhead = 22,
            envelope = 23,
            heavyEnvelope = 24,
            stationerypreprinted = 25,
            stationeryprepunched = 26,
            color = 27,
            recycled = 28,
            bond = 29,
            rough = 30,
            heavyRough = 31,
            toughPaper = 32,
            filmOpaque = 33,
        }

        public enum UiPortConfiguration
        {
            notSet = 0,
            AUTO = 1,
            Item10TX_HALF = 2,
            Item10TX_FULL = 3,
            Item100TX_HALF = 4,
            Item100TX_FULL = 5,
            Item1000TX_FULL = 6,
            S100 = 7,
            S200 = 8,
            S400 = 9,
            S800 = 10,
            S1600 = 11,
        }

        #endregion
        

        

        #region Enumeration Types

        /// <summary>
        /// Numbers here differ from UiProductStatusAlertID for the same names; for example
        /// cartridgeLow is 4 here and 2 there. Converting between the two must therefore go by
        /// name, not by integer cast.
        /// </summary>
        public enum UiStatusCategory
        {
            notSet = 0,
            badDuplexerConnection = 1,
            calibrating = 2,
            cancelJob = 3,
            cartridgeLow = 4,
            cartridgeMissing = 5,
            cartridgeVeryLow = 6,
            closeDoorOrCover = 7,
            coolDownMode = 8,
            defectiveMemory = 9,
            hardError = 10,
            genericProductPrompt = 11,
            printerError = 12,
            incompatibleConsumable = 13,
            incorrectCartridge = 14,
            initializing = 15,
            inPowerSave = 16,
            insertOrCloseTray2 = 17,
            installFuser = 18,
            insufficientMemory = 19,
            jamInPrinter = 20,
            manualDuplex = 21,
            manuallyFeed = 22,
            missingMemory = 23,
            misprint = 24,
            mpaccoActive = 25,
            outputBinFull = 26,
            paperPrompt = 27,
            printerMispick = 28,
            printFailure = 29,
            processing = 30,
            ready = 31,
            rearShippingMaterialInPlace = 32,
            replaceCartridgeOut = 33,
            replacePickRoller = 34,
            rotatePaperInTray = 35,
            rotatingCarousel = 36,
            shuttingDown = 37,
            tonerSealInPlace = 38,
            trayEmptyOrOpen = 39,
            unexpectedSizeInTray = 40,
            unknown = 41,
            unsupportedCartridge = 42,
            upgradeFailed = 43,
            upgrading = 44,
            usedConsumable = 45,
            adfError = 46,
            faxError = 47,
            scannerError = 48,
            nUpCopy = 49,
            fitToPage = 50,
            copying = 51,
            scanButton = 52,
            scanLocked = 53,
            scanning = 54,
            selectDestination = 55,
            scanHostTimeout = 56,
            faxing = 57,
            faxMemoryFull = 58,
            dialing = 59,
            noDialTone = 60,
            noAnswer = 61,
            pendingRedial = 62,
            connecting = 63,
            sendingPage = 64,
            pageSent = 65,
            receivingFax = 66,
            blockingFax = 67,
            faxReceived = 68,
            cleaning = 69,
            readingPhotoMemoryCard = 70,
            insertPhotoMemoryCard = 71,
            notFoundPhotoMemoryCard = 72,
            rotateProof = 73,
            photoMemoryCardError = 74,
            unsupportedPhotoMemoryCard = 75,
            disabledPhotoMemoryCard = 76,
        }

        #endregion

        #region Enumeration Types

        /// <summary>
        /// Order also differs from UiStatusCategory: here rotatePaperInTray is 27 and
        /// replacePickRoller is 28, while UiStatusCategory has them as 35 and 34.
        /// </summary>
        [Serializable]
        public enum UiProductStatusAlertID
        {
            notSet = 0,
            badDuplexerConnection = 1,
            cartridgeLow = 2,
            cartridgeMissing = 3,
            cartridgeVeryLow = 4,
            closeDoorOrCover = 5,
            defectiveMemory = 6,
            hardError = 7,
            printerError = 8,
            incompatibleConsumable = 9,
            incorrectCartridge = 10,
            inPowerSave = 11,
            insertOrCloseTray2 = 12,
            installFuser = 13,
            insufficientMemory = 14,
            jamInPrinter = 15,
            manualDuplex = 16,
            manuallyFeed = 17,
            missingMemory = 18,
            misprint = 19,
            mpaccoActive = 20,
            outputBinFull = 21,
            paperPrompt = 22,
            printerMispick = 23,
            printFailure = 24,
            rearShippingMaterialInPlace = 25,
            replaceCartridgeOut = 26,
            rotatePaperInTray = 27,
            replacePickRoller = 28,
            tonerSealInPlace = 29,
            trayEmptyOrOpen = 30,
            unexpectedSizeInTray = 31,
            unknown = 32,
            unsupportedCartridge = 33,
            upgradeFailed = 34,
            usedConsumable = 35,
        }

        [Serializable]
        public enum UiAlertSeverity
        {
            notSet = 0,
            warning = 1,
            strictWarning = 2,
            error = 3,
        }

        [Serializable]
        public enum UiAlertDetailsCategory
        {
            notSet = 0,
            doorCoverLocation = 1,
            errorCode = 2,
            jamLocation = 3,
            jamClearAccessLocation = 4,
            inputBin = 5,
            mediaSize = 6,
            mediaType = 7,
            markerColor = 8,
            userAction = 9,
        }

        #endregion

        #region Constructors

        /// <summary>
        /// No null check is done here, so a null manager only shows up when code later dereferences
        /// ObjectManager.
        /// </summary>
        protected UiElementMapper(XmlObjectManager xmlObjManager)
        {
            _xmlObjManager = xmlObjManager;
        }

        #endregion Constructors

        #region Properties

        protected XmlObjectManager ObjectManager
        {
            get
            {
                return _xmlObjManager;
            }
        }

        #endregion Properties

        #region Methods

        /// <summary>
        /// Returns pairs in file order and keeps duplicate keys as separate entries. The boolean
        /// only tells this overload apart from the NameValueCollection one.
        /// </summary>
        protected List<KeyValuePair<string, string>> LoadStringMap(string assemblyName, string pathName, bool test)
        {
            // If Assembly.Load fails, the exception is thrown here, outside the try, and reaches
            // the caller. A missing resource gives a null stream, which makes the StreamReader
            // constructor throw inside the try.
            using (Stream strm = Assembly.Load(assemblyName).GetManifestResourceStream(pathName))
            {
                List<KeyValuePair<string, string>> stringMap = new List<KeyValuePair<string, string>>();
                StreamReader streamReader = null;
                try
                {
                    streamReader = new StreamReader(strm);
                    string textLine;
                    while ((textLine = streamReader.ReadLine()) != null)
                    {

                        // Only the ends of the line are trimmed. "key = value" therefore yields
                        // the key "key " and the value " value".
                        textLine = textLine.Trim();

                        // Ignore lines beginning with '#', blank lines and lines with no '='
                        if (!textLine.StartsWith("#"))
                        {
                            // Only the first two pieces are used. "a=b=c" maps "a" to "b" and
                            // drops "c", and "key=" maps "key" to an empty string.
                            string[] splitter = textLine.Split(new char[] { '=' });
                            // A blank line splits into one empty piece, and "=x" has an empty key,
                            // so both are skipped here.
                            if (!splitter[0].Equals("") && splitter.Length > 1)
                            {
                                stringMap.Add(new KeyValuePair<string, string>(splitter[0], splitter[1]));
                            }
                        }                    
                    }
                    return stringMap;
                }
                catch (Exception e)
                {
                    Console.WriteLine("Exception: " + e.Message);
                    return stringMap;
                }
                finally
                {
                    // The reader is closed here while the using block disposes the stream, so both
                    // are released on success and on error.
                    if (streamReader != null)
                    {
                        streamReader.Close();
                    }
                }
            }
            return null;
        }
	
	
	/// <summary>
	/// Parses lines by the same rules as the list overload. Keys in a default NameValueCollection
	/// compare case-insensitively, so "Key" and "key" land on the same entry.
	/// </summary>
	protected NameValueCollection LoadStringMap(string assemblyName, string pathName)
        {
            using (Stream strm = Assembly.Load(assemblyName).GetManifestResourceStream(pathName))
            {
                NameValueCollection stringMap = new NameValueCollection();
                StreamReader streamReader = null;
                try
                {
                    streamReader = new StreamReader(strm);
                    string textLine;
                    while ((textLine = streamReader.ReadLine()) != null)
                    {

                        textLine = textLine.Trim();

                        // Ignore lines beginning with '#', blank lines and lines with no '='
                        if (!textLine.StartsWith("#"))
                        {
                            string[] splitter = textLine.Split(new char[] { '=' });
                            if (!splitter[0].Equals("") && splitter.Length > 1)
                            {
                                // The indexer set replaces any earlier value, so with duplicate
                                // keys the last line in the resource wins.
                                stringMap[splitter[0]] = splitter[1];
                            }
                        }                    
                    }
                    return stringMap;
                }
                catch (Exception e)
                {
                    Console.WriteLine("Exception: " + e.Message);
                    return stringMap;
                }
                finally
                {
                    if (streamReader != null)
                    {
                        streamReader.Close();
                    }
                }
            }
            return null;
        }
	
	
	/// <summary>
        /// Returns the mapped string value corresponding to an enumeration type string value
	/// </summary>
	protected string GetMappedString(string inputString, NameValueCollection stringMap)
	{
		// Null input returns null. A key that is not in the map returns a message string instead
		// of null. For example, "foo" gives "String foo not available in String Map", so callers
		// cannot detect a miss by testing for null.
		string returnString = null;
		if (inputString != null)
		{
			if(stringMap[inputString] != null)
			{
				returnString = stringMap[inputString];
			}
			else
			{
				returnString = "String " + inputString + " not available in String Map";
			}
		}
		return returnString;
	}

        /// <summary>
        /// Finds the key for a given value by scanning entries in insertion order. The first key
        /// whose value is an exact, case-sensitive match is returned. With paperOut=Paper Out in
        /// the map, "Paper Out" returns "paperOut". No match or null input returns null.
        /// </summary>
        protected string GetReverseMappedString(string inputString, NameValueCollection stringMap)
        {
            string returnString = null;
            if (inputString != null)
            {
                for (int counter = 0; counter < stringMap.Count; counter++)
                {
                    string keyVal = stringMap.GetKey(counter);
                    // Values loaded by LoadStringMap are never null, so calling Equals on them is
                    // fine for maps built that way.
                    if (stringMap[keyVal].Equals(inputString))
                    {
                        returnString = keyVal;
                        break;
                    }
                }
            }
            return returnString;
        }

	/// <summary>
	/// Returns the C# enumeration type that matches the input string value 
	/// </summary>
	protected object GetEnumeration(string enumValue, Type enumType)
	{
		// Enum.Parse is case-sensitive here and throws ArgumentException when the name is unknown.
		// It also accepts numeric text, so "3" parses even if no member has value 3. The caller
		// has to cast the returned object.
		return Enum.Parse(enumType, enumValue);
	}
	
	/// <summary>
        /// Returns a List of mapped EnumerationListItem objects
	/// </summary>
	protected List<EnumerationListItem> GetMappedEnumerationList(Array inputList, List<KeyValuePair<string,string>> stringMap, bool localize)
	{
		// A null or empty input array returns null, not an empty list, so callers must check for
		// null.
		List<EnumerationListItem> returnList = null;
		if (inputList != null && inputList.Length > 0)
		{
			returnList = new List<EnumerationListItem>();			
				
			// The foreach casts each element to string. An array of enum values throws
			// InvalidCastException here, so callers must pass names as strings.
			foreach (string listEntry in inputList)
			{
				bool foundEntry = false;
				// The whole map is scanned for every entry, and each matching pair adds an item. A
				// key that appears twice in the resource therefore yields two items for one input
				// entry.
				stringMap.ForEach(delegate(KeyValuePair<string, string> keyVal)
				{
					if (keyVal.Key.Equals(listEntry))
					{
						EnumerationListItem newEntry = new EnumerationListItem(keyVal.Value, listEntry, localize);
						
						returnList.Add(newEntry);
						foundEntry = true;
					}
				});
				// Entries with no match still produce an item, whose display text is the "Entry X
				// not available in String Map" message and whose second argument is the original
				// name.
				if (!foundEntry)
				{
					string newEntry = "Entry " + listEntry + " not available in String Map";
					EnumerationListItem item = new EnumerationListItem(newEntry, listEntry,localize);
					returnList.Add(item);
				}
			}
		}
		return returnList;
	}	
	
	/// <summary>
        /// Returns a List of mapped EnumerationListItem objects
	/// </summary>
	protected ArrayList GetMappedEnumerationList(Array inputList, NameValueCollection stringMap, bool localize)
	{
		// As with the list overload, null or empty input returns null rather than an empty
		// ArrayList.
		ArrayList returnList = null;
		if (inputList != null && inputList.Length > 0)
		{
			returnList = new ArrayList();			
				
			foreach (Object enumObj in inputList)
			{
				// Elements are turned into text with ToString, so an array from Enum.GetValues
				// works and each enum value is looked up by its member name.
				string listEntry = enumObj.ToString();
				// One indexer lookup per entry, so each input produces exactly one item. Key
				// matching is case-insensitive under the default NameValueCollection comparer.
				if(stringMap[listEntry] != null)
				{
					EnumerationListItem newEntry = new EnumerationListItem(stringMap[listEntry], listEntry, localize);
					returnList.Add(newEntry);
				}
				else
				{
					returnList.Add(new EnumerationListItem("Entry " + listEntry + " not available in String Map", listEntry, localize));
				}
			}
		}
		return returnList;
	}
	
	/// <summary>
	/// Builds items without any string map: the enum name is used as both values of each
	/// EnumerationListItem, and localisation is always off. Null or empty input returns null.
	/// </summary>
	protected static ArrayList GetRawEnumerationList(Array inputList)
	{
		ArrayList returnList = null;
		if (inputList != null && inputList.Length > 0)
		{
			returnList = new ArrayList();			
				
			foreach (Object enumObj in inputList)
			{
				string listEntry = enumObj.ToString();
				EnumerationListItem newEntry = new EnumerationListItem(listEntry, listEntry, false);
				returnList.Add(newEntry);
			}
		}
		return returnList;
	}
	
	#endregion Methods
    }
}
