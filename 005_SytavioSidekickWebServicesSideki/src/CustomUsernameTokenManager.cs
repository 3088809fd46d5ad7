/*
 * Handles incoming UsernameTokens by returning the password each token already carries, with no
 * lookup against any user store.
 */
using System;
using System.Security.Principal;
using Microsoft.Web.Services3;
using Microsoft.Web.Services3.Security;
using Microsoft.Web.Services3.Security.Tokens;
using System.Xml;
using System.Security.Permissions;

using Sytavio.Sidekick.WebServices.SidekickPCSecurityFilter.Properties;

namespace Sytavio.Sidekick.WebServices.SidekickPCSecurityFilter
{
    /// <summary>
    /// Callers must hold permission to run unmanaged code before this class can be used.
    /// </summary>
    [SecurityPermission(SecurityAction.Demand, Flags = SecurityPermissionFlag.UnmanagedCode)]
    public class CustomUsernameTokenManager : UsernameTokenManager
    {

        public CustomUsernameTokenManager()
            : base()
        {
        }

        public CustomUsernameTokenManager(XmlNodeList nodes)
            : base(nodes)
        {
        }

        /// <summary>
        /// WSE treats the returned string as the token's expected password; here it is the token's
        /// own password.
        /// </summary>
        protected override string AuthenticateToken(UsernameToken token)
        {
            return token.Password;
        }
    }
}
