/*
 * Holds fixed strings for building a localized privacy page and for assembling hub links; nothing
 * here combines them, so callers do the joining. The privacy group names the template and
 * generated files and the images, then lists identifier strings, URL bases, region codes and
 * country/language path pieces. The hub group holds URL punctuation, a host, path segments and
 * query parameter names and values. Every member is static readonly on a struct, so members are
 * read through the type name and no instance is ever needed.
 */
using System;

namespace Com.HP.App.AppConstants
{
    /// <summary>
    /// Only static members are declared, so an instance of this struct carries no data. Because the
    /// fields are readonly rather than const, their values are read at run time instead of being
    /// copied into each caller's compiled code.
    /// </summary>
    public struct IPrivacyPageConstants
    {
        #region Privacy page constants
        /// <summary>
        /// The template file name and the generated page's file name differ, so writing the output
        /// does not overwrite the template.
        /// </summary>
        public static readonly String Priv_Pg_TemplateName="privacypage_template.htm";
        public static readonly String Priv_Pg_HTMLFileName="privacypage.htm";

        public static readonly String Priv_Pg_LogoImg="HP_Stretch_Left_DkBlue_647m_58.jpg";
        public static readonly String Priv_Pg_ButtonImg="button_00.jpg";

        /// <summary>
        /// Short identifier strings for the page's text items, from the page title through the send
        /// and don't-send buttons.
        /// </summary>
        public static readonly String Priv_Pg_DevName="DevName";
        public static readonly String Priv_Str_PageTitle="PageTitle";
        public static readonly String Priv_Str_BannerTitle="BannerTitle";
        public static readonly String Priv_Str_QuestionTitle="QuestionTitle";
        public static readonly String Priv_Str_Question00="Question00";
        public static readonly String Priv_Str_Descr00="Descr00";
        public static readonly String Priv_Str_YesAns="YesAns";
        public static readonly String Priv_Str_ChoiceOr="ChoiceOr";
        public static readonly String Priv_Str_NoAns="NoAns";
        public static readonly String Priv_Str_PrivDescr00="PrivDescr00";
        public static readonly String Priv_Str_LearnMore="LearnMore";
        public static readonly String Priv_Str_SharedInfo="SharedInfo";
        public static readonly String Priv_Str_PrivStmt="PrivStmt";
        public static readonly String Priv_Str_UseTerms="UseTerms";
        public static readonly String Priv_Str_SendBtn="Send_Btn";
        public static readonly String Priv_Str_DontSendBtn="Dont_Send_Btn";

        /// <summary>
        /// Each URL identifier is the matching text identifier plus "_URL": YesAns becomes
        /// YesAns_URL and LearnMore becomes LearnMore_URL, and all six follow this pattern.
        /// </summary>
        public static readonly String Priv_URL_YesAns="YesAns_URL";
        public static readonly String Priv_URL_NoAns="NoAns_URL";
        public static readonly String Priv_URL_LearnMore="LearnMore_URL";
        public static readonly String Priv_URL_SharedInfo="SharedInfo_URL";
        public static readonly String Priv_URL_PrivStmt="PrivStmt_URL";
        public static readonly String Priv_URL_UseTerms="UseTerms_URL";

        /// <summary>
        /// HPURLBase ends with a slash, so a relative path can be appended directly.
        /// </summary>
        public static readonly String HPURLBase = "https://www.printvendor.example/";
        public static readonly String SureSupplyYesURLBase = "https://www.printvendor.example/post-embed/ordersupplies"; 
        /// <summary>
        /// The No and LearnMore bases end in an open query string ("?prn"), so any text appended to
        /// them becomes part of the query rather than the path.
        /// </summary>
        public static readonly String SureSupplyNoURLBase = "https://www.printvendor.example/buy/suresupply/?prn";
        public static readonly String SureSupplySharedInfoURLBase = "http://www.printvendor.example/learn/suresupply/privacy/";
        public static readonly String SureSupplyLearnMoreURLBase = "http://www.printvendor.example/learn/suresupply/?prn";

