using System;

namespace PellaTix
{
    static class RetryHelper
    {
        /// <summary>
        /// Runs the action through RetryOnException, so failures are swallowed and never reach the
        /// caller.
        /// </summary>
        public static void Do(
            Action action,
            TimeSpan retryInterval,
            int retryCount = 3)
        {
            RetryOnException<object>(() => { action(); return null; }, retryInterval, retryCount);
        }

        /// <summary>
        /// Runs the action retryCount times, as the repetition settings of the callers ask, and
        /// returns the last result. A failed attempt is followed by the next one; only the last
        /// attempt's exception reaches the caller.
        /// </summary>
        public static T Retry<T>(
            Func<T> action,
            TimeSpan retryInterval,
            int retryCount = 3)
        {
            T retResult = default(T);

            for (int i = 0; i < retryCount; i++)
            {
                try
                {
                    if (i > 0)
                        System.Threading.Thread.Sleep(retryInterval);

                    retResult = action();
                }
                catch (Exception)
                {
                    if (i == retryCount - 1)
                        throw;
                }
            }

            return retResult;
        }

        /// <summary>
        /// Runs at most retryCount attempts and sleeps after every failure, including the last.
        /// With 3 failing attempts and 1s, that is three calls and about 3s of sleep, then
        /// default(T) is returned.
        /// </summary>
        public static T RetryOnException<T>(
            Func<T> action,
            TimeSpan retryInterval,
            int retryCount = 3)
        {
            T retResult = default(T);

            for(int i=0; ; )
            {
                try
                {
                    if (i == retryCount)
                        break;

                    i++;
                    retResult = action();
                }
                catch (Exception)
                {
                    System.Threading.Thread.Sleep(retryInterval);
                    continue;
                }

                break;
            }

            return retResult;
        }
    }
}
