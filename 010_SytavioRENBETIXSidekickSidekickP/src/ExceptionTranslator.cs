/*
 * Turns exceptions from web-service and network calls into text for the user, mostly drawn from
 * localized resources. Translate picks a helper by the exception's exact runtime type. Each helper
 * casts the exception, checks known message text or status values in a fixed order where the first
 * hit wins, and falls back to the exception's own message. The WebException helper also calls
 * GetInnerException to add the inner message and GetHttpStatusCodeClass to label HTTP errors.
 * Every method is static and keeps no state between calls.
 */
using System;
using System.Linq;
using System.Text;
using System.Web.Services.Protocols;
using System.Text.RegularExpressions;
using System.Net;
using Microsoft.Web.Services3;

namespace Sytavio.RENBETIX.Sidekick.SidekickPC
{
    public class ExceptionTranslator
    {

        /// <summary>
        /// Types are compared with ==, not is, so a subclass of any of these four types skips its
        /// helper and gets ex.Message unchanged. ex must not be null, since GetType is called on it
        /// at once.
        /// </summary>
        public static string Translate(Exception ex)
        {
            StringBuilder message = new StringBuilder();

            if (ex.GetType() == typeof(UriFormatException))
            {
                message.Append(global::SidekickPC.Localization.Resources.InvalidURI);
            }

            else if (ex.GetType() == typeof(ResponseProcessingException))
            {
                message.Append(GetWebServices3LocalizedMessage(ex));
            }

            else if (ex.GetType() == typeof(WebException))
            {
                message.Append(GetWebExceptionLocalizedMessage(ex));
            }

            else if (ex.GetType() == typeof(SoapException))
            {
                message.Append(GetSoapExceptionLocalizedMessage(ex));
            }
            else
            {
                message.Append(ex.Message);
            }

            return message.ToString();
        }
        /// <summary>
        /// Both parts of the first condition test the fault text, and the longer clock phrase
        /// contains the shorter one. So this branch is taken whenever the fault holds the shorter
        /// phrase, whatever the outer message says. The actor-URI branch also needs "WSE" in the
        /// outer message, and any other fault shows its own message text.
        /// </summary>
        private static string GetWebServices3LocalizedMessage(Exception ex)
        {
            StringBuilder message = new StringBuilder();

            ResponseProcessingException rex = (ResponseProcessingException)ex;

            if ((rex.Message.Contains("WSE") && rex.Response.Fault.Message.Contains("Lack of synchronization between sender and receiver clocks")) || (rex.Response.Fault.Message.Contains("synchronization between sender and receiver clocks")))
            {
                message.Append(global::SidekickPC.Localization.Resources.WSEErrorClockNotSyncronized);
            }

            else if ((rex.Message.Contains("WSE") && (rex.Response.Fault.Message.Contains("The actor URI value can be explicitly specified using SoapActorAttribute on the ASMX class."))))
            {
                message.Append(global::SidekickPC.Localization.Resources.WSEError);
            }

            else
            {
                message.Append(rex.Response.Fault.Message);
            }

            return message.ToString();
        }

        /// <summary>
        /// Checks the SOAP message for known phrases in order, so a message holding two of them
        /// gets the earlier one's text. The PNC case puts the text that follows the phrase into the
        /// localized format.
        /// </summary>
        private static string GetSoapExceptionLocalizedMessage(Exception ex)
        {
            StringBuilder message = new StringBuilder();

            SoapException sex = (SoapException)ex;

            if (sex.Message.Contains("Account not found"))
            {
                message.Append(global::SidekickPC.Localization.Resources.Account_UserNameNotFound);
            }
            else if (sex.Message.Contains("Account not valid"))
            {
                message.Append(global::SidekickPC.Localization.Resources.Account_PasswordIncorrect);
            }
            else if (sex.Message.Contains("Your license is expired"))
            {
                message.Append(global::SidekickPC.Localization.Resources.frmMain_LicenseExpired);
            }
            else if (sex.Message.Contains("Your account has been locked"))
            {
                message.Append(global::SidekickPC.Localization.Resources.Account_Locked);
            }
            else if (sex.Message.Contains("PNC Not Found"))
            {
                // The lookbehind keeps the prefix out of the match, and . stops at a line break.
                // For "PNC Not Found: 123" the value is " 123", leading space included. With no
                // colon after the phrase there is no match, and the method returns an empty
                // string.
                Regex r = new Regex("(?<=PNC Not Found:).*");
                Match m = r.Match(sex.Message);

                if (m.Success)
                {
                    message.Append(String.Format(global::SidekickPC.Localization.Resources.PNCNotFound, m.Value));
                }
            }
            else
            {
                message.Append(ex.Message);
            }

            return message.ToString();
        }

