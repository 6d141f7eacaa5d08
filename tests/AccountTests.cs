/*
 * Drives the account pages of the site on port 8006 as a browser would, reading each page with Get
 * before posting its form with PostBack. The test registers a fresh user, logs out, tries the same
 * name again, and checks that a ReturnUrl on another port keeps the browser on 8006. It then logs
 * back in and changes the password, and checks both passwords from a second instance that has
 * cookies of its own.
 */
using System;
using Xunit;

namespace Tests
{
    public class AccountTests
    {
        /// <summary>
        /// Each instance has its own cookies, so a new AccountTests is a fresh, logged-out browser.
        /// </summary>
        private readonly Site site = new Site(8006);

        private string LogIn(string user, string password)
        {
            site.Get("Account/Login.aspx");
            return site.PostBack("UserName", user, "Password", password, "LoginButton", "Log In");
        }

        [Fact]
        public void RegisterLogInAndChangePassword()
        {
            Assert.Contains("Register.aspx?ReturnUrl=%2fAbout.aspx", site.Get("Account/Login.aspx?ReturnUrl=%2fAbout.aspx"));
            // Eight hex digits of a new Guid keep the user name unused across runs.
            string user = "user" + Guid.NewGuid().ToString("N").Substring(0, 8);
            site.Get("Account/Register.aspx?ReturnUrl=%2fAbout.aspx");
            string page = site.PostBack("UserName", user, "Password", "first-pass", "ConfirmPassword", "first-pass",
                "Email", user + "@example.com", "StepNextButtonButton", "Create User");
            // Location is the final address after redirects, so this shows that registering went
            // on to the ReturnUrl.
            Assert.EndsWith("/About.aspx", site.Location.AbsolutePath);
            Assert.Contains(user, page);

            // Raising the login status control's postback event logs out, and the page then no
            // longer shows the name.
            Assert.DoesNotContain(user, site.PostBack("__EVENTTARGET", "ctl00$HeadLoginView$HeadLoginStatus$ctl00"));
            site.Get("Account/Register.aspx");
            Assert.Contains("Please enter a different user name.", site.PostBack("UserName", user, "Password", "other-pass",
                "ConfirmPassword", "other-pass", "Email", "x@example.com", "StepNextButtonButton", "Create User"));
            site.Get("Account/Register.aspx?ReturnUrl=http%3a%2f%2f127.0.0.1%3a8001%2fDefault.aspx");
            site.PostBack("UserName", user + "b", "Password", "first-pass", "ConfirmPassword", "first-pass",
                "Email", user + "b@example.com", "StepNextButtonButton", "Create User");
            Assert.Equal(8006, site.Location.Port);

            Assert.Contains(user, LogIn(user, "first-pass"));
            site.Get("Account/ChangePassword.aspx");
            Assert.Contains("Your password has been changed!", site.PostBack("CurrentPassword", "first-pass",
                "NewPassword", "second-pass", "ConfirmNewPassword", "second-pass", "ChangePasswordPushButton", "Change Password"));
            site.PostBack("ContinuePushButton", "Continue");
            Assert.EndsWith("/Account/ChangePasswordSuccess.aspx", site.Location.AbsolutePath);

            var other = new AccountTests();
            // The other instance carries no login cookie from this one, so the check rests on the
            // stored password alone: the old one must fail.
            Assert.Contains("Your login attempt was not successful", other.LogIn(user, "first-pass"));
            Assert.Contains(user, other.LogIn(user, "second-pass"));
        }
    }
}
