/*
 * Reads and writes a PLSDM device's XML trees by name. A static table maps each tree name to the
 * device URI it lives at and to the XmlDataModel subclass it deserializes into. Reads fetch bytes
 * with the base class's GetTreeData or GetMultipleTrees and turn them into objects with
 * XmlSerializer. Writes send a body to the tree's URI with SetData. Overloads taking a Type find
 * the name by scanning the table, and those without a timeout pass -1, so every path ends in the
 * name-and-timeout forms.
 */
using System;
using System.Collections;
using System.IO;
using System.Xml.Serialization;

using Com.HP.App.HPToolkit.HPDevice;
using Com.HP.App.HPToolkit.HPXML.LEDMObjects.StaticTree;
using HPServiceCommunicator;

namespace Com.HP.App.HPToolkit.HPXML.LEDMObjects
{
    /// <summary>
    /// The XmlObjectManager of a PLSDM device: reads and sets the device's XML trees through the
    /// printer service, each tree at its own URI.
    /// </summary>
    public class PlsdmXmlObjectManager : XmlObjectManager
    {
        #region Tree table

        /// <summary>
        /// One row of the tree table: the device URI of a tree and the type its XML deserializes
        /// into.
        /// </summary>
        private class Tree
        {
            public readonly string Uri;
            public readonly Type Type;

            public Tree(string uri, Type type)
            {
                Uri = uri;
                Type = type;
            }
        }

        // tree name -> device URI and type
        private static readonly Hashtable _trees = new Hashtable();

        /// <summary>
        /// Runs once, before the class is first used. A tree missing here makes TreeNamed and
        /// NameOf throw ArgumentException, so each new tree needs a row.
        /// </summary>
        static PlsdmXmlObjectManager()
        {
            _trees["Phx"] = new Tree("/phx.xml", typeof(Phx));
            _trees["FaxPhoneBook"] = new Tree("/DevMgmt/FaxPhoneBook.xml", typeof(FaxPhoneBook));
            _trees["FaxTasks"] = new Tree("/DevMgmt/FaxTasks.xml", typeof(FaxTasks));
            _trees["FaxLog"] = new Tree("/DevMgmt/FaxLog.xml", typeof(FaxLog));
            _trees["FaxUploadList"] = new Tree("/DevMgmt/FaxUploadList.xml", typeof(FaxUploadList));
            _trees["FaxNotifications"] = new Tree("/DevMgmt/FaxNotifications.xml", typeof(FaxNotifications));
        }

        private static Tree TreeNamed(string treeName)
        {
            // Hashtable returns null for a missing key, so an unknown name reaches the check below
            // instead of failing in the cast.
            Tree tree = (Tree)_trees[treeName];
            if (tree == null)
            {
                throw new ArgumentException("Unknown device tree " + treeName);
            }
            return tree;
        }

        private static string NameOf(Type treeType)
        {
            // Matches the exact type only, so a subclass of a listed type throws. The scan is
            // linear over the six rows.
            foreach (DictionaryEntry entry in _trees)
            {
                if (((Tree)entry.Value).Type == treeType)
                {
                    return (string)entry.Key;
                }
            }
            throw new ArgumentException("Unknown device tree type " + treeType);
        }

        private static XmlDataModel Parse(byte[] treeData, Type treeType)
        {
            using (MemoryStream buffer = new MemoryStream(treeData))
            {
                // Deserialize reports malformed or mismatched XML as an InvalidOperationException,
                // which passes on to the caller.
                return (XmlDataModel)new XmlSerializer(treeType).Deserialize(buffer);
            }
        }

        #endregion

        #region Constructor

        public PlsdmXmlObjectManager(ClientDevice device, string devGuid, IHPLaserJetService hsc, bool deviceConnected, string pollingUrl)
            : base(device, devGuid, hsc, deviceConnected, pollingUrl)
        {
        }

        #endregion

        #region XmlObjectManager Members

        public override XmlDataModel GetTreeObject(string treeName, int timeOut)
        {
            Tree tree = TreeNamed(treeName);
            byte[] treeData = GetTreeData(tree.Uri, timeOut);
            // A failed read gives null rather than an exception, while an unknown name throws
            // before any request is made.
            return treeData == null ? null : Parse(treeData, tree.Type);
        }

        public override XmlDataModel GetTreeObject(string treeName)
        {
            // -1 is the same value as AppUtilities.DefaultTimeout, which leaves the base manager
            // its own timeout behaviour.
            return GetTreeObject(treeName, -1);
        }

