/*
 * Calls a delegate until it returns, allowing numRetries more calls after the first failure, with
 * no pause between calls.
 */
using System;

namespace Sytavio.ClientDbUpdater
{
    public class Retry
    {
        public static T RetryMethod<T>(Func<T> method, int numRetries, bool rethrow)
        {
            if (method == null)
            {
                throw new ArgumentNullException("method");
            }

            T resultValue;
            resultValue = default(T);

            do
            {
                try
                {
                    resultValue = method();
                    return resultValue;
                }
                catch (Exception)
                {
                    // With numRetries 2, the third failure sees 0 and either rethrows or breaks,
                    // so there are three calls at most; zero or a negative value allows one call.
                    if (numRetries <= 0)
                    {
                        if (rethrow)
                        {                            
                            throw;
                        }

                        break;
                    }
                }
            }
            while (numRetries-- > 0);
            
            // Only a swallowed last failure gets here, and it returns default(T).
            return resultValue;
        }
    }            
}
