using System;
using System.Collections.Generic;
using System.Text;
using System.Security.Cryptography.X509Certificates;
using System.Net.Security;
using Sytavio.RENBETIX.Sidekick.Common;
using System.IO;
using System.Xml;
using System.Diagnostics;
namespace Sytavio.Sidekick.LicenseManager
{
    /// <summary>   
    /// Represents functions for activating, deactivating and verifying a license.
    /// </summary>
    public class Authorizer
    {
      
        #region Private Attributes

        /// <summary>
        /// LicenseServiceProxy webservice URL
        /// </summary>
        string url;

        /// <summary>
        /// Timeout value for webservice
        /// </summary>
        int timeout;

        /// <summary>
        /// Holds the WebProxySettings object
        /// </summary>
        LicenseServiceWebProxySettings webProxySettings;

        /// <summary>
        /// Holds a valid license if it exists
        /// </summary>
        LicenseToken licenseToken;

        /// <summary>
        /// License product name
        /// </summary>
        string licenseProduct;

        /// <summary>
        /// Password used for client-server token encryption (shared secret passphrase)
        /// </summary>
        string password;

        /// <summary>
        /// Holds instance of ILicenseTokenStorage
        /// </summary>
        ILicenseTokenStorage persister;

        /// <summary>
        /// Flag indicating local license token encryption
        /// </summary>
        bool encryptLocalLicenseToken;

        /// <summary>
        /// Stores the TimeProvider instance
        /// </summary>
        ITimeProvider timeProvider;

        /// <summary>
        /// Collection of IdentifierFinder objects
        /// </summary>
        IList<IIdentifierFinder> identifierFinders;

        /// <summary>
        /// Holds pending license server difference calculated client(utc) time
        /// </summary>
        private DateTime? licenseTime = null;

        /// <summary>
        /// Measures the time elapsed since the license time was retrieved
        /// </summary>
        private Stopwatch stopWatch = new Stopwatch();

        /// <summary>
        /// Stores the ClientIdentifierMatch instance
        /// </summary>
        IClientIdentifierMatch clientIdentifierMatch;

        #endregion

        #region Constructors