        /// <summary>
        /// The privacy and terms bases are identical and end with a slash, and every country
        /// substring ends with a slash without starting with one. Plain concatenation therefore
        /// gives single slashes: base + CountrySubstrFR + PrivacyURLSuffex ends with
        /// country/fr/fr/privacy.html.
        /// </summary>
        public static readonly String PrivacyURLBase="http://welcome.printvendor.example/country/";
        public static readonly String PrivacyURLSuffex="privacy.html";
        public static readonly String TermsURLBase="http://welcome.printvendor.example/country/";
        public static readonly String TermsURLSuffex="termsofuse.html";

        public static readonly String RegionStrNA="na";
        public static readonly String RegionStrLA="la";
        public static readonly String RegionStrEMEA="emea";
        public static readonly String RegionStrAP="ap";
        /// <summary>
        /// Static field initializers run in textual order, so RegionStrNA must stay declared above
        /// this line. If it were moved below, this field would be initialized to null.
        /// </summary>
        public static readonly String RegionStrDefault=RegionStrNA;

        /// <summary>
        /// Each value is a country/language pair followed by a slash. Values need not be unique:
        /// many entries reuse "us/en/", the same value as the default, and PR shares NS's value.
        /// </summary>
        public static readonly String CountrySubstrDefault="us/en/";
        public static readonly String CountrySubstrCA="ca/en/";
        public static readonly String CountrySubstrUS="us/en/";
        public static readonly String CountrySubstrAR="ar/es/";
        public static readonly String CountrySubstrBO="bo/es/";
        public static readonly String CountrySubstrBR="br/pt/";
        public static readonly String CountrySubstrCB="lamerica_nsc_carib/en/";
        public static readonly String CountrySubstrNS="lamerica_nsc_cnt_amer/es/";
        public static readonly String CountrySubstrCL="cl/es/";
        public static readonly String CountrySubstrCO="co/es/";
        public static readonly String CountrySubstrEC="ec/es/";
        public static readonly String CountrySubstrMX="mx/es/";
        public static readonly String CountrySubstrPY="py/es/";
        public static readonly String CountrySubstrPE="pe/es/";
        public static readonly String CountrySubstrPR="lamerica_nsc_cnt_amer/es/";
        public static readonly String CountrySubstrUY="uy/es/";
        public static readonly String CountrySubstrVE="ve/es/";
        public static readonly String CountrySubstrAA="emea_africa/en/";
        public static readonly String CountrySubstrAT="at/de/";
        public static readonly String CountrySubstrBE="be/fr/";
        public static readonly String CountrySubstrBG="us/en/";
        public static readonly String CountrySubstrHR="us/en/";
        public static readonly String CountrySubstrCZ="cz/cs/";
        public static readonly String CountrySubstrDK="dk/da/";
        public static readonly String CountrySubstrEE="us/en/";
        public static readonly String CountrySubstrFI="fi/fi/";
        public static readonly String CountrySubstrFR="fr/fr/";
        public static readonly String CountrySubstrDE="de/de/";
        public static readonly String CountrySubstrGR="us/en/";
        public static readonly String CountrySubstrHU="hu/hu/";
        public static readonly String CountrySubstrIE="ie/en/";
        public static readonly String CountrySubstrIL="us/en/";
        public static readonly String CountrySubstrIT="it/it/";
        public static readonly String CountrySubstrLV="us/en/";
        public static readonly String CountrySubstrLT="us/en/";
        public static readonly String CountrySubstrME="emea_middle_east/en/";
        public static readonly String CountrySubstrNL="nl/nl/";
        public static readonly String CountrySubstrNO="no/no/";
        public static readonly String CountrySubstrPL="pl/pl/";
        public static readonly String CountrySubstrPT="pt/pt/";
        public static readonly String CountrySubstrRO="us/en/";
        public static readonly String CountrySubstrRU="ru/ru/";
        public static readonly String CountrySubstrSA="us/en/";
        public static readonly String CountrySubstrSK="us/en/";
        public static readonly String CountrySubstrSI="us/en/";
        public static readonly String CountrySubstrZA="za/en/";
        public static readonly String CountrySubstrES="es/es/";
        public static readonly String CountrySubstrSE="se/sv/";
        public static readonly String CountrySubstrCH="ch/de/";
        public static readonly String CountrySubstrTR="tr/tr/";
        public static readonly String CountrySubstrUA="ua/uk/";
        public static readonly String CountrySubstrUK="uk/en/";
        /// <summary>
        /// The UZ entry holds the same value as the UA entry.
        /// </summary>
        public static readonly String CountrySubstrUZ="ua/uk/";
        public static readonly String CountrySubstrAU="au/en/";
        public static readonly String CountrySubstrCN="cn/zh/";
        public static readonly String CountrySubstrHK="hk/zh/";
        public static readonly String CountrySubstrIN="in/en/";
        public static readonly String CountrySubstrID="id/en/";
        public static readonly String CountrySubstrJP="jp/ja/";
        public static readonly String CountrySubstrKR="kr/ko/";
        public static readonly String CountrySubstrMY="my/en/";
        public static readonly String CountrySubstrNZ="nz/en/";
        public static readonly String CountrySubstrPH="ph/en/";
        public static readonly String CountrySubstrSG="sg/en/";
        public static readonly String CountrySubstrSS="id/en/";
        public static readonly String CountrySubstrTW="tw/zh/";
        public static readonly String CountrySubstrTH="th/en/";
        public static readonly String CountrySubstrVN="vn/en/";

