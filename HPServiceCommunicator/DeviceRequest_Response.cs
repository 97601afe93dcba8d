using System;

namespace HPServiceCommunicator
{
    /// <summary>
    /// Carries one device reply: the raw status text, its parsed enum value, the body bytes and an
    /// optional location. As a MarshalByRefObject, remoting clients reach it through a proxy rather
    /// than a copy.
    /// </summary>
    public class DeviceResponse : System.MarshalByRefObject
    {
        /// <summary>
        /// Enumeration containing all known HTTP Response Codes 
        /// We leave it to the client to process their own responses.
        /// </summary>
        public enum ResponseCodeEnum
        {
            /// <summary>
            /// Continue 100
            /// </summary>
            Continue100 = 100,

            /// <summary>
            /// SwitchingProtocols 101
            /// </summary>
            SwitchingProtocols101 = 101,

            /// <summary>
            /// OK 200
            /// </summary>
            OK200 = 200,

            /// <summary>
            /// Created 201
            /// </summary>
            Created201 = 201,

            /// <summary>
            /// Accepted 202
            /// </summary>
            Accepted202 = 202,

            /// <summary>
            /// NonAuthoritativeInformation 203
            /// </summary>
            NonAuthoritativeInformation203 = 203,

            /// <summary>
            /// NoContent 204
            /// </summary>
            NoContent204 = 204,

            /// <summary>
            /// ResetContent 205
            /// </summary>
            ResetContent205 = 205,

            /// <summary>
            /// PartialContent 206
            /// </summary>
            PartialContent206 = 206,

            /// <summary>
            /// MultipleChoices 300
            /// </summary>
            MultipleChoices300 = 300,

            /// <summary>
            /// MovedPermanently 301
            /// </summary>
            MovedPermanently301 = 301,

            /// <summary>
            /// Found 302
            /// </summary>
            Found302 = 302,

            /// <summary>
            /// NotModified 304
            /// </summary>
            NotModified304 = 304,

            /// <summary>
            /// UseProxy 305
            /// </summary>
            UseProxy305 = 305,

            /// <summary>
            /// UnUsed 306
            /// </summary>
            UnUsed306 = 306,

            /// <summary>
            /// TemporaryRedirect 307
            /// </summary>
            TemporaryRedirect307 = 307,

            /// <summary>
            /// BadRequest 400
            /// </summary>
            BadRequest400 = 400,

            /// <summary>
            /// Unauthorized 401
            /// </summary>
            Unauthorized401 = 401,

            /// <summary>
            /// PaymentRequired 402
            /// </summary>
            PaymentRequired402 = 402,

            /// <summary>
            /// Forbidden 403
            /// </summary>
            Forbidden403 = 403,

            /// <summary>
            /// NotFound 404
            /// </summary>
            NotFound404 = 404,

            /// <summary>
            /// MethodNotAllowed 405
            /// </summary>
            MethodNotAllowed405 = 405,

            /// <summary>
            /// NotAcceptable 406
            /// </summary>
            NotAcceptable406 = 406,

            /// <summary>
            /// ProxyAuthenticationRequired 407
            /// </summary>
            ProxyAuthenticationRequired407 = 407,

            /// <summary>
            /// RequestTimeout 408
            /// </summary>
            RequestTimeout408 = 408,

            /// <summary>
            /// Conflict 409
            /// </summary>
            Conflict409 = 409,

            /// <summary>
            /// Gone 410
            /// </summary>
            Gone410 = 410,

            /// <summary>
            /// LengthRequired 411
            /// </summary>
            LengthRequired411 = 411,

            /// <summary>
            /// PreconditionFailed 412
            /// </summary>
            PreconditionFailed412 = 412,

            /// <summary>
            /// RequestEntityTooLarge 413
            /// </summary>
            RequestEntityTooLarge413 = 413,

            /// <summary>
            /// UnsupportedMediaType 415
            /// </summary>
            UnsupportedMediaType415 = 415,

