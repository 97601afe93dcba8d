/*
 * Builds a command line for a conversion task and passes it to an external scan application. The
 * constructor stores the folder holding the saved fax pages. ConvertFaxImage picks the application
 * name from the device or from preferences and calls ConstructFileConvertCmdLine, which turns a
 * format table into output switches. Nothing runs when the page count is zero or less.
 */
using System.Text;
using System.Collections;
using HPTools = Com.HP.App.HPTools;
using Alerts = Com.HP.App.Alerts;
using Com.HP.App.AppConstants;
using Com.HP.App.HPToolkit.HPDevice;

namespace Com.HP.App.HPFaxUtilities
{
    public class FaxImageConvertor
    {
        protected string _fileReference;
        protected string _format;

        public FaxImageConvertor(string fileReference)
        {
            _fileReference = fileReference;
        }
        /// <summary>
        /// imgFormats maps a format key such as "jpg" to the value written after its OutType
        /// switch. The key enumerated first also sets the OutFile extension and the PDF check.
        /// </summary>
        protected string ConstructFileConvertCmdLine(string fileLocation, string filePrefix,
            Hashtable imgFormats, int numPages, bool useMfpDtf)
        {
            string outputFormat = string.Empty;

            StringBuilder outputTypes = new StringBuilder();
            int formatIndex = 1; 
            
            // Hashtable enumeration order is not insertion order, so which format comes first
            // depends on the table. If the table is empty, OutFile ends in a bare '.' and no
            // OutType switch is added.
            foreach(string format in imgFormats.Keys)
            {            
                //OutType Tif/OutType2 Pdf/OutType3 Jpg/OutX3 198            
                outputTypes.Append('/');
                // The first format gets "/OutType"; the later ones are numbered from 2, e.g.
                // "/OutType2".
                if (formatIndex == 1)
                {
                    outputTypes.Append("OutType");
                    outputFormat = format;
                }
                else
                {
                    outputTypes.Append("OutType");
                    outputTypes.Append(formatIndex);
                }

                outputTypes.Append(' ');
                outputTypes.Append(imgFormats[format]);
                outputTypes.Append(' ');
                
                // For jpg, a thumbnail width switch is added with the same index. If jpg is
                // second, the text is "/OutType2 <value> /OutX2 <width> ".
                if(string.Compare(format, "jpg", true)==0)
                { // add jpeg thumbnail dimensions
                    outputTypes.Append('/').Append("OutX");
                    if (formatIndex > 1)
                        outputTypes.Append(formatIndex);
                    outputTypes.Append(' ').Append(
                        IFaxConstants.FaxViewerThumbWidth).Append(' ');
                }
                
                formatIndex++;
            }

            // This only sizes the initial buffer capacity. StringBuilder grows past it, so an
            // estimate that is too small only costs a reallocation.
            int cmdLength = fileLocation.Length * 2 + filePrefix.Length * 2 +
              numPages.ToString().Length + outputTypes.Length + outputFormat.Length;
              
            StringBuilder buf;
            if (useMfpDtf)
            {
                buf = new StringBuilder(77 + cmdLength);
            }
            else
            {
                buf = new StringBuilder(66 + cmdLength);
            }


            buf.Append("/Task 8")
                .Append(" /InFile ")
                .Append('"').Append(filePrefix).Append('"')
                .Append(" /Dir ")
                .Append('"').Append(fileLocation).Append('"')
                .Append(" /NumInFiles ").Append(numPages)
                .Append(" /OutFile ")
                .Append('"').Append(filePrefix).Append('.').Append(outputFormat).Append('"')
                .Append(useMfpDtf ? " /MfpDtf 1" : string.Empty);

                // The compare ignores case, so a first key of "PDF" or "pdf" adds the /Type
                // switch.
                if (outputFormat.ToLower().Equals("pdf"))
                {
                    buf.Append(' ')
                        .Append('/')
                        .Append("Type")
                        .Append(' ')
                        .Append(IFaxConstants.FaxImageConvertTypePDF)
                        .Append(' ');
                }
 
              // The format switches always come last, after the file, directory and page-count
              // switches.
              buf.Append(' ').Append(outputTypes);
              HPTools.ValdeLor.DebugOutput.WriteLine("FaxImageConverter: convert command line = " + buf.ToString(), 4);

              return buf.ToString();
        }

        public void ConvertFaxImage(int numPages, Hashtable formats, 
            bool useMfpDtf, ClientDevice device)
        {
            if (numPages > 0)
            {
                string scanAppName;
                
                // A ScanAppName value set on the device takes precedence over the global
                // preference.
                if (device.Contains("ScanAppName"))
                {
                    scanAppName = (string)device["ScanAppName"];
                }
                else
                {
                    scanAppName = (string)HP.App.HPTools.Preferences.GetValue("ScanAppName");
                }

                string cmdLine =
                  ConstructFileConvertCmdLine(_fileReference,
                IFaxConstants.FaxPagePrefix, formats, numPages, useMfpDtf);
                HPTools.ValdeLor.DebugOutput.WriteLine("-> FaxImageConvertor: ConvertFaxImage, cmdLine = {0}", 3, cmdLine);
                Alerts.ScanToTools scanToTools = new Alerts.ScanToTools();
                scanToTools.NotifyScanAppTask(device, scanAppName, cmdLine);
            }
        }

    }
}
