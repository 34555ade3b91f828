/*
 * Converts between a Steam ID of the form STEAM_0:y:z and a numeric community ID on a two-box
 * form, updating each box as the other is edited. Text typed in the Steam ID box is split by
 * character position and added to a fixed offset. Text typed in the community box is split back by
 * parity. The updatingFromSteamID flag, shared by the two TextChanged handlers, keeps a conversion
 * from rewriting the box the user is typing in.
 */
namespace Steam_ID_Converter {
    using System;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Drawing;
    using System.Windows.Forms;

    public class MainForm : System.Windows.Forms.Form {
        private TextBox tbSteamID;
        private Label labelSteamID;
        private Label labelCommunityID;
        private TextBox tbCommunityID;
        private Button buttonViewProfile;
        private Label labelInvalidSteamID;
        private Label labelInvalidCommunityID;
        private LinkLabel linkLabel1;
        private IContainer components = null;
        /// <summary>
        /// Set only while tbSteamID_TextChanged writes the community box, so the community handler
        /// knows not to write back.
        /// </summary>
        private bool updatingFromSteamID = false;

        public MainForm() {
            this.InitializeComponent();
        }
        /// <summary>
        /// Disposes the designer's component container, if one was created, before the base form
        /// cleans up.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if (disposing && this.components != null) this.components.Dispose();
            base.Dispose(disposing);
        }

        #region ID Conversions
        /// <summary>
        /// Example: account 5 on server 1 gives the offset plus 1 plus 10.
        /// </summary>
        private static string ToCommunityID(long steamaccount, long authserver) {
            try {
                long communityid = (76561197960265728 + authserver + (steamaccount * 2));
                return communityid.ToString();
            }
            catch {
                return "";
            }
        }
        /// <summary>
        /// Inverts ToCommunityID, with the parity bit as y. Example: the offset plus 11 is odd, so
        /// y is 1 and z is (11 - 1) / 2 = 5, which gives STEAM_0:1:5.
        /// </summary>
        private static string ToSteamID(long communityid) {
            long z, y;
            if ((communityid & 1) == 0) {
                y = 0;
            }
            else {
                y = 1;
            }
            z = ((communityid - 76561197960265728 - y) / 2);
            return "STEAM_0:" + y + ":" + z;
        }
        private static long GetAuthServer(string steamid) {
            try {
                // Index 8 is the character right after the eight-character "STEAM_0:" prefix.
                // Short or non-digit text returns 0.
                return long.Parse(steamid[8].ToString());
            }
            catch {
                return 0;
            }
        }
        private static long GetSteamAccount(string steamid) {
            try {
                // Drops the first ten characters, the prefix, the server digit and the next colon,
                // without checking what the tenth character is. Text that does not parse returns
                // 0.
                return long.Parse(steamid.Remove(0, 10));
            }
            catch {
                return 0;
            }
        }
        #endregion