            /// <summary>
            /// RequestedRangeNotSatisfiable 416
            /// </summary>
            RequestedRangeNotSatisfiable416 = 416,

            /// <summary>
            /// ExpectationFailed 417
            /// </summary>
            ExpectationFailed417 = 417,

            /// <summary>
            /// InternalServerError 500
            /// </summary>
            InternalServerError500 = 500,

            /// <summary>
            /// NotImplemented 501
            /// </summary>
            NotImplemented501 = 501,

            /// <summary>
            /// BadGateway 502
            /// </summary>
            BadGateway502 = 502,

            /// <summary>
            /// ServiceUnavailable 503
            /// </summary>
            // ReSharper disable once InconsistentNaming
            ServiceUnavailable503 = 503,

            /// <summary>
            /// GatewayTimeout 504
            /// </summary>
            GatewayTimeout504 = 504,
            // ReSharper disable once InconsistentNaming

            /// <summary>
            /// HTTPVersionNotSupported 505
            /// </summary>
            HTTPVersionNotSupported505 = 505,

            /// <summary>
            /// Lies outside the three-digit HTTP range, so it cannot be confused with a status a
            /// device sends. Enum.Parse maps the string "904" to it.
            /// </summary>
            DeviceDisconnected = 904,

            /// <summary>
            /// Negative, so it cannot clash with any status number. SetResponseCode assigns it only
            /// when parsing throws, as for null, empty or text that is neither a number nor a
            /// member name.
            /// </summary>
            Unknown = -999
        }


        private byte[] _responseBuffer;
        private ResponseCodeEnum _responseCode;
        private string _rawResponseCode;
        private string _location;

        /// <summary>
        /// Contstuctor for the DeviceResponse Object, that creats an object
        /// conatina all the necessary information for an http device response
        /// </summary>
        /// <param name="responseBuffer">Buffer containing HTTP response data</param>
        /// <param name="rawResponseCode">The raw HTTP response code</param>
        public DeviceResponse(byte[] responseBuffer, string rawResponseCode)
        {
            // The raw code is kept even when it cannot be parsed, so callers can still read it
            // through RawResponseCode.
            SetResponseBuffer(responseBuffer);
            SetResponseCode(rawResponseCode);
        }

        /// <summary>
        /// Same as the two-argument constructor but also keeps a location string. The shorter
        /// constructor leaves Location null.
        /// </summary>
        public DeviceResponse(byte[] responseBuffer, string rawResponseCode, string location)
        {
            SetResponseBuffer(responseBuffer);
            SetResponseCode(rawResponseCode);
            SetLocation(location);
        }

        /// <summary>
        /// Returns the array given to the constructor, not a copy, so later writes to that array by
        /// its creator show through here.
        /// </summary>
        public byte[] ResponseBuffer
        {
            get { return _responseBuffer; }
        }

        public string Location
        {
            get { return _location; }
        }

        public ResponseCodeEnum ResponseCode
        {
            get { return _responseCode; }
        }

        public string RawResponseCode
        {
            get { return _rawResponseCode; }
        }

        private void SetResponseBuffer(byte[] responseBuffer)
        {
            _responseBuffer = responseBuffer;
        }

        private void SetLocation(string location)
        {
            _location = location;
        }

        private void SetResponseCode(string response)
        {
            // Stored before parsing so the original text survives when the enum falls back to
            // Unknown.
            _rawResponseCode = response;
            try
            {
                // Enum.Parse accepts a member name such as "OK200" (case-sensitive) or a number. A
                // number with no member, for example "418", still parses and yields
                // (ResponseCodeEnum)418 rather than Unknown, so a switch over the named members
                // can meet values it has no case for.
                _responseCode = (ResponseCodeEnum)Enum.Parse(typeof(ResponseCodeEnum), response);
            }
            catch (Exception e)
            {
                // Parse failures are only written to the console and never rethrown, so
                // construction always succeeds.
                Console.WriteLine("DeviceResponse.SetResponseCode(): Could not parse response code {0}: {1}", response, e.Message);
                _responseCode = ResponseCodeEnum.Unknown;
            }
        }

