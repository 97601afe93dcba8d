/*
 * Holds the file name of an XML error list and the document title, list, entry, ID attribute and
 * two text tag names that go with it; all members are static, so the struct carries no instance
 * data.
 */
namespace Com.HP.App.AppConstants
{
    public struct IErrorConstants
    {
        public static readonly string ErrorListXMLFile          = "errorlist.xml";

        public static readonly string ErrorDocTitle             = "Errors";
        public static readonly string ErrorListTitle            = "ErrorList";
        public static readonly string ErrorEntry                = "ErrorEntry";
        public static readonly string ErrorIDAtribName          = "ErrorID";

        public static readonly string ErrorText1Tag             = "ErrorText1";
        public static readonly string ErrorText2Tag             = "ErrorText2";
    }
}