        #region Event Listeners
        private void tbSteamID_TextChanged(object sender, EventArgs e) {
            if (tbSteamID.Text == "") {
                labelInvalidSteamID.Text = "";
                tbCommunityID.Text = "";
                return;
            }

            // Setting the community box raises tbCommunityID_TextChanged, which leaves this box as
            // typed while updatingFromSteamID is set.
            updatingFromSteamID = true;
            // Server digits 0 and 1 are accepted. Because GetAuthServer returns 0 on failure, a
            // missing or non-digit server character also passes this check.
            if (tbSteamID.Text.StartsWith("STEAM_0:") && GetAuthServer(tbSteamID.Text) < 2) {
                labelInvalidSteamID.Text = "";
                tbCommunityID.Text = ToCommunityID(GetSteamAccount(tbSteamID.Text), GetAuthServer(tbSteamID.Text));
            }
            else if (!(tbSteamID.Text.StartsWith("STEAM_0:") && GetAuthServer(tbSteamID.Text) < 2) && (tbSteamID.Text != "")) {
                labelInvalidSteamID.Text = "Invalid Steam ID";
                tbCommunityID.Text = "";
            }
            updatingFromSteamID = false;
        }
        private void buttonViewProfile_Click(object sender, EventArgs e) {
            Process.Start("http://steamcommunity.com/profiles/" + tbCommunityID.Text);
        }
        private void tbCommunityID_TextChanged(object sender, EventArgs e) {
            if (tbCommunityID.Text == "") {
                labelInvalidCommunityID.Text = "";
                // A Steam ID the user typed is kept even when its conversion leaves this box
                // empty.
                if (!updatingFromSteamID) tbSteamID.Text = "";
                return;
            }

            try {
                // Writing tbSteamID raises tbSteamID_TextChanged, which rewrites this box with the
                // flag set. Parse failures, including empty or overflowing text, reach the catch
                // and show the message.
                if (!updatingFromSteamID) tbSteamID.Text = ToSteamID(long.Parse(tbCommunityID.Text));
                labelInvalidCommunityID.Text = "";
            }
            catch {
                labelInvalidCommunityID.Text = "Invalid Community ID";
            }
        }
        private void linkLabel1_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e) {
            Process.Start("http://www.author-site.example/");
        }
        #endregion

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(MainForm));
            this.tbSteamID = new System.Windows.Forms.TextBox();
            this.labelSteamID = new System.Windows.Forms.Label();
            this.labelCommunityID = new System.Windows.Forms.Label();
            this.tbCommunityID = new System.Windows.Forms.TextBox();
            this.buttonViewProfile = new System.Windows.Forms.Button();
            this.labelInvalidSteamID = new System.Windows.Forms.Label();
            this.labelInvalidCommunityID = new System.Windows.Forms.Label();
            this.linkLabel1 = new System.Windows.Forms.LinkLabel();
            this.SuspendLayout();
            // 
            // tbSteamID
            // 
            this.tbSteamID.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right)));
            this.tbSteamID.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((Byte)(0)));
            this.tbSteamID.ForeColor = System.Drawing.Color.RoyalBlue;
            this.tbSteamID.Location = new System.Drawing.Point(12, 25);
            this.tbSteamID.Name = "tbSteamID";
            this.tbSteamID.Size = new System.Drawing.Size(336, 26);
            this.tbSteamID.TabIndex = 0;
            this.tbSteamID.TextChanged += new System.EventHandler(this.tbSteamID_TextChanged);
            // 
            // labelSteamID
            // 
            this.labelSteamID.AutoSize = true;
            this.labelSteamID.Location = new System.Drawing.Point(9, 9);
            this.labelSteamID.Name = "labelSteamID";
            this.labelSteamID.Size = new System.Drawing.Size(51, 13);
            this.labelSteamID.TabIndex = 1;
            this.labelSteamID.Text = "Steam ID";
            // 
            // labelCommunityID
            // 
            this.labelCommunityID.AutoSize = true;
            this.labelCommunityID.Location = new System.Drawing.Point(9, 59);
            this.labelCommunityID.Name = "labelCommunityID";
            this.labelCommunityID.Size = new System.Drawing.Size(72, 13);
            this.labelCommunityID.TabIndex = 2;
            this.labelCommunityID.Text = "Community ID";
            // 
            // tbCommunityID
            // 
            this.tbCommunityID.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right)));
            this.tbCommunityID.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((Byte)(0)));
            this.tbCommunityID.ForeColor = System.Drawing.Color.SlateBlue;
            this.tbCommunityID.Location = new System.Drawing.Point(12, 75);
            this.tbCommunityID.Name = "tbCommunityID";
            this.tbCommunityID.Size = new System.Drawing.Size(336, 26);
            this.tbCommunityID.TabIndex = 3;
            this.tbCommunityID.TextChanged += new System.EventHandler(this.tbCommunityID_TextChanged);
            // 
            // buttonViewProfile
            // 
            this.buttonViewProfile.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right)));
            this.buttonViewProfile.Location = new System.Drawing.Point(13, 108);
            this.buttonViewProfile.Name = "buttonViewProfile";
            this.buttonViewProfile.Size = new System.Drawing.Size(335, 33);
            this.buttonViewProfile.TabIndex = 4;
            this.buttonViewProfile.Text = "View Community Profile";
            this.buttonViewProfile.UseVisualStyleBackColor = true;
            this.buttonViewProfile.Click += new System.EventHandler(this.buttonViewProfile_Click);
            // 
            // labelInvalidSteamID
            // 
            this.labelInvalidSteamID.AutoSize = true;
            this.labelInvalidSteamID.ForeColor = System.Drawing.Color.Crimson;
            this.labelInvalidSteamID.Location = new System.Drawing.Point(67, 8);
            this.labelInvalidSteamID.Name = "labelInvalidSteamID";
            this.labelInvalidSteamID.Size = new System.Drawing.Size(0, 13);
            this.labelInvalidSteamID.TabIndex = 5;
            // 
            // labelInvalidCommunityID
            // 
            this.labelInvalidCommunityID.AutoSize = true;
            this.labelInvalidCommunityID.ForeColor = System.Drawing.Color.Crimson;
            this.labelInvalidCommunityID.Location = new System.Drawing.Point(87, 59);
            this.labelInvalidCommunityID.Name = "labelInvalidCommunityID";
            this.labelInvalidCommunityID.Size = new System.Drawing.Size(0, 13);
            this.labelInvalidCommunityID.TabIndex = 6;
            // 
            // linkLabel1
            // 
            this.linkLabel1.ActiveLinkColor = System.Drawing.Color.DodgerBlue;
            this.linkLabel1.AutoSize = true;
            this.linkLabel1.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            this.linkLabel1.LinkColor = System.Drawing.Color.SteelBlue;
            this.linkLabel1.Location = new System.Drawing.Point(262, 152);
            this.linkLabel1.Name = "linkLabel1";
            this.linkLabel1.Size = new System.Drawing.Size(86, 13);
            this.linkLabel1.TabIndex = 7;
            this.linkLabel1.TabStop = true;
            this.linkLabel1.Text = "by Jane Doe";
            this.linkLabel1.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabel1_LinkClicked);
            // 
            // MainForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(360, 174);
            this.Controls.Add(this.linkLabel1);
            this.Controls.Add(this.labelInvalidCommunityID);
            this.Controls.Add(this.labelInvalidSteamID);
            this.Controls.Add(this.buttonViewProfile);
            this.Controls.Add(this.tbCommunityID);
            this.Controls.Add(this.labelCommunityID);
            this.Controls.Add(this.labelSteamID);
            this.Controls.Add(this.tbSteamID);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.Name = "MainForm";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.Text = "Steam ID <-> Community ID";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