        /// <summary>
        /// this needs to be here for the lease timer not to expire when using
        /// the .net remoting system
        /// </summary>
        [System.Security.Permissions.SecurityPermissionAttribute(System.Security.Permissions.SecurityAction.LinkDemand, Flags = System.Security.Permissions.SecurityPermissionFlag.Infrastructure)]
        public override Object InitializeLifetimeService()
        {
            return base.InitializeLifetimeService();
        }
    }
    //the object being returned to client with the response for notify of success or failure of reguest that the client makes
    //and the response, or "yes" for a put, post or delete
    //we have to wrap it up like this so we can encapulsate the object and serialize over thr remote connection
    /// <summary>
    /// Object passed to the service to determine how it will respond to the clients request
    /// </summary>
    public class DeviceRequest : System.MarshalByRefObject
    {
        //instence variables to hold the values passed to the constructor
        //we use these as a meens of wraping up the requestURI and the body
        //that the body needs for a post or a put
        private string _requestUri;
        private string _body;
        private string _password;
        private int _timeOut;


        /// <summary>
        /// Contructor for the Device Request
        /// </summary>
        /// <param name="requestUri">This is what tells our service what device we are sending our 
        /// request to (typically in the form of http://ipaddress/request </param>
        /// <param name="body">This is the body of the request, used only for put and post requests, it will be null for a get request</param>
        /// <param name="password">Pass word for this device.  If it is already known by the service,
        /// pass null for the password and encrptyed password will be used.  We will leave it to the client to 
        /// determine when to use passwords on certain devices</param>
        public DeviceRequest(string requestUri, string body, string password)
        {
            // Null body and null password are kept as given. Per the parameter notes, a null
            // password lets the service use the password it already holds.
            _requestUri = requestUri;
            _body = body;
            _password = password;
            // -1 marks that no timeout was supplied. The four-argument constructor stores its
            // value as passed, zero or negative included.
            _timeOut = -1;
        }

        /// <summary>
        /// Contructor for the Device Request
        /// </summary>
        /// <param name="requestUri">This is what tells our service what device we are sending our 
        /// request to (typically in the form of http://ipaddress/request </param>
        /// <param name="body">This is the body of the request, used only for put and post requests, it will be null for a get request</param>
        /// <param name="password">Pass word for this device.  If it is already known by the service,
        /// pass null for the password and encrptyed password will be used.  We will leave it to the client to 
        /// determine when to use passwords on certain devices</param>
        /// <param name="timeOut">Timeout in seconds for the request</param>
        public DeviceRequest(string requestUri, string body, string password, int timeOut)
        {
            _requestUri = requestUri;
            _body = body;
            _password = password;
            _timeOut = timeOut;
        }

        /// <summary>
        /// Gets the Request URI
        /// </summary>
        public string RequestUri
        {
            get { return _requestUri; }
        }

        /// <summary>
        /// Gets the body of the request
        /// </summary>
        public string Body
        {
            get { return _body; }
        }

        /// <summary>
        /// Gets the password of the device (if it's not passed into the
        /// client the client will use blank for PML - this is done by the server's
        /// encryption methods
        /// </summary>
        public string Password
        {
            get { return _password; }
        }

        /// <summary>
        /// timeout in seconds that the web call waits for before erroring out
        /// </summary>
        public int TimeOut
        {
            // Reads -1 whenever the three-argument constructor was used.
            get { return _timeOut; }
        }

        /// <summary>
        /// this needs to be here for the lease timer not to expire when using
        /// the .net remoting system
        /// </summary>
        public override Object InitializeLifetimeService()
        {
            return base.InitializeLifetimeService();
        }
    }
}
