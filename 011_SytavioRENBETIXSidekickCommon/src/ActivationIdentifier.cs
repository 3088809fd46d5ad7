using System;

namespace Sytavio.RENBETIX.Sidekick.Common
{
    /// <summary>
    /// Represents an activation identifier and it's hashed value.
    /// </summary>
    public class ActivationIdentifier
    {
        #region Constructors

        /// <summary>
        /// Constructs an instance of this class
        /// </summary>
        /// <returns></returns>
        public ActivationIdentifier()
        {
            // Empty strings rather than null keep the non-null rule the setters enforce, so a
            // default instance already satisfies it.
            IdentifierType = string.Empty;
            HashedValue = string.Empty;
        }

        /// <summary>
        /// Constructs an instance of this class
        /// </summary>
        /// <returns></returns>
        public ActivationIdentifier(string identifierType, string unhashedValue)
        {
            IdentifierType = identifierType;
            // Only the hash is kept. The unhashed value is not stored anywhere, so it cannot be
            // read back.
            SetHashedValue(unhashedValue);
        }

        #endregion

        #region Properties

        string identifierType;
        /// <summary>
        /// Gets/Sets the type of the activation identifier
        /// </summary>
        public string IdentifierType
        {
            get { return identifierType; }
            set 
            {
                if (value == null)
                    throw new ArgumentNullException("IdentifierType cannot be null");
                identifierType = value; 
            }
        }

        string hashedValue;
        /// <summary>
        /// Gets/Sets the hashed value of the activation identifier.
        /// </summary>
        public string HashedValue
        {
            get { 
                return hashedValue; 
            }
            set 
            {
                if (value == null)
                    throw new ArgumentNullException("HashedValue cannot be null");
                hashedValue = value; 
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Sets the hashed value.
        /// </summary>
        /// <param name="unhashedValue">The value to be hashed and stored in the activation identifier.</param>
        public void SetHashedValue(string unhashedValue)
        {
            Hasher hasher = new Hasher();
            // The value is assigned through the property, so a null result would be rejected. A
            // null unhashedValue already fails inside the hasher with ArgumentNullException.
            HashedValue = hasher.ComputeHash(unhashedValue);
        }
        #endregion
    
    }
}
