/*
 * Wraps one deserialized XML tree. Subclasses turn raw device bytes into a typed object with
 * DeserializeXmlIntoObject, keep it in XmlTreeObject, and turn it back into an XML string with
 * SerializeObjectIntoXml. Both helpers flatten the whole inner-exception chain into one message,
 * log it, and rethrow it as a plain Exception, so callers see only that wrapper and not the
 * original exception type.
 */
using System;
using System.IO;
using System.Xml.Serialization;
using System.Text;

using Com.HP.App.HPTools.ValdeLor;

namespace Com.HP.App.HPToolkit.HPXML.LEDMObjects
{
    public abstract class XmlDataModel
    {
        public abstract string ExtractXmlData();

        /// <summary>
        /// A new serializer is built for the requested type on each call, and the whole byte array
        /// is read. The stream is closed in finally whether deserialization succeeds or throws. For
        /// an exception with message M1 whose inner exception has message M2, the rethrown text
        /// ends with "M1\r\nM2".
        /// </summary>
        protected object DeserializeXmlIntoObject(byte[] treeData, Type type)
        {
            MemoryStream buffer = new MemoryStream(treeData);
            try
            {
                XmlSerializer dmSerializer = new XmlSerializer(type);
                return dmSerializer.Deserialize(buffer);
            }
            catch (Exception e)
            {
                StringBuilder message = new StringBuilder();
                message.Append(e.Message);
                while (e.InnerException != null)
                {
                    message.Append("\r\n").Append(e.InnerException.Message);
                    e = GetInnerException(e);
                    if (e == null)
                        break;
                }
                DebugOutput.WriteLine("XmlDataModel.DeserializeXmlIntoObject() exception: {0}", 3, message.ToString());
                throw new Exception("Error while deserializing object: " + message.ToString());
            }
            finally
            {
                buffer.Close();
            }
        }

        /// <summary>
        /// Returns null when no tree object has been stored, without creating a serializer.
        /// Otherwise the serializer is chosen from the stored object's runtime type, so a subclass
        /// instance is written with its own members.
        /// </summary>
        protected string SerializeObjectIntoXml()
        {
            if (_xmlTreeObject != null)
            {
                MemoryStream buffer = new MemoryStream();
                try
                {
                    XmlSerializer treeSerializer = new XmlSerializer(_xmlTreeObject.GetType());
                    treeSerializer.Serialize(buffer, _xmlTreeObject);

                    // Rewind buffer
                    buffer.Position = 0;
                    // MemoryStream.Read may return fewer bytes than requested. The loop keeps
                    // reading from the current offset until the full length, taken from the buffer
                    // after writing, is filled, and only then decodes it as UTF-8.
                    int totalLength = (int)buffer.Length;
                    byte[] bytes = new byte[totalLength];
                    int bytesRead = buffer.Read(bytes, 0, totalLength);
                    while (bytesRead < totalLength)
                    {
                        bytesRead += buffer.Read(bytes, bytesRead, totalLength - bytesRead);
                    }
                    return Encoding.UTF8.GetString(bytes);

                }
                catch (Exception e)
                {
                    StringBuilder message = new StringBuilder();
                    message.Append(e.Message);
                    while (e.InnerException != null)
                    {
                        message.Append("\r\n").Append(e.InnerException.Message);
                        e = GetInnerException(e);
                        if (e == null)
                            break;
                    }
                    DebugOutput.WriteLine("XmlDataModel.SerializeObjectIntoXml() exception: {0}", 3, message.ToString());
                    throw new Exception("Error while serializing object: " + message.ToString());
                }
                finally
                {
                    buffer.Close();
                }
            }
            return null;
        }
        protected object XmlTreeObject
        {
            get { return _xmlTreeObject; }
            set { _xmlTreeObject = value; }
        }

        private Exception GetInnerException(Exception e)
        {
            return e.InnerException;
        }

        private object _xmlTreeObject;
    }
}