        /// <summary>
        /// Maps transport failures by Status. The timeout, closed, connect-failure and
        /// proxy-prohibited cases pass the message together with its inner exception's message into
        /// the resource format, so the low-level cause is kept.
        /// </summary>
        private static string GetWebExceptionLocalizedMessage(Exception ex)
        {
            StringBuilder message = new StringBuilder();

            WebException webex = (WebException)ex;

            if (webex.Status == WebExceptionStatus.NameResolutionFailure)
            {
                message.Append(global::SidekickPC.Localization.Resources.DNSNotResolvedError);
            }
            else if (webex.Status == WebExceptionStatus.ProxyNameResolutionFailure)
            {
                message.Append(String.Format(global::SidekickPC.Localization.Resources.ProxyNameResolutionFailure, webex.Message));
            }
            else if (webex.Status == WebExceptionStatus.Timeout)
            {
                message.Append(String.Format(global::SidekickPC.Localization.Resources.TimeoutError, GetInnerException(webex)));
            }
            else if (webex.Status == WebExceptionStatus.ConnectionClosed)
            {
                message.Append(String.Format(global::SidekickPC.Localization.Resources.ConnectionClosedError, GetInnerException(webex)));
            }
            else if (webex.Status == WebExceptionStatus.ConnectFailure)
            {
                message.Append(String.Format(global::SidekickPC.Localization.Resources.ConnectFailureError, GetInnerException(webex)));
            }
            else if (webex.Status == WebExceptionStatus.RequestProhibitedByProxy)
            {
                message.Append(String.Format(global::SidekickPC.Localization.Resources.RequestProhibitedByProxyError, GetInnerException(webex)));
            }
            else if (webex.Status == WebExceptionStatus.ProtocolError)
            {
                // For a protocol error the response is read as an HTTP response. Codes 404, 407
                // and 503 get their own text first, and the generic HTTP text is then always
                // appended. A 503 shows the 503 text followed by the HTTPError format filled with
                // "[Server Error]", 503, the status description and the response URI.
                var httpres = webex.Response;
                var re = (HttpWebResponse)httpres;
                var httpStatusCode = re.StatusCode;

                switch (httpStatusCode)
                {
                    case HttpStatusCode.NotFound:
                        message.Append(global::SidekickPC.Localization.Resources.HTTPStatus404Error);
                        break;
                    case HttpStatusCode.ProxyAuthenticationRequired:
                        message.Append(global::SidekickPC.Localization.Resources.HTTPStatus407Error);
                        break;
                    case HttpStatusCode.ServiceUnavailable:
                        message.Append(global::SidekickPC.Localization.Resources.HTTPStatus503Error);
                        break;
                    default:
                        break;
                }
                message.Append(String.Format(global::SidekickPC.Localization.Resources.HTTPError, GetHttpStatusCodeClass((int)httpStatusCode), (int)httpStatusCode, re.StatusDescription, re.ResponseUri.AbsoluteUri));
            }
            else
            {
                message.Append(ex.Message);
            }

            return message.ToString();
        }

        /// <summary>
        /// Only one level of nesting is read: "outer" with an inner "inner" gives "outer", a line
        /// break and "inner", and deeper inner exceptions are left out.
        /// </summary>
        private static string GetInnerException(Exception ex)
        {
            string innerExceptionMesage = ex.Message;
            if (ex.InnerException != null)
            {
                innerExceptionMesage = innerExceptionMesage + Environment.NewLine + ex.InnerException.Message;
            }
            return innerExceptionMesage;
        }

        /// <summary>
        /// The regex takes three digits led by 1 to 5 with no digit after them, and group 2 is that
        /// leading digit, so 404 gives "4" and then "[Client Error]". A code with no such run, such
        /// as 600, gives an empty string.
        /// </summary>
        private static string GetHttpStatusCodeClass(int code)
        {
            StringBuilder codeclass = new StringBuilder();
            Regex reg = new Regex(@"((1|2|3|4|5)\d{2})(?!\d)");

            if (reg.IsMatch(code.ToString()))
            {
                switch (reg.Match(code.ToString()).Groups[2].Value)
                {
                    case "1":
                        codeclass.Append("[Informational]");
                        break;
                    case "2":
                        codeclass.Append("[Succesfull]");
                        break;
                    case "3":
                        codeclass.Append("[Redirection]");
                        break;
                    case "4":
                        codeclass.Append("[Client Error]");
                        break;
                    case "5":
                        codeclass.Append("[Server Error]");
                        break;
                    default:
                        codeclass.Append("");
                        break;
                }
            }

            return codeclass.ToString();
        }
    }
}
