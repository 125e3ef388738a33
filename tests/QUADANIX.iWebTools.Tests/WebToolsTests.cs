/*
 * Tests the live controls against the shared WebSite fixture. Each test sets the tag file, opens a
 * fresh Browser, and acts through gets, postbacks or async postbacks. It then checks the returned
 * HTML or the tag file. The web port serves tag values only after a while, so Load and the timer
 * test poll until the expected values show. The login tests post fields found in the page, then
 * read the role from iLogout's button text on Live.aspx.
 */
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;
using static QUADANIX.Tests.Browser;

namespace QUADANIX.Tests
{
    /// <summary>The live controls on the served example page (and on a page hosting 005's controls as 005 does).</summary>
    public class WebToolsTests : IClassFixture<WebSite>
    {
        private readonly WebSite site;

        public WebToolsTests(WebSite site)
        {
            this.site = site;
        }

        /// <summary>
        /// Returns the text right after the element's opening tag, up to the next '&lt;'; it is
        /// empty when a child element comes first.
        /// </summary>
        private static string Text(string body, string id) => Regex.Match(body, $" id=\"{id}\"[^>]*>([^<]*)<").Groups[1].Value;

        /// <summary>Loads the page until the web port serves the tag file's values: each element shows its value.</summary>
        private Browser.Response Load(Browser browser, string page, params (string id, string shown)[] elements)
        {
            Browser.Response response = null;
            Assert.True(TestSupport.WaitUntil(() =>
            {
                response = browser.Get(page);
                // Labels show their value as text, while buttons and inputs show it in their value
                // attribute, so either one counts.
                return elements.All(e => Text(response.Body, e.id) == e.shown || Attribute(Element(response.Body, e.id), "value") == e.shown);
            }, 10000), response?.Body);
            return response;
        }

        /// <summary>
        /// The names are read from the page, because WebForms builds them from the control's ID.
        /// </summary>
        private (string, string)[] LoginFields(string body, string user, string password, string role) => new[]
        {
            (InputName(body, "iLogin1", "text"), user), (InputName(body, "iLogin1", "password"), password),
            (InputName(body, "iLogin1", "select"), role), (InputName(body, "iLogin1", "submit"), "Login"),
        };

        [Fact]
        public void UpdatePanel_RefreshesLabelOnItsTimer()
        {
            site.SetTags("Motor=0", "Level=42.5", "Setpoint=10");
            var browser = site.NewBrowser();
            var page = Load(browser, "Live.aspx", ("iLabel1", "42.5"));
            // The 500 comes from the panel's UpdateRate.
            Assert.Contains("\"interval\":500", page.Body);

            site.SetTags("Motor=0", "Level=77", "Setpoint=10");
            Browser.Response tick = null;
            // Ticks until the label shows 77, since the web port picks up the new file only after
            // a while.
            Assert.True(TestSupport.WaitUntil(() => Text((tick = browser.Tick("Live.aspx", "iUpdatePanel1")).Body, "iLabel1") == "77", 10000), tick?.Body);
            Assert.Contains("|updatePanel|iUpdatePanel1|", tick.Body);
        }

        [Fact]
        public void Input_WritesTheTypedValue()
        {
            site.SetTags("Motor=0", "Level=42.5", "Setpoint=10");
            var browser = site.NewBrowser();
            var page = Load(browser, "Live.aspx", ("iLabel1", "42.5"));
            string button = InputName(page.Body, "iInput1", "submit");

            // The button's name is both the async target and a posted field, so the server sees it
            // as clicked.
            var response = browser.AsyncPost("Live.aspx", "iUpdatePanel1", button, (InputName(page.Body, "iInput1", "text"), "23.5"), (button, "Write"));

            Assert.Equal(200, response.Status);
            Assert.Equal("23.5", site.TagValue("Setpoint"));
        }

        [Theory]
        [InlineData("0", "1")]
        [InlineData("1", "0")]
        [InlineData("7", "0")]
        public void Button_TogglesItsTag(string before, string after)
        {
            site.SetTags("Motor=" + before, "Level=42.5", "Setpoint=10");
            var browser = site.NewBrowser();
            Load(browser, "Default.aspx", ("iButton1", before));

            // Posting the button's field with its shown value makes the server see the button as
            // clicked.
            browser.AsyncPost("Default.aspx", "iUpdatePanel1", "iButton1", ("iButton1", before));

            Assert.Equal(after, site.TagValue("Motor"));
        }

        [Theory]
        [InlineData("0", "Good", "", "Red", "LimeGreen")]
        [InlineData("1", "Good", "LimeGreen", "LimeGreen", "LimeGreen")]
        [InlineData("7", "Bad", "LimeGreen", "Red", "Red")]
        public void ButtonLightAndStatus_ColourByValueAndStatus(string value, string status, string button, string light, string statusColour)
        {
            site.SetTags($"Motor={value}={status}", $"Level={value}.5={status}", "Setpoint=10");
            var page = Load(site.NewBrowser(), "Default.aspx", ("iButton1", value), ("iTextBox1", value + ".5")).Body;

            Assert.Equal(button, BackColor(Element(page, "iButton1")));
            Assert.Equal(light, BackColor(Element(page, "iLight1")));
            Assert.Equal(statusColour, BackColor(Element(page, "iStatus1")));
        }

        [Fact]
        public void Login_ChecksUserAccountAndRedirectsWithTheRole()
        {
            var browser = site.NewBrowser();
            var page = browser.Get("Default.aspx").Body;

            var response = browser.Post("Default.aspx", LoginFields(page, "lab_admin", "<admin-password>", "Admin"));

            // A good login redirects back to the same page, and the role then shows on another
            // page through the shared cookies.
            Assert.Equal(302, response.Status);
            Assert.Equal("/Default.aspx", response.Location);
            Assert.Equal("Admin: Logout?", Attribute(Element(browser.Get("Live.aspx").Body, "iLogout1"), "value"));
        }

        [Theory]
        [InlineData("lab_admin", "wrong", "Admin")]
        [InlineData("lab_admin", "<admin-password>", "Operator")]
        [InlineData("nobody", "<admin-password>", "Admin")]
        public void Login_RefusesAWrongUserPasswordOrRole(string user, string password, string role)
        {
            var browser = site.NewBrowser();
            var page = browser.Get("Default.aspx").Body;

            var response = browser.Post("Default.aspx", LoginFields(page, user, password, role));

            Assert.Equal(200, response.Status);
            Assert.Contains("Wrong User, Passcode or User Role", response.Body);
            // With no role, the button text is just ": Logout?".
            Assert.Equal(": Logout?", Attribute(Element(browser.Get("Live.aspx").Body, "iLogout1"), "value"));
        }

        [Fact]
        public void Logout_ClearsTheRoleAndReloads()
        {
            var browser = site.NewBrowser();
            var page = browser.Get("Default.aspx").Body;
            Assert.Equal(302, browser.Post("Default.aspx", LoginFields(page, "lab_admin", "<admin-password>", "Admin")).Status);
            Assert.Equal("Admin: Logout?", Attribute(Element(browser.Get("Live.aspx").Body, "iLogout1"), "value"));

            // Posting the button's name with its shown text makes the server see a click on
            // iLogout1.
            var response = browser.Post("Live.aspx", ("iLogout1", "Admin: Logout?"));

            Assert.Equal(302, response.Status);
            Assert.Equal("/Live.aspx", response.Location);
            Assert.Equal(": Logout?", Attribute(Element(browser.Get("Live.aspx").Body, "iLogout1"), "value"));
        }
    }
}
