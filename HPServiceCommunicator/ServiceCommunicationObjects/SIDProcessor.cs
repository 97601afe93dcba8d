/*
 * Resolves a fixed string SID to the account name Windows gives it on the local machine. The SID
 * is converted to native form, copied into a managed byte array and passed to LookupAccountSid. If
 * the first lookup fails because a buffer is too small, the buffers are grown to the reported
 * sizes and the lookup is retried once. The result is null on any other failure.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;

namespace ServiceCommunicationObjects
{
    public class SIDProcessor
    {
        /// <summary>
        /// SetLastError is set so that Marshal.GetLastWin32Error reports why a false return
        /// happened.
        /// </summary>
        [DllImport("advapi32.dll", CharSet = CharSet.Auto, SetLastError = true)]
        private static extern bool LookupAccountSid(
                        string lpSystemName,
                        [MarshalAs(UnmanagedType.LPArray)] byte[] Sid,
                        StringBuilder lpName,
                        ref uint cchName,
                        StringBuilder ReferencedDomainName,
                        ref uint cchReferencedDomainName,
                        out SID_NAME_USE peUse
                        );

        [DllImport("advapi32.dll", SetLastError = true)]
        private static extern bool ConvertStringSidToSid(string StringSid, out IntPtr ptrSid);

        [DllImport("advapi32.dll", CharSet = CharSet.Auto)]
        private static extern int GetLengthSid(IntPtr pSID);

        const int NO_ERROR = 0;
        /// <summary>
        /// This is the error code that triggers the one retry with larger buffers.
        /// </summary>
        const int ERROR_INSUFFICIENT_BUFFER = 122;

        /// <summary>
        /// SidTypeUser is fixed at 1 and the rest follow in order, so the values match the
        /// numbering of the native out parameter.
        /// </summary>
        private enum SID_NAME_USE
        {
            SidTypeUser = 1,
            SidTypeGroup,
            SidTypeDomain,
            SidTypeAlias,
            SidTypeWellKnownGroup,
            SidTypeDeletedAccount,
            SidTypeInvalid,
            SidTypeUnknown,
            SidTypeComputer
        }

        public static string NameOfWorldSid
        {

            get
            {
                StringBuilder Domain = new StringBuilder();
                // The counts start at each builder's default capacity, which is 16. The lookup
                // reads them as buffer sizes in characters and overwrites them with the sizes it
                // needs.
                UInt32 cchDomainSystem = (UInt32)Domain.Capacity;

                StringBuilder name = new StringBuilder();
                UInt32 cchName = (UInt32)name.Capacity;

                SID_NAME_USE SidType;
                IntPtr pSID;
                byte[] SIDBuffer = null;

                bool success = ConvertStringSidToSid("S-1-1-0", out pSID);
                int tNameOfWorldSidSize = GetLengthSid(pSID);


                // The SID is copied into a byte array sized by GetLengthSid so the native memory
                // can be released before the lookup.
                SIDBuffer = new byte[tNameOfWorldSidSize];
                Marshal.Copy(pSID, SIDBuffer, 0, tNameOfWorldSidSize);
                Marshal.FreeHGlobal(pSID);


                int Err = 0;

                if (!LookupAccountSid(null, SIDBuffer, name, ref cchName, Domain, ref cchDomainSystem, out SidType))
                {
                    Err = Marshal.GetLastWin32Error();
                    // Reallocate memory for the buffers.
                    if (Err == ERROR_INSUFFICIENT_BUFFER)
                    {
                        // Suppose cchName came back as 20 after the first call. The name buffer is
                        // then grown to at least 20 characters before the second call.
                        name.EnsureCapacity((int)cchName);
                        Domain.EnsureCapacity((int)cchDomainSystem);

                        // Lookup Acount again now with bigger buffers
                        Err = 0;
                        if (!LookupAccountSid(null, SIDBuffer, name, ref cchName, Domain, ref cchDomainSystem, out SidType))
                        {
                            Err = Marshal.GetLastWin32Error();
                        }

                    }
                }


                // Err is still 0 only if one of the lookups succeeded. Any other error, including
                // a failed retry, returns null.
                if (Err == 0)
                {
                    return name.ToString();
                }
                else
                {
                    return null;
                }
            }


        }

    }



}
