using System;
using System.ComponentModel;
using System.Threading.Tasks;
using Xunit;
using BRASATEC.Application.Licensing;

namespace Licensing.Tests
{
    // The facade is static and process-wide, so every test of it sits in this one class and runs
    // in turn. The sign-in and licence services are the stand-ins: nobody is ever signed in.
    // SignIn(window) needs WPF and WinForms types, which Mono cannot load, so it is not run here.
    public class LicensingTests
    {
        [Fact]
        public void SignedOutUserHasNoCurrentProduct()
        {
            Assert.False(BRASATEC.Application.Licensing.Licensing.IsUserSignedIn);
            Assert.Null(BRASATEC.Application.Licensing.Licensing.SignInExpiration);
            Assert.False(BRASATEC.Application.Licensing.Licensing.IsCurrentProduct("product"));
            Assert.Equal(new[] { false, false }, BRASATEC.Application.Licensing.Licensing.AreCurrentProducts("a", "b"));
            Assert.Null(BRASATEC.Application.Licensing.Licensing.GetCurrentProducts("a"));
            Assert.Null(BRASATEC.Application.Licensing.Licensing.GetProductLicense("a"));
        }

        [Fact]
        public async Task AccessTokenOfUnsignedUserIsRefused()
        {
            string error = null;
            BRASATEC.Application.Licensing.Licensing.LicensingErrorEventHandler handler = (s, e) => error = e.ErrorMessage;
            BRASATEC.Application.Licensing.Licensing.LicensingError += handler;
            try
            {
                Assert.Null(await BRASATEC.Application.Licensing.Licensing.GetAccessToken());
            }
            finally
            {
                BRASATEC.Application.Licensing.Licensing.LicensingError -= handler;
            }
            Assert.Equal("Your sign in has expired.  Please sign in again.", error);
        }

        [Fact]
        public async Task LicenceListWithoutServerOrCacheIsEmptyAndReportsError()
        {
            string error = null;
            BRASATEC.Application.Licensing.Licensing.LicensingErrorEventHandler handler = (s, e) => error = e.ErrorMessage;
            BRASATEC.Application.Licensing.Licensing.LicensingError += handler;
            try
            {
                Assert.Empty(await BRASATEC.Application.Licensing.Licensing.GetLicenseDisplayInfo());
            }
            finally
            {
                BRASATEC.Application.Licensing.Licensing.LicensingError -= handler;
            }
            Assert.Equal(BRASATEC.Application.Licensing.Licensing.CannotReachLicenseApiMessage, error);
        }

        [Fact]
        public void SignOutCanBeCancelled()
        {
            int signedout = 0;
            CancelEventHandler cancel = (s, e) => e.Cancel = true;
            EventHandler counter = (s, e) => signedout++;
            BRASATEC.Application.Licensing.Licensing.UserSignedOut += counter;
            try
            {
                BRASATEC.Application.Licensing.Licensing.UserSigningOut += cancel;
                BRASATEC.Application.Licensing.Licensing.SignOut();
                Assert.Equal(0, signedout);

                BRASATEC.Application.Licensing.Licensing.UserSigningOut -= cancel;
                BRASATEC.Application.Licensing.Licensing.SignOut();
                Assert.Equal(1, signedout);
            }
            finally
            {
                BRASATEC.Application.Licensing.Licensing.UserSigningOut -= cancel;
                BRASATEC.Application.Licensing.Licensing.UserSignedOut -= counter;
            }
            Assert.False(BRASATEC.Application.Licensing.Licensing.IsUserSignedIn);
        }
    }
}
