namespace SKCHelper
{
    public class ServiceKit973Code : ServiceKitCode
    {
        public string Pnc { get; set; }

        public string Elc { get; set; }
        #region ctor
        public ServiceKit973Code()
        {
        }
        public ServiceKit973Code(string prefix, string pnc, string elc)
        {
            this.Prefix = prefix;
            this.Pnc = pnc;
            this.Elc = elc;
            // Only this constructor computes the check digit; the parameterless one leaves it null
            // for the parser to fill in.
            this.CheckDigit = this.CreateCheckDigit(prefix + pnc + elc).ToString();
        }
        #endregion

        #region Public Method
        public override string ToString()
        {
            // Rebuilds the full code; for a parsed code this is the original digits, because the
            // check digit is taken from the input and not recomputed.
            return this.Prefix + this.Pnc + this.Elc + this.CheckDigit;
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// Returns '0' when skc is null, and also when it holds any non-digit, since the sum is
        /// then discarded.
        /// </summary>
        private char CreateCheckDigit(string skc)
        {
            const char Default = '0';

            char checkDigit = Default;

            if (skc != null)
            {
                int digit;
                int result;

                int weightedSum = 0;
                int i = 0;

                // Calculate the sum of all digits starting with the left most.
                while (i < skc.Length)
                {
                    // Characters outside '0'..'9' give a value outside 0..9 and stop the loop
                    // early.
                    digit = skc[i] - '0';
                    if (digit < 0 || digit > 9)
                    {
                        // We do not have a digit
                        break;
                    }
                    // Determine whether the digit should be counted twice.
                    // Digits at odd indexes are doubled.
                    if ((i % 2) != 0)
                    {
                        // Index is zero-based, so the second, fourth, and later characters are
                        // doubled, counting from the left.
                        digit = digit * 2;
                    }

                    // Adds the two digits of a doubled value; for example 7 doubled is 14, which
                    // counts as 1 + 4 = 5.
                    result = (digit % 10) + (digit / 10);

                    // Add digits to the Weighted sum
                    weightedSum += result;
                    i++;
                } // while

                // To calculate the check digit two steps need to be performed.

                // If a non-digit character was found, skip that step.
                if (i == skc.Length)
                {
                    // Step 1: If the weighted sum is not a multiple of 10
                    if ((weightedSum % 10) != 0)
                    {
                        // Calculate the remainder of the weighted sum divided by 10. 
                        // Subtract this remainder from 10 to get the checksum digit. 
                        checkDigit = ((char)((10 - (weightedSum % 10)) + '0'));

                    } // if ((weightedSum % 10) != 0)
                    else
                    {
                        // Step 2: If the weighted sum is a multiple of 10
                        // the checksum digit is zero.
                        checkDigit = '0';
                    } // else ((weightedSum % 10) != 0)
                } // if (i == skc.Length)

            } // if (skc != null) 

            return checkDigit;
        }
        #endregion
    }
}