        /// <summary>
        /// Unlike HPURLBase, HPDotComURL has no trailing slash, so a path appended to it needs its
        /// own leading slash.
        /// </summary>
        public static readonly String InstSupportYesURLBase = "https://www.printvendor.example/post-embed/myprinter";
        public static readonly String HPDotComURL="http://www.printvendor.example";

        /// <summary>
        /// The value is an HTML comment, so if it is left in a page it renders nothing visible.
        /// </summary>
        public static readonly String FormDataMarker="<!-----------------put XML here------------>";

        #endregion
    }

    /// <summary>
    /// Holds URL punctuation pieces plus the host, path segments and query parameter names and
    /// values for a hub link.
    /// </summary>
    public struct IHubLinkConstants
    {
        /// <summary>
        /// URLPrefex already contains "://", so the host string follows it with no separator in
        /// between.
        /// </summary>
        public static readonly String URLPrefex = "http://";
        public static readonly String URLQuestion = "?";
        public static readonly String URLAmpersand = "&";
        public static readonly String URLForslash = "/";
        public static readonly String URLEquals = "=";

        public static readonly String HUB_Latest_Version = "2.1.1";
        /// <summary>
        /// The host has no scheme or slashes, and context and application are bare segments. A link
        /// built in order is URLPrefex + host + URLForslash + context + URLForslash + application +
        /// URLQuestion, followed by name URLEquals value pairs joined with URLAmpersand.
        /// </summary>
        public static readonly String HUB20_licensePlate = "h20180.www2.printvendor.example";
        public static readonly String HUB20_context = "apps";   
        public static readonly String HUB20_application = "Nav";
        /// <summary>
        /// Parameter names share the "h_" prefix; only the page type and the client have fixed
        /// values here, so country, language, product and query values must come from the caller.
        /// </summary>
        public static readonly String HUB20_pageTypeParam = "h_pagetype";
        public static readonly String HUB20_pageTypeValue = "s-001";
        public static readonly String HUB20_countryParam = "h_cc";
        public static readonly String HUB20_languageParam = "h_lang";
        public static readonly String HUB20_productParam = "h_product";
        public static readonly String HUB20_clientParam = "h_client";
        public static readonly String HUB20_queryParam = "h_query";
        public static readonly String HUB20_clientValue = "S-S-E001-1";

    }
}
