/*
 * Drives MainForm through its named controls, expecting that setting one text box's Text updates
 * the other box or an invalid-input label at once.
 */
namespace Steam_ID_Converter.Tests {
    using System.Windows.Forms;
    using Xunit;

    public class MainFormTests {
        [Fact]
        public void StartsWithItsIconAndTitle() {
            using (MainForm form = new MainForm()) {
                Assert.Equal("Steam ID <-> Community ID", form.Text);
                Assert.Equal(16, form.Icon.Width);
            }
        }

        [Fact]
        public void SteamIdGivesCommunityId() {
            using (MainForm form = new MainForm()) {
                Control steam = form.Controls["tbSteamID"], community = form.Controls["tbCommunityID"];
                // A bare prefix is expected to give the base value 76561197960265728.
                steam.Text = "STEAM_0:";
                Assert.Equal("76561197960265728", community.Text);
                Assert.Equal("STEAM_0:", steam.Text);

                // A bad prefix clears the community box but keeps the typed text.
                steam.Text = "TEAM_0:";
                Assert.Equal("Invalid Steam ID", form.Controls["labelInvalidSteamID"].Text);
                Assert.Equal("", community.Text);
                Assert.Equal("TEAM_0:", steam.Text);

                // 76561197960265728 + 12345 × 2 + 1 = 76561197960290419.
                steam.Text = "STEAM_0:1:12345";
                Assert.Equal("76561197960290419", community.Text);
                Assert.Equal("STEAM_0:1:12345", steam.Text);

                steam.Text = "";
                Assert.Equal("", community.Text);
            }
        }

        [Fact]
        public void CommunityIdGivesSteamId() {
            using (MainForm form = new MainForm()) {
                Control steam = form.Controls["tbSteamID"], community = form.Controls["tbCommunityID"];
                // 76561197960265731 is the base plus 3, so 3 = 1 × 2 + 1 gives STEAM_0:1:1.
                community.Text = "76561197960265731";
                Assert.Equal("STEAM_0:1:1", steam.Text);
                community.Text = "76561197960265730";
                Assert.Equal("STEAM_0:0:1", steam.Text);

                // Unparsable input shows the label and leaves the Steam box at its last value.
                community.Text = "abc";
                Assert.Equal("Invalid Community ID", form.Controls["labelInvalidCommunityID"].Text);
                Assert.Equal("STEAM_0:0:1", steam.Text);
            }
        }
    }
}