        /// <summary>
        /// Default constructor
        /// </summary>
        public Authorizer() : this("Sidekick", "YOUR-TOKEN-PASSPHRASE")
        {
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public Authorizer(string licenseProduct, string password)
        {
            //Initialize IdentifierFinders collection
            this.identifierFinders = null;
            // Runs first because it also sets clientIdentifierMatch, so every Authorizer starts
            // with the six default finders and a match rule that needs at least four of them to
            // agree.
            this.InitializeIdentifierFindersCollection();

            //Initial local token encryption setting
            this.encryptLocalLicenseToken = true;

            //Initialize
            LicenseServiceProxy ws = this.GetLicenseServiceProxy();
            // The proxy is built here while url and timeout are still unset, so the values it
            // reports become the starting Url and Timeout. Changing the order of these steps
            // changes where those defaults come from.
            using (ws)
            {
                this.url = ws.Url;  //may be dynamic if published using a discovery file
                this.timeout = ws.Timeout;
                // A null setting is passed to every proxy until the caller sets WebProxySettings.
                this.webProxySettings = null;
            }
            this.licenseToken = null;

            
            //License product name
            this.licenseProduct = licenseProduct;

            //Token encryption passphrase
            this.password = password;
        }
        #endregion

        #region Public Attributes

        /// <summary>
        /// LicenseServiceProxy webservice URL
        /// </summary>
        public String Url
        {
            get
            {
                return url;
            }
            set
            {
                url = value;
            }
        }

        /// <summary>
        /// Timeout value for webservice
        /// </summary>
        public int Timeout
        {
            get
            {
                return timeout;
            }
            set
            {
                timeout = value;
            }
        }


        /// <summary>
        /// WebProxySettings object
        /// </summary>
        public LicenseServiceWebProxySettings WebProxySettings
        {
            get
            {
                return webProxySettings;
            }
            set
            {
                webProxySettings = value;
            }
        }

        #endregion

        #region Public Methods

    
        /// <summary>
        /// Activate license using an online license activation service.
        /// </summary>
        /// <param name="licenseNumber">License number</param>
        /// <returns>LicenseStatus</returns>
        public LicenseStatus ActivateLicense(string licenseNumber)
        {
            //Create unvalidated license token
            string unvalidatedLicenseToken = this.GetUnvalidatedLicenseToken(licenseNumber);               
       
            //Get validated license token
            string licenseTokenString;
            LicenseServiceProxy ws = this.GetLicenseServiceProxy();
            using (ws)
            {
                // Any failure from the service or the transport propagates to the caller. In that
                // case nothing is stored and the in-memory token is left untouched.
                licenseTokenString = ws.ActivateLicense(unvalidatedLicenseToken);
            }

            //Convert to license token to object
            LicenseToken licenseToken;
            // The token the service returns is stored as it is. Unlike ManualActivateLicense, this
            // path does not check the product, the number or the identifiers locally, so even a
            // non-activated status gets persisted.
            licenseToken = LicenseToken.Deserialize(licenseTokenString, this.password);


            //Save the license token
            this.PersistLocalLicenseToken(LicenseToken.Serialize(licenseToken,this.password));
          
            //Save locally as well
            this.licenseToken = licenseToken;

            //return status
            return licenseToken.LicenseStatus;
        }

        /// <summary>
        /// Activate license by manually passing a license token along side a license number.
        /// </summary>
        /// <param name="licenseNumber">License Number</param>
        /// <param name="licenseTokenXml">License token XML</param>
        /// <returns>LicenseStatus</returns>
        public LicenseStatus ManualActivateLicense(string licenseNumber, string licenseTokenXml)
        {
            //Convert to license token to object
            LicenseToken licenseToken;
            // The checks below run in order, and the first failure returns without touching memory
            // or storage. A token is saved only when product, number and identifiers all match and
            // its status is Valid.
            licenseToken = LicenseToken.Deserialize(licenseTokenXml, this.password);

            //Check to see if the license product matches
            if (this.licenseProduct != licenseToken.LicenseProduct)
            {
                return LicenseStatus.Invalid;
            }

            //Check to see if the license number matches
            if (licenseNumber != licenseToken.LicenseNumber)
            {
                return LicenseStatus.NotMatching;
            }

            //Check to see if the identifier match is mathced
            if (!this.VerifyIdentifierMatch(licenseToken))
            {
                // This reads the current hardware through the finders. A token issued for another
                // machine fails here when fewer identifiers match than the ClientIdentifierMatch
                // rule requires.
                return LicenseStatus.Invalid;
            }

            //Check to see if the activation was successful
            if (licenseToken.LicenseStatus != LicenseStatus.Valid)
            {
                return licenseToken.LicenseStatus;
            }

            //Save in memory
            this.licenseToken = licenseToken;

            //Save the license token
            this.PersistLocalLicenseToken(LicenseToken.Serialize(licenseToken,this.password));

            //Return result
            return licenseToken.LicenseStatus;

        }

        /// <summary>
        /// Deactivate a license using an online license activation service.
        /// </summary>
        /// <returns>LicenseStatus</returns>
        public LicenseStatus DeactivateLicense()
        {
            // Starting with Invalid means an Authorizer with no readable local token
            // returns that status without ever contacting the service.
            string licenseTokenString;
            LicenseToken result = new LicenseToken();
            result.LicenseStatus = LicenseStatus.Invalid;

            //License is local
            if (this.IsLocal)
            {
                //Deactivate license token 
                LicenseServiceProxy ws = this.GetLicenseServiceProxy();
                using (ws)
                {
                    // The whole local token is sent, so the service can see which activation is
                    // being released.
                    licenseTokenString = ws.DeactivateLicense(LicenseToken.Serialize(this.licenseToken,this.password));
                }
                // The local token is deleted only on a confirmed NotFound (deactivated). For any
                // other status the old token stays in memory and in storage.
                result = LicenseToken.Deserialize(licenseTokenString, this.password);

                //If license token was deactivated
                if (result.LicenseStatus == LicenseStatus.NotFound)
                {
                    
                    //Delete license token
                    this.DeleteLocalLicenseToken();

                    //Discard local license token in memory
                    this.licenseToken = null;
                }
            }

            //return result
            return result.LicenseStatus;
        }

        /// <summary>
        /// Check the license status of the license and run the authorizing
        /// procedure if the license was activated online.
        /// </summary>
        /// <param name="licenseNumber">License number</param>
        /// <returns>LicenseStatus </returns>
        public LicenseStatus CheckLicense(string licenseNumber)
        {
            //license is unlicensed
            if (!this.IsLocal)
            {
                // Loading goes through IsLocal, which accepts any token that deserializes,
                // whatever its status or identifiers. The service response decides the result.
                return LicenseStatus.Invalid;
            }

            //license number doesn't match
            if (licenseNumber != this.LicenseNumber)
            {
                // This compares against the stored token, and only a matching number leads to a
                // call to the service.
                return LicenseStatus.NotMatching;
            }

            
            //Serialize..
            string licenseTokenString = LicenseToken.Serialize(this.licenseToken,this.password);

            //Get license status
            LicenseServiceProxy ws = this.GetLicenseServiceProxy();
            using (ws)
            {
                // The service reply replaces the request string. The reply becomes the new
                // in-memory token and is persisted whatever status it carries.
                licenseTokenString = ws.CheckLicense(licenseTokenString);
            }

            //De-serialize..
            LicenseToken licenseToken;
            licenseToken = LicenseToken.Deserialize(licenseTokenString,this.password);
            this.licenseToken = licenseToken;

            //Save license token..
            this.PersistLocalLicenseToken(LicenseToken.Serialize(licenseToken,this.password));

            return licenseToken.LicenseStatus;
        }

        /// <summary>
        /// Check the license status of the local license.
        /// </summary>
        /// <param name="licenseNumber">License number</param>
        /// <returns>LicenseStatus </returns>
        public LicenseStatus CheckLocalLicense(string licenseNumber)
        {
            //Attempt to deserialize license token from local xml
            if (this.licenseToken == null)
            {
                //Read into string
                string licenseTokenString;
                // Any storage or decryption failure counts as an invalid token. It is not allowed
                // to reach the caller.
                try
                {
                    licenseTokenString = this.ReadLocalLicenseToken();
                }
                catch (System.Exception)
                {
                    return LicenseStatus.Invalid;
                }

                //Nothing? Goodbye!
                if (licenseTokenString == null)
                {
                    return LicenseStatus.Invalid;
                }

                //Attempt to re-construct now...
                LicenseToken licenseToken;
                try
                {
                    // Only LicenseTokenException is caught, so other deserialization errors still
                    // propagate.
                    licenseToken = LicenseToken.Deserialize(licenseTokenString, this.password);
                }
                catch (LicenseTokenException)
                {
                    return LicenseStatus.Invalid;
                }

                //Not licensed
                if (licenseToken.LicenseStatus != LicenseStatus.Valid)
                {
                    return licenseToken.LicenseStatus;
                }

                //Register and check identifier match
                if (!this.VerifyIdentifierMatch(licenseToken))
                {
                    return LicenseStatus.Invalid;
                }

                //Validate tampered guid
                if (LicenseGenerator.GetLicenseProvider(licenseToken.LicenseNumber) == LicenseProvider.Sidekick)
                {
                    if (LicenseGenerator.GuidToLicenseNumber(licenseToken.LicenseKeyID) != licenseToken.LicenseNumber)
                    {
                        return LicenseStatus.Invalid;
                    }
                }

                //Assign object in memory
                this.licenseToken = licenseToken;
            }

            //License check...
            if (this.licenseToken.LicenseStatus != LicenseStatus.Valid)
            {
                return this.licenseToken.LicenseStatus;
            }
            return LicenseStatus.Valid;
        }

        /// <summary>
        /// Determine if the component is licensed
        /// </summary>
        /// <value />
        /// <returns>bool</returns>
        public bool IsLicensed
        {
            // This applies the same rules as CheckLocalLicense but collapses every failure to
            // false and never compares a license number.
            get
            {
                //Attempt to deserialize license token from local xml
                if (this.licenseToken == null)
                {
                    //Read into string
                    string licenseTokenString;
                    try
                    {
                        licenseTokenString = this.ReadLocalLicenseToken();
                    }
                    catch (System.Exception)
                    {
                        return false;
                    }

                    //Nothing? Goodbye!
                    if (licenseTokenString == null)
                    {
                        return false;
                    }

                    //Attempt to re-construct now...
                    LicenseToken licenseToken;
                    try
                    {
                        licenseToken = LicenseToken.Deserialize(licenseTokenString, this.password);
                    }
                    catch (LicenseTokenException)
                    {
                        return false;
                    }

                    //Not licensed
                    if (licenseToken.LicenseStatus != LicenseStatus.Valid)
                    {
                        return false;
                    }

                    //Register and check identifier match
                    if (!this.VerifyIdentifierMatch(licenseToken))
                    {
                        return false;
                    }

                    //Validate tampered guid
                    if (LicenseGenerator.GetLicenseProvider(licenseToken.LicenseNumber) == LicenseProvider.Sidekick)
                    {
                        if (LicenseGenerator.GuidToLicenseNumber(licenseToken.LicenseKeyID) != licenseToken.LicenseNumber)
                        {
                            return false;
                        }
                    }

                    //Assign object in memory
                    this.licenseToken = licenseToken;
                }

                //License check...
                if (this.licenseToken.LicenseStatus != LicenseStatus.Valid)
                {
                    return false;
                }
                return true;
            }
        }

        /// <summary>
        /// Determine if a local license token exists
        /// </summary>
        /// <value />
        /// <returns>bool</returns>
        private bool IsLocal
        {
            // This only loads and caches the token. Status, identifiers and key ID are not
            // checked, so true means a token exists, not that it is valid.
            get
            {
                //Attempt to deserialize license token from local xml
                if (this.licenseToken == null)
                {
                    //Read into string
                    string licenseTokenString;
                    try
                    {
                        licenseTokenString = this.ReadLocalLicenseToken();
                    }
                    catch (System.Exception)
                    {
                        // Every read error, including a failing custom storage, reads as "no local
                        // token".
                        return false;
                    }

                    //Nothing? Goodbye!
                    if (licenseTokenString == null)
                    {
                        return false;
                    }

                    //Attempt to re-construct now...
                    LicenseToken licenseToken;
                    try
                    {
                        licenseToken = LicenseToken.Deserialize(licenseTokenString, this.password);
                    }
                    catch (LicenseTokenException)
                    {
                        return false;
                    }

                    //Assign object in memory
                    this.licenseToken = licenseToken;
                }

                return true;
            }
        }

        /// <summary>
        /// Retrieves the product License Number, throw an exception if the product isn't licensed.
        /// </summary>
        /// <value/>
        /// <returns>string</returns>
        public string LicenseNumber
        {
            get
            {
                // All of the getters below throw NotLicensedException instead of returning a
                // default when no token can be loaded.
                if (!IsLocal)
                {
                    throw new NotLicensedException("A valid license was expected");
                }
                return this.licenseToken.LicenseNumber;
            }
        }

        /// <summary>
        /// Retrieves the product License Expiration Date, throw an exception if the product isn't licensed.
        /// </summary>
        /// <value/>
        /// <returns>DateTime</returns>
        public DateTime ExpirationDate
        {
            get
            {
                if (!IsLocal)
                {
                    throw new NotLicensedException("A valid license was expected");
                }
                return this.licenseToken.ExpirationDate;
            }
        }

        /// <summary>
        /// Retrieves the license activation count, throw an exception if the product isn't licensed.
        /// </summary>
        /// <value/>
        /// <returns>int</returns>
        public int ActivationCount
        {
            get
            {
                if (!IsLocal)
                {
                    throw new NotLicensedException("A valid license was expected");
                }
                return this.licenseToken.ActivationCount;
            }
        }

        /// <summary>
        /// Retrieves the number of allowed activations.
        /// </summary>
        /// <value />
        /// <returns>int</returns>
        public int AllowedActivations
        {
            get
            {
                if (!IsLocal)
                {
                    throw new NotLicensedException("A valid license was expected");
                }
                return this.licenseToken.AllowedActivations;
            }
        }
        
        /// <summary>
        /// Retrieves the name of the person or the company who owns the license.
        /// </summary>
        /// <value />
        /// <returns>string</returns>
        public string UserName
        {
            get
            {
                if (!IsLocal)
                {
                    throw new NotLicensedException("A valid license was expected");
                }
                return this.licenseToken.UserName;
            }
        }

        /// <summary>
        /// License activation ID uniquely identifying the local license instance.
        /// </summary>
        /// <value/>
        /// <returns>Guid</returns>
        public Guid LicenseActivationID
        {
            get
            {
                if (!IsLocal)
                {
                    throw new NotLicensedException("A valid license was expected");
                }
                return this.licenseToken.LicenseActivationID;
            }
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Stores an instance of ILicenseTokenStorage to persist license tokens to a
        /// remote source. (Optional)
        /// </summary>
        public ILicenseTokenStorage LicenseTokenStorage
        {
            get
            {
                return this.persister;
            }
            set
            {
                this.persister = value;
            }
        }

        /// <summary>
        /// Determines whether to encrypt local the license token.
        /// </summary>
        /// <value/>
        /// <returns>bool</returns>
        public bool EncryptLocalLicenseToken
        {
            get
            {
                return this.encryptLocalLicenseToken;
            }
            set
            {
                this.encryptLocalLicenseToken = value;
            }
        }

        /// <summary>
        /// Holds an instance of ITimeProvider
        /// </summary>
        public ITimeProvider TimeProvider
        {
            get
            {
                // Created lazily, so IsExpired always has a time source when none was assigned.
                if (this.timeProvider == null)
                {
                    this.timeProvider = new LocalTimeProvider();
                }
                return this.timeProvider;
            }
            set
            {
                // Assigning the same instance again keeps the cached time and the running
                // stopwatch. Only a different provider forces a new query.
                if (this.timeProvider == value)
                {
                    return;
                }
                this.timeProvider = value;

                //force refresh of cached time
                this.RefreshUtcTimeOnNextEval();
            }
        }
       
        /// <summary>
        /// Determines whether the license is expired
        /// </summary>
        public bool IsExpired
        {
            get
            {
                // The provider is queried once, and the stopwatch then advances that reading
                // locally. This avoids calling a possibly remote time source on every check, while
                // changes to the local clock do not affect it. For example, a reading of 10:00
                // with 90 minutes elapsed gives 11:30.
                if (!licenseTime.HasValue)
                {
                    licenseTime = TimeProvider.GetUtcNow();
                    if (stopWatch.IsRunning)
                        stopWatch.Stop();
                    stopWatch.Reset();
                    stopWatch.Start();
                }

                // Elapsed time is added to the cached reading, so the value keeps moving forward
                // until RefreshUtcTimeOnNextEval clears it.
                DateTime licenseServerUtcTime = licenseTime.Value.Add(stopWatch.Elapsed);

                // An expiration of zero ticks means the license never expires. ExpirationDate
                // throws when no token is stored.
                if (ExpirationDate > new DateTime(0, DateTimeKind.Utc))
                {
                    // Only the date part of the current time is compared. For example, an
                    // expiration at midnight of a given day stays valid all through that day and
                    // counts as expired from the next day onward.
                    if (ExpirationDate >= licenseServerUtcTime.Date)
                    {
                        return false;
                    }
                    return true;
                }
                return false;
            }
        }

        /// <summary>
        /// Refreshes the license server vs client utc time calculation
        /// </summary>
        public void RefreshUtcTimeOnNextEval()
        {
            // This only clears the cache. The next IsExpired call fetches a new time and restarts
            // the stopwatch.
            licenseTime = null;
        }

        /// <summary>
        /// Collection of IClientIdentifierFinder objects.
        /// The collection can be modified and sorts out the number
        /// of allowed identifier matches.
        /// </summary>
        public IList<IIdentifierFinder> IdentifierFinders
        {
            get
            {
                return identifierFinders;
            }
        }

        /// <summary>
        /// Stores the ClientIdentifierMatch instance.
        /// Use this to set additional identifier matching rules.
        /// Not to be used in conjunction with the IdentifierFinder's collection.
        /// </summary>
        public IClientIdentifierMatch ClientIdentifierMatch
        {
            get
            {
                return this.clientIdentifierMatch;
            }
            set
            {
                this.clientIdentifierMatch = value;
            }
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Matches client identifiers.
        /// </summary>
        /// <returns>bool</returns>
        bool VerifyIdentifierMatch(LicenseToken licenseToken)
        {
            //Validates the matching of client identifiers
            IdentifierFinder masterFinder = new MasterFinder(this.IdentifierFinders);
            // The hardware is read again on every verification; nothing is cached between calls.
            masterFinder.Find();
            // ClientIdentifierMatch must not be null here, or this call throws.
            bool match = this.ClientIdentifierMatch.IsMatch(licenseToken.ActivationIdentifiers, masterFinder.ActivationIdentifiers);
            return match;
        }

        /// <summary>
        /// Initializes the collection of IIdentifierFinders
        /// </summary>
        void InitializeIdentifierFindersCollection()
        {
            if (this.identifierFinders == null)
            {
                this.identifierFinders = new List<IIdentifierFinder>();
            }

            // Clearing makes the default set exactly these six finders, even if the collection
            // already existed.
            this.identifierFinders.Clear();

            //Add the initial set of overridable finder/validators
            this.identifierFinders.Add(new MacAddressFinder());
            this.identifierFinders.Add(new HardDiskFinder());
            this.identifierFinders.Add(new ProcessorFinder());
            this.identifierFinders.Add(new BiosFinder());
            this.identifierFinders.Add(new MotherboardFinder());
            this.identifierFinders.Add(new OperatingSystemInstallDateTimeFinder());

            //Setup default identifier matching
            this.clientIdentifierMatch = new MinCountClientIdentifierMatch(4);
        }
        /// <summary>
        /// Constructs a blank license token for license activation.
        /// </summary>
        /// <param name="licenseNumber">License number</param>
        /// <returns>string</returns>
        string GetUnvalidatedLicenseToken(string licenseNumber)
        {
            //License token
            LicenseToken licenseToken = new LicenseToken();

            //Reset system generated ids
            licenseToken.LicenseKeyID = Guid.Empty;
            // Both IDs start empty so the service assigns them. The only exception is an
            // activation ID carried over from a stored token below.
            licenseToken.LicenseActivationID = Guid.Empty;

            string licenseTokenString = String.Empty;
            LicenseToken storedToken = null;

            //Re-use the activation ID if it exists
            try
            {
                // Read failures are ignored, so activation still works with no stored token or an
                // unreadable one.
                licenseTokenString = this.ReadLocalLicenseToken();
            }
            catch
            {
                //Nothing
            }
            // A null string means storage held nothing. In that case the activation ID stays
            // empty.
            if (licenseTokenString != null)
            {
                try
                {
                    //read token
                    storedToken = LicenseToken.Deserialize(licenseTokenString, this.password);

                    //re-use the id
                    licenseToken.LicenseActivationID = storedToken.LicenseActivationID;
                }
                catch
                {
                    //Nothing
                }

            }

            //Set License product name
            licenseToken.LicenseProduct = this.licenseProduct;

            //Stamp ID... 
            licenseToken.LicenseNumber = licenseNumber;

            //Non-validated
            licenseToken.LicenseStatus = LicenseStatus.Undefined;

            //Extract client identifiers
            IdentifierFinder masterFinder = new MasterFinder(this.IdentifierFinders);
            // The current hardware identifiers go into the request, and the activated token later
            // has to match them in VerifyIdentifierMatch.
            masterFinder.Find();

            //Add the identifier data
            licenseToken.ActivationIdentifiers.AddRange(masterFinder.ActivationIdentifiers);

            //Return unvalidated license token xml
            return LicenseToken.Serialize(licenseToken, this.password);
        }

        /// <summary>
        /// Reads the local license token from the ILicenseTokenStorage instance, or
        /// a LicenseTokenStorageIsolated instance in one doesn't exist.
        /// </summary>
        string ReadLocalLicenseToken()
        {
            //Check which license token storage to use: default or user-defined
            ILicenseTokenStorage tokenStorage;
            // A user-supplied storage takes precedence. Otherwise a new isolated-storage instance
            // is used on each call, so read, write and delete must all pick the same storage.
            if (this.persister != null)
            {
                tokenStorage = this.persister;
            }
            else
            {
                tokenStorage = new LicenseTokenStorageIsolated();
            }

            //Initialize and read token...
            tokenStorage.Initialize(this.licenseProduct);
            // The product name is the storage key, so different products keep separate tokens.
            return DecryptLicenseToken(tokenStorage.RestoreLicenseToken());
        }

        /// <summary>
        /// Saves the local license token using the ILicenseTokenStorage instance, or
        /// a LicenseTokenStorageIsolated instance in one doesn't exist.
        /// </summary>
        /// <param name="licenseToken">License token string</param>
        void PersistLocalLicenseToken(string licenseToken)
        {
            //Check which license token storage to use: default or user-defined
            ILicenseTokenStorage tokenStorage;
            if (this.persister != null)
            {
                tokenStorage = this.persister;
            }
            else
            {
                tokenStorage = new LicenseTokenStorageIsolated();
            }

            //Initialize and write token...
            tokenStorage.Initialize(this.licenseProduct);
            // This writes either encrypted or plain text, depending on EncryptLocalLicenseToken at
            // the moment of saving.
            tokenStorage.PersistLicenseToken(EncryptLicenseToken(licenseToken));
        }


        void DeleteLocalLicenseToken()
        {
            //Check which license token storage to use: default or user-defined
            ILicenseTokenStorage tokenStorage;
            if (this.persister != null)
            {
                tokenStorage = this.persister;
            }
            else
            {
                tokenStorage = new LicenseTokenStorageIsolated();
            }

            //Initialize and delete token...
            tokenStorage.Initialize(this.licenseProduct);
            tokenStorage.DeleteLicenseToken();

        }

        /// <summary>
        /// When encryption is off, the serialized token is stored unchanged. DecryptLicenseToken
        /// still reads it because it has no skelt root.
        /// </summary>
        string EncryptLicenseToken(string licenseToken)
        {
            //Bypass encryption if it's not requested
            if (!EncryptLocalLicenseToken)
            {
                return licenseToken;
            }

            //Encryptor
            Encryptor encryptor = new Encryptor(this.password);

            //Compose isolated license token store xml
            MemoryStream mem = new MemoryStream();
            // The writers are closed before ToArray, which still returns the bytes of a closed
            // MemoryStream.
            using (StreamWriter outStreamWriter = new StreamWriter(mem, System.Text.Encoding.UTF8))
            {
                using (XmlWriter w = XmlWriter.Create(outStreamWriter))
                {
                    w.WriteStartDocument();
                    w.WriteStartElement("skelt");
                    w.WriteString(encryptor.EncryptString(licenseToken));
                    w.WriteEndElement();
                    w.WriteEndDocument();
                    w.Flush();
                    w.Close();
                }
                outStreamWriter.Flush();
                outStreamWriter.Close();
            }

            //Compose the XML string
            byte[] outData = mem.ToArray();
            // The result is a small XML document whose only element is skelt. DecryptLicenseToken
            // looks for that element name to recognise encrypted content.
            string xmlString = System.Text.Encoding.UTF8.GetString(outData);

            //Return
            return xmlString;
        }

        string DecryptLicenseToken(string licenseToken)
        {
            //Stop if null
            if (licenseToken == null)
            {
                // A null from storage means there is no token, and callers treat that as
                // unlicensed.
                return null;
            }

            //Convert to xml stream
            string result = licenseToken;
            using (MemoryStream mem = new MemoryStream(System.Text.Encoding.UTF8.GetBytes(licenseToken)))
            {
                using (XmlReader r = XmlReader.Create(mem))
                {

                    //Move to content
                    XmlNodeType nType = r.MoveToContent();
                    // Content without a skelt root is returned unchanged. This lets plain tokens
                    // saved with encryption off still load.
                    if (nType == XmlNodeType.Element && r.Name == "skelt")
                    {
                        
                        //Decrypt to string...
                        Encryptor encryptor = new Encryptor(this.password);
                        // A wrong password or damaged content makes this throw. The read paths
                        // catch that as "no valid token".
                        result = encryptor.DecryptString(r.ReadElementContentAsString());
                    }

                    r.Close();
                }
                mem.Close();
            }

            //Return result
            return result;
        }

        /// <summary>
        /// Certificate validation
        /// </summary>
        /// <param name="sender">Object</param>
        /// <param name="certificate">X509Certificate</param>
        /// <param name="chain">chain</param>
        /// <param name="sslPolicyErrors">SSlPolicyErrors</param>
        /// <returns>bool</returns>
        static bool ValidateServerCertificate(
          object sender,
           X509Certificate certificate,
          X509Chain chain,
          SslPolicyErrors sslPolicyErrors)
        {
            // A server certificate is accepted only when there are no chain, name or availability
            // errors.
            return sslPolicyErrors == SslPolicyErrors.None;
        }

        /// <summary>
        /// Constructs and returns a new LicenseServiceProxy.       
        /// </summary>
        /// <returns>LicenseServiceProxy</returns>
        LicenseServiceProxy GetLicenseServiceProxy()
        {
            //Callback
            RemoteCertificateValidationCallback remoteCertificateValidationCallback
                = new RemoteCertificateValidationCallback(ValidateServerCertificate);            
           
            //Create instance
            LicenseServiceProxy ws = new LicenseServiceProxy(this.Url, this.Timeout, this.WebProxySettings, remoteCertificateValidationCallback);
            // Each call builds a new proxy from the current Url, Timeout and proxy settings, so
            // changes apply to the next request. Callers dispose it.
            return ws;
        }

        #endregion

    }
}