        public override XmlDataModel GetTreeObject(Type treeType, int timeOut)
        {
            return GetTreeObject(NameOf(treeType), timeOut);
        }

        public override XmlDataModel GetTreeObject(Type treeType)
        {
            return GetTreeObject(NameOf(treeType), -1);
        }

        public override XmlDataModel GetNewSettableLedmObject(string treeName)
        {
            // Returns a fresh, empty tree for the caller to fill and set. This needs a public
            // parameterless constructor on every listed type, as XmlSerializer does too.
            return (XmlDataModel)Activator.CreateInstance(TreeNamed(treeName).Type);
        }

        public override XmlDataModel GetNewSettableLedmObject(Type treeType)
        {
            return GetNewSettableLedmObject(NameOf(treeType));
        }

        public override UiElementMapper GetUiElementMapper(string uiElementMapperName)
        {
            return GetUiElementMapperDataModel(uiElementMapperName, UiElementMapperClassDataModel.PLSDM, false);
        }

        public override UiElementMapper GetNewSettableUiElementMapper(string uiElementMapperName)
        {
            return GetUiElementMapperDataModel(uiElementMapperName, UiElementMapperClassDataModel.PLSDM, true);
        }

        public override byte[] SetLedmObject(string treeName, string body, SetType setMethod, int timeOut)
        {
            // Only the URI comes from the table, and the body is sent unchanged.
            return SetData(TreeNamed(treeName).Uri, body, setMethod, timeOut);
        }

        public override byte[] SetLedmObject(string treeName, string body, SetType setMethod)
        {
            return SetLedmObject(treeName, body, setMethod, -1);
        }

        public override byte[] SetLedmObject(XmlDataModel ledmObj, SetType setMethod, int timeOut)
        {
            // The object's runtime type selects the URI, and ExtractXmlData supplies the body.
            return SetLedmObject(NameOf(ledmObj.GetType()), ledmObj.ExtractXmlData(), setMethod, timeOut);
        }

        public override byte[] SetLedmObject(XmlDataModel ledmObj, SetType setMethod)
        {
            return SetLedmObject(ledmObj, setMethod, -1);
        }

        public override bool GetMultipleTreeObjects(ArrayList treeNames, out Hashtable treeObjects, out Hashtable treeResponses, int timeOut)
        {
            Hashtable requests = new Hashtable(treeNames.Count);
            foreach (string treeName in treeNames)
            {
                // Every name is resolved before anything is sent, so one unknown name throws and
                // no tree is requested.
                requests[treeName] = new DeviceRequest(TreeNamed(treeName).Uri, null, _password, timeOut);
            }

            // The out tables are assigned before the early return, so a caller that gets false
            // still receives two empty tables.
            treeObjects = new Hashtable();
            treeResponses = new Hashtable();
            Hashtable results = GetMultipleTrees(requests);
            // A null result means the whole batch failed, and no per-tree responses exist.
            if (results == null)
            {
                return false;
            }

            // each result is the tree's data, or the response code of its failed request
            foreach (DictionaryEntry result in results)
            {
                // Values that are not bytes are kept as the failed tree's response, keyed by the
                // same name.
                byte[] treeData = result.Value as byte[];
                if (treeData != null)
                {
                    treeObjects[result.Key] = Parse(treeData, TreeNamed((string)result.Key).Type);
                }
                else
                {
                    treeResponses[result.Key] = result.Value;
                }
            }
            return true;
        }

        public override bool GetMultipleTreeObjects(ArrayList treeNames, out Hashtable treeObjects, out Hashtable treeResponses)
        {
            return GetMultipleTreeObjects(treeNames, out treeObjects, out treeResponses, -1);
        }

        public override Hashtable GetMultipleTreeObjects(ArrayList treeNames, int timeOut)
        {
            Hashtable treeObjects, treeResponses;
            // On success, this overload drops the per-tree responses: a failed tree is simply
            // absent from the returned table.
            return GetMultipleTreeObjects(treeNames, out treeObjects, out treeResponses, timeOut) ? treeObjects : null;
        }

        public override Hashtable GetMultipleTreeObjects(ArrayList treeNames)
        {
            return GetMultipleTreeObjects(treeNames, -1);
        }

        public override void CleanUp()
        {
            // the manager holds no resources of its own: its trees are read on each call
        }

        #endregion
    }
}
