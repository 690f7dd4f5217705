/*
 * Keeps one process-wide signed-in user and answers license questions about that user's products.
 * The static constructor restores the saved claims from an encrypted store. It also starts a file
 * watcher so that sign-ins and sign-outs made elsewhere on the same store raise this class's
 * events. Interactive sign-in runs a code flow whose callbacks validate the response, store the
 * claims and raise UserSignedIn or LicensingError. The product queries all block on GetLicenses.
 * GetLicenses gets an access token, downloads the licenses when the cached copy is older than the
 * server-check timeout, and otherwise reads the stored copy, returning only licenses whose User
 * matches the signed-in contact id.
 */
using SawtoothOpenId;
using SawtoothOpenId.Desktop;
using SawtoothOpenId.Desktop.Models;
using SawtoothOpenId.Desktop.ClientApi;
using SawtoothOpenId.Desktop.DataPersistence;
using SawtoothOpenId.Extensions;
using System;
using System.Security.Principal;
using System.Security.Claims;
using System.ComponentModel;
using System.Windows.Forms;
using System.Windows;
using System.Threading.Tasks;
using System.Linq;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace BRASATEC.Application.Licensing
{
    public static class Licensing
    {
        /// <summary>
        /// Immutable view of one license for display, built only through Create so that Expiration
        /// is already formatted text.
        /// </summary>
        public class LicenseDisplayInfo
        {
            public string Product { get; private set; }
            public string Size { get; private set; }
            public string Expiration { get; private set; }

            private LicenseDisplayInfo() { }
            /// <summary>
            /// The "d" format gives the short date pattern of the given culture, so with the
            /// invariant culture the date comes out as MM/dd/yyyy.
            /// </summary>
            internal static LicenseDisplayInfo Create(string product, string size, DateTime expiration, CultureInfo locale)
            {
                return new LicenseDisplayInfo()
                {
                    Product = product,
                    Size = size,
                    Expiration = expiration.ToString("d", locale)
                };
            }

        }
        /// <summary>
        /// GetLicenses raises this through LicensingError when there are no stored licenses and the
        /// license API cannot be reached.
        /// </summary>
        public const string CannotReachLicenseApiMessage = ("Unable to reach http://licenseapi.vendor.example to validate your licenses. Make sure you are connected to the internet and your firewall is not blocking this site. " +
                                             "See http://vendor.example/1655 for more information." +
                                             "\n\n" +
                                             "The software will now close.");
        public delegate void SignInEventHandler(object sender, SignInEventArgs e);
        /// <summary>
        /// Success has no setter of its own: Create derives it from the error text, so Create(null)
        /// or Create("") gives Success true and any other text gives false.
        /// </summary>
        public class SignInEventArgs : EventArgs
        {
            public bool Success { get; private set; }
            public string ErrorMessage { get; private set; }

            private SignInEventArgs() { }
            internal static SignInEventArgs Create(string errormessage)
            {
                return new SignInEventArgs()
                {
                    Success = string.IsNullOrEmpty(errormessage),
                    ErrorMessage = errormessage
                };
            }

        }
        public delegate void LicensingErrorEventHandler(object sender, LicensingErrorEventArgs e);
        /// <summary>
        /// Carries only the message text; it is raised for unreachable services, token failures and
        /// exceptions thrown while validating a sign-in.
        /// </summary>
        public class LicensingErrorEventArgs : EventArgs
        {
            public string ErrorMessage { get; private set; }

            private LicensingErrorEventArgs() { }
            internal static LicensingErrorEventArgs Create(string errormessage)
            {
                return new LicensingErrorEventArgs()
                {
                    ErrorMessage = errormessage
                };
            }
        }

        /// <summary>
        /// Store keys for the saved user claims and the saved license array; the file watcher
        /// compares created and deleted file names against PERSISTUSERKEY.
        /// </summary>
        private const string PERSISTUSERKEY = "sawtoothaccountuser";
        private const string PERSISTLICENSEKEY = "userlicenses";

        private static event SignInEventHandler usersignedin;
        public static event SignInEventHandler UserSignedIn
        {
            add
            {
                // The add accessor skips a handler that is already subscribed, so repeated
                // subscription still gives one call per raise. The null check is needed because
                // calling GetInvocationList on a null delegate would throw. The other four events
                // below follow the same pattern.
                if (usersignedin == null || !usersignedin.GetInvocationList().Contains(value))
                    usersignedin += value;
            }
            remove
            {
                usersignedin -= value;
            }
        }
        private static event EventHandler signinwindowclosed;
        public static event EventHandler SignInWindowClosed
        {
            add
            {
                if (signinwindowclosed == null || !signinwindowclosed.GetInvocationList().Contains(value))
                    signinwindowclosed += value;
            }
            remove
            {
                signinwindowclosed -= value;
            }
        }
        private static event CancelEventHandler usersigningout;
        public static event CancelEventHandler UserSigningOut
        {
            add
            {
                if (usersigningout == null || !usersigningout.GetInvocationList().Contains(value))
                    usersigningout += value;
            }
            remove
            {
                usersigningout -= value;
            }
        }
        private static event EventHandler usersignedout;
        public static event EventHandler UserSignedOut
        {
            add
            {
                if (usersignedout == null || !usersignedout.GetInvocationList().Contains(value))
                    usersignedout += value;
            }
            remove
            {
                usersignedout -= value;
            }
        }
        private static event LicensingErrorEventHandler licensingerror;
        public static event LicensingErrorEventHandler LicensingError
        {
            add
            {
                if (licensingerror == null || !licensingerror.GetInvocationList().Contains(value))
                    licensingerror += value;
            }
            remove
            {
                licensingerror -= value;
            }
        }


        /// <summary>
        /// The thread principal captured at startup; signing out or failing to restore wraps it
        /// again, so userprincipal is never null.
        /// </summary>
        private static IPrincipal genericprincipal;
        private static ClaimsPrincipal userprincipal;
        private static IPersistData persistdata;
        private static OICDesktopClient desktopclient;

        /// <summary>
        /// Used only to format Expiration in GetLicenseDisplayInfo; the static constructor sets it
        /// to the invariant culture.
        /// </summary>
        public static CultureInfo Locale { get; set; }

        /// <summary>
        /// CreatePrincipal names the identity by the "email" claim, so after sign-in this returns
        /// that claim's value. Before sign-in it returns the name of the wrapped thread principal.
        /// </summary>
        public static string UserName
        {
            get
            {
                return userprincipal.Identity.Name;
            }
        }
        public static string ContactId
        {
            get
            {
                return userprincipal.GetContactId();
            }
        }
        /// <summary>
        /// Any exception from reading the refresh-token expiry, such as when no signed-in claims
        /// are present, is turned into null. IsUserSignedIn treats null as signed out.
        /// </summary>
        public static DateTime? SignInExpiration
        {
            get
            {
                try
                {
                    return userprincipal.GetRefreshTokenExpiresAt();
                }
                catch
                {
                    return null;
                }
            }
        }
        /// <summary>
        /// All three must hold: the saved user entry exists, the in-memory principal has a
        /// refresh-token expiry, and that expiry, compared in UTC, is still in the future.
        /// </summary>
        public static bool IsUserSignedIn
        {
            get
            {
                if (!persistdata.Exists(PERSISTUSERKEY))
                    return false;

                var expires = SignInExpiration;
                if (!expires.HasValue)
                    return false;

                if (DateTime.UtcNow > expires.Value)
                    return false;

                return true;
            }
        }

        /// <summary>
        /// Static field initializers, including monitor = null and the two event flags, run before
        /// this body, so the watcher assigned here is not overwritten.
        /// </summary>
        static Licensing()
        {
            Locale = CultureInfo.InvariantCulture;

            // The principal is captured before the restore attempt, so it is available as the
            // fallback in the catch below.
            genericprincipal = System.Threading.Thread.CurrentPrincipal;
            userprincipal = new ClaimsPrincipal(genericprincipal);

            persistdata = new PersistEncryptedJson(new DpApiDataProtector(), "SawtoothAccountClient");
            desktopclient = new OICDesktopClient();

            // If the saved claims cannot be read or turned into a principal, the catch signs the
            // user out locally. It resets the principal and deletes both saved entries, so a
            // corrupt store does not fail every later startup.
            try
            {
                if (persistdata.Exists(PERSISTUSERKEY))
                {
                    CreatePrincipal(persistdata.Retrieve<IEnumerable<Tuple<string, string>>>(PERSISTUSERKEY).ToClaims());
                }
            }
            catch
            {
                userprincipal = new ClaimsPrincipal(genericprincipal);
                persistdata.Delete(PERSISTUSERKEY);
                persistdata.Delete(PERSISTLICENSEKEY);
            }



            // Watches the store's folder so that another process writing or removing the user
            // entry raises UserSignedIn or UserSignedOut here. FileSystemWatcher raises these
            // events on thread-pool threads, so UI subscribers must marshal back themselves.
            monitor = new FileSystemWatcher(persistdata.BasePath);
            // The usersigninevent and usersignoutevent flags suppress the watcher's event while
            // this process is itself signing in or out, since those paths raise the event
            // directly.
            monitor.Created += (o, e) =>
            {
                if (e.Name == PERSISTUSERKEY)
                {
                    if (!usersigninevent)
                        usersignedin?.Invoke(null, SignInEventArgs.Create(null));
                }
            };
            monitor.Deleted += (o, e) =>
            {
                if (e.Name == PERSISTUSERKEY)
                {
                    if (!usersignoutevent)
                        usersignedout?.Invoke(null, EventArgs.Empty);
                }
            };
            monitor.EnableRaisingEvents = true;
        }

        /// <summary>
        /// Only a WPF Window or a WinForms Control is accepted as parentwindow. Any other object,
        /// including null, starts no code flow and raises no event.
        /// </summary>
        public static void SignIn(object parentwindow)
        {
            // Marks a local sign-in so the watcher does not raise a second UserSignedIn when the
            // claims file is written.
            usersigninevent = true;
            try
            {
                if (InternetServices.IsAccountWebsiteAvailable)
                {
                    // The nonce and the state are both passed to CreateCodeFlow and again to
                    // ValidateSignIn, which checks the response against them.
                    string nonce = NonceGenerator.Generate(36);
                    string state = NonceGenerator.Generate(36);

                    // The callback always raises UserSignedIn once it gets a validation result,
                    // and Success in the event args reflects signin.Error. Exceptions thrown
                    // during validation or storage go to LicensingError instead.
                    Func<Thinktecture.IdentityModel.Client.AuthorizeResponse, Task> onauthorizationcode = async (Thinktecture.IdentityModel.Client.AuthorizeResponse response) =>
                    {
                        try
                        {
                            Trace.WriteLine($"{DateTime.Now} Validating Sign in.");
                            var signin = await desktopclient.ValidateSignIn(nonce, state, response);
                            // Claims are stored only when validation reports no error; a failed
                            // validation still reaches subscribers through the event below, with
                            // Success false.
                            if (string.IsNullOrEmpty(signin.Error))
                            {
                                Trace.WriteLine($"{DateTime.Now} Validated Sign in -- no errors.");
                                SignIn(signin.Claims);
                            }
                            Trace.WriteLine($"{DateTime.Now} Validating Sign in -- sending usersignedin event.");
                            usersignedin?.Invoke(null, SignInEventArgs.Create(signin.Error));
                        }
                        catch (Exception ex)
                        {
                            Trace.WriteLine($"{DateTime.Now} Validating Sign in -- exception thrown {ex.Message}.");
                            licensingerror?.Invoke(null, LicensingErrorEventArgs.Create(ex.Message));
                        }
                    };

                    // Cancelling or closing the sign-in window raises only SignInWindowClosed;
                    // neither UserSignedIn nor LicensingError is raised.
                    Func<Task> oncancel = () =>
                    {
                        Trace.WriteLine($"{DateTime.Now} Send closing window event.");
                        signinwindowclosed?.Invoke(null, EventArgs.Empty);
                        return Task.FromResult<int>(0);
                    };

                    Trace.WriteLine($"{DateTime.Now} Creating code flow.");
                    // A WinForms control is passed by its window handle, while a WPF Window is
                    // passed as the object itself.
                    if (parentwindow is Window)
                        desktopclient.CreateCodeFlow(nonce, state, (Window)parentwindow, onauthorizationcode, oncancel);
                    else if (parentwindow is Control)
                        desktopclient.CreateCodeFlow(nonce, state, ((Control)parentwindow).Handle, onauthorizationcode, oncancel);
                    Trace.WriteLine($"{DateTime.Now} Created code flow.");
                }
                else
                {
                     Trace.WriteLine($"{DateTime.Now} Licensing error event called due to no connection to account.");
                    licensingerror?.Invoke(null, LicensingErrorEventArgs.Create("Unable to reach http://account.vendor.example to sign in. Make sure you are connected to the internet and your firewall is not blocking this site. " +
                                             "See http://vendor.example/1655 for more information." +
                                             "\n\n" +
                                             "The software will now close."));
                }
            }
            catch (Exception ex)
            {
                Trace.WriteLine($"{DateTime.Now} Exception!!!!!! {ex}");
                throw;
            }
            usersigninevent = false;
        }

        /// <summary>
        /// Reentrancy flags shared with the watcher handlers in the static constructor; see there.
        /// </summary>
        private static bool usersigninevent = false;
        private static bool usersignoutevent = false;
        /// <summary>
        /// A UserSigningOut subscriber can veto the sign-out. The same CancelEventArgs goes to
        /// every handler, so the value of Cancel after the last handler decides.
        /// </summary>
        public static void SignOut()
        {
            usersignoutevent = true;
            if (usersigningout != null)
            {
                var e = new CancelEventArgs();
                usersigningout(null, e);
                // The flag is cleared before the early return, so later deletions by other
                // processes are reported again.
                if (e.Cancel)
                {
                    usersignoutevent = false;
                    return;
                }
            }

            // Removing the user entry makes IsUserSignedIn false at once. Removing the license
            // entry keeps the next user from reading this user's cached licenses.
            userprincipal = new ClaimsPrincipal(genericprincipal);
            persistdata.Delete(PERSISTUSERKEY);
            persistdata.Delete(PERSISTLICENSEKEY);

            // Raised directly, while the flag still suppresses the watcher's Deleted event for the
            // same file.
            usersignedout?.Invoke(null, EventArgs.Empty);
            usersignoutevent = false;
        }

        /// <summary>
        /// GetLicenses runs inside Task.Run so its awaits resume on the thread pool rather than on
        /// the calling thread, which GetResult blocks. Only the first license for the product is
        /// checked.
        /// </summary>
        public static bool IsCurrentProduct(string productid)
        {
            if (IsUserSignedIn)
            {
                var licenses = Task.Run(async () => await GetLicenses()).GetAwaiter().GetResult();

                licenses = licenses.Where(l => l.ProductID == productid);

                if (licenses.Any())
                {
                    var license = licenses.First();
                    var result = license.Verify();
                    if (result.IsValid)
                    {
                        // One day of grace past Expiration: if a license's Expiration falls at
                        // 00:00 on some day, the check passes until 00:00 the following day.
                        return DateTime.Now < license.Expiration.AddDays(1);
                    }
                }
            }
            return false;
        }
        /// <summary>
        /// Builds its list by checking each id in turn, the same way IsCurrentProduct checks a
        /// single id, using one shared license fetch. When the user is signed out it returns an
        /// all-false array with one entry per id.
        /// </summary>
        public static IEnumerable<bool> AreCurrentProducts(params string[] productids)
        {
            if (IsUserSignedIn)
            {
                var toreturn = new List<bool>();

                var licenses = Task.Run(async () => await GetLicenses()).GetAwaiter().GetResult();

                foreach (var productid in productids)
                {
                    var templicenses = licenses.Where(l => l.ProductID == productid);

                    if (templicenses.Any())
                    {
                        var license = templicenses.First();
                        var result = license.Verify();
                        if (result.IsValid)
                        {
                            toreturn.Add(DateTime.Now < license.Expiration.AddDays(1));
                        }
                    }
                }
                return toreturn;
            }

            return new bool[productids.Length];
        }
        /// <summary>
        /// Returns the requested ids whose first license verifies and is within the one-day grace,
        /// kept in request order. A duplicated id appears twice. Returns null rather than an empty
        /// list when the user is signed out.
        /// </summary>
        public static IEnumerable<string> GetCurrentProducts(params string[] productids)
        {
            if (IsUserSignedIn)
            {
                Trace.WriteLine($"{DateTime.Now} User is signed in.");
                var toreturn = new List<string>();

                Trace.WriteLine($"{DateTime.Now} Calling GetLicenses.");
                var licenses = Task.Run(async () => await GetLicenses()).GetAwaiter().GetResult();
                Trace.WriteLine($"{DateTime.Now} Finished GetLicenses.");

                Trace.WriteLine($"{DateTime.Now} Found {licenses.Count()} licenses.");

                foreach (var productid in productids)
                {
                    Trace.WriteLine($"{DateTime.Now} Checking productid={productid}.");
                    var templicenses = licenses.Where(l => l.ProductID == productid);
                    Trace.WriteLine($"{DateTime.Now} Num licenses found with productid={productid}={templicenses.Count()}.");


                    if (templicenses.Any())
                    {
                        var license = templicenses.First();
                        Trace.WriteLine($"{DateTime.Now} Checking if license is valid for productid={productid}.");
                        var result = license.Verify();
                        if (result.IsValid)
                        {
                            Trace.WriteLine($"{DateTime.Now} productid={productid} is valid.");
                            if (DateTime.Now < license.Expiration.AddDays(1))
                            {
                                Trace.WriteLine($"{DateTime.Now} productid={productid} is not expired.");
                                toreturn.Add(productid);
                            }
                        }
                        else
                        {
                            Trace.WriteLine($"{DateTime.Now} License verification failed for productid={productid}. (expiration={license.Expiration.ToLongDateString()} {license.Expiration.ToLongTimeString()})");
                        }
                    }
                }
                return toreturn;
            }

            return null;
        }

        /// <summary>
        /// Requires only a license that verifies; Expiration is not compared, so an expired but
        /// valid license still reports its size. Returns null when signed out or when no license is
        /// found.
        /// </summary>
        public static string GetProductSize(string productid)
        {
            if (IsUserSignedIn)
            {
                var licenses = Task.Run(async () => await GetLicenses()).GetAwaiter().GetResult();

                licenses = licenses.Where(l => l.ProductID == productid);

                if (licenses.Any())
                {
                    var license = licenses.First();
                    var result = license.Verify();
                    if (result.IsValid)
                    {
                        return license.Size;
                    }
                }
            }
            return null;
        }
        /// <summary>
        /// An iterator, so nothing runs, including the license fetch, until the result is
        /// enumerated, and each enumeration fetches again. Ids without a verified license are
        /// skipped, and a signed-out user yields a single null.
        /// </summary>
        public static IEnumerable<string> GetProductSizes(params string[] productids)
        {
            if (IsUserSignedIn)
            {
                Trace.WriteLine($"{DateTime.Now} GetProductSizes user is signed in.");

                Trace.WriteLine($"{DateTime.Now} GetProductSizes GetLicenses.");
                var licenses = Task.Run(async () => await GetLicenses()).GetAwaiter().GetResult();
                Trace.WriteLine($"{DateTime.Now} GetProductSizes got licenses.");

                foreach (var productid in productids)
                {
                    var templicenses = licenses.Where(l => l.ProductID == productid);

                    if (templicenses.Any())
                    {
                        var license = templicenses.First();
                        var result = license.Verify();
                        if (result.IsValid)
                        {
                            Trace.WriteLine($"{DateTime.Now} GetProductSizes Serial {license.Serial} ProductId {productid} is valid.");
                            yield return license.Size;
                        }
                    }
                }
            }
            else
                yield return null;
                        }
        /// <summary>
        /// Returns Expiration without the one-day grace used by the current-product checks, and
        /// without comparing it to now.
        /// </summary>
        public static DateTime? GetProductExpiration(string productid)
        {
            if (IsUserSignedIn)
            {
                var licenses = Task.Run(async () => await GetLicenses()).GetAwaiter().GetResult();

                licenses = licenses.Where(l => l.ProductID == productid);

                if (licenses.Any())
                {
                    var license = licenses.First();
                    var result = license.Verify();
                    if (result.IsValid)
                    {
                        return license.Expiration;
                    }
                }
            }
            return null;
        }
        /// <summary>
        /// Deferred like GetProductSizes: ids without a verified license are skipped, and when
        /// signed out the sequence is a single null.
        /// </summary>
        public static IEnumerable<DateTime?> GetProductExpirations(params string[] productids)
        {
            if (IsUserSignedIn)
            {
                var licenses = Task.Run(async () => await GetLicenses()).GetAwaiter().GetResult();

                foreach (var productid in productids)
                {
                    var templicenses = licenses.Where(l => l.ProductID == productid);

                    if (templicenses.Any())
                    {
                        var license = templicenses.First();
                        var result = license.Verify();
                        if (result.IsValid)
                        {
                            yield return license.Expiration;
                        }
                    }
                }
            }
            else
                yield return null;
        }

        /// <summary>
        /// Returns the first verified license for the id even when it has expired; callers decide
        /// about expiry.
        /// </summary>
        public static License GetProductLicense(string productid)
        {
            if (IsUserSignedIn)
            {
                var licenses = Task.Run(async () => await GetLicenses()).GetAwaiter().GetResult();

                licenses = licenses.Where(l => l.ProductID == productid);

                if (licenses.Any())
                {
                    var license = licenses.First();
                    var result = license.Verify();
                    if (result.IsValid)
                    {
                        return license;
                    }
                }
            }
            return null;
        }
        /// <summary>
        /// Makes no sign-in check and does not call Verify, so every license GetLicenses returns
        /// for the current contact is listed.
        /// </summary>
        public static async Task<IEnumerable<LicenseDisplayInfo>> GetLicenseDisplayInfo()
        {
            var licenses = await GetLicenses();

            return licenses.Select(l => LicenseDisplayInfo.Create(l.Product, l.Size, l.Expiration, Locale));
        }

        /// <summary>
        /// Minimum age of the last successful download before GetLicenses tries the server again;
        /// defaults to one hour.
        /// </summary>
        private static TimeSpan licensedownloadexpiretime = new TimeSpan(1, 0, 0);

        /// <summary>
        /// Sets the amount of time after which a check online will happen to get the licenses from the server instead of reading the stored licenses.
        /// Setting to null will default to one hour.
        /// </summary>
        public static void SetServerCheckTimeout(TimeSpan? timespan = null)
        {
            if (timespan == null)
                licensedownloadexpiretime = new TimeSpan(1, 0, 0);
            else
                licensedownloadexpiretime = timespan.Value;
        }

        /// <summary>
        /// Starts at a fixed time in the past, so the first GetLicenses call of the process goes
        /// online if the API is reachable.
        /// </summary>
        private static DateTime lastonlinelicensedownload = new DateTime(2000, 1, 1);

        /// <summary>
        /// Never throws to the caller: an expired sign-in, an unknown result or any other exception
        /// raises LicensingError and returns null. GetLicenseApi then returns null, so GetLicenses
        /// returns no licenses.
        /// </summary>
        public static async Task<string> GetAccessToken()
        {
            try
            {
                // The claims are sent for validation; the result says whether the stored access
                // token is still good or was refreshed.
                var tokenresult = await desktopclient.ValidateAccessToken(userprincipal.Claims);
                switch (tokenresult.Result)
                {
                    case AccessTokenValidationResult.Valid:
                        return userprincipal.GetAccessToken();
                    case AccessTokenValidationResult.Refreshed:
                        // Refreshed claims are stored through the private SignIn before the token
                        // is read, so the returned token comes from the new principal and the
                        // store is updated too.
                        SignIn(tokenresult.RefreshedClaims);
                        return userprincipal.GetAccessToken();
                    case AccessTokenValidationResult.Expired:
                        // This is caught by the catch below, so it reaches callers only as a
                        // LicensingError message.
                        throw new UnauthorizedAccessException("Your sign in has expired.  Please sign in again.");
                    default:
                        throw new InvalidOperationException($"'{tokenresult.Result}' is an unhandled AccessTokenValidationResult!");
                }
            }
            catch (Exception ex)
            {
                Trace.WriteLine($"{DateTime.Now} {nameof(GetAccessToken)} error: {ex.Message}");
                licensingerror?.Invoke(null, LicensingErrorEventArgs.Create(ex.Message));
                return null;
            }
        }

        /// <summary>
        /// Rebuilds the principal from the claims, persists them, and forces the next GetLicenses
        /// call to download again for the new sign-in.
        /// </summary>
        private static void SignIn(IEnumerable<Claim> claims)
        {
            // Restores the caller's flag value afterwards, so when called from the interactive
            // sign-in callback the outer flag is not cleared early.
            var previoussigninevent = usersigninevent;
            usersigninevent = true;
            CreatePrincipal(claims);
            persistdata.Store(PERSISTUSERKEY, claims.ToTuples());
            lastonlinelicensedownload = new DateTime(2000,1,1);
            usersigninevent = previoussigninevent;
        }

        /// <summary>
        /// Authentication type "AuthorizationCode" makes the identity authenticated, and the name
        /// claim type "email" is what UserName reads.
        /// </summary>
        private static void CreatePrincipal(IEnumerable<Claim> claims)
        {
            userprincipal = new ClaimsPrincipal(new ClaimsIdentity(claims, "AuthorizationCode", "email", "role"));
        }

        /// <summary>
        /// Returns null when no access token could be obtained, which GetLicensesFromServer passes
        /// on as null.
        /// </summary>
        private static async Task<ILicenseApiClient> GetLicenseApi()
        {
            var token = await GetAccessToken();
            if(token != null)
                return new LicenseApiClient(token, true);
            return null;
        }

        private static FileSystemWatcher monitor = null;

        /// <summary>
        /// Turning this off stops the watcher, so sign-ins and sign-outs by other processes on the
        /// same store no longer raise events here.
        /// </summary>
        public static bool ListenToOtherUserEvents
        {
            get
            {
                return monitor.EnableRaisingEvents;
            }
            set
            {
                monitor.EnableRaisingEvents = value;
            }
        }
        /// <summary>
        /// Tries the server only when the license API is reachable and the last download is older
        /// than the timeout. For example, with a download at 10:00 and the default one hour, calls
        /// before 11:00 read the stored copy. If the server path throws, the code falls through to
        /// the stored copy, except that UnauthorizedAccessException propagates to the caller.
        /// </summary>
        private static async Task<IEnumerable<License>> GetLicenses()
        {
            try
            {
                if (InternetServices.IsLicenseApiAvailable &&
                    DateTime.Now > (lastonlinelicensedownload + licensedownloadexpiretime))
                {
                    Trace.WriteLine($"{DateTime.Now} GetLicenses GetLicensesFromServer.");

                    var serverlicenses = await GetLicensesFromServer();
                    if (serverlicenses != null)
                    {
                        Trace.WriteLine($"{DateTime.Now} Got licenses.");
                        Trace.WriteLine($"{DateTime.Now} Writing licenses to disk.");
                        // The whole server result is stored without filtering by user, and the
                        // download time is updated only after a successful store.
                        persistdata.Store(PERSISTLICENSEKEY, serverlicenses.ToArray());
                        Trace.WriteLine($"{DateTime.Now} Wrote licenses to disk.");
                        lastonlinelicensedownload = DateTime.Now;
                        // Filters by the current contact id, so the caller sees only this user's
                        // licenses.
                        return serverlicenses.Where(x => x.User == userprincipal.GetContactId()).ToList();
                    }
                    else
                    {
                        Trace.WriteLine($"{DateTime.Now} No licenses to get.");
                        // A null server result, such as when no token could be obtained, returns
                        // empty without reading the stored copy and without updating the download
                        // time.
                        return Enumerable.Empty<License>();
                    }
                }
            }
            catch (Exception ex)
            {
                Trace.WriteLine($"{DateTime.Now} {nameof(GetLicenses)} error: {ex.Message}");
                if (ex is UnauthorizedAccessException)
                    throw;
            }

            Trace.WriteLine($"{DateTime.Now} Retrieving licenses from disk.");
            var licenses = persistdata.Retrieve<License[]>(PERSISTLICENSEKEY);
            Trace.WriteLine($"{DateTime.Now} Retrieved licenses from disk.");
            // With nothing stored, LicensingError is raised only when the API is unreachable.
            // Otherwise an empty array is returned silently.
            if (licenses == null)
            {
                Trace.WriteLine($"{DateTime.Now} No licenses on disk.");

                if (!InternetServices.IsLicenseApiAvailable)
                {
                    Trace.WriteLine($"{DateTime.Now} Unable to download licenses because of no connectivity to licenseapi.vendor.example.");

                    licensingerror?.Invoke(null, LicensingErrorEventArgs.Create(CannotReachLicenseApiMessage));
                }

                Trace.WriteLine($"{DateTime.Now} returning no licenses.");
                return new License[0];
            }
            Trace.WriteLine($"{DateTime.Now} Returning licenses from disk.");
            // The stored copy may hold another contact's licenses, so the same user filter as the
            // online path is applied.
            return licenses.Where(x => x.User == userprincipal.GetContactId()).ToList();
        }

        /// <summary>
        /// Returns null when no license API client could be created; otherwise it returns the
        /// licenses the API gives for the current contact id.
        /// </summary>
        private static async Task<IEnumerable<License>> GetLicensesFromServer()
        {
            var licenseapi =  await GetLicenseApi();
            if(licenseapi != null)
            {
                var glm = await licenseapi.GetLicensesAsync(userprincipal.GetContactId());
                Trace.WriteLine("{0} licenses were downloaded from the server", glm.Licenses.Count());
                return glm.Licenses;
            }
            return null;
        }
    }
}
